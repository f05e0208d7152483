/*
 * xUnit tests that drive one DispensingArcEx through simulated PLC scans. Build resets the Host
 * simulator and registers a decoy instance first, so the tested module lands at group 2. It then
 * binds axes, registers and both platform groups, and teaches base positions. Each test repeats
 * Host.Scan, Run or RunUntil with the Work wrapper, which echoes outputs into sensors before
 * calling the module's Work. The tests then check module fields, PLC registers, alarms and the
 * takt-time log. Host, PLC, YK_Controler, Camera and ProCon hold static state, and every test
 * calls Build, directly or through Calibration, before using it. Camera shots and card results are
 * queued before the scans that consume them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PLCEx.Data;
using PLCEx.Data.Main;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Mem;
using PLCEx.DispensingEx;
using PLCEx.YKM;
using YKCat2;
using Xunit;
using Pos = PLCEx.DispensingEx.DispensingArcEx.AxisPosNum;
using PS = PLCEx.Data.Main.BaseStructure.UnitObject_Base.PanelState;
using TT = PLCEx.DispensingEx.DispensingArcEx.TackTimeType;
using VT = PLCEx.YKM.YK_Controler.ValveType;

namespace Dispensing.Tests
{
    public unsafe class DispensingArcExTests
    {
        /// <summary>
        /// Register bases handed to Init; TCH is also the interlock word index that Safety writes
        /// and the interlock object is built with.
        /// </summary>
        private const int WX = 100, HR = 200, DT = 1000, WS = 20, TCH = 3000;
        /// <summary>
        /// Group index the tested instance is expected to receive, used for alarm columns and
        /// controller slots; the next group, G + 1, is platform B.
        /// </summary>
        private const uint G = 2;

        /// <summary>The module at group 2 (one instance before it), built and initialised as the host does.</summary>
        private static DispensingArcEx Build(VT Valve = VT.JetStandard, bool Manual = true, bool Unlock = true, bool CJCylinder = true)
        {
            Host.Reset();
            // The decoy module registered first is what puts the tested module second in Dis and
            // gives it GroupIndex 2.
            DispensingArcEx.Dis.Add(new DispensingArcEx("other"));
            DispensingArcEx a = new DispensingArcEx("proc");
            DispensingArcEx.Dis.Add(a);
            uint n = 0;
            // Numbers are handed out in order, two per axis kind: X0=0, X1=1, Y0=2, Y1=3, Z0=4,
            // Z1=5, C0=6, C1=7, A0=8, A1=9, then X1 and Y1 axes 10 to 13. The group axis lists
            // asserted later read against this order.
            foreach (YK_Axis[] axes in new[] { a.AxisX, a.AxisY, a.AxisZ, a.AxisC, a.AxisA, a.AxisX1, a.AxisY1 })
                for (int i = 0; i < 2; i++) axes[i] = Host.Axis(n++);
            // Interlock unlock bit; tests that exercise the interlock build with Unlock false so
            // it does not bypass the safety checks.
            BoolClass unlock = new BoolClass(PLC.WHRBase, 210.00) { Value = Unlock };
            a.Init(WX, HR, DT, WS, Valve, false, 1, 110.00, unlock, new InterlockArcClass(TCH, 10, InterlockArcClass.DisNo.A), InterlockArcClass.DisNo.A);
            a.InitPlatformA(120.00, 2, 130.00, new UnitObject(1, 0));
            a.InitPlatformB(120.01, 3, 130.01, new UnitObject(1, 0));
            // With a cylinder the wipe uses a cylinder plus motor; the two-argument overload gives
            // the motor-only setup used by the motor-only wipe test.
            if (CJCylinder) a.InitCJ(121.00, 131.00, 131.01, new Cylinder());
            else a.InitCJ(131.01, 131.02);
            // Platform A and platform B each get their own controller group slot, at GroupIndex
            // and GroupIndex + 1.
            YK_Controler.Groups[(int)a.GroupIndex] = a.ToGroupA();
            YK_Controler.Groups[(int)a.GroupIndex + 1] = a.ToGroupB();
            // The door must be closed and homing complete before motion; the homing-loss test
            // clears 回零完成 to stop work.
            PLC.DoorClose[0] = PLC.回零完成[0] = true;
            Host.Scan(() => a.Work()); // out of manual: clears the shared Dot_RunEx slots
            PLC.Manual[0] = Manual;
            a.单元启用HR.Value = a.出胶有效HR.Value = true;
            // These taught values are the inputs to the worked numbers below, e.g. base X 100 plus
            // relative X 50 plus Go_X 1 gives the 151 asserted in the Go test.
            a.L基准X[0].Value = 100; a.L基准X[1].Value = 300;
            a.L基准Y[0].Value = 40; a.L基准Y[1].Value = 60;
            a.L基准相对X.Value = 50; a.L基准相对Y.Value = 5;
            for (int i = 0; i < 2; i++)
            {
                a.LZ相机位置[i].Value = 10; a.LZ点胶位置[i].Value = 20;
                a.L取料位置[i].Value = 10; a.L放料位置[i].Value = 200;
            }
            a.L擦胶X.Value = 400; a.L擦胶Z.Value = 30; a.L排胶X.Value = 450; a.L排胶Z.Value = 25;
            return a;
        }

        /// <summary>A scan: the devices answer the last outputs (cylinder and vacuum sensors, cloth encoder), then Work.</summary>
        private static Action Work(DispensingArcEx a, Action Device = null) => () =>
        {
            // The null-conditional assignment skips the echo when the module has no cylinder
            // sensor.
            a.擦胶气缸Sensor?.Value = a.擦胶气缸Y.Value;
            for (int i = 0; i < 2; i++) a.平台真空Sensor[i].Value = a.平台真空Y_Out[i].Value;
            if (a.擦胶电机Y.Value) a.L无尘布Show.Value += 1;
            // The hook runs after the echoes and before Work, so a test can override an echoed
            // value, such as forcing the cylinder sensor off or pinning the cloth count at 0,
            // within the same scan.
            Device?.Invoke();
            a.Work();
        };

        /// <summary>
        /// Gives the module a rising edge on one scan and a falling edge on the next, for buttons
        /// that act on a press.
        /// </summary>
        private static void Press(BoolClass Button, Action Scan)
        {
            Button.Value = true;
            Host.Scan(Scan);
            Button.Value = false;
            Host.Scan(Scan);
        }

        /// <summary>
        /// Sets or clears the four interlock bits at word TCH that the automatic tests need before
        /// the head may enter shared work.
        /// </summary>
        private static void Safety(bool On)
        {
            foreach (int b in new[] { 2, 3, 6, 7 }) PLC.LW[TCH][b] = On;
        }

        /// <summary>
        /// Takt-time record types for one platform number, in the order they were logged.
        /// </summary>
        private static TT[] Takt(int Num) => DispensingArcEx.TackTimeBase.Records.Where(r => r.Num == Num).Select(r => r.Type).ToArray();

        /// <summary>The automatic cycle with the unloader: it takes a finished panel (vacuum off) at the unload point.</summary>
        private static List<PS> Auto(DispensingArcEx a, params int[] Results)
        {
            PLC.Manual[0] = false;
            PLC.AutoStart[0] = true;
            foreach (int r in Results) YK_Controler.Card.QueueResult((int)G, r);
            PanelObject p = a.平台[0].Panel[0];
            p.Vacuum.Valve = true;
            List<PS> states = new List<PS>();
            // The loop stops once a panel state has been traced and platform 0 has logged 到达接料位,
            // or after 500 scans. The states list then holds the sequence of panel states seen.
            Host.RunUntil(() => Host.Trace(states, p.PanelState).Count > 0 && Takt(0).Contains(TT.到达接料位), Work(a, () =>
            {
                // Simulated unloader: it releases vacuum only when the panel is at least 完成 and
                // the Y axis sits on the unload point.
                if (p.Vacuum.Valve && p.PanelState >= PS.完成 && a.AxisY[0].DotFlag(Pos.放料.Value)) p.Vacuum.Valve = false;
            }), 500);
            return states;
        }

        [Fact]
        public void Init_BindsRegistersAndBothGroups()
        {
            DispensingArcEx a = Build();
            Assert.Equal(G, a.GroupIndex);
            Group ga = YK_Controler.Groups[2], gb = YK_Controler.Groups[3];
            // Read against Build's numbering, both groups share X0, Z0, X1 and Z1. Only the Y, A
            // and C axes differ per platform.
            Assert.Equal(new uint[] { 0, 4, 1, 5, 2, 8, 6 }, ga.Axiss);
            Assert.Equal(3u, gb.Index);
            Assert.Equal(new uint[] { 0, 4, 1, 5, 3, 9, 7 }, gb.Axiss);
            a.L基准相对Y.Value = 1.25;
            a.D点胶压力.Value = 0.5;
            // A float setting is stored as its raw bits in a DT long word, so decoding the bits
            // must return 1.25 exactly.
            Assert.Equal(1.25f, BitConverter.Int32BitsToSingle(PLC.DT[DT + 22].L));
            // The pressure 0.5 is expected to appear in its DT register as the integer 5.
            Assert.Equal(5, PLC.DT[DT + 56].L);
            // An input bit at WX + 1 must surface through the bound Z-wait input of head 1.
            PLC.WXBase[WX + 1][0] = true;
            Assert.True(a.Z轴等待X[1].Value);
            a.平台[1].Panel[0].Vacuum.Valve = true;
            Host.Scan(Work(a));
            // Turning on platform 1's vacuum sets both the output at OutputAddr(3) and the one 200
            // above it.
            Assert.True(PLC.Y[Host.OutputAddr(3)] && PLC.Y[Host.OutputAddr(3) + 200]);
            Assert.True(YK_Controler.DisBase.Bit_Base[G].IsCJCylinder);
        }

        [Fact]
        public void Work_CarriesPanelThroughLocateDispenseAoiAndUnload()
        {
            DispensingArcEx a = Build(Unlock: false);
            Safety(true);
            List<PS> states = Auto(a);
            // A good cycle steps through locate, material check, dispense and AOI, then returns to
            // 无 after unloading. The takt list below pins the exact order of the motion events.
            Assert.Equal(new[] { PS.定位开始, PS.MaterialDetection_OK, PS.CCDPos_OK, PS.CCDDetection_OK, PS.无 }, states);
            Assert.Equal(new[] { TT.到检测位, TT.检测开始, TT.到达检测位, TT.检测完成, TT.点胶开始, TT.到点胶位, TT.到达点胶位, TT.AOI开始, TT.点胶完成,
                TT.到AOI位, TT.到达AOI位, TT.AOI完成, TT.到放料位, TT.到达放料位, TT.放料完成, TT.到接料位, TT.到达接料位 }, Takt(0));
            // AOI counts the dispensed panel as 3 uses. Both Y axes end at the taught pickup
            // position of 10.
            Assert.Equal(3, a.UseNum(0));
            Assert.Equal(10, a.AxisY[0].Position);
            Assert.Equal(10, a.AxisY[1].Position);
        }

        [Fact]
        public void Work_DispenseFailureAlarmsAndUnloadsNgPanel()
        {
            DispensingArcEx a = Build(Unlock: false);
            Safety(true);
            // The first queued result passes locating; the second is the dispense failure. The
            // panel goes NG, alarm 17 is raised for the group, AOI is skipped, and the panel is
            // still unloaded.
            List<PS> states = Auto(a, 0, (int)DispensingArcEx.DJ_ALM.检测失败);
            Assert.Equal(new[] { PS.定位开始, PS.MaterialDetection_OK, PS.PanelState_NG, PS.无 }, states);
            Assert.True(PLC.Alm[17, (int)G]);
            Assert.DoesNotContain(TT.AOI开始, Takt(0));
            Assert.Contains(TT.放料完成, Takt(0));
        }

        [Fact]
        public void Man_MovesToTaughtPointAndGoTarget()
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            a.L基准Z[0].Value = 2;
            a.相机基准X[0].Value = true;
            // Pressing the camera-base button moves platform 0's head to its taught camera point.
            // The test waits for the done lamp and for the head to be released.
            Host.RunUntil(() => a.相机基准Y[0].Value && !PLC.DotBusy, w, 50);
            a.相机基准X[0].Value = false;
            // X and Y are the base point 100/40. Z is 12, which equals the camera height 10 plus
            // L基准Z 2.
            Assert.Equal(new double[] { 100, 40, 12 }, new[] { a.AxisX[0].Position, a.AxisY[0].Position, a.AxisZ[0].Position });
            a.Go_Type = DispensingArcEx.DJ_Type.圆孔点胶;
            a.Go_X = 1; a.Go_Y = 2; a.Go_Z = 3; a.Go_A = 4; a.Go_C = 6; a.Go_X1 = 7; a.Go_Y1 = 8;
            Press(a.GoX[0], w);
            Host.Run(20, w);
            // Expected values are each a sum of taught numbers and Go offsets. X1 is 151 = 100 +
            // 50 + 1, Y0 is 47 = 40 + 5 + 2, and Z1 is 25 = 20 + 2 + 3. C takes Go_C 6, A is the
            // negated Go_A, and X1 and Y1 take 7 and 8.
            Assert.Equal(new double[] { 151, 47, 25, 6, -4, 7, 8 }, new[] { a.AxisX[1].Position, a.AxisY[0].Position, a.AxisZ[1].Position,
                a.AxisC[0].Position, a.AxisA[0].Position, a.AxisX1[0].Position, a.AxisY1[0].Position });
            Assert.False(PLC.DotBusy);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void Man_MoveOrTestStoppedByHomingLossReleasesTheHead(int Test)
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            Press(a.平台真空X[0], w);
            a.平台[0].Panel[0].PanelState = PS.CCDDetection_OK;
            new[] { a.取料位置X, a.定位测试X, a.AOI测试X, a.路径测试X }[Test][0].Value = true;
            Host.Scan(w);
            Assert.True(PLC.DotBusy);
            PLC.回零完成[0] = false;
            Host.Scan(w);
            Assert.False(PLC.DotBusy);
        }

        [Fact]
        public void Man_GoIsDroppedOutsideItsRules()
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            a.Go_Type = DispensingArcEx.DJ_Type.圆孔点胶;
            // A nonzero Go_A with this dispense type is refused and nothing moves. The second half
            // shows that a nonzero GoNum is refused as well.
            a.Go_X = 1; a.Go_A = 6;
            a.GoX[0].Value = true;
            Host.Run(10, w);
            Assert.False(a.Go(0));
            Assert.Equal(0, a.AxisX[1].Position);
            a.GoX[0].Value = false;
            a.Go_A = 0; a.GoNum = 1;
            a.GoX[0].Value = true;
            Host.Run(10, w);
            Assert.False(a.Go(0));
            Assert.Equal(0, a.AxisX[1].Position);
        }

        [Fact]
        public void Man_LocateTestRunsOnChosenPlatform()
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            Press(a.平台真空X[1], w);
            // A completed locate calculation is staged on platform B's controller slot before the
            // test runs.
            YK_Controler.DisBase.Bit_Base[G + 1].CCD_Pos.IsCalculateComplete = true;
            YK_Controler.DisBase.Bit_Base[G + 1].CCD_Pos.Yp[0] = 0.08;
            a.定位测试X[1].Value = true;
            bool ran = false, lamp = false;
            // Here & binds tighter than &&, and the non-short-circuit & keeps both latches
            // updating every scan. The loop ends only after the busy flag and the lamp were both
            // seen and the locate job has finished.
            Host.RunUntil(() => (ran |= a.Busy(1)) & (lamp |= PLC.Y[a.定位测试X[1].Addr.Addr]) && !a.定位运行, w, 50);
            Assert.Equal(PS.MaterialDetection_OK, a.平台[1].Panel[0].PanelState);
            // The locate result moves platform 1's taught pickup position from 10 to 9.99.
            Assert.Equal(9.99, a.L取料位置[1].Value, 3);
            Host.Scan(w);
            // One more scan after the job ends turns off the test lamp and releases the head.
            Assert.False(PLC.Y[a.定位测试X[1].Addr.Addr] || PLC.DotBusy);
        }

        [Fact]
        public void Man_AoiTestInspectsDispensedPanel()
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            Press(a.平台真空X[1], w);
            a.平台[1].Panel[0].PanelState = PS.CCDPos_OK;
            a.AOI测试X[1].Value = true;
            bool ran = false, lamp = false;
            Host.RunUntil(() => (ran |= a.Busy(1)) & (lamp |= PLC.Y[a.AOI测试X[1].Addr.Addr]) && !a.AOI运行, w, 50);
            // An AOI test on a panel in CCDPos_OK counts 3 uses and advances it to
            // CCDDetection_OK.
            Assert.Equal(3, a.UseNum(1));
            Assert.Equal(PS.CCDDetection_OK, a.平台[1].Panel[0].PanelState);
        }

        [Fact]
        public void Man_PathTestDispensesTheDispensedPanelAgain()
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            Press(a.平台真空X[0], w);
            a.平台[0].Panel[0].PanelState = PS.CCDDetection_OK;
            a.路径测试X[0].Value = true;
            bool ran = false;
            Host.RunUntil(() => { ran |= a.Busy(0); return !a.点胶运行; }, w, 50);
            Assert.True(ran);
            // A path test on an already dispensed panel dispenses again. It counts 1 use and sets
            // the state back to CCDPos_OK.
            Assert.Equal(1, a.UseNum(0));
            Assert.Equal(PS.CCDPos_OK, a.平台[0].Panel[0].PanelState);
        }

        [Theory]
        [InlineData(VT.JetStandard, "420/0 420/25 400/25 400/30 400/0", "420/25", "400/30", "400/0")]
        [InlineData(VT.JetMini, "385/0 385/20 400/20 400/30 400/0", "385/20", "400/30", "400/30")]
        [InlineData(VT.Needle, "400/0 400/30 400/0", "400/30", "400/30 400/0", "400/0")]
        public void Wipe_RunsItsValveTypesSequence(VT Valve, string Path, string GlueAt, string CylinderAt, string TapeAt)
        {
            DispensingArcEx a = Build(Valve);
            a.D排胶时间.Value = 0.05;
            a.D卷带距离.Value = 2;
            List<string> path = new List<string>();
            HashSet<string>[] at = { new HashSet<string>(), new HashSet<string>(), new HashSet<string>() };
            Action w = Work(a, () =>
            {
                // Positions are keyed as "X/Z" text so path and on-positions compare as strings.
                string xz = a.AxisX[1].Position + "/" + a.AxisZ[1].Position;
                Host.Trace(path, xz);
                bool[] on = { a.点胶_ON, a.擦胶气缸.Valve, a.擦胶电机Y.Value };
                for (int i = 0; i < 3; i++) if (on[i]) at[i].Add(xz);
            });
            a.擦胶X.Value = true;
            Host.RunUntil(() => !a.擦胶运行 && !a.擦胶电机, w, 200);
            Host.Scan(w);
            // Skip(1) drops the first recorded entry, so the expected path begins with the first
            // move.
            Assert.Equal(Path, string.Join(" ", path.Skip(1)));
            Assert.Equal(new[] { GlueAt, CylinderAt, TapeAt }, at.Select(h => string.Join(" ", h)));
            // A wind distance of 2 with the one-count-per-scan encoder leaves the cloth count at 2
            // after one wipe.
            Assert.Equal(2, a.L无尘布Show.Value);
            Assert.False(PLC.DotBusy || PLC.Y[a.擦胶X.Addr.Addr]);
            Assert.Equal(0, a.擦胶流程.U);
        }

        [Theory]
        [InlineData(VT.JetStandard)]
        [InlineData(VT.JetMini)]
        [InlineData(VT.Needle)]
        public void Wipe_MotorOnlySetUpRunsToTheEndWithoutCylinder(VT Valve)
        {
            DispensingArcEx a = Build(Valve, CJCylinder: false);
            a.D排胶时间.Value = 0.05;
            a.D卷带距离.Value = 2;
            Action w = Work(a);
            a.擦胶X.Value = true;
            Host.RunUntil(() => !a.擦胶运行 && !a.擦胶电机, w, 200);
            // The motor-only setup must still finish with step 0 and wind the cloth once.
            Assert.Equal(0, a.擦胶流程.U);
            Assert.Equal(2, a.L无尘布Show.Value);
        }

        [Fact]
        public void Wipe_ScrewJetHasNoWipeSoTheRequestEnds()
        {
            DispensingArcEx a = Build(VT.ScrewJet);
            Action w = Work(a);
            Press(a.擦胶X, w);
            // For a screw jet the wipe request ends without the wipe job running.
            Assert.False(a.擦胶运行);
        }

        [Fact]
        public void Wipe_StopsWhenCylinderAlarmsInManual()
        {
            DispensingArcEx a = Build(VT.Needle);
            // Holding the cylinder sensor off means the cylinder never confirms. The job must then
            // raise the cylinder alarm, reset its step to 0, release the head and close the valve.
            Action w = Work(a, () => a.擦胶气缸Sensor.Value = false);
            a.擦胶X.Value = true;
            Host.RunUntil(() => a.擦胶气缸.Valve, w, 50);
            Host.RunUntil(() => !a.擦胶运行, w, 300);
            Assert.True(a.擦胶气缸.ALM);
            Assert.Equal(0, a.擦胶流程.U);
            Assert.False(PLC.DotBusy || a.点胶_ON);
        }

        [Theory]
        [InlineData(VT.JetStandard, true)]
        [InlineData(VT.Needle, false)]
        public void ValveMan_JetPulsesNeedleHoldsUntilGlueDisabled(VT Valve, bool Pulses)
        {
            DispensingArcEx a = Build(Valve);
            Action w = Work(a);
            double y = Host.OutputAddr(1);
            Press(a.胶阀X, w);
            List<bool> outs = new List<bool>();
            for (int k = 0; k < 4; k++) { Host.Scan(w); outs.Add(PLC.Y[y]); Assert.Equal(PLC.Y[y], a.胶阀Y.Value); }
            // Over 4 scans a jet valve is on in 2 scans while a needle valve stays on in all 4.
            Assert.Equal(Pulses ? 2 : 4, outs.Count(o => o));
            // Disabling glue turns the valve off. Enabling it again does not restart it, so a new
            // press is needed.
            a.出胶有效HR.Value = false;
            Host.Run(2, w);
            Assert.False(a.点胶_ON || PLC.Y[y]);
            a.出胶有效HR.Value = true;
            Host.Run(2, w);
            Assert.False(PLC.Y[y]);
        }

        [Fact]
        public void CJMan_ClothMotorStopsAfterWindDistanceAndWarns()
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            a.D卷带距离.Value = 3;
            a.D提醒距离.Value = 5;
            // Each press winds 3 counts. After the second wind the total of 6 passes the warning
            // distance 5, so warning 22 rises while timeout alarm 25 stays off.
            Press(a.擦胶电机X, w);
            Host.RunUntil(() => !a.擦胶电机, w, 50);
            Assert.Equal(3, a.L无尘布Show.Value);
            Assert.False(PLC.Alm[22, 0]);
            Press(a.擦胶电机X, w);
            Host.RunUntil(() => !a.擦胶电机, w, 50);
            Assert.Equal(6, a.L无尘布Show.Value);
            Assert.True(PLC.Alm[22, 0]);
            Assert.False(PLC.Alm[25, 0]);
        }

        [Fact]
        public void CJMan_ClothMotorTimesOutWithAlarm25WhenClothDoesNotMove()
        {
            DispensingArcEx a = Build();
            // The hook pins the cloth count at 0, so the wind distance is never reached. The motor
            // must time out with alarm 25 after roughly 290 to 302 scans.
            Action w = Work(a, () => a.L无尘布Show.Value = 0);
            a.D卷带距离.Value = 3;
            Press(a.擦胶电机X, w);
            int n = Host.RunUntil(() => !a.擦胶电机, w, 400);
            Assert.InRange(n, 290, 302);
            Assert.True(PLC.Alm[25, 0]);
        }

        [Fact]
        public void CJMan_PressureStepsUpEachIntervalClampedAtMax()
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            a.D点胶压力.Value = 1.0;
            a.D自动增压压力.Value = 0.3;
            a.D自动增压最大压力.Value = 1.5;
            a.D自动增压间隔时间.Value = 10;
            List<double> p = new List<double>();
            int scans = 0;
            // The scan count is recorded when the second distinct pressure appears, giving the
            // first step interval.
            Host.Run(60, () => { w(); if (Host.Trace(p, a.D点胶压力.Value).Count == 2 && scans == 0) scans = (int)(PLC.Clock / 10); });
            // The pressure steps from 1.0 to 1.3, and the next step of 1.6 is clamped to the
            // maximum 1.5.
            Assert.Equal(new[] { 1.0, 1.3, 1.5 }, p);
            Assert.InRange(scans, 11, 14);
        }

        [Fact]
        public void Vacuum_AndCylinder_FollowTheirButtonsInManual()
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            Press(a.平台真空X[0], w);
            Assert.True(a.平台[0].Panel[0].Vacuum.Valve && a.平台真空Y[0].Value && a.平台真空Y_Out[0].Value && a.平台[0].Panel[0].Vacuum.On);
            Assert.Equal(PS.定位开始, a.平台[0].Panel[0].PanelState);
            // In dry-run mode the logical vacuum output stays on while the real output drops.
            PLC.空跑模式.Value = true;
            Host.Scan(w);
            Assert.True(a.平台真空Y[0].Value && !a.平台真空Y_Out[0].Value);
            PLC.空跑模式.Value = false;
            // A second press switches vacuum off and turns on break-vacuum, and clears the panel
            // state. Break-vacuum is expected off again within 20 scans.
            Press(a.平台真空X[0], w);
            Assert.True(a.平台真空破坏Y[0].Value && !a.平台真空Y[0].Value);
            Assert.Equal(PS.无, a.平台[0].Panel[0].PanelState);
            Host.Run(20, w);
            Assert.False(a.平台真空破坏Y[0].Value);
            Press(a.擦胶气缸X, w);
            Assert.True(a.擦胶气缸Y.Value && a.擦胶气缸.On);
            // Outside manual, cylinder and vacuum presses are ignored: the cylinder stays on and
            // platform 1's vacuum stays off.
            PLC.Manual[0] = false;
            Press(a.擦胶气缸X, w);
            Press(a.平台真空X[1], w);
            Assert.True(a.擦胶气缸Y.Value && !a.平台[1].Panel[0].Vacuum.Valve);
        }

        private static DispensingArcEx Calibration()
        {
            DispensingArcEx a = Build();
            a.L校准位置X.Value = 250; a.L校准位置Y.Value = 30; a.L校准位置Z.Value = 50;
            a.D校准吐胶.Value = 0.05;
            return a;
        }

        [Fact]
        public void JZ_ProbesHeightAndCorrectsOffsetFromCameraShot()
        {
            DispensingArcEx a = Calibration();
            Action w = Work(a);
            // The alarm is preset so the test can see that starting calibration clears it.
            PLC.Alm[27, (int)G] = true;
            a.AxisZ[1].ProbeContact = 51.2;
            Camera.Queue(0, new CamResult { Q_COL = 1500, Q_ROW = -500 });
            bool glue = false;
            a.校准X.Value = true;
            Host.Run(2, w);
            Assert.True(a.校准运行 && !PLC.Alm[27, (int)G]);
            Host.RunUntil(() => (glue |= a.点胶_ON) & !a.校准运行, w, 300);
            // Relative Z is 1.2 = probe contact 51.2 minus calibration Z 50. The camera result of
            // 1500/-500 moves relative X from 50 to 48.5 and relative Y from 5 to 5.5.
            Assert.Equal(new[] { 1.2, 48.5, 5.5 }, new[] { a.L基准相对Z.Value, a.L基准相对X.Value, a.L基准相对Y.Value });
            // X 200 and Y 25 equal the calibration point 250/30 less the relative offsets 50/5 in
            // force before correction.
            Assert.Equal(new[] { 200.0, 25, 38.8 }, new[] { a.AxisX[0].Position, a.AxisY[0].Position, Math.Round(a.AxisZ[0].Position, 3) });
            Assert.False(PLC.Alm[27, (int)G] || PLC.DotBusy);
            Assert.True(glue && a.同轴光源HR.Value);
        }

        [Fact]
        public void JZ_StoppedWhileDispensingClosesTheValve()
        {
            DispensingArcEx a = Calibration();
            Action w = Work(a);
            a.AxisZ[1].ProbeContact = 51.2;
            a.校准X.Value = true;
            Host.RunUntil(() => a.点胶_ON, w, 300);
            PLC.Manual[0] = false;
            // Leaving manual mid-shot must close the valve and end calibration in the same scan.
            Host.Scan(w);
            Assert.False(a.点胶_ON || a.校准运行);
        }

        [Fact]
        public void JZ_RaisesAlarm27WithoutProbeContactOrCameraResult()
        {
            DispensingArcEx a = Calibration();
            Action w = Work(a);
            a.校准X.Value = true;
            Host.RunUntil(() => !a.校准运行, w, 300);
            Assert.True(PLC.Alm[27, (int)G]);
            // With no probe contact the run raises alarm 27 and changes no offsets. The second run
            // probes at 49 but gets no camera result, so relative Z becomes -1 = 49 - 50 while X
            // stays 50, and alarm 27 is raised again.
            Assert.Equal(new[] { 0.0, 50 }, new[] { a.L基准相对Z.Value, a.L基准相对X.Value });
            Assert.Equal(0, a.AxisZ[1].Position);
            a.校准X.Value = false;
            a.AxisZ[1].ProbeContact = 49;
            // A scan with the button released is needed to give the second start a fresh rising
            // edge.
            Host.Scan(w);
            a.校准X.Value = true;
            Host.RunUntil(() => !a.校准运行, w, 300);
            Assert.True(PLC.Alm[27, (int)G]);
            Assert.Equal(new[] { -1.0, 50 }, new[] { a.L基准相对Z.Value, a.L基准相对X.Value });
        }

        [Fact]
        public void YXJZ_FindsRotationCentreFromThreeShots()
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            Press(a.平台真空X[1], w);
            // The three shots lie on a unit circle around (2, -1). Both (3, -1) and (1, -1) are 1
            // away, and so is (2, 0).
            foreach ((double x, double y) in new[] { (3.0, -1.0), (2.0, 0.0), (1.0, -1.0) })
                Camera.Queue(0, new CamResult { Q_COL = x * 1000, Q_ROW = y * 1000 });
            PLC.Alm[27, (int)G] = true;
            List<double> c = new List<double>();
            a.圆心校准X[1].Value = true;
            Host.RunUntil(() => Host.Trace(c, a.AxisC[1].Position).Count > 0 && !a.圆心校准运行[1], w, 300);
            // The C axis is turned to 0, 120 and 240 for the three shots.
            Assert.Equal(new double[] { 0, 120, 240 }, c);
            // The centre (2, -1) is added to platform 1's base point 300/60, giving 302/59.
            // Platform 0's base is left untouched.
            Assert.Equal(new[] { 302.0, 59 }, new[] { a.L基准X[1].Value, a.L基准Y[1].Value });
            Assert.Equal(new[] { 100.0, 40 }, new[] { a.L基准X[0].Value, a.L基准Y[0].Value });
            Assert.False(PLC.Alm[27, (int)G] || PLC.DotBusy);
        }

        [Fact]
        public void YXJZ_RaisesAlarm27OnCollinearPointsOrMissingShot()
        {
            DispensingArcEx a = Build();
            Action w = Work(a);
            Press(a.平台真空X[0], w);
            // Three collinear shots, (1,1), (2,2) and (3,3), define no circle. The second run
            // queues only one shot, and both runs must raise alarm 27 and keep the base point.
            foreach (double x in new[] { 1.0, 2.0, 3.0 }) Camera.Queue(0, new CamResult { Q_COL = x * 1000, Q_ROW = x * 1000 });
            a.圆心校准X[0].Value = true;
            Host.RunUntil(() => !a.圆心校准运行[0], w, 300);
            Assert.True(PLC.Alm[27, (int)G]);
            Assert.Equal(new[] { 100.0, 40 }, new[] { a.L基准X[0].Value, a.L基准Y[0].Value });
            a.圆心校准X[0].Value = false;
            Camera.Queue(0, new CamResult { Q_COL = 1000 });
            Host.Scan(w);
            a.圆心校准X[0].Value = true;
            Host.RunUntil(() => !a.圆心校准运行[0], w, 300);
            Assert.True(PLC.Alm[27, (int)G]);
            Assert.Equal(100, a.L基准X[0].Value);
        }

        [Fact]
        public void Run_AcceptsOnlyAnIdlePlatform_AndStateRulesHold()
        {
            DispensingArcEx a = Build();
            // Run accepts a job only on an idle platform. A second call and a call one scan later
            // are refused while platform 1 stays busy.
            Assert.True(a.Run(1, default, true));
            Assert.False(a.Run(1, default, true));
            Assert.True(a.Busy(1) && !a.Busy(0));
            Host.Scan(() => { });
            Assert.False(a.Run(1, default, true));
            // Card result 4 on platform B's group is reported as 外部程序失败. Afterwards the platform
            // accepts a vision-only run, with the valve disabled.
            YK_Controler.Card.QueueResult((int)G + 1, 4);
            Host.Scan(() => { });
            Assert.Equal(DispensingArcEx.DJ_ALM.外部程序失败, a.ALM_Code(1));
            Assert.True(a.Run(1, default, false, true));
            Assert.True(YK_Controler.DisBase.Bit_Base[G + 1].OnlyVision && !YK_Controler.DisBase.Bit_Base[G + 1].ValveEN);
            a.Set_Inv();
            Assert.True(ProCon.Received.ContainsKey(("YKM_GroupSetCartesian", G)));
            a.UpDate = false;
            // UseNum rejects 4 (count and UpDate unchanged) and accepts 3, which sets UpDate.
            a.UseNum(0, 4);
            Assert.Equal((0, false), (a.UseNum(0), a.UpDate));
            a.UseNum(0, 3);
            Assert.Equal((3, true), (a.UseNum(0), a.UpDate));
            // Only 2 is kept of 4, 2 and 9. For the offset select, 999 is kept while 1000 and -1
            // are rejected.
            a.EditNum = 4;
            a.EditNum = 2;
            a.EditNum = 9;
            Assert.Equal(2, a.EditNum);
            a.Go_MoveOffsetSelect = 999;
            a.Go_MoveOffsetSelect = 1000;
            a.Go_MoveOffsetSelect = -1;
            Assert.Equal(999, a.Go_MoveOffsetSelect);
            // A controller warn id flags the warning for platform 1 only. It survives a scan and
            // is cleared by the alarm reset button, which also sends the clear-warn command for
            // that group.
            YK_Controler.DisBase.Bit_Base[G + 1].GroupStatus.warn_id = 7;
            Assert.True(a.Warnning(1) && !a.Warnning(0));
            Host.Scan(Work(a));
            Assert.True(a.Warnning(1));
            PLC.报警复位按钮[0] = true;
            Host.Scan(Work(a));
            Assert.False(a.Warnning(1));
            Assert.True(ProCon.Received.ContainsKey(("YKM_ClearGroupWarn", G + 1)));
        }

        [Fact]
        public void Interlock_HoldsDwDjAoiAtStep3UntilWorkstationBitsAreOn()
        {
            DispensingArcEx a = Build(Manual: false, Unlock: false);
            Safety(true);
            PLC.AutoStart[0] = true;
            a.平台[0].Panel[0].Vacuum.Valve = true;
            Action w = Work(a);
            // Locate, dispense and AOI are checked in turn on the same panel. Each job waits for
            // its running flag and then loses the safety bits.
            foreach ((Func<bool> run, Mem_Base16 step) in new (Func<bool>, Mem_Base16)[] { (() => a.定位运行, a.定位流程), (() => a.点胶运行, a.点胶流程), (() => a.AOI运行, a.AOI流程) })
            {
                Host.RunUntil(run, w, 100);
                Safety(false);
                Host.Run(10, w);
                // Without the safety bits the job holds at step 8 and the platform is not busy.
                Assert.Equal(8, step.U);
                Assert.False(a.Busy(0));
                // Neither the unlock bit nor an open door releases the hold.
                a.InterlockLinkUnLock.Value = true;
                PLC.DoorClose[0] = false;
                Host.Run(3, w);
                Assert.Equal(8, step.U);
                a.InterlockLinkUnLock.Value = false;
                PLC.DoorClose[0] = true;
                // Setting the P1 and P4 workstation bits lets the held job continue to the end.
                // After all three jobs the panel ends in CCDDetection_OK.
                PLC.LW[TCH][(int)InterlockArcClass.Transport_BType.P1DispensingWorkstation] = true;
                PLC.LW[TCH][(int)InterlockArcClass.Transport_BType.P4DispensingWorkstation] = true;
                Host.RunUntil(() => !run(), w, 50);
            }
            Assert.Equal(PS.CCDDetection_OK, a.平台[0].Panel[0].PanelState);
        }
    }
}
