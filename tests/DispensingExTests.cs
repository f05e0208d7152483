/*
 * Drives DispensingEx through xUnit facts and theories, each of which builds a fresh table with
 * NewXyz (directly or through ForCalibration or ForKinematics) and then checks what its methods
 * leave in PLC memory, on Host axes and in ProCon.Received. Process-wide static state is involved:
 * DispensingEx.StartNum and Dis, YK_Controler.Groups and DisBase, PLC flags and address bases, and
 * Camera queues. Every test therefore starts from NewXyz, which calls Host.Reset before binding
 * anything. Scan-style methods such as PTMan, the wipe flows, JZ, YXJZ, Cam_S and UV_S are called
 * once per Host scan, and CenPos is placed ahead of them in the same scan. That order matters
 * because the flows move to the DotPosition tables that CenPos fills from the L parameters.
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
using Xunit;
using YKCat2;
using Pos = PLCEx.DispensingEx.DispensingEx.AxisPosNum;

namespace Dispensing.Tests
{
    /// <summary>
    /// Tests run against shared static controller and PLC memory rather than instance fields, so
    /// each test rebuilds its table instead of sharing one.
    /// </summary>
    public unsafe class DispensingExTests
    {
        /// <summary>
        /// Address bases handed to Init. The Init test reads results back relative to them:
        /// FOF检测Y[1] lands at WYBase[WX + 2] bit 1, L基准X[1] at DT + 10 and 点胶流程 at WS[WS + 3].
        /// </summary>
        private const int WX = 100, HR = 200, DT = 1000, WS = 20;

        /// <summary>An XYZ table (X 0, Y 1, Z 2) built and initialised as the host does.</summary>
        private static DispensingEx NewXyz(bool DoubleY = false, bool UV = false, bool PlatformCylinder = false)
        {
            Host.Reset();
            // With StartNum set to 2, the table built next gets GroupIndex 2 and the following one
            // gets 3, as the Init test asserts.
            DispensingEx.StartNum = 2;
            DispensingEx d = new DispensingEx();
            // Registers the table in the static Dis list alongside the group index it took.
            DispensingEx.Dis.Add(d);
            d.AxisX = Host.Axis(0);
            d.AxisZ = Host.Axis(2);
            // A double-Y table puts axes 7 and 8 in the AxisYx list instead of setting AxisY, so
            // tests reach its two tables as AxisYx[0] and AxisYx[1].
            if (DoubleY) d.AxisYx.AddRange(new[] { Host.Axis(7), Host.Axis(8) });
            else d.AxisY = Host.Axis(1);
            d.Mode = DispensingEx.TableMode.XYZ;
            // The flag positions carry DoubleY, PlatformCylinder and UV through to IsDoubleY,
            // IsPlatformCylinder and IsUV, which the Init test checks together with PlatformWidth
            // 1.
            d.Init(WX, HR, DT, WS, DoubleY, false, PlatformCylinder, UV, false, YK_Controler.ValveType.JetStandard, false, 0, 1);
            // Addresses are written as word.bit. The sixth argument, 610.01 here, is the output
            // that stays off in the Cylinder test while the platform 1 lift is pressed.
            d.InitPlatformA(WX + 10.00, 1, 610.00, WX + 10.02, WX + 10.03, 610.01, new UnitObject(2, 1));
            // Platform B starts at input WX + 11, whose bit 0 the Init test reads back as
            // 平台真空Sensor[1][0]; its 611.01 is the lift output the Cylinder test sees switch on.
            if (DoubleY) d.InitPlatformB(WX + 11.00, 2, 611.00, WX + 11.02, WX + 11.03, 611.01, new UnitObject(2, 1));
            // Stores the axis group built from the current axes at GroupIndex, so controller
            // lookups by index find this table.
            YK_Controler.Groups[(int)d.GroupIndex] = d.ToGroup();
            // These three flags are set for every test; the PTMan hold theory clears DoorClose or
            // Manual to show that the table then stays put.
            PLC.Manual[0] = PLC.DoorClose[0] = PLC.回零完成[0] = true;
            // Enables unit 0 and dispensing so that the flow methods act on platform 0.
            d.单元启用HR[0].Value = d.出胶有效HR.Value = true;
            // Z wait height 5 goes through CenPos into AxisZ DotPosition[等待] and WaitPos_Z, which
            // is why every wipe flow ends with Z at 5.
            d.LZ等待位置.Value = 5;
            // The wipe point (X 100, Z 40) and the purge point (X 150, Z 30) below are the
            // positions the Jet2_CJ tests assert.
            d.L擦胶X.Value = 100;
            d.L擦胶Z.Value = 40;
            d.L排胶X.Value = 150;
            d.L排胶Z.Value = 30;
            return d;
        }

        [Fact]
        public void Init_PutsOptionsInTheRecordAndBindsTheGivenAddresses()
        {
            // Both DoubleY and UV are on here, so the platform B and UV addresses exist for the
            // checks below.
            DispensingEx d = NewXyz(DoubleY: true, UV: true);
            Assert.Equal(2u, d.GroupIndex);
            Assert.True(d.IsDoubleY && d.IsUV && !d.IsPlatformCylinder && !d.IsCJ);
            Assert.Equal(1, d.PlatformWidth);
            // Same reference: 点胶流程 is the object at WS[WS + 3], which is WS[23], not a copy.
            Assert.Same(PLC.WS[WS + 3], d.点胶流程);
            d.FOF检测Y[1].Value = true;
            // Writing the output property sets bit 1 of WYBase word WX + 2 = 102.
            Assert.True(PLC.WYBase[WX + 2][1]);
            PLC.WXBase[WX + 11][0] = true;
            // A raw input bit at WX + 11 = 111, bit 0, reads back through platform 1's vacuum
            // sensor.
            Assert.True(d.平台真空Sensor[1][0].Value);
            d.胶阀Y.Value = true;
            Assert.True(PLC.WYBase[Host.OutputAddr(0) + 200]);
            d.L基准X[1].Value = 12.345;
            // The value is kept as float32 at DT + 10 = 1010 with three decimals, so reading the
            // raw location gives 12.345 back.
            Assert.Equal(12.345, new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, DT + 10, 3).Value);
            d.D排胶时间.Value = 1.5;
            // 1.5 is stored as the integer 150 at DT + 72 = 1072, a scale of 100.
            Assert.Equal(150, PLC.DT[DT + 72].L);

            // The two-address InitCJ form leaves IsCJCylinder false; the four-address form with a
            // Cylinder, used in the Cylinder tests, sets up the wipe cylinder.
            d.InitCJ(600.00, 600.01);
            // Passing a Cylinder makes IsUVCylinder true, and the fourth address 601.03 becomes
            // UVY[1].
            d.InitUVB(601.00, 601.01, 601.02, 601.03, new PLCEx.Data.Mem.Cylinder());
            Assert.True(d.IsCJ && !d.IsCJCylinder && d.IsUVCylinder);
            d.UVY[1].Value = true;
            Assert.True(PLC.WYBase[601.03]);
            // The constructor keeps counting from the table built above, giving 3.
            Assert.Equal(3u, new DispensingEx().GroupIndex);
        }

        /// <summary>
        /// Each row holds the mode, whether AxisCamX (axis 6) is bound, how many gantry axes from 7
        /// up are added, and the axis list ToGroup must return. For example, Y_XZC with two gantry
        /// axes gives 0, 7, 8, 2, 5: the gantry axes stand where Y (1) would be, and XYZ with a
        /// single gantry axis gives an empty list.
        /// </summary>
        public static IEnumerable<object[]> GroupCases => new[]
        {
            new object[] { DispensingEx.TableMode.XY, false, 0, new uint[] { 0, 1 } },
            new object[] { DispensingEx.TableMode.XYZ, true, 0, new uint[] { 0, 6, 1, 2 } },
            new object[] { DispensingEx.TableMode.Y_XZC, false, 2, new uint[] { 0, 7, 8, 2, 5 } },
            new object[] { DispensingEx.TableMode.Y_XZC, true, 0, new uint[] { 0, 6, 1, 2, 5 } },
            new object[] { DispensingEx.TableMode.XYZAC, true, 2, new uint[] { 0, 6, 7, 8, 2, 3, 5 } },
            new object[] { DispensingEx.TableMode.XYZABC, false, 0, new uint[] { 0, 1, 2, 3, 4, 5 } },
            new object[] { DispensingEx.TableMode.XYZ, false, 1, new uint[0] },
        };

        [Theory]
        [MemberData(nameof(GroupCases))]
        public void ToGroup_ListsTheAxesOfEachTableMode(DispensingEx.TableMode Mode, bool CamX, int Gantry, uint[] Expected)
        {
            DispensingEx d = NewXyz();
            d.AxisA = Host.Axis(3);
            d.AxisB = Host.Axis(4);
            d.AxisC = Host.Axis(5);
            if (CamX) d.AxisCamX = Host.Axis(6);
            // Gantry axes are appended after NewXyz has already set AxisY, so rows with a gantry
            // show which of the two ToGroup prefers.
            for (uint i = 0; i < Gantry; i++) d.AxisYx.Add(Host.Axis(7 + i));
            d.Mode = Mode;
            Group g = d.ToGroup();
            // The returned group carries the table's own GroupIndex whatever the mode.
            Assert.Equal(d.GroupIndex, g.Index);
            Assert.Equal(Expected, g.Axiss);
        }

        [Fact]
        public void ToGroup_RejectsAnUnknownMode()
        {
            DispensingEx d = NewXyz();
            // 9 is forced into TableMode by a cast; ToGroup rejects it with ArgumentException
            // instead of returning a group.
            d.Mode = (DispensingEx.TableMode)9;
            Assert.Throws<ArgumentException>(() => d.ToGroup());
        }

        [Fact]
        public void UseNum_StaysBelowSubNoAndRaisesUpDate()
        {
            DispensingEx d = NewXyz();
            // SubNo is written as 4 and then 0 before UseNum is tried; after that, 3 is accepted
            // while 4 is dropped.
            d.SubNo = 4;
            d.SubNo = 0;
            // UpDate is cleared first so the assert after the write shows that UseNum itself
            // raised it.
            d.UpDate = false;
            d.UseNum = 3;
            Assert.Equal(3, d.UseNum);
            Assert.True(d.UpDate);
            d.UpDate = false;
            // A rejected value leaves both UseNum and UpDate untouched.
            d.UseNum = 4;
            Assert.Equal(3, d.UseNum);
            Assert.False(d.UpDate);
        }

        [Fact]
        public void Busy_IsAliveBusyOrAPendingRun_AndTheSetterOnlyClears()
        {
            DispensingEx d = NewXyz();
            // The card's RunEn bit alone makes Busy read true.
            YK_Controler.DisBase.Bit_Base[d.GroupIndex].RunEn = true;
            Assert.True(d.Busy);
            YK_Controler.DisBase.Bit_Base[d.GroupIndex].RunEn = false;
            // Writing true does not start anything: Busy still reads false afterwards.
            d.Busy = true;
            Assert.False(d.Busy);
            YK_Controler.DisBase.Bit_Base[d.GroupIndex].Busy = true;
            Assert.True(d.Busy);
            // Writing false clears the card Busy bit that was set above.
            d.Busy = false;
            Assert.False(d.Busy);
        }

        [Fact]
        public void StateProperties_DropValuesOutOfRange()
        {
            DispensingEx d = NewXyz();
            // Each property is written once in range and once out of range; the out-of-range
            // writes (2, -1, 1000) are dropped, so 1, 1 and 999 remain.
            d.AxisY_Num = 1;
            d.AxisY_Num = 2;
            d.PanleAB = 1;
            d.PanleAB = -1;
            d.Go_MoveOffsetSelect = 999;
            d.Go_MoveOffsetSelect = 1000;
            Assert.Equal((1, 1, 999), (d.AxisY_Num, d.PanleAB, d.Go_MoveOffsetSelect));
        }

        [Fact]
        public void Warnning_FalseClearsTheCardWarning()
        {
            DispensingEx d = NewXyz();
            // Any nonzero warn_id, 7 here, makes Warnning read true.
            YK_Controler.DisBase.Bit_Base[d.GroupIndex].GroupStatus.warn_id = 7;
            Assert.True(d.Warnning);
            d.Warnning = false;
            Assert.False(d.Warnning);
        }

        [Fact]
        public void CenPos_FillsThePointsFromTheirParameters()
        {
            DispensingEx d = NewXyz(DoubleY: true);
            d.AxisCamX = Host.Axis(6);
            // Reference X 100 and 300 on the two platforms with a spacing of 40 give camera points
            // 100, 140, 300 and 340: panel A and panel B of each platform, where B = A + 40.
            d.L基准X[0].Value = 100;
            d.L基准X[1].Value = 300;
            d.L间距.Value = 40;
            d.L校准位置X.Value = 7;
            d.L校准位置Z.Value = 8;
            d.L取料位置[1].Value = 60;
            d.L取料位置Offset[1].Value = 0.5;
            d.L固化位置[0].Value = 90;
            d.LZ相机位置.Value = 12;
            // Camera table 1 and panel B select the fourth of those points, so AxisX 检测1 becomes
            // 340.
            d.AxisCamY_Num = 1;
            d.PanleCamAB = 1;
            d.CenPos();
            Assert.Equal(340, d.AxisX.DotPosition[Pos.检测1.Value]);
            Assert.Equal(new double[] { 100, 140, 300, 340 }, d.AxisCamX.DotPosition.Skip(Pos.基准A1.Value).Take(4));
            // 校准 + 1 on AxisX gets the calibration X of 7, while Z's 校准 slot gets 8.
            Assert.Equal((100, 150, 7), (d.AxisX.DotPosition[Pos.擦胶.Value], d.AxisX.DotPosition[Pos.排胶.Value], d.AxisX.DotPosition[Pos.校准.Value + 1]));
            Assert.Equal((5, 40, 30, 8), (d.AxisZ.DotPosition[Pos.等待.Value], d.AxisZ.DotPosition[Pos.擦胶.Value], d.AxisZ.DotPosition[Pos.排胶.Value], d.AxisZ.DotPosition[Pos.校准.Value]));
            // The pick-up point adds its offset: 60 + 0.5 = 60.5 on the second gantry axis.
            Assert.Equal(60.5, d.AxisYx[1].DotPosition[Pos.取料.Value]);
            Assert.Equal(90, d.AxisYx[0].DotPosition[Pos.固化.Value]);
            Assert.Equal((5, 12), (d.WaitPos_Z, d.CamPos_Z));
        }

        [Fact]
        public void PTMan_MovesTheTableToPickUpAndFlagsArrival()
        {
            DispensingEx d = NewXyz();
            d.L取料位置[0].Value = 60;
            d.取料位置X[0].Value = true;
            // Each scan refreshes the points and runs PTMan until the arrival flag for table 0
            // comes up.
            Host.RunUntil(() => d.取料位置Y[0].Value, () => { d.CenPos(); d.PTMan(); });
            Assert.Equal(60, d.AxisY.Position);
            // Only the requested pick-up flag is raised; the place flag stays off.
            Assert.False(d.放料位置Y[0].Value);
        }

        [Theory]
        [InlineData("door")]
        [InlineData("z")]
        [InlineData("auto")]
        [InlineData("dispensing")]
        [InlineData("loader")]
        public void PTMan_HoldsTheTableWhenItIsNotSafe(string Unsafe)
        {
            // Each case breaks exactly one condition and then checks that Y has not left 0 after
            // five scans.
            DispensingEx d = NewXyz();
            d.L放料位置[0].Value = 70;
            UnitObject loader = new UnitObject(1, 1);
            // Binds a loader unit and loader axis 10 as the interlock that PTMan checks.
            d.InitInterlock(loader, null, Host.Axis(10), null, 0, 0);
            if (Unsafe == "door") PLC.DoorClose[0] = false;
            // Z is put at 10 rather than at its wait height of 5.
            if (Unsafe == "z") d.AxisZ.Position = 10;
            if (Unsafe == "auto") PLC.Manual[0] = false;
            if (Unsafe == "dispensing") d.点胶运行 = true;
            // Point 0 of the loader axis is set to 500 in every case except "loader", where it is
            // left unset; that is enough to keep the table still.
            if (Unsafe != "loader") Host.Axis(10).DotPosition[0] = 500;
            d.放料位置X[0].Value = true;
            Host.Run(5, () => { d.CenPos(); d.PTMan(); });
            Assert.Equal(0, d.AxisY.Position);
        }

        [Fact]
        public void PTMan_SendsThePlatformAxisToCureThroughTheWaitPoint()
        {
            DispensingEx d = NewXyz(UV: true);
            // The third UnitObject argument binds platform 0 to axis 9, which then takes the cure
            // move.
            d.平台[0] = new UnitObject(2, 1, 9);
            YK_Axis platform = Host.Axis(9);
            platform.DotPosition[Pos.等待.Value] = 20;
            platform.DotPosition[Pos.固化.Value] = 80;
            Action scan = () => { d.CenPos(); d.PTMan(); };
            d.固化位置X[0].Value = true;
            // The first request only brings the platform axis to its wait point of 20 and does not
            // raise the arrival flag.
            Host.Run(3, scan);
            Assert.Equal(20, platform.Position);
            Assert.False(d.固化位置Y[0].Value);
            // The request has to drop for one scan and rise again before the axis goes on to 80
            // and flags arrival.
            d.固化位置X[0].Value = false;
            Host.Scan(scan);
            d.固化位置X[0].Value = true;
            Host.RunUntil(() => d.固化位置Y[0].Value, scan);
            Assert.Equal(80, platform.Position);
        }

        [Fact]
        public void PTMan_GatesTableTwoByItsOwnLoaderCheck()
        {
            DispensingEx d = NewXyz(DoubleY: true, UV: true);
            d.L固化位置[0].Value = 80;
            d.L固化位置[1].Value = 85;
            YK_Axis loaderAxis = Host.Axis(10);
            // Only point 1 of the loader axis is set. The result is that table 1 moves to 85 while
            // table 0 stays at 0.
            loaderAxis.DotPosition[1] = 500;
            d.InitInterlock(new UnitObject(1, 1), null, loaderAxis, null, 0, 0);
            d.固化位置X[0].Value = d.固化位置X[1].Value = true;
            Host.Run(5, () => { d.CenPos(); d.PTMan(); });
            Assert.Equal(0, d.AxisYx[0].Position);
            Assert.Equal(85, d.AxisYx[1].Position);
            Assert.True(d.固化位置Y[1].Value);
        }

        [Fact]
        public void Cylinder_ValvesFollowTheirButtonsAndTheOutputsAreCopied()
        {
            DispensingEx d = NewXyz(DoubleY: true, PlatformCylinder: true);
            // The four-address form with a Cylinder puts the wipe cylinder on 600.00 to 600.03.
            d.InitCJ(600.00, 600.01, 600.02, 600.03, new PLCEx.Data.Mem.Cylinder());
            d.擦胶气缸X.Value = true;
            d.平台升降X[1].Value = true;
            // The sensor input at 600.00 is already on, so the valve output and On state are
            // asserted after a single scan.
            PLC.WXBase[600.00] = true;
            Host.Scan(d.Cylinder);
            Assert.True(PLC.WYBase[600.01] && d.擦胶气缸.On);
            // Platform 1's lift follows its button through 611.01, while platform 0's 610.01 stays
            // off.
            Assert.True(PLC.WYBase[611.01]);
            Assert.False(PLC.WYBase[610.01]);
        }

        [Fact]
        public void Cylinder_AlarmsWhenTheSensorDoesNotFollow()
        {
            DispensingEx d = NewXyz();
            d.InitCJ(600.00, 600.01, 600.02, 600.03, new PLCEx.Data.Mem.Cylinder());
            d.擦胶气缸X.Value = true;
            // With no sensor feedback, 250 scans with the valve requested end in ALM.
            Host.Run(250, d.Cylinder);
            Assert.True(d.擦胶气缸.ALM);
            bool run = true;
            // While the cylinder is in alarm, a single Jet1_CJ scan clears run.
            Host.Scan(() => d.Jet1_CJ(d.AxisX, d.AxisZ, false, true, ref run));
            Assert.False(run);
        }

        [Fact]
        public void Jet1_CJ_WipesWithStrokes()
        {
            DispensingEx d = NewXyz();
            d.InitCJ(600.00, 600.01);
            // Two strokes of distance 10 about wipe X 100 trace 95, 105, 95, 105 and then 95, so
            // each stroke swings half the distance to either side.
            d.D擦胶次数.Value = 2;
            d.D擦胶距离.Value = 10;
            d.D卷带计数.Value = 1;
            bool run = true, motor = false;
            List<double> xs = new List<double>();
            Host.RunUntil(() => !run, () =>
            {
                d.CenPos();
                d.Jet1_CJ(d.AxisX, d.AxisZ, false, true, ref run);
                // The motor request is latched into motor and then cleared, together with 喷液_ON,
                // so that each later request is seen afresh.
                motor |= d.擦胶电机;
                d.擦胶电机 = false;
                d.喷液_ON = false;
                Host.Trace(xs, d.AxisX.Position);
            });
            Assert.True(motor);
            Assert.Equal(new double[] { 0, 95, 105, 95, 105, 95 }, xs);
            Assert.Equal(5, d.AxisZ.Position);
            // The flow word returns to 0 once the wipe is done.
            Assert.Equal(0, d.擦胶流程.U);
        }

        [Fact]
        public void Jet1_CJ_PurgesFirstWhenAsked()
        {
            DispensingEx d = NewXyz();
            d.InitCJ(600.00, 600.01);
            d.D擦胶次数.Value = 1;
            d.D排胶时间.Value = 0.2;
            // With 擦胶吐胶 set, X first goes to the purge point 150 and only then to the wipe point
            // 100.
            d.擦胶吐胶 = true;
            bool run = true;
            int dispensing = 0;
            List<double> xs = new List<double>();
            Host.RunUntil(() => !run, () =>
            {
                d.CenPos();
                d.Jet1_CJ(d.AxisX, d.AxisZ, false, true, ref run);
                d.擦胶电机 = false;
                d.喷液_ON = false;
                if (d.点胶_ON) dispensing++;
                Host.Trace(xs, d.AxisX.Position);
            });
            Assert.Equal(new double[] { 0, 150, 100 }, xs);
            // A D排胶时间 of 0.2 keeps 点胶_ON on for 19 to 22 scans.
            Assert.InRange(dispensing, 19, 22);
            // The purge request is consumed and the valve is closed by the end of the flow.
            Assert.False(d.擦胶吐胶 || d.点胶_ON);
        }

        [Fact]
        public void Jet2_CJ_WipesWhileTheTapeAdvancesUnderTheNozzle()
        {
            DispensingEx d = NewXyz();
            d.InitCJ(600.00, 600.01);
            bool run = true;
            int motorScans = 0;
            Host.RunUntil(() => !run, () =>
            {
                d.CenPos();
                d.Jet2_CJ(d.AxisX, d.AxisZ, false, true, ref run);
                d.喷液_ON = false;
                if (d.擦胶电机)
                {
                    // Whenever the motor is on, the nozzle sits at the wipe point (100, 40).
                    Assert.Equal((100, 40), (d.AxisX.Position, d.AxisZ.Position));
                    // The motor output is cleared after the fifth scan it was seen; the flow then
                    // finishes and Z returns to 5.
                    if (++motorScans == 5) d.擦胶电机 = false;
                }
            });
            Assert.Equal(5, motorScans);
            Assert.Equal(5, d.AxisZ.Position);
        }

        [Fact]
        public void Jet2_CJ_PressesTheCylinderWhileTheTapeMoves()
        {
            DispensingEx d = NewXyz();
            d.InitCJ(600.00, 600.01, 600.02, 600.03, new PLCEx.Data.Mem.Cylinder());
            bool run = true, pressed = false;
            Host.RunUntil(() => !run, () =>
            {
                d.CenPos();
                // The sensor input mirrors the valve each scan, and Cylinder runs before Jet2_CJ
                // so the flow sees the updated state.
                PLC.WXBase[600.00] = d.擦胶气缸.Valve;
                d.Cylinder();
                d.Jet2_CJ(d.AxisX, d.AxisZ, false, true, ref run);
                d.喷液_ON = false;
                // pressed keeps the cylinder state from the scans with the motor on; the cylinder
                // ends retracted.
                if (d.擦胶电机) pressed = d.擦胶气缸.On;
                d.擦胶电机 = false;
            });
            Assert.True(pressed);
            Assert.True(d.擦胶气缸.Off);
        }

        [Fact]
        public void Jet2_CJ_PurgeGoesToThePurgePointAndThenWipes()
        {
            DispensingEx d = NewXyz();
            d.InitCJ(600.00, 600.01);
            d.D排胶时间.Value = 0.1;
            d.擦胶吐胶 = true;
            bool run = true, purged = false;
            Host.RunUntil(() => !run, () =>
            {
                d.CenPos();
                d.Jet2_CJ(d.AxisX, d.AxisZ, false, true, ref run);
                d.喷液_ON = false;
                d.擦胶电机 = false;
                // A purge counts only when the valve is on at the purge point (150, 30).
                purged |= d.点胶_ON && d.AxisX.Position == 150 && d.AxisZ.Position == 30;
            }, 300);
            Assert.True(purged);
            // After purging the flow goes on to wipe, leaving X at the wipe point 100.
            Assert.Equal(100, d.AxisX.Position);
            Assert.False(d.擦胶吐胶);
        }

        [Fact]
        public void Needle_CJ_PurgesWhileZLiftsThenAdvancesTheTape()
        {
            DispensingEx d = NewXyz();
            d.InitCJ(600.00, 600.01);
            d.D排胶时间.Value = 0.1;
            d.D喷液时间.Value = 1;
            bool run = true, sprayed = false;
            List<double> zs = new List<double>();
            Host.RunUntil(() => !run, () =>
            {
                d.CenPos();
                d.Needle_CJ(d.AxisX, d.AxisZ, false, true, ref run);
                sprayed |= d.喷液_ON;
                d.喷液_ON = false;
                Host.Trace(zs, d.AxisZ.Position);
            });
            Assert.True(sprayed);
            // Z trace 0, 5, 40, 37, 5: from wait height to the wipe height 40, then 37, and back
            // to wait.
            Assert.Equal(new double[] { 0, 5, 40, 37, 5 }, zs);
            // The flow ends with the motor output still on and the valve off.
            Assert.True(d.擦胶电机);
            Assert.False(d.点胶_ON);
        }

        /// <summary>Reference (100, 50) with a nozzle offset of (2, 3) on platform 0.</summary>
        private static DispensingEx ForCalibration()
        {
            DispensingEx d = NewXyz();
            d.L基准X[0].Value = 100;
            d.L基准Y[0].Value = 50;
            d.L基准相对X[0].Value = 2;
            d.L基准相对Y[0].Value = 3;
            d.LZ相机位置.Value = 12;
            return d;
        }

        [Fact]
        public void JZ_DispensesShootsAndCorrectsTheNozzleOffset()
        {
            DispensingEx d = ForCalibration();
            d.D校准吐胶.Value = 0.1;
            // One result is queued on camera 0: COL 250 and ROW -500.
            Camera.Queue(0, new CamResult { Q_COL = 250, Q_ROW = -500 });
            bool run = true, dotAtNozzle = false;
            Host.RunUntil(() => !run, () =>
            {
                d.CenPos();
                d.JZ(0, d.AxisX, d.AxisY, d.AxisZ, true, ref run);
                // The dot is laid at reference plus nozzle offset, (100 + 2, 50 + 3) = (102, 53),
                // at the camera Z of 12.
                dotAtNozzle |= d.点胶_ON && d.AxisX.Position == 102 && d.AxisY.Position == 53 && d.AxisZ.Position == 12;
            });
            Assert.True(dotAtNozzle);
            Assert.Equal((100, 50), (d.AxisX.Position, d.AxisY.Position));
            // The offsets move by the result scaled by 1/1000: X 2 - 250/1000 = 1.75 and Y 3 -
            // (-500)/1000 = 3.5.
            Assert.Equal((1.75, 3.5), (d.L基准相对X[0].Value, d.L基准相对Y[0].Value));
            Assert.False(PLC.Alm[27, (byte)d.GroupIndex] || PLC.DotBusy);
        }

        [Fact]
        public void JZ_StoppedWhileDispensingClosesTheValve()
        {
            DispensingEx d = ForCalibration();
            d.D校准吐胶.Value = 0.1;
            bool run = true;
            // Scans until the valve opens, then one scan with the enable false.
            Host.RunUntil(() => d.点胶_ON, () => { d.CenPos(); d.JZ(0, d.AxisX, d.AxisY, d.AxisZ, true, ref run); });
            Host.Scan(() => d.JZ(0, d.AxisX, d.AxisY, d.AxisZ, false, ref run));
            // That single stopped scan closes the valve and clears run.
            Assert.False(d.点胶_ON || run);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void JZ_WithoutACameraResultRaisesAlarm27(bool JZ1)
        {
            DispensingEx d = ForCalibration();
            d.AxisCamX = Host.Axis(6);
            bool run = true;
            Host.RunUntil(() => !run, () =>
            {
                d.CenPos();
                if (JZ1) d.JZ1(0, d.AxisCamX, d.AxisX, d.AxisY, d.AxisZ, true, ref run);
                else d.JZ(0, d.AxisX, d.AxisY, d.AxisZ, true, ref run);
            });
            // With no queued result both JZ and JZ1 raise alarm 27 and leave the offset at 2.
            Assert.True(PLC.Alm[27, (byte)d.GroupIndex]);
            Assert.Equal(2, d.L基准相对X[0].Value);
        }

        [Fact]
        public void JZ1_ShootsAtTheReferenceAndCorrectsTheOffset()
        {
            DispensingEx d = ForCalibration();
            d.AxisCamX = Host.Axis(6);
            d.平台[1] = new UnitObject(1, 1);
            d.L基准X[1].Value = 300;
            d.L基准相对X[1].Value = 1;
            d.L取料位置[0].Value = 60;
            // COL 100 takes platform 1's offset from 1 to 1 - 100/1000 = 0.9.
            Camera.Queue(0, new CamResult { Q_COL = 100, Q_ROW = 0 });
            bool run = true;
            Host.RunUntil(() => !run, () => { d.CenPos(); d.JZ1(1, d.AxisCamX, d.AxisX, d.AxisY, d.AxisZ, true, ref run); });
            // Both the camera and the nozzle X end at platform 1's reference of 300, while Y is at
            // platform 0's pick-up point of 60.
            Assert.Equal((300, 300, 60), (d.AxisCamX.Position, d.AxisX.Position, d.AxisY.Position));
            Assert.Equal(0.9, d.L基准相对X[1].Value, 6);
        }

        /// <summary>Three camera shots on a circle of radius 5 about (1, 2).</summary>
        private static void QueueCircle(int Cam, double Radius = 5)
        {
            // Shots at 0, 120 and 240 degrees give about (6000, 2000), (-1500, 6330) and (-1500,
            // -2330) in the ×1000 camera units.
            foreach (double a in new[] { 0.0, 120, 240 })
            {
                double r = a * Math.PI / 180;
                Camera.Queue(Cam, new CamResult { Q_COL = (1 + Radius * Math.Cos(r)) * 1000, Q_ROW = (2 + Radius * Math.Sin(r)) * 1000 });
            }
        }

        [Fact]
        public void YXJZ_FindsTheRotationCentreFromThreeShots()
        {
            DispensingEx d = NewXyz();
            d.AxisC = Host.Axis(5);
            d.L校准位置X.Value = 10;
            d.L校准位置Z.Value = 8;
            // Camera 1 gets the circle points, one per C step.
            QueueCircle(1);
            bool run = true;
            List<double> cs = new List<double>();
            Host.RunUntil(() => !run, () =>
            {
                d.CenPos();
                d.YXJZ(1, d.AxisX, d.AxisZ, d.AxisC, true, ref run);
                Host.Trace(cs, d.AxisC.Position);
            });
            // C is stepped through 0, 120 and 240, one shot at each.
            Assert.Equal(new double[] { 0, 120, 240 }, cs);
            Assert.Equal((10, 8), (d.AxisX.Position, d.AxisZ.Position));
            // The fitted centre (1, 2) is folded into the calibration point: X goes from 10 to 11,
            // and Y reads 2.
            Assert.Equal(11, d.L校准位置X.Value, 3);
            Assert.Equal(2, d.L校准位置Y.Value, 3);
            // The first shot minus the centre, (6 - 1, 2 - 2) = (5, 0), ends up as slot 1's
            // offset.
            Assert.Equal((5, 0), (Math.Round(d.L基准相对X[1].Value, 3), Math.Round(d.L基准相对Y[1].Value, 3)));
            Assert.False(PLC.Alm[27, (byte)d.GroupIndex]);
        }

        [Fact]
        public void YXJZ_CollinearShotsRaiseAlarm27()
        {
            DispensingEx d = NewXyz();
            d.AxisC = Host.Axis(5);
            // The points (0, 0), (1000, 1000) and (2000, 2000) lie on a line, so there is no
            // circle through them.
            for (int i = 0; i < 3; i++) Camera.Queue(1, new CamResult { Q_COL = i * 1000, Q_ROW = i * 1000 });
            bool run = true;
            Host.RunUntil(() => !run, () => { d.CenPos(); d.YXJZ(0, d.AxisX, d.AxisZ, d.AxisC, true, ref run); });
            Assert.True(PLC.Alm[27, (byte)d.GroupIndex]);
            // On that alarm the calibration X is left at 0.
            Assert.Equal(0, d.L校准位置X.Value);
        }

        [Fact]
        public void Cam_S_MovesToTheChosenPanelAndHandsOverToTheCamera()
        {
            DispensingEx d = NewXyz();
            d.L基准X[0].Value = 100;
            PanelObject panel = d.平台[0].Panel[0];
            // Panel 0 is made ready: not yet cured, vacuum on, and dispensing allowed.
            panel.PanelState = UnitObject_Base.PanelState.未固化;
            panel.Vacuum.Valve = true;
            d.点胶许可[0] = true;
            int photos = 0;
            Host.RunUntil(() => photos == 1 && d.相机自动流程[0], () =>
            {
                d.Cam_S(d.AxisX, true, false, true);
                // Camera requests are answered by clearing 相机运行 each time; at every request X is
                // checked to be at reference 100.
                if (d.相机运行)
                {
                    Assert.Equal(100, d.AxisX.Position);
                    photos++;
                    d.相机运行 = false;
                }
            });
            Assert.Equal(0, d.AxisCamY_Num);
        }

        [Fact]
        public void Cam_S_TakesPanelBOfAPairWhenPanelAIsNotReady()
        {
            DispensingEx d = NewXyz();
            // With double panels, panel 1 of platform 0 is the only one ready, so the camera goes
            // to panel B at 100 + 40 = 140.
            YK_Controler.DisBase.Bit_Base[d.GroupIndex].IsDoublePanle = true;
            d.L基准X[0].Value = 100;
            d.L间距.Value = 40;
            d.平台[0].Panel[1].PanelState = UnitObject_Base.PanelState.未固化;
            d.平台[0].Panel[1].Vacuum.Valve = true;
            Host.RunUntil(() => d.相机自动流程[3], () => d.Cam_S(d.AxisX, true, false, true));
            Assert.Equal((1, 140), (d.PanleCamAB, d.AxisX.Position));
        }

        [Fact]
        public void Cam_S_ParksAtTheReferenceWhenNothingIsReady_AndStopsOnAutoStop()
        {
            DispensingEx d = NewXyz();
            d.L基准X[0].Value = 100;
            // Nothing is ready, so five scans only park X at reference 100.
            Host.Run(5, () => d.Cam_S(d.AxisX, true, false, true));
            Assert.Equal(100, d.AxisX.Position);
            PLC.AutoStop[0] = true;
            Host.Run(3, () => d.Cam_S(d.AxisX, true, false, true));
            // After AutoStop the flow word holds exactly 1 << 15 = 32768.
            Assert.Equal(1 << 15, d.相机自动流程.U);
        }

        [Fact]
        public void UV_S_CuresInTwoPasses()
        {
            DispensingEx d = NewXyz(UV: true);
            // Two-pass curing is on, with cure point Y 80.
            d.IsUvTwo = true;
            d.固化启用HR.Value = true;
            d.L固化位置[0].Value = 80;
            PanelObject panel = d.平台[0].Panel[0];
            panel.PanelState1 = UnitObject_Base.PanelState.点胶完成;
            panel.Vacuum.Valve = true;
            List<(double, UnitObject_Base.PanelState)> lamp = new List<(double, UnitObject_Base.PanelState)>();
            Host.RunUntil(() => panel.PanelState1 == UnitObject_Base.PanelState.固化OK, () =>
            {
                d.CenPos();
                d.UV_S(0, d.AxisY, true, false, true);
                // Records Y and the panel state at each lamp request; the lamp is then cleared to
                // stand in for the pass finishing.
                if (d.UV_ON[0]) lamp.Add((d.AxisY.Position, panel.PanelState1));
                d.UV_ON[0] = false;
            });
            // First pass at Y 0 while still 点胶完成, second at Y 80 after the state became 固化未OK; the
            // flow then ends at 固化OK.
            Assert.Equal(new[] { (0.0, UnitObject_Base.PanelState.点胶完成), (80.0, UnitObject_Base.PanelState.固化未OK) }, lamp);
        }

        [Fact]
        public void UV_S_MarksAPanelThatLostVacuumNG()
        {
            DispensingEx d = NewXyz(UV: true);
            d.固化启用HR.Value = true;
            PanelObject panel = d.平台[0].Panel[0];
            panel.PanelState1 = UnitObject_Base.PanelState.点胶完成;
            panel.Vacuum.Valve = true;
            Host.RunUntil(() => panel.PanelState1 != UnitObject_Base.PanelState.点胶完成, () =>
            {
                d.UV_S(0, d.AxisY, true, false, true);
                // Vacuum is dropped at the same moment the lamp comes on, which ends with the
                // panel marked NG.
                if (d.UV_ON[0]) panel.Vacuum.Valve = d.UV_ON[0] = false;
            });
            Assert.Equal(UnitObject_Base.PanelState.NG, panel.PanelState1);
        }

        /// <summary>
        /// Reads the last GroupJogMove payload sent for this group as (axis, speed, target).
        /// </summary>
        private static (YKE_KIN_AXIS, double, double) Jogged(DispensingEx d) => ((YKE_KIN_AXIS, double, double))ProCon.Received[("YKM_GroupJogMove", d.GroupIndex)];

        [Fact]
        public void JOG_StepsOnPress_MovesOnWhileHeld_StopsOnRelease()
        {
            DispensingEx d = NewXyz();
            d.AxisX.Jog_Fast = 30;
            d.AxisX.Jog_Slow = 3;
            // The card reports TCP x = 12.5; this is the starting point for both targets below.
            YK_Controler.DisBase.Bit_Base[d.GroupIndex].GroupStatusKin.tcp_position.x = 12.5;
            d.JogX_P = true;
            Host.Scan(() => d.JOG(true));
            // The first press sends speed 30 with target 12.5 + 0.01 = 12.51.
            Assert.Equal((YKE_KIN_AXIS.X, 30, 12.51), Jogged(d));
            Host.Run(20, () => d.JOG(true));
            // Held for 20 scans, it sends speed 3 with target 12.5 + 1000 = 1012.5, and no stop
            // has been sent.
            Assert.Equal((YKE_KIN_AXIS.X, 3, 1012.5), Jogged(d));
            Assert.False(ProCon.Received.ContainsKey(("YKM_GroupJogStop", d.GroupIndex)));
            d.JogX_P = false;
            Host.Scan(() => d.JOG(true));
            Assert.True(ProCon.Received.ContainsKey(("YKM_GroupJogStop", d.GroupIndex)));
        }

        [Fact]
        public void JOG_FlipsTheStepOfC()
        {
            DispensingEx d = NewXyz();
            d.AxisC = Host.Axis(5);
            YK_Controler.DisBase.Bit_Base[d.GroupIndex].GroupStatusKin.tcp_position.c = 90;
            d.JogC_P = true;
            // With second argument 1, a positive C press from 90 targets 89 at speed 0.
            Host.Scan(() => d.JOG(true, 1));
            Assert.Equal((YKE_KIN_AXIS.C, 0, 89), Jogged(d));
        }

        /// <summary>A Y_XZC table with C on axis 5 and its coordinate-system parameters.</summary>
        private static DispensingEx ForKinematics(DispensingEx.TableMode Mode)
        {
            // The group is rebuilt after the mode and the A and C axes change, so the card gets
            // the new axis list.
            DispensingEx d = NewXyz();
            d.AxisC = Host.Axis(5);
            d.AxisA = Host.Axis(3);
            d.Mode = Mode;
            YK_Controler.Groups[(int)d.GroupIndex] = d.ToGroup();
            // Axis 0's profile gives the asserted group max_velocity of 500 and stop_dec_smooth of
            // 50.
            Host.Axis(0).MaxVelocity = 500;
            Host.Axis(0).Acc = 100;
            Host.Axis(0).Dec = 50;
            void Vector(int Offset, double X, double Y, double Z)
            {
                // Each vector is three double32 values at DT + Offset, + 1 and + 2, with four
                // decimals.
                new DoubleClass(PLC.DTBase, PLC.DT_Type.double32, (ushort)(DT + Offset), 4).Value = X;
                new DoubleClass(PLC.DTBase, PLC.DT_Type.double32, (ushort)(DT + Offset + 1), 4).Value = Y;
                new DoubleClass(PLC.DTBase, PLC.DT_Type.double32, (ushort)(DT + Offset + 2), 4).Value = Z;
            }
            Vector(134, 2, 0, 0);
            Vector(137, 0, 0, 2);
            Vector(140, 2, 0, 0);
            Vector(143, 0, 0.3, 0.4);
            Vector(146, 0, 0, 3);
            // Three float32 values 5, 6 and 7 at DT + 128, 130 and 132.
            for (int i = 0; i < 3; i++) new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(DT + 128 + 2 * i), 3).Value = 5 + i;
            d.L基准X[0].Value = 100;
            d.L基准Y[0].Value = 50;
            d.L基准Z[0].Value = 10;
            d.LZ相机位置.Value = 5;
            d.L校准位置X.Value = 1;
            d.L校准位置Y.Value = 2;
            return d;
        }

        private static void AssertPoint(double X, double Y, double Z, YKS_POINT3 Actual)
        {
            // Compares each coordinate to six decimal places.
            Assert.Equal(X, Actual.x, 6);
            Assert.Equal(Y, Actual.y, 6);
            Assert.Equal(Z, Actual.z, 6);
        }

        [Fact]
        public void Set_Inv_SendsTheY_XZCKinematicsToTheCard()
        {
            DispensingEx d = ForKinematics(DispensingEx.TableMode.Y_XZC);
            d.MoveOffset.X[1] = 0.5;
            // The tool position arrives as (-0.5, 0, 2): the X offset 0.5 is sent negated and Z 2
            // unchanged.
            d.MoveOffset.Z[1] = 2;
            // Set_Inv(1) reports success and selects offset slot 1, so MoveOffset.Num becomes 1.
            Assert.True(d.Set_Inv(1));
            YKS_GroupKin005Config kin = (YKS_GroupKin005Config)ProCon.Received[("YKM_GroupSetKin005", d.GroupIndex)];
            AssertPoint(0, 0, 1, kin.c_direction);
            AssertPoint(1, 0, 0, kin.x_direction);
            // Directions arrive at unit length, for example (0, 0.6, -0.8).
            AssertPoint(0, 0.6, -0.8, kin.y_direction);
            AssertPoint(0, 0, 1, kin.z_direction);
            // Selecting calibration 1 changes the centre from the (-100, 50, 15) that the
            // no-argument call gives in the next test.
            AssertPoint(-1, 52, 15, kin.c_axis_center);
            AssertPoint(4, 58, 22, kin.zero_position);
            YKS_GroupToolConfig tool = (YKS_GroupToolConfig)ProCon.Received[("YKM_GroupSetTool", d.GroupIndex)];
            AssertPoint(-0.5, 0, 2, tool.position);
            YKS_GroupProfile profile = (YKS_GroupProfile)ProCon.Received[("YKM_SetGroupProfile", d.GroupIndex)];
            Assert.Equal((500, 1000, 50, 3000), (profile.max_velocity, profile.stop_dec_emg, profile.stop_dec_smooth, profile.stop_dec_jerk));
            // The interpolation mask is bits 0, 1, 2, 3 and 5, which sum to 47.
            Assert.Equal(1u + 2 + 4 + 8 + 32, (uint)ProCon.Received[("YKM_SetGroupInterAxis", d.GroupIndex)]);
            Assert.Equal(1, d.MoveOffset.Num);
        }

        [Fact]
        public void Set_Inv_UsesTheBaseCentreUnlessCalibrationIsSelected()
        {
            DispensingEx d = ForKinematics(DispensingEx.TableMode.Y_XZC);
            d.Set_Inv();
            YKS_GroupKin005Config kin = (YKS_GroupKin005Config)ProCon.Received[("YKM_GroupSetKin005", d.GroupIndex)];
            AssertPoint(-100, 50, 15, kin.c_axis_center);
        }

        [Fact]
        public void Set_Inv_ChoosesTheFiveAxisModelByIsModeAxisA()
        {
            DispensingEx d = ForKinematics(DispensingEx.TableMode.XYZAC);
            // IsModeAxisA is true by default, so XYZAC sends the Kin002 model with an A direction.
            d.Set_Inv();
            YKS_GroupKin002Config a = (YKS_GroupKin002Config)ProCon.Received[("YKM_GroupSetKin002", d.GroupIndex)];
            AssertPoint(1, 0, 0, a.a_direction);
            AssertPoint(5, 6, -7, a.c_axis_point);
            AssertPoint(-100, 50, 15, a.zero_position);
            // Clearing it switches the same mode to Kin003 with a B direction.
            d.IsModeAxisA = false;
            d.Set_Inv();
            YKS_GroupKin003Config b = (YKS_GroupKin003Config)ProCon.Received[("YKM_GroupSetKin003", d.GroupIndex)];
            AssertPoint(1, 0, 0, b.b_direction);
        }

        [Fact]
        public void StopAllAxis_StopsEveryMovingAxis()
        {
            DispensingEx d = NewXyz();
            d.AxisY.DotPosition[3] = 40;
            // Starts a move to point 3 (40); StopAllAxis comes before any scan can advance it.
            YK_Controler.DotMove(d.AxisY, 3);
            d.StopAllAxis();
            Host.Scan(() => { });
            // After one scan Y is idle and still at 0.
            Assert.Equal((false, 0), (d.AxisY.Busy, d.AxisY.Position));
        }

        [Fact]
        public void SetAxisC_Modulo_SendsTheTurnOfC()
        {
            DispensingEx d = NewXyz();
            d.AxisC = Host.Axis(5);
            d.AxisC.Subdivide = 3600;
            // Enabling sends enable and half_turn as true, with the axis Subdivide 3600 as the
            // encoder count per turn.
            d.SetAxisC_Modulo(true);
            YKS_AxisProfileModulo on = (YKS_AxisProfileModulo)ProCon.Received[("YKM_SetAxisProfileModulo", 5u)];
            Assert.Equal((YKE_BOOL.YKD_TRUE, YKE_BOOL.YKD_TRUE, 3600u), (on.enable, on.half_turn, on.single_encoder_count));
            d.SetAxisC_Modulo(false);
            // Disabling sends enable and half_turn as false on the same axis 5 key.
            YKS_AxisProfileModulo off = (YKS_AxisProfileModulo)ProCon.Received[("YKM_SetAxisProfileModulo", 5u)];
            Assert.Equal((YKE_BOOL.YKD_FALSE, YKE_BOOL.YKD_FALSE), (off.enable, off.half_turn));
        }

        [Fact]
        public void MoveOffset_InitZeroesAndNumSelectsTheSlot()
        {
            DispensingEx d = NewXyz();
            List<DispensingEx> changes = new List<DispensingEx>();
            d.NumChange += changes.Add;
            d.MoveOffset.X[1] = 4;
            d.MoveOffset.Num = 1;
            // Num is written twice with the same value 1.
            d.MoveOffset.Num = 1;
            // CurrentX reads X at the selected slot: X[1] = 4.
            Assert.Equal(4, d.MoveOffset.CurrentX);
            d.MoveOffset.Init();
            Assert.Equal((0, 0), (d.MoveOffset.X[1], d.MoveOffset.Num));
            // Over the two writes and the Init, NumChange reports the table twice.
            Assert.Equal(new[] { d, d }, changes);
        }
    }
}
