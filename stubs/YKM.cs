// Stand-in for the runtime's card layer (PLCEx.YKM): the per-group records in unmanaged memory, the
// motion card with its axes, outputs and group programs, and the point-move calls. The card and
// the machine are the host's devices and are not here; the card moves an axis to its target at
// once, on the scan after the command.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PLCEx.Data;
using PLCEx.Data.Main.BaseStructure;
using YKCat2;

namespace PLCEx.YKM
{
    public static unsafe class YK_Controler
    {
        public enum ValveType { JetStandard, JetMini, Needle, NeedleOneDot, ScrewJet }

        public enum Posi_Mode { 回到安全 }

        public static class DisBase
        {
            public enum BouleType { 整数 = 0, 一位小数 = 1, 两位小数 = 2, 三位小数 = 3, 四位小数 = 4 }

            public const int Count = 32;
            public static readonly GroupRecord* Bit_Base = (GroupRecord*)NativeMemory.AllocZeroed((nuint)(Count * sizeof(GroupRecord)));
        }

        public static readonly CardBase Card = new CardBase();
        /// <summary>The groups the host registered, by group number.</summary>
        public static readonly Dictionary<int, Group> Groups = new Dictionary<int, Group>();

        public static void DotMove(YK_Axis Axis, int Num) => Axis.MoveTo(Axis.DotPosition[Num], Axis.DotMaxVel[Num]);

        public static void DotMove(YK_Axis AxisX, YK_Axis AxisY, int Num)
        {
            DotMove(AxisX, Num);
            DotMove(AxisY, Num);
        }

        /// <summary>A manual point move: while the button is held and the move is allowed.</summary>
        public static void Dot_PRun(YK_Axis Axis, ushort Num, bool EN, bool Run)
        {
            if (EN && Run) DotMove(Axis, Num);
        }

        public static void Dot_PRun(YK_Axis Axis1, YK_Axis Axis2, YK_Axis Axis3, ushort Num, bool EN, bool Run)
        {
            if (!EN || !Run) return;
            DotMove(Axis1, Num);
            DotMove(Axis2, Num);
            DotMove(Axis3, Num);
        }

        /// <summary>
        /// A manual move of a five-axis head: Z first to its safe point, then X, Y, C and A to the point,
        /// then Z down to the point when Drop is set.
        /// </summary>
        public static void Dot_Run(YK_Axis AxisX, YK_Axis AxisY, YK_Axis AxisZ, YK_Axis AxisC, YK_Axis AxisA, ushort SafeNum, bool Drop, ushort RunNum, bool EN, bool Run)
        {
            if (!EN || !Run) return;
            if (AxisX.DotFlag(RunNum) && AxisY.DotFlag(RunNum) && AxisC.DotFlag(RunNum) && AxisA.DotFlag(RunNum))
            {
                if (Drop) DotMove(AxisZ, RunNum);
            }
            else if (!AxisZ.DotFlag(SafeNum)) DotMove(AxisZ, SafeNum);
            else
            {
                DotMove(AxisX, AxisY, RunNum);
                DotMove(AxisC, RunNum);
                DotMove(AxisA, RunNum);
            }
        }

        public static void PMove(YK_Axis Axis, double Vel, double Pos, Posi_Mode Mode) => Axis.MoveTo(Pos, Vel);

        /// <summary>The host's jog of one axis from the HMI's jog buttons; this stand-in has no jog buttons, so nothing jogs.</summary>
        public static void JOG(bool EN, YK_Axis Axis, double Step, uint Delay)
        {
        }

        /// <summary>Puts the card layer back to power-on state (the host does this between runs).</summary>
        public static void Reset()
        {
            NativeMemory.Clear(DisBase.Bit_Base, (nuint)(DisBase.Count * sizeof(GroupRecord)));
            Card.Reset();
            Groups.Clear();
            ProCon.Received.Clear();
        }
    }

    /// <summary>The motion card: its axes, its outputs, the emergency-stop timer and the group programs.</summary>
    public sealed unsafe class CardBase
    {
        public readonly AxisList Axis = new AxisList();
        public readonly List<YK_Y> ControlerY = new List<YK_Y>();
        public readonly TimerBase EmgTime = new TimerBase();
        private readonly Dictionary<int, Queue<int>> Results = new Dictionary<int, Queue<int>>();

        /// <summary>The host queues the result (a DJ_ALM code) the group's next program ends with.</summary>
        public void QueueResult(int Group, int Code)
        {
            if (!Results.TryGetValue(Group, out Queue<int> queue)) Results[Group] = queue = new Queue<int>();
            queue.Enqueue(Code);
        }

        /// <summary>
        /// One card cycle, after the modules' scan: moving axes arrive; a program requested by RunEn
        /// starts (RunEn off, Busy and IsAlive on), and a running one ends with its queued result.
        /// </summary>
        public void Scan()
        {
            foreach (YK_Axis axis in Axis) axis.Arrive();
            for (int i = 0; i < YK_Controler.DisBase.Count; i++)
            {
                GroupRecord* record = &YK_Controler.DisBase.Bit_Base[i];
                if (record->RunEn)
                {
                    record->RunEn = false;
                    record->Busy = record->IsAlive = true;
                }
                else if (record->IsAlive)
                {
                    record->ALM_Code = Results.TryGetValue(i, out Queue<int> queue) && queue.Count > 0 ? queue.Dequeue() : 0;
                    record->Busy = record->IsAlive = false;
                }
            }
        }

        internal void Reset()
        {
            Axis.Clear();
            ControlerY.Clear();
            EmgTime.Tim(false, 0);
            Results.Clear();
        }
    }

    public sealed class AxisList : List<YK_Axis>
    {
        public YK_Axis this[uint Num] => this[(int)Num];
    }

    public sealed class YK_Axis
    {
        private const double Tolerance = 0.001;
        public readonly uint Num;
        public readonly double[] DotPosition = new double[32];
        public readonly double[] DotMaxVel = new double[32];
        public double Position;
        public bool StopEnable;
        public YKS_AxisProfileBase AxisProfile;
        public double MaxVelocity, Acc, Dec, Jog_Fast, Jog_Slow, LimitSoftPosPosition, LimitSoftNegPosition;
        public bool LimitSoftEN;
        public int Subdivide;
        public static bool JOG_Fast_Flag;
        /// <summary>Where the hard probe touches, as the host gives it; null when it touches nothing.</summary>
        public double? ProbeContact;
        internal bool ProbeArmed, ProbeLatched;
        private double Target;
        private bool Moving;

        public YK_Axis(uint Num) => this.Num = Num;

        /// <summary>Moving; writing false stops the axis where it is.</summary>
        public bool Busy
        {
            get => Moving;
            set { if (!value) Moving = false; }
        }

        public bool INP => !Moving;

        /// <summary>Standing at point Num.</summary>
        public bool DotFlag(int Num) => !Moving && Math.Abs(Position - DotPosition[Num]) <= Tolerance;

        /// <summary>Within Window of point Num.</summary>
        public bool DotFlag(int Num, double Window) => Math.Abs(Position - DotPosition[Num]) <= Window;

        public bool Dot_LE(int Num, double Window) => Position <= DotPosition[Num] + Window;

        public bool Dot_GE(int Num, double Window) => Position >= DotPosition[Num] - Window;

        /// <summary>The status is kept up to date by the card stand-in itself.</summary>
        public void GetStatus()
        {
        }

        internal void MoveTo(double Pos, double Vel)
        {
            if (!Moving && Math.Abs(Position - Pos) <= Tolerance) return;
            Target = Pos;
            Moving = true;
        }

        internal void Arrive()
        {
            if (!Moving) return;
            if (ProbeArmed && !ProbeLatched && ProbeContact is double contact && Math.Min(Position, Target) <= contact && contact <= Math.Max(Position, Target)) ProbeLatched = true;
            Position = Target;
            Moving = false;
        }
    }

    /// <summary>A card output: its address in the output (WY) area.</summary>
    public sealed class YK_Y
    {
        public readonly PlcAddr Addr;
        /// <summary>The card drives this output itself.</summary>
        public bool Y_EX;
        public bool Y_Keep;

        public YK_Y(double Addr) => this.Addr = new PlcAddr { Addr = Addr };

        public bool Out => PLC.Y[Addr.Addr];
    }

    /// <summary>A card input; no member is read here.</summary>
    public sealed class YK_X
    {
    }

    /// <summary>A card PDO output; no member is read here.</summary>
    public sealed class YK_YPdo
    {
    }

    public sealed class Group
    {
        public readonly uint Index;
        public readonly uint[] Axiss;

        public Group(uint Index, uint[] Axiss)
        {
            this.Index = Index;
            this.Axiss = Axiss;
        }
    }

    /// <summary>One group's record, shared between the modules and the card.</summary>
    public unsafe struct GroupRecord
    {
        public int AddrWX, AddrHR, AddrDT, AddrWS;
        public int Mode, RunMode, UnitNum, CameraNum, ProgramNum, ALM_Code, GoType, GoNum, Go_MoveOffsetSelect;
        public int AxisY_Num, AxisCamY_Num, CamPlatformNum, DisPlatformNum, MoveOffsetCount, MoveOffsetNum, ValveYNo;
        public byte UseNum, SubNo;
        public bool IsAlive, Busy, RunEn, ValveEN, OnlyVision, VisionMan, UpDate, VisionSimulation, AoiSimulation, Go, ArcReverse;
        public bool IsDoubleY, IsDoublePanle, IsPlatformCylinder, IsUV, IsUVCylinder, IsFOF, IsCJ, IsCJCylinder, IsCJPause;
        public YK_Controler.ValveType ValveType;
        public double WaitPos_Z, CamPos_Z, DisPos_Z, AltimetryPos_Z, PlatformWidth;
        public double GoX, GoY, GoZ, GoA, GoB, GoC, GoX1, GoY1, GoCamX, GoCamY;
        public double AlignmentAddrX, CjMotorAddrY, CjJettingAddrY, CjCylinderSensorAAddrX, CjCylinderAddrY;
        public fixed double GroupPosition[6];
        public fixed double VacuumAddrX[2];
        public fixed int VacuumYNo[2];
        public fixed double VacuumDestroyAddrY[2];
        public fixed double LiftingSensor1AddrX[2];
        public fixed double LiftingSensor2AddrX[2];
        public fixed double LiftingAddrY[2];
        public fixed double UV_AddrY[2];
        public fixed double UVLiftingSensor1AddrX[2];
        public fixed double UVLiftingSensor2AddrX[2];
        public fixed double UVLiftingAddrY[2];
        public CCDPosition CCD_Pos;
        public XYZCPosition OriginPos;
        public XYZPosition StartPos;
        public YKS_GroupStatusBase GroupStatus;
        public YKS_GroupStatusKin GroupStatusKin;
        public YKS_GroupKin002Config GroupKin002Config;
        public YKS_GroupKin003Config GroupKin003Config;
        public YKS_GroupKin005Config GroupKin005Config;
    }
}
