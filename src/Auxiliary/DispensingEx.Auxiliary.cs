/*
 * Turns vision measurements into motion targets and wraps the PLC memory used to hand panels
 * between transport and dispensing stations. Calculate combines results of
 * Main.Calculate.OperationPos into an X/Y offset plus an angle. It stops at the first result other
 * than ResultType.Finish. SaveNode is a serializable tree node whose constructors always leave
 * Nodes as a fresh list. InterlockArcClass maps one station letter to two base addresses and
 * exposes named bits and panel states there, reading and writing PLC.LW directly.
 */
using System;
using System.Collections.Generic;

using PLCEx.Data;
using PLCEx.Data.Main;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.YKM;
using static PLCEx.Data.PLC;

namespace PLCEx.DispensingEx.Auxiliary
{
    using Position = XYCPosition;
    using Main = PLCEx.Data.Main;
    public static class Calculate
    {

        /// <summary>
        /// Resolves the platform point and the stick point against their CCD data. It then passes
        /// the stick point through the OperationPos overload with RotateCenPos and the combined
        /// angle, and returns platform minus stick. The angle is RotateAngle - stick C + platform
        /// C. For example, 0.1 - 0.02 + 0.03 = 0.11, stored as about 6.30 after the 180/π factor.
        /// If a step fails, Result keeps its incoming value.
        /// </summary>
        public static ResultType OperationStickPos(CCDPosition PlatformData,XYPosition PlatformStickPos,CCDPosition StickData,XYPosition StickPos,XYPosition RotateCenPos,double RotateAngle,ref Position Result)
        {
            XYPosition XY1 = new XYPosition(),XY2 = new XYPosition(); 
            ResultType ResultTp = Main.Calculate.OperationPos(PlatformStickPos,PlatformData,ref XY1,new XYPosition());
            if(ResultTp != ResultType.Finish) return ResultTp;
            ResultTp = Main.Calculate.OperationPos(StickPos,StickData,ref XY2,new XYPosition());
            if(ResultTp != ResultType.Finish) return ResultTp;
            ResultTp = Main.Calculate.OperationPos(XY2,RotateCenPos,RotateAngle-StickData.XYC.C+PlatformData.XYC.C,ref XY2);
            if(ResultTp != ResultType.Finish) return ResultTp;
            // The angle is recomputed here rather than kept in a variable, so this expression must
            // stay identical to the one passed to OperationPos above.
            Result = new Position(XY1.X-XY2.X,XY1.Y-XY2.Y,(RotateAngle-StickData.XYC.C+PlatformData.XYC.C)*(180/Math.PI));
            return ResultType.Finish;
        }

        /// <summary>
        /// Differs from OperationStickPos in two ways. The angle has the opposite sign (RotateAngle
        /// + stick C - platform C), and it is applied to the platform point XY1, not the stick
        /// point. The stick point is resolved afterwards and not rotated. X/Y is still platform
        /// minus stick.
        /// </summary>
        public static ResultType OperationStickPosP(CCDPosition PlatformData, XYPosition PlatformStickPos, CCDPosition StickData, XYPosition StickPos, XYPosition RotateCenPos, double RotateAngle, ref Position Result)
        {
            XYPosition XY1 = new XYPosition(), XY2 = new XYPosition();
            ResultType ResultTp = Main.Calculate.OperationPos(PlatformStickPos, PlatformData, ref XY1, new XYPosition());
            if (ResultTp != ResultType.Finish) return ResultTp;
            ResultTp = Main.Calculate.OperationPos(XY1, RotateCenPos, RotateAngle + StickData.XYC.C - PlatformData.XYC.C, ref XY1);
            if (ResultTp != ResultType.Finish) return ResultTp;
            ResultTp = Main.Calculate.OperationPos(StickPos, StickData, ref XY2, new XYPosition());
            if (ResultTp != ResultType.Finish) return ResultTp;
            Result = new Position(XY1.X - XY2.X, XY1.Y - XY2.Y, (RotateAngle + StickData.XYC.C - PlatformData.XYC.C) * (180 / Math.PI));
            return ResultType.Finish;
        }

        /// <summary>
        /// Result is out, so it is set to a default first, and every early return hands back the
        /// failing ResultType with that default. The arm point ArmCenPos + ArmPos goes to the angle
        /// overload with centre ArmCenPos and angle CCD_Pos.XYC.C. The output is arm minus panel,
        /// the reverse order of the stick methods.
        /// </summary>
        public static ResultType OperationArmPos(XYPosition PanlePos,CCDPosition CCD_Pos,XYPosition ArmPos,XYPosition ArmCenPos,out Position Result)
        {
            Result = new Position();
            XYPosition XY1 = new XYPosition();
            ResultType Result1 = Main.Calculate.OperationPos(PanlePos,CCD_Pos,ref XY1,new XYPosition());
            if(Result1 != ResultType.Finish) return Result1;
            XYPosition XY2 = new XYPosition();
            Result1 = Main.Calculate.OperationPos(ArmCenPos+ArmPos,ArmCenPos,CCD_Pos.XYC.C,ref XY2);
            if(Result1 != ResultType.Finish) return Result1;
            XYPosition XY = XY2-XY1;
            Result.X = XY.X;
            Result.Y = XY.Y;
            Result.C = CCD_Pos.XYC.C*(180/Math.PI);
            return ResultType.Finish;
        }
    }
}

namespace PLCEx.DispensingEx
{
    [Serializable]
    public class SaveNode
    {
        public String Name { get; set; }
        public String Text { get; set; }
        public Object Value { get; set; }
        public List<SaveNode> Nodes { get; set; }
        public Boolean Enabled { get; set; }
        
        public SaveNode(String Name,String Text,Object Value,Boolean Enabled)
        {
            this.Name = Name;
            this.Text = Text;
            this.Value = Value;
            this.Enabled = Enabled;
            Nodes = new List<SaveNode>();
        }

        public SaveNode(String Name,String Text,Object Value,List<SaveNode> Nodes,Boolean Enabled) 
        {
            this.Name = Name;
            this.Text = Text;
            this.Value = Value;
            this.Enabled = Enabled;
            this.Nodes = new List<SaveNode>();
            // Copies the items into a new list, so later changes to the caller's list do not
            // change this node; a null or empty list leaves Nodes empty.
            if(Nodes != null&&Nodes.Count>0) this.Nodes.AddRange(Nodes.ToArray());
        }
 
    }

    public class InterlockArcClass
    {
        public InterlockArcClass(Int32 TransportCH,Int32 DisCH,DisNo Dis)
        {
            this.TransportCH = TransportCH;
            this.DisCH = DisCH;
            this.Dis = Dis;
        }

        public readonly Int32 TransportCH;
        public readonly Int32 DisCH;
        public readonly DisNo Dis;
        public enum DisNo
        {
            A = 0,
            B = 1,
            C = 2,
            D = 3,
        }
        public enum Transport_BType
        {
            InVacuum1 = 0,
            InVacuum2 = 1,
            InSafety1 = 2,
            InSafety2 = 3,
            OutVacuum1 = 4,
            OutVacuum2 = 5,
            OutSafety1 = 6,
            OutSafety2 = 7,
            // The dispensing workstation gate of platform Num is P1 + Num and P4 + Num, the same
            // safety bits as InSafety1 + Num and OutSafety1 + Num.
            P1DispensingWorkstation = InSafety1,
            P4DispensingWorkstation = OutSafety1,
        }
        public enum Dis_BType
        {
            Vacuum1 = 0,
            Vacuum2 = 1,
            InAllow1 = 2,
            InAllow2 = 3,
            OutAllow1 = 4,
            OutAllow2 = 5,
            Safety1 = 6,
            Safety2 = 7,
            Enable = 8,
            Alm = 9,
        }
        /// <summary>
        /// Transport bits are bit (int)Type of entry TransportCH + Dis*100; e.g. TransportCH 10 and
        /// Dis C give entry 210. The setter writes only when the bit differs.
        /// </summary>
        public Boolean this[Transport_BType Type]
        {
            get
            {
                return PLC.LW[TransportCH + (int)Dis * 100][(int)Type];
            }
            set
            {
                if(PLC.LW[TransportCH + (int)Dis * 100][(int)Type] != value)
                PLC.LW[TransportCH + (int)Dis * 100][(int)Type] = value;
            }
        }
        /// <summary>
        /// Uses the entry right after the transport bits, TransportCH + 1 + Dis*100; the setter
        /// casts to ushort, so only values 0..65535 survive.
        /// </summary>
        public UnitObject_Base.PanelState TransportPanelState
        {
            get
            {
                return (UnitObject_Base.PanelState)PLC.LW[TransportCH + 1 + (int)Dis * 100].U;
            }
            set
            {
                if(PLC.LW[TransportCH + 1 + (int)Dis * 100].U!=(int)value)
                PLC.LW[TransportCH + 1 + (int)Dis * 100].U =(ushort) value;
            }
        }
        /// <summary>==================点胶连接接收数据================</summary>
        public Boolean this[Dis_BType Type]
        {
            get
            {
                // Dispensing-side entries step by 1000 per station, not 100 as on the transport
                // side; e.g. DisCH 5 and Dis B give entry 1005, with DisPanelState1 and
                // DisPanelState2 at 1006 and 1007.
                return PLC.LW[DisCH + (int)Dis * 1000][(int)Type];
            }
            set
            {
                if(PLC.LW[DisCH + (int)Dis * 1000][(int)Type] != value)
                PLC.LW[DisCH + (int)Dis * 1000][(int)Type] = value;
            }
        }
        public UnitObject_Base.PanelState DisPanelState1
        {
            get
            {
                return (UnitObject_Base.PanelState)PLC.LW[DisCH + 1 + (int)Dis * 1000].U;
            }
            set
            {
                if(PLC.LW[DisCH + 1 + (int)Dis * 1000].U!=(int)value)
                PLC.LW[DisCH+ 1 + (int)Dis * 1000].U =(ushort) value;
            }
        }
        public UnitObject_Base.PanelState DisPanelState2
        {
            get
            {
                return (UnitObject_Base.PanelState)PLC.LW[DisCH + 2 + (int)Dis * 1000].U;
            }
            set
            {
                if(PLC.LW[DisCH + 2 + (int)Dis * 1000].U!=(int)value)
                PLC.LW[DisCH + 2 + (int)Dis * 1000].U =(ushort) value;
            }
        }
    }
}
