using System;
using System.Collections.Generic;
using PLCEx.Data;
using PLCEx.Data.Main;
using PLCEx.Data.Main.BaseStructure;
using PLCEx.Data.Mem;
using PLCEx.DispensingEx;
using PLCEx.YKM;
using Xunit;
using Pos = PLCEx.DispensingEx.DispensingEx.AxisPosNum;

namespace Dispensing.Tests
{
    public class DispensingExTests
    {
        private const int WX = 100, HR = 200, DT = 1000, WS = 20;

        /// <summary>An XYZ table (X 0, Y 1, Z 2) built and initialised as the host does.</summary>
        private static DispensingEx NewXyz(bool DoubleY = false, bool UV = false)
        {
            Host.Reset();
            DispensingEx.StartNum = 2;
            DispensingEx d = new DispensingEx();
            DispensingEx.Dis.Add(d);
            d.AxisX = Host.Axis(0);
            d.AxisY = Host.Axis(1);
            d.AxisZ = Host.Axis(2);
            d.Mode = DispensingEx.TableMode.XYZ;
            d.Init(WX, HR, DT, WS, DoubleY, false, false, UV, false, YK_Controler.ValveType.JetStandard, false, 0, 1);
            d.InitPlatform(new UnitObject(2, 1));
            if (DoubleY) d.InitPlatformB(WX + 10, 2, 510, new UnitObject(2, 1));
            YK_Controler.Groups[(int)d.GroupIndex] = d.ToGroup();
            PLC.Manual[0] = PLC.DoorClose[0] = PLC.回零完成[0] = true;
            d.单元启用HR[0].Value = d.出胶有效HR.Value = true;
            d.LZ等待位置.Value = 5;
            d.L擦胶X.Value = 100;
            d.L擦胶Z.Value = 40;
            d.L排胶X.Value = 150;
            d.L排胶Z.Value = 30;
            return d;
        }

        [Fact]
        public void Jet1_CJ_WipesWithStrokes()
        {
            DispensingEx d = NewXyz();
            d.InitCJ(600.00, 600.01);
            d.D擦胶次数.Value = 2;
            d.D擦胶距离.Value = 10;
            d.D卷带计数.Value = 1;
            bool run = true;
            List<double> xs = new List<double>();
            Host.RunUntil(() => !run, () =>
            {
                d.CenPos();
                d.Jet1_CJ(d.AxisX, d.AxisZ, false, true, ref run);
                d.擦胶电机 = false;
                d.喷液_ON = false;
                xs.Add(d.AxisX.Position);
            });
            Assert.Equal(new double[] { 0, 95, 105, 95, 105, 95 }, Dedupe(xs));
            Assert.Equal(5, d.AxisZ.Position);
            Assert.Equal(0, d.擦胶流程.U);
        }

        private static List<double> Dedupe(List<double> Values)
        {
            List<double> result = new List<double>();
            foreach (double v in Values) if (result.Count == 0 || result[^1] != v) result.Add(v);
            return result;
        }
    }
}
