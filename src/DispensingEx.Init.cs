/*
 * Binds one dispensing unit, chosen by GroupIndex, to its PLC memory and records its
 * configuration. Init first copies the caller's settings into the shared per-group record
 * YK_Controler.DisBase.Bit_Base[GroupIndex]. It then takes eleven consecutive PLC.WS entries as
 * the unit's process slots. Next it builds BoolClass handles for bits in the WX, WY and HR areas,
 * and DoubleClass and position handles for DT words. Every address is the unit's base address plus
 * a fixed offset, so units that use different bases get separate memory. Init must finish before
 * anything uses these fields, since before it they are unset.
 */
using PLCEx.Data;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.YKM;

namespace PLCEx.DispensingEx
{
	public partial class DispensingEx
	{
		/// <summary>
		/// Stores all configuration and binds every PLC handle for this unit. Nothing checks the
		/// addresses, so a caller must pick AddrWS, AddrHR and AddrDT with enough room above them.
		/// Calling Init again replaces the handles with new objects.
		/// </summary>
		public unsafe void Init(int AddrWX, int AddrHR, int AddrDT, int AddrWS, bool IsDoubleY, bool IsDoublePanle, bool IsPlatformCylinder, bool IsUV, bool IsFOF, YK_Controler.ValveType ValveType, bool IsCJPause, int ValveYNo, double PlatformWidth)
		{
			// These writes must come before the handle setup below. The WX bits read AddrWX back
			// from this record, and the valve output reads ValveYNo from it.
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX = AddrWX;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrHR = AddrHR;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrDT = AddrDT;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWS = AddrWS;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsDoubleY = IsDoubleY;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsDoublePanle = IsDoublePanle;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsPlatformCylinder = IsPlatformCylinder;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsUV = IsUV;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsFOF = IsFOF;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].ValveType = ValveType;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsCJPause = IsCJPause;
			// Each unit starts without a wipe station; InitCJ sets IsCJ when it sets one up.
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].IsCJ = false;
			// The valve Y handle further down looks up ControlerY at this index, so ValveYNo must
			// be a valid index into that table.
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].ValveYNo = ValveYNo;
			YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].PlatformWidth = PlatformWidth;
			// The unit uses eleven consecutive WS slots, AddrWS through AddrWS + 10. For example,
			// AddrWS = 20 takes slots 20 to 30, so another unit's AddrWS must not fall in that
			// range.
			擦胶流程 = PLC.WS[AddrWS];
			相机流程 = PLC.WS[AddrWS + 1];
			相机自动流程 = PLC.WS[AddrWS + 2];
			点胶流程 = PLC.WS[AddrWS + 3];
			点胶自动流程 = PLC.WS[AddrWS + 4];
			// Each of the two-element flows takes a pair of adjacent slots, with index 0 first and
			// then index 1.
			UV自动流程[0] = PLC.WS[AddrWS + 5];
			UV自动流程[1] = PLC.WS[AddrWS + 6];
			校准流程[0] = PLC.WS[AddrWS + 7];
			校准流程[1] = PLC.WS[AddrWS + 8];
			平台自动流程[0] = PLC.WS[AddrWS + 9];
			平台自动流程[1] = PLC.WS[AddrWS + 10];
			// Allocates the inner two-element arrays of the jagged fields, which are otherwise
			// null. Without this, the 基准 and 平台真空X element writes below would throw
			// NullReferenceException. Init does not fill 平台真空Y, 平台真空Y_Out or 平台真空Sensor, so their
			// elements stay null here.
			for (int i = 0; i < 2; i++)
			{
				基准X[i] = new BoolClass[2];
				基准Y[i] = new BoolClass[2];
				平台真空X[i] = new BoolClass[2];
				平台真空Y[i] = new BoolClass[2];
				平台真空Y_Out[i] = new BoolClass[2];
				平台真空Sensor[i] = new BoolClass[2];
			}
			// Handles in X/Y pairs use the same numeric address in two areas, WXBase for X and
			// WYBase for Y. Z轴等待X and Z轴等待Y therefore both sit at AddrWX + 0.00. The fractional
			// part picks a position within the word, so each handle below takes the next step of
			// 0.01.
			Z轴等待X = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.0);
			Z轴等待Y = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.0);
			Z轴点胶X = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.01);
			Z轴点胶Y = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.01);
			// The 2×2 基准 grid takes four steps in row order, [0][0], [0][1], [1][0], [1][1], at
			// offsets 0.02 to 0.05.
			基准X[0][0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.02);
			基准Y[0][0] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.02);
			基准X[0][1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.03);
			基准Y[0][1] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.03);
			基准X[1][0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.04);
			基准Y[1][0] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.04);
			基准X[1][1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.05);
			基准Y[1][1] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.05);
			检测X[0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.06);
			检测Y[0] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.06);
			检测X[1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.07);
			检测Y[1] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.07);
			// These three have only an X handle, so their offsets have no WY partner.
			擦胶气缸X = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.08);
			擦胶电机X = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.09);
			// The literal 0.1 is the same double as 0.10, so this bit falls between 0.09 and 0.11.
			擦胶位置X = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.1);
			擦胶位置Y = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.1);
			排胶位置X = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.11);
			排胶位置Y = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.11);
			喷液X = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.12);
			擦胶X = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.13);
			胶阀X = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.14);
			// The valve output does not use AddrWX. Its address comes from the controller card's Y
			// table entry for ValveYNo, plus a whole 200.0, so it moves to another word rather
			// than another bit.
			this.胶阀Y = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].ValveYNo].Addr.Addr + 200.0);
			路径测试X = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.15);
			// Side 0's curing, pick, place, lift and vacuum bits take offsets 0.16 to 0.23. Side 1
			// repeats the same layout eight steps higher, at 0.24 to 0.31. For example, 固化升降X[0]
			// is at 0.16 and 固化升降X[1] is at 0.24.
			固化升降X[0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.16);
			固化位置X[0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.17);
			固化位置Y[0] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.17);
			UVX[0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.18);
			取料位置X[0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.19);
			取料位置Y[0] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.19);
			放料位置X[0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.2);
			放料位置Y[0] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.2);
			平台升降X[0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.21);
			平台真空X[0][0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.22);
			平台真空X[0][1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.23);
			固化升降X[1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.24);
			固化位置X[1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.25);
			固化位置Y[1] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.25);
			UVX[1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.26);
			取料位置X[1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.27);
			取料位置Y[1] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.27);
			放料位置X[1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.28);
			放料位置Y[1] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.28);
			平台升降X[1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.29);
			平台真空X[1][0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.30);
			平台真空X[1][1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.31);
			// The FOF pair uses 0.32 and 0.33, and the two 校准X bits use 0.34 and 0.35, the highest
			// WX offset. A unit therefore spans AddrWX + 0.00 to AddrWX + 0.35 in WX.
			FOF检测X[0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.32);
			FOF检测Y[0] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.32);
			FOF检测X[1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.33);
			FOF检测Y[1] = new BoolClass(PLC.WYBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.33);
			校准X[0] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.34);
			校准X[1] = new BoolClass(PLC.WXBase, (double)YK_Controler.DisBase.Bit_Base[(int)this.GroupIndex].AddrWX + 0.35);
			// The HR flags use the raw AddrHR parameter, with six steps from AddrHR + 0.00 to
			// AddrHR + 0.05.
			单元启用HR[0] = new BoolClass(PLC.WHRBase, (double)AddrHR + 0.0);
			单元启用HR[1] = new BoolClass(PLC.WHRBase, (double)AddrHR + 0.01);
			出胶有效HR = new BoolClass(PLC.WHRBase, (double)AddrHR + 0.02);
			固化启用HR = new BoolClass(PLC.WHRBase, (double)AddrHR + 0.03);
			FOF启用HR = new BoolClass(PLC.WHRBase, (double)AddrHR + 0.04);
			// Among the HR handles, only the Jog mode flag gets a value at Init. It is set to
			// false through the object initializer right after construction, so each Init leaves
			// it false.
			Jog操作模式HR = new BoolClass(PLC.WHRBase, (double)AddrHR + 0.05) { Value = false };
			// Each DT handle takes AddrDT plus the DT_Addr enum value for the field. The int sum
			// is cast to ushort, which wraps past 65535. For example, AddrDT = 65530 with an
			// offset of 10 gives address 4. The trailing numbers differ from field to field, so
			// copy them along with the field when editing.
			L基准X[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准AX), 3);
			L基准Y[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准AY), 3);
			L基准Z[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准AZ), 3);
			L间距 = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L间距), 3);
			L基准X[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准BX), 3);
			L基准Y[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准BY), 3);
			L基准Z[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准BZ), 3);
			L基准相对X[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准A相对X), 3);
			L基准相对Y[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准A相对Y), 3);
			L基准相对Z[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准A相对Z), 3);
			L基准相对X[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准B相对X), 3);
			L基准相对Y[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准B相对Y), 3);
			L基准相对Z[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L基准B相对Z), 3);
			L校准位置X = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L校准位置X), 3);
			L校准位置Y = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L校准位置Y), 3);
			L校准位置Z = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L校准位置Z), 3);
			L取料位置[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L取料位置A), 3);
			L放料位置[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L放料位置A), 3);
			L固化位置[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L固化位置A), 3);
			L取料位置[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L取料位置B), 3);
			L放料位置[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L放料位置B), 3);
			L固化位置[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L固化位置B), 3);
			L取料位置Offset[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L取料位置A_Offset), 3);
			L放料位置Offset[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L放料位置A_Offset), 3);
			L固化位置Offset[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L固化位置A_Offset), 3);
			L取料位置Offset[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L取料位置B_Offset), 3);
			L放料位置Offset[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L放料位置B_Offset), 3);
			L固化位置Offset[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L固化位置B_Offset), 3);
			LZ等待位置 = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.LZ等待位置), 3);
			LZ相机位置 = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.LZ相机位置), 3);
			LZ点胶位置 = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.LZ点胶位置), 3);
			// Unlike the float32 positions around them, the pressures, times, counts and distances
			// from here down to D拍照延时 are read as int32.
			D点胶压力 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D点胶压力), 3);
			D灌胶压力 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D灌胶压力), 3);
			D固化时间 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D固化时间), 2);
			L擦胶X = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L擦胶X), 3);
			L擦胶Z = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L擦胶Z), 3);
			L排胶X = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L排胶X), 3);
			L排胶Z = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L排胶Z), 3);
			D擦胶次数 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D擦胶次数), 0);
			D擦胶距离 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D擦胶距离), 3);
			D擦胶间隔 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D擦胶间隔), 0);
			D卷带计数 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D卷带计数), 0);
			D卷带距离 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D卷带距离), 3);
			D提醒距离 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D提醒距离), 0);
			D排胶时间 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D排胶时间), 2);
			D校准吐胶 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D校准吐胶), 2);
			D喷液时间 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D喷液时间), 2);
			D喷液间隔 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D喷液间隔), 0);
			D拍照延时 = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D拍照延时), 2);
			// U间隔 and UAxisA below are the only single values read as float64.
			U间隔 = new DoubleClass(PLC.DTBase, PLC.DT_Type.float64, (ushort)(AddrDT + (ushort)DT_Addr.U间隔), 0);
			// Position objects take a single start offset and cover the whole group from there.
			// The DT_Addr layout must leave room after each start for all of its components.
			L坐标系偏移 = new XYZABCPosition_Plc(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L坐标系偏移), 3);
			L坐标系A轴坐标 = new XYZPosition_Plc(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L坐标系A轴坐标), 3);
			L坐标系C轴坐标 = new XYZPosition_Plc(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L坐标系C轴坐标), 3);
			// The five axis vectors use double32 with 4, unlike the float32 coordinates just
			// above, which use 3.
			S坐标系A轴向量 = new XYZPosition_Plc(PLC.DTBase, PLC.DT_Type.double32, (ushort)(AddrDT + (ushort)DT_Addr.S坐标系A轴向量), 4);
			S坐标系C轴向量 = new XYZPosition_Plc(PLC.DTBase, PLC.DT_Type.double32, (ushort)(AddrDT + (ushort)DT_Addr.S坐标系C轴向量), 4);
			S坐标系X轴向量 = new XYZPosition_Plc(PLC.DTBase, PLC.DT_Type.double32, (ushort)(AddrDT + (ushort)DT_Addr.S坐标系X轴向量), 4);
			S坐标系Y轴向量 = new XYZPosition_Plc(PLC.DTBase, PLC.DT_Type.double32, (ushort)(AddrDT + (ushort)DT_Addr.S坐标系Y轴向量), 4);
			S坐标系Z轴向量 = new XYZPosition_Plc(PLC.DTBase, PLC.DT_Type.double32, (ushort)(AddrDT + (ushort)DT_Addr.S坐标系Z轴向量), 4);
			UAxisA = new DoubleClass(PLC.DTBase, PLC.DT_Type.float64, (ushort)(AddrDT + (ushort)DT_Addr.UAxisA), 2);
			// The LGroupShow values and the counters below take DT offsets in this unit's block
			// like the settings above. LGroupShowVel is the only one with 1 as its trailing
			// number.
			LGroupShowX = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.LGroupShowX), 3);
			LGroupShowY = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.LGroupShowY), 3);
			LGroupShowZ = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.LGroupShowZ), 3);
			LGroupShowA = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.LGroupShowA), 3);
			LGroupShowB = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.LGroupShowB), 3);
			LGroupShowC = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.LGroupShowC), 3);
			LGroupShowVel = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.LGroupShowVel), 1);
			L无尘布Show = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L无尘布Show), 0);
			L点胶压力Show = new DoubleClass(PLC.DTBase, PLC.DT_Type.float32, (ushort)(AddrDT + (ushort)DT_Addr.L点胶压力Show), 3);
			// The count is int32 with 0. The two timers after it are int32 with 3.
			D点胶计数Show = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D点胶计数Show), 0);
			D点胶计时Show = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D点胶计时Show), 3);
			D平台计时Show = new DoubleClass(PLC.DTBase, PLC.DT_Type.int32, (ushort)(AddrDT + (ushort)DT_Addr.D平台计时Show), 3);
		}
	}
}
