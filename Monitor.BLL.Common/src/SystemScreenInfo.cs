/*
 * Screen configuration model for the monitoring system. A SystemScreenInfo holds a ScreenAddress,
 * its sending cards, its topology entries per sending-card port and, for combined displays, the
 * position of each sub-screen. Value-based Equals methods let stored configurations be compared
 * field by field. ScreenAddress identifies a screen by its SN, which is built from the first
 * sending card's SN plus a hex screen index. SystemUIRealTimeConfig ties a UI configuration to a
 * ScreenAddress and derives its storage key from that address when the address is set.
 */
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.Common
{
    /// <summary>
    /// Position of one sub-screen inside a combined display, compared by value in
    /// SystemScreenInfo.Equals.
    /// </summary>
    public class CombineDisplayInfo
    {
        public int SubItemIndex { get; set; }
        public int X { get; set; }
        public int Y { get; set; }


        /// <summary>
        /// Equal when SubItemIndex, X and Y all match; null or another type is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == null || obj == null || !(obj is CombineDisplayInfo))
                return false;
            var firstConfig = obj as CombineDisplayInfo;
            if (this.SubItemIndex == firstConfig.SubItemIndex
                && this.X == firstConfig.X
                && this.Y == firstConfig.Y)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 用于第一屏监控配置文件中的屏幕信息类
    /// </summary>
    public class SystemScreenInfo
    {
        /// <summary>
        ///负载均衡之后配置中的屏地址。
        /// </summary>
        public ScreenAddress Address
        {
            get;
            set;
        }
        /// <summary>
        /// Senders is not part of Equals, so two screens that differ only in their sending-card
        /// lists compare equal.
        /// </summary>
        public List<SystemSenderInfo> Senders { get; set; }

        public List<CombineDisplayInfo> CombineDisplayInfos { get; set; }

        /// <summary>
        /// Equals compares CombineDisplayInfos only when this is true.
        /// </summary>
        public Boolean IsCombineDisplay { get; set; }

        /// <summary>
        /// 一个屏幕可以由多个发送卡构成
        /// </summary>
        public List<SystemScreenTopology> Topologys { get; set; }

        public bool IsValid
        {
            get;
            set;
        }

        public SystemScreenInfo()
        { }

        /// <summary>
        /// Value comparison for stored configurations. Address must be non-null on this instance,
        /// because Address.Equals is called on it. IsValid, Address (by SN) and IsCombineDisplay
        /// must match first. Then the combined-display list, if used, and the topology list are
        /// compared element by element in order.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is SystemScreenInfo))
            {
                return false;
            }
            var firstConfig = obj as SystemScreenInfo;

            if (this.IsValid == firstConfig.IsValid && this.Address.Equals(firstConfig.Address) && this.IsCombineDisplay == firstConfig.IsCombineDisplay)
            {
                if (IsCombineDisplay)
                {
                    // A null or empty combined-display list on either side makes the screens
                    // unequal, even when both sides are empty.
                    if (this.CombineDisplayInfos == null || firstConfig.CombineDisplayInfos == null || this.CombineDisplayInfos.Count == 0 || firstConfig.CombineDisplayInfos.Count == 0 || this.CombineDisplayInfos.Count != firstConfig.CombineDisplayInfos.Count)
                    {
                        return false;
                    }
                    for (int index = 0; index < CombineDisplayInfos.Count; index++)
                    {
                        if (!CombineDisplayInfos[index].Equals(firstConfig.CombineDisplayInfos[index]))
                        {
                            return false;
                        }
                    }
                }

                // Both topology lists must likewise be non-empty and equally long, so two screens
                // without topology are never equal. Order matters: the same entries in a different
                // order fail.
                if (this.Topologys == null || firstConfig.Topologys == null || this.Topologys.Count == 0 || firstConfig.Topologys.Count == 0 || this.Topologys.Count != firstConfig.Topologys.Count)
                {
                    return false;
                }

                for (int index = 0; index < Topologys.Count; index++)
                {
                    if (!Topologys[index].Equals(firstConfig.Topologys[index]))
                    {
                        return false;
                    }
                }

            }
            else
            {
                return false;
            }
            return true;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }



    /// <summary>
    /// 系统配置中屏幕的拓扑信息
    /// </summary>
    public class SystemScreenTopology
    {
        /// <summary>
        /// 用于合屏显示的子项,合屏显示时，SubItemIndex>0
        /// </summary>
        public Int32 SubItemIndex { get; set; }


        /// <summary>
        /// 首发卡接入的com
        /// </summary>
        public string Com { get; set; }

        /// <summary>
        /// 发卡索引
        /// </summary>
        public Int32 SenderIndex { get; set; }

        /// <summary>
        /// 发卡端口索引
        /// </summary>
        public Int32 PortIndex { get; set; }

        /// <summary>
        /// 一个发卡端口可能连接了多台发卡
        /// </summary>
        public Int32 ConnectIndex { get; set; }

        /// <summary>
        /// 在发卡端口内的横偏移
        /// </summary>
        public Int32 X { get; set; }

        /// <summary>
        /// 在发卡端口内的纵偏移
        /// </summary>
        public Int32 Y { get; set; }

        /// <summary>
        /// 在发卡端口内的宽度
        /// </summary>
        public Int32 Width { get; set; }

        /// <summary>
        /// 在发卡端口内的高度
        /// </summary>
        public Int32 Height { get; set; }

        /// <summary>
        /// 发卡内行编号
        /// </summary>
        public Int32 Row { get; set; }

        /// <summary>
        /// 发卡内列编号
        /// </summary>
        public Int32 Column { get; set; }

        #region EqualsOperate

        /// <summary>
        /// Compares Com (null-safe through string.Equals) and all geometry and index fields.
        /// SubItemIndex is not compared, so entries that differ only there are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == null || obj == null || !(obj is SystemScreenTopology))
                return false;
            var firstConfig = obj as SystemScreenTopology;
            if (string.Equals(this.Com,firstConfig.Com)
                && this.SenderIndex== firstConfig.SenderIndex
                && this.PortIndex== firstConfig.PortIndex
                && this.ConnectIndex== firstConfig.ConnectIndex
                && this.X== firstConfig.X
                && this.Y == firstConfig.Y
                && this.Width == firstConfig.Width
                && this.Height == firstConfig.Height
                && this.Row == firstConfig.Row
                && this.Column == firstConfig.Column)
            {
                return true;
            }
            return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }

    /// <summary>
    /// 监控屏中表示屏地址的类
    /// </summary>
    public class ScreenAddress : ICloneable
    {
        /// <summary>
        /// 屏的名称
        /// </summary>
        public String Name
        {
            get;
            set;
        }

        /// <summary>
        /// 每个屏获取的方式：
        /// 合屏和单屏获取方法不一样，单屏要发送获取拓扑
        /// </summary>
        public String SN
        {
            get;
            set;
        }

        /// <summary>
        /// 屏幕连接的com
        /// </summary>
        public String Com
        {
            get;
            set;
        }

        /// <summary>
        /// 屏幕的唯一标识
        /// </summary>
        public String ScreenGuid
        {
            get;
            set;
        }

        /// <summary>
        /// 屏的首发卡物理地址，SN+Com为后续发送指令而设置
        /// 多屏相关的协议中需要发送该地址
        /// </summary>
        public String FirstSenderSN
        {
            get;
            set;
        }

        /// <summary>
        /// 屏在改首发卡下的的索引ID
        /// 多屏相关的协议中需要发送该地址
        /// </summary>
        public byte ScreenIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves SN unset, so Equals, GetHashCode and key creation depend on SN being assigned
        /// later.
        /// </summary>
        public ScreenAddress()
        {

        }

        /// <summary>
        /// Address for a combined (super) display. The SN is taken unchanged from the argument, and
        /// ScreenIndex is fixed at 255.
        /// </summary>
        public ScreenAddress(string supperDisplaySN)
        {
            this.FirstSenderSN = supperDisplaySN;
            this.ScreenIndex = 255;
            this.SN = CreateSupperDisplaySN(supperDisplaySN);
        }

        /// <summary>
        /// Ordinary screen address. The SN joins the first sending card's SN with the screen index;
        /// see CreateScreenSN.
        /// </summary>
        public ScreenAddress(string firstSenderSN, byte screenIndex)
        {
            this.FirstSenderSN = firstSenderSN;
            this.ScreenIndex = screenIndex;
            this.SN = CreateScreenSN(firstSenderSN, screenIndex);
        }

        public string GetDBKey()
        {
            //原 屏幕key 使用sn 为当屏幕需要换到另一个端口的时候 屏幕的所有配置的方式可能失效  使用 fristsendersn + screenindex 生成的sn为key  能解决屏幕换端口的问题
            return SN;
        }

        /// <summary>
        /// Example: firstSenderSN "S1" and screenIndex 10 give "S1-0a", and index 255 gives
        /// "S1-ff". The x2 format always yields two lowercase hex digits.
        /// </summary>
        public static string CreateScreenSN(string firstSenderSN, byte screenIndex)
        {
            return string.Format("{0}-{1}", firstSenderSN, screenIndex.ToString("x2"));
        }

        public static string CreateSupperDisplaySN(string supperDisplaySN)
        {
            return supperDisplaySN;
        }

        #region EqualsOperate

        /// <summary>
        /// Two addresses are equal exactly when their SN strings match ordinally. Name, Com,
        /// ScreenGuid and the other fields are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, null) || obj == null || !(obj is ScreenAddress))
                return false;
            if ((obj as ScreenAddress).SN == this.SN)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The hash is the first four bytes of the MD5 digest of the UTF-8 SN, read as an Int32, so
        /// equal SNs give equal hashes, matching Equals. SN must be non-null, because
        /// Encoding.GetBytes throws on a null string.
        /// </summary>
        public override int GetHashCode()
        {
            var md5 = System.Security.Cryptography.MD5.Create();

            var data = System.Text.Encoding.UTF8.GetBytes(this.SN);
            return BitConverter.ToInt32(md5.ComputeHash(data), 0);
        }

        /// <summary>
        /// Copies every property. All of them are strings or a byte, so the clone shares no mutable
        /// state.
        /// </summary>
        public object Clone()
        {
            return new ScreenAddress
            {
                Com = this.Com,
                FirstSenderSN = this.FirstSenderSN,
                Name = this.Name,
                ScreenGuid = this.ScreenGuid,
                ScreenIndex = this.ScreenIndex,
                SN = this.SN
            };
        }

        /// <summary>
        /// Uses "is null" instead of == to test for null, because == here would call this operator
        /// again and recurse. Two nulls are equal. A null and a non-null address are not, since
        /// Equals returns false for a null argument.
        /// </summary>
        public static bool operator ==(ScreenAddress lhs, ScreenAddress rhs)
        {
            if (lhs is null)
            {
                if (rhs is null)
                {
                    return true;
                }

                return false;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator !=(ScreenAddress lhs, ScreenAddress rhs)
        {
            return !(lhs == rhs);
        }

        #endregion
    }


    /// <summary>
    /// Redundancy information between a master and a slave COM port, together with its per-sender
    /// redundancy list.
    /// </summary>
    public class SystemRudeInfo
    {
        public string MasterCom { get; set; }

        public string SlaveCom { get; set; }

        public List<SenderRedundancyInfo> ReduList { get; set; }

        #region EqualsOperate

        /// <summary>
        /// Equal when both COM strings match (null-safe) and the redundancy lists are both
        /// non-null, equally long and equal element by element in order. Unlike topologies, two
        /// empty lists count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == null || obj == null || !(obj is SystemRudeInfo))
                return false;
            var firstConfig = obj as SystemRudeInfo;
            if (string.Equals(this.MasterCom,firstConfig.MasterCom)&&string.Equals(this.SlaveCom,firstConfig.SlaveCom))
            {
                if (this.ReduList==null||firstConfig.ReduList==null
                    ||this.ReduList.Count!=firstConfig.ReduList.Count)
                {
                    return false;
                }
                for (int index = 0; index < ReduList.Count; index++)
                {
                    if (!ReduList[index].Equals(firstConfig.ReduList[index]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        #endregion
    }

    public class SystemSenderInfo
    {
        public SenderAddress Address { get; set; }

        public int ModelID { get; set; }

        public string SenderName { get; set; }
    }

    public class SystemSenderTotalPackage
    {
        public SenderAddress Address { get; set; }

        public UInt64 TotalPackageCount { get; set; }
    }
    /// <summary>
    /// BLL配置模块：显示页面的显示配置
    /// </summary>
    public class SystemUIRealTimeConfig : ConfigBase
    {
        /// <summary>
        /// Backing field that lets the setter keep Key in step with the address.
        /// </summary>
        ScreenAddress _address;
        /// <summary>
        /// 监控-屏幕配置页面数据类型
        /// </summary>
        public ScreenAddress Address
        {
            get
            {
                return _address;
            }
            // Every assignment recomputes the inherited Key from the address SN, so Key always
            // matches the current Address. Assigning null throws when _address.SN is read.
            set
            {
                _address = value;
                Key = SystemConfigToken.GetSystemUIRealTimeConfigKey(_address.SN);
            }
        }

        /// <summary>
        /// 记录与它存在关系的其他简单或者合屏监控页面地址
        /// </summary>
        public ScreenRelationSharp RelationSharp { get; set; }

        public List<AlarmConfig.AlarmLevel> ShowAlarmLevels { get; set; }


        /// <summary>
        /// Sets only Time; Key stays unset until Address is assigned.
        /// </summary>
        public SystemUIRealTimeConfig()
        {
            this.Time = DateTime.Now;
        }

        /// <summary>
        /// Goes through the Address setter, so Key is derived at once; address must be non-null.
        /// </summary>
        public SystemUIRealTimeConfig(ScreenAddress address)
        {
            Address = address;
            Time = DateTime.Now;
        }

        public String ScreenTitle { get; set; }

        #region clone

        public override object Clone()
        {
            // Address is set through its setter, so the clone gets its Key from the cloned
            // address. A null Address is left unset on the clone.
            var infoConfig = new SystemUIRealTimeConfig { RelationSharp = RelationSharp?.Clone() as ScreenRelationSharp, ScreenTitle = ScreenTitle };
            if (Address != null)
            {
                infoConfig.Address = Address.Clone() as ScreenAddress;
            }
            // ToList gives the clone its own list holding the same alarm-level elements; null
            // stays null.
            infoConfig.ShowAlarmLevels = ShowAlarmLevels?.ToList();
            return infoConfig;
        }

        #endregion
    }

    /// <summary>
    /// 用于记录和某个屏存在显示关系的其余屏的配置ID和屏本身的关系。
    /// </summary>
    public class ScreenRelationSharp : ICloneable
    {
        /// <summary>
        /// 当系统或者用户修改本屏拓扑关系时，保存好与它相关的所有屏的信息
        /// 如一台大屏中的多个小屏都属于合屏显示，当某个屏的显示方位改变时，原先记录的所有小屏众屏信息全部需要更新
        /// </summary>
        public ScreenAddress MasterScreenAddress
        {
            get;
            set;
        }

        public ScreenAddress SlaveScreenAddress
        {
            get;
            set;
        }

        #region clone

        public object Clone()
        {
            // Each address is cloned separately, and a null side stays null.
            return new ScreenRelationSharp { MasterScreenAddress = MasterScreenAddress?.Clone() as ScreenAddress, SlaveScreenAddress = SlaveScreenAddress?.Clone() as ScreenAddress };
        }

        #endregion
    }
}
