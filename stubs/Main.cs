// Stand-in for the soft-PLC runtime's main services (PLCEx.Data.Main): the cameras, the geometry
// helpers, the machine's alarm numbers, shared PLC memory, the takt-time recorder and the ring list.
// The runtime and the cameras are the host and its devices and are not here.
using System;
using System.Collections.Generic;
using PLCEx.Data.Main.BaseStructure;

namespace PLCEx.Data.Main
{
    public sealed class CamResult
    {
        public double Q_COL, Q_ROW;
    }

    /// <summary>
    /// The cameras: a trigger is a shot that completes at the next scan start; GetResult hands over
    /// the next result the host queued for that camera, and none when no shot was taken or none was
    /// queued.
    /// </summary>
    public static class Camera
    {
        private const int Count = 16;
        public static readonly List<CamResult>[] Result = new List<CamResult>[Count];
        private static readonly Queue<CamResult[]>[] Queued = new Queue<CamResult[]>[Count];
        private static readonly bool[] Shooting = new bool[Count], Shot = new bool[Count];

        static Camera() => Reset();

        /// <summary>The host queues what the camera will measure on its next shot.</summary>
        public static void Queue(int Cam, params CamResult[] Results) => Queued[Cam].Enqueue(Results);

        public static void SetMan(int Cam, bool On, int Program = -1, int Scene = -1, bool SaveImage = false, bool ShowImage = false, bool Offline = false, string Tag = "")
        {
            if (On) Shooting[Cam] = true;
        }

        public static bool GetMan(int Cam) => Shooting[Cam];

        public static void SetTrigger(int Cam, int Timeout = 0) => Shooting[Cam] = true;

        public static bool Busy(int Cam) => Shooting[Cam];

        public static void GetResult(int Cam)
        {
            Result[Cam] = new List<CamResult>();
            if (Shot[Cam] && Queued[Cam].Count > 0) Result[Cam].AddRange(Queued[Cam].Dequeue());
            Shot[Cam] = false;
        }

        internal static void CompleteShots()
        {
            for (int i = 0; i < Count; i++)
            {
                if (Shooting[i]) Shot[i] = true;
                Shooting[i] = false;
            }
        }

        public static void Reset()
        {
            for (int i = 0; i < Count; i++)
            {
                Result[i] = new List<CamResult>();
                Queued[i] = new Queue<CamResult[]>();
                Shooting[i] = Shot[i] = false;
            }
        }
    }

    public static class Calculate
    {
        /// <summary>The centre of the circle through three points; false when they lie on one line.</summary>
        public static bool GetCenter(XYPosition P1, XYPosition P2, XYPosition P3, ref ArcPass Arc)
        {
            double d = 2 * (P1.X * (P2.Y - P3.Y) + P2.X * (P3.Y - P1.Y) + P3.X * (P1.Y - P2.Y));
            if (Math.Abs(d) < 1e-12) return false;
            double s1 = P1.X * P1.X + P1.Y * P1.Y, s2 = P2.X * P2.X + P2.Y * P2.Y, s3 = P3.X * P3.X + P3.Y * P3.Y;
            Arc.middle = new XYPosition
            {
                X = (s1 * (P2.Y - P3.Y) + s2 * (P3.Y - P1.Y) + s3 * (P1.Y - P2.Y)) / d,
                Y = (s1 * (P3.X - P2.X) + s2 * (P1.X - P3.X) + s3 * (P2.X - P1.X)) / d,
            };
            return true;
        }

        /// <summary>
        /// Vision correction: the point is turned by the CCD angle about Center and shifted by the
        /// CCD offset. Fails while the CCD result is not calculated.
        /// </summary>
        public static ResultType OperationPos(XYPosition Pos, CCDPosition CCD, ref XYPosition Result, XYPosition Center)
        {
            if (!CCD.IsCalculateComplete) return ResultType.Fail;
            XYPosition turned = new XYPosition();
            ResultType result = OperationPos(Pos, Center, CCD.XYC.C, ref turned);
            if (result != ResultType.Finish) return result;
            Result = turned + new XYPosition { X = CCD.XYC.X, Y = CCD.XYC.Y };
            return ResultType.Finish;
        }

        /// <summary>The point turned about Center by Angle (radians, counter-clockwise); fails on a value that is not finite.</summary>
        public static ResultType OperationPos(XYPosition Pos, XYPosition Center, double Angle, ref XYPosition Result)
        {
            if (!double.IsFinite(Angle + Pos.X + Pos.Y + Center.X + Center.Y)) return ResultType.Fail;
            double dx = Pos.X - Center.X, dy = Pos.Y - Center.Y, cos = Math.Cos(Angle), sin = Math.Sin(Angle);
            Result = new XYPosition { X = Center.X + dx * cos - dy * sin, Y = Center.Y + dx * sin + dy * cos };
            return ResultType.Finish;
        }
    }

    /// <summary>The machine's alarm numbers (PLC.Alm codes).</summary>
    public enum MES_ALM
    {
        相机无权限对应指令 = 13,
        检测失败 = 17,
        检测高度失败 = 18,
        相机执行错误 = 20,
        外部程序执行错误 = 21,
        圆心校准失败 = 27,
    }

    /// <summary>The record type of the CCD list a module keeps in shared memory; no member is read here.</summary>
    public struct XYZ_XpYpZpCp_Position
    {
    }

    /// <summary>A block of records in the PLC's shared memory; the modules only create it, and no record is read here.</summary>
    public sealed class PlcBase<T> where T : struct
    {
        public PlcBase(PLC.MemoryKind Memory, string ProcessName, string Name, ushort? Count, bool IsMaster, bool Create)
        {
        }
    }

    /// <summary>Takt-time recorder: each stage a unit reaches, with the scan clock.</summary>
    public sealed class TackTimeControler<T>
    {
        public readonly List<(int Num, T Type, double Time)> Records = new List<(int, T, double)>();

        public TackTimeControler(string ProcessName, ushort? UnitCount)
        {
        }

        public void Enqueue(int Num, T Type) => Records.Add((Num, Type, PLC.Clock));
    }

    /// <summary>Keeps the last Capacity values added.</summary>
    public sealed class RunnelList<T>
    {
        private readonly Queue<T> Items = new Queue<T>();
        private readonly int Capacity;

        public RunnelList(int Capacity) => this.Capacity = Capacity;

        public int ListCount => Items.Count;

        public void Add(T Item)
        {
            Items.Enqueue(Item);
            if (Items.Count > Capacity) Items.Dequeue();
        }

        public T[] ToArray() => Items.ToArray();
    }
}
