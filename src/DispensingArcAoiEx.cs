/*
 * Runs one AOI inspection head as a group of up to five axes. Most of its settings and status live
 * in a shared controller record, YK_Controler.DisBase.Bit_Base[GroupIndex], and most properties
 * read or write that record directly. Init binds the PLC bits and data words from the caller's
 * base addresses, and InitPlatform binds the platform vacuum; both must run before Work is
 * scanned. Each scan, Work resets the Dot_RunEx slot counter, copies dry-run mode into the
 * simulation flags, then runs CenPos to rebuild the reference positions, Man for manual moves and
 * sequence starts, and Vacuum for the platform valve. LineAOI and YXJZ advance through bit words
 * one step bit at a time, and they hold PLC.DotBusy while they run.
 */
using System;
using System.Runtime.InteropServices;
using PLCEx.YKM;
using PLCEx.Data.Mem;
using PLCEx.Data.Main;
using PLCEx.Data.Main.BaseStructure;
using YKCat2;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using PLCEx.Data;

namespace PLCEx.DispensingEx
{
    public unsafe partial class DispensingArcAoiEx
    {
        /// <summary>
        /// Index of this head's record in YK_Controler.DisBase.Bit_Base. It is set once in the
        /// constructor, and the properties below all address the record through it, so changing it
        /// later would point them at a different record.
        /// </summary>
        public uint GroupIndex;
        public YK_Axis AxisX;
        public YK_Axis AxisY;
        public YK_Axis AxisZ;
        public YK_Axis AxisC;
        public YK_Axis AxisA;
        /// <summary>
        /// Holds two offset slots. CenPos fills slot 1 from the L基准相对 words every scan, and Man
        /// adds slot 1 to the slot-31 targets for 测高 and 划线检测.
        /// </summary>
        public MoveOffsetPosition MoveOffset;
        public double ZOffset;

        public AltimetryStatic Altimetry;

        /// <summary>
        /// Shared list created in the constructor under the name "AOI_" plus GroupIndex, so a head
        /// with GroupIndex 4 uses "AOI_4".
        /// </summary>
        public PlcBase<XYZ_XpYpZpCp_Position> CCD_Pos_List;

        /// <summary>
        /// Paired bits. Man reads each X bit from the WX area as a request and writes the matching
        /// Y bit to the WY area as its result. Init binds both at the same bit offset from AddrWX.
        /// </summary>
        public BoolClass Z轴等待X;
        public BoolClass Z轴等待Y;
        public BoolClass 相机基准X;
        public BoolClass 相机基准Y;

        public BoolClass GoX;
        public BoolClass GoY;

        public BoolClass 取料位置X;
        public BoolClass 取料位置Y;

        /// <summary>
        /// Bound by InitPlatform rather than Init. 平台真空Y is bound by both methods, and whichever
        /// runs later decides which output it drives.
        /// </summary>
        public BoolClass 安全光栅Sensor;
        public BoolClass 平台真空Sensor;
        public BoolClass 平台真空X;
        public BoolClass 平台真空Y;
        public BoolClass 平台真空Y_Out;
        public BoolClass 平台真空破坏Y;

        /// <summary>
        /// Bits in the HR area at AddrHR plus 0.00, 0.01 and 0.02, matching the HR_Addr values.
        /// </summary>
        public BoolClass 单元启用HR;
        public BoolClass 同轴光源HR;
        public BoolClass 背光光源HR;
        public BoolClass 离子棒启用HR;

        public BoolClass AOI测试X;
        public BoolClass AOI测试Y;

        public BoolClass 圆心校准X;
        public BoolClass 圆心校准Y;

        /// <summary>
        /// Reference position, kept as DT words. CenPos copies it into OriginPos and into dot slot
        /// 0 every scan. YXJZ adds the measured circle centre to X and Y, which shifts every later
        /// reference-based move.
        /// </summary>
        public DoubleClass L基准X;
        public DoubleClass L基准Y;
        public DoubleClass L基准Z;

        public DoubleClass L轴线偏移X;
        public DoubleClass L轴线偏移Z;

        /// <summary>
        /// Relative offsets that CenPos copies into MoveOffset slot 1. The Z value also has the
        /// altimetry-to-camera difference added to it.
        /// </summary>
        public DoubleClass L基准相对X;
        public DoubleClass L基准相对Y;
        public DoubleClass L基准相对Z;

        /// <summary>
        /// Bound at fixed DT addresses instead of offsets from AddrDT, so every instance of this
        /// class reads the same words.
        /// </summary>
        public DoubleClass L取料位置;
        public DoubleClass LZ等待位置;
        public DoubleClass LZ相机位置;
        public DoubleClass LZ测高位置;

        /// <summary>
        /// Speeds that Man copies into all 32 dot speed slots of each axis on every scan.
        /// </summary>
        public DoubleClass UAOI_X速度;
        public DoubleClass UAOI_Y速度;
        public DoubleClass UAOI_Z速度;
        public DoubleClass UAOI_A速度;
        public DoubleClass UAOI_C速度;

        /// <summary>
        /// Shows the duration of the last AOI cycle, in seconds, taken from StAOI when LineAOI
        /// reaches step 8.
        /// </summary>
        public DoubleClass D点胶计时Show;
        public DoubleClass L测高值Show;
        public UnitObject 平台;

        /// <summary>
        /// Run flags passed by ref to LineAOI and YXJZ. Each method clears its flag when its
        /// sequence ends or its EN drops. Man sets the flags on a start request, and while either
        /// flag is set, Man's 安全 is false, which blocks manual moves.
        /// </summary>
        public bool AOI运行 = false;
        public bool 圆心校准运行 = false;

        /// <summary>
        /// Step-bit word for YXJZ, bound to WS word AddrWS + 1. Steps 0 to 5 are used, and a U
        /// value of zero means idle.
        /// </summary>
        public Mem_Base16 圆心校准流程;
        /// <summary>
        /// The three camera points for the circle fit, indexed by 圆心校准计数 from 0 to 2.
        /// </summary>
        public XYPosition[] 圆心临时位置 = new XYPosition[3];
        public int 圆心校准计数 = 0;

        public bool[] AOI许可 = new bool[2];

        /// <summary>
        /// Times one full AOI cycle. LineAOI starts it and stops it.
        /// </summary>
        public Stopwatch StAOI = new Stopwatch();
        public Stopwatch StPT = new Stopwatch();

        /// <summary>
        /// GroupIndex is twice the current count of the static Dis list, so a count of 3 gives
        /// index 6. The constructor writes the record immediately, so YK_Controler.DisBase and PLC
        /// must already be set up.
        /// </summary>
        public DispensingArcAoiEx(string ProcessName)
        {
            //创建二次元组索引
            GroupIndex = (uint)Dis.Count * 2;

            // Sets the record's UpDate flag before any offsets or CCD data are created.
            UpDate = true;
            //创建偏移数据内存
            MoveOffset = new MoveOffsetPosition(this, 2);
            //创建CCD数据内存
            CCD_Pos_List = new PlcBase<XYZ_XpYpZpCp_Position>(PLC.MemoryType, ProcessName, "AOI_" + GroupIndex.ToString(), 1000, PLC.IsMaster, true);
            // Initialises the CCD result held in this head's record, the same data that the
            // CCD_Pos pointer exposes.
            YK_Controler.DisBase.Bit_Base[GroupIndex].CCD_Pos.Init();

            
        }
        /// <summary>
        /// Axis numbers are listed in the order X, Y, Z, A, C, so all five axes must be assigned
        /// before this is called.
        /// </summary>
        public Group ToGroup()
        {
            uint[] axisNums = new uint[5] { AxisX.Num, AxisY.Num, AxisZ.Num, AxisA.Num, AxisC.Num };
            return new Group(GroupIndex, axisNums);
        }

        

        
        /// <summary>
        /// Raised by MoveOffset.Num when the selected offset slot changes, with this instance as
        /// the argument.
        /// </summary>
        public event NumChangeEventHandler NumChange;
        /// <summary>
        /// This group's CCD result in its record, reached by pointer.
        /// </summary>
        public CCDPosition* CCD_Pos { get { return &YK_Controler.DisBase.Bit_Base[GroupIndex].CCD_Pos; } }
        /// <summary>
        /// The getter reduces to IsAlive || Busy || RunEn on the record. It therefore stays true
        /// from the moment Run sets RunEn until all three flags are clear, and LineAOI waits on
        /// that.
        /// </summary>
        public bool Busy { set { YK_Controler.DisBase.Bit_Base[GroupIndex].Busy = false; } get { return !(!YK_Controler.DisBase.Bit_Base[GroupIndex].IsAlive && !YK_Controler.DisBase.Bit_Base[GroupIndex].Busy) || YK_Controler.DisBase.Bit_Base[GroupIndex].RunEn; } }
        /// <summary>
        /// Writes the record only when the value changes. Work sets both simulation flags from
        /// PLC.空跑模式 on every scan.
        /// </summary>
        public bool VisionSimulation
        {
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].VisionSimulation != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].VisionSimulation = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].VisionSimulation; }
        }

        public bool AoiSimulation
        {
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].AoiSimulation != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].AoiSimulation = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].AoiSimulation; }
        }
        private byte EditNum_Temp = 0;
        /// <summary>
        /// Kept locally, not in the record. Only values below SubNo (0 to 3) are accepted, so
        /// setting 5 leaves the old value in place.
        /// </summary>
        public byte EditNum
        {
            get { return EditNum_Temp; }
            set
            {
                if (EditNum_Temp != value && value < SubNo)
                {
                    EditNum_Temp = value;
                }
            }
        }


        /// <summary>
        /// Reads true when the record's warn_id is nonzero. Assigning false asks the controller to
        /// clear the group warning, and assigning true does nothing.
        /// </summary>
        public bool Warnning
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GroupStatus.warn_id != 0; }
            set
            {
                if (value == false)
                {
                    YKE_RESULT_CODE Res = ProCon.YKM_ClearGroupWarn(0, GroupIndex);
                    PLC.ErrProcess("YKM_ClearGroupWarn", Res);
                }
            }
        }
        /// <summary>
        /// Writes the record only on a change. UseNum sets it to true whenever it changes the
        /// selection.
        /// </summary>
        public bool UpDate
        {
            set
            {
                if (UpDate != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].UpDate = value;
                }
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].UpDate; }
        }
        public XYZCPosition OriginPos
        {
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].OriginPos; }
        }

        /// <summary>
        /// Accepts only values below SubNo. Any change also sets UpDate. LineAOI sets this to 0
        /// before each inspection run.
        /// </summary>
        public byte UseNum
        {
            set
            {
                if (value < SubNo && UseNum != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].UseNum = value;
                    UpDate = true;
                }

            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].UseNum; }
        }
        /// <summary>
        /// Fixed upper bound, exclusive, for EditNum and UseNum.
        /// </summary>
        public byte SubNo { get { return 4; } }


        public int ProgramNum
        {
            set
            {
                YK_Controler.DisBase.Bit_Base[GroupIndex].ProgramNum = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].ProgramNum; }
        }
        public int UnitNum
        {
            set
            {
                YK_Controler.DisBase.Bit_Base[GroupIndex].UnitNum = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].UnitNum; }
        }
        public int CameraNum
        {
            set
            {
                YK_Controler.DisBase.Bit_Base[GroupIndex].CameraNum = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].CameraNum; }
        }
        /// <summary>
        /// CenPos overwrites this and the next two Z values from the LZ words on every scan, so
        /// values set elsewhere last only until the next scan.
        /// </summary>
        public double WaitPos_Z
        {
            set
            {
                if (WaitPos_Z != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z = value;
                }
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z; }
        }
        public double CamPos_Z
        {
            set
            {
                if (CamPos_Z != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z = value;
                }
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z; }
        }
        public double AltimetryPos_Z
        {
            set
            {
                if (AltimetryPos_Z != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].AltimetryPos_Z = value;
                }
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].AltimetryPos_Z; }
        }
        /// <summary>
        /// LineAOI writes 正常 before requesting a run. It reads the code again once Busy is false,
        /// to decide the panel state and alarm.
        /// </summary>
        public DJ_ALM ALM_Code
        {
            set
            {
                if (ALM_Code != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code = (int)value;
                }
            }
            get { return (DJ_ALM)YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code; }
        }

        public XYZPosition StartPos
        {
            set
            {
                YK_Controler.DisBase.Bit_Base[GroupIndex].StartPos = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].StartPos; }
        }
        public double PlatformWidth
        {
            set
            {
                if (PlatformWidth != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth = value;
                }
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth; }
        }

        /// <summary>
        /// Only element 0 of the record's GroupPosition is exposed here.
        /// </summary>
        public double GroupPositionX
        {
            set
            {
                if (GroupPositionX != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition[0] = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition[0]; }
        }

        /// <summary>
        /// Man copies GoX into this on a PLC.DFN of GoX, and its PLC.DF starts the slot-31 move. An
        /// unhandled Go_Type clears it.
        /// </summary>
        public bool Go
        {
            set
            {
                if (Go != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].Go = value;
                }
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].Go; }
        }
        /// <summary>
        /// Values outside 0 to 999 are ignored.
        /// </summary>
        public int Go_MoveOffsetSelect
        {
            set
            {
                if (value >= 0 && value < 1000 && YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect = value;
                }
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect; }
        }
        public DJ_Type Go_Type
        {
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoType != (int)value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoType = (int)value;
                }
            }
            get { return (DJ_Type)YK_Controler.DisBase.Bit_Base[GroupIndex].GoType; }
        }
        public int GoNum
        {
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoNum != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoNum = value;
                }
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GoNum; }
        }
        /// <summary>
        /// These target offsets are added to OriginPos and related terms in Man to build dot slot
        /// 31. The setters write only on a change.
        /// </summary>
        public double Go_X
        {
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoX != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoX = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GoX; }
        }
        public double Go_Y
        {
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoY != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoY = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GoY; }
        }
        public double Go_Z
        {
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoZ != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoZ = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GoZ; }
        }
        public double Go_A
        {
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoA != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoA = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GoA; }
        }
        public double Go_B
        {
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoB != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoB = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GoB; }
        }
        public double Go_C
        {
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoC != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoC = value;
            }
            get { return YK_Controler.DisBase.Bit_Base[GroupIndex].GoC; }
        }

       

        /// <summary>
        /// Must run before Work. It stores the four base addresses in the record and binds every
        /// PLC bit and word from them. For example, with AddrWX = 20 the Z-wait bits sit at 20.00
        /// and the AOI test bits at 20.06; with AddrDT = 1000, L基准Y reads DT 1002 and UAOI_X速度
        /// reads DT 1020.
        /// </summary>
        public void Init(int AddrWX,int AddrHR, int AddrDT,int AddrWS)
        {
            YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX = AddrWX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].AddrHR = AddrHR;
            YK_Controler.DisBase.Bit_Base[GroupIndex].AddrDT = AddrDT;
            YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWS = AddrWS;
            // The AOI step word is WS word AddrWS, and the circle-centre step word is the next
            // one.
            AOI流程 = PLC.WS[AddrWS];

            圆心校准流程 = PLC.WS[AddrWS + 1];
            Z轴等待X = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.00);
            Z轴等待Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.00);

            相机基准X = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.01);
            相机基准Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.01);

            GoX = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.02);
            GoY = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.02);

            取料位置X = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.03);
            取料位置Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.03);

            平台真空X = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.04);
            平台真空Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.04);

            AOI测试X = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.06);
            AOI测试Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.06);

            // 圆心校准 uses offset 0.05 and AOI测试 uses 0.06, matching X_Addr, even though they are
            // bound in the opposite order.
            圆心校准X = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.05);
            圆心校准Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].AddrWX + 0.05);


            单元启用HR = new BoolClass(PLC.WHRBase, AddrHR + 0.00);
            同轴光源HR = new BoolClass(PLC.WHRBase, AddrHR + 0.01);
            背光光源HR = new BoolClass(PLC.WHRBase, AddrHR + 0.02);

            // Float32 values take two words each, which is why the DT_Addr offsets for them step
            // by 2.
            L基准X = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, (ushort)(AddrDT + (UInt16)DT_Addr.L基准X), 3);
            L基准Y = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, (ushort)(AddrDT + (UInt16)DT_Addr.L基准Y), 3);
            L基准Z = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, (ushort)(AddrDT + (UInt16)DT_Addr.L基准Z), 3);


            L基准相对X = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, (ushort)(AddrDT + (UInt16)DT_Addr.L基准相对X), 3);
            L基准相对Y = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, (ushort)(AddrDT + (UInt16)DT_Addr.L基准相对Y), 3);
            L基准相对Z = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, (ushort)(AddrDT + (UInt16)DT_Addr.L基准相对Z), 3);

            L取料位置 = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, 60000, 3);
            LZ等待位置 = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, 60002, 3);
            LZ相机位置 = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, 60004, 3);
            LZ测高位置 = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, 60006, 3);

            L轴线偏移X = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, 60008, 3);
            L轴线偏移Z = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, 60010, 3);


            // Speeds are UInt16, one word each, at consecutive offsets 20 to 24.
            UAOI_X速度 = new DoubleClass(PLC.DTBase, PLC.DT_Type.UInt16, (ushort)(AddrDT + (UInt16)DT_Addr.UAOI_X速度), 0);
            UAOI_Y速度 = new DoubleClass(PLC.DTBase, PLC.DT_Type.UInt16, (ushort)(AddrDT + (UInt16)DT_Addr.UAOI_Y速度), 0);
            UAOI_Z速度 = new DoubleClass(PLC.DTBase, PLC.DT_Type.UInt16, (ushort)(AddrDT + (UInt16)DT_Addr.UAOI_Z速度), 0);
            UAOI_A速度 = new DoubleClass(PLC.DTBase, PLC.DT_Type.UInt16, (ushort)(AddrDT + (UInt16)DT_Addr.UAOI_A速度), 0);
            UAOI_C速度 = new DoubleClass(PLC.DTBase, PLC.DT_Type.UInt16, (ushort)(AddrDT + (UInt16)DT_Addr.UAOI_C速度), 0);


            D点胶计时Show = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float, (ushort)(AddrDT + (UInt16)DT_Addr.DAOI计时Show), 2);
            L测高值Show = new DoubleClass(PLC.DTBase, PLC.DT_Type.Float32, (ushort)(AddrDT + (UInt16)DT_Addr.L测高值Show), 4);
        }
        
        /// <summary>
        /// Needs the card's ControlerY table and a non-null Platform. Vacuum and Man use 平台 on
        /// every scan, so this must run before Work.
        /// </summary>
        public void InitPlatform(double VacuumAddrX, int VacuumYNo, double VacuumDestroyAddrY, UnitObject Platform)
        {
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX[0] = VacuumAddrX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[0] = VacuumYNo;
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY[0] = VacuumDestroyAddrY;
            平台 = Platform;

            平台真空Sensor = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX[0]);
            // This replaces the 平台真空Y bound by Init. It drives the ControlerY address plus 200,
            // while 平台真空Y_Out drives the address itself.
            平台真空Y = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[0]].Addr.Addr + 200);
            平台真空Y_Out = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[0]].Addr.Addr);
            平台真空破坏Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY[0]);
        }
        /// <summary>
        /// Pushes a fresh Cartesian config, stops and waits for every axis, resends the profiles,
        /// and only then selects the offset slot. The slot selection may raise NumChange.
        /// </summary>
        public void Set_Inv(int MoveSelect = 0)
        {

            YKE_RESULT_CODE Res;

            // The config pushed here is a default-constructed YKS_GroupCartesianConfig.
            Res = ProCon.YKM_GroupSetCartesian(0, GroupIndex, new YKS_GroupCartesianConfig());   // 刷新配置数据给内部计算
            PLC.ErrProcess("YKM_GroupSetCartesian", Res);

            StopAllAxis();              //轴停止运动
            SetGroupProfile();
            MoveOffset.Num = MoveSelect;

        }

        /// <summary>
        /// Blocks the calling thread. Each non-null axis in turn, in the order X, Y, Z, A, C, gets
        /// Busy cleared and is then polled every 1 ms through GetStatus until Busy reads false.
        /// </summary>
        public void StopAllAxis()
        { 
            if (AxisX!= null)
            {
                AxisX.Busy = false;
                while (AxisX.Busy)
                {
                    AxisX.GetStatus();
                    Thread.Sleep(1);
                }
            }
            if (AxisY != null)
            {
                AxisY.Busy = false;
                while (AxisY.Busy)
                {
                    AxisY.GetStatus();
                    Thread.Sleep(1);
                }
            }
            if (AxisZ != null)
            {
                AxisZ.Busy = false;
                while (AxisZ.Busy)
                {
                    AxisZ.GetStatus();
                    Thread.Sleep(1);
                }
            }
            if (AxisA != null)
            {
                AxisA.Busy = false;
                while (AxisA.Busy)
                {
                    AxisA.GetStatus();
                    Thread.Sleep(1);
                }
            }
            if (AxisC != null)
            {
                AxisC.Busy = false;
                while (AxisC.Busy)  
                {
                    AxisC.GetStatus();
                    Thread.Sleep(1);
                }
            }
        }
        /// <summary>
        /// Sends each axis's profile, then the group profile taken from the group's first axis, as
        /// DispensingEx does.
        /// </summary>
        public void SetGroupProfile()
        {
            YKE_RESULT_CODE Res;
            foreach (YK_Axis Axis in new YK_Axis[] { AxisX, AxisY, AxisZ, AxisA, AxisC })
            {
                if (Axis != null)
                {
                    Res = ProCon.YKM_SetAxisProfileBase(0, Axis.Num, Axis.AxisProfile);
                    PLC.ErrProcess("YKM_SetAxisProfileBase", Res);
                }
            }
            // The group profile comes from the first axis listed for this group in
            // YK_Controler.Groups, not necessarily AxisX. With Acc 50 and Dec 40, the emergency
            // stop deceleration is 500, the smooth stop deceleration is 40, and the jerk is 1500.
            YK_Axis First = YK_Controler.Card.Axis[YK_Controler.Groups[(int)GroupIndex].Axiss[0]];
            YKS_GroupProfile GroupProfile = new YKS_GroupProfile()
            {
                max_velocity = First.MaxVelocity,
                stop_dec_emg = First.Acc * 10,
                stop_dec_smooth = First.Dec,
                stop_dec_jerk = First.Acc * 30
            };
            Res = ProCon.YKM_SetGroupProfile(0, GroupIndex, GroupProfile);
            PLC.ErrProcess("YKM_SetGroupProfile", Res);
        }
        /// <summary>
        /// Turns modulo mode for axis C on or off. half_turn is always TRUE, and the encoder count
        /// per turn comes from AxisC.Subdivide.
        /// </summary>
        public void SetAxisC_Modulo(bool Enbale)
        {
            YKS_AxisProfileModulo AxisProfileModulo = new YKS_AxisProfileModulo();
            if (Enbale)
                AxisProfileModulo.enable = YKE_BOOL.TRUE;
            else
                AxisProfileModulo.enable = YKE_BOOL.FALSE;
            AxisProfileModulo.half_turn = YKE_BOOL.TRUE;
            AxisProfileModulo.single_encoder_count = (uint)AxisC.Subdivide;
            YKE_RESULT_CODE Res = ProCon.YKM_SetAxisProfileModulo(0, AxisC.Num, AxisProfileModulo);
            PLC.ErrProcess("YKM_SetAxisProfileModulo", Res);
        }

        /// <summary>
        /// Invoked at the end of Work, after CenPos, Man and Vacuum have run.
        /// </summary>
        public event PLC.WorkEventHandler WorkEx;

        /// <summary>
        /// Static list shared by every instance. Its count at construction time sets GroupIndex.
        /// </summary>
        public static List<DispensingArcEx> Dis = new List<DispensingArcEx>();
        /// <summary>
        /// 点胶头专用
        /// </summary>
        public static void Dot_RunEx(YK_Axis AxisY, YK_Axis AxisC, YK_Axis AxisA, YK_Axis AxisZ, bool Drop, UInt16 RunNum, bool EN, bool Run)
        {
            //触发动作
            if (!PLC.PLCRun) return;

            // Losing EN or any stop request clears this slot's step bits, so the sequence restarts
            // from nothing, and a running slot releases DotBusy.
            if (!EN || AxisY.StopEnable || AxisC.StopEnable || AxisA.StopEnable || AxisZ.StopEnable)
            {
                // DotBusy is released only when this slot had a step bit set, so an idle slot does
                // not free a lock that another sequence holds.
                if (Dot_S[SNum].Byte[0] != 0) PLC.DotBusy = false;
                Dot_S[SNum].Byte[0] = 0;
                Run = false;
            }

            // On PLC.DF of any stop request, DotBusy is released whichever slot or sequence holds
            // it.
            if (PLC.DF(AxisY.StopEnable || AxisC.StopEnable || AxisA.StopEnable || AxisZ.StopEnable))
            {
                if (PLC.DotBusy) PLC.DotBusy = false;
            }
            // A new sequence starts only if this slot is idle, no one holds DotBusy, and EN is on.
            // It then takes DotBusy and sets step 0.
            if (Run && !Dot_S[SNum][0] && !Dot_S[SNum][1] && !Dot_S[SNum][2] && !PLC.DotBusy && EN)
            {
                PLC.DotBusy = true;
                Dot_S[SNum][0] = true;
            }
            // Step 0 raises Z to dot 0 before any horizontal move.
            if (Dot_S[SNum][0] && EN)
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    Dot_S[SNum][0] = false;
                    Dot_S[SNum][1] = true;
                }
            }
            // Step 1 moves Y, C and A to dot RunNum together and waits until all three report the
            // flag.
            if (Dot_S[SNum][1] && EN)
            {
                YK_Controler.DotMove(AxisY, RunNum);
                YK_Controler.DotMove(AxisC, RunNum);
                YK_Controler.DotMove(AxisA, RunNum);

                if (AxisY.DotFlag(RunNum) && AxisC.DotFlag(RunNum) && AxisA.DotFlag(RunNum))
                {
                    Dot_S[SNum][1] = false;
                    // With Drop, step 2 lowers Z to dot RunNum. Without it, the sequence ends here
                    // and releases DotBusy.
                    if (Drop)
                    {
                        Dot_S[SNum][2] = true;
                    }
                    else
                    {
                        Dot_S[SNum].Byte[0] = 0;
                        PLC.DotBusy = false;
                    }
                }
            }
            if (Dot_S[SNum][2] && EN)
            {
                YK_Controler.DotMove(AxisZ, RunNum);
                if (AxisZ.DotFlag(RunNum))
                {
                    Dot_S[SNum].Byte[0] = 0;
                    PLC.DotBusy = false;
                }
            }
            // Each call in a scan gets its own Dot_S slot in call order, because Work resets SNum
            // to 0. The second call of a scan uses Dot_S[1].
            SNum++;
        }
        /// <summary>
        /// Step bits for Dot_RunEx, one byte per call position within a scan. Bits 0 to 2 are the
        /// steps.
        /// </summary>
        private static readonly Bit8_Base[] Dot_S = new Bit8_Base[19];
        private static int SNum = 0;
        #region 运行
        /// <summary>
        /// Only posts a request: it stores the vision flags and sets RunEn, which makes Busy true.
        /// It returns false while Busy, and LineAOI step 3 retries on each scan until it succeeds.
        /// </summary>
        public bool Run(CCDPosition CCD_Pos, bool OnlyVision = false, bool VisionMan = true)
        {
            if (!Busy)
            {
                YK_Controler.DisBase.Bit_Base[GroupIndex].OnlyVision = OnlyVision;
                YK_Controler.DisBase.Bit_Base[GroupIndex].VisionMan = VisionMan;
                YK_Controler.DisBase.Bit_Base[GroupIndex].RunEn = true;
                return true;
            }
            return false;
        }

        public enum MoveMode
        { 
            Z = 4,
            XYZ = 7,
            XYZCA = 47,
        }
        public enum OperationType
        { 
            None = 0,
            CanImport = 1,
            Dots = 2,
            Text = 3,
        }
        public static string[] CalculateModeStrEn = new string[] { "None", "Calculate" };
        /// <summary>
        /// Runs once per PLC scan. The order matters: CenPos refreshes the positions that Man and
        /// the sequences then move to, and Vacuum updates the valve after Man has read it.
        /// </summary>
        public virtual void Work()
        {
            // Resets the Dot_RunEx slot counter so that each scan's calls map to the same Dot_S
            // slots.
            SNum = 0;
            // The alarm reset button for this program number clears a group warning, but only when
            // one is present.
            if (PLC.报警复位按钮[ProgramNum])
            {
                if (this.Warnning)
                    this.Warnning = false;
            }
            this.VisionSimulation = PLC.空跑模式.Value;
            this.AoiSimulation = PLC.空跑模式.Value;
            CenPos();
            Man();
            Vacuum();
            if (WorkEx != null)
            {
                WorkEx();
            }
        }
        /// <summary>
        /// Rebuilds the Z positions, the origin, offset slot 1 and dot slots 0, 1 and 10 from the
        /// DT words. With L基准Z = 10, CamPos_Z = 5 and AltimetryPos_Z = 8, OffsetZ is 3, Z dot 0 is
        /// 15, and Z dot 1 is 18.
        /// </summary>
        public virtual void CenPos()
        {
            WaitPos_Z = LZ等待位置.Value;
            CamPos_Z = LZ相机位置.Value;
            AltimetryPos_Z = LZ测高位置.Value;

            YK_Controler.DisBase.Bit_Base[GroupIndex].OriginPos.X = L基准X.Value;
            YK_Controler.DisBase.Bit_Base[GroupIndex].OriginPos.Y = L基准Y.Value;
            YK_Controler.DisBase.Bit_Base[GroupIndex].OriginPos.Z = L基准Z.Value;

            // This is the distance from the camera height to the altimetry height. It is added to
            // Z in both offset slot 1 and dot 1.
            double OffsetZ = AltimetryPos_Z - CamPos_Z;

            MoveOffset.X[1] = L基准相对X.Value;
            MoveOffset.Y[1] = L基准相对Y.Value;
            MoveOffset.Z[1] = L基准相对Z.Value + OffsetZ;

            AxisX.DotPosition[0] = L基准X.Value;
            AxisX.DotPosition[1] = L基准X.Value + MoveOffset.X[1];

            AxisY.DotPosition[0] = L基准Y.Value;
            AxisY.DotPosition[1] = L基准Y.Value + MoveOffset.Y[1];
            // Y dot 10 is the pick position. Man and LineAOI step 7 both move to it.
            AxisY.DotPosition[10] = L取料位置.Value;

            AxisZ.DotPosition[0] = L基准Z.Value + CamPos_Z;
            AxisZ.DotPosition[1] = L基准Z.Value + CamPos_Z + OffsetZ;
        }
        public enum DirType
        { 
            Left,
            Right
        }

        /// <summary>
        /// Man handles 测高 and 划线检测 one way and 定位拍照 and 视觉检测 another. Any other value, including 无
        /// and 初始化, cancels Go.
        /// </summary>
        public enum DJ_Type
        {
            无 = -1,
            初始化 = 0,
            定位拍照,
            视觉检测,
            测高,
            定位计算,
            划线检测,
        }
        /// <summary>
        /// LineAOI maps every non-正常 code to an MES alarm and an NG panel.
        /// </summary>
        public enum DJ_ALM
        {
            正常 = 0,
            检测失败 = 1,
            测高失败 = 2,
            指令执行错误 = 3,
            外部程序失败 = 4,
            无权限 = 5
        }
        /// <summary>
        /// Handles manual moves, the Go move, starting the AOI and circle sequences, and keeping
        /// the panel state in line with the vacuum.
        /// </summary>
        public virtual void Man()
        {
            // Overwrites the speeds of all 32 dot slots on every scan, so any per-slot speed set
            // elsewhere is lost.
            for (int i = 0; i < 32; i++)
            {
                AxisX.DotMaxVel[i] = UAOI_X速度.Value;
                AxisY.DotMaxVel[i] = UAOI_Y速度.Value;
                AxisZ.DotMaxVel[i] = UAOI_Z速度.Value;
                AxisA.DotMaxVel[i] = UAOI_A速度.Value;
                AxisC.DotMaxVel[i] = UAOI_C速度.Value;
            }

            // Manual moves need manual mode, a completed homing, no running sequence and a closed
            // door.
            bool 安全 = PLC.Manual[ProgramNum] && PLC.回零完成[ProgramNum] && !AOI运行 && !圆心校准运行 && PLC.DoorClose[ProgramNum];
            // EN also requires that no dot sequence holds DotBusy. It gates the AOI and circle
            // starts, while 安全 gates the moves.
            bool EN = 安全 && !PLC.DotBusy;

            YK_Controler.Dot_Run(AxisX, AxisY, AxisZ, AxisC, AxisA, 0, true, 0, 安全, 相机基准X.Value);      //基准校准
            // The reference-done bit is set only when all five axes report dot 0.
            相机基准Y.Value = AxisX.DotFlag(0) && AxisY.DotFlag(0) && AxisZ.DotFlag(0) && AxisC.DotFlag(0) && AxisA.DotFlag(0);
            // Moves Y, C and A to the pick dot 10 with Z raised first. Drop is false, so Z stays
            // at dot 0.
            Dot_RunEx(AxisY, AxisC, AxisA, AxisZ, false, 10, 安全, 取料位置X.Value);                                       //取料位置
            取料位置Y.Value = AxisY.DotFlag(10) && AxisC.DotFlag(10) && AxisA.DotFlag(10);

            YK_Controler.Dot_PRun(AxisZ, 0, 安全, Z轴等待X.Value);      //Z轴等待
            Z轴等待Y.Value = AxisZ.DotFlag(0);

            // Go takes the value of GoX only on a PLC.DFN of GoX.
            if (PLC.DFN(GoX.Value))
                Go = GoX.Value;

            // On PLC.DF of Go, slot 31 is computed. For 测高 with Go_X 2, origin X 100, offset 5 and
            // CCD Xp[0] 0.1, X goes to 107.1; for 定位拍照 the same inputs give 102, with no offset or
            // CCD term.
            if (PLC.DF(Go) && 安全)
            {
                switch (Go_Type)
                {
                    case DJ_Type.测高:
                    case DJ_Type.划线检测:
                        XYZPosition offset = new XYZPosition
                        {
                            X = MoveOffset.X[1],
                            Y = MoveOffset.Y[1],
                            Z = MoveOffset.Z[1]
                        };
                        AxisX.DotPosition[31] = Go_X + OriginPos.X + offset.X + CCD_Pos->Xp[0];
                        AxisY.DotPosition[31] = Go_Y + OriginPos.Y + offset.Y + CCD_Pos->Yp[0];
                        // Z adds CamPos_Z on top of offset slot 1, whose Z already includes the
                        // altimetry difference.
                        AxisZ.DotPosition[31] = Go_Z + OriginPos.Z + offset.Z + CamPos_Z;
                        AxisC.DotPosition[31] = Go_C;
                        AxisA.DotPosition[31] = Go_A;
                        break;
                    case DJ_Type.定位拍照:
                    case DJ_Type.视觉检测:
                        AxisX.DotPosition[31] = Go_X + OriginPos.X;
                        AxisY.DotPosition[31] = Go_Y + OriginPos.Y;
                        AxisZ.DotPosition[31] = CamPos_Z + Go_Z + OriginPos.Z;
                        AxisC.DotPosition[31] = Go_C;
                        AxisA.DotPosition[31] = Go_A;

                        break;
                    default:
                        Go = false;
                        break;
                }
            }
            // Drives the slot-31 move for as long as Go stays set.
            YK_Controler.Dot_Run(AxisX, AxisY, AxisZ, AxisC, AxisA, 0, true, 31, PLC.Manual[ProgramNum] && PLC.回零完成[ProgramNum] && 安全, Go);

            // AOI starts on PLC.DF of the test bit or start button 0, only with the unit enabled
            // and EN on.
            if (PLC.DF(AOI测试X.Value || PLC.启动按钮[0]) && 单元启用HR.Value && EN)
            {
                // The comparison uses the order of PanelState values, so a panel at or beyond
                // 点胶定位开始 is reset to it and inspected again.
                if (平台.Panel[0].Vacuum.Valve && 平台.Panel[0].PanelState >= UnitObject_Base.PanelState.点胶定位开始)
                {
                    平台.Panel[0].PanelState = UnitObject_Base.PanelState.点胶定位开始;
                    CenPos();
                    AOI运行 = true;
                }
            }
            // Mirrors the run flag to the AOI test Y bit and to PLC.AutoRun[0].
            AOI测试Y.Value = AOI运行;
            PLC.AutoRun[0] = AOI运行;

            // LineAOI's EN needs the card's EmgTime output, a completed homing and door 0 closed.
            // If EN drops, LineAOI stops and clears its steps.
            LineAOI(YK_Controler.Card.EmgTime.Out && PLC.回零完成[ProgramNum] && PLC.DoorClose[0], ref AOI运行);           //AOI
            // The circle calibration starts on PLC.DF of its request bit, only when EN is on.
            if (PLC.DF(圆心校准X.Value) && EN)
                圆心校准运行 = true;
            圆心校准Y.Value = 圆心校准运行;
            // YXJZ additionally needs simulation off, manual mode and the platform vacuum on.
            YXJZ(PLC.Sys->Simulation == false && YK_Controler.Card.EmgTime.Out && PLC.回零完成[ProgramNum] && PLC.DoorClose[0] && PLC.Manual[ProgramNum] && 平台.Panel[0].Vacuum.Valve, ref 圆心校准运行);     //圆心校准
            //平台状态
            if (平台.Panel[0].Vacuum.Valve && 平台.Panel[0].PanelState == UnitObject_Base.PanelState.PanelState_NONE)
            {
                // A panel newly held by vacuum becomes ready for inspection, and releasing the
                // vacuum returns it to PanelState_NONE.
                平台.Panel[0].PanelState = UnitObject_Base.PanelState.点胶定位开始;
            }
            else if (!平台.Panel[0].Vacuum.Valve && 平台.Panel[0].PanelState != UnitObject_Base.PanelState.PanelState_NONE)
            {
                平台.Panel[0].PanelState = UnitObject_Base.PanelState.PanelState_NONE;
            }
        }

        public enum LightSelect
        {
            全开,
            只背光,
            只同轴
        }

        /// <summary>
        /// Runs the panel vacuum logic, then drives the outputs from the resulting valve state.
        /// </summary>
        public virtual void Vacuum()
        {
            平台.Panel[0].Vacuum.Ex(PLC.空跑模式.Value, PLC.Manual[ProgramNum], 平台真空X.Value, 平台真空Sensor.Value,2,2,20, YK_Controler.Card.EmgTime.Out, 200);
            // Y_Keep is set again on every scan for this vacuum output.
            YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[0]].Y_Keep = true;
            平台真空Y.Value = 平台.Panel[0].Vacuum.Valve;
            // In dry-run mode, the status output follows the valve but the physical output stays
            // off.
            平台真空Y_Out.Value = 平台.Panel[0].Vacuum.Valve && !PLC.空跑模式.Value;
            // When the vacuum alarm is set and ALMOnRst is on, the valve is closed and the alarm
            // is cleared in the same scan.
            if (平台.Panel[0].Vacuum.ALMOnRst && 平台.Panel[0].Vacuum.ALM_On)
            {
                平台.Panel[0].Vacuum.Valve = false;
                平台.Panel[0].Vacuum.ALM_On = false;
            }
            // Closing the valve returns the panel to PanelState_NONE, matching the check at the
            // end of Man.
            if (!平台.Panel[0].Vacuum.Valve && 平台.Panel[0].PanelState != UnitObject_Base.PanelState.PanelState_NONE)
            {
                平台.Panel[0].PanelState = UnitObject_Base.PanelState.PanelState_NONE;
            }
            // The vacuum-break output is also held off in dry-run mode.
            平台真空破坏Y.Value = 平台.Panel[0].Vacuum.ValveEx && !PLC.空跑模式.Value;
        }
        /// <summary>
        /// 进行关联的位置校准
        /// </summary>
        /// <param name="EN"></param>
        public virtual void YXJZ(bool EN, ref bool Run)
        {
            // The door state is read once at the start, so one value is used for every step in
            // this scan.
            Boolean DoorClose = PLC.DoorClose[ProgramNum];

            // Tim_Internal is set for the timer call below and cleared before the method returns.
            PLC.Tim_Internal = true;
            // Losing EN cancels the run, and a stopped run clears every step bit, so the next
            // start begins at step 0.
            if (!EN)
                Run = false;
            if (!Run)
                圆心校准流程.U = 0;
            //点胶头解除忙碌
            if (PLC.DN(Run))
                PLC.DotBusy = false;
            // On start, this clears the calibration alarm and the point counter, sets step 0, and
            // takes DotBusy.
            if (Run && 圆心校准流程.U == 0)
            {
                PLC.Alm[(int)MES_ALM.圆心校准失败, (byte)GroupIndex] = false;
                圆心校准计数 = 0;
                圆心校准流程[0] = true;
                PLC.DotBusy = true;
            }
            // Step 0 raises Z to dot 0 first.
            if (圆心校准流程[0] && Run && EN)
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    圆心校准流程[0] = false;
                    圆心校准流程[1] = true;
                }
            }
            // Step 1 moves C and A to dot 0 and X and Y together to dot 0, and needs the door
            // closed.
            if (圆心校准流程[1] && Run && EN && DoorClose)
            {

                YK_Controler.DotMove(AxisC, 0);
                YK_Controler.DotMove(AxisA, 0);
                YK_Controler.DotMove(AxisX, AxisY, 0);
               
                if (AxisX.DotFlag(0) && AxisY.DotFlag(0) && AxisC.DotFlag(0) && AxisA.DotFlag(0))
                {
                    圆心校准流程[1] = false;
                    圆心校准流程[2] = true;
                }
            }

            // Step 2 turns C to 120 times the count, so the three shots are taken at 0, 120 and
            // 240.
            if (圆心校准流程[2] && Run && EN && DoorClose)
            {
                AxisC.DotPosition[31] = 120 * 圆心校准计数;

                YK_Controler.DotMove(AxisC, 31);
                if (AxisC.DotFlag(31))
                {
                    圆心校准流程[2] = false;
                    圆心校准流程[3] = true;
                }
            }
            // The timer runs only while step 3 is set and all five axes report INP. Its output
            // after the 20 setting moves the sequence on.
            PLC.T[PLC.InternalTimAddr].Tim(圆心校准流程[3] && AxisX.INP && AxisY.INP && AxisZ.INP && AxisA.INP && AxisC.INP, 20, PLC.Tim_Type.Normal, PLC.Dir.Left);

            // In simulation no trigger is sent, but the step still advances to waiting for a
            // result.
            if (PLC.T[PLC.InternalTimAddr].Out)
            {
                if (!PLC.Sys->Simulation)
                    Camera.SetTrigger(CameraNum);
                圆心校准流程[3] = false;
                圆心校准流程[4] = true;
            }
            // Step 4 checks only Run, not EN or the door, and waits for the camera to be free.
            if (圆心校准流程[4] && Run)
            {
                if (!Camera.Busy(CameraNum))
                {
                    Camera.GetResult(CameraNum);

                    if (Camera.Result[CameraNum].Count > 0)
                    {
                        // Only the first result is used, with its column and row divided by 1000.
                        圆心临时位置[圆心校准计数].X = Camera.Result[CameraNum][0].Q_COL / 1000;
                        圆心临时位置[圆心校准计数].Y = Camera.Result[CameraNum][0].Q_ROW / 1000;
                        圆心校准计数++;
                        // After the third point, the fitted centre is added to L基准X and L基准Y. A
                        // failed fit raises the alarm and leaves the reference unchanged.
                        if (圆心校准计数 >= 3)
                        {
                            ArcPass 圆心 = new ArcPass();
                            if (Calculate.GetCenter(圆心临时位置[0], 圆心临时位置[1], 圆心临时位置[2], ref 圆心))
                            {
                                L基准X.Value += 圆心.middle.X;
                                L基准Y.Value += 圆心.middle.Y;
                            }
                            else
                                PLC.Alm[(int)MES_ALM.圆心校准失败, (byte)GroupIndex] = true;
                            圆心校准流程[4] = false;
                            圆心校准流程[5] = true;
                            圆心校准计数 = 0;
                        }
                        else
                        {
                            // Fewer than three points: the sequence returns to step 2 to turn C to
                            // the next angle.
                            圆心校准流程[4] = false;
                            圆心校准流程[2] = true;
                        }
                    }
                    else
                    {
                        // An empty camera result raises the alarm and jumps straight to the exit.
                        // The counter is reset at the next start.
                        PLC.Alm[(int)MES_ALM.圆心校准失败, (byte)GroupIndex] = true;
                        圆心校准流程[4] = false;
                        圆心校准流程[5] = true;
                    }
                }
            }
            //退出
            if (圆心校准流程[5] && Run && EN && DoorClose)
            {
                // The exit turns C back to dot 0, then releases DotBusy and ends the run.
                YK_Controler.DotMove(AxisC, 0);
                if (AxisC.DotFlag(0))
                {
                    圆心校准流程[5] = false;
                    PLC.DotBusy = false;
                    Run = false;
                }

            }

            PLC.Tim_Internal = false;
            // Advances the internal timer address by 4, so the timer used here is not used by
            // whatever reads the address next.
            PLC.InternalTimAddr += 4;
        }




        /// <summary>
        /// Step-bit word for LineAOI, bound to WS word AddrWS. Bit 2 is never set; steps go 0, 1,
        /// 3, 4, 5, 6, 7, 8.
        /// </summary>
        public Mem_Base16 AOI流程;
        /// <summary>
        /// 进行相邻轨迹AOI检查
        /// </summary>
        public virtual void LineAOI(bool EN, ref bool Run)
        {
            // The door state is read once per scan. Only step 3 requires it.
            Boolean DoorClose = PLC.DoorClose[ProgramNum];


            // Losing EN cancels the run, and a stopped run zeroes the step word.
            if (!EN)
                Run = false;
            if (!Run)
                AOI流程.U = 0;
            if (PLC.DN(Run))
            {

                PLC.DotBusy = false;
            }
            // DotBusy is taken only in manual mode, because it is set to PLC.Manual. The stopwatch
            // starts only if it is not already running.
            if (Run && AOI流程.U == 0)
            {
                AOI流程[0] = true;
                PLC.DotBusy = PLC.Manual[ProgramNum];
                if (!StAOI.IsRunning)
                    StAOI.Restart();
            }
            // Resets the stopwatch once its milliseconds exceed uint.MaxValue.
            if (StAOI.ElapsedMilliseconds > uint.MaxValue)
            {
                StAOI.Stop();
                StAOI.Reset();
            }
            // Step 0 raises Z to dot 0.
            if (AOI流程[0])
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    AOI流程[0] = false;
                    AOI流程[1] = true;
                }
            }

            // Step 1 returns A and C to dot 0, then goes straight to step 3.
            if (AOI流程[1])
            {
                YK_Controler.DotMove(AxisA, 0);
                YK_Controler.DotMove(AxisC, 0);
                if (AxisA.DotFlag(0) && AxisC.DotFlag(0))
                {
                    AOI流程[1] = false;
                    AOI流程[3] = true;
                }
            }
            // Step 3 refreshes the positions, clears the result code, selects sub 0, and writes
            // C's current position back to the controller before requesting the run.
            if (AOI流程[3] && DoorClose)
            {
                CenPos();
                YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code = (int)DJ_ALM.正常;
                UseNum = 0;
                YKE_RESULT_CODE Res = ProCon.YKM_SetAxisPosition(0, AxisC.Num, AxisC.Position);
                PLC.ErrProcess("YKM_SetAxisPosition", Res);
                // Passes the panel's CCD position. The step is retried on each scan while Run
                // returns false.
                if (this.Run(*平台.Panel[0].CCDPos))
                {
                    AOI流程[3] = false;
                    AOI流程[4] = true;
                }
            }
            // Step 4 waits for Busy to drop, then turns the result code into an alarm and a panel
            // state.
            if (AOI流程[4] && Busy == false)
            {
                switch (ALM_Code)
                {
                    case DJ_ALM.检测失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.检测失败, (byte)GroupIndex] = true;
                        平台.Panel[0].PanelState = UnitObject_Base.PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.测高失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.检测高度失败, (byte)GroupIndex] = true;
                        平台.Panel[0].PanelState = UnitObject_Base.PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.指令执行错误:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.相机执行错误, (byte)GroupIndex] = true;
                        平台.Panel[0].PanelState = UnitObject_Base.PanelState.PanelState_NG;
                        break;
                    case DJ_ALM.外部程序失败:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.外部程序执行错误, (byte)GroupIndex] = true;
                        平台.Panel[0].PanelState = UnitObject_Base.PanelState.PanelState_NG;

                        AOI流程[4] = false;
                        AOI流程[5] = true;
                        break;
                    case DJ_ALM.无权限:
                        PLC.Log.Enqueue("1", 2);
                        PLC.Alm[(int)MES_ALM.相机无权限对应指令, (byte)GroupIndex] = true;
                        平台.Panel[0].PanelState = UnitObject_Base.PanelState.PanelState_NG;
                        break;
                    // Only 正常 marks the panel CCDDetection_OK, and it logs with a level of 1
                    // instead of 2.
                    case DJ_ALM.正常:
                        PLC.Log.Enqueue("1", 1);
                        平台.Panel[0].PanelState = UnitObject_Base.PanelState.CCDDetection_OK;
                        break;
                }

                // Every result code, including any not listed, moves on to step 5.
                AOI流程[4] = false;
                AOI流程[5] = true;
            }



            // Steps 5 and 7 also wait for Busy to be false and EN to be on. Step 5 raises Z, and
            // step 6 returns A and C.
            if (AOI流程[5] && Busy == false && EN)
            {
                YK_Controler.DotMove(AxisZ, 0);
                if (AxisZ.DotFlag(0))
                {
                    AOI流程[5] = false;
                    AOI流程[6] = true;
                }
            }
            if (AOI流程[6])
            {
                YK_Controler.DotMove(AxisA, 0);
                YK_Controler.DotMove(AxisC, 0);
                if (AxisA.DotFlag(0) && AxisC.DotFlag(0))
                {
                    AOI流程[6] = false;
                    AOI流程[7] = true;
                }
            }
            // Step 7 sends Y to dot 10, the pick position set by CenPos.
            if (AOI流程[7] && Busy == false && EN)
            {
                YK_Controler.DotMove(AxisY, 10);
                if (AxisY.DotFlag(10))
                {
                    AOI流程[7] = false;
                    AOI流程[8] = true;
                }
            }
            // Finishes the cycle: the panel is reset if the vacuum is off, the time is shown in
            // seconds (12345 ms shows 12.345), DotBusy is released, and the run is ended.
            if (AOI流程[8])
            {
                if (!平台.Panel[0].Vacuum.Valve)
                    平台.Panel[0].PanelState = UnitObject_Base.PanelState.PanelState_NONE;
                StAOI.Stop();
                D点胶计时Show.Value = StAOI.ElapsedMilliseconds / 1000.0;
                AOI流程[8] = false;
                PLC.DotBusy = false;
                Run = false;
            }
        }


        #endregion
        #region 枚举
        /// <summary>
        /// Bit offsets from AddrWX. Init uses literals 0.00 to 0.06 that match these values divided
        /// by 100.
        /// </summary>
        public enum X_Addr
        {
            CamZ轴等待 = 0,
            相机基准 = 1,
            Go = 2,
            取料位置 = 3,
            平台真空 = 4,
            圆心校准 = 5,
            AOI测试 = 6,
        }
        /// <summary>
        /// Word offsets from AddrDT used by Init. The Float32 entries sit two words apart.
        /// </summary>
        public enum DT_Addr
        {

            L基准X = 0,
            L基准Y = 2,
            L基准Z = 4,
      
            L基准相对X = 10,
            L基准相对Y = 12,
            L基准相对Z = 14,

            UAOI_X速度 = 20,
            UAOI_Y速度 = 21,
            UAOI_Z速度 = 22,
            UAOI_A速度 = 23,
            UAOI_C速度 = 24,

            DAOI计时Show = 100,
            L测高值Show = 102,

            

        }
        public enum HR_Addr
        {
            单元启用 = 0,
            同轴光源 = 1,
            背光光源 = 2,
        }
        #endregion
        #region 运动结构体
        [Serializable]
        public partial struct MoveOffsetPosition
        {
            /// <summary>
            /// The owning module. Count, Num and the NumChange event all go through its GroupIndex.
            /// </summary>
            public DispensingArcAoiEx Dis;
            public ArrayMem<double> X;
            public ArrayMem<double> Y;
            public ArrayMem<double> Z;
            /// <summary>
            /// Binds the offsets to their module and stores Count in its group record; each table
            /// holds Count slots.
            /// </summary>
            public MoveOffsetPosition(DispensingArcAoiEx Dis, int Count)
            {
                this.Dis = Dis;
                // The slot count is stored in the group record. Count reads it back from there,
                // not from the tables.
                YK_Controler.DisBase.Bit_Base[Dis.GroupIndex].MoveOffsetCount = Count;
                X = new ArrayMem<double>(Count);
                Y = new ArrayMem<double>(Count);
                Z = new ArrayMem<double>(Count);
            }
            public int Count { get { return YK_Controler.DisBase.Bit_Base[Dis.GroupIndex].MoveOffsetCount; } }
            /// <summary>
            /// The selected slot, kept in the group record. A change raises the module's NumChange.
            /// </summary>
            public int Num
            {
                set
                {
                    if (YK_Controler.DisBase.Bit_Base[Dis.GroupIndex].MoveOffsetNum != value)
                    {
                        YK_Controler.DisBase.Bit_Base[Dis.GroupIndex].MoveOffsetNum = value;
                        // Raised only when the stored slot number actually changes.
                        Dis.NumChange?.Invoke(Dis);
                    }
                }
                get { return YK_Controler.DisBase.Bit_Base[Dis.GroupIndex].MoveOffsetNum; }
            }
            /// <summary>
            /// These read and write the selected slot. With Num 1, CurrentX is X[1], the value
            /// CenPos refreshes on every scan.
            /// </summary>
            public double CurrentX { set { X[Num] = value; } get { return X[Num]; } }
            public double CurrentY { set { Y[Num] = value; } get { return Y[Num]; } }
            public double CurrentZ { set { Z[Num] = value; } get { return Z[Num]; } }

            /// <summary>
            /// Zeros the first Count slots of each table.
            /// </summary>
            public void Init()
            {
                for (int i = 0; i < Count; i++)
                {
                    X[i] = 0;
                    Y[i] = 0;
                    Z[i] = 0;
                }
            }
        }
        #endregion
        public delegate void NumChangeEventHandler(DispensingArcAoiEx Dis);

        public enum AlmType : byte
        {

            DisArrivalTimeForUse,
            DisArrivalTimeWarning,
            DisPreheatOK,

        }

        public struct AltimetryStatic
        {
            public bool IsEn;
            public double Value;
        }
    }
}
