// Stand-in for the soft-PLC runtime's base structures (PLCEx.Data.Main.BaseStructure): bit and
// data-register bindings, position structs, the CCD result, panel states and small memory helpers.
// The real runtime is the host program and is not here.
using System;
using PLCEx.Data;

namespace PLCEx.Data.Main.BaseStructure
{
    public struct PlcAddr
    {
        public double Addr;
    }

    /// <summary>One bit of a bit area at a "word + bit/100" address.</summary>
    public sealed class BoolClass
    {
        private readonly WordArea Area;
        public readonly PlcAddr Addr;

        public BoolClass(WordArea Area, double Addr)
        {
            this.Area = Area;
            this.Addr = new PlcAddr { Addr = Addr };
        }

        public bool Value { get => Area[Addr.Addr]; set => Area[Addr.Addr] = value; }
    }

    /// <summary>A typed value at a word address; its width and scaling follow the DT type and the decimals.</summary>
    public sealed class DoubleClass
    {
        private readonly WordArea Area;
        private readonly PLC.DT_Type Type;
        private readonly int Addr, Decimals;

        public DoubleClass(WordArea Area, PLC.DT_Type Type, ushort Addr, int Decimals)
        {
            this.Area = Area;
            this.Type = Type;
            this.Addr = Addr;
            this.Decimals = Decimals;
        }

        /// <summary>Words the type takes.</summary>
        internal static int Width(PLC.DT_Type Type) => Type switch
        {
            PLC.DT_Type.float32 or PLC.DT_Type.int32 => 2,
            PLC.DT_Type.float64 => 4,
            _ => 1,
        };

        private double Scale => Math.Pow(10, Decimals);

        private long Raw
        {
            get
            {
                long raw = 0;
                for (int i = Width(Type) - 1; i >= 0; i--) raw = raw << 16 | Area.Words[Addr + i];
                return raw;
            }
            set
            {
                for (int i = 0; i < Width(Type); i++) Area.Words[Addr + i] = (ushort)(value >> 16 * i);
            }
        }

        public double Value
        {
            get => Type switch
            {
                PLC.DT_Type.float32 => Math.Round(BitConverter.Int32BitsToSingle((int)Raw), Decimals),
                PLC.DT_Type.float64 => Math.Round(BitConverter.Int64BitsToDouble(Raw), Decimals),
                PLC.DT_Type.int32 => (int)Raw / Scale,
                PLC.DT_Type.double32 => (short)Raw / Scale,
                _ => (ushort)Raw / Scale,
            };
            set => Raw = Type switch
            {
                PLC.DT_Type.float32 => (uint)BitConverter.SingleToInt32Bits((float)value),
                PLC.DT_Type.float64 => BitConverter.DoubleToInt64Bits(value),
                _ => (long)Math.Round(value * Scale),
            };
        }
    }

    /// <summary>Three values of one DT type, one after the other.</summary>
    public class XYZPosition_Plc
    {
        protected readonly DoubleClass[] Parts;

        public XYZPosition_Plc(WordArea Area, PLC.DT_Type Type, ushort Addr, int Decimals) : this(Area, Type, Addr, Decimals, 3) { }

        protected XYZPosition_Plc(WordArea Area, PLC.DT_Type Type, ushort Addr, int Decimals, int Count)
        {
            Parts = new DoubleClass[Count];
            for (int i = 0; i < Count; i++) Parts[i] = new DoubleClass(Area, Type, (ushort)(Addr + i * DoubleClass.Width(Type)), Decimals);
        }

        public double X => Parts[0].Value;
        public double Y => Parts[1].Value;
        public double Z => Parts[2].Value;
    }

    /// <summary>Six values of one DT type, one after the other.</summary>
    public sealed class XYZABCPosition_Plc : XYZPosition_Plc
    {
        public XYZABCPosition_Plc(WordArea Area, PLC.DT_Type Type, ushort Addr, int Decimals) : base(Area, Type, Addr, Decimals, 6) { }

        public double A => Parts[3].Value;
        public double B => Parts[4].Value;
        public double C => Parts[5].Value;
    }

    public struct XYPosition
    {
        public double X, Y;

        public static XYPosition operator +(XYPosition Left, XYPosition Right) => new XYPosition { X = Left.X + Right.X, Y = Left.Y + Right.Y };

        public static XYPosition operator -(XYPosition Left, XYPosition Right) => new XYPosition { X = Left.X - Right.X, Y = Left.Y - Right.Y };
    }

    public struct XYCPosition
    {
        public double X, Y, C;

        public XYCPosition(double X, double Y, double C)
        {
            this.X = X;
            this.Y = Y;
            this.C = C;
        }
    }

    public struct XYZPosition
    {
        public double X, Y, Z;
    }

    public struct XYZCPosition
    {
        public double X, Y, Z, C;
    }

    /// <summary>A camera's result: the part's offset and angle (radians) and the per-point offsets.</summary>
    public unsafe struct CCDPosition
    {
        public fixed double Xp[8];
        public fixed double Yp[8];
        public XYCPosition XYC;
        public bool IsCalculateComplete;

        public void Init() => this = default;
    }

    public struct ArcPass
    {
        public XYPosition middle;
    }

    public enum ResultType
    {
        Finish,
        Fail,
    }

    public abstract class UnitObject_Base
    {
        /// <summary>
        /// Panel states, numbered so that each automatic hand-over connects.
        /// 0 empty: 无, 等待, PanelState_NONE (DispensingArcAoiEx's 0).
        /// 1 loaded: 定位开始, 点胶定位开始, 满片, 未固化 (DispensingArcAoiEx's 1).
        /// 2 located: 视觉成功, MaterialDetection_OK, AoI检测开始 (the manual AOI and path tests start here).
        /// 3 dispensed: 点胶完成, CCDPos_OK, AOI开始.
        /// 4, 5 first and second cure pass: 固化未OK, 固化OK.
        /// 99 完成: the first finished state; every state from here on is unloaded.
        /// 100 NG: NG, PanelState_NG (DispensingArcAoiEx's 100).
        /// 101 OK: CCDDetection_OK (DispensingArcAoiEx's 101).
        /// 102 放弃: given up with the unit disabled.
        /// </summary>
        public enum PanelState
        {
            无 = 0, 等待 = 0, PanelState_NONE = 0,
            定位开始 = 1, 点胶定位开始 = 1, 满片 = 1, 未固化 = 1,
            视觉成功 = 2, MaterialDetection_OK = 2, AoI检测开始 = 2,
            点胶完成 = 3, CCDPos_OK = 3, AOI开始 = 3,
            固化未OK = 4,
            固化OK = 5,
            完成 = 99,
            NG = 100, PanelState_NG = 100,
            CCDDetection_OK = 101,
            放弃 = 102,
        }
    }

    /// <summary>Eight step bits in one byte.</summary>
    public unsafe struct Bit8_Base
    {
        public fixed byte Byte[1];

        public bool this[int Bit]
        {
            get => (Byte[0] >> Bit & 1) != 0;
            set => Byte[0] = (byte)(value ? Byte[0] | 1 << Bit : Byte[0] & ~(1 << Bit));
        }
    }

    public sealed class ArrayMem<T>
    {
        private readonly T[] Items;

        public ArrayMem(int Count) => Items = new T[Count];

        public T this[int Index] { get => Items[Index]; set => Items[Index] = value; }
    }
}
