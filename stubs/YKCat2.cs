// Stand-in for the motion card's SDK (YKCat2): its structs, enums and calls. The card is a device
// of the host and is not here: each call checks the card and group/axis numbers, keeps what it was
// sent (per call and group/axis) and returns a result code.
using System;
using System.Collections.Generic;
using PLCEx.YKM;

namespace YKCat2
{
    public enum YKE_RESULT_CODE { Success, CardError, GroupError, AxisError }

    public enum YKE_BOOL { YKD_FALSE = 0, YKD_TRUE = 1, FALSE = 0, TRUE = 1 }

    public enum YKE_KIN_AXIS { X, Y, Z, A, B, C }

    public struct YKS_POINT3
    {
        public double x, y, z;

        public YKS_POINT3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>The unit vector in the same direction; a zero vector stays zero.</summary>
        public YKS_POINT3 ToVector
        {
            get
            {
                double length = Math.Sqrt(x * x + y * y + z * z);
                return length == 0 ? this : new YKS_POINT3(x / length, y / length, z / length);
            }
        }
    }

    public struct YKS_POINT6
    {
        public double x, y, z, a, b, c;
    }

    public struct YKS_GroupCartesianConfig
    {
    }

    public struct YKS_GroupMachineConfig
    {
    }

    public struct YKS_GroupWorkPieceConfig
    {
        public double x_offset, y_offset, z_offset, x_rad, y_rad, z_rad;
    }

    public struct YKS_GroupToolConfig
    {
        public YKS_POINT3 position;
        public double length;
        public YKS_POINT3 orientation;
    }

    public struct YKS_GroupKin002Config
    {
        public YKS_POINT3 a_axis_point, a_direction, c_axis_point, c_direction, x_direction, y_direction, z_direction, zero_position;
    }

    public struct YKS_GroupKin003Config
    {
        public YKS_POINT3 b_axis_point, b_direction, c_axis_point, c_direction, x_direction, y_direction, z_direction, zero_position;
    }

    public struct YKS_GroupKin005Config
    {
        public YKS_POINT3 c_direction, x_direction, y_direction, z_direction, c_axis_center, zero_position;
    }

    public struct YKS_GroupProfile
    {
        public double max_velocity, stop_dec_emg, stop_dec_smooth, stop_dec_jerk;
    }

    public struct YKS_AxisProfileBase
    {
    }

    public struct YKS_AxisProfileModulo
    {
        public YKE_BOOL enable, half_turn;
        public uint single_encoder_count;
    }

    public struct YKS_GroupStatusBase
    {
        public uint warn_id;
    }

    public struct YKS_GroupStatusKin
    {
        public YKS_POINT6 tcp_position;
    }

    public static unsafe class ProCon
    {
        /// <summary>What each call was last sent, by call name and group or axis number.</summary>
        public static readonly Dictionary<(string Call, uint Index), object> Received = new Dictionary<(string, uint), object>();

        private static YKE_RESULT_CODE Group(string Call, uint Card, uint Group, object Data)
        {
            if (Card != 0) return YKE_RESULT_CODE.CardError;
            if (Group >= YK_Controler.DisBase.Count) return YKE_RESULT_CODE.GroupError;
            Received[(Call, Group)] = Data;
            return YKE_RESULT_CODE.Success;
        }

        private static YKE_RESULT_CODE Axis(string Call, uint Card, uint Axis, object Data)
        {
            if (Card != 0) return YKE_RESULT_CODE.CardError;
            if (Axis >= YK_Controler.Card.Axis.Count) return YKE_RESULT_CODE.AxisError;
            Received[(Call, Axis)] = Data;
            return YKE_RESULT_CODE.Success;
        }

        public static YKE_RESULT_CODE YKM_ClearGroupWarn(uint Card, uint Group)
        {
            YKE_RESULT_CODE code = ProCon.Group(nameof(YKM_ClearGroupWarn), Card, Group, null);
            if (code == YKE_RESULT_CODE.Success) YK_Controler.DisBase.Bit_Base[Group].GroupStatus.warn_id = 0;
            return code;
        }

        public static YKE_RESULT_CODE YKM_GroupSetCartesian(uint Card, uint Group, YKS_GroupCartesianConfig Config) => ProCon.Group(nameof(YKM_GroupSetCartesian), Card, Group, Config);

        public static YKE_RESULT_CODE YKM_GroupSetKin002(uint Card, uint Group, YKS_GroupKin002Config Config) => ProCon.Group(nameof(YKM_GroupSetKin002), Card, Group, Config);

        public static YKE_RESULT_CODE YKM_GroupSetKin003(uint Card, uint Group, YKS_GroupKin003Config Config) => ProCon.Group(nameof(YKM_GroupSetKin003), Card, Group, Config);

        public static YKE_RESULT_CODE YKM_GroupSetKin005(uint Card, uint Group, YKS_GroupKin005Config Config) => ProCon.Group(nameof(YKM_GroupSetKin005), Card, Group, Config);

        public static YKE_RESULT_CODE YKM_GroupSetMachine(uint Card, uint Group, YKS_GroupMachineConfig Config) => ProCon.Group(nameof(YKM_GroupSetMachine), Card, Group, Config);

        public static YKE_RESULT_CODE YKM_GroupSetWorkPiece(uint Card, uint Group, YKS_GroupWorkPieceConfig Config) => ProCon.Group(nameof(YKM_GroupSetWorkPiece), Card, Group, Config);

        public static YKE_RESULT_CODE YKM_GroupSetTool(uint Card, uint Group, YKS_GroupToolConfig Config) => ProCon.Group(nameof(YKM_GroupSetTool), Card, Group, Config);

        public static YKE_RESULT_CODE YKM_SetGroupProfile(uint Card, uint Group, YKS_GroupProfile Profile) => ProCon.Group(nameof(YKM_SetGroupProfile), Card, Group, Profile);

        /// <summary>Which of the group's kinematic axes (bit 0 X … bit 5 C) interpolate.</summary>
        public static YKE_RESULT_CODE YKM_SetGroupInterAxis(uint Card, uint Group, uint AxisMask) => ProCon.Group(nameof(YKM_SetGroupInterAxis), Card, Group, AxisMask);

        /// <summary>Jogs one TCP axis of the group toward Target at Velocity.</summary>
        public static YKE_RESULT_CODE YKM_GroupJogMove(uint Card, uint Group, YKE_KIN_AXIS Axis, double Velocity, double Target) => ProCon.Group(nameof(YKM_GroupJogMove), Card, Group, (Axis, Velocity, Target));

        public static YKE_RESULT_CODE YKM_GroupJogStop(uint Card, uint Group) => ProCon.Group(nameof(YKM_GroupJogStop), Card, Group, null);

        public static YKE_RESULT_CODE YKM_SetAxisProfileBase(uint Card, uint Axis, YKS_AxisProfileBase Profile) => ProCon.Axis(nameof(YKM_SetAxisProfileBase), Card, Axis, Profile);

        public static YKE_RESULT_CODE YKM_SetAxisProfileModulo(uint Card, uint Axis, YKS_AxisProfileModulo Modulo) => ProCon.Axis(nameof(YKM_SetAxisProfileModulo), Card, Axis, Modulo);

        public static YKE_RESULT_CODE YKM_SetAxisPosition(uint Card, uint Axis, double Position)
        {
            YKE_RESULT_CODE code = ProCon.Axis(nameof(YKM_SetAxisPosition), Card, Axis, Position);
            if (code == YKE_RESULT_CODE.Success) YK_Controler.Card.Axis[Axis].Position = Position;
            return code;
        }

        public static YKE_RESULT_CODE YKM_StartProbeHard(uint Card, uint Axis, uint Channel)
        {
            YKE_RESULT_CODE code = ProCon.Axis(nameof(YKM_StartProbeHard), Card, Axis, Channel);
            if (code == YKE_RESULT_CODE.Success)
            {
                YK_Controler.Card.Axis[Axis].ProbeArmed = true;
                YK_Controler.Card.Axis[Axis].ProbeLatched = false;
            }
            return code;
        }

        public static YKE_RESULT_CODE YKM_StopProbeHard(uint Card, uint Axis, uint Channel)
        {
            YKE_RESULT_CODE code = ProCon.Axis(nameof(YKM_StopProbeHard), Card, Axis, Channel);
            if (code == YKE_RESULT_CODE.Success) YK_Controler.Card.Axis[Axis].ProbeArmed = false;
            return code;
        }

        /// <summary>State 1 with the touch position once the armed probe has latched, else state 0.</summary>
        public static YKE_RESULT_CODE YKM_ReadProbeStatusHard(uint Card, uint Axis, uint Channel, out uint State, out double Value)
        {
            State = 0;
            Value = 0;
            YKE_RESULT_CODE code = ProCon.Axis(nameof(YKM_ReadProbeStatusHard), Card, Axis, Channel);
            if (code == YKE_RESULT_CODE.Success && YK_Controler.Card.Axis[Axis].ProbeLatched)
            {
                State = 1;
                Value = YK_Controler.Card.Axis[Axis].ProbeContact.Value;
            }
            return code;
        }
    }
}
