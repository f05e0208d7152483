/*
 * Holds the configuration and live state of one dispensing motion group: axis objects, I/O points,
 * process parameters and per-unit arrays sized for two units. Most properties keep no value in the
 * object. They read and write the element of YK_Controler.DisBase.Bit_Base selected by GroupIndex,
 * so GroupIndex must be set before any of them is touched, and the constructor sets it first.
 * Several setters write only when the value changes or passes a range check, and one can only
 * clear its flag. ToGroup reads Mode from that same slot and turns the axis fields into the
 * ordered axis-number list of a Group.
 */
using PLCEx.Data;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Mem;
using PLCEx.YKM;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using YKCat2;

namespace PLCEx.DispensingEx;

public partial class DispensingEx
{
    /// <summary>
    /// Index of this group's element in Bit_Base, set in the constructor. Every shared-memory
    /// property below uses it, and so do ToGroup and the warning clear. Two instances holding the
    /// same index read and write the same slot.
    /// </summary>
    public uint GroupIndex;

    /// <summary>
    /// Static, so it is shared by all instances. It is added to Dis.Count when an instance is
    /// built, so it must already hold the intended offset before that construction.
    /// </summary>
    public static int StartNum;

    /// <summary>
    /// Always the first number in the list ToGroup builds, in every supported mode.
    /// </summary>
    public YK_Axis AxisX;

    /// <summary>
    /// When non-null, ToGroup places its number second, right after X, and the list grows by one in
    /// every mode.
    /// </summary>
    public YK_Axis AxisCamX;

    /// <summary>
    /// Used by ToGroup only when AxisYx is empty; otherwise the AxisYx entries take the Y position
    /// instead.
    /// </summary>
    public YK_Axis AxisY;

    /// <summary>
    /// Appended by ToGroup after the Y entries in every mode except XY.
    /// </summary>
    public YK_Axis AxisZ;

    /// <summary>
    /// Its count picks the ToGroup layout. A count of 0 uses AxisY, and a count of 2, 3 or 4 puts
    /// that many numbers, in list order, in the Y position. Any other count matches no branch and
    /// leaves the zero-length array.
    /// </summary>
    public List<YK_Axis> AxisYx = new List<YK_Axis>();

    public List<YK_Axis> AxisAx = new List<YK_Axis>();

    public List<YK_Axis> AxisCx = new List<YK_Axis>();

    public List<YK_Axis> AxisExt = new List<YK_Axis>();

    /// <summary>
    /// Part of the group only in XYZAC and XYZABC, placed right after Z.
    /// </summary>
    public YK_Axis AxisA;

    /// <summary>
    /// Part of the group only in XYZABC, between A and C.
    /// </summary>
    public YK_Axis AxisB;

    /// <summary>
    /// Last number of the group in Y_XZC, XYZAC and XYZABC.
    /// </summary>
    public YK_Axis AxisC;

    public List<object> Valve = new List<object>();

    public List<YK_Y> YOut = new List<YK_Y>();

    public List<YK_YPdo> YPdo = new List<YK_YPdo>();

    public List<YK_X> XIn = new List<YK_X>();

    /// <summary>
    /// Created in the constructor, after GroupIndex is set, with this instance and the count 2.
    /// </summary>
    public MoveOffsetPosition MoveOffset;

    public double ZOffset;

    public AltimetryStatic Altimetry;

    public uint AxisMask;

    public int 圆心校准计数;

    public bool IsForceRun;

    public BoolClass Z轴等待X;

    public BoolClass Z轴等待Y;

    public BoolClass Z轴点胶X;

    public BoolClass Z轴点胶Y;

    public BoolClass 擦胶气缸Sensor;

    public BoolClass 擦胶气缸X;

    public BoolClass 擦胶气缸Y;

    public BoolClass 擦胶电机X;

    public BoolClass 擦胶电机Y;

    public BoolClass 擦胶位置X;

    public BoolClass 擦胶位置Y;

    public BoolClass 排胶位置X;

    public BoolClass 排胶位置Y;

    public BoolClass 喷液X;

    public BoolClass 喷液Y;

    public BoolClass 擦胶X;

    public BoolClass 胶阀X;

    public BoolClass 胶阀Y;

    public BoolClass 路径测试X;

    public BoolClass 出胶有效HR;

    public BoolClass 固化启用HR;

    public BoolClass FOF启用HR;

    public BoolClass Jog操作模式HR;

    public DoubleClass L间距;

    public DoubleClass L校准位置X;

    public DoubleClass L校准位置Y;

    public DoubleClass L校准位置Z;

    public DoubleClass LZ等待位置;

    public DoubleClass LZ相机位置;

    public DoubleClass LZ点胶位置;

    public DoubleClass D点胶压力;

    public DoubleClass D灌胶压力;

    public DoubleClass D拍照延时;

    public DoubleClass D固化时间;

    public DoubleClass L擦胶X;

    public DoubleClass L擦胶Z;

    public DoubleClass L排胶X;

    public DoubleClass L排胶Z;

    public DoubleClass D擦胶次数;

    public DoubleClass D擦胶距离;

    public DoubleClass D擦胶间隔;

    public DoubleClass D卷带计数;

    public DoubleClass D卷带距离;

    public DoubleClass D提醒距离;

    public DoubleClass D排胶时间;

    public DoubleClass D校准吐胶;

    public DoubleClass D喷液时间;

    public DoubleClass D喷液间隔;

    public DoubleClass U间隔;

    public XYZABCPosition_Plc L坐标系偏移;

    public XYZPosition_Plc L坐标系A轴坐标;

    public XYZPosition_Plc L坐标系C轴坐标;

    public XYZPosition_Plc S坐标系A轴向量;

    public XYZPosition_Plc S坐标系C轴向量;

    public XYZPosition_Plc S坐标系X轴向量;

    public XYZPosition_Plc S坐标系Y轴向量;

    public XYZPosition_Plc S坐标系Z轴向量;

    public DoubleClass LGroupShowX;

    public DoubleClass LGroupShowY;

    public DoubleClass LGroupShowZ;

    public DoubleClass LGroupShowA;

    public DoubleClass LGroupShowB;

    public DoubleClass LGroupShowC;

    public DoubleClass LGroupShowVel;

    public DoubleClass UAxisA;

    public DoubleClass L无尘布Show;

    public DoubleClass L点胶压力Show;

    public DoubleClass D点胶计数Show;

    public DoubleClass D点胶计时Show;

    public DoubleClass D平台计时Show;

    public bool 点胶_ON;

    public bool 喷液_ON;

    public bool 擦胶电机;

    public Cylinder 擦胶气缸;

    public bool DoubleToOne;

    public bool 相机运行;

    public bool 点胶运行;

    public bool 擦胶运行;

    public bool 擦胶暂停;

    public bool 擦胶吐胶;

    public int 擦胶计数;

    public bool 擦胶保持;

    public int AOI_MoveSelectNum = 0;

    private int MyPanleAB;

    private int MyPanleCamAB;

    public int 计数;

    public int 卷带计数;

    public double EncTemp;

    public double ClothEncReal;

    public Mem_Base16 擦胶流程;

    public Mem_Base16 相机流程;

    public Mem_Base16 点胶流程;

    public Mem_Base16 相机自动流程;

    public Mem_Base16 点胶自动流程;

    public bool IsModeAxisA = true;

    /// <summary>
    /// Three slots; each starts at the default for XYPosition, which is null if it is a class.
    /// </summary>
    public XYPosition[] 圆心临时位置 = new XYPosition[3];

    /// <summary>
    /// Jagged: only the outer array of two is created here. Each inner array stays null until it is
    /// assigned, so indexing 基准X[i][j] before that throws.
    /// </summary>
    public BoolClass[][] 基准X = new BoolClass[2][];

    public BoolClass[][] 基准Y = new BoolClass[2][];

    /// <summary>
    /// Two-element arrays like this one are indexed 0 or 1, one entry per unit. Their BoolClass
    /// elements start null.
    /// </summary>
    public BoolClass[] 检测X = new BoolClass[2];

    public BoolClass[] 检测Y = new BoolClass[2];

    public BoolClass[] 固化升降Sensor1 = new BoolClass[2];

    public BoolClass[] 固化升降Sensor2 = new BoolClass[2];

    public BoolClass[] 固化升降X = new BoolClass[2];

    public BoolClass[] 固化升降Y = new BoolClass[2];

    public BoolClass[] 固化位置X = new BoolClass[2];

    public BoolClass[] 固化位置Y = new BoolClass[2];

    public BoolClass[] UVX = new BoolClass[2];

    public BoolClass[] UVY = new BoolClass[2];

    public BoolClass[] 取料位置X = new BoolClass[2];

    public BoolClass[] 取料位置Y = new BoolClass[2];

    public BoolClass[] 放料位置X = new BoolClass[2];

    public BoolClass[] 放料位置Y = new BoolClass[2];

    public BoolClass[] 平台升降Sensor1 = new BoolClass[2];

    public BoolClass[] 平台升降Sensor2 = new BoolClass[2];

    public BoolClass[] 平台升降X = new BoolClass[2];

    public BoolClass[] 平台升降Y = new BoolClass[2];

    /// <summary>
    /// Same jagged shape as 基准X: two null inner arrays until they are assigned.
    /// </summary>
    public BoolClass[][] 平台真空Sensor = new BoolClass[2][];

    public BoolClass[][] 平台真空X = new BoolClass[2][];

    public BoolClass[][] 平台真空Y = new BoolClass[2][];

    public BoolClass[][] 平台真空Y_Out = new BoolClass[2][];

    public BoolClass[] 平台真空破坏Y = new BoolClass[2];

    public BoolClass[] FOF检测X = new BoolClass[2];

    public BoolClass[] FOF检测Y = new BoolClass[2];

    public BoolClass[] 校准X = new BoolClass[2];

    public BoolClass[] 单元启用HR = new BoolClass[2];

    /// <summary>
    /// DoubleClass elements start null, like the BoolClass arrays above.
    /// </summary>
    public DoubleClass[] L基准X = new DoubleClass[2];

    public DoubleClass[] L基准Y = new DoubleClass[2];

    public DoubleClass[] L基准Z = new DoubleClass[2];

    public DoubleClass[] L基准相对X = new DoubleClass[2];

    public DoubleClass[] L基准相对Y = new DoubleClass[2];

    public DoubleClass[] L基准相对Z = new DoubleClass[2];

    public DoubleClass[] L取料位置 = new DoubleClass[2];

    public DoubleClass[] L放料位置 = new DoubleClass[2];

    public DoubleClass[] L固化位置 = new DoubleClass[2];

    public DoubleClass[] L取料位置Offset = new DoubleClass[2];

    public DoubleClass[] L放料位置Offset = new DoubleClass[2];

    public DoubleClass[] L固化位置Offset = new DoubleClass[2];

    /// <summary>
    /// Both entries start false.
    /// </summary>
    public bool[] UV_ON = new bool[2];

    public UnitObject[] 上料 = new UnitObject[2];

    public UnitObject[] 平台 = new UnitObject[2];

    public YK_Axis[] 上料Axis = new YK_Axis[2];

    public int[] 上料AxisNum = new int[2];

    public Cylinder[] UVCylinder = new Cylinder[2];

    public bool IsUvTwo = false;

    public bool[] 校准运行 = new bool[2];

    public bool[] 点胶许可 = new bool[2];

    /// <summary>
    /// Created stopped; nothing in this code starts them.
    /// </summary>
    public Stopwatch StDJ = new Stopwatch();

    public Stopwatch StPZ = new Stopwatch();

    /// <summary>
    /// One stopwatch per unit, both created stopped. Unlike the other two-element arrays, its
    /// elements are non-null from the start.
    /// </summary>
    public Stopwatch[] StPT = new Stopwatch[2]
    {
        new Stopwatch(),
        new Stopwatch()
    };

    /// <summary>
    /// Mem_Base16 elements start null in all three arrays.
    /// </summary>
    public Mem_Base16[] 校准流程 = new Mem_Base16[2];

    public Mem_Base16[] UV自动流程 = new Mem_Base16[2];

    public Mem_Base16[] 平台自动流程 = new Mem_Base16[2];

    public ushort[] N = new ushort[2];

    public unsafe DispensingEx()
    {
        // The slot is Dis.Count plus StartNum; for example, a count of 2 and StartNum 1 give slot
        // 3. This must come first because the UpDate write on the next line indexes Bit_Base by
        // GroupIndex.
        GroupIndex = (uint)(Dis.Count + StartNum);
        // The setter compares with the slot first, so this stores true only if the slot currently
        // reads false.
        UpDate = true;
        MoveOffset = new MoveOffsetPosition(this, 2);
        // CCD_Pos is reached through a pointer, which is why the constructor is unsafe; Init runs
        // last.
        CCD_Pos->Init();
    }

    /// <summary>
    /// Builds the Group for this slot from the axis fields in a fixed order: X, then CamX if set,
    /// then AxisY or the AxisYx entries, then Z, A, B and C as the mode needs. Example: XYZAC with
    /// CamX set and three AxisYx entries gives eight numbers: X, CamX, Yx0, Yx1, Yx2, Z, A, C. Any
    /// axis the mode uses must be non-null, or reading its Num throws.
    /// </summary>
    public Group ToGroup()
    {
        // Stays zero-length when AxisYx has a count no branch matches, such as 1 or more than 4. A
        // Group is still created from it.
        uint[] axisNums = new uint[0];
        // Mode is read from shared memory on each call, so the layout follows whatever mode the
        // slot holds at that moment.
        switch (Mode)
        {
            // Planar layout with no Z. Without CamX the length is 1 plus the Y entries, for
            // example 3 when AxisYx has two entries.
            case TableMode.XY:
                if (AxisCamX == null)
                {
                    if (AxisYx.Count == 0)
                    {
                        axisNums = new uint[2] { AxisX.Num, AxisY.Num };
                    }
                    else if (AxisYx.Count == 2)
                    {
                        axisNums = new uint[3] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num };
                    }
                    else if (AxisYx.Count == 3)
                    {
                        axisNums = new uint[4] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num };
                    }
                    else if (AxisYx.Count == 4)
                    {
                        axisNums = new uint[5] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num };
                    }
                }
                else if (AxisYx.Count == 0)
                {
                    axisNums = new uint[3] { AxisX.Num, AxisCamX.Num, AxisY.Num };
                }
                else if (AxisYx.Count == 2)
                {
                    axisNums = new uint[4] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num };
                }
                else if (AxisYx.Count == 3)
                {
                    axisNums = new uint[5] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num };
                }
                else if (AxisYx.Count == 4)
                {
                    axisNums = new uint[6] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num };
                }
                break;
            // Same choices as XY, with Z appended last.
            case TableMode.XYZ:
                if (AxisCamX == null)
                {
                    if (AxisYx.Count == 0)
                    {
                        axisNums = new uint[3] { AxisX.Num, AxisY.Num, AxisZ.Num };
                    }
                    else if (AxisYx.Count == 2)
                    {
                        axisNums = new uint[4] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num };
                    }
                    else if (AxisYx.Count == 3)
                    {
                        axisNums = new uint[5] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num };
                    }
                    else if (AxisYx.Count == 4)
                    {
                        axisNums = new uint[6] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num };
                    }
                }
                else if (AxisYx.Count == 0)
                {
                    axisNums = new uint[4] { AxisX.Num, AxisCamX.Num, AxisY.Num, AxisZ.Num };
                }
                else if (AxisYx.Count == 2)
                {
                    axisNums = new uint[5] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num };
                }
                else if (AxisYx.Count == 3)
                {
                    axisNums = new uint[6] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num };
                }
                else if (AxisYx.Count == 4)
                {
                    axisNums = new uint[7] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num };
                }
                break;
            // In Y_XZC, which has no A axis, the group sends X, Y, Z and C, with the camera X axis
            // second when it is set.
            case TableMode.Y_XZC:
                if (AxisCamX == null)
                {
                    if (AxisYx.Count == 0)
                    {
                        axisNums = new uint[4] { AxisX.Num, AxisY.Num, AxisZ.Num, AxisC.Num };
                    }
                    else if (AxisYx.Count == 2)
                    {
                        axisNums = new uint[5] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num, AxisC.Num };
                    }
                    else if (AxisYx.Count == 3)
                    {
                        axisNums = new uint[6] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num, AxisC.Num };
                    }
                    else if (AxisYx.Count == 4)
                    {
                        axisNums = new uint[7] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num, AxisC.Num };
                    }
                }
                else if (AxisYx.Count == 0)
                {
                    // The camera X axis sits second, as in the XYZAC camera case.
                    axisNums = new uint[5] { AxisX.Num, AxisCamX.Num, AxisY.Num, AxisZ.Num, AxisC.Num };
                }
                else if (AxisYx.Count == 2)
                {
                    axisNums = new uint[6] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num, AxisC.Num };
                }
                else if (AxisYx.Count == 3)
                {
                    axisNums = new uint[7] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num, AxisC.Num };
                }
                else if (AxisYx.Count == 4)
                {
                    axisNums = new uint[8] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num, AxisC.Num };
                }
                break;
            // Adds Z, A and C after the Y entries; B is left out.
            case TableMode.XYZAC:
                if (AxisCamX == null)
                {
                    if (AxisYx.Count == 0)
                    {
                        axisNums = new uint[5] { AxisX.Num, AxisY.Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                    }
                    else if (AxisYx.Count == 2)
                    {
                        axisNums = new uint[6] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                    }
                    else if (AxisYx.Count == 3)
                    {
                        axisNums = new uint[7] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                    }
                    else if (AxisYx.Count == 4)
                    {
                        axisNums = new uint[8] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisYx[2].Num, AxisYx[3].Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                    }
                }
                else if (AxisYx.Count == 0)
                {
                    axisNums = new uint[6] { AxisX.Num, AxisCamX.Num, AxisY.Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                }
                else if (AxisYx.Count == 2)
                {
                    axisNums = new uint[7] { AxisX.Num, AxisCamX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num, AxisA.Num, AxisC.Num };
                }
                else if (AxisYx.Count == 3)
                {
                    axisNums = new uint[8]
                    {
                        AxisX.Num,
                        AxisCamX.Num,
                        AxisYx[0].Num,
                        AxisYx[1].Num,
                        AxisYx[2].Num,
                        AxisZ.Num,
                        AxisA.Num,
                        AxisC.Num
                    };
                }
                else if (AxisYx.Count == 4)
                {
                    axisNums = new uint[9]
                    {
                        AxisX.Num,
                        AxisCamX.Num,
                        AxisYx[0].Num,
                        AxisYx[1].Num,
                        AxisYx[2].Num,
                        AxisYx[3].Num,
                        AxisZ.Num,
                        AxisA.Num,
                        AxisC.Num
                    };
                }
                break;
            // The widest layout: with CamX and four AxisYx entries it reaches ten numbers.
            case TableMode.XYZABC:
                if (AxisCamX == null)
                {
                    if (AxisYx.Count == 0)
                    {
                        axisNums = new uint[6] { AxisX.Num, AxisY.Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num };
                    }
                    else if (AxisYx.Count == 2)
                    {
                        axisNums = new uint[7] { AxisX.Num, AxisYx[0].Num, AxisYx[1].Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num };
                    }
                    else if (AxisYx.Count == 3)
                    {
                        axisNums = new uint[8]
                        {
                            AxisX.Num,
                            AxisYx[0].Num,
                            AxisYx[1].Num,
                            AxisYx[2].Num,
                            AxisZ.Num,
                            AxisA.Num,
                            AxisB.Num,
                            AxisC.Num
                        };
                    }
                    else if (AxisYx.Count == 4)
                    {
                        axisNums = new uint[9]
                        {
                            AxisX.Num,
                            AxisYx[0].Num,
                            AxisYx[1].Num,
                            AxisYx[2].Num,
                            AxisYx[3].Num,
                            AxisZ.Num,
                            AxisA.Num,
                            AxisB.Num,
                            AxisC.Num
                        };
                    }
                }
                else if (AxisYx.Count == 0)
                {
                    axisNums = new uint[7] { AxisX.Num, AxisCamX.Num, AxisY.Num, AxisZ.Num, AxisA.Num, AxisB.Num, AxisC.Num };
                }
                else if (AxisYx.Count == 2)
                {
                    axisNums = new uint[8]
                    {
                        AxisX.Num,
                        AxisCamX.Num,
                        AxisYx[0].Num,
                        AxisYx[1].Num,
                        AxisZ.Num,
                        AxisA.Num,
                        AxisB.Num,
                        AxisC.Num
                    };
                }
                else if (AxisYx.Count == 3)
                {
                    axisNums = new uint[9]
                    {
                        AxisX.Num,
                        AxisCamX.Num,
                        AxisYx[0].Num,
                        AxisYx[1].Num,
                        AxisYx[2].Num,
                        AxisZ.Num,
                        AxisA.Num,
                        AxisB.Num,
                        AxisC.Num
                    };
                }
                else if (AxisYx.Count == 4)
                {
                    axisNums = new uint[10]
                    {
                        AxisX.Num,
                        AxisCamX.Num,
                        AxisYx[0].Num,
                        AxisYx[1].Num,
                        AxisYx[2].Num,
                        AxisYx[3].Num,
                        AxisZ.Num,
                        AxisA.Num,
                        AxisB.Num,
                        AxisC.Num
                    };
                }
                break;
            // Any TableMode value not listed above throws an exception instead of producing a
            // group.
            default:
                throw new ArgumentException("不支持的点胶平台模式.....");
        }
        // GroupIndex is passed as the group number, the same slot the properties use.
        return new Group(GroupIndex, axisNums);
    }

    public event NumChangeEventHandler NumChange;

    /// <summary>
    /// Stored as an int in the slot. The cast does not check that the int is a defined TableMode,
    /// so an unknown value first surfaces in the default branch of ToGroup.
    /// </summary>
    public unsafe TableMode Mode
    {
        get
        {
            return (TableMode)YK_Controler.DisBase.Bit_Base[(int)GroupIndex].Mode;
        }
        set
        {
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].Mode = (int)value;
        }
    }

    /// <summary>
    /// Same int-backed storage as Mode, with no range check on either get or set.
    /// </summary>
    public unsafe DisRunMode RunMode
    {
        get
        {
            return (DisRunMode)YK_Controler.DisBase.Bit_Base[(int)GroupIndex].RunMode;
        }
        set
        {
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].RunMode = (int)value;
        }
    }

    /// <summary>
    /// Reads true if the slot reports IsAlive or Busy; only when both are false does it return
    /// RunEn. The setter can only clear: writing false over a true flag stores it, and writing true
    /// is ignored.
    /// </summary>
    public unsafe bool Busy
    {
        get
        {
            // Example: IsAlive false, Busy false and RunEn true give true, so this property can be
            // true while the slot's own Busy flag is false.
            if (!YK_Controler.DisBase.Bit_Base[(int)GroupIndex].IsAlive && !YK_Controler.DisBase.Bit_Base[(int)GroupIndex].Busy)
            {
                return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].RunEn;
            }
            return true;
        }
        set
        {
            if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex].Busy != value && !value)
            {
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].Busy = value;
            }
        }
    }

    /// <summary>
    /// Written only when the value differs, which avoids storing a value that is already in place.
    /// </summary>
    public unsafe bool VisionSimulation
    {
        get
        {
            return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VisionSimulation;
        }
        set
        {
            if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VisionSimulation != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].VisionSimulation = value;
            }
        }
    }

    public unsafe bool AoiSimulation
    {
        get
        {
            return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].AoiSimulation;
        }
        set
        {
            if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex].AoiSimulation != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].AoiSimulation = value;
            }
        }
    }

    /// <summary>
    /// True while GroupStatus.warn_id is non-zero. Setting false calls ProCon.YKM_ClearGroupWarn
    /// for this group and passes its result to PLC.ErrProcess under that call's name; setting true
    /// does nothing. The getter shows the clear only once warn_id changes.
    /// </summary>
    public bool Warnning
    {
        get
        {
            return GroupStatus.warn_id != 0;
        }
        set
        {
            if (!value)
            {
                PLC.ErrProcess("YKM_ClearGroupWarn", ProCon.YKM_ClearGroupWarn(0u, GroupIndex));
            }
        }
    }

    public unsafe bool UpDate
    {
        get
        {
            return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UpDate;
        }
        set
        {
            // Compared through its own getter before writing, so setting the value it already
            // holds costs only a read.
            if (UpDate != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UpDate = value;
            }
        }
    }

    /// <summary>
    /// Accepts a value only when it is below SubNo and differs from the current one, then sets
    /// UpDate. With SubNo 3, values 0 to 2 are taken and 3 is ignored. While SubNo is 0, no value
    /// is accepted.
    /// </summary>
    public unsafe byte UseNum
    {
        get
        {
            return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UseNum;
        }
        set
        {
            if (value < SubNo && UseNum != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].UseNum = value;
                UpDate = true;
            }
        }
    }

    /// <summary>
    /// Zero is refused, so once set the value stays at least 1. Lowering it does not change a
    /// UseNum that is already at or above the new value.
    /// </summary>
    public unsafe byte SubNo
    {
        get
        {
            return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].SubNo;
        }
        set
        {
            if (value > 0)
            {
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].SubNo = value;
            }
        }
    }

    /// <summary>
    /// Read directly from the slot on each access, so it reflects the controller's current status.
    /// </summary>
    public unsafe YKS_GroupStatusBase GroupStatus => YK_Controler.DisBase.Bit_Base[(int)GroupIndex].GroupStatus;

    public unsafe YKS_GroupStatusKin GroupStatusKin => YK_Controler.DisBase.Bit_Base[(int)GroupIndex].GroupStatusKin;

    /// <summary>
    /// Stores only 0 or 1, and only when the value differs. Any other value leaves the slot
    /// unchanged without an error.
    /// </summary>
    public unsafe int AxisY_Num
    {
        get
        {
            return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].AxisY_Num;
        }
        set
        {
            if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex].AxisY_Num != value && value >= 0 && value <= 1)
            {
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].AxisY_Num = value;
            }
        }
    }

    /// <summary>
    /// Same 0-or-1 rule as AxisY_Num.
    /// </summary>
    public unsafe int AxisCamY_Num
    {
        get
        {
            return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].AxisCamY_Num;
        }
        set
        {
            if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex].AxisCamY_Num != value && value >= 0 && value <= 1)
            {
                YK_Controler.DisBase.Bit_Base[(int)GroupIndex].AxisCamY_Num = value;
            }
        }
    }

    /// <summary>
    /// Unlike most setters here, this one stores any value with no change or range check.
    /// </summary>
    public unsafe int ProgramNum
    {
        get
        {
            return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].ProgramNum;
        }
        set
        {
            YK_Controler.DisBase.Bit_Base[(int)GroupIndex].ProgramNum = value;
        }
    }
}
