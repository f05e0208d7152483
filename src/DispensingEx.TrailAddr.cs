/*
 * Holds the shared state and step sequences of a dispensing module. AxisPosNum numbers axis target
 * slots. MoveOffsetPosition keeps X/Y/Z offset tables whose count and current index sit in the
 * controller's per-group block. The X_Addr, HR_Addr and DT_Addr enums give offsets for named
 * items. Cam_S and UV_S do one pass per call and keep their progress as bits of a step word, so
 * they must be called repeatedly: a move step only advances once DotFlag reports arrival. Cam_S
 * picks the platform and panel to photograph, and UV_S cures finished panels and updates their
 * PanelState1.
 */
using System;
using System.Collections.Generic;

using PLCEx.Data;
using PLCEx.Data.Mem;
using PLCEx.Data.Main;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.YKM;

using static PLCEx.Data.PLC;
using static System.Math;

namespace PLCEx.DispensingEx
{
    public partial class DispensingEx
    {
		//=========================状态========================================
		 public static List<DispensingEx> Dis = new List<DispensingEx>();

		/// <summary>
		/// Named slot numbers for axis positions; the statics below register 0 to 15 and 31 when
		/// the type initialises.
		/// </summary>
		public class AxisPosNum//轴位置编号
		{
			public ushort Value { get; }
			private static readonly List<ushort> UsedValues = new List<ushort>();
			public static readonly AxisPosNum 等待 = new AxisPosNum(0);
			public static readonly AxisPosNum 基准A1 = new AxisPosNum(1);
			public static readonly AxisPosNum 基准A2 = new AxisPosNum(2);
			public static readonly AxisPosNum 基准B1 = new AxisPosNum(3);
			public static readonly AxisPosNum 基准B2 = new AxisPosNum(4);
			public static readonly AxisPosNum 检测1 = new AxisPosNum(5);
			public static readonly AxisPosNum 检测2 = new AxisPosNum(6);
			public static readonly AxisPosNum FOF检测1 = new AxisPosNum(7);
			public static readonly AxisPosNum FOF检测2 = new AxisPosNum(8);
			public static readonly AxisPosNum 点胶 = new AxisPosNum(9);
			public static readonly AxisPosNum 固化 = new AxisPosNum(10);
			public static readonly AxisPosNum 取料 = new AxisPosNum(11);
			public static readonly AxisPosNum 放料 = new AxisPosNum(12);
			public static readonly AxisPosNum 擦胶 = new AxisPosNum(13);
			public static readonly AxisPosNum 排胶 = new AxisPosNum(14);
			public static readonly AxisPosNum 校准 = new AxisPosNum(15);
			public static readonly AxisPosNum 临时 = new AxisPosNum(31);
			public AxisPosNum(ushort value)//用户定义位置编号，所有编号必须唯一
			{
				// The check spans every instance ever created, including the statics above, so a
				// second AxisPosNum(5) throws ArgumentException; values are never removed from
				// UsedValues.
				if(UsedValues.Contains(value)) throw new ArgumentException($"位置编号{value}已经使用.....");
				UsedValues.Add(value);
				Value = value;
			}
		}

		#region 坐标偏移结构体
		[Serializable] public struct MoveOffsetPosition
		{
			public DispensingEx Dis;
			public ArrayMem<Double> X,Y,Z;
			/// <summary>
			/// Binds the offsets to their module and stores Count in the module's group base; each
			/// table holds Count entries.
			/// </summary>
			public unsafe MoveOffsetPosition(DispensingEx Dis,Int32 Count)
			{
				this.Dis = Dis;
				// Count is stored in the controller's block for this group, not in the struct, so
				// Count reads back whatever the latest construction for the same GroupIndex wrote.
				YK_Controler.DisBase.Bit_Base[(int)Dis.GroupIndex].MoveOffsetCount = Count;
				X = new ArrayMem<Double>(Count);
				Y = new ArrayMem<Double>(Count);
				Z = new ArrayMem<Double>(Count);
			}
			/// <summary>
			/// The Current properties index the tables with Num as it stands, with no range check
			/// here, so Num is expected to stay below Count.
			/// </summary>
			public Double CurrentX { get { return X[Num]; } set { X[Num] = value;} }
			public Double CurrentY { get { return Y[Num]; } set { Y[Num] = value;} }
			public Double CurrentZ { get { return Z[Num]; } set { Z[Num] = value;} }
			public unsafe Int32 Count => YK_Controler.DisBase.Bit_Base[(int)Dis.GroupIndex].MoveOffsetCount;
			/// <summary>
			/// Num also lives in the group's block, so every copy of this struct for one group
			/// shares it. The setter writes and raises Dis.NumChange only on a real change: setting
			/// 3 twice fires once.
			/// </summary>
			public unsafe Int32 Num { get { return YK_Controler.DisBase.Bit_Base[(int)Dis.GroupIndex].MoveOffsetNum; }set { if(YK_Controler.DisBase.Bit_Base[(int)Dis.GroupIndex].MoveOffsetNum!=value) { YK_Controler.DisBase.Bit_Base[(int)Dis.GroupIndex].MoveOffsetNum = value; Dis.NumChange?.Invoke(Dis); } } }
			public void Init()
			{
				for(int I=0;I<Count;I++)
				{
					X[I] = 0;
					Y[I] = 0;
					Z[I] = 0;
				}
				// Setting Num to 0 fires NumChange only if Num was not already 0.
				Num = 0;
			}
		}
		#endregion

        /// <summary>
        /// The A-side items 16 to 23 and B-side items 24 to 31 follow the same order, so a B item
        /// sits 8 above its A counterpart (固化B位置 25 = 固化A位置 17 + 8).
        /// </summary>
        public enum X_Addr
        {
            Z轴等待 = 0,
            Z轴点胶 = 1,
            基准A1 = 2,
            基准A2 = 3,
            基准B1 = 4,
            基准B2 = 5,
            检测1 = 6,
            检测2 = 7,
            擦胶气缸 = 8,
            擦胶电机 = 9,
            擦胶位置 = 10,
            排胶位置 = 11,
            喷液 = 12,
            擦胶 = 13,
            胶阀 = 14,
            路径测试 = 15,

            固化A升降 = 16,
            固化A位置 = 17,
            UVA = 18,
            取料A位置 = 19,
            放料A位置 = 20,
            平台A升降=21,
            平台A真空1=22,
            平台A真空2=23,

            固化B升降 = 24,
            固化B位置 = 25,
            UVB = 26,
            取料B位置 = 27,
            放料B位置 = 28,
            平台B升降 = 29,
            平台B真空1 = 30,
            平台B真空2 = 31,

            FOF检测1 = 32,
            FOF检测2 = 33,

            校准A = 34,
            校准B = 35,


        }

        public enum HR_Addr
        {

            单元A启用 = 0,
            单元B启用 = 1,
            出胶有效 = 2,
            固化启用 = 3,
            FOF启用 = 4,
            Jog操作模式 = 5,

        }

        /// <summary>
        /// Offsets are hand-assigned and not contiguous: most step by 2 and the S坐标系 entries by 3.
        /// The A and B groups repeat a layout (L基准BX = L基准AX + 10, L取料位置B = L取料位置A + 12), so a new
        /// entry needs a value that collides with none listed.
        /// </summary>
        public enum DT_Addr
        {
            L基准AX = 0,
            L基准AY = 2,
            L基准AZ = 4,
            L基准BX = 10,
            L基准BY = 12,
            L基准BZ = 14,
            L间距 = 16,
            D拍照延时 = 18,
            L基准A相对X = 20,
            L基准A相对Y = 22,
            L基准A相对Z = 24,
            U间隔 = 26,
            L基准B相对X = 30,
            L基准B相对Y = 32,
            L基准B相对Z = 34,
            UAxisA = 36,
            LZ等待位置 = 40,
            LZ点胶位置 = 42,
            D点胶压力 = 46,
            D灌胶压力 = 48,
            D固化时间 = 50,
            L擦胶X = 52,
            L擦胶Z = 54,
            L排胶X = 56,
            L排胶Z = 58,
            D擦胶次数 = 60,
            D擦胶距离 = 62,
            D擦胶间隔 = 64,
            D卷带计数 = 66,
            D卷带距离 = 68,
            D提醒距离 = 70,
            D排胶时间 = 72,
            D校准吐胶 = 74,
            D喷液时间 = 76,
            D喷液间隔 = 78,

            L取料位置A = 80,
            L放料位置A = 82,
            L固化位置A = 84,
            L取料位置A_Offset = 86,
            L放料位置A_Offset = 88,
            L固化位置A_Offset = 90,

            L取料位置B = 92,
            L放料位置B = 94,
            L固化位置B = 96,
            L取料位置B_Offset = 98,
            L放料位置B_Offset = 100,
            L固化位置B_Offset = 102,

            L校准位置X = 104,
            L校准位置Y = 106,
            L校准位置Z = 108,

            L坐标系偏移 = 110,
            L坐标系A轴坐标 = 122,
            L坐标系C轴坐标 = 128,
            S坐标系A轴向量 = 134,
            S坐标系C轴向量 = 137,
            S坐标系X轴向量 = 140,
            S坐标系Y轴向量 = 143,
            S坐标系Z轴向量 = 146,
            LGroupShowX = 160,
            LGroupShowY = 162,
            LGroupShowZ = 164,
            LGroupShowA = 166,
            LGroupShowB = 168,
            LGroupShowC = 170,
            LGroupShowVel = 172,
            L无尘布Show = 180,
            L点胶压力Show = 182,
            D点胶计数Show = 184,
            D点胶计时Show = 186,
            D平台计时Show = 188,

            LZ相机位置 = 192,
        }


        public virtual void Cam_S(YK_Axis AxisX, Boolean EN, Boolean Wait, Boolean Run)
        {
            // Tim_Internal is held true for the whole body and cleared at the end, and
            // InternalTimAddr goes up once per call whichever step ran.
            PLC.Tim_Internal = true;

            // EN low forces Run low, Run low clears every step bit, and Run high with no bit set
            // starts at bit 0. Once AutoStop sets bit 15 the word stays nonzero, so the sequence
            // only restarts after Run drops and clears it.
            if(!EN) Run = false;
            if(!Run) 相机自动流程.U = 0;
            if(Run && 相机自动流程.U == 0) 相机自动流程[0] = true;
            if(相机自动流程[0] & EN & !Wait)//0相机待机
            {
                if(PLC.AutoStop[ProgramNum,UnitNum])
                {
                    相机自动流程.U = 0;
                    相机自动流程[15] = true;
                }
                else
                {
                    // Choices are tried in order: single panel on platform 0, then on platform 1
                    // if IsDoubleY, then the two-panel cases in the same order. A single panel
                    // must be 未固化, with vacuum on and its unit enabled. If nothing matches, step 1
                    // parks X and returns to bit 0 to check again.
                    if(!IsDoublePanle && 平台[0].Panel[0].PanelState==UnitObject_Base.PanelState.未固化 && 平台[0].Panel[0].Vacuum.Valve && 单元启用HR[0].Value)//翻盖，1号未点胶，0点
                    {
                        AxisCamY_Num = 0;
                        相机自动流程[0] = false;
                        相机自动流程[2] = true;
                    }
                    else if(!IsDoublePanle && IsDoubleY && 平台[1].Panel[0].PanelState==UnitObject_Base.PanelState.未固化 && 平台[1].Panel[0].Vacuum.Valve && 单元启用HR[1].Value)//翻盖，1号未点胶，1点
                    {
                        AxisCamY_Num = 1;
                        相机自动流程[0] = false;
                        相机自动流程[2] = true;
                    }
                    else if(IsDoublePanle && (平台[0].Panel[0].Vacuum.Valve||平台[0].Panel[1].Vacuum.Valve) && (平台[0].Panel[0].PanelState==UnitObject_Base.PanelState.未固化||平台[0].Panel[0].Vacuum.Valve==false)&&(平台[0].Panel[1].PanelState==UnitObject_Base.PanelState.未固化||平台[0].Panel[1].Vacuum.Valve==false)&&单元启用HR[0].Value)//拼板，1号未点胶，0点
                    {
                        // The two-panel case needs at least one panel with vacuum on and every
                        // panel with vacuum on to be 未固化. PanleCamAB takes panel 0 if it
                        // qualifies, else panel 1. For example, panel 0 without vacuum and panel 1
                        // 未固化 with vacuum gives 1.
                        AxisCamY_Num = 0;
                        if(平台[AxisCamY_Num].Panel[0].PanelState == UnitObject_Base.PanelState.未固化 && 平台[AxisCamY_Num].Panel[0].Vacuum.Valve) PanleCamAB = 0;
                        else if(平台[AxisCamY_Num].Panel[1].PanelState == UnitObject_Base.PanelState.未固化 && 平台[AxisCamY_Num].Panel[1].Vacuum.Valve) PanleCamAB = 1;
                        else PanleCamAB = 0;

                        相机自动流程[0] = false;
                        相机自动流程[2] = true;
                    }
                    else if(IsDoublePanle && IsDoubleY && (平台[1].Panel[0].Vacuum.Valve||平台[1].Panel[1].Vacuum.Valve) && (平台[1].Panel[0].PanelState==UnitObject_Base.PanelState.未固化||平台[1].Panel[0].Vacuum.Valve==false)&&(平台[1].Panel[1].PanelState==UnitObject_Base.PanelState.未固化||平台[1].Panel[1].Vacuum.Valve==false)&&单元启用HR[1].Value)//拼板，1号未点胶，1点
                    {
                        AxisCamY_Num = 1;
                        if(平台[AxisCamY_Num].Panel[0].PanelState == UnitObject_Base.PanelState.未固化 && 平台[AxisCamY_Num].Panel[0].Vacuum.Valve) PanleCamAB = 0;
                        else if(平台[AxisCamY_Num].Panel[1].PanelState == UnitObject_Base.PanelState.未固化 && 平台[AxisCamY_Num].Panel[1].Vacuum.Valve) PanleCamAB = 1;
                        else PanleCamAB = 0;
                        相机自动流程[0] = false;
                        相机自动流程[2] = true;
                    }
                    else
                    {
                        相机自动流程[0] = false;
                        相机自动流程[1] = true;
                    }
                }
            }
            if(相机自动流程[1] & EN & !Wait)//1X轴移动到临时位置
            {
                // With two Y platforms the park point is midway between both L基准X values, e.g. 100
                // and 300 give 200; otherwise it is platform 0's value.
                if(IsDoubleY) AxisX.DotPosition[AxisPosNum.临时.Value] = (L基准X[0].Value+L基准X[1].Value)/2;
                else AxisX.DotPosition[AxisPosNum.临时.Value] = L基准X[0].Value;
                // DotMove is issued on every pass until DotFlag reports the slot reached; the
                // return to bit 0 takes effect on the next call, because step 0 was already
                // evaluated in this one.
                YK_Controler.DotMove(AxisX,(int)AxisPosNum.临时.Value);
                if(AxisX.DotFlag((int)AxisPosNum.临时.Value))
                {
                    相机自动流程[1] = false;
                    相机自动流程[0] = true;
                }
            } 
            if(相机自动流程[2] & EN & !Wait)//2X轴移动到拍照位置
            {
                // CenPos runs on every pass of this step, before the move command, until the axis
                // reports 检测1.
                CenPos();
                YK_Controler.DotMove(AxisX,(int)AxisPosNum.检测1.Value);
                if(AxisX.DotFlag((int)AxisPosNum.检测1.Value))
                {
                    相机自动流程[2] = false;
                    相机自动流程[3] = true;
                }
            }
            // Waits for 点胶许可 of the platform chosen in step 0.
            if(相机自动流程[3] & EN && 点胶许可[AxisCamY_Num] && !Wait)//3拍照
            {
                相机运行 = true;
                相机自动流程[3] = false;
                相机自动流程[4] = true;
            }
            // Step 4 ignores Wait and only checks that 相机运行 has gone false again. Since step 3 has
            // just set it true, this cannot pass in the same call.
            if(相机自动流程[4] & EN && 相机运行==false)
            {
                相机自动流程[4] = false;
                相机自动流程[0] = true;
            }
            PLC.Tim_Internal = false;
            PLC.InternalTimAddr ++;
        }
        
        /// <summary>
        /// Uses the same run control as Cam_S, with a separate step word and UV_ON flag per
        /// platform Num, and checks AutoStop only in bit 1. Bit 1 sends 点胶完成 panels to a first cure
        /// at the 等待 slot (bits 2 and 3). With IsUvTwo, it sends 固化未OK panels to a second cure at
        /// the 固化 slot (bits 4 and 5). Otherwise the flow stays in bit 1.
        /// </summary>
        public virtual void UV_S(int Num, YK_Axis AxisUV, Boolean EN, Boolean Wait, Boolean Run)
        {
            if(!EN) Run = false;
            if(!Run) UV自动流程[Num].U = 0;
            if(Run && UV自动流程[Num].U == 0) UV自动流程[Num][0] = true;
            if(UV自动流程[Num][0] & EN & !Wait)//0UV待机
            {
                YK_Controler.DotMove(AxisUV,(int)AxisPosNum.等待.Value);
                if(AxisUV.DotFlag((int)AxisPosNum.等待.Value))
                {
                    UV自动流程[Num][0] = false;
                    UV自动流程[Num][1] = true;
                }
            }
            if(UV自动流程[Num][1] & EN & !Wait)//1已到位
            {
                if(PLC.AutoStop[ProgramNum,UnitNum])
                {
                    UV自动流程[Num].U = 0;
                    UV自动流程[Num][15] = true;
                }
                else
                {
                    if(!IsDoublePanle && 平台[Num].Panel[0].PanelState1==UnitObject_Base.PanelState.点胶完成 && 平台[Num].Panel[0].Vacuum.Valve && 单元启用HR[Num].Value && 固化启用HR.Value)//翻盖已点胶
                    {
                        UV自动流程[Num][1] = false;
                        UV自动流程[Num][2] = true;
                    }
                    else if(IsDoublePanle && (平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[1].Vacuum.Valve) && (平台[Num].Panel[0].PanelState1==UnitObject_Base.PanelState.点胶完成 || 平台[Num].Panel[0].Vacuum.Valve==false) &&(平台[Num].Panel[1].PanelState1==UnitObject_Base.PanelState.点胶完成 || 平台[Num].Panel[1].Vacuum.Valve==false) && 单元启用HR[Num].Value && 固化启用HR.Value)//拼板点胶完成
                    {
                        UV自动流程[Num][1] = false;
                        UV自动流程[Num][2] = true;
                    }
                    else if(IsUvTwo && !IsDoublePanle && 平台[Num].Panel[0].PanelState1 == UnitObject_Base.PanelState.固化未OK && 平台[Num].Panel[0].Vacuum.Valve && 单元启用HR[Num].Value && 固化启用HR.Value)//翻盖初固化完成
                    {
                        UV自动流程[Num][1] = false;
                        UV自动流程[Num][4] = true;
                    }
                    else if(IsUvTwo && IsDoublePanle && (平台[Num].Panel[0].Vacuum.Valve || 平台[Num].Panel[1].Vacuum.Valve) && (平台[Num].Panel[0].PanelState1 == UnitObject_Base.PanelState.固化未OK || 平台[Num].Panel[0].Vacuum.Valve == false) && (平台[Num].Panel[1].PanelState1 == UnitObject_Base.PanelState.固化未OK || 平台[Num].Panel[1].Vacuum.Valve == false) && 单元启用HR[Num].Value && 固化启用HR.Value)//拼板初固化完成
                    {
                        UV自动流程[Num][1] = false;
                        UV自动流程[Num][4] = true;
                    }
                    
                }
            } 
            if(UV自动流程[Num][2] & EN & !Wait)//2移动到等待位置
            {
                YK_Controler.DotMove(AxisUV,(int)AxisPosNum.等待.Value);
                if(AxisUV.DotFlag((int)AxisPosNum.等待.Value))
                {
                    // UV_ON is set only once the axis is at the slot, and step 3 then waits until
                    // UV_ON reads false again.
                    UV_ON[Num] = 固化启用HR.Value;
                    UV自动流程[Num][2] = false;
                    UV自动流程[Num][3] = true;
                }
            }
            if(UV自动流程[Num][3] & EN && UV_ON[Num]==false)//3UV照射结束
            {
                // Panels with vacuum off become NG. Trace with IsUvTwo: 点胶完成, then 固化未OK here,
                // back to bit 1, bits 4 and 5, then 固化OK. Without IsUvTwo no branch accepts 固化未OK,
                // so the flow idles in bit 1.
                if(平台[Num].Panel[0].Vacuum.Valve) 平台[Num].Panel[0].PanelState1 = UnitObject_Base.PanelState.固化未OK;
                else 平台[Num].Panel[0].PanelState1 = UnitObject_Base.PanelState.NG;
                if(IsDoublePanle)
                {
                    if(平台[Num].Panel[1].Vacuum.Valve) 平台[Num].Panel[1].PanelState1 = UnitObject_Base.PanelState.固化未OK;
                    else 平台[Num].Panel[1].PanelState1 = UnitObject_Base.PanelState.NG;
                }
                UV自动流程[Num][3] = false;
                UV自动流程[Num][1] = true;
            }

            if(UV自动流程[Num][4] & EN & !Wait)//4移动到固化位置
            {
                YK_Controler.DotMove(AxisUV,(int)AxisPosNum.固化.Value);
                if(AxisUV.DotFlag((int)AxisPosNum.固化.Value))
                {
                    // The second cure also waits for UV_ON to fall; 固化启用HR is read again here, so
                    // its value at this point decides UV_ON.
                    UV_ON[Num] = 固化启用HR.Value;
                    UV自动流程[Num][4] = false;
                    UV自动流程[Num][5] = true;
                }
            }
            if(UV自动流程[Num][5] & EN && UV_ON[Num]==false)//5UV照射结束
            {
                if(平台[Num].Panel[0].Vacuum.Valve) 平台[Num].Panel[0].PanelState1 = UnitObject_Base.PanelState.固化OK;
                else 平台[Num].Panel[0].PanelState1 = UnitObject_Base.PanelState.NG;
                if(IsDoublePanle)
                {
                    if(平台[Num].Panel[1].Vacuum.Valve) 平台[Num].Panel[1].PanelState1 = UnitObject_Base.PanelState.固化OK;
                    else 平台[Num].Panel[1].PanelState1 = UnitObject_Base.PanelState.NG;
                }
                UV自动流程[Num][5] = false;
                UV自动流程[Num][1] = true;
            }
        }

        /// <summary>
        /// Program instruction kinds; Move and 无 are negative, and the rest run from 0 to 37.
        /// </summary>
        public enum DJ_Type
        {

            Move = -2,
            无 = -1,
            初始化 = 0,
            移动选择 = 1,
            移动 = 2,
            起始点 = 3,
            结束点 = 4,
            直线 = 5,
            多段线 = 6,
            组合直线 = 7,
            点涂 = 8,
            延时 = 9,
            驱动 = 10,
            输出 = 11,
            输入等待 = 12,
            轴状态等待 = 13,
            三点圆弧 = 14,
            圆心圆弧 = 15,
            曲线 = 16,
            轴运行 = 17,
            定位拍照 = 18,
            定位计算 = 19,
            视觉检测 = 20,
            测高 = 21,
            动作 = 22,
            阵列 = 23,
            阵列跟随 = 24,
            阵列结束 = 25,
            跳转 = 26,
            暂停 = 27,
            子程序 = 28,
            子程序结束 = 29,
            调用子程序 = 30,
            程序结束 = 31,
            清洁 = 32,
            点涂参数 = 33,
            回拉参数 = 34,
            线段速度 = 35,
            标签 = 36,
            飞行定位 = 37,

        }

        /// <summary>
        /// Alarm codes, with 0 meaning 正常.
        /// </summary>
        public enum DJ_ALM
        {
            正常 = 0,
            角度偏差超范围 = 1,
            检测点距离超范围 = 2,
            两个检测点重合 = 3,
            检测失败 = 4,
            测高失败 = 5,
            指令执行错误 = 6,
            外部程序失败 = 7,
            无权限 = 8,

        }

        public struct AltimetryStatic
        {
            public Boolean IsEn;
            public Double Value;
        }

        public enum JogAxis
        {
            X = 0, Y = 1, Z = 2,
            A = 3, B = 4, C = 5,
        }

        public enum TableMode
        {
            /// <summary>XY</summary>
            XY = 0,
            /// <summary>XYZ</summary>
            XYZ = 1,
            /// <summary>Y-XZC</summary>
            Y_XZC = 2,
            /// <summary>XYZAC</summary>
            XYZAC = 3,
            /// <summary>XYZABC</summary>
            XYZABC = 4
        }

        public enum DisRunMode
        {
            正常 = 0,
            点胶后AOI = 1,
            点胶固化后AOI = 2,
        }

        /// <summary>
        /// Handler type receiving the affected module, matching the argument passed by
        /// Dis.NumChange?.Invoke(Dis) in MoveOffsetPosition.Num.
        /// </summary>
        public delegate void NumChangeEventHandler(DispensingEx Dis);
    }
}
