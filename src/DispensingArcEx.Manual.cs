/*
 * Runs the manual-mode logic of a two-sided dispensing unit. It refreshes jog and teach-point
 * speeds, computes the manual permission flags, and drives the named teach-point moves and a free
 * "go" move. It also starts the positioning, path, AOI, wipe, calibration and circle-center
 * calibration sequences from button edges, and keeps the glue heating timers and their alarms. Man
 * computes manualReady and manualFree first, and every move and start after that depends on them.
 * The sequence flags, such as 定位运行, are shared: the buttons set them, the Y lamps echo them, and
 * DW, DJ, AOI_Ex, the wipe routines, JZ and YXJZ receive them by ref. Cylinder drives the wipe
 * cylinder, and Vacuum drives both platform vacuums and returns a panel to 等待 when its vacuum
 * drops.
 */
using PLCEx.YKM;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Main;
using PLCEx.Data;
using PLCEx.Data.Mem;

namespace PLCEx.DispensingEx
{
    public partial class DispensingArcEx
    {
        /// <summary>
        /// Relies on edge detection (PLC.DF) and a timer, so it is meant to run repeatedly. It uses
        /// the internal timer slot at the current PLC.InternalTimAddr and then advances that
        /// counter by one.
        /// </summary>
        public virtual unsafe void Man()
        {
            bool manualReady;
            bool manualFree;
            // Jogging is allowed on every axis of the card only while EmgTime.Out is true and no
            // dot move is busy.
            for (int i = 0; i < YK_Controler.Card.Axis.Count; i++)
            {
                YK_Controler.JOG(YK_Controler.Card.EmgTime.Out && !PLC.DotBusy, YK_Controler.Card.Axis[i], 0.01, 40u);
            }
            // Writes the user speed settings into all 32 DotMaxVel slots of both instances of each
            // axis. Every teach point on an axis therefore moves at one configured speed, and a
            // changed setting takes effect on the next call. AxisX1 and AxisY1 share the 小平台XY
            // speed.
            for (int i = 0; i < 32; i++)
            {
                this.AxisX[0].DotMaxVel[i] = this.U点胶X速度.Value;
                this.AxisX[1].DotMaxVel[i] = this.U点胶X速度.Value;
                this.AxisY[0].DotMaxVel[i] = this.U点胶Y速度.Value;
                this.AxisY[1].DotMaxVel[i] = this.U点胶Y速度.Value;
                this.AxisZ[0].DotMaxVel[i] = this.U点胶Z速度.Value;
                this.AxisZ[1].DotMaxVel[i] = this.U点胶Z速度.Value;
                this.AxisA[0].DotMaxVel[i] = this.U点胶A速度.Value;
                this.AxisA[1].DotMaxVel[i] = this.U点胶A速度.Value;
                this.AxisC[0].DotMaxVel[i] = this.U点胶C速度.Value;
                this.AxisC[1].DotMaxVel[i] = this.U点胶C速度.Value;
                this.AxisX1[0].DotMaxVel[i] = this.U小平台XY速度.Value;
                this.AxisY1[0].DotMaxVel[i] = this.U小平台XY速度.Value;
                this.AxisX1[1].DotMaxVel[i] = this.U小平台XY速度.Value;
                this.AxisY1[1].DotMaxVel[i] = this.U小平台XY速度.Value;
            }
            // manualReady needs manual mode, homing done, door closed, and no sequence running,
            // including both circle-center calibrations. It also needs all four transport safety
            // interlocks, or else the unlock override. Because && binds tighter than ||, the
            // override replaces only the four interlock terms; the other conditions still apply.
            manualReady = (PLC.Manual[ProgramNum] && PLC.回零完成[ProgramNum] && !this.定位运行 && !this.点胶运行 && !this.AOI运行 && !this.擦胶运行 && !this.校准运行 && !this.圆心校准运行[0] && !this.圆心校准运行[1] && (this.InterlockLink[InterlockArcClass.Transport_BType.InSafety1] && this.InterlockLink[InterlockArcClass.Transport_BType.OutSafety1] && this.InterlockLink[InterlockArcClass.Transport_BType.InSafety2] && this.InterlockLink[InterlockArcClass.Transport_BType.OutSafety2] || this.InterlockLinkUnLock.Value) && PLC.DoorClose[ProgramNum]);
            // Point moves use manualReady, while sequence starts use manualFree, which also waits
            // for any dot move to finish.
            manualFree = (manualReady && ! PLC.DotBusy);
            // Automatic purge is switched off whenever manual mode is left, so it must be enabled
            // again after returning to manual.
            if (this.自动排胶HR.Value && !PLC.Manual[ProgramNum])
            {
                this.自动排胶HR.Value = false;
            }
            // The Tim_Internal flag is set around the timer call and cleared after it.
            PLC.Tim_Internal = true;
            // The timer runs while manual mode is ready, the interval is above zero, auto purge is
            // on and glue output is enabled. The interval is cast to uint, so 2.7 becomes 2.
            PLC.T[PLC.InternalTimAddr].Tim(manualReady && this.D擦胶间隔.Value > 0.0 && this.自动排胶HR.Value && this.出胶有效HR.Value,(uint)this.D擦胶间隔.Value);
            if (PLC.T[PLC.InternalTimAddr].Out)
            {
                // A timeout starts a wipe run without setting 擦胶吐胶, unlike the wipe button further
                // below.
                this.擦胶运行 = true;
            }
            PLC.Tim_Internal = false;
            PLC.InternalTimAddr++;
            // The first seven axes form the camera side-A set that 52 checks for arrival. The last
            // three are the Z axis and the other side's C and A axes, handed over with the move.
            Dot_RunEx(this.AxisX[0], this.AxisY[0], this.AxisZ[0], this.AxisC[0], this.AxisA[0], this.AxisX1[0], this.AxisY1[0], this.AxisZ[1], this.AxisC[1], this.AxisA[1], true, AxisPosNum.相机基准A.Value, manualReady, this.相机基准X[0].Value);
            // The ready lamp is true only when all seven axes report DotFlag at the 相机基准A point
            // index.
            this.相机基准Y[0].Value = (this.AxisX[0].DotFlag((int)AxisPosNum.相机基准A.Value) && this.AxisY[0].DotFlag((int)AxisPosNum.相机基准A.Value) && this.AxisZ[0].DotFlag((int)AxisPosNum.相机基准A.Value) && this.AxisC[0].DotFlag((int)AxisPosNum.相机基准A.Value) && this.AxisA[0].DotFlag((int)AxisPosNum.相机基准A.Value) && this.AxisX1[0].DotFlag((int)AxisPosNum.相机基准A.Value) && this.AxisY1[0].DotFlag((int)AxisPosNum.相机基准A.Value));
            Dot_RunEx(this.AxisX[0], this.AxisY[1], this.AxisZ[0], this.AxisC[1], this.AxisA[1], this.AxisX1[1], this.AxisY1[1], this.AxisZ[1], this.AxisC[0], this.AxisA[0], true, AxisPosNum.相机基准B.Value, manualReady, this.相机基准X[1].Value);
            this.相机基准Y[1].Value = (this.AxisX[0].DotFlag((int)AxisPosNum.相机基准B.Value) && this.AxisY[1].DotFlag((int)AxisPosNum.相机基准B.Value) && this.AxisZ[0].DotFlag((int)AxisPosNum.相机基准B.Value) && this.AxisC[1].DotFlag((int)AxisPosNum.相机基准B.Value) && this.AxisA[1].DotFlag((int)AxisPosNum.相机基准B.Value) && this.AxisX1[1].DotFlag((int)AxisPosNum.相机基准B.Value) && this.AxisY1[1].DotFlag((int)AxisPosNum.相机基准B.Value));
            // Dispensing references use the dispensing X/Z pair, X[1] and Z[1], instead of
            // X[0]/Z[0].
            Dot_RunEx(this.AxisX[1], this.AxisY[0], this.AxisZ[1], this.AxisC[0], this.AxisA[0], this.AxisX1[0], this.AxisY1[0], this.AxisZ[0], this.AxisC[1], this.AxisA[1], false, AxisPosNum.点胶基准A.Value, manualReady, this.点胶基准X[0].Value);
            // Arrival is judged from X[1] and the side's Y, C, A, X1 and Y1 at 点胶基准A.
            this.点胶基准Y[0].Value = (this.AxisX[1].DotFlag((int)AxisPosNum.点胶基准A.Value) && this.AxisY[0].DotFlag((int)AxisPosNum.点胶基准A.Value) && this.AxisC[0].DotFlag((int)AxisPosNum.点胶基准A.Value) && this.AxisA[0].DotFlag((int)AxisPosNum.点胶基准A.Value) && this.AxisX1[0].DotFlag((int)AxisPosNum.点胶基准A.Value) && this.AxisY1[0].DotFlag((int)AxisPosNum.点胶基准A.Value));
            Dot_RunEx(this.AxisX[1], this.AxisY[1], this.AxisZ[1], this.AxisC[1], this.AxisA[1], this.AxisX1[1], this.AxisY1[1], this.AxisZ[0], this.AxisC[0], this.AxisA[0], false, AxisPosNum.点胶基准B.Value, manualReady, this.点胶基准X[1].Value);
            this.点胶基准Y[1].Value = (this.AxisX[1].DotFlag((int)AxisPosNum.点胶基准B.Value) && this.AxisY[1].DotFlag((int)AxisPosNum.点胶基准B.Value) && this.AxisC[1].DotFlag((int)AxisPosNum.点胶基准B.Value) && this.AxisA[1].DotFlag((int)AxisPosNum.点胶基准B.Value) && this.AxisX1[1].DotFlag((int)AxisPosNum.点胶基准B.Value) && this.AxisY1[1].DotFlag((int)AxisPosNum.点胶基准B.Value));
            // Pick and place use the same point index on both sides, but each side's Y and C axis
            // objects hold their own positions. Arrival checks only Y and C.
            Dot_RunEx(this.AxisY[0], this.AxisC[0], this.AxisZ[0], this.AxisZ[1], false, AxisPosNum.取料.Value, manualReady, this.取料位置X[0].Value);
            this.取料位置Y[0].Value = (this.AxisY[0].DotFlag((int)AxisPosNum.取料.Value) && this.AxisC[0].DotFlag((int)AxisPosNum.取料.Value));
            Dot_RunEx(this.AxisY[1], this.AxisC[1], this.AxisZ[0], this.AxisZ[1], false, AxisPosNum.取料.Value, manualReady, this.取料位置X[1].Value);
            this.取料位置Y[1].Value = (this.AxisY[1].DotFlag((int)AxisPosNum.取料.Value) && this.AxisC[1].DotFlag((int)AxisPosNum.取料.Value));
            Dot_RunEx(this.AxisY[0], this.AxisC[0], this.AxisZ[0], this.AxisZ[1], false, AxisPosNum.放料.Value, manualReady, this.放料位置X[0].Value);
            this.放料位置Y[0].Value = (this.AxisY[0].DotFlag((int)AxisPosNum.放料.Value) && this.AxisC[0].DotFlag((int)AxisPosNum.放料.Value));
            Dot_RunEx(this.AxisY[1], this.AxisC[1], this.AxisZ[0], this.AxisZ[1], false, AxisPosNum.放料.Value, manualReady, this.放料位置X[1].Value);
            this.放料位置Y[1].Value = (this.AxisY[1].DotFlag((int)AxisPosNum.放料.Value) && this.AxisC[1].DotFlag((int)AxisPosNum.放料.Value));
            // The Z wait points move a single axis, so Dot_PRun is used instead of Dot_RunEx.
            YK_Controler.Dot_PRun(this.AxisZ[0], AxisPosNum.等待.Value, manualReady, this.Z轴等待X[0].Value);
            this.Z轴等待Y[0].Value = this.AxisZ[0].DotFlag((int)AxisPosNum.等待.Value);
            YK_Controler.Dot_PRun(this.AxisZ[1], AxisPosNum.等待.Value, manualReady, this.Z轴等待X[1].Value);
            this.Z轴等待Y[1].Value = this.AxisZ[1].DotFlag((int)AxisPosNum.等待.Value);
            // Moving to the wipe position also needs CJ_Allow. The purge move at 73 needs only
            // manualReady.
            Dot_RunEx(this.AxisX[1], this.AxisZ[1], this.AxisZ[0], true, AxisPosNum.擦胶.Value, manualReady && this.CJ_Allow, (this.擦胶位置X.Value));
            this.擦胶位置Y.Value = this.AxisX[1].DotFlag((int)AxisPosNum.擦胶.Value) && this.AxisZ[1].DotFlag((int)AxisPosNum.擦胶.Value);
            Dot_RunEx(this.AxisX[1], this.AxisZ[1], this.AxisZ[0], true, AxisPosNum.排胶.Value, manualReady, (this.排胶位置X.Value));
            this.排胶位置Y.Value = this.AxisX[1].DotFlag((int)AxisPosNum.排胶.Value) && this.AxisZ[1].DotFlag((int)AxisPosNum.排胶.Value);
            Dot_RunEx(this.AxisX[1], this.AxisZ[1], this.AxisZ[0], false, AxisPosNum.擦胶.Value, (manualReady), this.等待位置X.Value);
            this.等待位置Y.Value = (this.AxisX[1].DotFlag((int)AxisPosNum.擦胶.Value) && this.AxisZ[1].DotFlag((int)AxisPosNum.等待.Value));
            // Runs once per side, i = 0 and 1. The index picks the side's Y, C, A, X1, Y1 axes,
            // its buttons and its platform.
            for (int i = 0; i < 2; i++)
            {
                // On each change of the go button, the go request follows it for the side
                // selected by GoNum and is cleared otherwise.
                if (PLC.DFN(this.GoX[i].Value)) this.Go(i, (this.GoX[i].Value && this.GoNum == i));
                // On the rising edge of a go request, the temporary (临时) point is built for the
                // type in Go_Type. Each type has an acceptance test; if the test fails, or the
                // type is not listed, the request is cleared so no move follows.
                if (PLC.DF(this.Go(i)) && manualReady)
                {
                    switch (this.Go_Type)
                    {
                        case DJ_Type.圆孔点胶:
                            // Round-hole dispensing is accepted when Go_A is at most 5.0, or when
                            // EditNum is 1 or 2. It uses offset column 1 of MoveOffset.
                            if ((this.Go_A <= 5.0) || this.EditNum == 1 || this.EditNum == 2)
                            {
                                XYZPosition offset_圆孔点胶 = new XYZPosition
                                {
                                    X = MoveOffset[i].X[1],
                                    Y = MoveOffset[i].Y[1],
                                    Z = MoveOffset[i].Z[1],
                                };
                                // XZ_AxisNum is a field, not a local, so the X/Z pair picked here
                                // stays in force for the go move at 217 on later calls. A value of
                                // 1 selects the dispensing pair.
                                XZ_AxisNum = 1;
                                CCDPosition ccdpos_圆孔点胶 = this.CCD_Pos(i);
                                // Target is go value + side origin + offset. For example, Go_X 10,
                                // origin X 100 and offset 0.5 give 110.5.
                                this.AxisX[XZ_AxisNum].DotPosition[AxisPosNum.临时.Value] = this.Go_X + this.OriginPos(i).X +
                                                                              offset_圆孔点胶.X;
                                this.AxisY[i].DotPosition[AxisPosNum.临时.Value] = this.Go_Y + this.OriginPos(i).Y + offset_圆孔点胶.Y;
                                // Z also adds the camera Z position of the side, from CamPos_Z(i).
                                this.AxisZ[XZ_AxisNum].DotPosition[AxisPosNum.临时.Value] = this.CamPos_Z(i) + this.Go_Z + this.OriginPos(i).Z + offset_圆孔点胶.Z;

                                this.AxisC[i].DotPosition[AxisPosNum.临时.Value] = this.Go_C;//C轴角度偏移在另外做

                                if (i == 0)
                                {
                                    // The A angle is mirrored between sides: Go_A 3 becomes -3 on
                                    // side 0 and 3 on side 1.
                                    this.AxisA[i].DotPosition[AxisPosNum.临时.Value] = -this.Go_A;
                                }
                                else
                                {
                                    this.AxisA[i].DotPosition[AxisPosNum.临时.Value] = this.Go_A;
                                }
                                // The platform X1/Y1 targets subtract the CCD position of the
                                // side. For example, Go_X1 20 with Xp[0] 1.5 gives 18.5.
                                this.AxisX1[i].DotPosition[AxisPosNum.临时.Value] = this.Go_X1 - ccdpos_圆孔点胶.Xp[0];
                                this.AxisY1[i].DotPosition[AxisPosNum.临时.Value] = this.Go_Y1 - ccdpos_圆孔点胶.Yp[0];
                            }
                            else
                            {
                                this.Go(i, false);
                            }
                            break;
                        case DJ_Type.测高:
                            // Height measurement is accepted when Go_A is 0 or EditNum is 0. It
                            // uses the camera X/Z pair (XZ_AxisNum 0) and offset column 2.
                            if (this.Go_A == 0 || this.EditNum == 0)//任意测高
                            {
                                XZ_AxisNum = 0;
                                XYZPosition offset_测高 = new XYZPosition
                                {
                                    X = MoveOffset[i].X[2],
                                    Y = MoveOffset[i].Y[2],
                                    Z = MoveOffset[i].Z[2],
                                };
                                CCDPosition ccdpos_测高 = this.CCD_Pos(i);
                                this.AxisX[XZ_AxisNum].DotPosition[AxisPosNum.临时.Value] = this.Go_X + this.OriginPos(i).X + offset_测高.X;
                                this.AxisY[i].DotPosition[AxisPosNum.临时.Value] = this.Go_Y + this.OriginPos(i).Y + offset_测高.Y;
                                this.AxisZ[XZ_AxisNum].DotPosition[AxisPosNum.临时.Value] = this.CamPos_Z(i) + this.Go_Z + this.OriginPos(i).Z +  offset_测高.Z;
                                this.AxisC[i].DotPosition[AxisPosNum.临时.Value] = this.Go_C;//C轴角度偏移在另外做
                                if (i == 0)
                                {
                                    this.AxisA[i].DotPosition[AxisPosNum.临时.Value] = -this.Go_A;
                                }
                                else
                                {
                                    this.AxisA[i].DotPosition[AxisPosNum.临时.Value] = this.Go_A;
                                }
                                this.AxisX1[i].DotPosition[AxisPosNum.临时.Value] = this.Go_X1 - ccdpos_测高.Xp[0];
                                this.AxisY1[i].DotPosition[AxisPosNum.临时.Value] = this.Go_Y1 - ccdpos_测高.Yp[0];
                            }
                            else
                            {
                                this.Go(i, false);
                            }
                            break;
                        // Positioning photos use offset column 0, with the same acceptance test as
                        // height measurement.
                        case DJ_Type.定位拍照:
                            if (this.Go_A == 0 || this.EditNum == 0)
                            {
                                XZ_AxisNum = 0;
                                XYZPosition offset_定位拍照 = new XYZPosition
                                {
                                    X = MoveOffset[i].X[0],
                                    Y = MoveOffset[i].Y[0],
                                    Z = MoveOffset[i].Z[0],
                                };
                                this.AxisX[XZ_AxisNum].DotPosition[AxisPosNum.临时.Value] = this.Go_X + this.OriginPos(i).X + offset_定位拍照.X;
                                this.AxisY[i].DotPosition[AxisPosNum.临时.Value] = this.Go_Y + this.OriginPos(i).Y + offset_定位拍照.Y;
                                this.AxisZ[XZ_AxisNum].DotPosition[AxisPosNum.临时.Value] = this.CamPos_Z(i) + this.Go_Z + this.OriginPos(i).Z + offset_定位拍照.Z;
                                this.AxisC[i].DotPosition[AxisPosNum.临时.Value] = this.Go_C;//C轴角度偏移在另外做
                                if (i == 0)
                                {
                                    this.AxisA[i].DotPosition[AxisPosNum.临时.Value] = -this.Go_A;
                                }
                                else
                                {
                                    this.AxisA[i].DotPosition[AxisPosNum.临时.Value] = this.Go_A;
                                }
                                // Unlike the other types, X1/Y1 take Go_X1/Go_Y1 directly, without
                                // subtracting the CCD position.
                                this.AxisX1[i].DotPosition[AxisPosNum.临时.Value] = this.Go_X1;
                                this.AxisY1[i].DotPosition[AxisPosNum.临时.Value] = this.Go_Y1;
                            }
                            else
                            {
                                this.Go(i, false);
                            }
                            break;
                        case DJ_Type.视觉检测:
                            // Vision checks are accepted when Go_A is 0 or EditNum is 3. They
                            // share offset column 0 with positioning but subtract the CCD position
                            // like the others.
                            if (this.Go_A == 0 || this.EditNum == 3)
                            {
                                XZ_AxisNum = 0;
                                XYZPosition offset_视觉检测 = new XYZPosition
                                {
                                    X = MoveOffset[i].X[0],
                                    Y = MoveOffset[i].Y[0],
                                    Z = MoveOffset[i].Z[0],
                                };
                                CCDPosition ccdpos_视觉检测 = this.CCD_Pos(i);
                                this.AxisX[XZ_AxisNum].DotPosition[AxisPosNum.临时.Value] = this.Go_X + this.OriginPos(i).X + offset_视觉检测.X;
                                this.AxisY[i].DotPosition[AxisPosNum.临时.Value] = this.Go_Y + this.OriginPos(i).Y + offset_视觉检测.Y;
                                this.AxisZ[XZ_AxisNum].DotPosition[AxisPosNum.临时.Value] = this.CamPos_Z(i) + this.Go_Z + this.OriginPos(i).Z + offset_视觉检测.Z;
                                this.AxisC[i].DotPosition[AxisPosNum.临时.Value] = this.Go_C;//C轴角度偏移在另外做
                                if (i == 0)
                                {
                                    this.AxisA[i].DotPosition[AxisPosNum.临时.Value] = -this.Go_A;
                                }
                                else
                                {
                                    this.AxisA[i].DotPosition[AxisPosNum.临时.Value] = this.Go_A;
                                }
                                this.AxisX1[i].DotPosition[AxisPosNum.临时.Value] = this.Go_X1 - ccdpos_视觉检测.Xp[0];
                                this.AxisY1[i].DotPosition[AxisPosNum.临时.Value] = this.Go_Y1 - ccdpos_视觉检测.Yp[0];
                            }
                            else
                            {
                                this.Go(i, false);
                            }
                            break;
                        default:
                            this.Go(i, false);
                            break;
                    }
                }
                // Drives the go move to the temporary point on the X/Z pair chosen by XZ_AxisNum,
                // with side i's axes and the opposite side's Z, C and A. The enable repeats terms
                // already inside manualReady, so it reduces to manualReady. The run request is
                // Go(i).
                Dot_RunEx(this.AxisX[this.XZ_AxisNum], this.AxisY[i], this.AxisZ[this.XZ_AxisNum], this.AxisC[i], this.AxisA[i], this.AxisX1[i], this.AxisY1[i], this.AxisZ[1 - this.XZ_AxisNum], this.AxisC[1 - i], this.AxisA[1 - i], true, AxisPosNum.临时.Value,
                  (PLC.Manual[ProgramNum] && PLC.回零完成[ProgramNum] && !this.定位运行 && !this.点胶运行 && !this.AOI运行 && !this.擦胶运行 && !this.校准运行) && manualReady, this.Go(i));
                // Starts a positioning test on the button's rising edge when the unit is enabled,
                // manualFree holds and the platform vacuum is on. The side is stored in
                // CamPlatformNum, which DW reads after the loop. UseNum selects 0 and the panel
                // state becomes 点胶定位开始.
                if ((PLC.DF(this.定位测试X[i].Value) && this.单元启用HR.Value) && manualFree && this.平台[i].Panel[0].Vacuum.Valve)
                {
                    this.CamPlatformNum = i;
                    this.UseNum(i, (byte)0);
                    this.CenPos();
                    this.平台[i].Panel[0].PanelState = UnitObject_Base.PanelState.点胶定位开始;
                    this.定位运行 = true;
                }
                // The button lamp lights only on the side that owns the running sequence.
                PLC.Y[this.定位测试X[i].Addr.Addr] = (this.定位运行 && this.CamPlatformNum == i);
                // An AOI test also needs the panel state at or beyond AoI检测开始, and it sets the
                // state back to exactly that value. It shares CamPlatformNum with positioning, and
                // UseNum selects 3.
                if ((PLC.DF(this.AOI测试X[i].Value) && this.单元启用HR.Value) && manualFree && this.平台[i].Panel[0].Vacuum.Valve && this.平台[i].Panel[0].PanelState >= UnitObject_Base.PanelState.AoI检测开始)
                {
                    this.平台[i].Panel[0].PanelState = UnitObject_Base.PanelState.AoI检测开始;
                    this.CamPlatformNum = i;
                    this.UseNum(i, (byte)3);
                    this.CenPos();
                    this.AOI运行 = true;
                }
                PLC.Y[this.AOI测试X[i].Addr.Addr] = (this.AOI运行 && this.CamPlatformNum == i);
                // A path test uses the same gating but stores the side in DisPlatformNum for DJ.
                // UseNum selects 1 + i, which is 1 for side 0 and 2 for side 1.
                if ((PLC.DF(this.路径测试X[i].Value) && this.单元启用HR.Value) && manualFree && this.平台[i].Panel[0].Vacuum.Valve && this.平台[i].Panel[0].PanelState >= UnitObject_Base.PanelState.AoI检测开始)
                {
                    this.平台[i].Panel[0].PanelState = UnitObject_Base.PanelState.AoI检测开始;
                    this.DisPlatformNum = i;
                    this.UseNum(i, (byte)(1 + i));
                    this.CenPos();
                    this.点胶运行 = true;
                }
                PLC.Y[this.路径测试X[i].Addr.Addr] = (this.点胶运行 && this.DisPlatformNum == i);
                if (PLC.DF(this.圆心校准X[i].Value) && manualFree) this.圆心校准运行[i] = true;
                PLC.Y[this.圆心校准X[i].Addr.Addr] = this.圆心校准运行[i];
                // Circle-center calibration for the side steps only outside simulation, with
                // EmgTime.Out, homing done, manual mode and the platform vacuum on.
                this.YXJZ(i, !PLC.Sys->Simulation && YK_Controler.Card.EmgTime.Out && PLC.回零完成[ProgramNum] && PLC.Manual[ProgramNum] && this.平台[i].Panel[0].Vacuum.Valve, ref this.圆心校准运行[i]);
                // Panel state follows the vacuum. Vacuum on while in 等待 advances the panel to
                // 点胶定位开始, and vacuum off returns it to 等待.
                if (this.平台[i].Panel[0].Vacuum.Valve && this.平台[i].Panel[0].PanelState == UnitObject_Base.PanelState.等待)
                {
                    this.平台[i].Panel[0].PanelState = UnitObject_Base.PanelState.点胶定位开始;
                }
                else if (!this.平台[i].Panel[0].Vacuum.Valve && this.平台[i].Panel[0].PanelState != UnitObject_Base.PanelState.等待)
                {
                    this.平台[i].Panel[0].PanelState = UnitObject_Base.PanelState.等待;
                }
            }
            // The sequences run once per call after the loop, on the platform stored at their
            // start. Their enable is only EmgTime.Out and homing done, not manual mode.
            this.DW(this.CamPlatformNum, YK_Controler.Card.EmgTime.Out && PLC.回零完成[ProgramNum], ref this.定位运行);
            this.DJ(this.DisPlatformNum, YK_Controler.Card.EmgTime.Out && PLC.回零完成[ProgramNum], ref this.点胶运行);
            this.AOI_Ex(this.CamPlatformNum, YK_Controler.Card.EmgTime.Out && PLC.回零完成[ProgramNum], ref this.AOI运行);
            // A manual wipe start sets both 擦胶吐胶 and 擦胶运行, and it needs CJ_Allow like the
            // wipe-position move.
            if (PLC.DF(this.擦胶X.Value) && manualFree && this.CJ_Allow)
            {
                this.擦胶吐胶 = true;
                this.擦胶运行 = true;
            }
            PLC.Y[this.擦胶X.Addr.Addr] = this.擦胶运行;
            // The wipe routine is chosen by valve type, and both needle types share one routine. A
            // valve type not listed here runs no routine.
            switch (this.ValveType)
            {
                case YK_Controler.ValveType.JetStandard:
                    this.Jet1_CJ(PLC.Wait[ProgramNum, UnitNum], YK_Controler.Card.EmgTime.Out && PLC.回零完成[ProgramNum], ref this.擦胶运行);
                    break;
                case YK_Controler.ValveType.JetMini:
                    this.Jet2_CJ(PLC.Wait[ProgramNum, UnitNum], YK_Controler.Card.EmgTime.Out && PLC.回零完成[ProgramNum], ref this.擦胶运行);
                    break;
                case YK_Controler.ValveType.Needle:
                case YK_Controler.ValveType.NeedleOneDot:
                    this.Needle_CJ(PLC.Wait[ProgramNum, UnitNum], YK_Controler.Card.EmgTime.Out && PLC.回零完成[ProgramNum], ref this.擦胶运行);
                    break;
                // The screw jet valve has no wipe sequence here, so a wipe request for it ends at once.
                case YK_Controler.ValveType.ScrewJet:
                    this.擦胶运行 = false;
                    break;
            }
            // Calibration starts on the button edge when manualFree holds. JZ runs it only outside
            // simulation and in manual mode with homing done.
            if (PLC.DF(this.校准X.Value) && manualFree) this.校准运行 = true;
            PLC.Y[this.校准X.Addr.Addr] = this.校准运行;
            this.JZ(!PLC.Sys->Simulation && YK_Controler.Card.EmgTime.Out && PLC.回零完成[ProgramNum] && PLC.Manual[ProgramNum], ref this.校准运行);
            // On each rising edge of the 1 s pulse, each counter gains 1 while its heating flag is
            // on, so the counters count seconds. Nothing here resets them.
            if (PLC.DF(PLC.Pulse_1s))
            {                                           
                if (this.胶筒加热HR.Value) this.L胶剩余时间Show.Value += 1.0;
                if (this.备筒加热HR.Value) this.L胶预热时间Show.Value += 1.0;
            }

            // Settings are in hours, so they are scaled by 3600 to compare with the second
            // counters. For example, U胶剩余时间 8 gives 28800 s. This alarm stays on for as long as
            // that limit is reached and dry-run mode is off.
            PLC.Alm[55, (int)AlmType.DisArrivalTimeForUse] = !PLC.空跑模式.Value && this.L胶剩余时间Show.Value >= this.U胶剩余时间.Value * 3600.0;
            // The warning is set once, on entering the last half hour before the limit. With 8
            // hours, that window runs from 27000 s to below 28800 s. This code only sets the
            // warning and never clears it.
            if (PLC.DF(this.L胶剩余时间Show.Value >= (this.U胶剩余时间.Value - 0.5) * 3600.0 && this.L胶剩余时间Show.Value < this.U胶剩余时间.Value * 3600.0) && !PLC.空跑模式.Value)
            {
                PLC.Alm[55, (int)AlmType.DisArrivalTimeWarning] = true;
            }
            // Preheat OK is raised once, on the edge where the preheat counter reaches U胶预热时间
            // hours, and only outside dry-run mode.
            if (PLC.DF(this.L胶预热时间Show.Value >= this.U胶预热时间.Value * 3600.0) && !PLC.空跑模式.Value)
            {
                PLC.Alm[55, (int)AlmType.DisPreheatOK] = true;
            }
        }
        /// <summary>
        /// The wipe cylinder, where InitCJ set one up, is driven only in manual mode from its
        /// button. Its sensor and inverted sensor serve as the two end positions.
        /// </summary>
        public virtual void Cylinder()
        {
            // Units without a wipe cylinder skip all cylinder handling.
            if (!IsCJCylinder) return;
            this.擦胶气缸.Ex_S(PLC.Manual[ProgramNum], this.擦胶气缸X.Value, this.擦胶气缸Sensor.Value, !this.擦胶气缸Sensor.Value, 2u, 2u, YK_Controler.Card.EmgTime.Out, 200u, 80u, PLCEx.Data.Mem.Cylinder.Cylinder_Type.普通型);
            // The output mirrors the cylinder valve state computed by Ex_S on this call.
            this.擦胶气缸Y.Value = this.擦胶气缸.Valve;
        }
        /// <summary>
        /// Runs the vacuum of panel 0 on both platforms, mirrors it to the outputs, clears latched
        /// alarms when ALMOnRst allows it, and resets the panel state when the vacuum is off.
        /// </summary>
        public virtual unsafe void Vacuum()
        {
            for (int i = 0; i < 2; i++)
            {
                // The dry-run flag is passed in, so the vacuum logic can run with nothing real
                // attached.
                this.平台[i].Panel[0].Vacuum.Ex(PLC.空跑模式.Value, PLC.Manual[ProgramNum], this.平台真空X[i].Value, this.平台真空Sensor[i].Value, 2u, 2u, 20u, YK_Controler.Card.EmgTime.Out, 200u, true);
                // Sets Y_Keep on the card output at VacuumYNo[0] of this unit's group plus the
                // side index, so side 1 uses the next output.
                YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].VacuumYNo[0] + i].Y_Keep = true;
                this.平台真空Y[i].Value = this.平台[i].Panel[0].Vacuum.Valve;
                // The physical output is held off in dry-run mode, while 平台真空Y still shows the
                // logical valve state.
                this.平台真空Y_Out[i].Value = (this.平台[i].Panel[0].Vacuum.Valve && !PLC.空跑模式.Value);
                // When reset-on-alarm is set, a raised alarm closes the valve and clears the
                // alarm. The state check below then returns the panel to 等待.
                if (this.平台[i].Panel[0].Vacuum.ALMOnRst && this.平台[i].Panel[0].Vacuum.ALM_On)
                {
                    this.平台[i].Panel[0].Vacuum.Valve = false;
                    this.平台[i].Panel[0].Vacuum.ALM_On = false;
                }
                if (!this.平台[i].Panel[0].Vacuum.Valve && this.平台[i].Panel[0].PanelState != UnitObject_Base.PanelState.等待)
                {
                    this.平台[i].Panel[0].PanelState = UnitObject_Base.PanelState.等待;
                }
                // The vacuum-break output follows ValveEx and, like the vacuum output, is held off
                // in dry-run mode.
                this.平台真空破坏Y[i].Value = this.平台[i].Panel[0].Vacuum.ValveEx && !PLC.空跑模式.Value;
            }
        }
    }
}
