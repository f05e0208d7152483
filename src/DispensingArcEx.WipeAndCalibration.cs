/*
 * Runs nozzle-wipe and calibration sequences as step machines that are called once per scan. Each
 * method keeps one active step bit in a flag word (擦胶流程, 校准流程 or 圆心校准流程[Num]), reissues
 * YK_Controler.DotMove on every call, and advances only when DotFlag, cylinder feedback, a camera
 * or a timer reports completion. Clearing Run or EN zeroes the flag word, so the next call with
 * Run set starts again at step 0. The methods share the 临时 position slot on the axes, the 点胶_ON
 * output, PLC.DotBusy and the internal timer block. Each method claims timers from
 * PLC.InternalTimAddr while PLC.Tim_Internal is set and then advances that index, so its timers
 * sit after those of any method called before it.
 */
namespace PLCEx.DispensingEx
{
    using Data.Main;
    using Data.Mem;
    using Data;
    using YKM;
    using Data.Main.BaseStructure;

    public partial class DispensingArcEx
    {
        /// <summary>
        /// Lifts Z to 等待 and parks X 20 past the 擦胶 position. It then lowers Z to 排胶 and dispenses
        /// for D排胶时间, returns X to 擦胶, and lowers Z onto it with the cylinder on. After a short
        /// hold it lifts, sets 擦胶电机 and ends the run. Wait pauses every motion step, but the last
        /// step finishes even while Wait is set.
        /// </summary>
        public virtual unsafe void Jet1_CJ(bool Wait, bool EN, ref bool Run)
        {
            PLC.Tim_Internal = true;
            // An alarm on the 擦胶气缸 cylinder, where there is one, stops the run only while
            // PLC.Manual[0] is set; otherwise the sequence keeps going.
            if (!EN || IsCJCylinder && 擦胶气缸.ALM && PLC.Manual[0]) Run = false;
            // While PLC.DN reports on Run, the dispense output and DotBusy are cleared, in
            // addition to the clearing done in the final step.
            if (PLC.DN(Run))
            {
                点胶_ON = false;
                PLC.DotBusy = false;
            }
            // Zeroing the whole word clears every step bit, so a stopped run restarts from step 0
            // rather than resuming.
            if (!Run) 擦胶流程.U = 0;
            // A cycle starts only with no step active, 擦胶电机 clear and the door closed. DotBusy is
            // raised only for a manual run while 校准运行 is false.
            if (Run && 擦胶流程.U == 0 && !擦胶电机 && PLC.DoorClose[ProgramNum])
            {
                PLC.DotBusy = PLC.Manual[ProgramNum] && !校准运行;
                擦胶流程[0] = true;
            }
            if (擦胶流程[0] & Run & EN && !Wait)
            {
                // A wipe cylinder must report Off before the X axis moves, or the wiper could be
                // dragged sideways.
                if (IsCJCylinder) 擦胶气缸.Valve = false;
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.等待.Value);
                if (AxisZ[1].DotFlag(AxisPosNum.等待.Value) && (!IsCJCylinder || 擦胶气缸.Off))
                {
                    擦胶流程[0] = false;
                    擦胶流程[1] = true;
                }
            }
            if (擦胶流程[1] & Run & EN && !Wait)
            {
                // The 临时 slot is rewritten on every call; with a 擦胶 X of 100 the target becomes
                // 120. Other sequences write the same slot, so it holds no lasting value.
                AxisX[1].DotPosition[AxisPosNum.临时.Value] = AxisX[1].DotPosition[AxisPosNum.擦胶.Value] + 20;
                YK_Controler.DotMove(AxisX[1], AxisPosNum.临时.Value);
                if (AxisX[1].DotFlag(AxisPosNum.临时.Value))
                {
                    // Z is commanded to 排胶 only once X has arrived at the offset position.
                    YK_Controler.DotMove(AxisZ[1], AxisPosNum.排胶.Value);
                    if (AxisZ[1].DotFlag(AxisPosNum.排胶.Value))
                    {
                        // No dispensing happens when D排胶时间 is zero or below or while PLC.空跑模式 is
                        // set, but the step still advances and the timer below still runs.
                        点胶_ON = D排胶时间.Value > 0 && !PLC.空跑模式.Value;
                        擦胶流程[1] = false;
                        擦胶流程[2] = true;
                    }
                }
            }
            // On-delay timer for the dispense step. Its preset is D排胶时间 times 100, truncated to
            // uint, so 1.5 gives 150 and 0.257 gives 25.
            PLC.T[PLC.InternalTimAddr].Tim(擦胶流程[2], (uint)(D排胶时间.Value * 100), PLC.Tim_Type.On, PLC.Dir.Up);
            // The valve is shut first, then the move back to 擦胶 is repeated until X arrives.
            if (擦胶流程[2] && PLC.T[PLC.InternalTimAddr].Out && Run && EN && !Wait)
            {
                点胶_ON = false;
                YK_Controler.DotMove(AxisX[1], AxisPosNum.擦胶.Value);
                if (AxisX[1].DotFlag(AxisPosNum.擦胶.Value))
                {
                    擦胶流程[2] = false;
                    擦胶流程[3] = true;
                }
            }
            // CJ_Allow gates the descent onto the 擦胶 position; while it is false the sequence
            // stays at this step.
            if (擦胶流程[3] & Run & EN && !Wait && CJ_Allow)
            {
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.擦胶.Value);
                if (AxisZ[1].DotFlag(AxisPosNum.擦胶.Value))
                {
                    // The cylinder is switched on only after Z reaches 擦胶, and the step then waits
                    // for its On feedback.
                    if (IsCJCylinder) 擦胶气缸.Valve = true;
                    if (!IsCJCylinder || 擦胶气缸.On)
                    {
                        擦胶流程[3] = false;
                        擦胶流程[4] = true;
                    }
                }
            }
            // Fixed hold of 5 timer units whose input is step 4 alone. The test below uses the
            // timer's Out rather than the step bit.
            PLC.T[PLC.InternalTimAddr + 1].Tim(擦胶流程[4], 5, PLC.Tim_Type.On, PLC.Dir.Up);
            if (PLC.T[PLC.InternalTimAddr + 1].Out && Run && EN && !Wait)
            {
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.等待.Value);
                if (IsCJCylinder) 擦胶气缸.Valve = false;
                if (AxisZ[1].DotFlag(AxisPosNum.等待.Value) && (!IsCJCylinder || 擦胶气缸.Off))
                {
                    擦胶流程[4] = false;
                    擦胶流程[5] = true;
                }
            }
            // This last step has no Wait gate. It ends the run and, unless 空跑模式 is set or 单元启用HR
            // or 出胶有效HR is off, copies L无尘布Show into EncTemp and sets 擦胶电机, which blocks the next
            // start until it is cleared.
            if (擦胶流程[5] & Run & EN)
            {
                if (!(PLC.空跑模式.Value || !单元启用HR.Value || !出胶有效HR.Value))
                {
                    EncTemp = L无尘布Show.Value;
                    擦胶电机 = true;
                }
                Run = false;
                擦胶流程[5] = false;
                PLC.DotBusy = false;
            }
            PLC.Tim_Internal = false;
            // Two timer slots were used above (the index and index+1), so the shared index moves
            // on by two.
            PLC.InternalTimAddr += 2;
        }

        /// <summary>
        /// Wipes at the X position held in L擦胶X. When 擦胶吐胶 is set, an extra purge (steps 6 to 9)
        /// runs first. It dispenses at L擦胶X minus 15 and 擦胶 Z minus 10, clears 擦胶吐胶 and then
        /// rejoins the wipe at step 1. The wipe lowers Z with the cylinder on, sets 擦胶电机, and lifts
        /// only after that flag clears.
        /// </summary>
        public virtual unsafe void Jet2_CJ(bool Wait, bool EN, ref bool Run)
        {
            PLC.Tim_Internal = true;
            if (!EN || IsCJCylinder && 擦胶气缸.ALM && PLC.Manual[0]) Run = false;
            if (PLC.DN(Run))
            {
                点胶_ON = false;
                PLC.DotBusy = false;
            }
            if (!Run) 擦胶流程.U = 0;
            if (Run && 擦胶流程.U == 0 && !擦胶电机 && PLC.DoorClose[ProgramNum])
            {
                PLC.DotBusy = PLC.Manual[ProgramNum] && !校准运行;
                擦胶流程[0] = true;
            }
            if (擦胶流程[0] & Run & EN && !Wait)
            {
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.等待.Value);
                if (AxisZ[1].DotFlag(AxisPosNum.等待.Value))
                {
                    擦胶流程[0] = false;
                    // Step 8 clears 擦胶吐胶, so the purge branch runs once per setting of the flag.
                    if (擦胶吐胶) 擦胶流程[6] = true;
                    else 擦胶流程[1] = true;
                }
            }
            if (擦胶流程[1] & Run & EN && !Wait)
            {
                if (IsCJCylinder) 擦胶气缸.Valve = false;
                // X goes to L擦胶X through the 临时 slot while the cylinder retracts; both must finish
                // before Z may descend.
                AxisX[1].DotPosition[AxisPosNum.临时.Value] = L擦胶X.Value;
                YK_Controler.DotMove(AxisX[1], AxisPosNum.临时.Value);
                if (AxisX[1].DotFlag(AxisPosNum.临时.Value) && (!IsCJCylinder || 擦胶气缸.Off))
                {
                    擦胶流程[1] = false;
                    擦胶流程[2] = true;
                }
            }
            // Besides CJ_Allow, the descent also waits for 擦胶电机 to be clear. The Z move and
            // cylinder-on are commanded together here, whereas Jet1 switches the cylinder only
            // after Z arrives.
            if (擦胶流程[2] & Run & EN && !Wait && !擦胶电机 && CJ_Allow)
            {
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.擦胶.Value);
                if (IsCJCylinder) 擦胶气缸.Valve = true;
                if (AxisZ[1].DotFlag(AxisPosNum.擦胶.Value) && (!IsCJCylinder || 擦胶气缸.On))
                {
                    擦胶流程[2] = false;
                    擦胶流程[3] = true;
                }
            }
            // When 空跑模式 is set or either enable flag is off, 擦胶电机 is not set, so step 4 can lift
            // straight away.
            if (擦胶流程[3] & Run & EN && !Wait)
            {
                if (!(PLC.空跑模式.Value || !单元启用HR.Value || !出胶有效HR.Value))
                {
                    EncTemp = L无尘布Show.Value;
                    擦胶电机 = true;
                }
                擦胶流程[3] = false;
                擦胶流程[4] = true;
            }
            // Z lifts only once 擦胶电机 clears, so the nozzle stays in contact while the cloth moves,
            // and the cylinder, where there is one, retracts.
            if (擦胶流程[4] & Run & EN && !Wait && !擦胶电机)
            {
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.等待.Value);
                if (IsCJCylinder) 擦胶气缸.Valve = false;
                if (AxisZ[1].DotFlag(AxisPosNum.等待.Value) && (!IsCJCylinder || 擦胶气缸.Off))
                {
                    擦胶流程[4] = false;
                    // Run ends inside the lift step itself; this method has no separate final
                    // step.
                    PLC.DotBusy = false;
                    Run = false;
                }
            }
            if (擦胶流程[6] & Run & EN && !Wait)
            {
                // Example: an L擦胶X of 50 puts the purge X at 35.
                AxisX[1].DotPosition[AxisPosNum.临时.Value] = L擦胶X.Value - 15;
                YK_Controler.DotMove(AxisX[1], AxisPosNum.临时.Value);
                if (AxisX[1].DotFlag(AxisPosNum.临时.Value))
                {
                    擦胶流程[7] = true;
                    擦胶流程[6] = false;
                }
            }
            if (擦胶流程[7] & Run & EN && !Wait)
            {
                // The Z target is recomputed on every call from the stored 擦胶 slot minus 10; a 擦胶
                // Z of 30 gives 20.
                AxisZ[1].DotPosition[AxisPosNum.临时.Value] = AxisZ[1].DotPosition[AxisPosNum.擦胶.Value] - 10;
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.临时.Value);
                if (AxisZ[1].DotFlag(AxisPosNum.临时.Value))
                {
                    擦胶流程[7] = false;
                    擦胶流程[8] = true;
                }
            }
            // Step 8 has no Run, EN or Wait gate. It switches the dispense output on and sets step
            // 9, which enables the purge timer on the next line in the same call.
            if (擦胶流程[8])
            {
                擦胶吐胶 = false;
                点胶_ON = D排胶时间.Value > 0 && !PLC.空跑模式.Value;
                擦胶流程[8] = false;
                擦胶流程[9] = true;
            }
            PLC.T[PLC.InternalTimAddr].Tim(擦胶流程[9], (uint)(D排胶时间.Value * 100), PLC.Tim_Type.On, PLC.Dir.Up);
            // The timer's Out alone ends the purge and returns to step 1, where the normal wipe
            // path takes over.
            if (PLC.T[PLC.InternalTimAddr].Out)
            {
                点胶_ON = false;
                擦胶流程[9] = false;
                擦胶流程[1] = true;
            }
            PLC.Tim_Internal = false;
            // Only one timer slot is used in this method, so the index advances by one.
            PLC.InternalTimAddr += 1;
        }

        /// <summary>
        /// Dispenses with the nozzle already lowered onto the 擦胶 position. X moves to 擦胶, Z goes
        /// down with the cylinder on, the output runs for D排胶时间, a 5-unit hold follows, and then Z
        /// lifts and 擦胶电机 is set.
        /// </summary>
        public virtual void Needle_CJ(bool Wait, bool EN, ref bool Run)
        {
            PLC.Tim_Internal = true;
            if (!EN || IsCJCylinder && 擦胶气缸.ALM && PLC.Manual[0]) Run = false;
            if (PLC.DN(Run))
            {
                点胶_ON = false;
                PLC.DotBusy = false;
            }
            if (!Run) 擦胶流程.U = 0;
            if (Run && 擦胶流程.U == 0 && !擦胶电机 && PLC.DoorClose[ProgramNum])
            {
                PLC.DotBusy = PLC.Manual[ProgramNum] && !校准运行;
                擦胶流程[0] = true;
            }
            if (擦胶流程[0] & Run & EN && !Wait)
            {
                if (IsCJCylinder) 擦胶气缸.Valve = false;
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.等待.Value);
                if (AxisZ[1].DotFlag(AxisPosNum.等待.Value) && (!IsCJCylinder || 擦胶气缸.Off))
                {
                    擦胶流程[0] = false;
                    擦胶流程[1] = true;
                }
            }
            if (擦胶流程[1] & Run & EN & !Wait)
            {
                YK_Controler.DotMove(AxisX[1], AxisPosNum.擦胶.Value);
                if (AxisX[1].DotFlag(AxisPosNum.擦胶.Value))
                {
                    擦胶流程[1] = false;
                    擦胶流程[2] = true;
                }
            }
            if (擦胶流程[2] & Run & EN && !Wait && CJ_Allow)
            {
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.擦胶.Value);
                if (AxisZ[1].DotFlag(AxisPosNum.擦胶.Value))
                {
                    if (IsCJCylinder) 擦胶气缸.Valve = true;
                    if (!IsCJCylinder || 擦胶气缸.On)
                    {
                        擦胶流程[2] = false;
                        擦胶流程[3] = true;
                    }
                }
            }
            if (擦胶流程[3] & Run & EN && !Wait)
            {
                // Dispensing starts immediately after contact is confirmed; the timer below sets
                // how long it lasts.
                点胶_ON = D排胶时间.Value > 0 && !PLC.空跑模式.Value;
                擦胶流程[3] = false;
                擦胶流程[4] = true;
            }
            PLC.T[PLC.InternalTimAddr].Tim(擦胶流程[4], (uint)(D排胶时间.Value * 100), PLC.Tim_Type.On, PLC.Dir.Up);
            if (擦胶流程[4] && PLC.T[PLC.InternalTimAddr].Out && Run && EN && !Wait)
            {
                点胶_ON = false;
                擦胶流程[4] = false;
                擦胶流程[5] = true;
            }
            PLC.T[PLC.InternalTimAddr + 1].Tim(擦胶流程[5], 5, PLC.Tim_Type.On, PLC.Dir.Up);
            if (PLC.T[PLC.InternalTimAddr + 1].Out && Run && EN && !Wait)
            {
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.等待.Value);
                // While Z lifts, the valve follows AxisZ[1].Dot_LE(13, -20): it stays on while
                // that call is false and turns off once it is true. The step waits for Off
                // feedback as well as Z arrival.
                if (IsCJCylinder) 擦胶气缸.Valve = !AxisZ[1].Dot_LE(13, -20);
                if (AxisZ[1].DotFlag(AxisPosNum.等待.Value) && (!IsCJCylinder || 擦胶气缸.Off))
                {
                    擦胶流程[5] = false;
                    擦胶流程[6] = true;
                }
            }
            if (擦胶流程[6] & Run & EN)
            {
                if (!(PLC.空跑模式.Value || !单元启用HR.Value || !出胶有效HR.Value))
                {
                    EncTemp = L无尘布Show.Value;
                    擦胶电机 = true;
                }
                Run = false;
                擦胶流程[6] = false;
                PLC.DotBusy = false;
            }
            PLC.Tim_Internal = false;
            PLC.InternalTimAddr += 2;
        }

        /// <summary>
        /// Calibration run. It parks both Z axes, moves the rotary and secondary axes to 相机基准A and
        /// 相机基准B, and then waits for 擦胶运行 to clear. Next it moves to 校准位置, probes with JZMove,
        /// stores the Z offset, optionally dispenses, and raises Z. Finally it positions X[0], Y[0]
        /// and Z[0] over the calibration point and corrects L基准相对X and L基准相对Y from the camera
        /// result. Alarm 27 marks a missing probe touch or a missing camera result.
        /// </summary>
        public virtual unsafe void JZ(bool EN, ref bool Run)
        {
            // Needs both transport safety links, or the unlock override, plus a closed door. The
            // value is computed once per call and gates the moves in steps 1 to 3 and step 9.
            bool interlockOk = (InterlockLink[InterlockArcClass.Transport_BType.InSafety1] && InterlockLink[InterlockArcClass.Transport_BType.OutSafety1] || InterlockLinkUnLock.Value) && PLC.DoorClose[ProgramNum];
            PLC.Tim_Internal = true;
            if (!EN || IsCJCylinder && 擦胶气缸.ALM && PLC.Manual[0]) Run = false;
            if (!Run) 校准流程.U = 0;
            if (PLC.DN(Run))
            {
                点胶_ON = false;
                PLC.DotBusy = false;
            }
            // Starting clears alarm 27 and always raises DotBusy, whether or not the run is
            // manual.
            if (Run && 校准流程.U == 0)
            {
                PLC.Alm[27, (byte)GroupIndex] = false;
                校准流程[0] = true;
                PLC.DotBusy = true;
            }
            if (校准流程[0] & Run & EN && !擦胶运行)
            {
                YK_Controler.DotMove(AxisZ[0], AxisPosNum.等待.Value);
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.等待.Value);
                if (AxisZ[0].DotFlag(AxisPosNum.等待.Value) && AxisZ[1].DotFlag(AxisPosNum.等待.Value))
                {
                    校准流程[0] = false;
                    校准流程[1] = true;
                }
            }
            if (校准流程[1] & Run & EN & interlockOk && !擦胶运行)
            {
                YK_Controler.DotMove(AxisC[0], AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisA[0], AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisX1[0], AxisY1[0], AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisC[1], AxisPosNum.相机基准B.Value);
                YK_Controler.DotMove(AxisA[1], AxisPosNum.相机基准B.Value);
                YK_Controler.DotMove(AxisX1[1], AxisY1[1], AxisPosNum.相机基准B.Value);
                if (AxisC[0].DotFlag(AxisPosNum.相机基准A.Value) && AxisA[0].DotFlag(AxisPosNum.相机基准A.Value) && AxisX1[0].DotFlag(AxisPosNum.相机基准A.Value) &&
                    AxisY1[0].DotFlag(AxisPosNum.相机基准A.Value) && AxisC[1].DotFlag(AxisPosNum.相机基准B.Value) && AxisA[1].DotFlag(AxisPosNum.相机基准B.Value) &&
                    AxisX1[1].DotFlag(AxisPosNum.相机基准B.Value) && AxisY1[1].DotFlag(AxisPosNum.相机基准B.Value))
                {
                    // Setting 擦胶运行 here stalls step 2, which needs the flag false, until other
                    // code clears it.
                    擦胶运行 = true;
                    校准流程[1] = false;
                    校准流程[2] = true;
                }
            }
            if (校准流程[2] & Run & EN & interlockOk && !擦胶运行)
            {
                YK_Controler.DotMove(AxisX[1], AxisY[0], AxisPosNum.校准位置.Value);
                if (AxisX[1].DotFlag(AxisPosNum.校准位置.Value) && AxisY[0].DotFlag(AxisPosNum.校准位置.Value))
                {
                    校准流程[2] = false;
                    校准流程[3] = true;
                }
            }
            if (校准流程[3] & Run & EN & interlockOk && !擦胶运行)
            {
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.校准位置.Value);
                if (AxisZ[1].DotFlag(AxisPosNum.校准位置.Value))
                {
                    // After Z reaches 校准位置, JZMove is started toward L校准位置Z + 2 with a second
                    // argument of 2. Step 4 then watches for the probe or for Z to stop.
                    JZMove(L校准位置Z.Value + 2, 2);
                    校准流程[3] = false;
                    校准流程[4] = true;
                }
            }
            if (校准流程[4] & Run & EN)
            {
                // Step 4 ends when Z is no longer busy or the probe reports. Busy is cleared in
                // code, so a touch ends the wait even mid-move.
                bool SenseOut = ReadProbe(out double probeZ);
                if (!AxisZ[1].Busy || SenseOut)
                {
                    AxisZ[1].Busy = false;
                    if (!PLC.Sys->Simulation && SenseOut)
                    {
                        // The probe height is stored relative to the calibration Z: a probeZ of
                        // 12.5 with an L校准位置Z of 10 gives 2.5.
                        L基准相对Z.Value = probeZ - L校准位置Z.Value;
                        校准流程[4] = false;
                        校准流程[6] = true;
                    }
                    else
                    {
                        // In simulation no reading is stored and L基准相对Z keeps its value. On
                        // hardware, a move that stops without a touch goes to failure step 5.
                        if (PLC.Sys->Simulation)
                        {
                            校准流程[4] = false;
                            校准流程[6] = true;
                        }
                        else
                        {
                            校准流程[4] = false;
                            校准流程[5] = true;
                        }
                    }
                }
            }
            if (校准流程[5] & Run & EN)
            {
                // Failure path: Z[1] goes to the 相机基准A slot, then alarm 27 is raised and the run
                // ends.
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.相机基准A.Value);
                if (AxisZ[1].DotFlag(AxisPosNum.相机基准A.Value))
                {
                    PLC.Alm[27, (byte)GroupIndex] = true;
                    校准流程[5] = false;
                    PLC.DotBusy = false;
                    Run = false;
                }
            }
            if (校准流程[6])
            {
                // With D校准吐胶 at zero or below, both the dispense and its timer are skipped.
                if (D校准吐胶.Value > 0)
                {
                    点胶_ON = D校准吐胶.Value > 0;
                    校准流程[6] = false;
                    校准流程[7] = true;
                }
                else
                {
                    校准流程[6] = false;
                    校准流程[8] = true;
                }
            }
            // The timer runs only while step 7 is active and the output is on. Its preset is D校准吐胶
            // times 100, truncated, so 0.8 gives 80.
            PLC.T[PLC.InternalTimAddr].Tim(校准流程[7] && 点胶_ON, (uint)(D校准吐胶.Value * 100), PLC.Tim_Type.On, PLC.Dir.Up);
            if (PLC.T[PLC.InternalTimAddr].Out && Run && EN)
            {
                点胶_ON = false;
                校准流程[7] = false;
                校准流程[8] = true;
            }
            // A 10-unit pause, then Z[1] moves to position slot 1.
            PLC.T[PLC.InternalTimAddr + 1].Tim(校准流程[8], 10, PLC.Tim_Type.On, PLC.Dir.Up);
            if (PLC.T[PLC.InternalTimAddr + 1].Out && Run && EN)
            {
                YK_Controler.DotMove(AxisZ[1], 1);
                if (AxisZ[1].DotFlag(1))
                {
                    校准流程[8] = false;
                    校准流程[9] = true;
                }
            }
            if (校准流程[9] & Run & EN & interlockOk)
            {
                // The target is the calibration point minus the stored offsets: an L校准位置X of 200
                // with an L基准相对X of 30 puts X[0] at 170.
                AxisX[0].DotPosition[AxisPosNum.临时.Value] = L校准位置X.Value - L基准相对X.Value;
                AxisY[0].DotPosition[AxisPosNum.临时.Value] = L校准位置Y.Value - L基准相对Y.Value;
                YK_Controler.DotMove(AxisX[0], AxisY[0], AxisPosNum.临时.Value);
                if (AxisX[0].DotFlag(AxisPosNum.临时.Value) && AxisY[0].DotFlag(AxisPosNum.临时.Value))
                {
                    校准流程[9] = false;
                    校准流程[10] = true;
                }
            }
            if (校准流程[10] & Run & EN)
            {
                同轴光源HR.Value = true;
                // The Z[0] target is L校准位置Z less MoveOffset[0].Z[1]. 同轴光源HR is switched on just
                // before and is not switched off in this method.
                AxisZ[0].DotPosition[AxisPosNum.临时.Value] = L校准位置Z.Value - MoveOffset[0].Z[1];
                YK_Controler.DotMove(AxisZ[0], AxisPosNum.临时.Value);
                if (AxisZ[0].DotFlag(AxisPosNum.临时.Value))
                {
                    校准流程[10] = false;
                    校准流程[11] = true;
                }
            }
            // The camera is started only after 20 timer units with X[0], Y[0] and Z[0] all
            // reporting INP.
            PLC.T[PLC.InternalTimAddr + 2].Tim(校准流程[11] && AxisX[0].INP && AxisY[0].INP && AxisZ[0].INP, 20, PLC.Tim_Type.On, PLC.Dir.Up);
            if (PLC.T[PLC.InternalTimAddr + 2].Out)
            {
                Camera.SetMan(CameraNum, true, -1, -1, false, false, false, "");
                校准流程[11] = false;
                校准流程[12] = true;
            }
            // Waits for GetMan to go false after SetMan, then reads the result.
            if (校准流程[12] & Run && !Camera.GetMan(CameraNum))
            {
                Camera.GetResult(CameraNum);
                if (Camera.Result[CameraNum].Count > 0)
                {
                    // The first result's Q_COL and Q_ROW, each divided by 1000, are subtracted
                    // from the stored offsets; a Q_COL of 2000 lowers L基准相对X by 2. The run ends
                    // either way, with alarm 27 set when there is no result.
                    L基准相对X.Value -= Camera.Result[CameraNum][0].Q_COL / 1000;
                    L基准相对Y.Value -= Camera.Result[CameraNum][0].Q_ROW / 1000;
                }
                PLC.Alm[27, (byte)GroupIndex] = Camera.Result[CameraNum].Count == 0;
                校准流程[12] = false;
                PLC.DotBusy = false;
                Run = false;
            }
            PLC.Tim_Internal = false;
            // Advances the shared timer index by four.
            PLC.InternalTimAddr += 4;
        }

        /// <summary>
        /// Finds a rotation centre for side Num. It takes camera readings with C at 0, 120 and 240,
        /// fits a circle through the three points with Calculate.GetCenter, and adds the circle's
        /// centre to L基准X[Num] and L基准Y[Num].
        /// </summary>
        public virtual unsafe void YXJZ(int Num, bool EN, ref bool Run)
        {
            // The interlock uses the two workstation links offset by Num, or the unlock override,
            // plus a closed door. Unlike the other methods, no cylinder alarm stops this run.
            bool interlockOk = (InterlockLink[InterlockArcClass.Transport_BType.P1DispensingWorkstation + Num] && InterlockLink[InterlockArcClass.Transport_BType.P4DispensingWorkstation + Num] || InterlockLinkUnLock.Value) && PLC.DoorClose[ProgramNum];
            PLC.Tim_Internal = true;
            if (!EN) Run = false;
            if (!Run) 圆心校准流程[Num].U = 0;
            if (PLC.DN(Run)) PLC.DotBusy = false;
            if (Run && 圆心校准流程[Num].U == 0)
            {
                PLC.Alm[(int)MES_ALM.圆心校准失败, (byte)GroupIndex] = false;
                // 圆心校准计数 is a single counter shared by every Num; it counts the samples taken for
                // whichever side is running.
                圆心校准计数 = 0;
                圆心校准流程[Num][0] = true;
                PLC.DotBusy = true;
            }
            if (圆心校准流程[Num][0] & Run & EN)
            {
                // Position slot Num + 相机基准A selects the reference position for this side.
                YK_Controler.DotMove(AxisZ[0], Num + AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisZ[1], AxisPosNum.等待.Value);
                if (AxisZ[0].DotFlag(Num + AxisPosNum.相机基准A.Value) && AxisZ[1].DotFlag(AxisPosNum.等待.Value))
                {
                    圆心校准流程[Num][0] = false;
                    圆心校准流程[Num][1] = true;
                }
            }
            if (圆心校准流程[Num][1] & Run & EN & interlockOk)
            {
                YK_Controler.DotMove(AxisC[Num], Num + AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisX[0], AxisY[Num], Num + AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisA[Num], Num + AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisX1[Num], AxisY1[Num], Num + AxisPosNum.相机基准A.Value);
                if (AxisX[0].DotFlag(Num + AxisPosNum.相机基准A.Value) && AxisY[Num].DotFlag(Num + AxisPosNum.相机基准A.Value) && AxisC[Num].DotFlag(Num + AxisPosNum.相机基准A.Value) && AxisA[Num].DotFlag(Num + AxisPosNum.相机基准A.Value) &&
                    AxisX1[Num].DotFlag(Num + AxisPosNum.相机基准A.Value) && AxisY1[Num].DotFlag(Num + AxisPosNum.相机基准A.Value))
                {
                    圆心校准流程[Num][1] = false;
                    圆心校准流程[Num][2] = true;
                }
            }
            if (圆心校准流程[Num][2] & Run & EN & interlockOk)
            {
                // The C angle comes from the sample count: 0 for the first sample, then 120, then
                // 240.
                AxisC[Num].DotPosition[AxisPosNum.临时.Value] = 120 * 圆心校准计数;
                YK_Controler.DotMove(AxisC[Num], AxisPosNum.临时.Value);
                if (AxisC[Num].DotFlag(AxisPosNum.临时.Value))
                {
                    圆心校准流程[Num][2] = false;
                    圆心校准流程[Num][3] = true;
                }
            }
            PLC.T[PLC.InternalTimAddr].Tim(圆心校准流程[Num][3] && AxisX[0].INP && AxisY[Num].INP && AxisZ[0].INP && AxisA[Num].INP && AxisC[Num].INP, 20, PLC.Tim_Type.On, PLC.Dir.Up);
            if (PLC.T[PLC.InternalTimAddr].Out)
            {
                // In simulation the camera is not triggered, yet step 4 still calls GetResult once
                // Camera.Busy is false.
                if (!PLC.Sys->Simulation) Camera.SetTrigger(CameraNum, 10);
                圆心校准流程[Num][3] = false;
                圆心校准流程[Num][4] = true;
            }
            if (圆心校准流程[Num][4] & Run && !Camera.Busy(CameraNum))
            {
                Camera.GetResult(CameraNum);
                if (Camera.Result[CameraNum].Count > 0)
                {
                    // Each reading, divided by 1000, fills the sample at the current count. With
                    // fewer than three samples the sequence loops back to step 2 to turn C
                    // further.
                    圆心临时位置[圆心校准计数].X = Camera.Result[CameraNum][0].Q_COL / 1000;
                    圆心临时位置[圆心校准计数].Y = Camera.Result[CameraNum][0].Q_ROW / 1000;
                    圆心校准计数++;
                    if (圆心校准计数 >= 3)
                    {
                        ArcPass arcset = new ArcPass();
                        // If GetCenter fails, the base position is left unchanged and the failure
                        // alarm is raised; either way the count resets and step 5 follows.
                        if (Calculate.GetCenter(圆心临时位置[0], 圆心临时位置[1], 圆心临时位置[2], ref arcset))
                        {
                            L基准X[Num].Value += arcset.middle.X;
                            L基准Y[Num].Value += arcset.middle.Y;
                        }
                        else PLC.Alm[(int)MES_ALM.圆心校准失败, (byte)GroupIndex] = true;
                        圆心校准流程[Num][4] = false;
                        圆心校准流程[Num][5] = true;
                        圆心校准计数 = 0;
                    }
                    else
                    {
                        圆心校准流程[Num][4] = false;
                        圆心校准流程[Num][2] = true;
                    }
                }
                else
                {
                    // A missing camera result ends sampling with the failure alarm. The count is
                    // not reset here, but it is zeroed on the next start.
                    PLC.Alm[(int)MES_ALM.圆心校准失败, (byte)GroupIndex] = true;
                    圆心校准流程[Num][4] = false;
                    圆心校准流程[Num][5] = true;
                }
            }

            // The run finishes only once the interlock holds again.
            if (圆心校准流程[Num][5] & Run & EN & interlockOk)
            {
                圆心校准流程[Num][5] = false;
                PLC.DotBusy = false;
                Run = false;
            }

            PLC.Tim_Internal = false;
            // Four timer slots are reserved for this method, though only one is used above.
            PLC.InternalTimAddr += 4;
        }
    }
}
