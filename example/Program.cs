// The start: plays the soft-PLC host for the three modules (see README). It sets up the stand-in
// memory and the card, builds the modules as the runtime does, writes what an operator would, and
// scans. All module logic runs in src/.
using System;
using System.Collections.Generic;
using PLCEx.Data;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Mem;
using PLCEx.DispensingEx;
using PLCEx.YKM;

internal static class Program
{
    private static int Main(string[] args)
    {
        int scans = args.Length > 0 ? int.Parse(args[0]) : 60;

        // The card: 24 axes and 16 outputs (output n at WY 500 + n/100).
        PLC.PLCRun = true;
        for (uint i = 0; i < 24; i++) YK_Controler.Card.Axis.Add(new YK_Axis(i));
        for (int i = 0; i < 16; i++) YK_Controler.Card.ControlerY.Add(new YK_Y(500 + i / 100.0));
        YK_Controler.Card.EmgTime.Tim(true, 0);
        YK_Axis Axis(uint n) => YK_Controler.Card.Axis[n];

        // DispensingArcEx: two platforms, groups 0 and 1.
        DispensingArcEx arc = new DispensingArcEx("example");
        DispensingArcEx.Dis.Add(arc);
        for (uint n = 0; n < 2; n++)
        {
            arc.AxisX[n] = Axis(0 + n);
            arc.AxisZ[n] = Axis(2 + n);
            arc.AxisY[n] = Axis(4 + n);
            arc.AxisA[n] = Axis(6 + n);
            arc.AxisC[n] = Axis(8 + n);
            arc.AxisX1[n] = Axis(10 + n);
            arc.AxisY1[n] = Axis(12 + n);
        }
        InterlockArcClass link = new InterlockArcClass(300, 310, InterlockArcClass.DisNo.A);
        arc.Init(100, 200, 1000, 20, YK_Controler.ValveType.JetStandard, false, 0, 103.00, new BoolClass(PLC.WHRBase, 299.00), link, InterlockArcClass.DisNo.A);
        arc.InitPlatformA(104.00, 1, 600.00, new UnitObject(1, 0));
        arc.InitPlatformB(104.01, 2, 600.01, new UnitObject(1, 0));
        arc.InitCJ(104.02, 600.02, 600.03, new Cylinder());
        YK_Controler.Groups[(int)arc.GroupIndex] = arc.ToGroupA();
        YK_Controler.Groups[(int)arc.GroupIndex + 1] = arc.ToGroupB();

        // DispensingArcAoiEx: its groups follow the dispensing module's (group 2).
        DispensingArcAoiEx.Dis.Add(arc);
        DispensingArcAoiEx aoi = new DispensingArcAoiEx("example");
        aoi.AxisX = Axis(14);
        aoi.AxisY = Axis(15);
        aoi.AxisZ = Axis(16);
        aoi.AxisA = Axis(17);
        aoi.AxisC = Axis(18);
        aoi.Init(110, 210, 2000, 40);
        aoi.InitPlatform(111.00, 3, 600.04, new UnitObject(1, 0));
        aoi.ProgramNum = 1;
        YK_Controler.Groups[(int)aoi.GroupIndex] = aoi.ToGroup();

        // DispensingEx: an XYZ table, group 4.
        DispensingEx.StartNum = 4;
        DispensingEx dis = new DispensingEx();
        DispensingEx.Dis.Add(dis);
        dis.AxisX = Axis(19);
        dis.AxisY = Axis(20);
        dis.AxisZ = Axis(21);
        dis.Mode = DispensingEx.TableMode.XYZ;
        dis.Init(120, 220, 3000, 60, false, false, false, false, false, YK_Controler.ValveType.JetStandard, false, 4, 1);
        dis.InitPlatform(new UnitObject(2, 1));
        dis.InitCJ(605.00, 605.01);
        dis.ProgramNum = 2;
        YK_Controler.Groups[(int)dis.GroupIndex] = dis.ToGroup();

        // What an operator sets: parameters (the arc and AOI modules share the fixed DT 60000 block).
        arc.L基准X[0].Value = 100; arc.L基准Y[0].Value = 50;
        arc.L基准X[1].Value = 300; arc.L基准Y[1].Value = 50;
        arc.L基准相对X.Value = 20; arc.L基准相对Y.Value = 1;
        arc.L取料位置[0].Value = 0; arc.L放料位置[0].Value = 5;
        arc.LZ相机位置[0].Value = arc.LZ相机位置[1].Value = 10;
        arc.LZ点胶位置[0].Value = arc.LZ点胶位置[1].Value = 12;
        arc.单元启用HR.Value = arc.出胶有效HR.Value = true;
        aoi.L基准X.Value = 40; aoi.L基准Y.Value = 30; aoi.L取料位置.Value = 0;
        aoi.单元启用HR.Value = true;
        dis.LZ等待位置.Value = 5; dis.L擦胶X.Value = 100; dis.L擦胶Z.Value = 40;
        dis.D擦胶次数.Value = 2; dis.D擦胶距离.Value = 10; dis.D卷带计数.Value = 1; dis.D喷液时间.Value = 0.2;
        dis.单元启用HR[0].Value = dis.出胶有效HR.Value = true;
        // The transport's safety handshake is given.
        foreach (InterlockArcClass.Transport_BType t in Enum.GetValues<InterlockArcClass.Transport_BType>()) link[t] = true;
        // Programs: 0 the dispensing line in automatic mode, 1 the AOI and 2 the table in manual mode.
        for (int p = 0; p < 3; p++) PLC.DoorClose[p] = PLC.回零完成[p] = true;
        PLC.AutoStart[0] = true;
        PLC.Manual[1] = PLC.Manual[2] = true;
        // A panel loaded with vacuum on the arc's platform A and on the AOI platform; a wipe request.
        arc.平台[0].Panel[0].Vacuum.Valve = true;
        aoi.平台.Panel[0].Vacuum.Valve = true;
        dis.擦胶运行 = true;

        Dictionary<string, string> shown = new Dictionary<string, string>();
        int motor = 0;
        bool unloaded = false;
        for (int scan = 1; scan <= scans; scan++)
        {
            PLC.StartScan();
            // The machine's sensors follow their outputs.
            PLC.WXBase[104.00] = arc.平台[0].Panel[0].Vacuum.Valve;
            PLC.WXBase[104.02] = arc.擦胶气缸Y.Value;
            PLC.WXBase[111.00] = aoi.平台.Panel[0].Vacuum.Valve;
            aoi.AOI测试X.Value = scan == 3;

            arc.Work();
            aoi.Work();
            dis.CenPos();
            dis.PTMan();
            dis.Cylinder();
            dis.Jet1_CJ(dis.AxisX, dis.AxisZ, false, true, ref dis.擦胶运行);

            // The machine program answers the table's hand-over flags: the spray ends, the tape advances.
            dis.喷液_ON = false;
            if (dis.擦胶电机 && ++motor % 5 == 0) dis.擦胶电机 = false;
            // The operator takes the panel off once the arc module has brought it to unload.
            if (arc.平台自动流程[0][4] && !unloaded)
            {
                arc.平台[0].Panel[0].Vacuum.Valve = false;
                unloaded = true;
            }
            YK_Controler.Card.Scan();

            Show(shown, scan, "table", $"wipe step {Steps(dis.擦胶流程)}, X {dis.AxisX.Position}, Z {dis.AxisZ.Position}, wiping {dis.擦胶运行}");
            Show(shown, scan, "arc", $"platform step {Steps(arc.平台自动流程[0])}, camera {Steps(arc.定位自动流程)}, dispenser {Steps(arc.点胶自动流程)}, Y {arc.AxisY[0].Position}, panel {(int)arc.平台[0].Panel[0].PanelState}");
            Show(shown, scan, "aoi", $"AOI step {Steps(aoi.AOI流程)}, Y {aoi.AxisY.Position}, panel {(int)aoi.平台.Panel[0].PanelState}");
        }
        return 0;
    }

    /// <summary>The step bits that are set, e.g. "3" or "-" for none.</summary>
    private static string Steps(Mem_Base16 Step)
    {
        List<int> bits = new List<int>();
        for (int i = 0; i < 16; i++) if (Step[i]) bits.Add(i);
        return bits.Count == 0 ? "-" : string.Join("+", bits);
    }

    private static void Show(Dictionary<string, string> Shown, int Scan, string Module, string Line)
    {
        if (Shown.TryGetValue(Module, out string last) && last == Line) return;
        Shown[Module] = Line;
        Console.WriteLine($"scan {Scan,4} {Module,-5} {Line}");
    }
}
