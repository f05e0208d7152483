/*
 * Exposes one dispensing group's configuration, camera result, axis targets and alarm state as
 * properties, each reading or writing a field of the Bit_Base entry picked by GroupIndex inside
 * YK_Controler.DisBase. Because every such property indexes with GroupIndex on each access,
 * changing GroupIndex points all of them at another group's slot at once. PanleAB and PanleCamAB
 * are the exception: they live in this instance's MyPanleAB and MyPanleCamAB fields. Most setters
 * compare before writing, so assigning the value already held leaves the slot untouched. ALM_Code
 * and Go_Type store plain ints in the slot and cast to their enums on read.
 */
using PLCEx.Data.Main.BaseStructure;
using PLCEx.YKM;

namespace PLCEx.DispensingEx
{
    /// <summary>
    /// 元类
    /// </summary>
    public partial class DispensingEx
    {
        #region 机构数
        /// <summary>
        /// 机构数
        /// </summary>
        public unsafe int UnitNum
        {
            // Reads straight from the group's slot on every call, so the value tracks whatever
            // last wrote that slot, not a copy held by this object.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].UnitNum;
            set
            {
                // Stored as given, with no range check and no compare-first step, unlike most
                // setters below; a negative count such as -1 is written as is.
                YK_Controler.DisBase.Bit_Base[GroupIndex].UnitNum = value;
            }
        }
        #endregion

        #region 相机数
        /// <summary>
        /// 相机数
        /// </summary>
        public unsafe int CameraNum
        {
            // Same direct slot access as UnitNum, keyed by the current GroupIndex.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].CameraNum;
            set
            {
                // Written unconditionally and without bounds, so any int, including zero or
                // negative, lands in the slot.
                YK_Controler.DisBase.Bit_Base[GroupIndex].CameraNum = value;
            }
        }
        #endregion



        #region 功能配置
        /// <summary>
        /// 双Y平台
        /// </summary>
        public unsafe bool IsDoubleY => YK_Controler.DisBase.Bit_Base[GroupIndex].IsDoubleY;

        /// <summary>
        /// 拼板(双极片)
        /// </summary>
        public unsafe bool IsDoublePanle => YK_Controler.DisBase.Bit_Base[GroupIndex].IsDoublePanle;

        /// <summary>
        /// 平台升降气缸
        /// </summary>
        public unsafe bool IsPlatformCylinder => YK_Controler.DisBase.Bit_Base[GroupIndex].IsPlatformCylinder;

        /// <summary>
        /// UV固化
        /// </summary>
        public unsafe bool IsUV => YK_Controler.DisBase.Bit_Base[GroupIndex].IsUV;

        /// <summary>
        /// UV升降气缸
        /// </summary>
        public unsafe bool IsUVCylinder => YK_Controler.DisBase.Bit_Base[GroupIndex].IsUVCylinder;

        /// <summary>
        /// 擦胶
        /// </summary>
        public unsafe bool IsCJ => YK_Controler.DisBase.Bit_Base[GroupIndex].IsCJ;

        /// <summary>
        /// 擦胶气缸
        /// </summary>
        public unsafe bool IsCJCylinder => YK_Controler.DisBase.Bit_Base[GroupIndex].IsCJCylinder;
        #endregion

        #region 相机结果
        /// <summary>
        /// 相机结果: this group's CCD result in its Bit_Base slot, reached by pointer.
        /// </summary>
        public unsafe CCDPosition* CCD_Pos => &YK_Controler.DisBase.Bit_Base[GroupIndex].CCD_Pos;
        #endregion

        #region 等待位Z
        /// <summary>
        /// 等待位Z
        /// </summary>
        public unsafe double WaitPos_Z
        {
            // Read live from the slot, so a change made by other code through the same slot shows
            // up here without any refresh.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z;
            set
            {
                // The write only runs when the value differs; double != is an exact compare, so
                // 5.0000001 against 5.0 still writes, and NaN always writes because NaN != NaN is
                // true.
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].WaitPos_Z = value;
                }
            }
        }
        #endregion

        #region 相机位Z
        /// <summary>
        /// 相机位Z
        /// </summary>
        public unsafe double CamPos_Z
        {
            // Same change-only pattern as WaitPos_Z; there is no range or ordering check against
            // the other Z positions.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].CamPos_Z = value;
                }
            }
        }
        #endregion

        #region 点胶下针位Z
        /// <summary>
        /// 点胶下针位Z
        /// </summary>
        public unsafe double DisPos_Z
        {
            // Same change-only pattern; any double, including a negative depth, is accepted.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].DisPos_Z;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].DisPos_Z != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].DisPos_Z = value;
                }
            }
        }
        #endregion



        #region 错误码
        /// <summary>
        /// 错误码
        /// </summary>
        public unsafe DJ_ALM ALM_Code
        {
            // The slot holds an int; casting an int that matches no DJ_ALM member still succeeds
            // and yields an unnamed enum value rather than an exception.
            get => (DJ_ALM)YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code;
            set
            {
                // Compared as ints, so the enum is converted before the check and the write.
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code != (int)value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].ALM_Code = (int)value;
                }
            }
        }
        #endregion

        #region 电弧转盘是否反转
        /// <summary>
        /// 电弧转盘是否反转
        /// </summary>
        public unsafe bool ArcReverse
        {
            // Change-only boolean write; setting the same value twice touches the slot once.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].ArcReverse;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].ArcReverse != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].ArcReverse = value;
                }
            }
        }
        #endregion

        #region 平台宽度
        /// <summary>
        /// 平台宽度
        /// </summary>
        public unsafe double PlatformWidth
        {
            // No range check, so zero or negative widths are stored if assigned.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].PlatformWidth = value;
                }
            }
        }
        #endregion


        #region 去位
        /// <summary>
        /// 去位
        /// </summary>
        public unsafe bool Go
        {
            // Flag in the slot, written only when it actually flips.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].Go;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].Go != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].Go = value;
                }
            }
        }
        #endregion

        #region 去位偏移选择
        /// <summary>
        /// 去位偏移选择
        /// </summary>
        public unsafe int Go_MoveOffsetSelect
        {
            // Read without the range guard the setter applies, so a value put into the slot by
            // other code is returned even if outside 0 to 999.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect;
            set
            {
                // The braceless inner if is the body of this range check: only 0 to 999 pass, so
                // 999 is stored while 1000 or -1 is silently ignored with no exception and the old
                // value kept.
                if(value >= 0 && value < 1000)
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect != value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].Go_MoveOffsetSelect = value;
                }
            }
        }
        #endregion

        #region 去位类型
        /// <summary>
        /// 去位类型
        /// 0:不动
        /// 1：点检测相机
        /// 2：LifeCam相机
        /// 3：Sinic相机
        /// 4：点胶
        /// 5：电弧
        /// 6：出料
        /// 7:线扫直线
        /// 8:线扫环形
        /// 9：机构故障
        /// 10：外部信号
        /// </summary>
        public unsafe DJ_Type Go_Type
        {
            // GoType is an int in the slot; an int outside the listed 0 to 10 casts to an unnamed
            // DJ_Type value instead of failing.
            get => (DJ_Type)(YK_Controler.DisBase.Bit_Base[GroupIndex].GoType);
            set
            {
                // Compared and stored as int, mirroring ALM_Code.
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoType != (int)value)
                {
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoType = (int)value;
                }

            }
        }
        #endregion

        #region 去位针点X
        /// <summary>
        /// 去位针点X
        /// </summary>
        public unsafe double GroupPositionX
        {
            // GroupPosition[0] is the first element of the fixed-size GroupPosition buffer, so
            // this property only reads and writes element 0.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition[0];
            set
            {
                // Change-only write to the first buffer element; other elements of GroupPosition
                // are not touched here.
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition[0] != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GroupPosition[0] = value;
            }
        }
        #endregion

        #region 去位X
        /// <summary>
        /// 去位X
        /// </summary>
        public unsafe double Go_X
        {
            // Go_X through Go_C each map to one slot field (GoX to GoC) with the same change-only
            // write and no range check.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].GoX;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoX != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoX = value;
            }
        }
        #endregion

        #region 去位Y
        /// <summary>
        /// 去位Y
        /// </summary>
        public unsafe double Go_Y
        {
            // Independent of Go_X; the axes are stored separately and none is validated against
            // another.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].GoY;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoY != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoY = value;
            }
        }
        #endregion

        #region 去位Z
        /// <summary>
        /// 去位Z
        /// </summary>
        public unsafe double Go_Z
        {
            // GoZ is a separate field from WaitPos_Z, CamPos_Z and DisPos_Z; setting one does not
            // change the others.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].GoZ;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoZ != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoZ = value;
            }
        }
        #endregion


        #region 去位A
        /// <summary>
        /// 去位A
        /// </summary>
        public unsafe double Go_A
        {
            // Same single-field, change-only access for the A axis.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].GoA;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoA != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoA = value;
            }
        }
        #endregion

        #region 去位B
        /// <summary>
        /// 去位B
        /// </summary>
        public unsafe double Go_B
        {
            // Same pattern for the B axis.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].GoB;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoB != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoB = value;
            }
        }
        #endregion

        #region 去位C
        /// <summary>
        /// 去位C
        /// </summary>
        public unsafe double Go_C
        {
            // Same pattern for the C axis.
            get => YK_Controler.DisBase.Bit_Base[GroupIndex].GoC;
            set
            {
                if (YK_Controler.DisBase.Bit_Base[GroupIndex].GoC != value)
                    YK_Controler.DisBase.Bit_Base[GroupIndex].GoC = value;
            }
        }
        #endregion


        #region 极片AB行为
        /// <summary>
        /// 极片AB行为
        /// </summary>
        public int PanleAB
        {
            // Backed by this instance's MyPanleAB, not by the Bit_Base slot, so it does not follow
            // GroupIndex and is not seen by other code reading the slot.
            get => MyPanleAB;
            set
            { 
                // Equal values skip the range test entirely; a differing value still has to pass
                // it.
                if(MyPanleAB != value)
                {
                    // Only 0 or 1 are accepted; 2 or -1 are silently ignored and the previous
                    // value stays.
                    if (value >= 0 && value <= 1)
                    {
                        MyPanleAB = value;
                    }
                }


            }
        }
        #endregion


        #region 极片相机AB行为
        /// <summary>
        /// 极片相机AB行为
        /// </summary>
        public int PanleCamAB
        {
            // Backed by MyPanleCamAB, separate from PanleAB and from the slot, with the same 0 or
            // 1 rule.
            get => MyPanleCamAB;
            set
            {
                if (MyPanleCamAB != value)
                {
                    // Out-of-range values such as 2 are dropped without error, leaving the old
                    // value.
                    if (value >= 0 && value <= 1)
                    {
                        MyPanleCamAB = value;
                    }
                }


            }
        }
        #endregion

    }
}
