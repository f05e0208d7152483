/*
 * Runs three scan-driven step sequences for one station `Num`: DW (locate), AOI_Ex (inspect) and
 * DJ (dispense). Each call re-evaluates every step in order, so one call can finish a step and
 * start the next. The active step is held as bits in a per-method flag word whose `.U` reads or
 * clears all bits at once. Each sequence moves the Z, A and C axes to taught points, triggers
 * `this.Run` for the vision or dispense job, turns `ALM_Code` into alarms and a panel state, then
 * retracts the axes. DW's `MaterialDetection_OK` result is the panel state DJ requires before it
 * will dispense.
 */
using YKCat2;
using PLCEx.Data;
using PLCEx.Data.Mem;
using PLCEx.Data.Main;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.YKM;
using PanelState = PLCEx.Data.Main.BaseStructure.UnitObject_Base.PanelState;

namespace PLCEx.DispensingEx
{
    public partial class DispensingArcEx
    {
        /// <summary>
        /// Must be called every scan while the locate cycle is wanted. `Run` is both the request
        /// and the done flag: the method clears it when the cycle ends or `EN` drops, so callers
        /// see completion as `Run` going false.
        /// </summary>
        public virtual unsafe void DW(int Num, bool EN, ref bool Run)
        {
            // `&&` binds tighter than `||`, so this is (both station interlocks on, or the unlock
            // override) and the door closed. With the override on and the door open, the result is
            // false.
            var interlockOk = (InterlockLink[InterlockArcClass.Transport_BType.P1DispensingWorkstation + Num]
                && InterlockLink[InterlockArcClass.Transport_BType.P4DispensingWorkstation + Num]
                || InterlockLinkUnLock.Value)
                && PLC.DoorClose[ProgramNum];
            if (!EN) Run = false;
            // Dropping `Run` clears every step bit in one write, which aborts the sequence
            // wherever it is. The next start begins again at step 0.
            if (!Run) 定位流程.U = 0;
            if (PLC.DN(Run)) PLC.DotBusy = false;
            // A new cycle starts only when no step bit is set, so setting `Run` again mid-cycle
            // does not restart it. `DotBusy` is raised only in manual mode, because it takes the
            // value of `Manual[ProgramNum]`.
            if (Run && 定位流程.U == 0)
            {
                定位流程[0] = true;
                PLC.DotBusy = PLC.Manual[ProgramNum];
                if (!StDW.IsRunning)
                    StDW.Restart();
            }
            // Stops and zeroes the cycle timer if its millisecond count ever exceeds the 32-bit
            // unsigned range. This keeps the later seconds display bounded.
            if (StDW.ElapsedMilliseconds > uint.MaxValue)
            {
                StDW.Stop();
                StDW.Reset();
            }
            // Step 0 raises the Z axes to the station's camera point, whose index is `Num` plus
            // the base index `相机基准A`. In manual mode both heads are moved, and both must report
            // arrival before the sequence advances. In automatic mode only `AxisZ[0]` is moved.
            if (定位流程[0])
            {
                if (PLC.Manual[0])
                {
                    YK_Controler.DotMove(AxisZ[0], Num + AxisPosNum.相机基准A.Value);
                    YK_Controler.DotMove(AxisZ[1], Num + AxisPosNum.相机基准A.Value);
                    if (AxisZ[0].DotFlag(Num + AxisPosNum.相机基准A.Value)
                        && AxisZ[1].DotFlag(Num + AxisPosNum.相机基准A.Value))
                    {
                        定位流程[0] = false;
                        定位流程[1] = true;
                    }
                }
                else
                {
                    YK_Controler.DotMove(AxisZ[0], Num + AxisPosNum.相机基准A.Value);
                    if (AxisZ[0].DotFlag(Num + AxisPosNum.相机基准A.Value))
                    {
                        定位流程[0] = false;
                        定位流程[1] = true;
                    }
                }
            }
            // Step 1 moves the station's A and C axes to the same camera point. There is no step 2
            // in this sequence, so arrival jumps straight to step 3.
            if (定位流程[1])
            {
                YK_Controler.DotMove(AxisA[Num], Num + AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisC[Num], Num + AxisPosNum.相机基准A.Value);
                if (AxisA[Num].DotFlag(Num + AxisPosNum.相机基准A.Value)
                    && AxisC[Num].DotFlag(Num + AxisPosNum.相机基准A.Value))
                {
                    定位流程[1] = false;
                    定位流程[3] = true;
                }
            }
            // Step 3 waits on the interlock. Every scan in which it holds re-sends the setup and
            // the job until `this.Run` returns true. The clear of `ALM_Code` here ensures the
            // result read in step 4 comes from this job. `UseNum` is given 0 for locate, where AOI
            // uses 3 and DJ uses 1+Num.
            if (定位流程[3] & interlockOk)
            {
                CenPos();
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].ALM_Code = 0;
                UseNum(Num, 0);
                // Writes the C axis's current position back to the controller as its position on
                // card 0. Any result code is passed to `ErrProcess` rather than stopping the step.
                YKE_RESULT_CODE result = ProCon.YKM_SetAxisPosition(0, AxisC[Num].Num, AxisC[Num].Position);
                PLC.ErrProcess("YKM_SetAxisPosition", result);
                // `CCDPos` is dereferenced here, so the job gets a copy of the panel's camera
                // position struct. The job is enabled only when both the glue-output and
                // unit-enable settings are on.
                if (this.Run(Num, *平台[Num].Panel[0].CCDPos, 出胶有效HR.Value && 单元启用HR.Value))
                {
                    定位流程[3] = false;
                    定位流程[4] = true;
                }
            }

            // Alarm 19 for this station is refreshed on every call, whatever the step. It is true
            // while the camera reports manual mode and no calibration is running.
            PLC.Alm[19, (byte)(GroupIndex + Num)] = Camera.GetMan(CameraNum) && !校准运行;
            // Step 4 waits until the job is no longer busy, then maps the result code. Each
            // failure code logs at level 2, raises its own MES alarm for the station and marks the
            // panel NG. A code outside the listed cases leaves the panel state unchanged. In every
            // case the sequence then moves on to step 5.
            if (定位流程[4] && !Busy(Num))
            {
                switch (ALM_Code(Num))
                {
                    case DJ_ALM.检测失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.检测失败, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.测高失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.检测高度失败, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.指令执行错误:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.相机执行错误, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.外部程序失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.外部程序执行错误, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        定位流程[4] = false;
                        定位流程[5] = true;
                        break;
                    case DJ_ALM.无权限:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.相机无权限对应指令, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.正常:
                        PLC.Log.Enqueue("1", 1);
                        // This state is the one DJ's step 2 checks before it dispenses.
                        平台[Num].Panel[0].PanelState = PanelState.MaterialDetection_OK;
                        break;
                }
                定位流程[4] = false;
                定位流程[5] = true;
            }
            // `&` binds tighter than `&&`, so once step 5 is active both `!Busy(Num)` and `EN`
            // must hold. Step 5 raises `AxisZ[0]` back to the camera point before the A and C axes
            // move.
            if (定位流程[5] && !Busy(Num) & EN)
            {
                YK_Controler.DotMove(AxisZ[0], Num + AxisPosNum.相机基准A.Value);
                if (AxisZ[0].DotFlag(Num + AxisPosNum.相机基准A.Value))
                {
                    定位流程[5] = false;
                    定位流程[6] = true;
                }
            }
            if (定位流程[6])
            {
                YK_Controler.DotMove(AxisA[Num], Num + AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisC[Num], Num + AxisPosNum.相机基准A.Value);
                if (AxisA[Num].DotFlag(Num + AxisPosNum.相机基准A.Value)
                    && AxisC[Num].DotFlag(Num + AxisPosNum.相机基准A.Value))
                {
                    定位流程[6] = false;
                    定位流程[7] = true;
                }
            }
            // Step 7 ends the cycle. A panel whose vacuum valve is off is reset to NONE, because
            // no part is treated as held.
            if (定位流程[7])
            {
                if (!平台[Num].Panel[0].Vacuum.Valve)
                    平台[Num].Panel[0].PanelState = PanelState.PanelState_NONE;
                定位流程[7] = false;
                // Nudges the pick position by 0.01 against the measured Y offset when it is
                // outside a ±0.05 dead band. For example, Yp[0]=0.08 lowers it by 0.01,
                // Yp[0]=-0.07 raises it by 0.01, and 0.03 leaves it unchanged.
                if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].CCD_Pos.IsCalculateComplete)
                {
                    if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].CCD_Pos.Yp[0] > 0.05)
                    {
                        L取料位置[Num].Value -= 0.01;
                    }
                    else if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].CCD_Pos.Yp[0] < -0.05)
                    {
                        L取料位置[Num].Value += 0.01;
                    }
                }
                StDW.Stop();
                // The shown time is in seconds, so 2350 ms displays as 2.35. Slot 0 is the locate
                // time, slot 1 the dispense time and slot 2 the inspect time.
                D点胶计时Show[0].Value = StDW.ElapsedMilliseconds / 1000.0;
                PLC.DotBusy = false;
                Run = false;
            }
        }

        /// <summary>
        /// Follows the same step layout and calling contract as DW. The differences are `UseNum`
        /// mode 3, a success state of `CCDDetection_OK`, the C-axis wrap in step 6, no
        /// pick-position correction and no camera-manual alarm.
        /// </summary>
        public virtual unsafe void AOI_Ex(int Num, bool EN, ref bool Run)
        {
            var interlockOk = (InterlockLink[InterlockArcClass.Transport_BType.P1DispensingWorkstation + Num]
                && InterlockLink[InterlockArcClass.Transport_BType.P4DispensingWorkstation + Num]
                || InterlockLinkUnLock.Value)
                && PLC.DoorClose[ProgramNum];
            if (!EN) Run = false;
            // Clearing all AOI step bits when `Run` is false aborts the sequence. It also lets the
            // next rising `Run` restart the cycle at step 0.
            if (!Run) AOI流程.U = 0;
            if (PLC.DN(Run)) PLC.DotBusy = false;
            if (Run && AOI流程.U == 0)
            {
                AOI流程[0] = true;
                PLC.DotBusy = PLC.Manual[ProgramNum];
                if (!StAOI.IsRunning)
                    StAOI.Restart();
            }
            if (StAOI.ElapsedMilliseconds > uint.MaxValue)
            {
                StAOI.Stop();
                StAOI.Reset();
            }
            if (AOI流程[0])
            {
                if (PLC.Manual[0])
                {
                    YK_Controler.DotMove(AxisZ[0], Num + AxisPosNum.相机基准A.Value);
                    YK_Controler.DotMove(AxisZ[1], Num + AxisPosNum.相机基准A.Value);
                    if (AxisZ[0].DotFlag(Num + AxisPosNum.相机基准A.Value)
                        && AxisZ[1].DotFlag(Num + AxisPosNum.相机基准A.Value))
                    {
                        AOI流程[0] = false;
                        AOI流程[1] = true;
                    }
                }
                else
                {
                    YK_Controler.DotMove(AxisZ[0], Num + AxisPosNum.相机基准A.Value);
                    if (AxisZ[0].DotFlag(Num + AxisPosNum.相机基准A.Value))
                    {
                        AOI流程[0] = false;
                        AOI流程[1] = true;
                    }
                }
            }
            if (AOI流程[1])
            {
                YK_Controler.DotMove(AxisA[Num], Num + AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisC[Num], Num + AxisPosNum.相机基准A.Value);
                if (AxisA[Num].DotFlag(Num + AxisPosNum.相机基准A.Value)
                    && AxisC[Num].DotFlag(Num + AxisPosNum.相机基准A.Value))
                {
                    AOI流程[1] = false;
                    AOI流程[3] = true;
                }
            }
            // The job is resent every scan until `this.Run` accepts it, and only while the
            // interlock and door conditions hold.
            if (AOI流程[3] & interlockOk)
            {
                CenPos();
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].ALM_Code = 0;
                UseNum(Num, 3);
                YKE_RESULT_CODE result = ProCon.YKM_SetAxisPosition(0, AxisC[Num].Num, AxisC[Num].Position);
                PLC.ErrProcess("YKM_SetAxisPosition", result);
                if (this.Run(Num, *平台[Num].Panel[0].CCDPos, 出胶有效HR.Value && 单元启用HR.Value))
                {
                    AOI流程[3] = false;
                    AOI流程[4] = true;
                }
            }
            if (AOI流程[4] && !Busy(Num))
            {
                switch (ALM_Code(Num))
                {
                    case DJ_ALM.检测失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.检测失败, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.测高失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.检测高度失败, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.指令执行错误:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.相机执行错误, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.外部程序失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.外部程序执行错误, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        AOI流程[4] = false;
                        AOI流程[5] = true;
                        break;
                    case DJ_ALM.无权限:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.相机无权限对应指令, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.正常:
                        PLC.Log.Enqueue("1", 1);
                        // On success the panel is marked as passed by the camera inspection, which
                        // differs from DW's material-detection state.
                        平台[Num].Panel[0].PanelState = PanelState.CCDDetection_OK;
                        break;
                }
                AOI流程[4] = false;
                AOI流程[5] = true;
            }
            if (AOI流程[5] && !Busy(Num) & EN)
            {
                YK_Controler.DotMove(AxisZ[0], Num + AxisPosNum.相机基准A.Value);
                if (AxisZ[0].DotFlag(Num + AxisPosNum.相机基准A.Value))
                {
                    AOI流程[5] = false;
                    AOI流程[6] = true;
                }
            }
            if (AOI流程[6])
            {
                YK_Controler.DotMove(AxisA[Num], Num + AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisC[Num], Num + AxisPosNum.相机基准A.Value);
                if (AxisA[Num].DotFlag(Num + AxisPosNum.相机基准A.Value)
                    && AxisC[Num].DotFlag(Num + AxisPosNum.相机基准A.Value))
                {
                    // Reduces the C position to less than one turn after it returns to the camera
                    // point. C# `%` on a double keeps the sign, so 725 becomes 5 and -370 becomes
                    // -10.
                    AxisC[Num].Position %= 360;
                    AOI流程[6] = false;
                    AOI流程[7] = true;
                }
            }
            // Unlike DW, the AOI end step applies no pick-position correction. It only resets an
            // unheld panel, stores the elapsed time in display slot 2 and clears `Run`.
            if (AOI流程[7])
            {
                if (!平台[Num].Panel[0].Vacuum.Valve)
                    平台[Num].Panel[0].PanelState = PanelState.PanelState_NONE;
                StAOI.Stop();
                D点胶计时Show[2].Value = StAOI.ElapsedMilliseconds / 1000.0;
                AOI流程[7] = false;
                PLC.DotBusy = false;
                Run = false;
            }
        }

        /// <summary>
        /// The dispense sequence loops rather than ending after step 7. Step 7 returns to step 2,
        /// which re-checks the panel state and ends the cycle once that state no longer allows
        /// dispensing.
        /// </summary>
        public virtual unsafe void DJ(int Num, bool EN, ref bool Run)
        {
            var interlockOk = (InterlockLink[InterlockArcClass.Transport_BType.P1DispensingWorkstation + Num]
                && InterlockLink[InterlockArcClass.Transport_BType.P4DispensingWorkstation + Num]
                || InterlockLinkUnLock.Value)
                && PLC.DoorClose[ProgramNum];
            if (!EN) Run = false;
            // `点胶_ON` is cleared whenever `PLC.DFN(Run)` is true. This happens before the step
            // bits are examined.
            if (PLC.DFN(Run))
                点胶_ON = false;
            if (!Run) 点胶流程.U = 0;
            if (PLC.DN(Run)) PLC.DotBusy = false;
            if (Run && 点胶流程.U == 0)
            {
                点胶流程[0] = true;
                PLC.DotBusy = PLC.Manual[ProgramNum];
                if (!StDJ.IsRunning)
                    StDJ.Restart();
            }
            if (StDJ.ElapsedMilliseconds > uint.MaxValue)
            {
                StDJ.Stop();
                StDJ.Reset();
            }
            // Step 0 lifts `AxisZ[1]` to the shared wait point, which is not offset by `Num`,
            // instead of moving it to the station's camera point.
            if (点胶流程[0])
            {
                YK_Controler.DotMove(AxisZ[1], (int)AxisPosNum.等待.Value);
                if (AxisZ[1].DotFlag((int)AxisPosNum.等待.Value))
                {
                    点胶流程[0] = false;
                    点胶流程[1] = true;
                }
            }
            if (点胶流程[1])
            {
                YK_Controler.DotMove(AxisA[Num], Num + AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisC[Num], Num + AxisPosNum.相机基准A.Value);
                if (AxisA[Num].DotFlag(Num + AxisPosNum.相机基准A.Value)
                    && AxisC[Num].DotFlag(Num + AxisPosNum.相机基准A.Value))
                {
                    点胶流程[1] = false;
                    点胶流程[2] = true;
                }
            }
            // Step 2 is the gate. It dispenses only when DW left the panel at
            // `MaterialDetection_OK`, vacuum is on, the unit is enabled or forced, and wiping is
            // not running. While wiping runs, neither branch is taken, so the sequence waits here.
            if (点胶流程[2])
            {
                if (平台[Num].Panel[0].PanelState == PanelState.MaterialDetection_OK
                    && 平台[Num].Panel[0].Vacuum.Valve && (单元启用HR.Value || IsForceRun)
                    && !擦胶运行)
                {
                    点胶流程[2] = false;
                    点胶流程[3] = true;
                }
                else if (!擦胶运行)
                {
                    StDJ.Stop();
                    if (PLC.Manual[0])
                    {
                        D点胶计时Show[1].Value = StDJ.ElapsedMilliseconds / 1000.0;
                    }
                    点胶流程[2] = false;
                    PLC.DotBusy = false;
                    Run = false;
                }
            }
            if (点胶流程[3] & interlockOk)
            {
                CenPos();
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex + Num].ALM_Code = 0;
                // The `UseNum` mode depends on the station: Num 0 gives 1, and Num 1 gives 2.
                UseNum(Num, (byte)(1 + Num));
                YKE_RESULT_CODE result = ProCon.YKM_SetAxisPosition(0, AxisC[Num].Num, AxisC[Num].Position);
                PLC.ErrProcess("YKM_SetAxisPosition", result);
                if (this.Run(Num, *平台[Num].Panel[0].CCDPos, 出胶有效HR.Value && 单元启用HR.Value))
                {
                    点胶流程[3] = false;
                    点胶流程[4] = true;
                }
            }
            if (点胶流程[4] && !Busy(Num))
            {
                switch (ALM_Code(Num))
                {
                    case DJ_ALM.检测失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.检测失败, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.测高失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.检测高度失败, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.指令执行错误:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.相机执行错误, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.外部程序失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.外部程序执行错误, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        点胶流程[4] = false;
                        点胶流程[5] = true;
                        break;
                    case DJ_ALM.无权限:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.相机无权限对应指令, (byte)(GroupIndex + Num)] = true;
                        平台[Num].Panel[0].PanelState = PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.正常:
                        PLC.Log.Enqueue("1", 1);
                        // `CCDPos_OK` no longer passes the step 2 gate, so the next visit to step
                        // 2 ends the cycle.
                        平台[Num].Panel[0].PanelState = PanelState.CCDPos_OK;
                        break;
                }
                点胶流程[4] = false;
                点胶流程[5] = true;
            }
            // Retracting the axes needs EN. AxisZ[1] is lifted to the wait point.
            if (点胶流程[5] && !Busy(Num) & EN)
            {
                YK_Controler.DotMove(AxisZ[1], (int)AxisPosNum.等待.Value);
                if (AxisZ[1].DotFlag((int)AxisPosNum.等待.Value))
                {
                    点胶流程[5] = false;
                    点胶流程[6] = true;
                }
            }
            // Step 6 returns the station's A and C axes to the camera point. In this sequence no
            // modulo is applied to C.
            if (点胶流程[6])
            {
                YK_Controler.DotMove(AxisA[Num], Num + AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisC[Num], Num + AxisPosNum.相机基准A.Value);
                if (AxisA[Num].DotFlag(Num + AxisPosNum.相机基准A.Value)
                    && AxisC[Num].DotFlag(Num + AxisPosNum.相机基准A.Value))
                {
                    点胶流程[6] = false;
                    点胶流程[7] = true;
                }
            }
            // An unheld panel is reset to NONE here. Control then goes back to step 2, which ends
            // the cycle, clears `Run` and stops the timer.
            if (点胶流程[7])
            {
                if (!平台[Num].Panel[0].Vacuum.Valve)
                    平台[Num].Panel[0].PanelState = PanelState.PanelState_NONE;
                点胶流程[7] = false;
                点胶流程[2] = true;
            }
        }
    }
}
