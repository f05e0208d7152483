/*
 * Wraps one dispensing unit with two heads whose live state sits in YK_Controler.DisBase.Bit_Base,
 * where the unit owns two neighbouring entries: GroupIndex for head A and GroupIndex + 1 for head
 * B. Methods taking an int Num add it to GroupIndex and so address one head. Properties without
 * Num that touch Bit_Base all use head A's entry and hold values for the whole unit. Most setters
 * compare first and write only on a change. The constructor fixes GroupIndex, which every accessor
 * and both ToGroup methods depend on, and calls Init on the CCD positions of both entries.
 */
using PLCEx.Data;
using PLCEx.Data.Main;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Mem;
using System.Diagnostics;
using PLCEx.YKM;

namespace PLCEx.DispensingEx
{
    public unsafe partial class DispensingArcEx
    {
        /// <summary>
        /// ProcessName goes to the two PlcBase stores and, only when no TackTimeBase exists yet, to
        /// the shared TackTimeBase. GroupIndex is Dis.Count times two: with Dis.Count at 0 this
        /// unit uses entries 0 and 1; at 1 it uses 2 and 3.
        /// </summary>
        public DispensingArcEx(string ProcessName)
        {
            this.GroupIndex = (uint)(Dis.Count * 2);
            // Goes through the UpDate setter, so the flag on head A's entry is written only if it
            // is not already true.
            this.UpDate = true;
            // Each head gets its own offset table keyed by its group number, for example 4 and 5
            // when GroupIndex is 4.
            this.MoveOffset[0] = new MoveOffsetPosition((int)this.GroupIndex, 3);
            this.MoveOffset[1] = new MoveOffsetPosition((int)(this.GroupIndex + 1U), 3);
            // Store names join a DisA_ or DisB_ prefix with GroupIndex, so each unit and head gets
            // its own name. Both stores share the PLC memory type and master flag.
            this.CCD_Pos_List[0] = new PlcBase<XYZ_XpYpZpCp_Position>(PLC.MemoryType, ProcessName, "DisA_" + this.GroupIndex, 1000, PLC.IsMaster, true);
            this.CCD_Pos_List[1] = new PlcBase<XYZ_XpYpZpCp_Position>(PLC.MemoryType, ProcessName, "DisB_" + this.GroupIndex, 1000, PLC.IsMaster, true);
            // TackTimeBase is static. Only the first unit constructed creates it, and later units
            // reuse that instance, which keeps the first unit's ProcessName.
            if (TackTimeBase == null)
            {
                TackTimeBase = new TackTimeControler<TackTimeType>(ProcessName, 2);
            }
            // Init runs on both heads' CCD_Pos after GroupIndex is set. Before that assignment
            // GroupIndex would still be 0, and these calls would reach entries 0 and 1.
            YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].CCD_Pos.Init();
            YK_Controler.DisBase.Bit_Base[(int)(this.GroupIndex + 1U)].CCD_Pos.Init();
        }

        /// <summary>
        /// Two-element axis arrays. ToGroupA takes Y, A and C from index 0 and ToGroupB takes them
        /// from index 1, while both groups use X and Z from both indexes.
        /// </summary>
        public YK_Axis[] AxisX = new YK_Axis[2];

        public YK_Axis[] AxisY = new YK_Axis[2];

        public YK_Axis[] AxisZ = new YK_Axis[2];

        public YK_Axis[] AxisC = new YK_Axis[2];

        public YK_Axis[] AxisA = new YK_Axis[2];

        public YK_Axis[] AxisX1 = new YK_Axis[2];

        public YK_Axis[] AxisY1 = new YK_Axis[2];

        /// <summary>
        /// Entry of head A in Bit_Base and group number for ToGroupA; head B uses GroupIndex + 1.
        /// </summary>
        public uint GroupIndex;

        public YK_Y[] Valve = new YK_Y[2];

        /// <summary>
        /// Backing value for EditNum, kept below SubNo by its setter; starts at 0.
        /// </summary>
        private byte EditNum_Temp = 0;

        public MoveOffsetPosition[] MoveOffset = new MoveOffsetPosition[2];

        public double[] ZOffset = new double[2];

        public InterlockArcClass InterlockLink;

        public InterlockArcClass.DisNo DisNo;

        public BoolClass InterlockLinkUnLock;

        /// <summary>
        /// One position store per head, created in the constructor under the DisA_ and DisB_ names.
        /// </summary>
        public PlcBase<XYZ_XpYpZpCp_Position>[] CCD_Pos_List = new PlcBase<XYZ_XpYpZpCp_Position>[2];

        public double ZOffsetB = 0;

        public AltimetryStatic Altimetry;

        private readonly RunnelList<int> JS = new RunnelList<int>(10);

        /// <summary>
        /// Shared by all instances and created by the first constructor that finds it null.
        /// </summary>
        public static TackTimeControler<TackTimeType> TackTimeBase;

        public bool IsForceRun = false;

        /// <summary>
        /// These two-element BoolClass arrays are allocated here, but their elements start as null
        /// and must be assigned before use.
        /// </summary>
        public BoolClass[] Z轴等待X = new BoolClass[2];

        public BoolClass[] Z轴等待Y = new BoolClass[2];

        public BoolClass[] 相机基准X = new BoolClass[2];

        public BoolClass[] 相机基准Y = new BoolClass[2];

        public BoolClass[] 点胶基准X = new BoolClass[2];

        public BoolClass[] 点胶基准Y = new BoolClass[2];

        public BoolClass[] GoX = new BoolClass[2];

        public BoolClass[] GoY = new BoolClass[2];

        public BoolClass[] 定位测试X = new BoolClass[2];

        public BoolClass[] 路径测试X = new BoolClass[2];

        public BoolClass[] AOI测试X = new BoolClass[2];

        public BoolClass[] 取料位置X = new BoolClass[2];

        public BoolClass[] 取料位置Y = new BoolClass[2];

        public BoolClass[] 放料位置X = new BoolClass[2];

        public BoolClass[] 放料位置Y = new BoolClass[2];

        public BoolClass[] 平台真空Sensor = new BoolClass[2];

        public BoolClass[] 平台真空X = new BoolClass[2];

        public BoolClass[] 平台真空Y = new BoolClass[2];

        public BoolClass[] 平台真空Y_Out = new BoolClass[2];

        public BoolClass[] 平台真空破坏Y = new BoolClass[2];

        public BoolClass[] 圆心校准X = new BoolClass[2];

        public BoolClass 擦胶气缸Sensor;

        public BoolClass 擦胶气缸X;

        public BoolClass 擦胶气缸Y;

        public BoolClass 擦胶电机X;

        public BoolClass 擦胶电机Y;

        public BoolClass 擦胶位置X;

        public BoolClass 擦胶位置Y;

        public BoolClass 排胶位置X;

        public BoolClass 排胶位置Y;

        public BoolClass 等待位置X;

        public BoolClass 等待位置Y;

        public BoolClass 擦胶X;

        public BoolClass 胶阀X;

        public BoolClass 胶阀Y;

        public BoolClass 校准X;

        public BoolClass 对针X;

        public BoolClass 单元启用HR;

        public BoolClass 出胶有效HR;

        public BoolClass 胶筒加热HR;

        public BoolClass 备筒加热HR;

        public BoolClass 同轴光源HR;

        public BoolClass 背光光源HR;

        public BoolClass 自动排胶HR;

        public BoolClass 离子棒启用HR;

        public bool 点胶_ON;

        public bool 擦胶电机;

        public Cylinder 擦胶气缸;

        /// <summary>
        /// 擦胶气缸: false when the wipe was set up by the motor-only InitCJ.
        /// </summary>
        public unsafe bool IsCJCylinder => YK_Controler.DisBase.Bit_Base[(int)GroupIndex].IsCJCylinder;

        public bool 点胶运行;

        public bool 定位运行;

        public bool AOI运行;

        public bool 擦胶运行;

        public bool 擦胶吐胶;

        public int 擦胶计数;

        public bool 校准运行;

        public int 圆心校准计数;

        /// <summary>
        /// Each DoubleClass array gets two slots that start as null; only the array itself is
        /// created here.
        /// </summary>
        public DoubleClass[] L基准X = new DoubleClass[2];

        public DoubleClass[] L基准Y = new DoubleClass[2];

        public DoubleClass[] L基准Z = new DoubleClass[2];

        public DoubleClass[] L轴线偏移X = new DoubleClass[2];

        public DoubleClass[] L轴线偏移Z = new DoubleClass[2];

        public DoubleClass[] S平台微调X = new DoubleClass[2];

        public DoubleClass[] S平台微调Y = new DoubleClass[2];

        public DoubleClass[] S平台微调Z = new DoubleClass[2];

        public DoubleClass[] L取料位置 = new DoubleClass[2];

        public DoubleClass[] L放料位置 = new DoubleClass[2];

        public DoubleClass[] LZ等待位置 = new DoubleClass[2];

        public DoubleClass[] LZ相机位置 = new DoubleClass[2];

        public DoubleClass[] LZ点胶位置 = new DoubleClass[2];

        public DoubleClass[] LZ测高位置 = new DoubleClass[2];

        public DoubleClass L基准相对X;

        public DoubleClass L基准相对Y;

        public DoubleClass L基准相对Z;

        public DoubleClass L校准位置X;

        public DoubleClass L校准位置Y;

        public DoubleClass L校准位置Z;

        public DoubleClass L基准相对X1;

        public DoubleClass L基准相对Y1;

        public DoubleClass L基准相对Z1;

        public DoubleClass D自动增压间隔时间;

        public DoubleClass D自动增压最大压力;

        public DoubleClass D自动增压压力;

        public DoubleClass D点胶压力;

        public DoubleClass L擦胶X;

        public DoubleClass L擦胶Z;

        public DoubleClass L排胶X;

        public DoubleClass L排胶Z;

        public DoubleClass D擦胶次数;

        public DoubleClass D擦胶距离;

        public DoubleClass D擦胶间隔;

        public DoubleClass D卷带距离;

        public DoubleClass D提醒距离;

        public DoubleClass D排胶时间;

        public DoubleClass D校准吐胶;

        public DoubleClass U胶剩余时间;

        public DoubleClass U胶预热时间;

        public DoubleClass U间隔;

        public DoubleClass U点胶X速度;

        public DoubleClass U点胶Y速度;

        public DoubleClass U点胶Z速度;

        public DoubleClass U点胶A速度;

        public DoubleClass U点胶C速度;

        public DoubleClass U小平台XY速度;

        public DoubleClass L无尘布Show;

        public DoubleClass L点胶压力Show;

        public DoubleClass D点胶计数Show;

        public DoubleClass L测高值Show;

        public DoubleClass L胶剩余时间Show;

        public DoubleClass L胶预热时间Show;

        public DoubleClass[] D点胶计时Show = new DoubleClass[3];

        public DoubleClass[] D平台计时Show = new DoubleClass[2];

        public Mem_Base16 擦胶流程;

        public Mem_Base16 校准流程;

        public Mem_Base16 定位流程;

        public Mem_Base16 AOI流程;

        public Mem_Base16 点胶流程;

        public Mem_Base16 定位自动流程;

        public Mem_Base16 点胶自动流程;

        /// <summary>
        /// Indexed like the other two-element arrays; both UnitObject slots start as null.
        /// </summary>
        public UnitObject[] 平台 = new UnitObject[2];

        public bool[] 圆心校准运行 = new bool[2];

        public double EncTemp = 0;

        public XYPosition[] 圆心临时位置 = new XYPosition[3];

        public bool[] 定位许可 = new bool[2];

        public bool[] 点胶许可 = new bool[2];

        public bool[] AOI许可 = new bool[2];

        public Stopwatch StJS = new Stopwatch();

        public Stopwatch StDJ = new Stopwatch();

        public Stopwatch StDW = new Stopwatch();

        public Stopwatch StAOI = new Stopwatch();

        /// <summary>
        /// One stopwatch per head, created with the instance. This differs from the Mem_Base16 and
        /// UnitObject arrays nearby, whose elements start as null.
        /// </summary>
        public Stopwatch[] StPT = new Stopwatch[]
        {
            new Stopwatch(),
            new Stopwatch()
        };

        /// <summary>
        /// Two process slots, null until assigned.
        /// </summary>
        public Mem_Base16[] 圆心校准流程 = new Mem_Base16[2];

        public Mem_Base16[] 平台自动流程 = new Mem_Base16[2];

        private int XZ_AxisNum = 0;

        /// <summary>
        /// Builds motion group GroupIndex from seven axis numbers: X and Z of index 0, X and Z of
        /// index 1, then head A's Y, A and C. ToGroupB lists the same first four axes in the same
        /// order.
        /// </summary>
        public YKM.Group ToGroupA()
        {
            uint[] axisNums = new uint[]
            {
                this.AxisX[0].Num,
                this.AxisZ[0].Num,
                this.AxisX[1].Num,
                this.AxisZ[1].Num,
                this.AxisY[0].Num,
                this.AxisA[0].Num,
                this.AxisC[0].Num
            };
            return new YKM.Group(this.GroupIndex, axisNums);
        }

        /// <summary>
        /// Same layout as ToGroupA but with head B's Y, A and C and group number GroupIndex + 1.
        /// Both groups therefore share the four X and Z axes.
        /// </summary>
        public YKM.Group ToGroupB()
        {
            uint[] axisNums = new uint[]
            {
                this.AxisX[0].Num,
                this.AxisZ[0].Num,
                this.AxisX[1].Num,
                this.AxisZ[1].Num,
                this.AxisY[1].Num,
                this.AxisA[1].Num,
                this.AxisC[1].Num
            };
            return new YKM.Group(this.GroupIndex + 1U, axisNums);
        }

        /// <summary>
        /// Num 0 or 1 selects the head. Returns true if the entry is alive, flagged busy or
        /// run-enabled; any one of the three is enough.
        /// </summary>
        public bool Busy(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].IsAlive || YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].Busy || YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].RunEn;
        }

        /// <summary>
        /// Clears only the Busy flag. Busy(Num) can still return true afterwards while IsAlive or
        /// RunEn is set.
        /// </summary>
        public void RstBusy(int Num)
        {
            YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].Busy = false;
        }

        /// <summary>
        /// Flag for the whole unit, kept on head A's entry; the setter writes only when the value
        /// changes.
        /// </summary>
        public bool VisionSimulation
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].VisionSimulation;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].VisionSimulation != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].VisionSimulation = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as VisionSimulation, on head A's entry.
        /// </summary>
        public bool AoiSimulation
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AoiSimulation;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AoiSimulation != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AoiSimulation = value;
                }
            }
        }

        /// <summary>
        /// Accepts only values below SubNo, that is 0 to 3. A larger value such as 4 is dropped
        /// silently and the old value stays. Unlike UseNum, it lives in this object rather than in
        /// Bit_Base and does not set UpDate.
        /// </summary>
        public byte EditNum
        {
            get
            {
                return this.EditNum_Temp;
            }
            set
            {
                if (this.EditNum_Temp != value && value < this.SubNo)
                {
                    this.EditNum_Temp = value;
                }
            }
        }

        /// <summary>
        /// True when the head's group status carries any nonzero warn_id.
        /// </summary>
        public bool Warnning(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].GroupStatus.warn_id != 0U;
        }

        /// <summary>
        /// Asks the controller to clear the warning of group GroupIndex + Num, with 0 as the first
        /// argument. The returned value and the call's name are handed to PLC.ErrProcess.
        /// </summary>
        public void RstWarnning(int Num)
        {
            PLC.ErrProcess("YKM_ClearGroupWarn", YKCat2.ProCon.YKM_ClearGroupWarn(0, this.GroupIndex + (uint)Num));
        }

        /// <summary>
        /// Change flag on head A's entry; the constructor raises it, and UseNum raises it after
        /// switching a head's number. The setter compares through the getter, so only a real change
        /// is written.
        /// </summary>
        public bool UpDate
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].UpDate;
            }
            set
            {
                if (this.UpDate != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].UpDate = value;
                }
            }
        }

        public XYZCPosition OriginPos(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].OriginPos;
        }

        public CCDPosition CCD_Pos(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].CCD_Pos;
        }

        public byte UseNum(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].UseNum;
        }

        /// <summary>
        /// Rejects values of SubNo or more and repeats of the current value. A real change is
        /// written to head Num's entry and raises UpDate: UseNum(1, 2) on a unit with GroupIndex 4
        /// writes entry 5 and sets UpDate on entry 4.
        /// </summary>
        public void UseNum(int Num, byte value)
        {
            if (value < this.SubNo && this.UseNum(Num) != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].UseNum = value;
                this.UpDate = true;
            }
        }

        /// <summary>
        /// Fixed at 4, so EditNum and UseNum accept only 0 to 3.
        /// </summary>
        public byte SubNo
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Unlike most setters here, ProgramNum, UnitNum and CameraNum write head A's entry without
        /// comparing first.
        /// </summary>
        public int ProgramNum
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].ProgramNum;
            }
            set
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].ProgramNum = value;
            }
        }

        public int UnitNum
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].UnitNum;
            }
            set
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].UnitNum = value;
            }
        }

        public int CameraNum
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].CameraNum;
            }
            set
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].CameraNum = value;
            }
        }

        /// <summary>
        /// Each Z position has a getter and a setter overload taking Num. The setter writes head
        /// Num's entry only when the value differs.
        /// </summary>
        public double WaitPos_Z(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].WaitPos_Z;
        }

        public void WaitPos_Z(int Num, double value)
        {
            if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].WaitPos_Z != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].WaitPos_Z = value;
            }
        }

        public double CamPos_Z(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].CamPos_Z;
        }

        public void CamPos_Z(int Num, double value)
        {
            if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].CamPos_Z != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].CamPos_Z = value;
            }
        }

        public double DisPos_Z(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].DisPos_Z;
        }

        public void DisPos_Z(int Num, double value)
        {
            if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].DisPos_Z != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].DisPos_Z = value;
            }
        }

        public double AltimetryPos_Z(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].AltimetryPos_Z;
        }

        public void AltimetryPos_Z(int Num, double value)
        {
            if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].AltimetryPos_Z != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].AltimetryPos_Z = value;
            }
        }

        /// <summary>
        /// Stored as an int in the entry and cast to and from DJ_ALM. A stored int with no matching
        /// member still casts without error.
        /// </summary>
        public DJ_ALM ALM_Code(int Num)
        {
            return (DJ_ALM)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].ALM_Code;
        }

        public void ALM_Code(int Num, DJ_ALM value)
        {
            if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].ALM_Code != (int)value)
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].ALM_Code = (int)value;
            }
        }

        public XYZPosition StartPos(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].StartPos;
        }

        /// <summary>
        /// Writes without comparing, unlike the Z-position setters.
        /// </summary>
        public void StartPos(int Num, XYZPosition value)
        {
            YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].StartPos = value;
        }

        /// <summary>
        /// Value for the whole unit, on head A's entry, written only on change.
        /// </summary>
        public double PlatformWidth
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].PlatformWidth;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].PlatformWidth != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].PlatformWidth = value;
                }
            }
        }

        /// <summary>
        /// Reads element 0 of the head's GroupPosition; only that element is exposed here.
        /// </summary>
        public double GroupPositionX(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].GroupPosition[0];
        }

        public void GroupPositionX(int Num, double value)
        {
            if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].GroupPosition[0] != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].GroupPosition[0] = value;
            }
        }

        /// <summary>
        /// Per-head flag, unlike the Go_ values below, which all live on head A's entry.
        /// </summary>
        public bool Go(int Num)
        {
            return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].Go;
        }

        public void Go(int Num, bool value)
        {
            if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].Go != value)
            {
                YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex + Num].Go = value;
            }
        }

        /// <summary>
        /// Values outside 0 to 999 are ignored and the stored selection stays. For example, 1000 or
        /// -1 change nothing, while 999 is stored.
        /// </summary>
        public int Go_MoveOffsetSelect
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].Go_MoveOffsetSelect;
            }
            set
            {
                if (value < 0 || value >= 1000)
                {
                    return;
                }
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].Go_MoveOffsetSelect != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].Go_MoveOffsetSelect = value;
                }
            }
        }

        /// <summary>
        /// Stored as an int on head A's entry and cast to and from DJ_Type.
        /// </summary>
        public DJ_Type Go_Type
        {
            get
            {
                return (DJ_Type)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoType;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoType != (int)value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoType = (int)value;
                }
            }
        }

        public int GoNum
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoNum;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoNum != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoNum = value;
                }
            }
        }

        /// <summary>
        /// Go_X through Go_Y1 are values for the whole unit on head A's entry, each written only
        /// when it changes.
        /// </summary>
        public double Go_X
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoX;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoX != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoX = value;
                }
            }
        }

        public double Go_Y
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoY;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoY != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoY = value;
                }
            }
        }

        public double Go_Z
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoZ;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoZ != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoZ = value;
                }
            }
        }

        public double Go_A
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoA;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoA != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoA = value;
                }
            }
        }

        /// <summary>
        /// Go_B has no matching axis array in this class, unlike X, Y, Z, A, C, X1 and Y1.
        /// </summary>
        public double Go_B
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoB;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoB != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoB = value;
                }
            }
        }

        public double Go_C
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoC;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoC != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoC = value;
                }
            }
        }

        public double Go_X1
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoX1;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoX1 != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoX1 = value;
                }
            }
        }

        public double Go_Y1
        {
            get
            {
                return YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoY1;
            }
            set
            {
                if (YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoY1 != value)
                {
                    YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].GoY1 = value;
                }
            }
        }
    }
}
