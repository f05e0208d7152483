/*
 * Configures a motion-card axis group's kinematics and motion profiles, and turns the HMI jog
 * buttons into group jog moves. Set_Inv first waits on the group's axes and loads the per-axis and
 * group profiles, which also re-sends the interpolation axis mask. Then, depending on Mode, it
 * sends a Cartesian, Kin005, Kin002 or Kin003 configuration, followed by machine, workpiece and
 * tool settings. The kinematic configs are filled in place in
 * YK_Controler.DisBase.Bit_Base[GroupIndex], so any field not written here keeps its earlier
 * value. JOG reads the jog fields on each call and uses PLC timers to turn a press into a short
 * step move and a held press into a long move. Every card call's result code goes to
 * PLC.ErrProcess with that call's name.
 */
namespace PLCEx.DispensingEx
{
    using PLCEx.Data;
    using PLCEx.Data.Main;
    using PLCEx.YKM;
    using System.Runtime.InteropServices;
    using System.Threading;
    using YKCat2;

    public partial class DispensingEx
    {
        /// <summary>
        /// Returns true in every mode, including XYZABC, where no kinematics are sent. Card errors
        /// are only passed to PLC.ErrProcess, so the return value does not report them. In Y_XZC
        /// mode, MoveSelect 1 makes the calibration position the C axis center, and any other value
        /// uses the first reference point.
        /// </summary>
        public unsafe bool Set_Inv(int MoveSelect = 0)
        {
            // For each present axis, this waits on that axis's Busy flag before the group is
            // reconfigured.
            StopAllAxis();
            //设置驱驶参数
            SetGroupProfile();
            // This is set before the mode switch, so MoveOffset already holds the selection when
            // Set_Inv_PhyAxis_Offset reads CurrentX/Y/Z at the end of the Y_XZC and XYZAC
            // branches.
            MoveOffset.Num = MoveSelect;
            switch (this.Mode)
            {
                // Both plain Cartesian modes send a default-constructed YKS_GroupCartesianConfig.
                // No machine, workpiece or tool settings are sent for them.
                case TableMode.XY:
                case TableMode.XYZ:
                    {
                        YKE_RESULT_CODE M = ProCon.YKM_GroupSetCartesian(0, GroupIndex, new YKS_GroupCartesianConfig());
                        PLC.ErrProcess("YKM_GroupSetCartesian", M);

                        break;
                    }
                // Y_XZC fills Kin005 in the shared Bit_Base entry for this group. It then sends
                // the kinematics, the machine, the workpiece and the tool settings, in that order.
                case TableMode.Y_XZC:
                    {
                        YKS_POINT3 temp = new YKS_POINT3();
                        #region 根据相机位置计算坐标系
                        // Each vector is copied into temp and passed through ToVector before being
                        // stored. The same temp is reused for all four vectors, so each block must
                        // set all three components or it will carry over values from the previous
                        // one.
                        temp.x = S坐标系C轴向量.X;
                        temp.y = S坐标系C轴向量.Y;
                        temp.z = S坐标系C轴向量.Z;
                        temp = temp.ToVector;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_direction.x = temp.x;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_direction.y = temp.y;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_direction.z = temp.z;

                        temp.x = S坐标系X轴向量.X;
                        temp.y = S坐标系X轴向量.Y;
                        temp.z = S坐标系X轴向量.Z;
                        temp = temp.ToVector;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.x_direction.x = temp.x;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.x_direction.y = temp.y;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.x_direction.z = temp.z;

                        // The Y vector's z and the Z vector's x are negated, while the C and X
                        // vectors are copied as given. The Kin002 and Kin003 branches apply the
                        // same flips, so a change to this sign rule must be made in all three
                        // places.
                        temp.x = S坐标系Y轴向量.X;
                        temp.y = S坐标系Y轴向量.Y;
                        temp.z = -S坐标系Y轴向量.Z;
                        temp = temp.ToVector;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.y_direction.x = temp.x;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.y_direction.y = temp.y;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.y_direction.z = temp.z;

                        temp.x = -S坐标系Z轴向量.X;
                        temp.y = S坐标系Z轴向量.Y;
                        temp.z = S坐标系Z轴向量.Z;
                        temp = temp.ToVector;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.z_direction.x = temp.x;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.z_direction.y = temp.y;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.z_direction.z = temp.z;
                        #endregion

                        #region C轴旋转中心点
                        // Example with MoveSelect 1, L校准位置X 5, L基准Y[0] 100, L校准位置Y 3, L基准Z[0] 40
                        // and LZ相机位置 10: the center becomes (-5, 103, 50). Z is computed the same
                        // way in both branches; only x and y differ.
                        if (MoveSelect == 1)
                        {
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_axis_center.x = -L校准位置X.Value;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_axis_center.y = L基准Y[0].Value + L校准位置Y.Value;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_axis_center.z = L基准Z[0].Value + LZ相机位置.Value;
                        }
                        else
                        {
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_axis_center.x = -L基准X[0].Value;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_axis_center.y = L基准Y[0].Value;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_axis_center.z = L基准Z[0].Value + LZ相机位置.Value;
                        }
                        #endregion

                        #region 零点位置
                        // The zero position is the C center just written plus L坐标系C轴坐标, so it must
                        // come after the center block. With center (-5, 103, 50) and offset (1, 2,
                        // 3), the result is (-4, 105, 53).
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.zero_position.x = YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_axis_center.x + L坐标系C轴坐标.X;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.zero_position.y = YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_axis_center.y + L坐标系C轴坐标.Y;
                        YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.zero_position.z = YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config.c_axis_center.z + L坐标系C轴坐标.Z;
                        #endregion

                        YKE_RESULT_CODE M;
                        M = ProCon.YKM_GroupSetKin005(0, this.GroupIndex, YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin005Config);
                        PLC.ErrProcess("YKM_GroupSetKin005", M);
                        // The machine configuration is always sent with default values, after the
                        // kinematics.
                        M = ProCon.YKM_GroupSetMachine(0, this.GroupIndex, new YKS_GroupMachineConfig());
                        PLC.ErrProcess("YKM_GroupSetMachine", M);
                        // L坐标系偏移 X, Y and Z become the linear offsets, and A, B and C become
                        // x_rad, y_rad and z_rad. Both XYZAC branches use the same mapping.
                        YKS_GroupWorkPieceConfig workPieceConfig = new YKS_GroupWorkPieceConfig()
                        {
                            x_offset = this.L坐标系偏移.X,
                            y_offset = this.L坐标系偏移.Y,
                            z_offset = this.L坐标系偏移.Z,
                            x_rad = this.L坐标系偏移.A,
                            y_rad = this.L坐标系偏移.B,
                            z_rad = this.L坐标系偏移.C
                        };
                        M = ProCon.YKM_GroupSetWorkPiece(0, this.GroupIndex, workPieceConfig);
                        PLC.ErrProcess("YKM_GroupSetWorkPiece", M);
                        // The tool position is sent last, built from MoveOffset.
                        Set_Inv_PhyAxis_Offset();
                        break;
                    }
                // XYZAC uses Kin002 when IsModeAxisA is set and Kin003 otherwise. Both branches
                // read the same L坐标系A轴坐标 and S坐标系A轴向量 inputs; Kin003 stores them as its B axis
                // point and direction.
                case TableMode.XYZAC:
                    {
                        YKE_RESULT_CODE M;
                        YKS_POINT3 temp = new YKS_POINT3();
                        if (IsModeAxisA)
                        {
                            #region 坐标系、C轴坐标设置
                            // Axis points take X and Y as given and negate Z. Y_XZC, by contrast,
                            // adds L坐标系C轴坐标.Z unnegated to its zero position.
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.a_axis_point.x = L坐标系A轴坐标.X;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.a_axis_point.y = L坐标系A轴坐标.Y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.a_axis_point.z = -L坐标系A轴坐标.Z;

                            #region 转换为单位向量进行计算
                            temp.x = S坐标系A轴向量.X;
                            temp.y = S坐标系A轴向量.Y;
                            temp.z = S坐标系A轴向量.Z;
                            temp = temp.ToVector;
                            #endregion

                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.a_direction.x = temp.x;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.a_direction.y = temp.y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.a_direction.z = temp.z;

                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.c_axis_point.x = L坐标系C轴坐标.X;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.c_axis_point.y = L坐标系C轴坐标.Y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.c_axis_point.z = -L坐标系C轴坐标.Z;
                            #region 转换为单位向量进行计算
                            temp.x = S坐标系C轴向量.X;
                            temp.y = S坐标系C轴向量.Y;
                            temp.z = S坐标系C轴向量.Z;
                            temp = temp.ToVector;
                            #endregion

                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.c_direction.x = temp.x;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.c_direction.y = temp.y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.c_direction.z = temp.z;

                            temp.x = S坐标系X轴向量.X;
                            temp.y = S坐标系X轴向量.Y;
                            temp.z = S坐标系X轴向量.Z;
                            temp = temp.ToVector;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.x_direction.x = temp.x;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.x_direction.y = temp.y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.x_direction.z = temp.z;

                            temp.x = S坐标系Y轴向量.X;
                            temp.y = S坐标系Y轴向量.Y;
                            temp.z = -S坐标系Y轴向量.Z;
                            temp = temp.ToVector;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.y_direction.x = temp.x;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.y_direction.y = temp.y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.y_direction.z = temp.z;

                            temp.x = -S坐标系Z轴向量.X;
                            temp.y = S坐标系Z轴向量.Y;
                            temp.z = S坐标系Z轴向量.Z;
                            temp = temp.ToVector;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.z_direction.x = temp.x;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.z_direction.y = temp.y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.z_direction.z = temp.z;
                            #endregion

                            #region 零点位置
                            // Here the zero position is the first reference point alone: x negated
                            // and the camera Z added. It is not offset by the C axis point as in
                            // Y_XZC, and MoveSelect has no effect in this mode.
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.zero_position.x = -L基准X[0].Value;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.zero_position.y = L基准Y[0].Value;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config.zero_position.z = L基准Z[0].Value + LZ相机位置.Value;
                            #endregion


                            // The send order is the same as in Y_XZC: kinematics, default machine
                            // config, workpiece offsets, then the tool position.
                            M = ProCon.YKM_GroupSetKin002(0, this.GroupIndex, YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin002Config);
                            PLC.ErrProcess("YKM_GroupSetKin002", M);
                            M = ProCon.YKM_GroupSetMachine(0, this.GroupIndex, new YKS_GroupMachineConfig());
                            PLC.ErrProcess("YKM_GroupSetMachine", M);
                            YKS_GroupWorkPieceConfig workPieceConfig = new YKS_GroupWorkPieceConfig()
                            {
                                x_offset = this.L坐标系偏移.X,
                                y_offset = this.L坐标系偏移.Y,
                                z_offset = this.L坐标系偏移.Z,
                                x_rad = this.L坐标系偏移.A,
                                y_rad = this.L坐标系偏移.B,
                                z_rad = this.L坐标系偏移.C
                            };
                            M = ProCon.YKM_GroupSetWorkPiece(0, this.GroupIndex, workPieceConfig);
                            PLC.ErrProcess("YKM_GroupSetWorkPiece", M);

                            Set_Inv_PhyAxis_Offset();
                        }
                        else
                        {
                            #region 坐标系、B轴坐标设置
                            // The sign rules are the same as in the Kin002 branch. The point's Z
                            // is negated, and after copying, the Y vector's z and the Z vector's x
                            // are negated.
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.b_axis_point.x = L坐标系A轴坐标.X;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.b_axis_point.y = L坐标系A轴坐标.Y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.b_axis_point.z = -L坐标系A轴坐标.Z;

                            #region 转换为单位向量进行计算
                            temp.x = S坐标系A轴向量.X;
                            temp.y = S坐标系A轴向量.Y;
                            temp.z = S坐标系A轴向量.Z;
                            temp = temp.ToVector;
                            #endregion
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.b_direction.x = temp.x;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.b_direction.y = temp.y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.b_direction.z = temp.z;

                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.c_axis_point.x = L坐标系C轴坐标.X;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.c_axis_point.y = L坐标系C轴坐标.Y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.c_axis_point.z = -L坐标系C轴坐标.Z;
                            #region 转换为单位向量进行计算
                            temp.x = S坐标系C轴向量.X;
                            temp.y = S坐标系C轴向量.Y;
                            temp.z = S坐标系C轴向量.Z;
                            temp = temp.ToVector;
                            #endregion
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.c_direction.x = temp.x;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.c_direction.y = temp.y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.c_direction.z = temp.z;

                            temp.x = S坐标系X轴向量.X;
                            temp.y = S坐标系X轴向量.Y;
                            temp.z = S坐标系X轴向量.Z;
                            temp = temp.ToVector;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.x_direction.x = temp.x;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.x_direction.y = temp.y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.x_direction.z = temp.z;

                            temp.x = S坐标系Y轴向量.X;
                            temp.y = S坐标系Y轴向量.Y;
                            temp.z = -S坐标系Y轴向量.Z;
                            temp = temp.ToVector;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.y_direction.x = temp.x;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.y_direction.y = temp.y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.y_direction.z = temp.z;

                            temp.x = -S坐标系Z轴向量.X;
                            temp.y = S坐标系Z轴向量.Y;
                            temp.z = S坐标系Z轴向量.Z;
                            temp = temp.ToVector;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.z_direction.x = temp.x;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.z_direction.y = temp.y;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.z_direction.z = temp.z;
                            #endregion

                            #region 零点位置
                            // This zero position is identical to the Kin002 branch, so both
                            // variants share one origin for the same reference inputs.
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.zero_position.x = -L基准X[0].Value;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.zero_position.y = L基准Y[0].Value;
                            YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config.zero_position.z = L基准Z[0].Value + LZ相机位置.Value;
                            #endregion

                            // Kin003 is followed by the same machine, workpiece and tool calls as
                            // Kin002.
                            M = ProCon.YKM_GroupSetKin003(0, this.GroupIndex, YK_Controler.DisBase.Bit_Base[GroupIndex].GroupKin003Config);
                            PLC.ErrProcess("YKM_GroupSetKin003", M);
                            M = ProCon.YKM_GroupSetMachine(0, this.GroupIndex, new YKS_GroupMachineConfig());
                            PLC.ErrProcess("YKM_GroupSetMachine", M);
                            YKS_GroupWorkPieceConfig workPieceConfig = new YKS_GroupWorkPieceConfig()
                            {
                                x_offset = this.L坐标系偏移.X,
                                y_offset = this.L坐标系偏移.Y,
                                z_offset = this.L坐标系偏移.Z,
                                x_rad = this.L坐标系偏移.A,
                                y_rad = this.L坐标系偏移.B,
                                z_rad = this.L坐标系偏移.C
                            };
                            M = ProCon.YKM_GroupSetWorkPiece(0, this.GroupIndex, workPieceConfig);
                            PLC.ErrProcess("YKM_GroupSetWorkPiece", M);
                            Set_Inv_PhyAxis_Offset();
                        }
                        break;
                    }
                // No kinematic, workpiece or tool call is made for XYZABC, although the Busy wait
                // and profile setup above have already run.
                case TableMode.XYZABC:
                    break;
            }
            return true;
        }

        /// <summary>
        /// 运动轴位置对齐
        /// </summary>
        public void Set_Inv_PhyAxis_Offset()
        {
            // The tool offset is built from MoveOffset, which Set_Inv updates through Num before
            // calling here.
            YKS_GroupToolConfig toolConfig = new YKS_GroupToolConfig();
            // X is negated and Y and Z are used as given. Length 0 and orientation (0, 0, 1) are
            // fixed, so only the position changes between calls.
            toolConfig.position = new YKS_POINT3(-MoveOffset.CurrentX, MoveOffset.CurrentY, MoveOffset.CurrentZ);
            toolConfig.length = 0;
            toolConfig.orientation = new YKS_POINT3(0, 0, 1);
            YKE_RESULT_CODE M = ProCon.YKM_GroupSetTool(0, this.GroupIndex, toolConfig);
            PLC.ErrProcess("YKM_GroupSetTool", M);
        }
        /// <summary>
        /// 设置坐标系轨迹规划参数
        /// </summary>
        public void SetGroupProfile()
        {
            YKE_RESULT_CODE M;
            // Each present axis gets its own base profile before the group profile is sent. A null
            // axis is skipped.
            if (AxisX != null)
            {
                M = ProCon.YKM_SetAxisProfileBase(0, AxisX.Num, AxisX.AxisProfile);
                PLC.ErrProcess("YKM_SetAxisProfileBase", M);
            }
            if (AxisY != null)
            {
                M = ProCon.YKM_SetAxisProfileBase(0, AxisY.Num, AxisY.AxisProfile);
                PLC.ErrProcess("YKM_SetAxisProfileBase", M);
            }
            if (AxisZ != null)
            {
                M = ProCon.YKM_SetAxisProfileBase(0, AxisZ.Num, AxisZ.AxisProfile);
                PLC.ErrProcess("YKM_SetAxisProfileBase", M);
            }
            if (AxisA != null)
            {
                M = ProCon.YKM_SetAxisProfileBase(0, AxisA.Num, AxisA.AxisProfile);
                PLC.ErrProcess("YKM_SetAxisProfileBase", M);
            }
            if (AxisB != null)
            {
                M = ProCon.YKM_SetAxisProfileBase(0, AxisB.Num, AxisB.AxisProfile);
                PLC.ErrProcess("YKM_SetAxisProfileBase", M);
            }
            if (AxisC != null)
            {
                M = ProCon.YKM_SetAxisProfileBase(0, AxisC.Num, AxisC.AxisProfile);
                PLC.ErrProcess("YKM_SetAxisProfileBase", M);
            }

            // The group profile comes from the first axis listed for this group in
            // YK_Controler.Groups, so that list must not be empty. Emergency deceleration is ten
            // times that axis's Acc, the jerk value is thirty times Acc, and the smooth stop uses
            // Dec. For example, Acc 500 and Dec 400 give 5000, 15000 and 400.
            YKS_GroupProfile groupProfile = new YKS_GroupProfile()
            {
                max_velocity = YK_Controler.Card.Axis[YK_Controler.Groups[(int)this.GroupIndex].Axiss[0]].MaxVelocity,
                stop_dec_emg = YK_Controler.Card.Axis[YK_Controler.Groups[(int)this.GroupIndex].Axiss[0]].Acc * 10,
                stop_dec_smooth = YK_Controler.Card.Axis[YK_Controler.Groups[(int)this.GroupIndex].Axiss[0]].Dec,
                stop_dec_jerk = YK_Controler.Card.Axis[YK_Controler.Groups[(int)this.GroupIndex].Axiss[0]].Acc * 30
            };
            M = ProCon.YKM_SetGroupProfile(0, GroupIndex, groupProfile);
            PLC.ErrProcess("YKM_SetGroupProfile", M);
            // Every profile load also re-sends the interpolation axis mask.
            SetGroupInterAxis();
        }

        /// <summary>
        /// 设置插补轴: tells the card which of the group's kinematic axes (bit 0 X to bit 5 C)
        /// interpolate, from the axes this group has.
        /// </summary>
        public void SetGroupInterAxis()
        {
            // The mask is rebuilt from zero on each call, so an axis that is no longer set drops
            // out of it.
            AxisMask = 0;
            if (AxisX != null) AxisMask |= 1u << (int)YKE_KIN_AXIS.X;
            // Y counts as present through either AxisY or any entry in AxisYx. With X, Y, Z and C
            // present and the bit layout in the summary, the mask is 1 + 2 + 4 + 32 = 39.
            if (AxisY != null || AxisYx.Count > 0) AxisMask |= 1u << (int)YKE_KIN_AXIS.Y;
            if (AxisZ != null) AxisMask |= 1u << (int)YKE_KIN_AXIS.Z;
            if (AxisA != null) AxisMask |= 1u << (int)YKE_KIN_AXIS.A;
            if (AxisB != null) AxisMask |= 1u << (int)YKE_KIN_AXIS.B;
            if (AxisC != null) AxisMask |= 1u << (int)YKE_KIN_AXIS.C;
            // The mask is also kept in the AxisMask field, so it stays readable after the call.
            YKE_RESULT_CODE M = ProCon.YKM_SetGroupInterAxis(0, GroupIndex, AxisMask);
            PLC.ErrProcess("YKM_SetGroupInterAxis", M);
        }

        /// <summary>
        /// 组轴急停
        /// </summary>
        public void StopAllAxis()
        {
            // For each present axis, Busy is cleared and GetStatus is then polled every 1 ms for
            // as long as Busy reads true. There is no timeout, so a Busy that stays true keeps the
            // caller here.
            if (AxisX != null)
            {
                AxisX.Busy = false;
                while (AxisX.Busy)
                {
                    AxisX.GetStatus();
                    Thread.Sleep(1);
                }
            }
            if (AxisY != null)
            {
                AxisY.Busy = false;
                while (AxisY.Busy)
                {
                    AxisY.GetStatus();
                    Thread.Sleep(1);
                }
            }
            if (AxisZ != null)
            {
                AxisZ.Busy = false;
                while (AxisZ.Busy)
                {
                    AxisZ.GetStatus();
                    Thread.Sleep(1);
                }
            }
            if (AxisA != null)
            {
                AxisA.Busy = false;
                while (AxisA.Busy)
                {
                    AxisA.GetStatus();
                    Thread.Sleep(1);
                }
            }
            if (AxisB != null)
            {
                AxisB.Busy = false;
                while (AxisB.Busy)
                {
                    AxisB.GetStatus();
                    Thread.Sleep(1);
                }
            }
            if (AxisC != null)
            {
                AxisC.Busy = false;
                while (AxisC.Busy)
                {
                    AxisC.GetStatus();
                    Thread.Sleep(1);
                }
            }
        }
        /// <summary>
        /// C轴取模设置
        /// </summary>
        public void SetAxisC_Modulo(bool Enbale)
        {
            // AxisC must be set. The axis number and encoder count both come from it.
            YKS_AxisProfileModulo axis_profile_modulo = new YKS_AxisProfileModulo();
            if (Enbale)
            {
                axis_profile_modulo.enable = YKE_BOOL.YKD_TRUE;
            }
            else
            {
                axis_profile_modulo.enable = YKE_BOOL.YKD_FALSE;
            }
            // half_turn always mirrors enable, so both are on or both are off.
            axis_profile_modulo.half_turn = axis_profile_modulo.enable;

            axis_profile_modulo.single_encoder_count = (uint)AxisC.Subdivide;//单圈编码器计数

            YKE_RESULT_CODE M = ProCon.YKM_SetAxisProfileModulo(0, AxisC.Num, axis_profile_modulo);
            PLC.ErrProcess("YKM_SetAxisProfileModulo", M);
        }

        /// <summary>
        /// The HMI's jog buttons, plus (_P) and minus (_N) for each TCP axis.
        /// </summary>
        public bool JogX_P, JogX_N, JogY_P, JogY_N, JogZ_P, JogZ_N, JogA_P, JogA_N, JogB_P, JogB_N, JogC_P, JogC_N;

        /// <summary>
        /// 组点动: jogs one TCP axis of the group toward Target.
        /// </summary>
        public void JogMove(YKE_KIN_AXIS Axis, double Speed, double Target)
        {
            // JOG passes a target built from the current TCP position plus or minus a step, and
            // the speed is chosen from the axis's jog settings.
            YKE_RESULT_CODE M = ProCon.YKM_GroupJogMove(0, GroupIndex, Axis, Speed, Target);
            PLC.ErrProcess("YKM_GroupJogMove", M);
        }

        /// <summary>
        /// 组点动停止
        /// </summary>
        public void JogStop()
        {
            // This stops the whole group's jog, not a single axis. JOG calls it when the DFN check
            // fires while the button reads false.
            YKE_RESULT_CODE M = ProCon.YKM_GroupJogStop(0, GroupIndex);
            PLC.ErrProcess("YKM_GroupJogStop", M);
        }

        /// <summary>
        /// JOG
        /// </summary>
        /// <param name="L">固定增量</param>
        public unsafe void JOG(bool EN, double L = 0.01, uint Delay = 20)
        {
            // Index 0 to 5 is X, Y, Z, A, B, C. Each index is cast both to JogAxis and to
            // YKE_KIN_AXIS, so the two enums must keep that order.
            bool[] JogP = new bool[6];
            bool[] JogN = new bool[6];
            double position = 0;

            // Tim_Internal is true while this method's timers run and is cleared at the end.
            PLC.Tim_Internal = true;
            // EN gates every button, so EN false turns all twelve requests off.
            JogP[0] = JogX_P && EN;
            JogN[0] = JogX_N && EN;

            JogP[1] = JogY_P && EN;
            JogN[1] = JogY_N && EN;

            JogP[2] = JogZ_P && EN;
            JogN[2] = JogZ_N && EN;

            JogP[3] = JogA_P && EN;
            JogN[3] = JogA_N && EN;

            JogP[4] = JogB_P && EN;
            JogN[4] = JogB_N && EN;

            JogP[5] = JogC_P && EN;
            JogN[5] = JogC_N && EN;

            PLC.Tim_Internal = true;
            for (int i = 0; i < JogP.Length; i++)
            {
                // Each axis owns two consecutive TON timers starting at InternalTimAddr: offset 2i
                // for plus and 2i+1 for minus. For example, C (i = 5) uses offsets 10 and 11. A
                // timer's input also requires the group not to be Busy, and Delay (default 20) is
                // its preset.
                PLC.T[PLC.InternalTimAddr + i * 2].Tim(JogP[i] && !Busy, Delay, PLC.Tim_Type.TON);
                PLC.T[PLC.InternalTimAddr + i * 2 + 1].Tim(JogN[i] && !Busy, Delay, PLC.Tim_Type.TON);
                // Jog_Axis starts as AxisX and is replaced in the switch. It is only dereferenced
                // when a move or limit check fires, so an absent axis matters only if its button
                // or timer triggers.
                YK_Axis Jog_Axis = AxisX;
                switch ((JogAxis)i)
                {
                    case JogAxis.X:
                        Jog_Axis = AxisX;
                        position = YK_Controler.DisBase.Bit_Base[GroupIndex].GroupStatusKin.tcp_position.x;
                        break;
                    case JogAxis.Y:
                        Jog_Axis = AxisY;
                        // TCP y, z and a are read with their sign flipped, while x, b and c are
                        // read as given. The targets below are therefore built in that flipped
                        // frame.
                        position = -YK_Controler.DisBase.Bit_Base[GroupIndex].GroupStatusKin.tcp_position.y;
                        break;
                    case JogAxis.Z:
                        Jog_Axis = AxisZ;
                        position = -YK_Controler.DisBase.Bit_Base[GroupIndex].GroupStatusKin.tcp_position.z;
                        break;
                    case JogAxis.A:
                        Jog_Axis = AxisA;
                        position = -YK_Controler.DisBase.Bit_Base[GroupIndex].GroupStatusKin.tcp_position.a;
                        break;
                    case JogAxis.B:
                        Jog_Axis = AxisB;
                        position = YK_Controler.DisBase.Bit_Base[GroupIndex].GroupStatusKin.tcp_position.b;
                        break;
                    case JogAxis.C:
                        Jog_Axis = AxisC;
                        position = YK_Controler.DisBase.Bit_Base[GroupIndex].GroupStatusKin.tcp_position.c;
                        // L is a by-value parameter and C is the last index, so negating it here
                        // only reverses the C step. C plus targets c - L, and C minus targets c +
                        // L.
                        L = -L;
                        break;
                }
                // Step move: when PLC.DFN reports for the plus request, a true button sends one
                // move of L from the current position at Jog_Fast. For example, x 100 with L 0.01
                // targets 100.01. A false button stops the group jog instead.
                if (PLC.DFN(JogP[i]))
                {
                    if (JogP[i])
                    {
                        JogMove((YKE_KIN_AXIS)(i), Jog_Axis.Jog_Fast, position + L);
                    }
                    else
                    {
                        JogStop();
                    }
                }
                // The minus request mirrors the plus request and subtracts L.
                if (PLC.DFN(JogN[i]))
                {
                    if (JogN[i])
                    {
                        JogMove((YKE_KIN_AXIS)(i), Jog_Axis.Jog_Fast, position - L);
                    }
                    else
                    {
                        JogStop();
                    }
                }

                // Long move: when PLC.DF reports on the plus timer's output, A (i = 3) and B (i =
                // 4) head for their positive soft limit if LimitSoftEN is set. Every other case
                // goes 1000 past the current position; for example, tcp z 5 is read as -5 and
                // gives a target of 995.
                if (PLC.DF(PLC.T[PLC.InternalTimAddr + i * 2].Out))
                {
                    if (Jog_Axis.LimitSoftEN && i == 3)
                        position = Jog_Axis.LimitSoftPosPosition;
                    else if (Jog_Axis.LimitSoftEN && i == 4)
                        position = Jog_Axis.LimitSoftPosPosition;
                    else
                        position += 1000;

                    // The speed follows the static YK_Axis.JOG_Fast_Flag, which all axes share.
                    // The step move above, by contrast, always uses Jog_Fast.
                    if (YK_Axis.JOG_Fast_Flag)
                        JogMove((YKE_KIN_AXIS)(i), Jog_Axis.Jog_Fast, position);
                    else
                        JogMove((YKE_KIN_AXIS)(i), Jog_Axis.Jog_Slow, position);
                }
                // The minus timer mirrors the plus timer, using the negative soft limit or 1000
                // below the current position.
                if (PLC.DF(PLC.T[PLC.InternalTimAddr + i * 2 + 1].Out))
                {
                    if (Jog_Axis.LimitSoftEN && i == 3)
                        position = Jog_Axis.LimitSoftNegPosition;
                    else if (Jog_Axis.LimitSoftEN && i == 4)
                        position = Jog_Axis.LimitSoftNegPosition;
                    else
                        position -= 1000;

                    if (YK_Axis.JOG_Fast_Flag)
                        JogMove((YKE_KIN_AXIS)(i), Jog_Axis.Jog_Fast, position);
                    else
                        JogMove((YKE_KIN_AXIS)(i), Jog_Axis.Jog_Slow, position);
                }
            }
            PLC.Tim_Internal = false;
            // InternalTimAddr advances past the twelve timers used here, so any later user of
            // internal timers gets slots beyond these.
            PLC.InternalTimAddr += 6 * 2;
        }
    }
}
