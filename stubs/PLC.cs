// Stand-in for the soft-PLC runtime (PLCEx.Data): register areas, timers on a scan clock, edge
// memory, the host's flag tables, the alarm table and the log. The real runtime is the host program
// and is not here; this plays its part so that the modules in src/ run.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using PLCEx.Data.Main;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Mem;
using YKCat2;

namespace PLCEx.Data
{
    public static unsafe class PLC
    {
        public enum DT_Type
        {
            // Two words, IEEE single.
            float32, DOUBLE_REAL_FLOAT = float32, Float32 = float32, Float = float32,
            // Two words, signed, scaled by 10^decimals.
            int32, TYPE_INT = int32,
            // Four words, IEEE double.
            float64,
            // One word, signed, scaled by 10^decimals.
            double32, TYPE_SHORT = double32,
            // One word, unsigned, scaled by 10^decimals.
            TYPE_U_SHORT, UInt16 = TYPE_U_SHORT,
        }

        /// <summary>Every timer type counts ticks of 10 ms.</summary>
        public enum Tim_Type { ms10, mS = ms10, On = ms10, TON = ms10, Normal = ms10, 延时 = ms10, 永久连续 = ms10 }

        /// <summary>Every direction is an on-delay.</summary>
        public enum Dir { ON, Up = ON, Left = ON, 减延时 = ON }

        public enum MemoryKind { Local }

        public delegate void WorkEventHandler();

        public static readonly WordArea WXBase = new WordArea(), WYBase = new WordArea(), WHRBase = new WordArea(), DTBase = new WordArea();
        public static readonly WordArea WS = new WordArea(), LW = new WordArea();
        public static WordArea DT => DTBase;
        /// <summary>The output (WY) area addressed bit by bit.</summary>
        public static WordArea Y => WYBase;

        public static readonly FlagTable Manual = new FlagTable(), DoorClose = new FlagTable(), 回零完成 = new FlagTable(),
            AutoRun = new FlagTable(), AutoStop = new FlagTable(), AutoStart = new FlagTable(), Wait = new FlagTable(),
            报警复位按钮 = new FlagTable(), 启动按钮 = new FlagTable(), Alm = new FlagTable();
        public static readonly BoolClass 空跑模式 = new BoolClass(new WordArea(), 0);
        public static bool DotBusy;
        public static bool PLCRun;
        public static readonly LogQueue Log = new LogQueue();
        public static MemoryKind MemoryType = MemoryKind.Local;
        public static bool IsMaster = true;
        public static readonly SysBase* Sys = (SysBase*)NativeMemory.AllocZeroed((nuint)sizeof(SysBase));

        /// <summary>The scan clock in milliseconds.</summary>
        public static double Clock { get; private set; }
        public static bool Pulse_1s => Clock % 1000 < 500;

        public static bool Tim_Internal;
        public static int InternalTimAddr;
        public static readonly TimerBank T = new TimerBank();

        private static readonly Dictionary<(string, int, int), bool> Edges = new Dictionary<(string, int, int), bool>();
        private static readonly Dictionary<(string, int), int> Occurrence = new Dictionary<(string, int), int>();

        /// <summary>
        /// The host starts every scan with this: the clock moves on, the internal timer slots start
        /// again at 0, the edge bookkeeping starts a new scan and the cameras finish their shots.
        /// </summary>
        public static void StartScan(double Milliseconds = 10)
        {
            Clock += Milliseconds;
            InternalTimAddr = 0;
            Occurrence.Clear();
            Camera.CompleteShots();
        }

        /// <summary>Returns the value this call site had on the previous scan and keeps the new one.</summary>
        private static bool Previous(bool Value, string File, int Line)
        {
            Occurrence.TryGetValue((File, Line), out int n);
            Occurrence[(File, Line)] = n + 1;
            Edges.TryGetValue((File, Line, n), out bool last);
            Edges[(File, Line, n)] = Value;
            return last;
        }

        public static bool DF(bool Value, [CallerFilePath] string File = "", [CallerLineNumber] int Line = 0) => !Previous(Value, File, Line) && Value;

        public static bool DN(bool Value, [CallerFilePath] string File = "", [CallerLineNumber] int Line = 0) => Previous(Value, File, Line) && !Value;

        public static bool DFN(bool Value, [CallerFilePath] string File = "", [CallerLineNumber] int Line = 0) => Value != Previous(Value, File, Line);

        /// <summary>Flips the target when the trigger comes while the control is enabled.</summary>
        public static void Control(bool Trigger, bool Enable, ref bool Target)
        {
            if (Trigger && Enable) Target = !Target;
        }

        public static void ErrProcess(string Name, YKE_RESULT_CODE Code, bool Show = true, object Tag = null)
        {
            if (Code != YKE_RESULT_CODE.Success) Log.Enqueue(Name + ": " + Code, 2);
        }

        /// <summary>Puts the runtime back to power-on state (the host does this between runs).</summary>
        public static void Reset()
        {
            foreach (WordArea area in new[] { WXBase, WYBase, WHRBase, DTBase, WS, LW }) area.Clear();
            foreach (FlagTable table in new[] { Manual, DoorClose, 回零完成, AutoRun, AutoStop, AutoStart, Wait, 报警复位按钮, 启动按钮, Alm }) table.Clear();
            空跑模式.Value = false;
            DotBusy = false;
            PLCRun = false;
            Log.Clear();
            Sys->Simulation = false;
            Clock = 0;
            Tim_Internal = false;
            InternalTimAddr = 0;
            T.Clear();
            Edges.Clear();
            Occurrence.Clear();
        }
    }

    public struct SysBase
    {
        public bool Simulation;
    }

    /// <summary>A word area: words by number, or bits by a "word + bit/100" address.</summary>
    public sealed class WordArea
    {
        internal readonly ushort[] Words = new ushort[65536];
        private readonly Mem_Base16[] Cells = new Mem_Base16[65536];

        public Mem_Base16 this[int Word] => Cells[Word] ??= new Mem_Base16(this, Word);

        public bool this[double Addr]
        {
            get { (int word, int bit) = Split(Addr); return this[word][bit]; }
            set { (int word, int bit) = Split(Addr); this[word][bit] = value; }
        }

        /// <summary>100.05 is bit 5 of word 100; bits above 15 carry on into the next words (100.40 is bit 8 of word 102).</summary>
        private static (int, int) Split(double Addr)
        {
            int word = (int)Math.Floor(Addr + 1e-9);
            int bit = (int)Math.Round((Addr - word) * 100);
            return (word + bit / 16, bit % 16);
        }

        internal void Clear() => Array.Clear(Words);
    }

    public sealed class FlagTable
    {
        private readonly bool[,] Flags = new bool[256, 256];

        /// <summary>The one-index form is the first unit of that program (or code).</summary>
        public bool this[int Program] { get => Flags[Program, 0]; set => Flags[Program, 0] = value; }

        public bool this[int Program, int Unit] { get => Flags[Program, Unit]; set => Flags[Program, Unit] = value; }

        internal void Clear() => Array.Clear(Flags);
    }

    /// <summary>On-delay timer on the scan clock; the preset counts 10 ms ticks.</summary>
    public sealed class TimerBase
    {
        private double Start = double.NaN;
        /// <summary>The preset.</summary>
        public uint EV;
        public bool Out { get; private set; }

        public void Tim(bool IN, uint PT, PLC.Tim_Type Type = PLC.Tim_Type.ms10, PLC.Dir Dir = PLC.Dir.ON)
        {
            EV = PT;
            if (!IN)
            {
                Start = double.NaN;
                Out = false;
                return;
            }
            if (double.IsNaN(Start)) Start = PLC.Clock;
            Out = PLC.Clock - Start >= EV * 10.0;
        }
    }

    /// <summary>The public timers, or the internal bank while PLC.Tim_Internal is set.</summary>
    public sealed class TimerBank
    {
        private readonly TimerBase[] Public = new TimerBase[4096], Internal = new TimerBase[4096];

        public TimerBase this[int Index]
        {
            get
            {
                TimerBase[] bank = PLC.Tim_Internal ? Internal : Public;
                return bank[Index] ??= new TimerBase();
            }
        }

        internal void Clear()
        {
            Array.Clear(Public);
            Array.Clear(Internal);
        }
    }

    public sealed class LogQueue : Queue<(string Text, int Level)>
    {
        public void Enqueue(string Text, int Level) => Enqueue((Text, Level));
    }
}
