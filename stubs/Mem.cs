// Stand-in for the soft-PLC runtime's memory objects (PLCEx.Data.Mem): the 16-bit register word,
// the cylinder and vacuum devices, and the unit (platform or loader) with its panels. The real
// runtime and the machine are the host and its devices and are not here.
using System;
using PLCEx.Data.Main.BaseStructure;

namespace PLCEx.Data.Mem
{
    /// <summary>One word of a register area; the same object for the same word, so it writes through.</summary>
    public sealed class Mem_Base16
    {
        private readonly WordArea Area;
        private readonly int Word;

        internal Mem_Base16(WordArea Area, int Word)
        {
            this.Area = Area;
            this.Word = Word;
        }

        public ushort U { get => Area.Words[Word]; set => Area.Words[Word] = value; }

        public bool this[int Bit]
        {
            get => (U >> Bit & 1) != 0;
            set => U = (ushort)(value ? U | 1 << Bit : U & ~(1 << Bit));
        }

        /// <summary>This word and the next as one signed 32-bit value, low word first.</summary>
        public int L
        {
            get => U | Area.Words[Word + 1] << 16;
            set
            {
                U = (ushort)value;
                Area.Words[Word + 1] = (ushort)(value >> 16);
            }
        }
    }

    /// <summary>
    /// A cylinder: in manual mode its button flips the valve; On and Off come from the sensors; ALM
    /// when the sensor does not follow the valve within the alarm time (10 ms ticks).
    /// </summary>
    public sealed class Cylinder
    {
        public enum Cylinder_Type { 普通型 }

        public bool Valve;
        public bool On { get; private set; }
        public bool Off { get; private set; }
        public bool ALM { get; private set; }
        private bool LastButton;
        private readonly TimerBase AlmTimer = new TimerBase();

        /// <summary>The two delays and the last time are taken as the host's settings and not used here.</summary>
        public void Ex_S(bool Manual, bool Button, bool SensorOn, bool SensorOff, uint OnDelay, uint OffDelay, bool EN, uint AlmTime, uint HoldTime, Cylinder_Type Type = Cylinder_Type.普通型)
        {
            if (Manual && Button && !LastButton) Valve = !Valve;
            LastButton = Button;
            On = Valve && SensorOn;
            Off = !Valve && SensorOff;
            AlmTimer.Tim(EN && !On && !Off, AlmTime);
            ALM = AlmTimer.Out;
        }
    }

    /// <summary>
    /// A panel vacuum: in manual mode its button flips the valve; On from the sensor (or from the valve
    /// in dry run); ValveEx, the vacuum break, for the break time after the valve goes off; ALM_On,
    /// latched, when vacuum does not come within the alarm time (10 ms ticks).
    /// </summary>
    public sealed class VacuumObject
    {
        public bool Valve;
        public bool ALM_On;
        public bool ALMOnRst;
        public bool On { get; private set; }
        public bool ValveEx { get; private set; }
        private bool LastButton, LastValve;
        private double ValveOffAt = double.NaN;
        private readonly TimerBase AlmTimer = new TimerBase();

        /// <summary>The two delays and the last flag are taken as the host's settings and not used here.</summary>
        public void Ex(bool DryRun, bool Manual, bool Button, bool Sensor, uint OnDelay, uint OffDelay, uint BreakTime, bool EN, uint AlmTime, bool Hold = false)
        {
            if (Manual && Button && !LastButton) Valve = !Valve;
            LastButton = Button;
            On = Valve && (Sensor || DryRun);
            if (LastValve && !Valve) ValveOffAt = PLC.Clock;
            LastValve = Valve;
            ValveEx = !Valve && PLC.Clock - ValveOffAt < BreakTime * 10.0;
            AlmTimer.Tim(EN && Valve && !On, AlmTime);
            if (AlmTimer.Out) ALM_On = true;
        }
    }

    public sealed unsafe class PanelObject
    {
        public UnitObject_Base.PanelState PanelState;
        public UnitObject_Base.PanelState PanelState1;
        public readonly VacuumObject Vacuum = new VacuumObject();
        public readonly CCDPosition* CCDPos = (CCDPosition*)System.Runtime.InteropServices.NativeMemory.AllocZeroed((nuint)sizeof(CCDPosition));
    }

    /// <summary>A unit of the machine (a platform or a loader): its panels, cylinders and axes (null when it has none).</summary>
    public sealed class UnitObject : UnitObject_Base
    {
        public readonly PanelObject[] Panel;
        public readonly Cylinder[] Cylinder;
        public readonly uint[] Axiss;

        public UnitObject(int PanelCount, int CylinderCount, params uint[] Axiss)
        {
            Panel = new PanelObject[PanelCount];
            for (int i = 0; i < PanelCount; i++) Panel[i] = new PanelObject();
            Cylinder = new Cylinder[CylinderCount];
            for (int i = 0; i < CylinderCount; i++) Cylinder[i] = new Cylinder();
            this.Axiss = Axiss.Length == 0 ? null : Axiss;
        }
    }
}
