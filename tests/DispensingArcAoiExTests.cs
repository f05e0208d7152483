/*
 * Drives DispensingArcAoiEx scan by scan against the YKM card layer, the YKCat2 calls and shared
 * PLC memory, and checks axis positions, PLC bits, panel states, alarms and the calls ProCon
 * recorded. NewAoi calls Host.Reset, wires five axes, binds the module to fixed addresses,
 * registers its group and sets reference parameters, then leaves station 0 in manual with the door
 * closed. Each test then presses buttons or writes words and runs m.Work through Host.Scan, Run or
 * RunUntil. Group programs end with codes queued by Card.QueueResult and pictures give results
 * queued by Camera.Queue, both taken in order. Every test starts from NewAoi because this state is
 * static and shared.
 */
using System.Collections.Generic;
using System.Diagnostics;
using PLCEx.Data;
using PLCEx.Data.Main;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Mem;
using PLCEx.DispensingEx;
using PLCEx.YKM;
using Xunit;
using YKCat2;
using Aoi = PLCEx.DispensingEx.DispensingArcAoiEx;
using State = PLCEx.Data.Main.BaseStructure.UnitObject_Base.PanelState;

namespace Dispensing.Tests
{
    public unsafe class DispensingArcAoiExTests
    {
        /// <summary>
        /// Base addresses handed to Init, plus the vacuum input, valve output number and BreakY
        /// output handed to InitPlatform; the assertions reach inputs, outputs and data words by
        /// offsets from these.
        /// </summary>
        private const int WX = 100, HR = 200, DT = 1000, WS = 20, VacYNo = 2;
        private const double VacX = 150.00, BreakY = 160.00;

        /// <summary>
        /// Group record 0 in the card layer's unmanaged memory; the module gets group index 0 here
        /// (Init_BindsAddresses checks it), so tests read and set its flags directly.
        /// </summary>
        private static GroupRecord* Rec => &YK_Controler.DisBase.Bit_Base[0];

        /// <summary>X 0, Y 1, Z 2, C 3, A 4; reference (100, 50, 5), offset (2, 3, 1), camera Z 10, probe Z 12, pick-up Y 200.</summary>
        private static Aoi NewAoi()
        {
            Host.Reset();
            Aoi m = new Aoi("proc");
            m.AxisX = Host.Axis(0);
            m.AxisY = Host.Axis(1);
            m.AxisZ = Host.Axis(2);
            m.AxisC = Host.Axis(3);
            m.AxisA = Host.Axis(4);
            m.Init(WX, HR, DT, WS);
            m.InitPlatform(VacX, VacYNo, BreakY, new UnitObject(1, 0));
            // Registers the module's axes as its group under its index; Init_BindsAddresses reads
            // the entry back.
            YK_Controler.Groups[(int)m.GroupIndex] = m.ToGroup();
            m.L基准X.Value = 100;
            m.L基准Y.Value = 50;
            m.L基准Z.Value = 5;
            m.L基准相对X.Value = 2;
            m.L基准相对Y.Value = 3;
            m.L基准相对Z.Value = 1;
            m.L取料位置.Value = 200;
            m.LZ等待位置.Value = 4;
            m.LZ相机位置.Value = 10;
            m.LZ测高位置.Value = 12;
            m.单元启用HR.Value = true;
            // Station 0's door and 回零完成 flags; the manual tests show that moves are refused while
            // the door is open.
            PLC.DoorClose[0] = PLC.回零完成[0] = true;
            Host.Scan(m.Work); // not yet manual: clears the shared Dot_RunEx slot an earlier test may have left
            // Manual mode is switched on only after the clearing scan above.
            PLC.Manual[0] = true;
            return m;
        }

        /// <summary>Vacuum on by its button (sensor answering); the next scan marks the panel loaded.</summary>
        private static void Load(Aoi m)
        {
            PLC.WXBase[VacX] = true;
            m.平台真空X.Value = true;
            Host.Scan(m.Work);
            // The button is released for the second scan;
            // Man_TestStartNeedsUnitLoadedPanelAndFreeHead shows that after the first scan alone
            // the panel does not yet count as loaded.
            m.平台真空X.Value = false;
            Host.Scan(m.Work);
        }

        private static List<T> Dedupe<T>(List<T> Values)
        {
            // Collapses runs of equal consecutive samples, so a trace taken every scan reads as
            // the positions passed through: 0,0,120,120,240,240,0 becomes 0,120,240,0, and a value
            // that comes back later is kept.
            List<T> result = new List<T>();
            foreach (T v in Values) if (result.Count == 0 || !result[^1].Equals(v)) result.Add(v);
            return result;
        }

        [Fact]
        public void Init_BindsAddresses_ToGroupOrdersXYZAC()
        {
            Aoi m = NewAoi();
            // Inputs, data words and outputs are tested in both directions: raw PLC values must
            // show in the module's properties, and writes to the properties must show at the raw
            // addresses.
            PLC.WXBase[WX + 0.05] = true;
            PLC.WXBase[VacX] = true;
            // A Float32 at DT + 12 is expected to be L基准相对Y, and the word at DT + 24 UAOI_C速度.
            new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, DT + 12, 3).Value = 2.5;
            PLC.DTBase[DT + 24].U = 40;
            // These five outputs are expected to appear together at the four WY addresses and the
            // HR bit asserted below.
            m.AOI测试Y.Value = m.背光光源HR.Value = m.平台真空Y.Value = m.平台真空Y_Out.Value = m.平台真空破坏Y.Value = true;
            m.D点胶计时Show.Value = 1.25;

            Assert.True(m.圆心校准X.Value);
            Assert.False(m.AOI测试X.Value);
            Assert.True(m.平台真空Sensor.Value);
            Assert.Equal(2.5, m.L基准相对Y.Value);
            Assert.Equal(40, m.UAOI_C速度.Value);
            Assert.True(PLC.WYBase[WX + 0.06]);
            Assert.True(PLC.WHRBase[HR + 0.02]);
            Assert.True(PLC.WYBase[Host.OutputAddr(VacYNo) + 200]);
            Assert.True(PLC.WYBase[Host.OutputAddr(VacYNo)]);
            Assert.True(PLC.WYBase[BreakY]);
            // The time shown by D点胶计时Show is stored as a Float32 at DT + 100.
            Assert.Equal(1.25, new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, DT + 100, 2).Value);
            // Assert.Same: the flow words are the shared PLC.WS objects at WS and WS + 1, not
            // copies.
            Assert.Same(PLC.WS[WS], m.AOI流程);
            Assert.Same(PLC.WS[WS + 1], m.圆心校准流程);
            Assert.Equal(0u, YK_Controler.Groups[0].Index);
            // Axis numbers are X 0, Y 1, Z 2, C 3, A 4, so the group lists A ahead of C.
            Assert.Equal(new uint[] { 0, 1, 2, 4, 3 }, YK_Controler.Groups[0].Axiss);
        }

        // CenPos
        [Fact]
        public void Work_CenPos_BuildsPointsFromParameters()
        {
            Aoi m = NewAoi();
            // Relative X 4 instead of NewAoi's 2 shows that point 1 follows the parameter on the
            // next Work.
            m.L基准相对X.Value = 4;
            Host.Scan(m.Work);
            // Point 0 is the reference and point 1 adds the relative offset (X 100 + 4 = 104, Y 50
            // + 3 = 53); Y point 10 is L取料位置 200; Z point 0 is L基准Z plus LZ相机位置 (5 + 10 = 15) and
            // point 1 is L基准Z plus LZ测高位置 (5 + 12 = 17).
            Assert.Equal(new[] { 100.0, 104 }, new[] { m.AxisX.DotPosition[0], m.AxisX.DotPosition[1] });
            Assert.Equal(new[] { 50.0, 53, 200 }, new[] { m.AxisY.DotPosition[0], m.AxisY.DotPosition[1], m.AxisY.DotPosition[10] });
            Assert.Equal(new[] { 15.0, 17 }, new[] { m.AxisZ.DotPosition[0], m.AxisZ.DotPosition[1] });
            Assert.Equal(new[] { 4.0, 3, 3 }, new[] { m.MoveOffset.X[1], m.MoveOffset.Y[1], m.MoveOffset.Z[1] });
            // The Z parameters are copied unchanged, and the origin is the reference itself.
            Assert.Equal(new[] { 4.0, 10, 12 }, new[] { m.WaitPos_Z, m.CamPos_Z, m.AltimetryPos_Z });
            Assert.Equal(new[] { 100.0, 50, 5 }, new[] { m.OriginPos.X, m.OriginPos.Y, m.OriginPos.Z });
        }

        // Man's manual moves
        [Fact]
        public void Man_MovesToTaughtPointsOnlyWithDoorClosed()
        {
            Aoi m = NewAoi();
            // With the door open, five scans with the button held must leave Z at 0.
            PLC.DoorClose[0] = false;
            m.Z轴等待X.Value = true;
            Host.Run(5, m.Work);
            Assert.Equal(0, m.AxisZ.Position);

            PLC.DoorClose[0] = true;
            // Z waits at its point 0 (15); each button is released after its move so the next move
            // starts with the head free.
            Host.RunUntil(() => m.Z轴等待Y.Value, m.Work, 20);
            Assert.Equal(15, m.AxisZ.Position);
            m.Z轴等待X.Value = false;

            m.相机基准X.Value = true;
            Host.RunUntil(() => m.相机基准Y.Value, m.Work, 20);
            Assert.Equal(new[] { 100.0, 50, 15 }, new[] { m.AxisX.Position, m.AxisY.Position, m.AxisZ.Position });
            m.相机基准X.Value = false;

            m.取料位置X.Value = true;
            Host.RunUntil(() => m.取料位置Y.Value, m.Work, 20);
            m.取料位置X.Value = false;
            Host.Scan(m.Work);
            // Once the head has left the camera point, 相机基准Y must turn off, and the shared
            // PLC.DotBusy must be free again after the move ends.
            Assert.Equal(200, m.AxisY.Position);
            Assert.False(m.相机基准Y.Value);
            Assert.False(PLC.DotBusy);
        }

        [Fact]
        public void Man_DoorOpenedMidMoveReleasesTheHead()
        {
            Aoi m = NewAoi();
            m.取料位置X.Value = true;
            Host.Scan(m.Work);
            // PLC.DotBusy is held for the whole manual move; opening the door must release it on
            // the next scan.
            Assert.True(PLC.DotBusy);
            PLC.DoorClose[0] = false;
            Host.Scan(m.Work);
            Assert.False(PLC.DotBusy);
        }

        // Go targets by type
        [Theory]
        [InlineData(Aoi.DJ_Type.测高, 112.5, 72.75, 19)]
        [InlineData(Aoi.DJ_Type.定位拍照, 110, 70, 16)]
        [InlineData(Aoi.DJ_Type.初始化, 0, 0, 0)]
        public void Man_GoMovesToTargetOfItsType(Aoi.DJ_Type Type, double X, double Y, double Z)
        {
            Aoi m = NewAoi();
            m.Go_Type = Type;
            m.Go_X = 10;
            m.Go_Y = 20;
            m.Go_Z = 1;
            m.Go_C = 30;
            m.Go_A = 15;
            // For 测高 the target is reference + relative offset + Go + vision correction (X 100 + 2
            // + 10 + 0.5 = 112.5, Y 50 + 3 + 20 − 0.25 = 72.75). For 定位拍照 it is reference + Go
            // only (110, 70), with Z point 0 plus Go_Z (15 + 1 = 16). 初始化 moves nothing and leaves
            // Go false.
            m.CCD_Pos->Xp[0] = 0.5;
            m.CCD_Pos->Yp[0] = -0.25;
            m.GoX.Value = true;
            Host.Run(10, m.Work);
            bool moved = Type != Aoi.DJ_Type.初始化;
            Assert.Equal(new[] { X, Y, Z, moved ? 30 : 0, moved ? 15 : 0 },
                new[] { m.AxisX.Position, m.AxisY.Position, m.AxisZ.Position, m.AxisC.Position, m.AxisA.Position });
            Assert.Equal(moved, m.Go);
        }

        // test start refused
        [Theory]
        [InlineData(false, 2, false)]
        [InlineData(true, 0, false)]
        [InlineData(true, 1, false)]
        [InlineData(true, 2, true)]
        public void Man_TestStartNeedsUnitLoadedPanelAndFreeHead(bool Unit, int Panel, bool HeadBusy)
        {
            // Each case lacks one precondition: the unit is disabled, there is no panel, the
            // panel's vacuum has only just come on, or PLC.DotBusy is already held. None of them
            // may start the test or move Z.
            Aoi m = NewAoi();
            if (Panel == 2) Load(m);
            if (Panel == 1)
            {
                m.平台真空X.Value = true; // vacuum on at the end of this scan, panel not yet marked loaded
                Host.Scan(m.Work);
            }
            m.单元启用HR.Value = Unit;
            PLC.DotBusy = HeadBusy;
            m.AOI测试X.Value = true;
            Host.Run(3, m.Work);
            Assert.False(m.AOI运行);
            Assert.Equal(0, m.AxisZ.Position);
        }

        // Vacuum
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Vacuum_FollowsItsButton(bool DryRun)
        {
            Aoi m = NewAoi();
            PLC.空跑模式.Value = DryRun;
            // The valve's output address comes from its output number; the output 200 above it is
            // checked as well.
            double valveY = Host.OutputAddr(VacYNo);
            // First press: the output 200 above is always on but the valve itself only outside dry
            // run, the panel becomes 满片, and AoiSimulation follows the dry-run flag.
            m.平台真空X.Value = true;
            Host.Scan(m.Work);
            m.平台真空X.Value = false;
            Host.Scan(m.Work);
            Assert.True(m.平台.Panel[0].Vacuum.Valve);
            Assert.True(PLC.WYBase[valveY + 200]);
            Assert.Equal(!DryRun, PLC.WYBase[valveY]);
            Assert.Equal(State.满片, m.平台.Panel[0].PanelState);
            Assert.Equal(DryRun, m.AoiSimulation);

            // Second press releases the vacuum: both outputs go off, BreakY comes on outside dry
            // run only and drops again within 20 scans, and the panel returns to 无.
            m.平台真空X.Value = true;
            Host.Scan(m.Work);
            Assert.False(PLC.WYBase[valveY + 200] || PLC.WYBase[valveY]);
            Assert.Equal(!DryRun, PLC.WYBase[BreakY]);
            Assert.Equal(State.无, m.平台.Panel[0].PanelState);
            Host.Run(20, m.Work);
            Assert.False(PLC.WYBase[BreakY]);
        }

        // LineAOI OK
        [Fact]
        public void Work_LineAOI_EndsLoadedPanelOk()
        {
            Aoi m = NewAoi();
            Load(m);
            m.UseNum = 2;
            // C starts at 45 and UseNum at 2 so the end of the run shows: C is expected back at 0
            // and UseNum at 0.
            m.AxisC.Position = 45;
            m.AOI测试X.Value = true;
            m.D点胶计时Show.Value = 99;
            Stopwatch wall = Stopwatch.StartNew();
            Host.RunUntil(() => !m.AOI运行, () =>
            {
                m.Work();
                // Z and C are sent to 30 on every scan while the program is busy, so the end
                // positions show what the module does afterwards: Z back to its point 0 (15), Y to
                // the pick-up point 200, and the last position written to axis 3 is 0.
                if (m.Busy) foreach (YK_Axis a in new[] { m.AxisZ, m.AxisC }) YK_Controler.PMove(a, 1, 30, YK_Controler.Posi_Mode.回到安全);
            }, 100);
            // A good run leaves panel state 101, and D点胶计时Show is expected to hold the run's time,
            // replacing the 99 and never exceeding the wall-clock time measured here.
            Assert.Equal((State)101, m.平台.Panel[0].PanelState);
            Assert.Equal(new[] { 200.0, 15, 0 }, new[] { m.AxisY.Position, m.AxisZ.Position, m.AxisC.Position });
            Assert.Equal(0.0, ProCon.Received[("YKM_SetAxisPosition", 3u)]);
            Assert.Equal(0, m.UseNum);
            Assert.InRange(m.D点胶计时Show.Value, 0, wall.Elapsed.TotalSeconds);
            Assert.False(PLC.DotBusy);
            foreach (MES_ALM a in new[] { MES_ALM.检测失败, MES_ALM.检测高度失败, MES_ALM.相机执行错误, MES_ALM.外部程序执行错误, MES_ALM.相机无权限对应指令 })
                Assert.False(PLC.Alm[(int)a, 0]);
        }

        // LineAOI NG per result
        [Theory]
        [InlineData(Aoi.DJ_ALM.检测失败, MES_ALM.检测失败)]
        [InlineData(Aoi.DJ_ALM.测高失败, MES_ALM.检测高度失败)]
        [InlineData(Aoi.DJ_ALM.指令执行错误, MES_ALM.相机执行错误)]
        [InlineData(Aoi.DJ_ALM.外部程序失败, MES_ALM.外部程序执行错误)]
        [InlineData(Aoi.DJ_ALM.无权限, MES_ALM.相机无权限对应指令)]
        public void Work_LineAOI_FailureMarksPanelNgWithItsAlarm(Aoi.DJ_ALM Code, MES_ALM Alarm)
        {
            Aoi m = NewAoi();
            Load(m);
            // The queued code is what the group program ends with. This run is started by
            // PLC.启动按钮[0] instead of the test button, and it must mark the panel 100, raise the
            // matching MES alarm and still return Y to 200.
            YK_Controler.Card.QueueResult(0, (int)Code);
            PLC.启动按钮[0] = true;
            Host.Scan(m.Work);
            Assert.True(m.AOI运行);
            Host.RunUntil(() => !m.AOI运行, m.Work, 100);
            Assert.Equal((State)100, m.平台.Panel[0].PanelState);
            Assert.True(PLC.Alm[(int)Alarm, 0]);
            Assert.Equal(200, m.AxisY.Position);
            Assert.False(PLC.DotBusy);
        }

        [Fact]
        public void Work_YXJZ_AddsCircleCentreToReference()
        {
            Aoi m = NewAoi();
            Load(m);
            // The alarm is set beforehand so the test can show that a good calibration clears it.
            PLC.Alm[(int)MES_ALM.圆心校准失败, 0] = true;
            // The three results lie on a circle of radius 2000 centred at column 1000, row −500:
            // the first and third share row −500, so the centre's column is 1000. The reference is
            // expected to move by that centre divided by 1000: X from 100 to 101, Y from 50 to
            // 49.5.
            Camera.Queue(0, new CamResult { Q_COL = 3000, Q_ROW = -500 });
            Camera.Queue(0, new CamResult { Q_COL = 1000, Q_ROW = 1500 });
            Camera.Queue(0, new CamResult { Q_COL = -1000, Q_ROW = -500 });
            m.圆心校准X.Value = true;
            List<double> c = new List<double>();
            Host.Scan(m.Work);
            Assert.True(m.圆心校准Y.Value);
            // C is sampled on each scan: pictures are taken at 0, 120 and 240, then C returns to 0
            // while X and Y stay at the reference.
            Host.RunUntil(() => { c.Add(m.AxisC.Position); return !m.圆心校准运行; }, m.Work, 300);
            Assert.Equal(new double[] { 0, 120, 240, 0 }, Dedupe(c));
            Assert.Equal(new[] { 100.0, 50 }, new[] { m.AxisX.Position, m.AxisY.Position });
            Assert.Equal(101, m.L基准X.Value, 3);
            Assert.Equal(49.5, m.L基准Y.Value, 3);
            Assert.False(PLC.Alm[(int)MES_ALM.圆心校准失败, 0]);
            Assert.False(PLC.DotBusy);
        }

        // alarm cases
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Work_YXJZ_AlarmsOnCollinearPointsOrMissingResult(bool Collinear)
        {
            Aoi m = NewAoi();
            Load(m);
            Camera.Queue(0, new CamResult { Q_COL = 0, Q_ROW = 0 });
            Camera.Queue(0, new CamResult { Q_COL = 1000, Q_ROW = 1000 });
            // Three collinear results give no circle, and with only two results the third picture
            // gets none; either way the alarm must be raised, the reference kept and C returned to
            // 0.
            if (Collinear) Camera.Queue(0, new CamResult { Q_COL = 2000, Q_ROW = 2000 });
            m.圆心校准X.Value = true;
            Host.Scan(m.Work);
            Host.RunUntil(() => !m.圆心校准运行, m.Work, 300);
            Assert.True(PLC.Alm[(int)MES_ALM.圆心校准失败, 0]);
            Assert.Equal(new[] { 100.0, 50, 0 }, new[] { m.L基准X.Value, m.L基准Y.Value, m.AxisC.Position });
            Assert.False(PLC.DotBusy);
        }

        // Dot_RunEx
        [Fact]
        public void Dot_RunEx_LiftsZThenMovesYCAThenDrops()
        {
            Aoi m = NewAoi();
            m.AxisY.DotPosition[5] = 40;
            m.AxisC.DotPosition[5] = 90;
            m.AxisA.DotPosition[5] = 10;
            m.AxisZ.DotPosition[5] = 25;
            // Hooked onto m.WorkEx, so the test expects it to be called within each m.Work scan.
            m.WorkEx += () => Aoi.Dot_RunEx(m.AxisY, m.AxisC, m.AxisA, m.AxisZ, true, 5, true, true);
            List<(double, double, double, double)> trace = new List<(double, double, double, double)>();
            Host.RunUntil(() =>
            {
                trace.Add((m.AxisY.Position, m.AxisC.Position, m.AxisA.Position, m.AxisZ.Position));
                return !PLC.DotBusy;
            }, m.Work, 20);
            // Expected order: Z first up to its point 0 (15) while the others wait, then Y, C and
            // A together to point 5, and only then Z down to its point 5 (25).
            Assert.Equal(new List<(double, double, double, double)> { (0, 0, 0, 15), (40, 90, 10, 15), (40, 90, 10, 25) }, Dedupe(trace));
        }

        // Dot_RunEx stop request / head held elsewhere
        [Theory]
        [InlineData(false, 15, false)]
        [InlineData(true, 0, true)]
        public void Dot_RunEx_StopRequestClearsIt_BusyHeadBlocksIt(bool HeldElsewhere, double Z, bool Busy)
        {
            Aoi m = NewAoi();
            m.AxisY.DotPosition[5] = 40;
            m.WorkEx += () => Aoi.Dot_RunEx(m.AxisY, m.AxisC, m.AxisA, m.AxisZ, true, 5, true, true);
            // Free case: after the first scan A's StopEnable is raised. Z, already sent to 15 on
            // that scan, gets there, but Y never moves and DotBusy is released. Held case: DotBusy
            // is already taken, so nothing moves and it stays held.
            PLC.DotBusy = HeldElsewhere;
            Host.Scan(m.Work);
            m.AxisA.StopEnable = !HeldElsewhere;
            Host.Run(4, m.Work);
            m.AxisA.StopEnable = false;
            Assert.Equal(new[] { 0, Z }, new[] { m.AxisY.Position, m.AxisZ.Position });
            Assert.Equal(Busy, PLC.DotBusy);
        }

        // Run, Busy
        [Fact]
        public void Run_RequestsOneProgramAndReportsItsResult()
        {
            Aoi m = NewAoi();
            YK_Controler.Card.QueueResult(0, (int)Aoi.DJ_ALM.测高失败);
            // The first request returns true and sets Busy. A second request while busy returns
            // false and must not overwrite the flags the first one set (OnlyVision on, VisionMan
            // off).
            Assert.True(m.Run(default, true, false));
            Assert.True(m.Busy);
            Assert.False(m.Run(default, false, true));
            Assert.True(Rec->OnlyVision && !Rec->VisionMan);
            // These scans run only the card: the first starts the program from RunEn, the second
            // ends it with the queued code, after which Busy drops and ALM_Code holds that code.
            Host.Scan(() => { });
            Assert.True(m.Busy);
            Host.Scan(() => { });
            Assert.False(m.Busy);
            Assert.Equal(Aoi.DJ_ALM.测高失败, m.ALM_Code);
        }

        // Set_Inv, SetGroupProfile, StopAllAxis, MoveOffset.Num
        [Fact]
        public void Set_Inv_StopsAxesSendsProfilesAndSelectsOffset()
        {
            Aoi m = NewAoi();
            // X gets distinct settings and Y gets 7 for all three, so the expected profile shows
            // it is taken from X: max_velocity 500 and stop_dec_smooth 200 are X's MaxVelocity and
            // Dec.
            m.AxisX.MaxVelocity = 500;
            m.AxisX.Acc = 100;
            m.AxisX.Dec = 200;
            m.AxisY.MaxVelocity = m.AxisY.Acc = m.AxisY.Dec = 7;
            // All five axes are sent to 9; after Set_Inv and one card scan they are expected still
            // at 0, so Set_Inv must stop moves that have not yet arrived.
            foreach (YK_Axis a in new[] { m.AxisX, m.AxisY, m.AxisZ, m.AxisA, m.AxisC }) YK_Controler.PMove(a, 1, 9, YK_Controler.Posi_Mode.回到安全);
            int raised = 0;
            m.NumChange += d => { Assert.Same(m, d); raised++; };
            m.Set_Inv(1);
            Host.Scan(() => { });
            Assert.Equal(new double[5], new[] { m.AxisX.Position, m.AxisY.Position, m.AxisZ.Position, m.AxisA.Position, m.AxisC.Position });
            Assert.True(ProCon.Received.ContainsKey(("YKM_GroupSetCartesian", 0u)));
            for (uint a = 0; a < 5; a++) Assert.True(ProCon.Received.ContainsKey(("YKM_SetAxisProfileBase", a)));
            YKS_GroupProfile p = (YKS_GroupProfile)ProCon.Received[("YKM_SetGroupProfile", 0u)];
            Assert.Equal(new[] { 500.0, 1000, 200, 3000 }, new[] { p.max_velocity, p.stop_dec_emg, p.stop_dec_smooth, p.stop_dec_jerk });
            Assert.Equal(1, m.MoveOffset.Num);
            // Selecting the same number again must not raise NumChange, so the event is expected
            // only on a change.
            m.Set_Inv(1);
            Assert.Equal(1, raised);
        }

        // SetAxisC_Modulo
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SetAxisC_Modulo_SendsOneTurnOfC(bool On)
        {
            Aoi m = NewAoi();
            // Subdivide is expected as the modulo's single_encoder_count on axis 3 (C); enable
            // follows the argument, while half_turn is TRUE either way.
            m.AxisC.Subdivide = 3600;
            m.SetAxisC_Modulo(On);
            YKS_AxisProfileModulo p = (YKS_AxisProfileModulo)ProCon.Received[("YKM_SetAxisProfileModulo", 3u)];
            Assert.Equal(On ? YKE_BOOL.TRUE : YKE_BOOL.FALSE, p.enable);
            Assert.Equal(YKE_BOOL.TRUE, p.half_turn);
            Assert.Equal(3600u, p.single_encoder_count);
        }

        // state limits
        [Fact]
        public void UseNumAndEditNum_StayBelowSubNo()
        {
            Aoi m = NewAoi();
            Rec->UpDate = false;
            // UpDate is cleared beforehand so that setting UseNum is seen to raise it; writing 4
            // to either number must leave 3.
            m.UseNum = 3;
            Assert.True(m.UpDate);
            m.UseNum = 4;
            m.EditNum = 3;
            m.EditNum = 4;
            Assert.Equal(new[] { 3, 3 }, new int[] { m.UseNum, m.EditNum });
        }

        // Warnning = false through the alarm-reset button
        [Fact]
        public void Work_AlarmReset_ClearsGroupWarning()
        {
            Aoi m = NewAoi();
            // A warning id in the group record shows as Warnning on the next scan. The alarm-reset
            // button is expected to clear it; apart from Reset, the card layer's only call that
            // zeroes warn_id is YKM_ClearGroupWarn.
            Rec->GroupStatus.warn_id = 7;
            Host.Scan(m.Work);
            Assert.True(m.Warnning);
            PLC.报警复位按钮[0] = true;
            Host.Scan(m.Work);
            Assert.False(m.Warnning);
        }

        // MoveOffset
        [Fact]
        public void MoveOffset_InitZeroesEverySlot()
        {
            Aoi m = NewAoi();
            // Slot 0 is set first so that Init has a visible effect, and both slots are checked
            // for zero.
            m.MoveOffset.X[0] = m.MoveOffset.Y[0] = m.MoveOffset.Z[0] = 1;
            Assert.Equal(2, m.MoveOffset.Count);
            m.MoveOffset.Init();
            for (int i = 0; i < 2; i++)
                Assert.Equal(new[] { 0.0, 0, 0 }, new[] { m.MoveOffset.X[i], m.MoveOffset.Y[i], m.MoveOffset.Z[i] });
        }
    }
}
