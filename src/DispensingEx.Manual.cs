/*
 * Handles manual moves of a dispensing unit's platform axes to their taught points. PTMan first
 * builds a cylinder interlock for each side from the two loader units. It then picks a single-Y or
 * dual-Y layout and, for each TableMode, calls YK_Controler.Dot_PRun for the 取料 and 放料 points, and
 * on UV machines the 固化 point. Each call is gated by a shared chain of mode, door, homing and idle
 * conditions, and takes the matching 位置X flag as its last argument. After each call the matching
 * 位置Y flag is overwritten with the axis DotFlag result for that point. The field array N holds the
 * target chosen for a separate curing-platform axis, so that choice carries over between calls.
 */
using PLCEx.Data;
using PLCEx.YKM;
using PLCEx.Data.Main;
using PLCEx.Data.Mem;

namespace PLCEx.DispensingEx
{
    public partial class DispensingEx
    {
        /// <summary>
        /// The method returns nothing. Its only effects are the Dot_PRun calls, the writes to the
        /// 位置Y flags and the writes to N. Every interlock term is rebuilt from current inputs on
        /// each call, and within this method only N carries a decision from one call to the next.
        /// </summary>
        public virtual void PTMan()
        {
            // Index 0 gates moves on side 0 and index 1 gates moves on side 1. A side counts as
            // safe only when the door is closed and neither loader unit 上料[0] nor 上料[1] blocks it.
            bool[] 气缸安全 = new bool[2];
            //气缸安全
            if (IsDoubleY)
            {
                // A loader blocks side 0 when it exists, its Cylinder[0] is not Off, and DotFlag
                // on its loader axis, called with its 上料AxisNum point and PlatformWidth, returns
                // true. Because && and || short-circuit, a null loader or an Off cylinder makes
                // that term true without reading 上料Axis at all.
                气缸安全[0] = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0], PlatformWidth)) && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1], PlatformWidth)) && PLC.DoorClose[ProgramNum, UnitNum];
                // Side 1 runs the same test against the next point, 上料AxisNum[i] + 1. For example,
                // with 上料AxisNum[0] = 4, side 0 checks loader 0 at point 4 and side 1 checks it at
                // point 5.
                气缸安全[1] = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0] + 1, PlatformWidth)) && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1] + 1, PlatformWidth)) && PLC.DoorClose[ProgramNum, UnitNum];
            }
            else
            {
                气缸安全[0] = (上料[0] == null || 上料[0].Cylinder[0].Off || !上料Axis[0].DotFlag(上料AxisNum[0], PlatformWidth)) && (上料[1] == null || 上料[1].Cylinder[0].Off || !上料Axis[1].DotFlag(上料AxisNum[1], PlatformWidth)) && PLC.DoorClose[ProgramNum, UnitNum];
                // With one Y axis, the moves below read only index 0, so index 1 is left true.
                气缸安全[1] = true;
            }
            // The layout depends on both the AxisYx count and IsDoubleY. A mismatch matches
            // neither branch and no axis is commanded: for example, IsDoubleY with a count other
            // than 2, or a single-Y setup whose AxisYx is not empty.
            if (AxisYx.Count == 0 && !IsDoubleY)
            {
                switch (Mode)
                {
                    case TableMode.XY:
                    case TableMode.XYZ:
                    case TableMode.Y_XZC:
                        // Passing this gate needs all of: manual mode, closed door, homing done,
                        // no dispensing, camera or wipe activity, both calibration flags clear, a
                        // safe cylinder on side 0, and AxisZ.Position no greater than the 等待 entry
                        // of AxisZ.DotPosition. If any term is false, the gating argument is
                        // false.
                        YK_Controler.Dot_PRun(AxisY, AxisPosNum.取料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 取料位置X[0].Value);
                        // The feedback flag comes from DotFlag alone, not from the request flag or
                        // the gate result.
                        取料位置Y[0].Value = AxisY.DotFlag(AxisPosNum.取料.Value);
                        YK_Controler.Dot_PRun(AxisY, AxisPosNum.放料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 放料位置X[0].Value);
                        放料位置Y[0].Value = AxisY.DotFlag(AxisPosNum.放料.Value);
                        // Curing points are handled only when IsUV is set. The axis moved is the Y
                        // axis itself when 平台[0].Axiss is null, and otherwise the card axis named
                        // by 平台[0].Axiss[0].
                        if (IsUV)
                        {
                            if (平台[0].Axiss == null)
                            {
                                YK_Controler.Dot_PRun(AxisY, AxisPosNum.固化.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 固化位置X[0].Value);
                                固化位置Y[0].Value = AxisY.DotFlag(AxisPosNum.固化.Value);
                            }
                            else
                            {
                                // When PLC.DF returns true for the 固化 request flag, the target
                                // toggles. If the platform axis is at 等待, the target becomes 固化;
                                // anywhere else, including mid-travel or already at 固化, it becomes
                                // 等待. Example: axis at 等待, DF true gives N[0] = 固化; later, with
                                // the axis at 固化, DF true again gives N[0] = 等待. Between such
                                // events N[0] keeps its last value.
                                if (PLC.DF(固化位置X[0].Value))
                                {
                                    if (YK_Controler.Card.Axis[平台[0].Axiss[0]].DotFlag(AxisPosNum.等待.Value))
                                    {
                                        N[0] = AxisPosNum.固化.Value;
                                    }
                                    else
                                    {
                                        N[0] = AxisPosNum.等待.Value;
                                    }
                                }
                                // This platform-axis move has no cylinder or Z-height terms. It is
                                // gated only by mode, door, homing and the idle flags, and it
                                // always targets whatever N[0] currently holds.
                                YK_Controler.Dot_PRun(YK_Controler.Card.Axis[平台[0].Axiss[0]], N[0], PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false, 固化位置X[0].Value);
                                // The flag checks only the 固化 point, so it reads false while the
                                // platform sits at 等待.
                                固化位置Y[0].Value = YK_Controler.Card.Axis[平台[0].Axiss[0]].DotFlag(AxisPosNum.固化.Value);
                            }
                        }
                        break;
                    case TableMode.XYZAC:
                        // The three-axis overload sends AxisY, AxisA and AxisC to the same
                        // numbered point under the same gate as the Y-only modes.
                        YK_Controler.Dot_PRun(AxisY, AxisA, AxisC, AxisPosNum.取料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 取料位置X[0].Value);
                        // The flag is true only when all three axes report DotFlag at 取料; any one
                        // axis off the point makes it false.
                        取料位置Y[0].Value = AxisY.DotFlag(AxisPosNum.取料.Value) && AxisA.DotFlag(AxisPosNum.取料.Value) && AxisC.DotFlag(AxisPosNum.取料.Value);
                        YK_Controler.Dot_PRun(AxisY, AxisA, AxisC, AxisPosNum.放料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 放料位置X[0].Value);
                        放料位置Y[0].Value = AxisY.DotFlag(AxisPosNum.放料.Value) && AxisA.DotFlag(AxisPosNum.放料.Value) && AxisC.DotFlag(AxisPosNum.放料.Value);
                        if (IsUV)
                        {
                            if (平台[0].Axiss == null)
                            {
                                YK_Controler.Dot_PRun(AxisY, AxisA, AxisC, AxisPosNum.固化.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 固化位置X[0].Value);
                                // Here the curing flag is taken from AxisY alone, while the 取料 and
                                // 放料 flags above combine Y, A and C.
                                固化位置Y[0].Value = AxisY.DotFlag(AxisPosNum.固化.Value);
                            }
                            else
                            {
                                // This uses the same 等待/固化 toggle as the Y-only modes, held in
                                // N[0].
                                if (PLC.DF(固化位置X[0].Value))
                                {
                                    if (YK_Controler.Card.Axis[平台[0].Axiss[0]].DotFlag(AxisPosNum.等待.Value))
                                    {
                                        N[0] = AxisPosNum.固化.Value;
                                    }
                                    else
                                    {
                                        N[0] = AxisPosNum.等待.Value;
                                    }
                                }
                                // As in the Y-only modes, the platform move leaves out 气缸安全 and
                                // the Z-height check.
                                YK_Controler.Dot_PRun(YK_Controler.Card.Axis[平台[0].Axiss[0]], N[0], PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false, 固化位置X[0].Value);
                                固化位置Y[0].Value = YK_Controler.Card.Axis[平台[0].Axiss[0]].DotFlag(AxisPosNum.固化.Value);
                            }
                        }
                        break;
                    // In single-Y layout, XYZABC commands nothing here. Any Mode not listed falls
                    // through the switch the same way.
                    case TableMode.XYZABC:
                        break;
                }
            }
            else if (AxisYx.Count == 2 && IsDoubleY)
            {
                // Each side uses its own axes (AxisYx[i], plus AxisAx[i] and AxisCx[i] in XYZAC),
                // its own flags at index i and its own 气缸安全[i]. The Z-height check and both
                // calibration flags are shared by the two sides.
                switch (Mode)
                {
                    case TableMode.XY:
                    case TableMode.XYZ:
                    case TableMode.Y_XZC:
                        // Side 0 is gated by 气缸安全[0] and reads 取料位置X[0].
                        YK_Controler.Dot_PRun(AxisYx[0], AxisPosNum.取料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 取料位置X[0].Value);
                        取料位置Y[0].Value = AxisYx[0].DotFlag(AxisPosNum.取料.Value);
                        YK_Controler.Dot_PRun(AxisYx[0], AxisPosNum.放料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 放料位置X[0].Value);
                        放料位置Y[0].Value = AxisYx[0].DotFlag(AxisPosNum.放料.Value);
                        // Side 1 repeats the side 0 pattern against 气缸安全[1], so a loader that
                        // blocks one side stops only that side's Y moves.
                        YK_Controler.Dot_PRun(AxisYx[1], AxisPosNum.取料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[1] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 取料位置X[1].Value);
                        取料位置Y[1].Value = AxisYx[1].DotFlag(AxisPosNum.取料.Value);
                        YK_Controler.Dot_PRun(AxisYx[1], AxisPosNum.放料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[1] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 放料位置X[1].Value);
                        放料位置Y[1].Value = AxisYx[1].DotFlag(AxisPosNum.放料.Value);
                        // Each side's curing target is resolved on its own. A null 平台[i].Axiss
                        // sends AxisYx[i] to 固化; otherwise 平台[i].Axiss[0] toggles through N[i].
                        if (IsUV)
                        {
                            if (平台[0].Axiss == null)
                            {
                                YK_Controler.Dot_PRun(AxisYx[0], AxisPosNum.固化.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 固化位置X[0].Value);
                                固化位置Y[0].Value = AxisYx[0].DotFlag(AxisPosNum.固化.Value);
                            }
                            else
                            {
                                // The toggle for side 0 here matches the single-Y case and writes
                                // N[0].
                                if (PLC.DF(固化位置X[0].Value))
                                {
                                    if (YK_Controler.Card.Axis[平台[0].Axiss[0]].DotFlag(AxisPosNum.等待.Value))
                                    {
                                        N[0] = AxisPosNum.固化.Value;
                                    }
                                    else
                                    {
                                        N[0] = AxisPosNum.等待.Value;
                                    }
                                }
                                YK_Controler.Dot_PRun(YK_Controler.Card.Axis[平台[0].Axiss[0]], N[0], PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false, 固化位置X[0].Value);
                                固化位置Y[0].Value = YK_Controler.Card.Axis[平台[0].Axiss[0]].DotFlag(AxisPosNum.固化.Value);
                            }
                            // Side 1 checks 平台[1] separately, so one side can use a platform axis
                            // while the other moves its Y axis.
                            if (平台[1].Axiss == null)
                            {
                                YK_Controler.Dot_PRun(AxisYx[1], AxisPosNum.固化.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[1] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 固化位置X[1].Value);
                                固化位置Y[1].Value = AxisYx[1].DotFlag(AxisPosNum.固化.Value);
                            }
                            else
                            {
                                // Side 1 uses N[1] and its own request flag, so the two platforms
                                // alternate independently of each other.
                                if (PLC.DF(固化位置X[1].Value))
                                {
                                    if (YK_Controler.Card.Axis[平台[1].Axiss[0]].DotFlag(AxisPosNum.等待.Value))
                                    {
                                        N[1] = AxisPosNum.固化.Value;
                                    }
                                    else
                                    {
                                        N[1] = AxisPosNum.等待.Value;
                                    }
                                }
                                // As on side 0, this move leaves out 气缸安全[1] and the Z-height
                                // check.
                                YK_Controler.Dot_PRun(YK_Controler.Card.Axis[平台[1].Axiss[0]], N[1], PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false, 固化位置X[1].Value);
                                固化位置Y[1].Value = YK_Controler.Card.Axis[平台[1].Axiss[0]].DotFlag(AxisPosNum.固化.Value);
                            }
                        }
                        break;
                    case TableMode.XYZAC:
                        // Side 0 moves AxisYx[0], AxisAx[0] and AxisCx[0] as a group, and the
                        // feedback below needs all three at the point.
                        YK_Controler.Dot_PRun(AxisYx[0], AxisAx[0], AxisCx[0], AxisPosNum.取料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 取料位置X[0].Value);
                        取料位置Y[0].Value = AxisYx[0].DotFlag(AxisPosNum.取料.Value) && AxisAx[0].DotFlag(AxisPosNum.取料.Value) && AxisCx[0].DotFlag(AxisPosNum.取料.Value);
                        YK_Controler.Dot_PRun(AxisYx[0], AxisAx[0], AxisCx[0], AxisPosNum.放料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 放料位置X[0].Value);
                        放料位置Y[0].Value = AxisYx[0].DotFlag(AxisPosNum.放料.Value) && AxisAx[0].DotFlag(AxisPosNum.放料.Value) && AxisCx[0].DotFlag(AxisPosNum.放料.Value);
                        // Side 1's group is gated by 气缸安全[1] and reads the index-1 request flags.
                        YK_Controler.Dot_PRun(AxisYx[1], AxisAx[1], AxisCx[1], AxisPosNum.取料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[1] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 取料位置X[1].Value);
                        取料位置Y[1].Value = AxisYx[1].DotFlag(AxisPosNum.取料.Value) && AxisAx[1].DotFlag(AxisPosNum.取料.Value) && AxisCx[1].DotFlag(AxisPosNum.取料.Value);
                        YK_Controler.Dot_PRun(AxisYx[1], AxisAx[1], AxisCx[1], AxisPosNum.放料.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[1] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 放料位置X[1].Value);
                        放料位置Y[1].Value = AxisYx[1].DotFlag(AxisPosNum.放料.Value) && AxisAx[1].DotFlag(AxisPosNum.放料.Value) && AxisCx[1].DotFlag(AxisPosNum.放料.Value);
                        // The curing logic matches the Y-only dual layout, with the three-axis
                        // overload used only when a side has no platform axis.
                        if (IsUV)
                        {
                            if (平台[0].Axiss == null)
                            {
                                YK_Controler.Dot_PRun(AxisYx[0], AxisAx[0], AxisCx[0], AxisPosNum.固化.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[0] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 固化位置X[0].Value);
                                // This curing flag reads AxisYx[0] alone, unlike the 取料 and 放料
                                // flags above.
                                固化位置Y[0].Value = AxisYx[0].DotFlag(AxisPosNum.固化.Value);
                            }
                            else
                            {
                                // The toggle for side 0 is held in N[0], as in the other modes.
                                if (PLC.DF(固化位置X[0].Value))
                                {
                                    if (YK_Controler.Card.Axis[平台[0].Axiss[0]].DotFlag(AxisPosNum.等待.Value))
                                    {
                                        N[0] = AxisPosNum.固化.Value;
                                    }
                                    else
                                    {
                                        N[0] = AxisPosNum.等待.Value;
                                    }
                                }
                                YK_Controler.Dot_PRun(YK_Controler.Card.Axis[平台[0].Axiss[0]], N[0], PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false, 固化位置X[0].Value);
                                固化位置Y[0].Value = YK_Controler.Card.Axis[平台[0].Axiss[0]].DotFlag(AxisPosNum.固化.Value);
                            }
                            if (平台[1].Axiss == null)
                            {
                                YK_Controler.Dot_PRun(AxisYx[1], AxisAx[1], AxisCx[1], AxisPosNum.固化.Value, PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false && 气缸安全[1] && AxisZ.Position <= AxisZ.DotPosition[AxisPosNum.等待.Value], 固化位置X[1].Value);
                                // This curing flag reads AxisYx[1] alone.
                                固化位置Y[1].Value = AxisYx[1].DotFlag(AxisPosNum.固化.Value);
                            }
                            else
                            {
                                // The toggle for side 1 is held in N[1], independent of side 0.
                                if (PLC.DF(固化位置X[1].Value))
                                {
                                    if (YK_Controler.Card.Axis[平台[1].Axiss[0]].DotFlag(AxisPosNum.等待.Value))
                                    {
                                        N[1] = AxisPosNum.固化.Value;
                                    }
                                    else
                                    {
                                        N[1] = AxisPosNum.等待.Value;
                                    }
                                }
                                // The platform axis for side 1 takes N[1] and is gated without
                                // 气缸安全[1] or the Z-height check.
                                YK_Controler.Dot_PRun(YK_Controler.Card.Axis[平台[1].Axiss[0]], N[1], PLC.Manual[ProgramNum, UnitNum] && PLC.DoorClose[ProgramNum, UnitNum] && PLC.回零完成[ProgramNum, UnitNum] && 点胶运行 == false && 相机运行 == false && 擦胶运行 == false && 校准运行[0] == false && 校准运行[1] == false, 固化位置X[1].Value);
                                固化位置Y[1].Value = YK_Controler.Card.Axis[平台[1].Axiss[0]].DotFlag(AxisPosNum.固化.Value);
                            }
                        }
                        break;
                    // In dual-Y layout, XYZABC also commands nothing, as does any Mode not listed.
                    case TableMode.XYZABC:
                        break;
                }
            }
        }
    }
}
