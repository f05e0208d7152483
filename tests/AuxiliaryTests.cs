/*
 * Checks pure helpers with worked numbers: the Calculate stick and arm operations, which turn
 * vision-corrected points about a centre and subtract them; InterlockArcClass's mapping of bits
 * and panel states onto PLC.LW words; SaveNode's handling of its child list; and Point6D's
 * arithmetic, norms, tolerant equality and text form. The stick and arm tests reuse the Platform
 * and Stick corrections and compare results through Near. Only the interlock test touches shared
 * PLC memory, so only it calls Host.Reset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PLCEx.Data;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.DispensingEx;
using Xunit;
using Aux = PLCEx.DispensingEx.Auxiliary.Calculate;
using IL = PLCEx.DispensingEx.InterlockArcClass;
using P6 = Garretor.Motion.TrajectoryPlannings.GroupPlanner.Point6D;
using State = PLCEx.Data.Main.BaseStructure.UnitObject_Base.PanelState;

namespace Dispensing.Tests
{
    public class AuxiliaryTests
    {
        private static XYPosition XY(double X, double Y) => new XYPosition { X = X, Y = Y };

        /// <summary>
        /// IsCalculateComplete defaults to true; passing false marks the vision result as not
        /// computed, which the failure theories use to make a step fail.
        /// </summary>
        private static CCDPosition Ccd(double X, double Y, double C, bool Complete = true) =>
            new CCDPosition { XYC = new XYCPosition(X, Y, C), IsCalculateComplete = Complete };

        /// <summary>
        /// Nine decimal places absorb rounding from the turns; the expected C values below are in
        /// degrees (180, 90) although the angles passed in are radians.
        /// </summary>
        private static void Near(double X, double Y, double C, XYCPosition R)
        {
            Assert.Equal(X, R.X, 9);
            Assert.Equal(Y, R.Y, 9);
            Assert.Equal(C, R.C, 9);
        }

        // Platform (10,0) by (1,2,π) -> (-9,2); stick (0,5) by (3,4,π/2) -> (-2,4).
        private static readonly CCDPosition Platform = Ccd(1, 2, Math.PI), Stick = Ccd(3, 4, Math.PI / 2);

        // stick (-2,4) turned about (1,1) by π/2 - π/2 + π = π -> (4,-2)
        [Fact]
        public void OperationStickPos_TurnsStickPointAndSubtracts()
        {
            XYCPosition r = new XYCPosition();
            Assert.Equal(ResultType.Finish, Aux.OperationStickPos(Platform, XY(10, 0), Stick, XY(0, 5), XY(1, 1), Math.PI / 2, ref r));
            // (-9,2) minus the turned stick point (4,-2) gives (-13,4), and the total turn π is
            // expected as 180.
            Near(-13, 4, 180, r);
        }

        // platform (-9,2) turned about (1,1) by π + π/2 - π = π/2 -> (0,-9)
        [Fact]
        public void OperationStickPosP_TurnsPlatformPointAndSubtracts()
        {
            XYCPosition r = new XYCPosition();
            Assert.Equal(ResultType.Finish, Aux.OperationStickPosP(Platform, XY(10, 0), Stick, XY(0, 5), XY(1, 1), Math.PI, ref r));
            // The turned platform point (0,-9) minus the stick point (-2,4) gives (2,-13), and the
            // turn π/2 is expected as 90.
            Near(2, -13, 90, r);
        }

        // panel (10,0) by (1,2,π/2) -> (1,12); arm (5,5)+(3,0) turned about (5,5) by π/2 -> (5,8)
        [Fact]
        public void OperationArmPos_TurnsArmPointAboutItsCentre()
        {
            Assert.Equal(ResultType.Finish, Aux.OperationArmPos(XY(10, 0), Ccd(1, 2, Math.PI / 2), XY(3, 0), XY(5, 5), out XYCPosition r));
            // The turned arm point (5,8) minus the panel point (1,12) gives (4,-4); the panel
            // angle π/2 is expected as 90.
            Near(4, -4, 90, r);
        }

        /// <summary>
        /// Both variants, each with one bad input: an uncomputed platform or stick correction, or a
        /// NaN angle; the other inputs are the good ones used above.
        /// </summary>
        [Theory]
        [InlineData(false, "platform")]
        [InlineData(false, "stick")]
        [InlineData(false, "angle")]
        [InlineData(true, "platform")]
        [InlineData(true, "stick")]
        [InlineData(true, "angle")]
        public void OperationStickPos_FailedStepLeavesResult(bool P, string Fault)
        {
            CCDPosition platform = Fault == "platform" ? Ccd(1, 2, 0, false) : Platform;
            CCDPosition stick = Fault == "stick" ? Ccd(3, 4, 0, false) : Stick;
            double angle = Fault == "angle" ? double.NaN : 0;
            // (7,8,9) is a sentinel: the result goes in by ref, so a failing call must return Fail
            // and leave it as it was.
            XYCPosition r = new XYCPosition(7, 8, 9);
            ResultType res = P
                ? Aux.OperationStickPosP(platform, XY(10, 0), stick, XY(0, 5), XY(1, 1), angle, ref r)
                : Aux.OperationStickPos(platform, XY(10, 0), stick, XY(0, 5), XY(1, 1), angle, ref r);
            Assert.Equal(ResultType.Fail, res);
            Assert.Equal(new[] { 7.0, 8, 9 }, new[] { r.X, r.Y, r.C });
        }

        /// <summary>
        /// Here the result is an out parameter, so on failure it is expected to be zeroed rather
        /// than kept; one case has an uncomputed correction, the other a NaN arm centre.
        /// </summary>
        [Theory]
        [InlineData(false, 5)]
        [InlineData(true, double.NaN)]
        public void OperationArmPos_FailedStepZeroesResult(bool Complete, double ArmCenX)
        {
            ResultType res = Aux.OperationArmPos(XY(10, 0), Ccd(1, 2, 1, Complete), XY(3, 0), XY(ArmCenX, 5), out XYCPosition r);
            Assert.Equal(ResultType.Fail, res);
            Assert.Equal(new[] { 0.0, 0, 0 }, new[] { r.X, r.Y, r.C });
        }

        [Fact]
        public void InterlockArcClass_BitsAndStatesSitAtStationWords()
        {
            // LW words are compared whole below, so bits left by another test would spoil the
            // values.
            Host.Reset();
            IL i = new IL(10, 10, IL.DisNo.C);
            // One bit is set through the indexer and another written straight into the word, so
            // both directions of the mapping are checked; with these constructor arguments the
            // transport words sit at LW 210 and 211 and the dispensing ones at 2010 to 2012.
            i[IL.Transport_BType.OutSafety2] = true;
            PLC.LW[210][2] = true;
            i.TransportPanelState = State.NG;
            i[IL.Dis_BType.Alm] = true;
            PLC.LW[2010][8] = true;
            i.DisPanelState1 = State.固化OK;
            PLC.LW[2012].U = 101;

            // OutSafety2 is expected as bit 7, and the directly written bit 2 reads back as
            // InSafety1; the NG state is expected as 100 in the next word.
            Assert.Equal(1 << 7 | 1 << 2, PLC.LW[210].U);
            Assert.True(i[IL.Transport_BType.InSafety1]);
            Assert.Equal(100, PLC.LW[211].U);
            // Alm is expected as bit 9 and bit 8 reads as Enable; 固化OK is written as 5, and the
            // raw value 101 in the third word reads as CCDDetection_OK.
            Assert.Equal(1 << 9 | 1 << 8, PLC.LW[2010].U);
            Assert.True(i[IL.Dis_BType.Enable]);
            Assert.Equal(5, PLC.LW[2011].U);
            Assert.Equal(State.CCDDetection_OK, i.DisPanelState2);
            // Clearing OutSafety2 must change only its own bit, leaving bit 2.
            i[IL.Transport_BType.OutSafety2] = false;
            Assert.Equal(1 << 2, PLC.LW[210].U);
        }

        [Fact]
        public void SaveNode_CopiesTheChildList()
        {
            List<SaveNode> kids = new List<SaveNode> { new SaveNode("a", "A", 1, true) };
            SaveNode n = new SaveNode("p", "P", null, kids, true);
            // Adding after construction must not reach n.Nodes, so the constructor is expected to
            // copy the list rather than keep it.
            kids.Add(new SaveNode("b", "B", 2, true));
            Assert.NotSame(kids, n.Nodes);
            Assert.Equal(new[] { "a" }, n.Nodes.ConvertAll(k => k.Name));
        }

        [Fact]
        public void SaveNode_TakesNullChildListAsEmpty()
        {
            Assert.Empty(new SaveNode("p", "P", null, null, false).Nodes);
        }

        [Fact]
        public void Point6D_Arithmetic()
        {
            P6 a = new P6(1, 2, 3, 4, 5, 6), b = new P6(2, 3, 5, 7, 11, 13);
            Assert.Equal(new double[] { 3, 5, 8, 11, 16, 19 }, (a + b).ToArray());
            Assert.Equal(new double[] { -1, -1, -2, -3, -6, -7 }, (a - b).ToArray());
            Assert.Equal(new double[] { 2, 4, 6, 8, 10, 12 }, (2 * a).ToArray());
            Assert.Equal(new double[] { 3, 6, 9, 12, 15, 18 }, (a * 3).ToArray());
            // The product of two points is taken element by element: 1·2, 2·3, 3·5, 4·7, 5·11,
            // 6·13.
            Assert.Equal(new double[] { 2, 6, 15, 28, 55, 78 }, (a * b).ToArray());
            Assert.Equal(new double[] { 0.5, 1, 1.5, 2, 2.5, 3 }, (a / 2).ToArray());
        }

        [Fact]
        public void Point6D_NormsUseXYZ()
        {
            // a, b and c are 100 so that any use of them would show: the expected 2-norm is
            // √(9+16+144) = 13 and the 1-norm 3+4+12 = 19, from x, y and z only.
            P6 p = new P6(3, -4, 12, 100, 100, 100);
            Assert.Equal(13, p.Norm(), 12);
            Assert.Equal(19, p.CalculatePNorm(1), 12);
            Assert.Equal(13, p.CalculatePNorm(2), 12);
        }

        [Fact]
        public void Point6D_NegativePAndZeroDivisorThrow()
        {
            P6 p = new P6(1, 2, 3);
            Assert.Throws<ArgumentException>(() => p.CalculatePNorm(-1));
            // Double division by zero gives infinities rather than throwing, so the exception is
            // expected from an explicit check in Point6D.
            Assert.Throws<DivideByZeroException>(() => p / 0);
        }

        /// <summary>
        /// A gap of 1e-9 must count as equal and 1e-7 must not, so the tolerance lies between them;
        /// the HashSet lookup also needs equal hash codes for points that compare equal.
        /// </summary>
        [Theory]
        [InlineData(1e-9, true)]
        [InlineData(1e-7, false)]
        public void Point6D_EqualityIsTolerant(double Gap, bool Equal)
        {
            P6 a = new P6(1, 2, 3), b = new P6(1, 2 + Gap, 3);
            Assert.Equal(Equal, a == b);
            Assert.Equal(!Equal, a != b);
            Assert.Equal(Equal, a.Equals((object)b));
            Assert.Equal(Equal, new HashSet<P6> { a }.Contains(b));
        }

        [Fact]
        public void Point6D_ToStringListsSixValues()
        {
            CultureInfo old = CultureInfo.CurrentCulture;
            // The invariant culture fixes '.' as the decimal mark so it cannot clash with the ','
            // separator; CurrentCulture is per thread, so the finally restores it for later tests
            // on the same thread.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal("1,-2.5,3,4,5,6", new P6(1, -2.5, 3, 4, 5, 6).ToString());
            }
            finally
            {
                CultureInfo.CurrentCulture = old;
            }
        }
    }
}
