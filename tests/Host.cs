using System;
using System.Collections.Generic;
using PLCEx.Data;
using PLCEx.Data.Main;
using PLCEx.DispensingEx;
using PLCEx.YKM;

namespace Dispensing.Tests
{
    /// <summary>The host's part in the tests: power-on state, the card's axes and outputs, and the scan.</summary>
    internal static class Host
    {
        /// <summary>Output n of the card sits at WY 500 + n/100.</summary>
        public static double OutputAddr(int n) => 500 + n / 100.0;

        public static void Reset(int Axes = 16, int Outputs = 16)
        {
            PLC.Reset();
            YK_Controler.Reset();
            Camera.Reset();
            DispensingEx.Dis.Clear();
            DispensingEx.StartNum = 0;
            DispensingArcEx.Dis.Clear();
            DispensingArcEx.TackTimeBase = null;
            DispensingArcAoiEx.Dis.Clear();
            PLC.PLCRun = true;
            for (uint i = 0; i < Axes; i++) YK_Controler.Card.Axis.Add(new YK_Axis(i));
            for (int i = 0; i < Outputs; i++) YK_Controler.Card.ControlerY.Add(new YK_Y(OutputAddr(i)));
            YK_Controler.Card.EmgTime.Tim(true, 0);
        }

        public static YK_Axis Axis(uint Num) => YK_Controler.Card.Axis[Num];

        /// <summary>One scan: start it, run the routines, let the card move the axes.</summary>
        public static void Scan(Action Routines)
        {
            PLC.StartScan();
            Routines();
            YK_Controler.Card.Scan();
        }

        /// <summary>Scans until Done holds after a scan; returns the scans taken, or fails after Max.</summary>
        public static int RunUntil(Func<bool> Done, Action Routines, int Max = 3000)
        {
            for (int n = 1; n <= Max; n++)
            {
                Scan(Routines);
                if (Done()) return n;
            }
            throw new TimeoutException("not done after " + Max + " scans");
        }

        /// <summary>Adds the value unless it repeats the last one, so the list keeps each change.</summary>
        public static List<T> Trace<T>(List<T> List, T Value)
        {
            if (List.Count == 0 || !EqualityComparer<T>.Default.Equals(List[^1], Value)) List.Add(Value);
            return List;
        }

        /// <summary>Runs a fixed number of scans.</summary>
        public static void Run(int Scans, Action Routines)
        {
            for (int n = 0; n < Scans; n++) Scan(Routines);
        }
    }
}
