/*
 * Sets up the dispensing group's platform-vacuum and wiper I/O and runs the group's scan-by-scan
 * work. The Init methods store raw addresses in this group's YK_Controler.DisBase.Bit_Base entries
 * and build BoolClass views over the PLC X and Y areas from them. CJMan then drives the wiper
 * through those views. Work is called once per scan: it resets the step-slot counter SNum,
 * rebuilds taught positions, services manual valve and wiper control, and steps the platform,
 * positioning and dispensing sequences. The static Dot_RunEx overloads are step machines that
 * share PLC.DotBusy, so only one positioning sequence can start at a time.
 */
using System;
using PLCEx.Data;
using PLCEx.YKM;
using Main = PLCEx.Data.Main;

namespace PLCEx.DispensingEx
{
    public unsafe partial class DispensingArcEx
    {
        /// <summary>
        /// 初始化Platform A工作台（摆盘平台）
        /// </summary>
        public unsafe void InitPlatformA(double VacuumAddrX, int VacuumYNo, double VacuumDestroyAddrY, Data.Mem.UnitObject Platform)
        {
            // Platform A uses slot 0 of each address array in this group's Bit_Base entry. The
            // BoolClass objects below read these stored values back, so the stores must come
            // first.
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumAddrX[0] = VacuumAddrX;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[0] = VacuumYNo;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumDestroyAddrY[0] = VacuumDestroyAddrY;

            平台[0] = Platform;
            平台真空Sensor[0] = new Main.BaseStructure.BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumAddrX[0]);
            // The vacuum command view sits 200 above the controller Y channel's address, while
            // 平台真空Y_Out below uses the channel address itself.
            平台真空Y[0] = new Main.BaseStructure.BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[0]].Addr.Addr + 200);
            平台真空Y_Out[0] = new Main.BaseStructure.BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[0]].Addr.Addr);
            平台真空破坏Y[0] = new Main.BaseStructure.BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumDestroyAddrY[0]);
        }
        /// <summary>
        /// 初始化Platform B工作台（摆盘平台）
        /// </summary>
        public unsafe void InitPlatformB(double VacuumAddrX, int VacuumYNo, double VacuumDestroyAddrY, Data.Mem.UnitObject Platform)
        {
            // The mirror of InitPlatformA for platform index 1.
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumAddrX[1] = VacuumAddrX;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[1] = VacuumYNo;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumDestroyAddrY[1] = VacuumDestroyAddrY;

            // Platform B uses slot 1 of the same arrays, so its addresses never overwrite platform
            // A's.
            平台[1] = Platform;
            平台真空Sensor[1] = new Main.BaseStructure.BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumAddrX[1]);
            平台真空Y[1] = new Main.BaseStructure.BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[1]].Addr.Addr + 200);
            平台真空Y_Out[1] = new Main.BaseStructure.BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumYNo[1]].Addr.Addr);
            平台真空破坏Y[1] = new Main.BaseStructure.BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VacuumDestroyAddrY[1]);
        }
        /// <summary>
        /// 初始化清胶组（擦胶仅电机模式）
        /// </summary>
        public unsafe void InitCJ(double CjMotorAddrY, double CjJettingAddrY)
        {
            // IsCJCylinder false selects motor-only wiping. CjJettingAddrY is stored, but only the
            // motor gets a BoolClass view here.
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].IsCJCylinder = false;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjMotorAddrY = CjMotorAddrY;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjJettingAddrY = CjJettingAddrY;
            擦胶电机Y = new Main.BaseStructure.BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjMotorAddrY);
        }

        /// <summary>
        /// 初始化清胶组（擦胶有气缸模式）
        /// </summary>
        public unsafe void InitCJ(double CjCylinderSensor1AAddrX, double CjCylinderAddrY, double CjMotorAddrY, Data.Mem.Cylinder CJCylinder)
        {
            // IsCJCylinder true selects cylinder wiping. Both the cylinder sensor and its output
            // are built from the stored addresses, along with the motor output.
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].IsCJCylinder = true;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjCylinderSensorAAddrX = CjCylinderSensor1AAddrX;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjCylinderAddrY= CjCylinderAddrY;
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjMotorAddrY = CjMotorAddrY;

            擦胶气缸 = CJCylinder;
            擦胶气缸Sensor = new Main.BaseStructure.BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjCylinderSensorAAddrX);
            擦胶气缸Y = new Main.BaseStructure.BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjCylinderAddrY);
            擦胶电机Y = new Main.BaseStructure.BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CjMotorAddrY);
        }

        public void Set_Inv(int MoveSelect = 0)
        {
            // Applies a default-initialised Cartesian configuration to this group on controller 0.
            // The result code is passed to PLC.ErrProcess with its flag set to true.
            YKCat2.YKE_RESULT_CODE resultCode = YKCat2.ProCon.YKM_GroupSetCartesian(0, GroupIndex, default(YKCat2.YKS_GroupCartesianConfig));

            PLC.ErrProcess("YKM_GroupSetCartesian", resultCode, true);
        }

        public event PLC.WorkEventHandler WorkEx;

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true whenever AxisC[0] is below 210 or
        /// above 330. Otherwise it needs both AxisY[0].Dot_GE(5, 100) and the second head's test:
        /// AxisC[1] outside 30..150, or AxisY[1].Dot_GE(5, 100). Example: AxisC[0] at 250 and
        /// AxisY[0] failing Dot_GE gives false.
        /// </summary>
        public bool CJ_Allow
        {
            get => (AxisC[0].Position < 210 || AxisC[0].Position > 330) || AxisY[0].Dot_GE(5, 100) && ((AxisC[1].Position > 150 || AxisC[1].Position < 30) || AxisY[1].Dot_GE(5, 100));
        }

        /// <summary>
        /// Runs one step-machine slot, Dot_S[SNum], for a ten-axis move. Bit 0 sends every Z, C and
        /// A axis to the wait position, bit 1 moves both XY pairs to RunNum, and bit 2 moves C and
        /// A to RunNum. Bit 7 then lowers Z to RunNum, but only when Drop is set. The slot is
        /// picked by call order, so callers must make the same calls in the same order every scan.
        /// </summary>
        public static void Dot_RunEx(YK_Axis AxisX, YK_Axis AxisY, YK_Axis AxisZ, YK_Axis AxisC, YK_Axis AxisA, YK_Axis AxisX1, YK_Axis AxisY1, YK_Axis AxisZ2, YK_Axis AxisC2, YK_Axis AxisA2, bool Drop, ushort RunNum, bool EN, bool Run)
        {
            if (!PLC.PLCRun)
                return;

            // Any stopped axis or a cleared EN wipes every step bit of this slot, and a running slot
            // releases DotBusy. Run is only a parameter, so clearing it affects just this call.
            if ((!EN | AxisX.StopEnable | AxisY.StopEnable | AxisZ.StopEnable | AxisC.StopEnable | AxisA.StopEnable | AxisZ2.StopEnable | AxisC2.StopEnable | AxisA2.StopEnable | AxisX1.StopEnable) | AxisY1.StopEnable)
            {
                if (Dot_S[SNum].Byte[0] != 0) PLC.DotBusy = false;
                Dot_S[SNum].Byte[0] = 0; Run = false;
            }
            // When PLC.DF reports on the combined stop flags, DotBusy is released even if the busy
            // slot belongs to another caller, so a stop anywhere frees the shared lock.
            if (PLC.DF((AxisX.StopEnable | AxisY.StopEnable | AxisZ.StopEnable | AxisC.StopEnable | AxisA.StopEnable | AxisZ2.StopEnable | AxisC2.StopEnable | AxisA2.StopEnable | AxisX1.StopEnable) | AxisY1.StopEnable) & PLC.DotBusy) PLC.DotBusy = false;

            // A sequence starts only if this slot is fully idle (all eight bits zero) and no other
            // slot holds DotBusy. Taking DotBusy here blocks every other Dot_RunEx start until
            // this slot finishes or is cleared.
            if (Run & Dot_S[SNum].Byte[0] == 0 & !PLC.DotBusy & EN) { PLC.DotBusy = true; Dot_S[SNum][0] = true; }
            
            // Each step keeps commanding its move every scan and advances only once all the listed
            // axes report DotFlag for the target.
            if (Dot_S[SNum][0] & EN)
            {
                YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                YK_Controler.DotMove(AxisZ2, (int)AxisPosNum.等待.Value);
                YK_Controler.DotMove(AxisC, (int)AxisPosNum.等待.Value);
                YK_Controler.DotMove(AxisA, (int)AxisPosNum.等待.Value);
                YK_Controler.DotMove(AxisC2, (int)AxisPosNum.等待.Value);
                YK_Controler.DotMove(AxisA2, (int)AxisPosNum.等待.Value);

                if (AxisZ.DotFlag((int)AxisPosNum.等待.Value) & AxisZ2.DotFlag((int)AxisPosNum.等待.Value) & AxisC.DotFlag((int)AxisPosNum.等待.Value) & AxisA.DotFlag((int)AxisPosNum.等待.Value) & AxisC2.DotFlag((int)AxisPosNum.等待.Value) & AxisA2.DotFlag((int)AxisPosNum.等待.Value))
                {
                    Dot_S[SNum][0] = false;
                    Dot_S[SNum][1] = true;
                }
            }
            // XY and X1/Y1 are commanded together. The step waits for all four axes before moving
            // on to rotation.
            if (Dot_S[SNum][1] & EN)
            {
                YK_Controler.DotMove(AxisX, AxisY, RunNum);
                YK_Controler.DotMove(AxisX1, AxisY1, RunNum);

                if (AxisX.DotFlag(RunNum) & AxisY.DotFlag(RunNum) & AxisX1.DotFlag(RunNum) & AxisY1.DotFlag(RunNum))
                {
                    Dot_S[SNum][1] = false;
                    Dot_S[SNum][2] = true;
                }
            }
            if (Dot_S[SNum][2] & EN)
            {
                YK_Controler.DotMove(AxisC, RunNum);
                YK_Controler.DotMove(AxisA, RunNum);

                if (AxisC.DotFlag(RunNum) & AxisA.DotFlag(RunNum))
                {
                    Dot_S[SNum][2] = false;
                    // Without Drop the sequence ends here: all step bits are cleared and DotBusy
                    // is released. With Drop, bit 7 takes over the Z descent.
                    if (Drop)
                    {
                        Dot_S[SNum][7] = true;
                    }
                    else
                    {
                        Dot_S[SNum].Byte[0] = 0; 
                        PLC.DotBusy = false;
                    }
                }
            }
            // Bit 7, not bit 3, holds the drop step. Clearing Byte[0] when it completes also
            // clears any of bits 0–7.
            if (Dot_S[SNum][7] & EN)
            {
                YK_Controler.DotMove(AxisZ, RunNum); 

                if (AxisZ.DotFlag(RunNum))
                {
                    Dot_S[SNum].Byte[0] = 0;
                    PLC.DotBusy = false;
                }
            }
            // Advancing SNum hands the next call its own slot. Work resets SNum to 0 at the start
            // of each scan.
            SNum++;
        }
        /// <summary>
        /// A three-axis variant: bit 0 raises AxisZ and AxisZ1 to the wait position, bit 1 moves
        /// Axis to RunNum, and bit 2 lowers AxisZ when Drop is set. The start test checks only bits
        /// 0–2, not the whole byte.
        /// </summary>
        public static void Dot_RunEx(YK_Axis Axis, YK_Axis AxisZ, YK_Axis AxisZ1, bool Drop, ushort RunNum, bool EN, bool Run)
        {
            if (!PLC.PLCRun)
                return;

            if ((!EN | Axis.StopEnable | AxisZ.StopEnable) | AxisZ1.StopEnable)
            {
                if (Dot_S[SNum].Byte[0] != 0) PLC.DotBusy = false;
                Dot_S[SNum].Byte[0] = 0; Run = false;
            }
            // Same shared DotBusy release on PLC.DF of the stop flags as in the ten-axis overload.
            if (PLC.DF((Axis.StopEnable| AxisZ.StopEnable) | AxisZ1.StopEnable) & PLC.DotBusy) PLC.DotBusy = false;

            if (Run & !Dot_S[SNum][0] & !Dot_S[SNum][1] & !Dot_S[SNum][2] & !PLC.DotBusy & EN) { PLC.DotBusy = true; Dot_S[SNum][0] = true; }

            if (Dot_S[SNum][0] & EN)
            {
                YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                YK_Controler.DotMove(AxisZ1, (int)AxisPosNum.等待.Value);

                if (AxisZ.DotFlag((int)AxisPosNum.等待.Value) & AxisZ1.DotFlag((int)AxisPosNum.等待.Value))
                {
                    Dot_S[SNum][0] = false;
                    Dot_S[SNum][1] = true;
                }
            }
            // Without Drop, reaching RunNum on Axis ends the sequence and frees DotBusy. With
            // Drop, bit 2 follows.
            if (Dot_S[SNum][1] & EN)
            {
                YK_Controler.DotMove(Axis, RunNum);

                if (Axis.DotFlag(RunNum))
                {
                    Dot_S[SNum][1] = false;
                    if (Drop)
                    {
                        Dot_S[SNum][2] = true;
                    }
                    else
                    {
                        Dot_S[SNum].Byte[0] = 0;
                        PLC.DotBusy = false;
                    }
                }
            }
            if (Dot_S[SNum][2] & EN)
            {
                YK_Controler.DotMove(AxisZ, RunNum);

                if (AxisZ.DotFlag(RunNum))
                {
                    Dot_S[SNum].Byte[0] = 0;
                    PLC.DotBusy = false;
                }
            }
            SNum++;
        }
        /// <summary>
        /// Same as the three-axis variant, except step 1 also moves AxisC to RunNum and waits for
        /// both Axis and AxisC before finishing or dropping.
        /// </summary>
        public static void Dot_RunEx(YK_Axis Axis, YK_Axis AxisC, YK_Axis AxisZ, YK_Axis AxisZ1, bool Drop, ushort RunNum, bool EN, bool Run)
        {
            if (!PLC.PLCRun)
                return;

            if ((!EN | Axis.StopEnable | AxisC.StopEnable | AxisZ.StopEnable) | AxisZ1.StopEnable)
            {
                if (Dot_S[SNum].Byte[0] != 0) PLC.DotBusy = false;
                Dot_S[SNum].Byte[0] = 0; Run = false;
            }
            if (PLC.DF((Axis.StopEnable | AxisC.StopEnable | AxisZ.StopEnable) | AxisZ1.StopEnable) & PLC.DotBusy) PLC.DotBusy = false;

            if (Run & !Dot_S[SNum][0] & !Dot_S[SNum][1] & !Dot_S[SNum][2] & !PLC.DotBusy & EN) { PLC.DotBusy = true; Dot_S[SNum][0] = true; }

            if (Dot_S[SNum][0] & EN)
            {
                YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                YK_Controler.DotMove(AxisZ1, (int)AxisPosNum.等待.Value);

                if (AxisZ.DotFlag((int)AxisPosNum.等待.Value) & AxisZ1.DotFlag((int)AxisPosNum.等待.Value))
                {
                    Dot_S[SNum][0] = false;
                    Dot_S[SNum][1] = true;
                }
            }
            if (Dot_S[SNum][1] & EN)
            {
                YK_Controler.DotMove(Axis, RunNum);
                YK_Controler.DotMove(AxisC, RunNum);

                if (Axis.DotFlag(RunNum) & AxisC.DotFlag(RunNum))
                {
                    Dot_S[SNum][1] = false;
                    if (Drop)
                    {
                        Dot_S[SNum][2] = true;
                    }
                    else
                    {
                        Dot_S[SNum].Byte[0] = 0;
                        PLC.DotBusy = false;
                    }
                }
            }
            if (Dot_S[SNum][2] & EN)
            {
                YK_Controler.DotMove(AxisZ, RunNum);

                if (AxisZ.DotFlag(RunNum))
                {
                    Dot_S[SNum].Byte[0] = 0;
                    PLC.DotBusy = false;
                }
            }
            SNum++;
        }

        /// <summary>
        /// Queues a run for unit Num by writing its options into Bit_Base[GroupIndex + Num] and
        /// setting RunEn. It returns false and changes nothing while the unit is busy or a run is
        /// already pending, so a repeated call cannot overwrite the queued options.
        /// </summary>
        public unsafe bool Run(int Num, Main.BaseStructure.CCDPosition CCD_Pos, bool ValveEN, bool OnlyVision = false, bool VisionMan = true)
        {
            if (!Busy(Num) & !YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].RunEn)
            {
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].ValveEN = ValveEN;
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].OnlyVision = OnlyVision;
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].VisionMan = VisionMan;
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].RunEn = true;
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Call order matters here. Positions are rebuilt before manual control and the sequences
        /// use them, and SNum is zeroed before any Dot_RunEx call inside them. WorkEx runs last,
        /// after all built-in logic for the scan.
        /// </summary>
        public virtual void Work()
        {
            SNum = 0;

            // Alarms on both units are reset only while this program's alarm-reset button is held.
            if (PLC.报警复位按钮[ProgramNum])
            {
                if (Warnning(0)) RstWarnning(0);
                if (Warnning(1)) RstWarnning(1);
            }

            // Dry-run mode simulates both the vision and AOI results.
            VisionSimulation = PLC.空跑模式.Value;
            AoiSimulation = PLC.空跑模式.Value;

            CenPos();

            ValveMan();

            CJMan();

            Man();

            Cylinder();

            Vacuum();

            // Both platform sequences and the DW and DJ sequences are enabled only after the
            // emergency timer output and homing-done flag are both true. The platforms use wait
            // slot 0, while DW_S and DJ_S use slot UnitNum.
            PT_S(0,  YK_Controler.Card.EmgTime.Out & PLC.回零完成[ProgramNum], PLC.Wait[ProgramNum, 0], PLC.AutoStart[ProgramNum]);
            PT_S(1, YK_Controler.Card.EmgTime.Out & PLC.回零完成[ProgramNum], PLC.Wait[ProgramNum, 0], PLC.AutoStart[ProgramNum]);

            DW_S(YK_Controler.Card.EmgTime.Out & PLC.回零完成[ProgramNum], PLC.Wait[ProgramNum, UnitNum], PLC.AutoStart[ProgramNum]);

            DJ_S(YK_Controler.Card.EmgTime.Out & PLC.回零完成[ProgramNum], PLC.Wait[ProgramNum, UnitNum], PLC.AutoStart[ProgramNum]);

            WorkEx?.Invoke();
        }
        /// <summary>
        /// Rebuilds every taught reference position from the parameters on each scan, so edits take
        /// effect without a restart. Dispense and height-check Z are stored as offsets from camera
        /// Z. For example, with camera Z at 10 and dispense Z at 12, offset[platform,0] is 2.
        /// </summary>
        public virtual unsafe void CenPos()
        {
            // Index [platform, 0] holds dispense Z minus camera Z, and [platform, 1] holds
            // height-check Z minus camera Z.
            double[,] offset = new double[2, 2];
            for (int platform = 0; platform < 2; platform++)
            {
                WaitPos_Z(platform, LZ等待位置[platform].Value);
                CamPos_Z(platform, LZ相机位置[platform].Value);
                DisPos_Z(platform, LZ点胶位置[platform].Value);
                AltimetryPos_Z(platform, LZ测高位置[platform].Value);

                YK_Controler.DisBase.Bit_Base[(int)GroupIndex + platform].OriginPos.X = L基准X[platform].Value;
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex + platform].OriginPos.Y = L基准Y[platform].Value;
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex + platform].OriginPos.Z = L基准Z[platform].Value;

                offset[platform, 0] = DisPos_Z(platform)- CamPos_Z(platform);
                offset[platform, 1] = AltimetryPos_Z(platform)- CamPos_Z(platform);

                // Slot 1 of MoveOffset is the dispense offset: the shared relative value plus this
                // platform's trim, with Z also carrying the dispense-minus-camera difference.
                MoveOffset[platform].X[1] = L基准相对X.Value + S平台微调X[platform].Value;
                MoveOffset[platform].Y[1] = L基准相对Y.Value + S平台微调Y[platform].Value;
                MoveOffset[platform].Z[1] = L基准相对Z.Value + S平台微调Z[platform].Value + offset[platform, 0];

                // Slot 2 is the height-check offset. It has no per-platform trim, only the
                // height-minus-camera difference on Z.
                MoveOffset[platform].X[2] = L基准相对X1.Value;
                MoveOffset[platform].Y[2] = L基准相对Y1.Value;
                MoveOffset[platform].Z[2] = L基准相对Z1.Value + offset[platform, 1];
            }

            //--X--//
            AxisX[0].DotPosition[(int)AxisPosNum.相机基准A.Value] = L基准X[0].Value;
            AxisX[0].DotPosition[(int)AxisPosNum.相机基准B.Value] = L基准X[1].Value;
            // Height-check positions are on AxisX[0], while dispense, calibration, wipe and purge
            // positions are on AxisX[1]. For example, base X 100 with a slot-2 X offset of 15
            // gives 115.
            AxisX[0].DotPosition[(int)AxisPosNum.测高基准A.Value] = L基准X[0].Value + MoveOffset[0].X[2];
            AxisX[0].DotPosition[(int)AxisPosNum.测高基准B.Value] = L基准X[1].Value + MoveOffset[1].X[2];
            AxisX[1].DotPosition[(int)AxisPosNum.点胶基准A.Value] = L基准X[0].Value + MoveOffset[0].X[1];
            AxisX[1].DotPosition[(int)AxisPosNum.点胶基准B.Value] = L基准X[1].Value + MoveOffset[1].X[1];
            AxisX[1].DotPosition[(int)AxisPosNum.校准位置.Value] = L校准位置X.Value;
            AxisX[1].DotPosition[(int)AxisPosNum.擦胶.Value] = L擦胶X.Value;
            AxisX[1].DotPosition[(int)AxisPosNum.排胶.Value] = L排胶X.Value;
            //--Y--//
            AxisY[0].DotPosition[(int)AxisPosNum.相机基准A.Value] = L基准Y[0].Value;
            AxisY[0].DotPosition[(int)AxisPosNum.测高基准A.Value] = L基准Y[0].Value + MoveOffset[0].Y[2];
            AxisY[0].DotPosition[(int)AxisPosNum.点胶基准A.Value] = L基准Y[0].Value + MoveOffset[0].Y[1];
            AxisY[0].DotPosition[(int)AxisPosNum.校准位置.Value] = L校准位置Y.Value;
            AxisY[0].DotPosition[(int)AxisPosNum.取料.Value] = L取料位置[0].Value;
            AxisY[0].DotPosition[(int)AxisPosNum.放料.Value] = L放料位置[0].Value;
            AxisY[1].DotPosition[(int)AxisPosNum.相机基准B.Value] = L基准Y[1].Value;
            AxisY[1].DotPosition[(int)AxisPosNum.测高基准B.Value] = L基准Y[1].Value + MoveOffset[1].Y[2];
            AxisY[1].DotPosition[(int)AxisPosNum.点胶基准B.Value] = L基准Y[1].Value + MoveOffset[1].Y[1];
            AxisY[1].DotPosition[(int)AxisPosNum.取料.Value] = L取料位置[1].Value;
            AxisY[1].DotPosition[(int)AxisPosNum.放料.Value] = L放料位置[1].Value;
            //--Z--//
            AxisZ[0].DotPosition[(int)AxisPosNum.等待.Value] = (AxisZ[0].DotPosition[1] + AxisZ[0].DotPosition[2]) / 2;
            AxisZ[0].DotPosition[(int)AxisPosNum.相机基准A.Value] = L基准Z[0].Value + CamPos_Z(0);
            AxisZ[0].DotPosition[(int)AxisPosNum.相机基准B.Value] = L基准Z[1].Value + CamPos_Z(1);
            AxisZ[0].DotPosition[(int)AxisPosNum.测高基准A.Value] = L基准Z[0].Value + CamPos_Z(0) + offset[0, 1];
            AxisZ[0].DotPosition[(int)AxisPosNum.测高基准B.Value] = L基准Z[1].Value + CamPos_Z(1) + offset[1, 1];
            AxisZ[0].DotPosition[(int)AxisPosNum.校准位置.Value] = L校准位置Z.Value;
            AxisZ[1].DotPosition[(int)AxisPosNum.等待.Value] = LZ等待位置[1].Value;
            // Example: base Z 5, camera Z 10 and offset[0,0] 2 give 17, which equals base Z plus
            // the taught dispense Z.
            AxisZ[1].DotPosition[(int)AxisPosNum.点胶基准A.Value] = L基准Z[0].Value + CamPos_Z(0) + offset[0, 0];
            AxisZ[1].DotPosition[(int)AxisPosNum.点胶基准B.Value] = L基准Z[1].Value + CamPos_Z(1) + offset[1, 0];
            // The second head's calibration Z is set 2 below the first head's calibration Z
            // parameter.
            AxisZ[1].DotPosition[(int)AxisPosNum.校准位置.Value] = L校准位置Z.Value - 2;
            AxisZ[1].DotPosition[(int)AxisPosNum.擦胶.Value] = L擦胶Z.Value;
            AxisZ[1].DotPosition[(int)AxisPosNum.排胶.Value] = L排胶Z.Value;
            //--C--//
            AxisC[0].DotPosition[(int)AxisPosNum.取料.Value] = 270.00;
            AxisC[0].DotPosition[(int)AxisPosNum.放料.Value] = 270.00;
            AxisC[1].DotPosition[(int)AxisPosNum.取料.Value] = 270.00;
            AxisC[1].DotPosition[(int)AxisPosNum.放料.Value] = 270.00;
        }
        public virtual unsafe void ValveMan()
        {
            // PLC.Control updates 点胶_ON from the PLC.DF edge of the 胶阀X input, gated by 出胶有效HR and
            // this program's manual flag.
            PLC.Control(PLC.DF(胶阀X.Value) & 出胶有效HR.Value, PLC.Manual[ProgramNum], ref 点胶_ON);

            // Manual valve drive applies only when neither unit is busy with UseNum 2 and the
            // valve channel's Y_EX is not set. Otherwise 胶阀Y simply mirrors the controller
            // channel's Out.
            if(!((Busy(0) && UseNum(0) == 2) || (Busy(1) && UseNum(1) == 2)) && !YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Y_EX)
            {
                if (IsDot && 点胶_ON && 出胶有效HR.Value)
                {
                    // In dot mode the output is inverted every scan while manual dispensing is on,
                    // producing an on/off pulse train at half the scan rate.
                    PLC.Y[YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Addr.Addr] = !PLC.Y[YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Addr.Addr];
                }
                else
                {
                    PLC.Y[YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Addr.Addr] = 点胶_ON && 出胶有效HR.Value;
                }
                胶阀Y.Value = PLC.Y[YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Addr.Addr];
            }
            else
            {
                胶阀Y.Value = YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Out;
            }

            // A PLC.DN edge on 出胶有效HR switches manual dispensing off, so it does not resume when
            // the enable returns.
            if (PLC.DN(出胶有效HR.Value) && 点胶_ON) 点胶_ON = false;
        }
        public virtual void CJMan()
        {
            // This method uses two internal timers, at InternalTimAddr and InternalTimAddr + 1.
            // Adding 4 at the end reserves a block of four, so later callers get separate timers
            // provided the call order stays the same.
            PLC.Tim_Internal = true;
            PLC.Control(PLC.DF(擦胶电机X.Value)&&出胶有效HR.Value, PLC.Manual[ProgramNum], ref 擦胶电机);
            // The motor output inverts each scan while the request and 出胶有效HR are both true, so
            // the motor is pulsed rather than held on.
            擦胶电机Y.Value = 擦胶电机&& 出胶有效HR.Value && !擦胶电机Y.Value;
            // If the request stays on until the 300 delay timer fires, the motor request is
            // dropped. Alarm 25 is raised unless dry-run mode is active.
            PLC.T[PLC.InternalTimAddr].Tim(擦胶电机, 300, PLC.Tim_Type.延时, PLC.Dir.Up);
            if (PLC.T[PLC.InternalTimAddr].Out)
            {
                擦胶电机 = false;
                PLC.Alm[25, 0] = !PLC.空跑模式.Value;
            }
            // Cloth advance stops after D卷带距离 of travel since the last stop. For example, with
            // EncTemp 100 and distance 20, it stops at 120 and 120 becomes the new EncTemp.
            if (擦胶电机 && L无尘布Show.Value >= (EncTemp+D卷带距离.Value))
            {
                EncTemp = L无尘布Show.Value;
                擦胶电机 = false;
            }
            // Alarm 22 warns once the cloth counter reaches D提醒距离, but only while winding, with a
            // positive threshold and dry-run mode off.
            if(擦胶电机&& L无尘布Show.Value >= D提醒距离.Value && D提醒距离.Value > 0 && !PLC.空跑模式.Value)PLC.Alm[22, 0] = !PLC.空跑模式.Value;

            if (PLC.T[PLC.InternalTimAddr + 1].Out)
            {
                // Each timer firing raises the dispense pressure by one step, capped at the
                // maximum. For example, 0.30 plus 0.05 with a maximum of 0.32 gives 0.32.
                if (D点胶压力.Value + D自动增压压力.Value > D自动增压最大压力.Value) D点胶压力.Value = D自动增压最大压力.Value;
                else D点胶压力.Value += D自动增压压力.Value;
            }
            // The enable includes the timer's own Out, so after each firing the timer resets and
            // restarts, giving one step per interval. It also stops once the pressure reaches the
            // maximum or the interval is 0.
            PLC.T[PLC.InternalTimAddr + 1].Tim(出胶有效HR.Value && D自动增压间隔时间.Value > 0 && D点胶压力.Value < D自动增压最大压力.Value && !PLC.T[PLC.InternalTimAddr + 1].Out, (uint)D自动增压间隔时间.Value, PLC.Tim_Type.永久连续, PLC.Dir.Up);


            PLC.Tim_Internal = false;
            PLC.InternalTimAddr += 4;
        }
    }
}
