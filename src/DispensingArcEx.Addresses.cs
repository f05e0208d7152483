/*
 * Declares, as nested enums of one partial class, the register offsets and state codes that a
 * dual-platform (A and B) dispensing unit exchanges with its controller. Coil offsets,
 * holding-register flags and data-register offsets are grouped by register kind. The remaining
 * enums number the operation modes, the machine side and the takt stages. Only enum values are
 * declared here, so each member's numeric value is what matters.
 */
namespace PLCEx.DispensingEx
{
    public partial class DispensingArcEx
    {
        #region 此硬件需要配置的寄存器说明
        /// <summary>
        /// 此硬件需要配置的线圈寄存器说明
        /// </summary>
        public enum X_Addr
        {
            CamZ轴等待 = 0,
            A相机基准 = 1,
            AGo = 3,
            A取料位置 = 4,
            A放料位置 = 5,
            A平台真空 = 6,
            A圆心校准 = 7,
            A定位测试 = 8,
            A路径测试 = 9,
            AAOI测试 = 10,
            A点胶基准 = 11,

            /// <summary>
            /// Each B-side coil sits 16 above its A-side counterpart (for example, A相机基准 at 1
            /// becomes B相机基准 at 17), so a new pair should keep that offset.
            /// </summary>
            Z轴等待 = 16,
            B相机基准 = 17,
            BGo = 19,
            B取料位置 = 20,
            B放料位置 = 21,
            B平台真空 = 22,
            B圆心校准 = 23,
            B定位测试 = 24,
            B路径测试 = 25,
            BAOI测试 = 26,
            B点胶基准 = 27,

            /// <summary>
            /// Shared coils start at 32, after both side blocks.
            /// </summary>
            擦胶气缸 = 32,
            擦胶电机 = 33,
            擦胶位置 = 34,
            排胶位置 = 35,
            等待位置 = 36,
            喷液 = 37,
            擦胶 = 38,
            胶阀 = 39,
            校准 = 40,
        }

        /// <summary>
        /// 此硬件需要配置的保持寄存器说明
        /// </summary>
        public enum HR_Addr
        {
            单元启用 = 0,
            出胶有效 = 1,
            胶筒加热 = 2,
            备筒加热 = 3,
            同轴光源 = 4,
            背光光源 = 5,
            自动排胶 = 6,
        }

        /// <summary>
        /// 此硬件需要配置的保持寄存器说明
        /// </summary>
        public enum DT_Addr
        {
            /// <summary>
            /// L and D members step by two, while U members take consecutive offsets. The LB base
            /// point repeats LA's X, Y, Z layout ten higher (0→10, 2→12, 4→14), and a new member
            /// must not reuse an offset already taken.
            /// </summary>
            LA基准X = 0,
            LA基准Y = 2,
            LA基准Z = 4,//LA,LB
            LB基准X = 10,
            LB基准Y = 12,
            LB基准Z = 14,//LA,LB
            L基准相对X = 20,
            L基准相对Y = 22,
            L基准相对Z = 24,
            U胶剩余时间 = 26,
            U胶预热时间 = 27,
            U间隔 = 28,
            L校准位置X = 30,
            L校准位置Y = 32,
            L校准位置Z = 34,

            L基准相对X1 = 40,
            L基准相对Y1 = 42,
            L基准相对Z1 = 44,

            D自动增压间隔时间 = 50,
            D自动增压最大压力 = 52,
            D自动增压压力 = 54,
            D点胶压力 = 56,
            L擦胶X = 100,
            L擦胶Z = 102,
            L排胶X = 104,
            L排胶Z = 106,
            D擦胶间隔 = 110,
            D卷带距离 = 114,
            D提醒距离 = 116,
            D排胶时间 = 118,
            D校准吐胶 = 120,
            D喷液时间 = 122,
            D喷液间隔 = 124,
            U点胶X速度 = 160,
            U点胶Y速度 = 161,
            U点胶Z速度 = 162,
            U点胶A速度 = 163,
            U点胶C速度 = 164,
            U小平台XY速度 = 165,
            /// <summary>
            /// The Show entries form their own block, from 170 up to 198.
            /// </summary>
            L无尘布Show = 170,
            L点胶压力Show = 172,
            D点胶计数Show = 174,
            D定位计时Show = 176,
            D点胶计时Show = 178,
            DAOI计时Show = 180,
            D平台A计时Show = 182,
            D平台B计时Show = 184,
            L测高值Show = 194,
            L胶剩余时间Show = 196,
            L胶预热时间Show = 198,
        }
        #endregion

        #region 此硬件的流程地址
        /// <summary>
        /// 此硬件的流程地址
        /// </summary>
        public enum OperationType
        {
            None = 0,
            CanImport = 1,
            Dots = 2,
            Text = 3,
        }
        #endregion

        #region 机器方向
        public enum DirType
        {
            /// <summary>
            /// With no explicit values, Left is 0 and Right is 1.
            /// </summary>
            Left,
            Right
        }
        #endregion
        #region 节拍位置标志
        public enum TackTimeType
        {
            /// <summary>
            /// Only the first stage has a value, so later stages count up from 0 in declaration
            /// order, ending with 放料完成 at 17. Inserting or reordering members shifts every later
            /// number.
            /// </summary>
            到接料位 = 0,
            到达接料位,
            接料完成,
            到检测位,
            到达检测位,
            检测开始,
            检测完成,
            到点胶位,
            到达点胶位,
            点胶开始,
            点胶完成,
            到AOI位,
            到达AOI位,
            AOI开始,
            AOI完成,
            到放料位,
            到达放料位,
            放料完成
      }
        #endregion
    }
}
