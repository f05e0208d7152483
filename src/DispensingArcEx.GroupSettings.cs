/*
 * Exposes one group's dispensing settings as properties that read and write the Bit_Base entry
 * selected by GroupIndex in YK_Controler.DisBase, so this object keeps no copy of its own. Each
 * setter writes only when the new value differs from the stored one. ValveType can only be read
 * here, and IsDot is worked out from it.
 */
using PLCEx.YKM;

namespace PLCEx.DispensingEx
{
    public unsafe partial class DispensingArcEx
    {
        public double GoCamX
        {
            // GroupIndex is cast to int and used as an array index, so it must fall within
            // Bit_Base.
            get { return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].GoCamX; }
            // An equal value is skipped, so setting the same number again leaves the stored entry
            // untouched.
            set { if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex].GoCamX != value) YK_Controler.DisBase.Bit_Base[(int)GroupIndex].GoCamX = value; }
        }

        public double GoCamY
        {
            get { return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].GoCamY; }
            set { if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex].GoCamY != value) YK_Controler.DisBase.Bit_Base[(int)GroupIndex].GoCamY = value; }
        }

        public int CamPlatformNum
        {
            get { return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CamPlatformNum; }
            // No range check is made here; any int is stored as given.
            set { if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CamPlatformNum != value) YK_Controler.DisBase.Bit_Base[(int)GroupIndex].CamPlatformNum = value; }
        }

        public int DisPlatformNum
        {
            get { return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].DisPlatformNum; }
            set { if (YK_Controler.DisBase.Bit_Base[(int)GroupIndex].DisPlatformNum != value) YK_Controler.DisBase.Bit_Base[(int)GroupIndex].DisPlatformNum = value; }
        }

        /// <summary>
        /// The valve type that Init stored.
        /// </summary>
        public YK_Controler.ValveType ValveType
        {
            get { return YK_Controler.DisBase.Bit_Base[(int)GroupIndex].ValveType; }
        }

        /// <summary>
        /// Dot mode: the jet valves pulse, while a needle valve stays open.
        /// </summary>
        public bool IsDot
        {
            // Needle and NeedleOneDot give false; any other valve type gives true.
            get { return ValveType != YK_Controler.ValveType.Needle && ValveType != YK_Controler.ValveType.NeedleOneDot; }
        }
    }
}
