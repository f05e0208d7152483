/*
 * Runs three calibration routines as step sequences that advance once per scan, each tracked by
 * the station's step word 校准流程[Num]. JZ dispenses a test dot at the reference plus its stored
 * offset, then images the bare reference and corrects L基准相对X/Y from the vision result. JZ1 only
 * images and corrects those offsets. YXJZ images one feature at three C-axis angles and fits a
 * circle centre. All three share PLC.DotBusy and the camera result lists, and each takes
 * consecutive timer slots from PLC.InternalTimAddr, advancing it so the next caller in the scan
 * gets fresh slots.
 */
using System;
using PLCEx.YKM;
using PLCEx.Data;
using PLCEx.Data.Main;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Mem;

namespace PLCEx.DispensingEx
{
    public partial class DispensingEx
    {
        /// <summary>
        /// Called every scan for station Num. Run is both the start request and the running flag:
        /// the method clears it itself when the sequence ends, which resets the step word on the
        /// next line.
        /// </summary>
        public virtual unsafe void JZ(int Num, YK_Axis AxisX, YK_Axis AxisY, YK_Axis AxisZ, bool EN, ref bool Run)
        {
            // XY travel is allowed only when each feeder is absent, has its first cylinder off, or
            // has its axis away from this station's slot (上料AxisNum + Num); the platform vacuum
            // must also be off or confirmed, and the door closed. Steps 1 and 6 wait on this
            // condition without aborting.
            bool 安全检测 = (this.上料[0] == null || this.上料[0].Cylinder[0].Off || !this.上料Axis[0].DotFlag(this.上料AxisNum[0] + Num)) &&
                          (this.上料[1] == null || this.上料[1].Cylinder[0].Off || !this.上料Axis[1].DotFlag(this.上料AxisNum[1] + Num)) &&
                          (this.平台[Num].Panel[0].Vacuum.Valve == false || this.平台[Num].Panel[0].Vacuum.On == true) && PLC.DoorClose[ProgramNum, UnitNum];
            PLC.Tim_Internal = true;

            // A stop request on any axis, EN going low, or a wipe-cylinder alarm (when wiping and
            // its cylinder are configured) aborts the run in the same scan.
            if ((EN && (AxisX.StopEnable == false && AxisY.StopEnable == false && AxisZ.StopEnable == false)) == false || (IsCJ && IsCJCylinder && this.擦胶气缸.ALM)) Run = false;
            if (Run == false) 校准流程[Num].U = 0;
            // On the falling edge of Run, the valve is closed and DotBusy is released even when the
            // sequence was aborted mid-way.
            if (PLC.DN(Run))
            {
                点胶_ON = false;
                PLC.DotBusy = false;
            }
            // A run starts only while the step word is all clear, so it always begins at step 0
            // and a running sequence is never restarted.
            if (Run && 校准流程[Num].U == 0)
            {
                校准流程[Num][0] = true;
                PLC.DotBusy = true;
            }
            //切换至点胶Z的安全高度
            if (校准流程[Num][0] && Run && EN && !擦胶运行)
            {
                YK_Controler.DotMove(AxisZ, AxisPosNum.等待.Value);
                if (AxisZ.DotFlag(AxisPosNum.等待.Value))
                {
                    // With wiping enabled this sets 擦胶运行, and step 1 then holds until that flag is
                    // cleared; with IsCJ false the sequence continues at once.
                    擦胶运行 = IsCJ;
                    校准流程[Num][0] = false;
                    校准流程[Num][1] = true;
                }
            }
            if (校准流程[Num][1] && Run && EN && 安全检测 && !擦胶运行)
            {
                // The dispense point is the reference plus the learned offset, written into the
                // temporary slot; for example, reference X 100.0 with offset 2.5 targets 102.5.
                AxisX.DotPosition[AxisPosNum.临时.Value] = L基准X[Num].Value + L基准相对X[Num].Value;
                AxisY.DotPosition[AxisPosNum.临时.Value] = L基准Y[Num].Value + L基准相对Y[Num].Value;
                YK_Controler.DotMove(AxisX, AxisY, AxisPosNum.临时.Value);
                if (AxisX.DotFlag(AxisPosNum.临时.Value) && AxisY.DotFlag(AxisPosNum.临时.Value))
                {
                    校准流程[Num][1] = false;
                    校准流程[Num][2] = true;
                }
            }
            //点胶胶笔下降到点胶或拍照高度
            if (校准流程[Num][2] && Run && EN)
            {
                // Adding L基准相对Z to the camera height places the tip relative to the camera's focus
                // height.
                AxisZ.DotPosition[AxisPosNum.临时.Value] = CamPos_Z + L基准相对Z[Num].Value;
                YK_Controler.DotMove(AxisZ, AxisPosNum.临时.Value);
                if (AxisZ.DotFlag(AxisPosNum.临时.Value))
                {
                    校准流程[Num][2] = false;
                    校准流程[Num][3] = true;
                }
            }
            //等待腔体震动结束
            PLC.T[PLC.InternalTimAddr].Tim(校准流程[Num][3] && AxisX.INP && AxisY.INP && AxisZ.INP, 10, PLC.Tim_Type.mS, PLC.Dir.减延时);
            // The settle timer's input is step 3 with all three axes in position. When its Out
            // goes true, a D校准吐胶 of zero or less skips dispensing and goes straight to step 5.
            if (PLC.T[PLC.InternalTimAddr].Out)
            {
                //胶阀吐胶注胶
                if (D校准吐胶.Value > 0)
                {
                    点胶_ON = D校准吐胶.Value > 0;
                    校准流程[Num][3] = false;
                    校准流程[Num][4] = true;
                }
                else
                {
                    校准流程[Num][3] = false;
                    校准流程[Num][5] = true;
                }
            }
            //点胶时间
            PLC.T[PLC.InternalTimAddr + 1].Tim(校准流程[Num][4] && 点胶_ON, (UInt32)(D校准吐胶.Value * 100), PLC.Tim_Type.mS, PLC.Dir.减延时);
            // The dispense time is D校准吐胶 × 100 ms, so a value of 3 gives 300 ms. The valve stays
            // on until this timer's Out goes true.
            if (PLC.T[PLC.InternalTimAddr + 1].Out && Run && EN)
            {
                点胶_ON = false;
                校准流程[Num][4] = false;
                校准流程[Num][5] = true;
            }
            //注射完成胶阀抬起的时间
            PLC.T[PLC.InternalTimAddr + 2].Tim(校准流程[Num][5], 10, PLC.Tim_Type.mS, PLC.Dir.减延时);
            // Z returns to the wait height after a 10 ms pause, before any XY move, so the tip
            // clears the part.
            if (PLC.T[PLC.InternalTimAddr + 2].Out && Run && EN)
            {
                YK_Controler.DotMove(AxisZ, AxisPosNum.等待.Value);
                if (AxisZ.DotFlag(AxisPosNum.等待.Value))
                {
                    校准流程[Num][5] = false;
                    校准流程[Num][6] = true;
                }
            }
            //相机X回基准上方
            if (校准流程[Num][6] && Run && EN && 安全检测)
            {
                // The camera goes to the bare reference without the offset, so the vision result
                // measures where the dot landed relative to it.
                AxisX.DotPosition[AxisPosNum.临时.Value] = L基准X[Num].Value;
                AxisY.DotPosition[AxisPosNum.临时.Value] = L基准Y[Num].Value;
                YK_Controler.DotMove(AxisX, AxisY, AxisPosNum.临时.Value);
                if (AxisX.DotFlag(AxisPosNum.临时.Value) && AxisY.DotFlag(AxisPosNum.临时.Value))
                {
                    校准流程[Num][6] = false;
                    校准流程[Num][7] = true;
                }
            }
            //相机下降到拍照高度
            if (校准流程[Num][7] && Run && EN)
            {
                AxisZ.DotPosition[AxisPosNum.临时.Value] = CamPos_Z;
                YK_Controler.DotMove(AxisZ, AxisPosNum.临时.Value);
                if (AxisZ.DotFlag(AxisPosNum.临时.Value))
                {
                    校准流程[Num][7] = false;
                    校准流程[Num][8] = true;
                }
            }
            //等待腔体震动结束
            PLC.T[PLC.InternalTimAddr + 3].Tim(校准流程[Num][8] && AxisX.INP && AxisY.INP && AxisZ.INP, 20, PLC.Tim_Type.mS, PLC.Dir.减延时);
            // After a 20 ms settle, a manual capture is requested. Step 9 waits for GetMan to read
            // false before reading results.
            if (PLC.T[PLC.InternalTimAddr + 3].Out)
            {
                //相机取像
                Camera.SetMan(CameraNum, true);
                校准流程[Num][8] = false;
                校准流程[Num][9] = true;
            }
            if (校准流程[Num][9] && Run && !Camera.GetMan(CameraNum))
            {
                Camera.GetResult(CameraNum);
                if (Camera.Result[CameraNum].Count > 0)
                {
                    // The correction is subtracted: an offset of 2.5 with Q_COL/1000 equal to 0.3
                    // becomes 2.2. Only the first result is used, with its column for X and its
                    // row for Y.
                    L基准相对X[Num].Value -= Camera.Result[CameraNum][0].Q_COL / 1000;
                    L基准相对Y[Num].Value -= Camera.Result[CameraNum][0].Q_ROW / 1000;
                    校准流程[Num][9] = false;
                    PLC.DotBusy = false;
                    Run = false;
                }
                else
                {
                    // No result raises alarm 27 for this group and ends the run with the offsets
                    // unchanged.
                    PLC.Alm[27, (Byte)GroupIndex] = true;
                    校准流程[Num][9] = false;
                    PLC.DotBusy = false;
                    Run = false;
                }
            }
            PLC.Tim_Internal = false;
            // Four timers were started above (settle, dispense, lift, capture settle), so the
            // address moves by four.
            PLC.InternalTimAddr += 4;
        }
        /// <summary>
        /// Uses the same start, abort and safety logic as JZ but does no dispensing. Both X axes go
        /// to the station's reference slot and Y goes to the pick slot before imaging.
        /// </summary>
        public virtual void JZ1(int Num, YK_Axis AxisCamX, YK_Axis AxisX, YK_Axis AxisY, YK_Axis AxisZ, bool EN, ref bool Run)
        {
            bool 安全检测 = (this.上料[0] == null || this.上料[0].Cylinder[0].Off || !this.上料Axis[0].DotFlag(this.上料AxisNum[0] + Num)) &&
                          (this.上料[1] == null || this.上料[1].Cylinder[0].Off || !this.上料Axis[1].DotFlag(this.上料AxisNum[1] + Num)) &&
                          (this.平台[Num].Panel[0].Vacuum.Valve == false || this.平台[Num].Panel[0].Vacuum.On == true) && PLC.DoorClose[ProgramNum, UnitNum];
            PLC.Tim_Internal = true;

            if ((EN && (AxisCamX.StopEnable == false && AxisX.StopEnable == false && AxisY.StopEnable == false && AxisZ.StopEnable == false)) == false || (IsCJ && IsCJCylinder && this.擦胶气缸.ALM)) Run = false;
            if (Run == false) 校准流程[Num].U = 0;
            if (PLC.DN(Run)) PLC.DotBusy = false;
            if (Run && 校准流程[Num].U == 0)
            {
                校准流程[Num][0] = true;
                PLC.DotBusy = true;
            }
            //切换至点胶Z的安全高度
            if (校准流程[Num][0] && Run && EN && !擦胶运行)
            {
                YK_Controler.DotMove(AxisZ, AxisPosNum.等待.Value);
                if (AxisZ.DotFlag(AxisPosNum.等待.Value))
                {
                    擦胶运行 = IsCJ;
                    校准流程[Num][0] = false;
                    校准流程[Num][1] = true;
                }
            }
            if (校准流程[Num][1] && Run && EN && 安全检测 && !擦胶运行)
            {
                // Reference slots are two apart per station; for example, Num 1 uses 基准A1 + 2 for
                // both X axes.
                YK_Controler.DotMove(AxisCamX, AxisPosNum.基准A1.Value + Num * 2);
                YK_Controler.DotMove(AxisX, AxisPosNum.基准A1.Value + Num * 2);
                YK_Controler.DotMove(AxisY, AxisPosNum.取料.Value);
                if (AxisCamX.DotFlag(AxisPosNum.基准A1.Value + Num * 2) && AxisX.DotFlag(AxisPosNum.基准A1.Value + Num * 2) && AxisY.DotFlag(AxisPosNum.取料.Value))
                {
                    校准流程[Num][1] = false;
                    校准流程[Num][2] = true;
                }
            }
            //等待腔体震动结束
            PLC.T[PLC.InternalTimAddr].Tim(校准流程[Num][2] && AxisX.INP && AxisY.INP && AxisZ.INP, 20, PLC.Tim_Type.mS, PLC.Dir.减延时);
            if (PLC.T[PLC.InternalTimAddr].Out)
            {
                //相机取像
                Camera.SetMan(CameraNum, true);
                校准流程[Num][2] = false;
                校准流程[Num][3] = true;
            }
            // As in JZ, a missing result raises alarm 27 and ends the run with the offsets unchanged.
            if (校准流程[Num][3] && Run && !Camera.GetMan(CameraNum))
            {
                Camera.GetResult(CameraNum);
                if (Camera.Result[CameraNum].Count > 0)
                {
                    L基准相对X[Num].Value -= Camera.Result[CameraNum][0].Q_COL / 1000;
                    L基准相对Y[Num].Value -= Camera.Result[CameraNum][0].Q_ROW / 1000;
                }
                else PLC.Alm[27, (Byte)GroupIndex] = true;
                校准流程[Num][3] = false;
                PLC.DotBusy = false;
                Run = false;
            }
            PLC.Tim_Internal = false;
            // Only one timer slot is used here, so the address moves by one.
            PLC.InternalTimAddr += 1;
        }

        /// <summary>
        /// Finds a rotation centre from three images and updates L校准位置X/Y and the station's
        /// relative offsets. Only the X, Z and C axes move.
        /// </summary>
        public virtual unsafe void YXJZ(int Num, YK_Axis AxisX, YK_Axis AxisZ, YK_Axis AxisC, bool EN, ref bool Run)
        {
            PLC.Tim_Internal = true;

            // A stop on C aborts the run regardless of EN. There is no wipe-cylinder or feeder
            // safety check here.
            if ((EN && (AxisX.StopEnable == false && AxisZ.StopEnable == false)) == false || AxisC.StopEnable) Run = false;
            if (Run == false) 校准流程[Num].U = 0;
            if (PLC.DN(Run)) PLC.DotBusy = false;
            // A fresh run clears the centre-failure alarm and resets the point counter, so points
            // are stored from index 0.
            if (Run && 校准流程[Num].U == 0)
            {
                PLC.Alm[(int)MES_ALM.圆心校准失败, (Byte)this.GroupIndex] = false;
                圆心校准计数 = 0;
                校准流程[Num][0] = true;
                PLC.DotBusy = true;
            }
            //切换至点胶Z的安全高度
            if (校准流程[Num][0] && Run && EN)
            {
                YK_Controler.DotMove(AxisZ, AxisPosNum.等待.Value);
                if (AxisZ.DotFlag(AxisPosNum.等待.Value))
                {
                    校准流程[Num][0] = false;
                    校准流程[Num][1] = true;
                }
            }
            if (校准流程[Num][1] && Run && EN)
            {
                YK_Controler.DotMove(AxisX, Num + AxisPosNum.校准.Value);
                if (AxisX.DotFlag(Num + AxisPosNum.校准.Value))
                {
                    校准流程[Num][1] = false;
                    校准流程[Num][2] = true;
                }
            }
            if (校准流程[Num][2] && Run && EN)
            {
                // C goes to 120 × the point count, giving 0, 120 and 240 for the three captures. Z
                // goes to the station's calibration slot (Num + 校准).
                AxisC.DotPosition[AxisPosNum.校准.Value] = 120 * 圆心校准计数;
                YK_Controler.DotMove(AxisC, AxisPosNum.校准.Value);
                YK_Controler.DotMove(AxisZ, Num + AxisPosNum.校准.Value);
                if (AxisC.DotFlag(AxisPosNum.校准.Value) && AxisZ.DotFlag(Num + AxisPosNum.校准.Value))
                {
                    校准流程[Num][2] = false;
                    校准流程[Num][3] = true;
                }
            }
            //等待腔体震动结束
            PLC.T[PLC.InternalTimAddr].Tim(校准流程[Num][3] && AxisX.INP && AxisZ.INP && AxisC.INP, 20, PLC.Tim_Type.mS, PLC.Dir.减延时);
            // After settling, camera CameraNum + 1 is triggered with argument 10. In simulation no
            // trigger is sent, and step 4 reads whatever result the camera holds.
            if (PLC.T[PLC.InternalTimAddr].Out)
            {
                //相机取像
                if (!PLC.Sys->Simulation) Camera.SetTrigger(CameraNum + 1, 10);
                校准流程[Num][3] = false;
                校准流程[Num][4] = true;
            }
            if (校准流程[Num][4] && Run && !Camera.Busy(CameraNum + 1))
            {
                Camera.GetResult(CameraNum + 1);
                if (Camera.Result[CameraNum + 1].Count > 0)
                {
                    // Each point is the first result's column and row divided by 1000, stored at
                    // the current count before the count is incremented.
                    圆心临时位置[圆心校准计数].X = Camera.Result[CameraNum + 1][0].Q_COL / 1000;
                    圆心临时位置[圆心校准计数].Y = Camera.Result[CameraNum + 1][0].Q_ROW / 1000;
                    圆心校准计数++;
                    if (圆心校准计数 >= 3)
                    {
                        ArcPass Center = new ArcPass();
                        // Once three points are stored, GetCenter fills Center. A false return
                        // raises the failure alarm and leaves the positions and offsets untouched.
                        if (Calculate.GetCenter(圆心临时位置[0], 圆心临时位置[1], 圆心临时位置[2], ref Center))
                        {
                            // The centre's X is added to L校准位置X, while its Y replaces L校准位置Y. The
                            // offsets become the first point (taken at C 0) minus the centre, so
                            // point (5.2, 3.1) with centre (5.0, 3.0) gives (0.2, 0.1).
                            L校准位置X.Value += Center.middle.X;
                            L校准位置Y.Value = Center.middle.Y;
                            L基准相对X[Num].Value = 圆心临时位置[0].X - Center.middle.X;
                            L基准相对Y[Num].Value = 圆心临时位置[0].Y - Center.middle.Y;
                        }
                        else PLC.Alm[(int)MES_ALM.圆心校准失败, (Byte)GroupIndex] = true;
                        校准流程[Num][4] = false;
                        校准流程[Num][5] = true;
                        圆心校准计数 = 0;
                    }
                    else
                    {
                        // With fewer than three points, the sequence loops back to step 2 to
                        // rotate C and capture again.
                        校准流程[Num][4] = false;
                        校准流程[Num][2] = true;
                    }

                }
                else
                {
                    // A capture with no result raises the failure alarm and still routes through
                    // step 5, which is where Run is cleared.
                    PLC.Alm[(int)MES_ALM.圆心校准失败, (Byte)GroupIndex] = true;
                    校准流程[Num][4] = false;
                    校准流程[Num][5] = true;
                }
            }
            // Step 5 ends the run only while EN is true. The step word is then reset on the next
            // scan because Run is false.
            if (校准流程[Num][5] && Run && EN)
            {
                校准流程[Num][5] = false;
                PLC.DotBusy = false;
                Run = false;
            }
            PLC.Tim_Internal = false;
            // The address advances by four, the same stride as JZ.
            PLC.InternalTimAddr += 4;
        }
    }
}
