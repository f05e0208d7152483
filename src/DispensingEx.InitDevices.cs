/*
 * Wires up one dispensing group's hardware. Each Init method first copies I/O addresses into the
 * group's shared record, YK_Controler.DisBase.Bit_Base[GroupIndex]. It then builds BoolClass
 * handles that read inputs on PLC.WXBase or drive outputs on PLC.WYBase at those stored addresses.
 * Methods ending in A fill slot 0 and those ending in B fill slot 1, and some overloads add lift
 * sensors or a cylinder. CenPos turns the L-prefixed parameters into numbered DotPosition points
 * on the X, camera-X, Z and Y axes. Each handle is built from the value just written to Bit_Base,
 * so in every method the store must come before the handle.
 */
using PLCEx.Data;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Mem;
using PLCEx.YKM;

namespace PLCEx.DispensingEx
{
    public partial class DispensingEx
    {
        #region 方法

        /// <summary>
        /// Stores the two 上料 units, their axes and the int flags passed with them into slots 0 and
        /// 1, in argument order. Nothing is checked, so null arguments are kept as given.
        /// </summary>
        public void InitInterlock(UnitObject TransportUnit1,UnitObject TransportUnit2,YK_Axis TransportAxis1, YK_Axis TransportAxis2,int Axis1DotFlag,int Axis2DotFlag)
        {
            上料[0] = TransportUnit1;
            上料[1] = TransportUnit2;
            上料Axis[0] = TransportAxis1;
            上料Axis[1] = TransportAxis2;
            上料AxisNum[0] = Axis1DotFlag;
            上料AxisNum[1] = Axis2DotFlag;

        }
        public void InitPlatform(UnitObject Platform)
        {
            平台[0] = Platform;
        }
        /// <summary>
        /// Vacuum-only setup for slot 0. Only the first entry of each 平台真空 inner array is filled.
        /// Each value is written to Bit_Base before its handle is built, so the handles and any
        /// other reader of that record see the same address.
        /// </summary>
        public unsafe void InitPlatformA(double VacuumA1AddrX,int VacuumA1YNo,double VacuumDestroyAAddrY, UnitObject Platform)
        {
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX[0] = VacuumA1AddrX;
     
            #region 平台 真空
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[0] = VacuumA1YNo;
          
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY[0] = VacuumDestroyAAddrY;
            平台[0] = Platform;

            // The vacuum sensor is an input read on the X base at the address just stored.
            平台真空Sensor[0][0] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX[0]);
            // VacuumYNo is not an address but an index into YK_Controler.Card.ControlerY, so it
            // must be a valid index into that table. This handle sits 200 above that entry's
            // Addr.Addr, while 平台真空Y_Out uses the entry's address itself. For example, an entry at
            // 40 gives 240 here and 40 for the Out handle.
            平台真空Y[0][0] = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[0]].Addr.Addr + 200);

            平台真空Y_Out[0][0] = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[0]].Addr.Addr + 0);
            
            // The destroy output, unlike the vacuum output, is taken straight from the stored
            // address with no table lookup.
            平台真空破坏Y[0] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY[0]);


            #endregion
        }
        /// <summary>
        /// Does everything the vacuum-only overload does for slot 0, and also stores two
        /// lift-sensor input addresses and one lift output address. Calling both overloads
        /// overwrites the same slot-0 entries, so the later call wins.
        /// </summary>
        public unsafe void InitPlatformA(double VacuumA1AddrX, int VacuumA1YNo, double VacuumDestroyAAddrY, double LiftingSensor1AAddrX, double LiftingSensor2AAddrX, double LiftingAAddrY,  UnitObject Platform)
        {
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX[0] = VacuumA1AddrX;

            #region 平台 真空
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[0] = VacuumA1YNo;


            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY[0] = VacuumDestroyAAddrY;
            YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingSensor1AddrX[0] = LiftingSensor1AAddrX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingSensor2AddrX[0] = LiftingSensor2AAddrX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingAddrY[0] = LiftingAAddrY;
            平台[0] = Platform;

            平台真空Sensor[0][0] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX[0]);
            平台真空Y[0][0] = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[0]].Addr.Addr + 200);
            
            平台真空Y_Out[0][0] = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[0]].Addr.Addr + 0);
           
            平台真空破坏Y[0] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY[0]);
            // Both lift sensors are inputs on the X base. The lift output 平台升降Y is on the Y base.
            平台升降Sensor1[0] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingSensor1AddrX[0]);
            平台升降Sensor2[0] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingSensor2AddrX[0]);
            平台升降Y[0] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingAddrY[0]);

            #endregion
        }
        /// <summary>
        /// The mirror of the vacuum-only InitPlatformA for the second platform (slot 1) of a
        /// double-Y machine.
        /// </summary>
        public unsafe void InitPlatformB(double VacuumB1AddrX, int VacuumB1YNo, double VacuumDestroyBAddrY, UnitObject Platform)
        {
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX[1] = VacuumB1AddrX;

            #region 平台 真空
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[1] = VacuumB1YNo;

            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY[1] = VacuumDestroyBAddrY;
            平台[1] = Platform;

            平台真空Sensor[1][0] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX[1]);
            平台真空Y[1][0] = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[1]].Addr.Addr + 200);
            平台真空Y_Out[1][0] = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[1]].Addr.Addr + 0);
            平台真空破坏Y[1] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY[1]);
            #endregion
        }
        /// <summary>
        /// The mirror of the InitPlatformA with the platform lift, for slot 1.
        /// </summary>
        public unsafe void InitPlatformB(double VacuumB1AddrX, int VacuumB1YNo, double VacuumDestroyBAddrY, double LiftingSensor1BAddrX, double LiftingSensor2BAddrX, double LiftingBAddrY, UnitObject Platform)
        {
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX[1] = VacuumB1AddrX;

            #region 平台 真空
            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[1] = VacuumB1YNo;

            YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY[1] = VacuumDestroyBAddrY;
            YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingSensor1AddrX[1] = LiftingSensor1BAddrX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingSensor2AddrX[1] = LiftingSensor2BAddrX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingAddrY[1] = LiftingBAddrY;
            平台[1] = Platform;

            平台真空Sensor[1][0] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumAddrX[1]);
            平台真空Y[1][0] = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[1]].Addr.Addr + 200);
            平台真空Y_Out[1][0] = new BoolClass(PLC.WYBase, YK_Controler.Card.ControlerY[YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumYNo[1]].Addr.Addr + 0);
            平台真空破坏Y[1] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].VacuumDestroyAddrY[1]);
            平台升降Sensor1[1] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingSensor1AddrX[1]);
            平台升降Sensor2[1] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingSensor2AddrX[1]);
            平台升降Y[1] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].LiftingAddrY[1]);
            #endregion
        }
        /// <summary>
        /// Lamp-only UV setup for slot 0, which clears IsUVCylinder. That flag is one value for the
        /// whole group, not one per slot, so whichever InitUVA or InitUVB call runs last sets it
        /// for both slots.
        /// </summary>
        public unsafe void InitUVA(double UVA_AddrY )
        {
            YK_Controler.DisBase.Bit_Base[GroupIndex].IsUVCylinder = false;
            YK_Controler.DisBase.Bit_Base[GroupIndex].UV_AddrY[0] = UVA_AddrY;
            // Only UVY[0] is built here. 固化升降 handles and UVCylinder[0] are not touched, so they
            // keep whatever an earlier call assigned.
            UVY[0] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].UV_AddrY[0]);
        }
        /// <summary>
        /// Cylinder variant for slot 0. It sets IsUVCylinder, stores two lift-sensor inputs, the
        /// lift output and the lamp output, and keeps the given Cylinder object in UVCylinder[0].
        /// </summary>
        public unsafe void InitUVA(double UVLiftingSensor1AAddrX, double UVLiftingSensor2AAddrX, double UVLiftingAAddrY , double UVA_AddrY, Cylinder UVACylinder)
        {
            YK_Controler.DisBase.Bit_Base[GroupIndex].IsUVCylinder = true;
            YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingSensor1AddrX[0]= UVLiftingSensor1AAddrX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingSensor2AddrX[0] = UVLiftingSensor2AAddrX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingAddrY[0] = UVLiftingAAddrY;
            YK_Controler.DisBase.Bit_Base[GroupIndex].UV_AddrY[0] = UVA_AddrY;
            UVCylinder[0] = UVACylinder;

            // The two lift sensors read the X base and the lift output drives the Y base, each at
            // the address stored just above.
            固化升降Sensor1[0] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingSensor1AddrX[0]);
            固化升降Sensor2[0] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingSensor2AddrX[0]);
            固化升降Y[0] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingAddrY[0]);
            UVY[0] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].UV_AddrY[0]);
        }

        /// <summary>
        /// The mirror of the lamp-only InitUVA for the second UV station (slot 1).
        /// </summary>
        public unsafe void InitUVB(double UVB_AddrY)
        {
            YK_Controler.DisBase.Bit_Base[GroupIndex].IsUVCylinder = false;
            YK_Controler.DisBase.Bit_Base[GroupIndex].UV_AddrY[1] = UVB_AddrY;
            UVY[1] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].UV_AddrY[1]);
        }
        /// <summary>
        /// The mirror of the InitUVA with a lift cylinder, for slot 1.
        /// </summary>
        public unsafe void InitUVB(double UVLiftingSensor1BAddrX, double UVLiftingSensor2BAddrX, double UVLiftingBAddrY, double UVB_AddrY, Cylinder UVBCylinder)
        {
            YK_Controler.DisBase.Bit_Base[GroupIndex].IsUVCylinder = true;
            YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingSensor1AddrX[1] = UVLiftingSensor1BAddrX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingSensor2AddrX[1] = UVLiftingSensor2BAddrX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingAddrY[1] = UVLiftingBAddrY;
            YK_Controler.DisBase.Bit_Base[GroupIndex].UV_AddrY[1] = UVB_AddrY;
            UVCylinder[1] = UVBCylinder;

            固化升降Sensor1[1] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingSensor1AddrX[1]);
            固化升降Sensor2[1] = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingSensor2AddrX[1]);
            固化升降Y[1] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].UVLiftingAddrY[1]);
            UVY[1] = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].UV_AddrY[1]);
        }

        /// <summary>
        /// 擦胶 setup without a cylinder. These Bit_Base fields have no slot index, so a second
        /// InitCJ call replaces the first. Both overloads set IsCJ to true, and IsCJCylinder
        /// records which overload ran last.
        /// </summary>
        public unsafe void InitCJ(double CjMotorAddrY, double CjJettingAddrY)
        {
          
            YK_Controler.DisBase.Bit_Base[GroupIndex].IsCJCylinder = false;
            YK_Controler.DisBase.Bit_Base[GroupIndex].CjMotorAddrY = CjMotorAddrY;
            YK_Controler.DisBase.Bit_Base[GroupIndex].CjJettingAddrY = CjJettingAddrY;
            YK_Controler.DisBase.Bit_Base[GroupIndex].IsCJ = true;
            // The motor and jetting outputs are built the same way in both overloads.
            擦胶电机Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].CjMotorAddrY);
            喷液Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].CjJettingAddrY);
        }
        /// <summary>
        /// Cylinder variant. Besides motor and jetting, it stores one cylinder sensor input
        /// (CjCylinderSensorAAddrX) and one cylinder output, and keeps the given Cylinder in 擦胶气缸.
        /// </summary>
        public unsafe void InitCJ(double CjCylinderSensor1AAddrX, double CjCylinderAddrY, double CjMotorAddrY, double CjJettingAddrY, Cylinder CJCylinder)
        {

            YK_Controler.DisBase.Bit_Base[GroupIndex].IsCJCylinder = true;
            YK_Controler.DisBase.Bit_Base[GroupIndex].CjCylinderSensorAAddrX = CjCylinderSensor1AAddrX;
            YK_Controler.DisBase.Bit_Base[GroupIndex].CjCylinderAddrY= CjCylinderAddrY;
            YK_Controler.DisBase.Bit_Base[GroupIndex].CjMotorAddrY = CjMotorAddrY;
            YK_Controler.DisBase.Bit_Base[GroupIndex].CjJettingAddrY = CjJettingAddrY;
            YK_Controler.DisBase.Bit_Base[GroupIndex].IsCJ = true;
            擦胶气缸 = CJCylinder;
            // The single cylinder sensor is an input on the X base. The cylinder output 擦胶气缸Y is
            // on the Y base.
            擦胶气缸Sensor = new BoolClass(PLC.WXBase, YK_Controler.DisBase.Bit_Base[GroupIndex].CjCylinderSensorAAddrX);
            擦胶气缸Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].CjCylinderAddrY);
            擦胶电机Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].CjMotorAddrY);
            喷液Y = new BoolClass(PLC.WYBase, YK_Controler.DisBase.Bit_Base[GroupIndex].CjJettingAddrY);
        }

        /// <summary>
        /// Fills the numbered axis points the routines move to from the DT parameters that name
        /// them. 检测1 is the reference of the platform and panel Cam_S chose (AxisCamY_Num,
        /// PanleCamAB), panel B lying L间距 beyond panel A. 基准A1 to 基准B2 are platform A panel 1/2
        /// and platform B panel 1/2. Y takes its pick-up, unload and cure points plus their offsets,
        /// per platform.
        /// </summary>
        public virtual void CenPos()
        {
            // These three Z fields are copied even when AxisZ is null. The DotPosition entries
            // further down are only written when AxisZ exists.
            WaitPos_Z = LZ等待位置.Value;
            CamPos_Z = LZ相机位置.Value;
            DisPos_Z = LZ点胶位置.Value;
            //--X--//
            AxisX.DotPosition[AxisPosNum.检测1.Value] = L基准X[AxisCamY_Num].Value + PanleCamAB * L间距.Value;
            AxisX.DotPosition[AxisPosNum.擦胶.Value] = L擦胶X.Value;
            AxisX.DotPosition[AxisPosNum.排胶.Value] = L排胶X.Value;
            // Each platform gets its own 校准 slot (校准, then 校准 + 1), but both slots take the same
            // L校准位置X value.
            for (int platform = 0; platform < 2; platform++)
            {
                AxisX.DotPosition[AxisPosNum.校准.Value + platform] = L校准位置X.Value;
                for (int panel = 0; panel < 2; panel++)
                {
                    // Four points are laid out per axis. The index is 基准A1 + platform × 2 + panel,
                    // so platform 1 panel 0 lands at 基准A1 + 2. Its value is L基准X[1] + 0 × L间距, and
                    // panel 1 adds one L间距.
                    AxisX.DotPosition[AxisPosNum.基准A1.Value + platform * 2 + panel] = L基准X[platform].Value + panel * L间距.Value;
                    // The camera X axis gets the same four points when it exists. When it is null,
                    // the step is skipped.
                    if (AxisCamX != null) AxisCamX.DotPosition[AxisPosNum.基准A1.Value + platform * 2 + panel] = L基准X[platform].Value + panel * L间距.Value;
                }
            }
            //--Z--//
            if (AxisZ != null)
            {
                AxisZ.DotPosition[AxisPosNum.等待.Value] = LZ等待位置.Value;
                AxisZ.DotPosition[AxisPosNum.擦胶.Value] = L擦胶Z.Value;
                AxisZ.DotPosition[AxisPosNum.排胶.Value] = L排胶Z.Value;
                AxisZ.DotPosition[AxisPosNum.校准.Value] = L校准位置Z.Value;
                // Both Z 校准 slots get the same value, matching the two 校准 slots filled on X above.
                AxisZ.DotPosition[AxisPosNum.校准.Value + 1] = L校准位置Z.Value;
            }
            //--Y--//
            for (int platform = 0; platform < 2; platform++)
            {
                // Picks the Y axis for each platform. AxisYx[platform] is used when the list is
                // long enough. Otherwise platform 0 falls back to AxisY and platform 1 is skipped.
                // Example: with an empty AxisYx, AxisY gets platform 0's points and platform 1 is
                // left alone. With two entries, each platform uses its own axis.
                YK_Axis Y = AxisYx.Count > platform ? AxisYx[platform] : (platform == 0 ? AxisY : null);
                if (Y == null) continue;
                // Each Y point is its base position plus its own offset. For example, 取料 with base
                // 50 and offset -2 is stored as 48.
                Y.DotPosition[AxisPosNum.取料.Value] = L取料位置[platform].Value + L取料位置Offset[platform].Value;
                Y.DotPosition[AxisPosNum.放料.Value] = L放料位置[platform].Value + L放料位置Offset[platform].Value;
                Y.DotPosition[AxisPosNum.固化.Value] = L固化位置[platform].Value + L固化位置Offset[platform].Value;
            }
        }
        #endregion
    }
}
