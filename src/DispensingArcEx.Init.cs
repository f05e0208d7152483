/*
 * Binds one dispensing unit to its PLC memory. Init records the four base addresses, valve
 * settings and interlock references in the shared DisBase.Bit_Base entry chosen by GroupIndex,
 * then builds each flag and value object of the unit from those bases. Flow objects come from
 * consecutive PLC.WS slots. Bit flags are BoolClass objects at fractional offsets above AddrWX on
 * the WX and WY areas, or above AddrHR on the HR area. Numeric parameters are DoubleClass objects
 * at AddrDT plus a DT_Addr offset, apart from a block at fixed addresses. GroupIndex must be set
 * and the member arrays allocated before Init runs, since Init only fills their elements.
 */
using PLCEx.YKM;
using PLCEx.Data;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Main;
using static PLCEx.YKM.YK_Controler;


namespace PLCEx.DispensingEx
{
    //单个点胶
    public unsafe partial class DispensingArcEx
    {

        /// <summary>
        /// Must run before anything reads these members. A second call writes Bit_Base again and
        /// replaces each BoolClass and DoubleClass with a new object, so code still holding the
        /// earlier objects keeps them. For the bit layout, AddrWX = 100 places Z轴等待X[0] at 100.00
        /// and Z轴等待X[1] at 100.16.
        /// </summary>
        public void Init(int AddrWX, int AddrHR, int AddrDT, int AddrWS, ValveType ValveType, bool IsCJPause, int ValveYNo,double AlignmentAddrX, BoolClass InterlockLinkUnLock, InterlockArcClass InterlockLink, InterlockArcClass.DisNo DisNo)
        {
            // Stored first, but nothing in Init reads these three values, so their place in the
            // order does not affect the address setup below.
            this.InterlockLinkUnLock = InterlockLinkUnLock;
            this.InterlockLink = InterlockLink;
            this.DisNo = DisNo;
            // Bit_Base is indexed by GroupIndex, which Init never assigns. AddrWX has to be
            // written here first because every WX/WY flag below reads its base back from this
            // entry rather than from the parameter.
            DisBase.Bit_Base[(int)GroupIndex].AddrWX = AddrWX;
            DisBase.Bit_Base[(int)GroupIndex].AddrHR = AddrHR;
            DisBase.Bit_Base[(int)GroupIndex].AddrDT = AddrDT;
            DisBase.Bit_Base[(int)GroupIndex].AddrWS = AddrWS;
            DisBase.Bit_Base[(int)GroupIndex].ValveType = ValveType;
            DisBase.Bit_Base[(int)GroupIndex].IsCJPause = IsCJPause;
            // ValveYNo must be stored before 胶阀Y is built, since that step uses it to index
            // YK_Controler.Card.ControlerY. A number outside that collection fails there, after
            // every earlier field has already been set.
            DisBase.Bit_Base[(int)GroupIndex].ValveYNo = ValveYNo;
            // AlignmentAddrX is later used as the whole address of 对针X, not as an offset added to
            // AddrWX.
            DisBase.Bit_Base[(int)GroupIndex].AlignmentAddrX = AlignmentAddrX;
            // The eleven flow slots are contiguous, from AddrWS through AddrWS + 10, so WS must
            // hold eleven entries from AddrWS on. The last four fill two-element arrays: index 0
            // from AddrWS + 7 and + 9, index 1 from + 8 and + 10.
            擦胶流程 = PLC.WS[AddrWS];
            定位流程 = PLC.WS[AddrWS + 1];
            点胶流程 = PLC.WS[AddrWS + 2];
            AOI流程 = PLC.WS[AddrWS + 3];
            定位自动流程 = PLC.WS[AddrWS + 4];
            点胶自动流程 = PLC.WS[AddrWS + 5];
            校准流程 = PLC.WS[AddrWS + 6];
            圆心校准流程[0] = PLC.WS[AddrWS + 7];
            圆心校准流程[1] = PLC.WS[AddrWS + 8];
            平台自动流程[0] = PLC.WS[AddrWS + 9];
            平台自动流程[1] = PLC.WS[AddrWS + 10];
            //流程先关状态
            Z轴等待X[0] = new BoolClass(PLC.WXBase,DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.00);

            Z轴等待Y[0] = new BoolClass(PLC.WYBase,DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.00);

            // Paired flags use the same offset on WXBase and WYBase, and each index-1 flag sits
            // 0.16 above its index-0 partner: 0.00/0.16 here, then 0.01/0.17, 0.03/0.19, 0.04/0.20
            // and so on up to 0.11/0.27.
            Z轴等待X[1] = new BoolClass(PLC.WXBase,DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.16);
            Z轴等待Y[1] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.16);

            相机基准X[0] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.01);
            相机基准Y[0] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.01);

            相机基准X[1] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.17);
            相机基准Y[1] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.17);

            点胶基准X[0] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.11);
            点胶基准Y[0] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.11);

            点胶基准X[1] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.27);
            点胶基准Y[1] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.27);

            对针X = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AlignmentAddrX);

            GoX[0] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.03);
            GoY[0] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.03);

            GoX[1] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.19);
            GoY[1] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.19);

            // These flags occupy offsets 0.32 to 0.39 and have no index-1 copy. Only the three
            // position flags among them also get a WY counterpart at the same offset.
            擦胶气缸X = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.32);
            擦胶电机X = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.33);
            擦胶位置X = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.34);
            擦胶位置Y = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.34);
            排胶位置X = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.35);
            排胶位置Y = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.35);

            等待位置X = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.36);
            等待位置Y = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.36);

            擦胶X = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.38);
            胶阀X = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.39);
            // 胶阀Y does not follow the AddrWX layout. Its address is the Addr.Addr of the selected
            // controller output plus 200.0, so an output at 12.0 would give 212.0.
            胶阀Y = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[DisBase.Bit_Base[(int)GroupIndex].ValveYNo].Addr.Addr + 200.0);
            定位测试X[0] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.08);
            定位测试X[1] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.24);

            路径测试X[0] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.09);
            路径测试X[1] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.25);

            // 0.1 is the same double as 0.10, so AOI测试X[0] sits at AddrWX + 0.10, just below
            // 点胶基准X[0] at 0.11. Its index-1 partner at 0.26 keeps the 0.16 spacing.
            AOI测试X[0] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.1);
            AOI测试X[1] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.26);

            取料位置X[0] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.04);
            取料位置Y[0] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.04);
            放料位置X[0] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.05);
            放料位置Y[0] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.05);

            取料位置X[1] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.20);
            取料位置Y[1] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.20);
            放料位置X[1] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.21);
            放料位置Y[1] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.21);

            平台真空X[0] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.06);
            平台真空Y[0] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.06);

            平台真空X[1] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.22);
            平台真空Y[1] = new BoolClass(PLC.WYBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.22);

            // As a double, 0.4 equals 0.40, so 校准X lies just above the 0.32 to 0.39 group rather
            // than among the 0.0x offsets.
            校准X = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.4);

            圆心校准X[0] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.07);
            圆心校准X[1] = new BoolClass(PLC.WXBase, DisBase.Bit_Base[(int)GroupIndex].AddrWX + 0.23);

            // Unit settings are bits on the HR area at AddrHR + 0.00 to 0.06. They take AddrHR
            // straight from the parameter, which matches the value written to Bit_Base above.
            单元启用HR = new BoolClass(PLC.WHRBase, AddrHR + 0.00);
            出胶有效HR = new BoolClass(PLC.WHRBase, AddrHR + 0.01);
            胶筒加热HR = new BoolClass(PLC.WHRBase, AddrHR + 0.02);
            备筒加热HR = new BoolClass(PLC.WHRBase, AddrHR + 0.03);
            同轴光源HR = new BoolClass(PLC.WHRBase, AddrHR + 0.04);
            背光光源HR = new BoolClass(PLC.WHRBase, AddrHR + 0.05);
            自动排胶HR = new BoolClass(PLC.WHRBase, AddrHR + 0.06);


            // Each DT value sits at AddrDT plus a DT_Addr member, and the sum is cast to ushort.
            // In an unchecked context a total above 65535 wraps: AddrDT 65000 with an offset of
            // 600 gives 65600, stored as 64. The last argument is a DisBase.BouleType chosen per
            // value, 三位小数 for all coordinates here.
            L基准X[0] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.LA基准X), (ushort)DisBase.BouleType.三位小数);
            L基准Y[0] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.LA基准Y), (ushort)DisBase.BouleType.三位小数);
            L基准Z[0] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.LA基准Z), (ushort)DisBase.BouleType.三位小数);
            // Index 0 reads the LA offsets and index 1 reads the LB offsets.
            L基准X[1] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.LB基准X), (ushort)DisBase.BouleType.三位小数);
            L基准Y[1] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.LB基准Y), (ushort)DisBase.BouleType.三位小数);
            L基准Z[1] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.LB基准Z), (ushort)DisBase.BouleType.三位小数);
            L基准相对X = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L基准相对X), (ushort)DisBase.BouleType.三位小数);
            L基准相对Y = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L基准相对Y), (ushort)DisBase.BouleType.三位小数);
            L基准相对Z = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L基准相对Z), (ushort)DisBase.BouleType.三位小数);
            L校准位置X = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L校准位置X), (ushort)DisBase.BouleType.三位小数);
            L校准位置Y = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L校准位置Y), (ushort)DisBase.BouleType.三位小数);
            L校准位置Z = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L校准位置Z), (ushort)DisBase.BouleType.三位小数);
            L基准相对X1 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L基准相对X1), (ushort)DisBase.BouleType.三位小数);
            L基准相对Y1 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L基准相对Y1), (ushort)DisBase.BouleType.三位小数);
            L基准相对Z1 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L基准相对Z1), (ushort)DisBase.BouleType.三位小数);

            // The three D自动增压 values share DOUBLE_REAL_FLOAT storage but differ in BouleType: 整数
            // for the interval and 一位小数 for both pressures.
            D自动增压间隔时间 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.D自动增压间隔时间), (ushort)DisBase.BouleType.整数);
            D自动增压最大压力 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.D自动增压最大压力), (ushort)DisBase.BouleType.一位小数);
            D自动增压压力 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.D自动增压压力), (ushort)DisBase.BouleType.一位小数);
                      
            // These platform positions use fixed DT addresses that ignore AddrDT, so every unit
            // set up by this Init reads the same registers for them. DOUBLE_REAL_FLOAT entries
            // step by 2 (60000, 60002, …), while the TYPE_SHORT 微调 entries step by 1 (60016,
            // 60017, 60018).
            L取料位置[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT,  60000, (ushort)DisBase.BouleType.三位小数);
            L放料位置[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, 60002, (ushort)DisBase.BouleType.三位小数);
            LZ等待位置[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, 60004, (ushort)DisBase.BouleType.三位小数);
            LZ相机位置[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, 60006, (ushort)DisBase.BouleType.三位小数);
            LZ点胶位置[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, 60008, (ushort)DisBase.BouleType.三位小数);
            LZ测高位置[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, 60010, (ushort)DisBase.BouleType.三位小数);


            L轴线偏移X[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, 60012, (ushort)DisBase.BouleType.三位小数);
            L轴线偏移Z[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, 60014, (ushort)DisBase.BouleType.三位小数);
            S平台微调X[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.TYPE_SHORT, 60016, (ushort)DisBase.BouleType.三位小数);
            S平台微调Y[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.TYPE_SHORT, 60017, (ushort)DisBase.BouleType.三位小数);
            S平台微调Z[0] = new DoubleClass(PLC.DTBase, PLC.DT_Type.TYPE_SHORT, 60018, (ushort)DisBase.BouleType.三位小数);

            // Index 1 repeats the index-0 layout exactly 100 higher, so 60000 becomes 60100 and
            // 60016 becomes 60116.
            L取料位置[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, 60100, (ushort)DisBase.BouleType.三位小数);
            L放料位置[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT,  60102, (ushort)DisBase.BouleType.三位小数);
            LZ等待位置[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT,  60104, (ushort)DisBase.BouleType.三位小数);
            LZ相机位置[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT,  60106, (ushort)DisBase.BouleType.三位小数);
            LZ点胶位置[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, 60108, (ushort)DisBase.BouleType.三位小数);
            LZ测高位置[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT,  60110, (ushort)DisBase.BouleType.三位小数);
            L轴线偏移X[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, 60112, (ushort)DisBase.BouleType.三位小数);
            L轴线偏移Z[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT,  60114, (ushort)DisBase.BouleType.三位小数);
            S平台微调X[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.TYPE_SHORT,  60116, (ushort)DisBase.BouleType.三位小数);
            S平台微调Y[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.TYPE_SHORT,  60117, (ushort)DisBase.BouleType.三位小数);
            S平台微调Z[1] = new DoubleClass(PLC.DTBase, PLC.DT_Type.TYPE_SHORT, 60118, (ushort)DisBase.BouleType.三位小数);

            // D点胶压力 is read as TYPE_INT with 一位小数, unlike the DOUBLE_REAL_FLOAT D自动增压 pressures
            // above.
            D点胶压力 = new DoubleClass(PLC.DTBase, PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D点胶压力), (ushort)DisBase.BouleType.一位小数);

            L擦胶X = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L擦胶X), (ushort)DisBase.BouleType.三位小数);
            L擦胶Z = new DoubleClass(PLC.DTBase, PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L擦胶Z), (ushort)DisBase.BouleType.三位小数);
            L排胶X = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L排胶X), (ushort)DisBase.BouleType.三位小数);
            L排胶Z = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L排胶Z), (ushort)DisBase.BouleType.三位小数);
            // Several TYPE_INT values carry fractional BouleTypes: 三位小数 for D卷带距离, and 两位小数 for
            // D排胶时间 and D校准吐胶. The data type alone does not decide the precision passed in.
            D擦胶间隔 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D擦胶间隔), (ushort)DisBase.BouleType.整数);
            D卷带距离 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D卷带距离), (ushort)DisBase.BouleType.三位小数);
            D提醒距离 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D提醒距离), (ushort)DisBase.BouleType.整数);
            D排胶时间 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D排胶时间), (ushort)DisBase.BouleType.两位小数);
            D校准吐胶 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D校准吐胶), (ushort)DisBase.BouleType.两位小数);

            U胶剩余时间 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_U_SHORT, (ushort)(AddrDT + (ushort)DT_Addr.U胶剩余时间), (ushort)DisBase.BouleType.一位小数);
            U胶预热时间 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_U_SHORT, (ushort)(AddrDT + (ushort)DT_Addr.U胶预热时间), (ushort)DisBase.BouleType.一位小数);
            U间隔 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_U_SHORT, (ushort)(AddrDT + (ushort)DT_Addr.U间隔), (ushort)DisBase.BouleType.整数);

            U点胶X速度 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_U_SHORT, (ushort)(AddrDT + (ushort)DT_Addr.U点胶X速度), (ushort)DisBase.BouleType.整数);
            U点胶Y速度 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_U_SHORT, (ushort)(AddrDT + (ushort)DT_Addr.U点胶Y速度), (ushort)DisBase.BouleType.整数);
            U点胶Z速度 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_U_SHORT, (ushort)(AddrDT + (ushort)DT_Addr.U点胶Z速度), (ushort)DisBase.BouleType.整数);
            U点胶A速度 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_U_SHORT, (ushort)(AddrDT + (ushort)DT_Addr.U点胶A速度), (ushort)DisBase.BouleType.整数);
            U点胶C速度 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_U_SHORT, (ushort)(AddrDT + (ushort)DT_Addr.U点胶C速度), (ushort)DisBase.BouleType.整数);
            U小平台XY速度 = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_U_SHORT, (ushort)(AddrDT + (ushort)DT_Addr.U小平台XY速度), (ushort)DisBase.BouleType.整数);
            L无尘布Show = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L无尘布Show), (ushort)DisBase.BouleType.两位小数);
            L点胶压力Show = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L点胶压力Show), (ushort)DisBase.BouleType.一位小数);
            D点胶计数Show = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D点胶计数Show), (ushort)DisBase.BouleType.整数);
            // D点胶计时Show is indexed by stage. Index 0 takes the D定位计时Show offset, 1 takes D点胶计时Show
            // and 2 takes DAOI计时Show, so index 0 is not the 点胶 timer despite the array name.
            D点胶计时Show[0] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D定位计时Show), (ushort)DisBase.BouleType.两位小数);
            D点胶计时Show[1] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D点胶计时Show), (ushort)DisBase.BouleType.两位小数);
            D点胶计时Show[2] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.DAOI计时Show), (ushort)DisBase.BouleType.两位小数);
            // Index 0 maps to the A platform timer and index 1 to the B timer, matching the LA/LB
            // split used for the 基准 values.
            D平台计时Show[0] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D平台A计时Show), (ushort)DisBase.BouleType.两位小数);
            D平台计时Show[1] = new DoubleClass(PLC.DTBase,  PLC.DT_Type.TYPE_INT, (ushort)(AddrDT + (ushort)DT_Addr.D平台B计时Show), (ushort)DisBase.BouleType.两位小数);
            // L测高值Show is the only value here set up with 四位小数.
            L测高值Show = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L测高值Show), (ushort)DisBase.BouleType.四位小数);
            // These two time values are DOUBLE_REAL_FLOAT with 整数, while their U胶 counterparts
            // above are TYPE_U_SHORT with 一位小数. Each pair reads its own DT_Addr offset, so writing
            // one does not change the other.
            L胶剩余时间Show = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT, (ushort)(AddrDT + (ushort)DT_Addr.L胶剩余时间Show), (ushort)DisBase.BouleType.整数);
            L胶预热时间Show = new DoubleClass(PLC.DTBase,  PLC.DT_Type.DOUBLE_REAL_FLOAT,  (ushort)(AddrDT + (ushort)DT_Addr.L胶预热时间Show), (ushort)DisBase.BouleType.整数);
        }

    }
}
