/*
 * Runs per-scan state machines for a dispensing unit with two platforms. PT_S moves each
 * platform's Y, A, C, X1 and Y1 axes between the pickup, drop, camera and dispensing poses. DW_S
 * drives the camera gantry (AxisX[0], AxisZ[0]) and DJ_S drives the dispensing gantry (AxisX[1],
 * AxisZ[1]). Each flow keeps its step as bits in a word and is meant to be called repeatedly: it
 * reissues a move on every pass and advances only when DotFlag reports arrival. The flows hand off
 * through shared flags: PT_S sets 定位许可, 点胶许可 or AOI许可 once a platform reaches a pose, the gantry
 * flow then raises 定位运行, 点胶运行 or AOI运行, and it clears the permission after that run flag drops,
 * which lets PT_S move the platform again.
 */
namespace PLCEx.DispensingEx
{
    #region 引用命名空间
    using PLCEx.Data;
    using PLCEx.Data.Main.BaseStructure;
    using PLCEx.YKM;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using YKCat2;
    using PanelState = PLCEx.Data.Main.BaseStructure.UnitObject_Base.PanelState;
    #endregion

    /// <summary>
    /// 点胶机构
    /// </summary>
    public partial class DispensingArcEx
    {
        #region "构造函数及常量结构"
        /// <summary>轴位置编号(类型)</summary>
        public class AxisPosNum
        {
            /// <summary>编号值</summary>
            public ushort Value { get; }
            /// <summary>构造轴位置编号(类型)</summary>
            /// <param name="value">编号值</param>
            public AxisPosNum(ushort value)
            {
                // Values must be unique across all instances, so a repeated number in the table
                // below throws while the type initializes, surfacing as a
                // TypeInitializationException.
                if (UsedValues.Contains(value)) throw new ArgumentException($"位置编号{value}已经使用.....");
                UsedValues.Add(value);
                Value = value;
            }
            /// <summary>
            /// Static field initializers run in textual order, so this list must stay above the
            /// instances; placed below them, it would still be null when their constructors call
            /// Contains.
            /// </summary>
            private static readonly List<ushort> UsedValues = new List<ushort>();
            /// <summary>
            /// Each A entry and its B entry sit on adjacent numbers, so code adds the platform
            /// index to the A value: platform 1 with 点胶基准A (5) gives 6, which is 点胶基准B. 临时 (31) is
            /// a scratch slot that DW_S overwrites before it moves there.
            /// </summary>
            public static readonly AxisPosNum 等待 = new AxisPosNum(0), 相机基准A = new AxisPosNum(1), 相机基准B = new AxisPosNum(2),
                                              测高基准A = new AxisPosNum(3), 测高基准B = new AxisPosNum(4), 点胶基准A = new AxisPosNum(5),
                                              点胶基准B = new AxisPosNum(6), 校准位置 = new AxisPosNum(10), 取料 = new AxisPosNum(11),
                                              放料 = new AxisPosNum(12), 擦胶 = new AxisPosNum(13), 排胶 = new AxisPosNum(14), 临时 = new AxisPosNum(31);
        }
        // 事件枚举
        public enum AlmType : byte { DisArrivalTimeForUse = 0, DisArrivalTimeWarning = 1, DisPreheatOK = 2 }
        /// <summary>计算模式枚举</summary>
        public static string[] CalculateModeStrEn = new string[] { "None", "Calculate" };
        #endregion

        #region "公共数据"
        /// <summary>点胶机构的集合</summary>
        public static List<DispensingArcEx> Dis = new List<DispensingArcEx>();
        /// <summary>字节类</summary>
        private static readonly Bit8_Base[] Dot_S = new Bit8_Base[19];
        /// <summary>读取测高值</summary>
        public struct AltimetryStatic { public bool IsEn; public double Value; }
        /// <summary>
        /// 点胶报警类型
        /// </summary>
        public enum DJ_ALM
        {
            /// <summary>正常</summary>
            正常 = 0,
            /// <summary>检测失败</summary>
            检测失败 = 1,
            /// <summary>测高失败</summary>
            测高失败 = 2,
            /// <summary>指令执行错误</summary>
            指令执行错误 = 3,
            /// <summary>外部程序失败</summary>
            外部程序失败 = 4,
            /// <summary>无权限</summary>
            无权限 = 5
        }
        /// <summary>
        /// 字节类的类型记录
        /// </summary>
        public enum DJ_Type
        {
            /// <summary>无</summary>
            无 = -1,
            /// <summary>初始化</summary>
            初始化 = 0,
            /// <summary>圆孔点胶</summary>
            圆孔点胶 = 1,
            /// <summary>跑道点胶</summary>
            跑道点胶 = 2,
            /// <summary>定位拍照</summary>
            定位拍照 = 3,
            /// <summary>定位计算</summary>
            定位计算 = 4,
            /// <summary>视觉检测</summary>
            视觉检测 = 5,
            /// <summary>测高</summary>
            测高 = 6,
            /// <summary>测厚</summary>
            测厚 = 7,
            /// <summary>动作</summary>
            动作 = 8
        }
        /// <summary>
        /// 顺序号
        /// </summary>
        private static int SNum = 0;
        /// <summary>
        /// 点胶机构偏移结构
        /// </summary>
        [Serializable]
        public struct MoveOffsetPosition
        {
            /// <summary>组索引</summary>
            public int GroupIndex;
            /// <summary>X偏移</summary>
            public ArrayMem<double> X;
            /// <summary>Y偏移</summary>
            public ArrayMem<double> Y;
            /// <summary>Z偏移</summary>
            public ArrayMem<double> Z;
            /// <summary>构造偏移结构: binds it to its group record, stores the count there, and gives tables of that size</summary>
            public unsafe MoveOffsetPosition(int GroupIndex, int Count)
            {
                // GroupIndex selects the shared YK_Controler.DisBase.Bit_Base record that Count
                // and Num read and write.
                this.GroupIndex = GroupIndex;
                // The count lives in the shared record rather than in the struct, so Count and
                // Init follow that record; if the record is changed later, Count no longer matches
                // the size the three tables get here.
                YK_Controler.DisBase.Bit_Base[GroupIndex].MoveOffsetCount = Count;
                X = new ArrayMem<double>(Count);
                Y = new ArrayMem<double>(Count);
                Z = new ArrayMem<double>(Count);
            }
            /// <summary>点位个数</summary>
            public unsafe int Count { get => YK_Controler.DisBase.Bit_Base[GroupIndex].MoveOffsetCount; }
            /// <summary>编码(0-31:轨迹,31-64:区间)</summary>
            public unsafe int Num { get => YK_Controler.DisBase.Bit_Base[GroupIndex].MoveOffsetNum; set { if (YK_Controler.DisBase.Bit_Base[GroupIndex].MoveOffsetNum != value) YK_Controler.DisBase.Bit_Base[GroupIndex].MoveOffsetNum = value; } }
            /// <summary>初始化</summary>
            public void Init() { for (int i = 0; i < Count; i++) { X[i] = Y[i] = Z[i] = 0; } }
        }
        #endregion

        #region "平台流程"
        /// <summary>
        /// 平台流程
        /// </summary>
        /// <param name="Num">机构号</param>
        /// <param name="EN">使能</param>
        /// <param name="Wait">等待</param>
        /// <param name="Run">允许运行</param>
        public virtual void PT_S(int Num, bool EN, bool Wait, bool Run)
        {
            #region "定位轴Z的相机位与等待位"
            // Takes the lower of each pair as a clearance height. For example, with CamPos_Z
            // values 12.5 and 10, AxisZ[0] at 10.8 passes the "+ 1" test below and 11.2 fails it.
            double AxisZ二轴 = CamPos_Z(0) < CamPos_Z(1) ? CamPos_Z(0) : CamPos_Z(1),
                   AxisZ四轴 = WaitPos_Z(0) < WaitPos_Z(1) ? WaitPos_Z(0) : WaitPos_Z(1);
            #endregion
            #region "报警检测"
            // && binds tighter than ||, so either both transport interlocks for this platform or
            // the unlock override are needed, plus a closed door. For each gantry, it also needs
            // one of three conditions: its X is not at this platform's spot (Num + 1 camera base
            // for X[0], Num + 5 dispensing base for X[1]), AxisY's Dot_LE for that spot holds, or
            // its Z is within 1 of its clearance height.
            bool InterlockState = (InterlockLink[InterlockArcClass.Transport_BType.P1DispensingWorkstation + Num] && InterlockLink[InterlockArcClass.Transport_BType.P4DispensingWorkstation + Num] || InterlockLinkUnLock.Value) &&
            PLC.DoorClose[ProgramNum] && (!AxisX[0].DotFlag(Num + 1, PlatformWidth) ||
            AxisY[Num].Dot_LE(Num + 1, PlatformWidth) || AxisZ[0].Position <= AxisZ二轴 + 1) &&
            (!AxisX[1].DotFlag(Num + 5, PlatformWidth) || AxisY[Num].Dot_LE(Num + 5, PlatformWidth) ||
            AxisZ[1].Position <= AxisZ四轴 + 1);
            // If the interlocks drop during a Y move without the override, AxisY's Busy is
            // cleared; the move steps stop reissuing moves because InterlockState is now false.
            if (AxisY[Num].Busy && (!InterlockLink[InterlockArcClass.Transport_BType.P1DispensingWorkstation + Num] || !InterlockLink[InterlockArcClass.Transport_BType.P4DispensingWorkstation + Num]) && !InterlockLinkUnLock.Value) { AxisY[Num].Busy = false; }
            #endregion

            #region "自动流程"
            // U is the whole step word, so clearing it drops every step and no step runs while Run
            // is false.
            if (!Run) { 平台自动流程[Num].U = 0; }    //不能运行复位
            // On the PLC.DFN edge of Run the three permissions are dropped, so no gantry flow can
            // start work on this platform.
            if (PLC.DFN(Run)) { 定位许可[Num] = false; 点胶许可[Num] = false; AOI许可[Num] = false; }    //复位清理
            // Bit 1 is the dispatcher; every move step and the drop step return to it.
            if (Run && 平台自动流程[Num].U == 0) { 平台自动流程[Num][1] = true; }    //运行开始

            // Compares elapsed milliseconds with uint.MaxValue (about 49.7 days); past that, the
            // platform timer is reset to zero.
            if (StPT[Num].ElapsedMilliseconds > uint.MaxValue) { StPT[Num].Stop(); StPT[Num].Reset(); }
            //等待点胶准备好
            if (平台自动流程[Num][1] && !Wait)
            {
                // AutoStop leaves only bit 15 set, so U is nonzero and the flow stays parked until
                // Run goes false and true again. The branch order sets priority: pickup first,
                // then drop, camera, dispensing and AOI.
                if (PLC.AutoStop[ProgramNum]) { 平台自动流程[Num].U = 0; 平台自动流程[Num][15] = true; }
                else if (!平台[Num].Panel[0].Vacuum.Valve && (!AxisA[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) ||
                        !AxisC[Num].DotFlag((int)AxisPosNum.取料.Value) || !AxisX1[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) ||
                        !AxisY1[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) || !AxisY[Num].DotFlag((int)AxisPosNum.取料.Value)))
                {
                    // Without vacuum no panel is held, so the platform goes to pickup unless all
                    // five axes already report that pose, and no permission may stay set.
                    定位许可[Num] = false; 点胶许可[Num] = false; AOI许可[Num] = false;
                    平台自动流程[Num][1] = false; 平台自动流程[Num][2] = true;     //到取料位
                    TackTimeBase.Enqueue(Num, TackTimeType.到接料位);
                }
                else if (平台[Num].Panel[0].Vacuum.Valve && 平台[Num].Panel[0].PanelState >= PanelState.完成 &&
                    !定位许可[Num] && !点胶许可[Num] && !AOI许可[Num] && (!AxisA[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) ||
                    !AxisC[Num].DotFlag((int)AxisPosNum.放料.Value) || !AxisX1[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) ||
                    !AxisY1[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) || !AxisY[Num].DotFlag((int)AxisPosNum.放料.Value)))
                {
                    // A held panel at 完成 or later goes to the drop pose, but only once no gantry
                    // holds a permission on this platform.
                    平台自动流程[Num][1] = false; 平台自动流程[Num][3] = true;     //到放料位
                    TackTimeBase.Enqueue(Num, TackTimeType.到放料位);
                }
                else if (平台[Num].Panel[0].Vacuum.Valve && 平台[Num].Panel[0].PanelState == PanelState.定位开始 &&
                   !定位许可[Num] && !点胶许可[Num] && !AOI许可[Num] && 单元启用HR.Value)
                {
                    // 定位开始 sends the platform to the camera pose; this branch and the next two
                    // also need 单元启用HR.
                    平台自动流程[Num][1] = false; 平台自动流程[Num][5] = true;     //到检测位
                    TackTimeBase.Enqueue(Num, TackTimeType.到检测位);
                }
                else if (平台[Num].Panel[0].Vacuum.Valve && 平台[Num].Panel[0].PanelState == PanelState.视觉成功 &&
                    !定位许可[Num] && !点胶许可[Num] && !AOI许可[Num] && 单元启用HR.Value)
                {
                    // 视觉成功 sends the platform to the dispensing pose.
                    TackTimeBase.Enqueue(Num, TackTimeType.到点胶位);
                    平台自动流程[Num][1] = false; 平台自动流程[Num][6] = true;    //到点胶位
                }
                else if (平台[Num].Panel[0].Vacuum.Valve && 平台[Num].Panel[0].PanelState == PanelState.AOI开始 &&
                    !定位许可[Num] && !点胶许可[Num] && !AOI许可[Num] && 单元启用HR.Value)
                {
                    // AOI开始 sends the platform back to its camera pose for AOI.
                    TackTimeBase.Enqueue(Num, TackTimeType.到AOI位);
                    平台自动流程[Num][1] = false; 平台自动流程[Num][7] = true;    //到AOI位
                }
                else
                {
                    // With the unit disabled the permissions are dropped, and a held panel still
                    // in progress (from 定位开始 up to but not including 完成) is set to 放弃, which DJ_S
                    // counts as idle.
                    if (!单元启用HR.Value) { 定位许可[Num] = false; 点胶许可[Num] = false; AOI许可[Num] = false;
                        if (平台[Num].Panel[0].PanelState >= PanelState.定位开始 && 平台[Num].Panel[0].PanelState < PanelState.完成 && 平台[Num].Panel[0].Vacuum.Valve)
                            平台[Num].Panel[0].PanelState = PanelState.放弃; //运行结束
                    }
                }
            }
            //到取料位
            if (平台自动流程[Num][2] && !Wait && InterlockState)
            {
                // A, X1 and Y1 go to this platform's dispensing base, while C and Y go to the
                // single pickup number shared by both platforms.
                YK_Controler.DotMove(AxisA[Num], Num + (int)AxisPosNum.点胶基准A.Value); YK_Controler.DotMove(AxisC[Num], (int)AxisPosNum.取料.Value);
                YK_Controler.DotMove(AxisX1[Num], AxisY1[Num], Num + (int)AxisPosNum.点胶基准A.Value);
                YK_Controler.DotMove(AxisY[Num], (int)AxisPosNum.取料.Value);

                // The step ends only when all five axes report the pose; the dispatcher then waits
                // for the panel state or vacuum to change.
                if (AxisA[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) && AxisC[Num].DotFlag((int)AxisPosNum.取料.Value) &&
                    AxisX1[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) && AxisY1[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) &&
                    AxisY[Num].DotFlag((int)AxisPosNum.取料.Value)) {
                    TackTimeBase.Enqueue(Num, TackTimeType.到达接料位);
                    平台自动流程[Num][2] = false; 平台自动流程[Num][1] = true;
                }
            }
            //到放料位
            if (平台自动流程[Num][3] && !Wait && InterlockState)
            {
                // Uses the same pose as pickup except that C and Y use 放料; on arrival the flow
                // goes to step 4 instead of the dispatcher.
                YK_Controler.DotMove(AxisA[Num], Num + (int)AxisPosNum.点胶基准A.Value); YK_Controler.DotMove(AxisC[Num], (int)AxisPosNum.放料.Value);
                YK_Controler.DotMove(AxisX1[Num], AxisY1[Num], Num + (int)AxisPosNum.点胶基准A.Value);
                YK_Controler.DotMove(AxisY[Num], (int)AxisPosNum.放料.Value);

                if (AxisA[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) && AxisC[Num].DotFlag((int)AxisPosNum.放料.Value) &&
                    AxisX1[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) && AxisY1[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) &&
                    AxisY[Num].DotFlag((int)AxisPosNum.放料.Value))
                {
                    TackTimeBase.Enqueue(Num, TackTimeType.到达放料位);
                    平台自动流程[Num][3] = false; 平台自动流程[Num][4] = true;
                }
            }
            //放料
            if (平台自动流程[Num][4] && !Wait && !PLC.AutoStop[ProgramNum])
            {
                // Step 4 waits for the vacuum to switch off; it checks no interlock because
                // nothing moves.
                if (!平台[Num].Panel[0].Vacuum.Valve)
                {
                    TackTimeBase.Enqueue(Num, TackTimeType.放料完成);
                    #region "记录时间计算"
                    // Stores the cycle time in 10 ms units: 12,345 ms gives 1234 after truncation.
                    // A zero result is skipped, so it never becomes the minimum.
                    int cycleTime = (StJS.ElapsedMilliseconds > int.MaxValue) ? int.MaxValue : (int)(StJS.ElapsedMilliseconds / 10.0);
                    if (cycleTime > 0) { JS.Add(cycleTime); int[] Buf = JS.ToArray();
                        // DT[40002] gets the integer average (the sum divided by JS.ListCount),
                        // 40004 the maximum and 40006 the minimum, all in 10 ms units.
                        PLC.DT[40002].L = Buf.Sum() / JS.ListCount; PLC.DT[40004].L = Buf.Max(); PLC.DT[40006].L = Buf.Min(); }
                    // StJS is a single timer shared by both platforms, so each value is the time
                    // between consecutive drops on either platform.
                    StJS.Restart();
                    //记录时间
                    D平台计时Show[Num].Value = StPT[Num].ElapsedMilliseconds / 1000.0; StPT[Num].Restart();
                    #endregion
                    // Under AutoStop, the following else-if leaves step 4 the same way without
                    // waiting for the vacuum to go off.
                    平台自动流程[Num][4] = false; 平台自动流程[Num][1] = true;    //到等待点胶结束
                }
            }//点胶复位
            else if (平台自动流程[Num][4] && PLC.AutoStop[ProgramNum]) { 平台自动流程[Num][4] = false; 平台自动流程[Num][1] = true; }   //返回流程
            //到检测位
            if (平台自动流程[Num][5] && !Wait && InterlockState)
            {
                // For the camera pose all five axes use this platform's 相机基准 number, X1 and Y1
                // included.
                YK_Controler.DotMove(AxisX1[Num], AxisY1[Num], Num + (int)AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisY[Num], Num + (int)AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisA[Num], Num + (int)AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisC[Num], Num + (int)AxisPosNum.相机基准A.Value);
                if (AxisX1[Num].DotFlag(Num + (int)AxisPosNum.相机基准A.Value) && AxisY1[Num].DotFlag(Num + (int)AxisPosNum.相机基准A.Value) &&
                    AxisY[Num].DotFlag(Num + (int)AxisPosNum.相机基准A.Value) && AxisA[Num].DotFlag(Num + (int)AxisPosNum.相机基准A.Value) &&
                    AxisC[Num].DotFlag(Num + (int)AxisPosNum.相机基准A.Value))
                {
                    TackTimeBase.Enqueue(Num, TackTimeType.到达检测位);
                    // DW_S step 4 waits for 定位许可; every dispatcher branch needs the permission
                    // false, so the platform holds still until DW_S clears it.
                    定位许可[Num] = true; 平台自动流程[Num][5] = false; 平台自动流程[Num][1] = true;
                }
            }
            //到点胶位
            if (平台自动流程[Num][6] && !Wait && InterlockState)
            {
                // Only Y, A and C move here; this step does not move X1 or Y1.
                YK_Controler.DotMove(AxisY[Num], Num + (int)AxisPosNum.点胶基准A.Value); YK_Controler.DotMove(AxisA[Num], Num + (int)AxisPosNum.点胶基准A.Value);
                YK_Controler.DotMove(AxisC[Num], Num + (int)AxisPosNum.点胶基准A.Value);
                if (AxisY[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) && AxisA[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value) &&
                    AxisC[Num].DotFlag(Num + (int)AxisPosNum.点胶基准A.Value))
                {
                    TackTimeBase.Enqueue(Num, TackTimeType.到达点胶位);
                    // 点胶许可 releases DJ_S step 4, and DJ_S clears it after dispensing.
                    点胶许可[Num] = true; 平台自动流程[Num][6] = false; 平台自动流程[Num][1] = true;
                }
            }
            //到AOI位
            if (平台自动流程[Num][7] && !Wait && InterlockState)
            {
                // AOI uses the camera base numbers for Y, A and C and does not move X1 or Y1.
                YK_Controler.DotMove(AxisY[Num], Num + (int)AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisA[Num], Num + (int)AxisPosNum.相机基准A.Value);
                YK_Controler.DotMove(AxisC[Num], Num + (int)AxisPosNum.相机基准A.Value);
                if (AxisY[Num].DotFlag(Num + (int)AxisPosNum.相机基准A.Value) && AxisA[Num].DotFlag(Num + (int)AxisPosNum.相机基准A.Value) &&
                    AxisC[Num].DotFlag(Num + (int)AxisPosNum.相机基准A.Value))
                {
                    TackTimeBase.Enqueue(Num, TackTimeType.到达AOI位);
                    // AOI许可 releases DW_S step 7, which clears it once AOI运行 drops.
                    AOI许可[Num] = true; 平台自动流程[Num][7] = false; 平台自动流程[Num][1] = true;
                }
            }
            #endregion
        }
        #endregion

        #region "定位流程"
        /// <summary>
        /// 点胶定位点角位流程
        /// </summary>
        /// <param name="EN">使能</param>
        /// <param name="Wait">等待</param>
        /// <param name="Run">允许运行</param>
        public virtual unsafe void DW_S(bool EN, bool Wait, bool Run)
        {
            // Tim_Internal is on only while this method runs, and InternalTimAddr is incremented
            // at the end, so PLC.T[PLC.InternalTimAddr] here names this call's timer slot; the
            // calling order of the flows decides which slot each one gets.
            PLC.Tim_Internal = true;    //启动内部计时器操作
            // With EN false, Run is forced false, so the lines below clear the step word.
            if (!EN) Run = false;   //禁止运行
            if (PLC.DFN(Run)) { 点胶_ON = false; }    //复位清理
            if (!Run) { 定位自动流程.U = 0; }    //不能运行复位
            // Step 0 moves AxisZ[0] to its wait position before any X move.
            if (Run && 定位自动流程.U == 0) { 定位自动流程[0] = true; }    //运行开始
            //回安全位
            if (定位自动流程[0] & EN && !Wait)
            {
                YK_Controler.DotMove(AxisZ[0], (int)AxisPosNum.等待.Value);
                if (AxisZ[0].DotFlag((int)AxisPosNum.等待.Value))
                {
                    定位自动流程[0] = false; 定位自动流程[1] = true;
                }
            }
            //等待运行
            if (定位自动流程[1] & EN && !Wait)
            {
                #region "等待"
                // AutoStop parks the flow at bit 15, as in PT_S.
                if (PLC.AutoStop[ProgramNum]) { 定位自动流程.U = 0; 定位自动流程[15] = true; }
                else if (平台[0].Panel[0].PanelState == PanelState.定位开始 && 平台[0].Panel[0].Vacuum.Valve && 单元启用HR.Value)
                {
                    // Platform 0 is checked first, so it wins when both platforms request
                    // positioning; CamPlatformNum selects the platform for the later steps and for
                    // the TackTimeBase entries.
                    StDW.Restart(); CamPlatformNum = 0; CenPos();
                    定位自动流程[1] = false; 定位自动流程[3] = true; TackTimeBase.Enqueue(CamPlatformNum, TackTimeType.检测开始);
                }
                else if (平台[1].Panel[0].PanelState == PanelState.定位开始 && 平台[1].Panel[0].Vacuum.Valve && 单元启用HR.Value)
                {
                    StDW.Restart(); CamPlatformNum = 1; CenPos();
                    定位自动流程[1] = false; 定位自动流程[3] = true; TackTimeBase.Enqueue(CamPlatformNum, TackTimeType.检测开始);
                }
                else if (平台[0].Panel[0].PanelState == PanelState.AOI开始 && 平台[0].Panel[0].Vacuum.Valve && 单元启用HR.Value)
                {
                    // AOI requests are served only after both positioning checks fail; StAOI times
                    // the AOI run.
                    StAOI.Restart(); CamPlatformNum = 0; CenPos();
                    定位自动流程[1] = false; 定位自动流程[6] = true; TackTimeBase.Enqueue(CamPlatformNum, TackTimeType.AOI开始);
                }
                else if (平台[1].Panel[0].PanelState == PanelState.AOI开始 && 平台[1].Panel[0].Vacuum.Valve && 单元启用HR.Value)
                {
                    StAOI.Restart(); CamPlatformNum = 1; CenPos();
                    定位自动流程[1] = false; 定位自动流程[6] = true; TackTimeBase.Enqueue(CamPlatformNum, TackTimeType.AOI开始);
                }
                else if (单元启用HR.Value && PLC.T[PLC.InternalTimAddr].Out)
                {
                    // Once the timer output is on, a wipe is requested once: the preset is
                    // reloaded with D擦胶间隔, 擦胶运行 is set, and 擦胶吐胶 is set only if D排胶时间 is positive.
                    // The step stays at 1.
                    if (!擦胶运行) { PLC.T[PLC.InternalTimAddr].EV = (uint)D擦胶间隔.Value; 擦胶运行 = true; 擦胶吐胶 = D排胶时间.Value > 0 && 单元启用HR.Value; }
                }
                #endregion
                else { 定位自动流程[1] = false; 定位自动流程[2] = true; }   //屏蔽计时器
            }
            //到排胶位
            if (定位自动流程[2] & EN && !Wait)
            {
                // With nothing to do, X[0] parks at the midpoint of the two camera bases,
                // rewritten into slot 临时 on each pass: bases at 100 and 300 give 200. The flow
                // then loops through steps 0 and 1 again to recheck for work.
                AxisX[0].DotPosition[(int)AxisPosNum.临时.Value] = (AxisX[0].DotPosition[(int)AxisPosNum.相机基准A.Value] + AxisX[0].DotPosition[(int)AxisPosNum.相机基准B.Value]) / 2;
                YK_Controler.DotMove(AxisX[0], (int)AxisPosNum.临时.Value);
                if (AxisX[0].DotFlag((int)AxisPosNum.临时.Value))
                {
                    定位自动流程[2] = false; 定位自动流程[0] = true;
                }
            }
            //到检测位
            if (定位自动流程[3] & EN && !Wait)
            {
                YK_Controler.DotMove(AxisX[0], CamPlatformNum + (int)AxisPosNum.相机基准A.Value);
                if (AxisX[0].DotFlag(CamPlatformNum + (int)AxisPosNum.相机基准A.Value))
                {
                    定位自动流程[3] = false; 定位自动流程[4] = true;
                }
            }
            //检测开始
            if (定位自动流程[4] & EN && 定位许可[CamPlatformNum] && !Wait)
            {
                // Waits for PT_S to report the platform at its camera pose; 定位运行 then starts the
                // positioning run.
                定位运行 = true; 定位自动流程[4] = false; 定位自动流程[5] = true;
            }
            //检测等待
            if (定位自动流程[5] & EN && !定位运行)
            {
                // This step has no Wait check, so completion is recorded as soon as 定位运行 falls,
                // and clearing 定位许可 lets PT_S move the platform on.
                TackTimeBase.Enqueue(CamPlatformNum, TackTimeType.检测完成);
                定位许可[CamPlatformNum] = false; 定位自动流程[5] = false; 定位自动流程[0] = true;
            }
            //到AOI检测位
            if (定位自动流程[6] & EN && !Wait)
            {
                YK_Controler.DotMove(AxisX[0], CamPlatformNum + (int)AxisPosNum.相机基准A.Value);
                if (AxisX[0].DotFlag(CamPlatformNum + (int)AxisPosNum.相机基准A.Value))
                {
                    定位自动流程[6] = false; 定位自动流程[7] = true;
                }
            }
            //AOI检测开始
            if (定位自动流程[7] & EN && AOI许可[CamPlatformNum] && !Wait)
            {
                // Uses the same handshake as positioning, with AOI许可 and AOI运行.
                AOI运行 = true; 定位自动流程[7] = false; 定位自动流程[8] = true;
            }
            //AOI检测等待
            if (定位自动流程[8] & EN && !AOI运行)
            {
                TackTimeBase.Enqueue(CamPlatformNum, TackTimeType.AOI完成);
                AOI许可[CamPlatformNum] = false; 定位自动流程[8] = false; 定位自动流程[0] = true;
            }

            // The increment must follow every use of PLC.T[PLC.InternalTimAddr] in this method.
            PLC.Tim_Internal = false;   //关闭内部计时器操作
            PLC.InternalTimAddr++;
        }
        #endregion

        #region "点胶流程"
        /// <summary>
        /// 大机构的点胶流程
        /// </summary>
        /// <param name="EN">使能</param>
        /// <param name="Wait">等待</param>
        /// <param name="Run">允许运行</param>
        public virtual void DJ_S(bool EN, bool Wait, bool Run)
        {
            // Uses the same timer-slot window as DW_S.
            PLC.Tim_Internal = true;    //启动内部计时器操作
            if (!EN) Run = false;   //禁止运行
            if (PLC.DFN(Run)) { 点胶_ON = false; }    //复位清理
            if (!Run) { 点胶自动流程.U = 0; }    //不能运行复位
            if (Run && 点胶自动流程.U == 0) { 点胶自动流程[0] = true; }    //运行开始
            //回安全位
            if (点胶自动流程[0] & EN && !Wait && !擦胶运行)
            {
                // Step 0 also waits for any wipe to finish before moving AxisZ[1].
                YK_Controler.DotMove(AxisZ[1], (int)AxisPosNum.等待.Value);
                if (AxisZ[1].DotFlag((int)AxisPosNum.等待.Value))
                {
                    点胶自动流程[0] = false; 点胶自动流程[1] = true;
                }
            }
            //等待运行
            bool platformsIdle = (平台[0].Panel[0].PanelState == PanelState.无 || 平台[0].Panel[0].PanelState == PanelState.放弃 || !平台[0].Panel[0].Vacuum.Valve) &&
                        (平台[1].Panel[0].PanelState == PanelState.无 || 平台[1].Panel[0].PanelState == PanelState.放弃 || !平台[1].Panel[0].Vacuum.Valve);
            // The wipe interval timer is fed true only while this flow idles at step 1. It also
            // needs both platforms idle (state 无 or 放弃, or vacuum off), a positive interval, no
            // Wait, and no positioning, dispensing, AOI or wipe run active.
            PLC.T[PLC.InternalTimAddr].Tim(点胶自动流程[1] && platformsIdle && !Wait && D擦胶间隔.Value > 0 && !擦胶运行 && !定位运行 && !点胶运行 && !AOI运行 && 单元启用HR.Value, (uint)D擦胶间隔.Value);
            // Step 1 is also blocked while a wipe is in progress.
            if (点胶自动流程[1] & EN && !Wait && !擦胶运行)
            {
                #region "等待"
                if (PLC.AutoStop[ProgramNum]) { 点胶自动流程.U = 0; 点胶自动流程[15] = true; }
                else if (平台[0].Panel[0].PanelState == PanelState.视觉成功 && 平台[0].Panel[0].Vacuum.Valve && (单元启用HR.Value || IsForceRun) && !擦胶运行)
                {
                    // Platform 0 is checked first; IsForceRun allows dispensing even with 单元启用HR
                    // off, and DisPlatformNum selects the platform for the later steps.
                    StDJ.Restart(); DisPlatformNum = 0; CenPos();
                    点胶自动流程[1] = false; 点胶自动流程[3] = true;
                    TackTimeBase.Enqueue(DisPlatformNum, TackTimeType.点胶开始);
                }
                else if (平台[1].Panel[0].PanelState == PanelState.视觉成功 && 平台[1].Panel[0].Vacuum.Valve && (单元启用HR.Value || IsForceRun) && !擦胶运行)
                {
                    StDJ.Restart(); DisPlatformNum = 1; CenPos();
                    点胶自动流程[1] = false; 点胶自动流程[3] = true;
                    TackTimeBase.Enqueue(DisPlatformNum, TackTimeType.点胶开始);
                }
                else if (单元启用HR.Value && PLC.T[PLC.InternalTimAddr].Out)
                {
                    // Makes the same wipe request as DW_S, driven by the timer that the Tim call
                    // above runs in this flow's slot.
                    if (!擦胶运行) { PLC.T[PLC.InternalTimAddr].EV = (uint)D擦胶间隔.Value; 擦胶运行 = true; 擦胶吐胶 = D排胶时间.Value > 0 && 单元启用HR.Value; }
                }
                #endregion
                else { 点胶自动流程[1] = false; 点胶自动流程[2] = true; }   //屏蔽计时器
            }
            //到排胶位
            if (点胶自动流程[2] & EN && !Wait)
            {
                // When idle, X[1] moves to 排胶 and the flow returns to step 0, so each pass
                // rechecks for work.
                YK_Controler.DotMove(AxisX[1], (int)AxisPosNum.排胶.Value);
                if (AxisX[1].DotFlag((int)AxisPosNum.排胶.Value))
                {
                    点胶自动流程[2] = false; 点胶自动流程[0] = true;
                }
            }
            //到点胶位
            if (点胶自动流程[3] & EN && !Wait && !擦胶运行)
            {
                YK_Controler.DotMove(AxisX[1], DisPlatformNum + (int)AxisPosNum.点胶基准A.Value);
                if (AxisX[1].DotFlag(DisPlatformNum + (int)AxisPosNum.点胶基准A.Value))
                {
                    点胶自动流程[3] = false; 点胶自动流程[4] = true;
                }
            }
            //点胶开始
            if (点胶自动流程[4] & EN && 点胶许可[DisPlatformNum] && !Wait)
            {
                // Waits for 点胶许可 from PT_S step 6 before setting 点胶运行.
                点胶运行 = true; 点胶自动流程[4] = false; 点胶自动流程[5] = true;
            }
            //点胶等待
            if (点胶自动流程[5] & EN && !点胶运行)
            {
                TackTimeBase.Enqueue(DisPlatformNum, TackTimeType.点胶完成);
                点胶许可[DisPlatformNum] = false;
                // Example with U间隔 = 3 and the counter at 0: the first and second dispenses leave
                // it at 1 and 2 and return to step 0, and the third makes it 3, which resets it,
                // starts a wipe and goes to step 6. Forced runs or a disabled unit reset the count
                // instead.
                if (U间隔.Value > 0 && 单元启用HR.Value && !IsForceRun)
                {
                    // If U间隔 is lowered below the current count, the count is not raised, and the
                    // test below triggers a wipe at once.
                    if (擦胶计数 < U间隔.Value) 擦胶计数++;
                    if (擦胶计数 >= U间隔.Value)
                    { 擦胶计数 = 0; 擦胶吐胶 = D排胶时间.Value > 0 && 单元启用HR.Value; 擦胶运行 = true; 点胶自动流程[5] = false; 点胶自动流程[6] = true; }
                    else { StDJ.Stop(); D点胶计时Show[1].Value = StDJ.ElapsedMilliseconds / 1000.0; 点胶自动流程[5] = false; 点胶自动流程[0] = true; }
                }
                else { StDJ.Stop(); D点胶计时Show[1].Value = StDJ.ElapsedMilliseconds / 1000.0; 擦胶计数 = 0; 点胶自动流程[5] = false; 点胶自动流程[0] = true; }
            }
            //擦胶等待
            if (点胶自动流程[6] & EN && !擦胶运行)
            {
                // On this path the time shown in D点胶计时Show[1] includes the wipe, because StDJ
                // keeps running until the wipe ends.
                StDJ.Stop(); D点胶计时Show[1].Value = StDJ.ElapsedMilliseconds / 1000.0;
                点胶自动流程[6] = false; 点胶自动流程[0] = true;
            }

            PLC.Tim_Internal = false;   //关闭内部计时器操作
            PLC.InternalTimAddr++;
        }
        private bool ReadProbe(out double value)
        {
            YKE_RESULT_CODE RC; uint State;
            // Reads the hardware probe on AxisZ[1]'s axis number; errors are passed to
            // PLC.ErrProcess, and value is returned even when State is not 1.
            RC = ProCon.YKM_ReadProbeStatusHard(0, AxisZ[1].Num, 0, out State, out value);
            PLC.ErrProcess("YKM_ReadProbeStatusHard", RC, true);
            // Callers get true only when the status is 1.
            return State == 1;
        }
        private void JZMove(double TargetPos, double SlowVel)
        {
            YKE_RESULT_CODE RC;
            // The probe is stopped and restarted on AxisZ[1] before the move, so it is armed when
            // the axis starts toward TargetPos at SlowVel; ReadProbe can then query the result.
            RC = ProCon.YKM_StopProbeHard(0, AxisZ[1].Num, 0);
            PLC.ErrProcess("YKM_StopProbeHard", RC, true);
            RC = ProCon.YKM_StartProbeHard(0, AxisZ[1].Num, 0);
            PLC.ErrProcess("YKM_StartProbeHard", RC, true);
            YK_Controler.PMove(AxisZ[1], SlowVel, TargetPos, YK_Controler.Posi_Mode.回到安全);
        }
        #endregion
    }
}
