/*
 * Drives the unit's pneumatic cylinders and runs three step sequences that move an X and a Z axis
 * through a nozzle wipe. Each call does one pass, and a sequence moves forward over repeated calls
 * as axis DotFlag, cylinder On/Off and PLC.T outputs confirm each move. The sequences keep their
 * step in the bits of 擦胶流程 and share 计数, 卷带计数, 擦胶电机, EncTemp, 点胶_ON, 喷液_ON and PLC.DotBusy. The
 * caller's Run flag starts a cycle, and the method clears it again at the end or on a stop
 * condition. Each sequence takes PLC.T entries from PLC.InternalTimAddr and advances it, so the
 * entry a call gets depends on the calls made before it in the same pass.
 */
using PLCEx.YKM;
using PLCEx.Data;
using PLCEx.Data.Mem;
using PLCEx.Data.Main.BaseStructure;

namespace PLCEx.DispensingEx
{
    public partial class DispensingEx
    {
        /// <summary>
        /// Each enabled cylinder gets one Ex_S call per pass with the manual flag, its X input and
        /// two sensor bits, and the resulting Valve is written to its Y output. The second UV and
        /// platform cylinders are handled only when IsDoubleY is set.
        /// </summary>
        public virtual void Cylinder()
        {
            if (IsCJCylinder)
            {
                // 擦胶气缸 has one sensor, so its value and its negation are passed as the two sensor
                // bits.
                擦胶气缸.Ex_S(PLC.Manual[ProgramNum, UnitNum], 擦胶气缸X.Value, 擦胶气缸Sensor.Value, !擦胶气缸Sensor.Value, 2, 2, YK_Controler.Card.EmgTime.Out, 200, 80);
                擦胶气缸Y.Value = 擦胶气缸.Valve;
            }
            if (IsUV & IsUVCylinder)
            {
                UVCylinder[0].Ex_S(PLC.Manual[ProgramNum, UnitNum], 固化升降X[0].Value, 固化升降Sensor1[0].Value, 固化升降Sensor2[0].Value, 2, 2, YK_Controler.Card.EmgTime.Out, 200, 80);
                固化升降Y[0].Value = UVCylinder[0].Valve;
                if (IsDoubleY)
                {
                    UVCylinder[1].Ex_S(PLC.Manual[ProgramNum, UnitNum], 固化升降X[1].Value, 固化升降Sensor1[1].Value, 固化升降Sensor2[1].Value, 2, 2, YK_Controler.Card.EmgTime.Out, 200, 80);
                    固化升降Y[1].Value = UVCylinder[1].Valve;
                }
            }
            if (IsPlatformCylinder)
            {
                平台[0].Cylinder[0].Ex_S(PLC.Manual[ProgramNum, UnitNum], 平台升降X[0].Value, 平台升降Sensor1[0].Value, 平台升降Sensor2[0].Value, 2, 2, YK_Controler.Card.EmgTime.Out, 200, 80);
                平台升降Y[0].Value = 平台[0].Cylinder[0].Valve;
                if (IsDoubleY)
                {
                    平台[1].Cylinder[0].Ex_S(PLC.Manual[ProgramNum, UnitNum], 平台升降X[1].Value, 平台升降Sensor1[1].Value, 平台升降Sensor2[1].Value, 2, 2, YK_Controler.Card.EmgTime.Out, 200, 80);
                    平台升降Y[1].Value = 平台[1].Cylinder[0].Valve;
                }
            }
        }
        
        /// <summary>
        /// Wipe sequence that strokes X back and forth about L擦胶X with Z down at 擦胶. When 擦胶吐胶 is
        /// set, a timed purge at 排胶 (steps 6 to 9) runs first.
        /// </summary>
        public virtual void Jet1_CJ(YK_Axis AxisX, YK_Axis AxisZ, bool Wait, bool EN, ref bool Run)
        {
            PLC.Tim_Internal = true;
           
            // Run is dropped when EN is off or either axis reports StopEnable. Because && binds
            // tighter than ||, the cylinder ALM term only counts when IsCJ and IsCJCylinder are
            // both set.
            if (!(EN && !AxisX.StopEnable && !AxisZ.StopEnable) || IsCJ && IsCJCylinder && 擦胶气缸.ALM) Run = false;
            // When PLC.DN reports on Run, 点胶_ON and DotBusy are cleared, so a stopped cycle does
            // not leave either flag set.
            if (PLC.DN(Run))
            {
                点胶_ON = false;
                PLC.DotBusy = false;
            }
            // With Run false, 擦胶流程.U is set to 0. A new cycle starts only when it reads 0, so a
            // request during a cycle does not restart the steps. Starting also needs 擦胶电机 false
            // and the door flag for this program and unit.
            if (!Run) 擦胶流程.U = 0;
            if (Run && 擦胶流程.U == 0 && !擦胶电机 && PLC.DoorClose[ProgramNum, UnitNum])
            {
                计数 = 0;
                // 卷带计数 counts cycle starts. With D卷带计数 = 3 the motor request is raised on every
                // third start, and a setting of 0 or 1 raises it on each start. The request also
                // needs an enabled unit, 出胶有效HR and no 空跑模式.
                卷带计数++;
                if (卷带计数 >= D卷带计数.Value)
                {
                    卷带计数 = 0;
                    if ((单元启用HR[0].Value || 单元启用HR[1].Value && IsDoubleY) && 出胶有效HR.Value && !PLC.空跑模式.Value)
                    {
                        // EncTemp keeps the ClothEncReal reading taken when 擦胶电机 is raised. Step 2
                        // below will not lower Z until 擦胶电机 reads false again.
                        EncTemp = ClothEncReal;
                        擦胶电机 = true;
                    }
                }
                // DotBusy is raised only for a manual run with neither 校准运行 entry set.
                PLC.DotBusy = PLC.Manual[ProgramNum, UnitNum] && !校准运行[0] && !校准运行[1];
                擦胶流程[0] = true;
            }

            if (擦胶流程[0] & Run & EN & !Wait)
            {
                YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                // 喷液_ON is recomputed on every pass while Z moves to 等待, and step 1 cannot advance
                // until it reads false.
                喷液_ON = (单元启用HR[0].Value || 单元启用HR[1].Value && IsDoubleY) && (出胶有效HR.Value && !PLC.空跑模式.Value) && D喷液时间.Value > 0;
                if (AxisZ.DotFlag((int)AxisPosNum.等待.Value))
                {
                    擦胶流程[0] = false;
                    // A pending purge goes through steps 6 to 9 first. Step 9 returns to step 0,
                    // which then takes the wipe path because step 8 has cleared 擦胶吐胶.
                    if (擦胶吐胶) 擦胶流程[6] = true;
                    else 擦胶流程[1] = true;
                }
            }
            if (IsCJCylinder)
            {
                if (擦胶流程[1] & Run & EN & !Wait)
                {
                    // The cylinder is retracted before X moves, and the step waits for its Off
                    // state as well as the X target.
                    擦胶气缸.Valve = false;
                    // The 临时 slot of AxisX is rewritten for each stroke end, so DotFlag compares
                    // against the current target. With L擦胶X = 100 and D擦胶距离 = 20, the strokes run
                    // to 90, 110 and 90.
                    AxisX.DotPosition[(int)AxisPosNum.临时.Value] = L擦胶X.Value - D擦胶距离.Value / 2;
                    YK_Controler.DotMove(AxisX, (int)AxisPosNum.临时.Value);
                    if (AxisX.DotFlag((int)AxisPosNum.临时.Value) && !喷液_ON && 擦胶气缸.Off)
                    {
                        擦胶流程[1] = false;
                        擦胶流程[2] = true;
                    }
                }
            }
            else
            {
                if (擦胶流程[1] & Run & EN & !Wait)
                {
                    AxisX.DotPosition[(int)AxisPosNum.临时.Value] = L擦胶X.Value - D擦胶距离.Value / 2;
                    YK_Controler.DotMove(AxisX, (int)AxisPosNum.临时.Value);
                    if (AxisX.DotFlag((int)AxisPosNum.临时.Value) && !喷液_ON)
                    {
                        擦胶流程[1] = false;
                        擦胶流程[2] = true;
                    }
                }
            }
            if (IsCJCylinder)
            {
                // While 擦胶电机 is true the sequence holds here, so Z does not go down to 擦胶 while
                // the motor request from the start is pending.
                if (擦胶流程[2] & Run & EN & !Wait & !擦胶电机)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.擦胶.Value);
                    擦胶气缸.Valve = true;
                    if (AxisZ.DotFlag((int)AxisPosNum.擦胶.Value) & 擦胶气缸.On)
                    {
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                    }
                }

            }
            else
            {
                if (擦胶流程[2] & Run & EN & !Wait & !擦胶电机)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.擦胶.Value);
                    if (AxisZ.DotFlag((int)AxisPosNum.擦胶.Value))
                    {
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                    }
                }
            }
            if (擦胶流程[3] & Run & EN & !Wait)
            {
                AxisX.DotPosition[(int)AxisPosNum.临时.Value] = L擦胶X.Value + D擦胶距离.Value / 2;
                YK_Controler.DotMove(AxisX, (int)AxisPosNum.临时.Value);
                if (AxisX.DotFlag((int)AxisPosNum.临时.Value))
                {
                    擦胶流程[3] = false;
                    擦胶流程[4] = true;
                }
            }
            if (擦胶流程[4] & Run & EN & !Wait)
            {
                AxisX.DotPosition[(int)AxisPosNum.临时.Value] = L擦胶X.Value - D擦胶距离.Value / 2;
                YK_Controler.DotMove(AxisX, (int)AxisPosNum.临时.Value);
                if (AxisX.DotFlag((int)AxisPosNum.临时.Value))
                {
                    // 计数 counts completed return strokes and is reset at each start. With D擦胶次数 =
                    // 3, X goes to the far end and back three times before step 5, and a value of
                    // 0 or 1 gives one pass.
                    计数++;
                    if (计数 >= D擦胶次数.Value)
                    {
                        擦胶流程[4] = false;
                        擦胶流程[5] = true;
                    }
                    else
                    {
                        擦胶流程[4] = false;
                        擦胶流程[3] = true;
                    }
                }
            }
            if (IsCJCylinder)
            {
                if (擦胶流程[5] & Run & EN & !Wait)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                    擦胶气缸.Valve = false;
                    if (AxisZ.DotFlag((int)AxisPosNum.等待.Value) && 擦胶气缸.Off)
                    {
                        擦胶流程[5] = false;
                        PLC.DotBusy = false;
                        // Clearing Run ends the cycle, and on the next pass the !Run check sets
                        // 擦胶流程.U to 0.
                        Run = false;
                    }
                }
            }
            else
            {
                if (擦胶流程[5] & Run & EN & !Wait)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                    if (AxisZ.DotFlag((int)AxisPosNum.等待.Value))
                    {
                        擦胶流程[5] = false;
                        PLC.DotBusy = false;
                        Run = false;
                    }
                }
            }
            #region 吐胶            
            // Purge path: X and then Z move to their 排胶 positions in turn before the timed output
            // in steps 8 and 9.
            if (擦胶流程[6] & Run & EN & !Wait)//吐胶中
            {
                YK_Controler.DotMove(AxisX, (int)AxisPosNum.排胶.Value);
                if (AxisX.DotFlag((int)AxisPosNum.排胶.Value))
                {
                    擦胶流程[6] = false;
                    擦胶流程[7] = true;
                }
            }
            if (擦胶流程[7] & Run & EN & !Wait)
            {
                YK_Controler.DotMove(AxisZ, (int)AxisPosNum.排胶.Value);
                if (AxisZ.DotFlag((int)AxisPosNum.排胶.Value))
                {
                    擦胶流程[7] = false;
                    擦胶流程[8] = true;
                }
            }
            // Step 8 is not gated by Run, EN or Wait. It clears 擦胶吐胶, turns 点胶_ON on when D排胶时间 is
            // positive, and hands over to step 9 in the same pass.
            if (擦胶流程[8])
            {
                擦胶吐胶 = false;
                点胶_ON = D排胶时间.Value > 0;
                擦胶流程[8] = false;
                擦胶流程[9] = true;
            }

            // The PLC.T entry at the current InternalTimAddr is fed by step 9 with a preset of
            // D排胶时间 × 100 in Tim_Type.ms10, so D排胶时间 = 2 gives 200. When its Out appears, 点胶_ON
            // goes off and the sequence re-enters step 0.
            PLC.T[PLC.InternalTimAddr].Tim(擦胶流程[9], (uint)(D排胶时间.Value * 100), PLC.Tim_Type.ms10, PLC.Dir.ON);
            if (PLC.T[PLC.InternalTimAddr].Out)
            {
                点胶_ON = false;
                擦胶流程[9] = false;
                擦胶流程[0] = true;
            }
            #endregion
            // Advancing InternalTimAddr by one gives the next caller in the same pass a different
            // PLC.T entry.
            PLC.Tim_Internal = false;
            PLC.InternalTimAddr++;
        }

        /// <summary>
        /// Variant of Jet1_CJ that moves X straight to the stored 擦胶 position instead of stroking.
        /// It raises 擦胶电机 with Z down at 擦胶 rather than at the start. The start check, purge path
        /// and PLC.T use match Jet1_CJ.
        /// </summary>
        public virtual void Jet2_CJ(YK_Axis AxisX, YK_Axis AxisZ, bool Wait, bool EN, ref bool Run)
        {
            PLC.Tim_Internal = true;
          
            if (!(EN && !AxisX.StopEnable && !AxisZ.StopEnable) || IsCJ && IsCJCylinder && 擦胶气缸.ALM) Run = false;
            if (PLC.DN(Run))
            {
                点胶_ON = false;
                PLC.DotBusy = false;
            }
            if (!Run) 擦胶流程.U = 0;
            if (Run && 擦胶流程.U == 0 && !擦胶电机 && PLC.DoorClose[ProgramNum, UnitNum])
            {
                计数 = 0;
                卷带计数++;
                if (卷带计数 >= D卷带计数.Value)
                {
                    卷带计数 = 0;
                    if ((单元启用HR[0].Value || 单元启用HR[1].Value && IsDoubleY)
                        && 出胶有效HR.Value && !PLC.空跑模式.Value)
                    {

                    }
                }
                PLC.DotBusy = PLC.Manual[ProgramNum, UnitNum] && !校准运行[0] && !校准运行[1];
                擦胶流程[0] = true;
            }

            if (擦胶流程[0] & Run & EN & !Wait)
            {
                YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                喷液_ON = (单元启用HR[0].Value || 单元启用HR[1].Value && IsDoubleY) && (出胶有效HR.Value && !PLC.空跑模式.Value) && D喷液时间.Value > 0;
                if (AxisZ.DotFlag((int)AxisPosNum.等待.Value))
                {
                    擦胶流程[0] = false;
                    if (擦胶吐胶) 擦胶流程[6] = true;
                    else 擦胶流程[1] = true;
                }
            }
            if (IsCJCylinder)
            {
                if (擦胶流程[1] & Run & EN & !Wait)
                {
                    擦胶气缸.Valve = false;
                    // X goes to the stored 擦胶 position rather than to an offset from L擦胶X, so
                    // there is a single wipe point and no stroke counting.
                    YK_Controler.DotMove(AxisX, (int)AxisPosNum.擦胶.Value);
                    if (AxisX.DotFlag((int)AxisPosNum.擦胶.Value) && !喷液_ON && 擦胶气缸.Off)
                    {
                        擦胶流程[1] = false;
                        擦胶流程[2] = true;
                    }
                }
            }
            else
            {
                if (擦胶流程[1] & Run & EN & !Wait)
                {
                    YK_Controler.DotMove(AxisX, (int)AxisPosNum.擦胶.Value);
                    if (AxisX.DotFlag((int)AxisPosNum.擦胶.Value) && !喷液_ON)
                    {
                        擦胶流程[1] = false;
                        擦胶流程[2] = true;
                    }
                }
            }
            if (IsCJCylinder)
            {
                // As in Jet1_CJ, Z is not lowered while 擦胶电机 is true.
                if (擦胶流程[2] & Run & EN & !Wait & !擦胶电机)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.擦胶.Value);
                    擦胶气缸.Valve = true;
                    if (AxisZ.DotFlag((int)AxisPosNum.擦胶.Value) & 擦胶气缸.On)
                    {
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                    }
                }
            }
            else
            {
                if (擦胶流程[2] & Run & EN & !Wait & !擦胶电机)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.擦胶.Value);
                    if (AxisZ.DotFlag((int)AxisPosNum.擦胶.Value))
                    {
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                    }
                }
            }
            // The tape motor is started while Z is down at the wipe height. Step 4 waits for the
            // motor to stop before lifting, and retracts the cylinder where there is one.
            if (擦胶流程[3] & Run & EN & !Wait)
            {
                EncTemp = ClothEncReal;
                擦胶电机 = true;
                擦胶流程[3] = false; 擦胶流程[4] = true;
            }
            if (擦胶流程[4] & Run & EN & !Wait & !擦胶电机)
            {
                YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                if (IsCJCylinder) 擦胶气缸.Valve = false;
                // Without a cylinder, !IsCJCylinder skips the Off check, so only the Z position
                // decides completion.
                if (AxisZ.DotFlag((int)AxisPosNum.等待.Value) && (!IsCJCylinder || 擦胶气缸.Off))
                {
                    擦胶流程[4] = false; PLC.DotBusy = false;
                    Run = false;

                }
            }
            #region 吐胶                       
            if (擦胶流程[6] & Run & EN & !Wait)//吐胶中
            { 
                YK_Controler.DotMove(AxisX, (int)AxisPosNum.排胶.Value);
                if (AxisX.DotFlag((int)AxisPosNum.排胶.Value))
                {
                    擦胶流程[6] = false;
                    擦胶流程[7] = true;
                }
            }
            if (擦胶流程[7] & Run & EN & !Wait)
            {
                YK_Controler.DotMove(AxisZ, (int)AxisPosNum.排胶.Value);
                if (AxisZ.DotFlag((int)AxisPosNum.排胶.Value))
                {
                    擦胶流程[7] = false;
                    擦胶流程[8] = true;
                }
            }
            if (擦胶流程[8]) 
            {
                擦胶吐胶 = false;
                点胶_ON = D排胶时间.Value > 0;
                擦胶流程[8] = false;
                擦胶流程[9] = true; 
            }

            // Same timed purge as in Jet1_CJ, on one PLC.T entry, so the address advances by one
            // at the end.
            PLC.T[PLC.InternalTimAddr].Tim(擦胶流程[9], (uint)(D排胶时间.Value * 100), PLC.Tim_Type.ms10, PLC.Dir.ON);
            if (PLC.T[PLC.InternalTimAddr].Out)
            {
                点胶_ON = false;
                擦胶流程[9] = false;
                擦胶流程[0] = true;
            }
            #endregion
            PLC.Tim_Internal = false;
            PLC.InternalTimAddr++;
        }

        /// <summary>
        /// Wipe sequence with a single X position and a hold at 擦胶. Z lowers, 点胶_ON is held for the
        /// D排胶时间 preset while Z moves slowly to L擦胶Z minus 3, then Z returns to 等待 and 擦胶电机 is
        /// raised at the end. It uses two PLC.T entries.
        /// </summary>
        public virtual void Needle_CJ(YK_Axis AxisX, YK_Axis AxisZ, bool Wait, bool EN, ref bool Run)
        {
            PLC.Tim_Internal = true;
            if (!(EN && !AxisX.StopEnable && !AxisZ.StopEnable) || IsCJ && IsCJCylinder && 擦胶气缸.ALM) Run = false;
            if (PLC.DN(Run))
            {
                点胶_ON = false;
                PLC.DotBusy = false;
            }
            if (!Run) 擦胶流程.U = 0;
            // Unlike the Jet variants, there is no stroke or tape counting at the start. Step 0
            // retracts the cylinder and sends Z to 等待.
            if (Run && 擦胶流程.U == 0 && !擦胶电机 && PLC.DoorClose[ProgramNum, UnitNum])
            {
                PLC.DotBusy = PLC.Manual[ProgramNum, UnitNum] && !校准运行[0] && !校准运行[1];
                擦胶流程[0] = true;
            }

            if (IsCJCylinder)
            {
                if (擦胶流程[0] & Run & EN & !Wait)
                {
                    擦胶气缸.Valve = false;
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                    if (AxisZ.DotFlag((int)AxisPosNum.等待.Value) && 擦胶气缸.Off)
                    {
                        擦胶流程[0] = false;
                        擦胶流程[1] = true;
                    }
                }
            }
            else
            {
                if (擦胶流程[0] & Run & EN & !Wait)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                    if (AxisZ.DotFlag((int)AxisPosNum.等待.Value))
                    {
                        擦胶流程[0] = false;
                        擦胶流程[1] = true;
                    }
                }
            }
            if (擦胶流程[1] & Run & EN & !Wait)
            {
                YK_Controler.DotMove(AxisX, (int)AxisPosNum.擦胶.Value);
                if (AxisX.DotFlag((int)AxisPosNum.擦胶.Value))
                {
                    擦胶流程[1] = false;
                    擦胶流程[2] = true;
                }
            }
            if (IsCJCylinder)
            {
                if (擦胶流程[2] & Run & EN & !Wait)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.擦胶.Value);
                    if (AxisZ.DotFlag((int)AxisPosNum.擦胶.Value))
                    {
                        // The cylinder is extended only after Z reaches 擦胶. 喷液_ON is computed
                        // once, at the step change, after the cylinder reports On.
                        擦胶气缸.Valve = true;
                        if (擦胶气缸.On)
                        {
                            喷液_ON = (单元启用HR[0].Value || 单元启用HR[1].Value && IsDoubleY) && (出胶有效HR.Value && !PLC.空跑模式.Value) && D喷液时间.Value > 0;
                            擦胶流程[2] = false;
                            擦胶流程[3] = true;
                        }
                    }
                }
            }
            else
            {
                if (擦胶流程[2] & Run & EN & !Wait)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.擦胶.Value);
                    if (AxisZ.DotFlag((int)AxisPosNum.擦胶.Value))
                    {
                        喷液_ON = (单元启用HR[0].Value || 单元启用HR[1].Value && IsDoubleY) && (出胶有效HR.Value && !PLC.空跑模式.Value) && D喷液时间.Value > 0;
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                    }
                }
            }
            #region 跨区暂停
            // 平台满了 is true when any checked panel reports 满片. Panel 1 is included only with
            // IsDoublePanle, and platform 1 only with IsDoubleY.
            bool 平台满了;

            if (IsDoublePanle)
            {
                if (IsDoubleY)
                    平台满了 = 平台[0].Panel[0].PanelState == UnitObject_Base.PanelState.满片 || 平台[0].Panel[1].PanelState == UnitObject_Base.PanelState.满片 || 平台[1].Panel[0].PanelState == UnitObject_Base.PanelState.满片 || 平台[1].Panel[1].PanelState == UnitObject_Base.PanelState.满片;
                else
                    平台满了 = 平台[0].Panel[0].PanelState == UnitObject_Base.PanelState.满片 || 平台[0].Panel[1].PanelState == UnitObject_Base.PanelState.满片;
            }
            else
            {
                if (IsDoubleY)
                    平台满了 = 平台[0].Panel[0].PanelState == UnitObject_Base.PanelState.满片 || 平台[1].Panel[0].PanelState == UnitObject_Base.PanelState.满片;
                else
                    平台满了 = 平台[0].Panel[0].PanelState == UnitObject_Base.PanelState.满片;
            }
            // While 擦胶暂停 is set, step 3 waits. This line clears it only with Run, EN, no Wait, a
            // full platform, and either automatic run or the 擦胶X input.
            if (擦胶流程[3] && 擦胶暂停 & Run & EN && (PLC.AutoRun[ProgramNum, UnitNum] || 擦胶X.Value) && !Wait && 平台满了) 擦胶暂停 = false;
            #endregion 
            if (擦胶流程[3] & Run & EN && !擦胶暂停 && !Wait)
            {
                // In 空跑模式, 点胶_ON is left unchanged rather than set.
                if (!PLC.空跑模式.Value)
                    点胶_ON = D排胶时间.Value > 0;
                擦胶流程[3] = false;
                擦胶流程[4] = true;
            }
            // The first PLC.T entry runs while step 4 is active, with the same D排胶时间 × 100 preset
            // as the Jet variants.
            PLC.T[PLC.InternalTimAddr].Tim(擦胶流程[4], (uint)(D排胶时间.Value * 100), PLC.Tim_Type.ms10, PLC.Dir.ON);
            /*点完Z上抬*/
            if (擦胶流程[4] & Run & EN)
            {
                // The Z move starts as soon as step 4 begins, without waiting for the PLC.T entry
                // or Wait, at max velocity 20 to L擦胶Z minus 3. For example, L擦胶Z = 50 gives 47.
                AxisZ.DotPosition[(int)AxisPosNum.临时.Value] = L擦胶Z.Value - 3;
                AxisZ.DotMaxVel[(int)AxisPosNum.临时.Value] = 20;
                YK_Controler.DotMove(AxisZ, (int)AxisPosNum.临时.Value);
            }
            if (擦胶流程[4] && PLC.T[PLC.InternalTimAddr].Out & Run & EN & !Wait)
            {
                // 点胶_ON goes off as soon as the PLC.T output appears, even if Z has not yet
                // reached the 临时 target. Step 4 ends only once Z is there.
                点胶_ON = false;
                if (AxisZ.DotFlag((int)AxisPosNum.临时.Value))
                {
                    擦胶流程[4] = false;
                    擦胶流程[5] = true;
                }
            }
            // The second entry, at InternalTimAddr + 1, takes step 5 as its input with a preset of
            // 5. The branches below test its Out rather than step 5 itself.
            PLC.T[PLC.InternalTimAddr + 1].Tim(擦胶流程[5], 5, PLC.Tim_Type.ms10, PLC.Dir.ON);
            if (IsCJCylinder)
            {
                if (PLC.T[PLC.InternalTimAddr + 1].Out & Run & EN & !Wait)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                    擦胶气缸.Valve = false;
                    if (AxisZ.DotFlag((int)AxisPosNum.等待.Value) && 擦胶气缸.Off)
                    {
                        擦胶流程[5] = false;
                        擦胶流程[6] = true;
                    }
                }

            }
            else
            {
                if (PLC.T[PLC.InternalTimAddr + 1].Out & Run & EN & !Wait)
                {
                    YK_Controler.DotMove(AxisZ, (int)AxisPosNum.等待.Value);
                    if (AxisZ.DotFlag((int)AxisPosNum.等待.Value))
                    {
                        擦胶流程[5] = false;
                        擦胶流程[6] = true;
                    }
                }
            }
            // Step 6 ends the cycle without checking Wait. It raises 擦胶电机 with a fresh EncTemp
            // only outside 空跑模式, with a unit enabled and 出胶有效HR set. It then clears Run and
            // DotBusy.
            if (擦胶流程[6] & Run & EN)
            {
                if (!PLC.空跑模式.Value)
                    if ((单元启用HR[0].Value || 单元启用HR[1].Value && IsDoubleY) && 出胶有效HR.Value)
                    {
                        EncTemp = ClothEncReal;
                        擦胶电机 = true;
                    }
                Run = false;
                擦胶流程[6] = false;
                PLC.DotBusy = false;

            }
            PLC.Tim_Internal = false;
            // Two PLC.T entries were used, so the address advances by two.
            PLC.InternalTimAddr += 2;
        }
    }
}
