/*
 * Holds what the view shows for one sending card. That covers status icons for network,
 * temperature, voltage, fan and DVI on a main and a backup side, a redundancy icon, two arrow
 * images, connection texts and backup device info. The icons are static BitmapImage objects loaded
 * once from the Monitor.Styles assembly and shared by all instances. Five public dictionaries map
 * each AlarmLevel to a gray, green, yellow or red icon, so a caller looks up a level and assigns
 * the result to the matching image property. Every status image, including the redundancy one,
 * starts at a gray default, and the arrows start at their fixed images.
 */
using Monitor.View.Core;
using Monitor.View.Models;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.RealtimeMonitor.NewTopology
{
    public class UC_SendingCardViewModel:ViewModelBase
    {
        /// <summary>
        /// 网口误码状态图片资源
        /// </summary>
        BitmapImage _mainNetImage = NetDefault;
        /// <summary>
        /// 冗余图片资源
        /// </summary>
        BitmapImage _selfBackupRedundantImage = NetDefault;
        /// <summary>
        /// 网口误码状态图片资源
        /// </summary>
        BitmapImage _backupNetImage = NetDefault;
        /// <summary>
        /// 红色箭头图片资源
        /// </summary>
        BitmapImage _ArrowImage = Arrow;
        /// <summary>
        /// 蓝色箭头图片资源
        /// </summary>
        BitmapImage _HArrowImage = HArrow;
        /// <summary>
        /// 温度图片资源
        /// </summary>
        BitmapImage _mainTempImage = TempDefault;
        /// <summary>
        /// 温度2图片资源
        /// </summary>
        BitmapImage _backupTempImage = TempDefault;
        /// <summary>
        /// 电压图片资源
        /// </summary>
        BitmapImage _mainVoltageImage = VoltageDefault;
        /// <summary>
        /// 电压2图片资源
        /// </summary>
        BitmapImage _backupVoltageIamge = VoltageDefault;
        /// <summary>
        /// 风扇图片资源
        /// </summary>
        BitmapImage _mainFanImage = FanDefault;
        /// <summary>
        /// 风扇2图片资源
        /// </summary>
        BitmapImage _backupFanImage = FanDefault;
        /// <summary>
        /// DVI图片资源
        /// </summary>
        BitmapImage _mainDVIImage = DVIDefault;
        /// <summary>
        /// DVI2图片资源
        /// </summary>
        BitmapImage _backupDVIImage = DVIDefault;
        #region 绿网
        /// <summary>
        /// Static fields are initialized before any instance is built, so the instance fields above
        /// that default to NetDefault, TempDefault and the rest never start as null, even though
        /// those fields are declared later in the file. The relative pack URIs name images inside
        /// the Monitor.Styles assembly.
        /// </summary>
        static BitmapImage NetDefault = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_net_gray.png", UriKind.Relative));
        static BitmapImage NetGreen = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_net_green.png", UriKind.Relative));
        static BitmapImage NetRed = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_net_red.png", UriKind.Relative));
        static BitmapImage NetYellow = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_net_yellow.png", UriKind.Relative));
        /// <summary>
        /// Must stay below the four images it uses. Static initializers run in text order, so
        /// moving this dictionary above them would store null values. Looking up a level missing
        /// from these four keys with the indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<AlarmLevel, BitmapImage> NetResources = new Dictionary<AlarmLevel, BitmapImage>
        {
            {AlarmLevel.Default,NetDefault},
            {AlarmLevel.Normal,NetGreen},
            {AlarmLevel.CrossThreshold,NetYellow},
            {AlarmLevel.OverThreshold,NetRed}
        };
        #endregion
        #region 红蓝箭头
        /// <summary>
        /// The arrows have no per-level variants. The ArrowImage and HArrowImage properties start
        /// at these images and change only by assignment.
        /// </summary>
        static BitmapImage Arrow = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Topology/Arrow.png", UriKind.Relative));
        static BitmapImage HArrow = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Topology/HArrow.png", UriKind.Relative));
        #endregion
        #region 温度图标
        /// <summary>
        /// Gray is the default used by both temperature image fields.
        /// </summary>
        static BitmapImage TempDefault = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_temperature_gray.png", UriKind.Relative));
        static BitmapImage TempGreen = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_temperature_green.png", UriKind.Relative));
        static BitmapImage TempRed = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_temperature_red.png", UriKind.Relative));
        static BitmapImage TempYellow = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_temperature_yellow.png", UriKind.Relative));
        /// <summary>
        /// Same four-level mapping as NetResources, with the same rule that the images are declared
        /// above it.
        /// </summary>
        public static Dictionary<AlarmLevel, BitmapImage> TempuratureResources = new Dictionary<AlarmLevel, BitmapImage>
        {
            {AlarmLevel.Default,TempDefault},
            {AlarmLevel.Normal,TempGreen},
            {AlarmLevel.CrossThreshold,TempYellow},
            {AlarmLevel.OverThreshold,TempRed}
        };
        #endregion
        #region 电压图标
        /// <summary>
        /// Voltage icons follow the same gray, green, red and yellow set as the network and
        /// temperature icons.
        /// </summary>
        static BitmapImage VoltageDefault = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_voltage_gray.png", UriKind.Relative));
        static BitmapImage VoltageGreen = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_voltage_green.png", UriKind.Relative));
        static BitmapImage VoltageRed = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_voltage_red.png", UriKind.Relative));
        static BitmapImage VoltageYellow = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_voltage_yellow.png", UriKind.Relative));
        /// <summary>
        /// Maps alarm levels to voltage icons in the same order as the other dictionaries.
        /// </summary>
        public static Dictionary<AlarmLevel, BitmapImage> VoltageResources = new Dictionary<AlarmLevel, BitmapImage>
        {
            {AlarmLevel.Default,VoltageDefault},
            {AlarmLevel.Normal,VoltageGreen},
            {AlarmLevel.CrossThreshold,VoltageYellow},
            {AlarmLevel.OverThreshold,VoltageRed}
        };
        #endregion
        #region 风扇图标
        /// <summary>
        /// Fan icons are the gray default for both fan image fields plus the three coloured states.
        /// </summary>
        static BitmapImage FanDefault = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_fan_gray.png", UriKind.Relative));
        static BitmapImage FanGreen = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_fan_green.png", UriKind.Relative));
        static BitmapImage FanRed = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_fan_red.png", UriKind.Relative));
        static BitmapImage FanYellow = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_fan_yellow.png", UriKind.Relative));
        /// <summary>
        /// Fan mapping. For example, FanResources[AlarmLevel.OverThreshold] gives the red fan icon.
        /// </summary>
        public static Dictionary<AlarmLevel, BitmapImage> FanResources = new Dictionary<AlarmLevel, BitmapImage>
        {
            {AlarmLevel.Default,FanDefault},
            {AlarmLevel.Normal,FanGreen},
            {AlarmLevel.CrossThreshold,FanYellow},
            {AlarmLevel.OverThreshold,FanRed}
        };
        #endregion
        #region DVI图标
        /// <summary>
        /// DVI icons start both DVI image fields at gray.
        /// </summary>
        static BitmapImage DVIDefault = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_dvi_gray.png", UriKind.Relative));
        static BitmapImage DVIGreen = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_dvi_green.png", UriKind.Relative));
        static BitmapImage DVIRed = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_dvi_red.png", UriKind.Relative));
        static BitmapImage DVIYellow = new BitmapImage(new Uri("/Monitor.Styles;component/Images/Screen/icon_dvi_yellow.png", UriKind.Relative));
        /// <summary>
        /// DVI mapping, keyed like the other four dictionaries.
        /// </summary>
        public static Dictionary<AlarmLevel, BitmapImage> DVIResources = new Dictionary<AlarmLevel, BitmapImage>
        {
            {AlarmLevel.Default,DVIDefault},
            {AlarmLevel.Normal,DVIGreen},
            {AlarmLevel.CrossThreshold,DVIYellow},
            {AlarmLevel.OverThreshold,DVIRed}
        };
        #endregion
        /// <summary>
        /// Each image setter stores through SetProperty. A caller changes an icon by assigning a
        /// dictionary entry; for example, MainNetImage = NetResources[AlarmLevel.CrossThreshold]
        /// shows the yellow network icon.
        /// </summary>
        public BitmapImage MainNetImage {
            get => _mainNetImage;
            set => SetProperty(ref _mainNetImage, value);
        }

        /// <summary>
        /// Starts as the gray network icon, because its field shares NetDefault.
        /// </summary>
        public BitmapImage SelfBackupRedundantImage {
            get => _selfBackupRedundantImage; 
            set => SetProperty(ref _selfBackupRedundantImage, value); 
        }
        /// <summary>
        /// Backup-side network icon. It is independent of MainNetImage and starts gray as well.
        /// </summary>
        public BitmapImage BackupNetImage {
            get => _backupNetImage; 
            set => SetProperty(ref _backupNetImage, value);
        }
        /// <summary>
        /// Starts as the red arrow image.
        /// </summary>
        public BitmapImage ArrowImage {
            get => _ArrowImage; 
            set => SetProperty(ref _ArrowImage, value);
        }
        /// <summary>
        /// Starts as the blue arrow image.
        /// </summary>
        public BitmapImage HArrowImage {
            get => _HArrowImage; 
            set => SetProperty(ref _HArrowImage, value); 
        }
        /// <summary>
        /// Main and backup temperature icons are separate properties, so each side can show its own
        /// level.
        /// </summary>
        public BitmapImage MainTempImage {
            get => _mainTempImage; 
            set => SetProperty(ref _mainTempImage, value); 
         }
        public BitmapImage BackupTempImage {
            get => _backupTempImage; 
            set => SetProperty(ref _backupTempImage, value); 
        }
        /// <summary>
        /// Voltage icons are split into main and backup the same way as temperature.
        /// </summary>
        public BitmapImage MainVoltageImage {
            get => _mainVoltageImage; 
            set => SetProperty(ref _mainVoltageImage, value);
        }
        public BitmapImage BackupVoltageImage {
            get => _backupVoltageIamge; 
            set => SetProperty(ref _backupVoltageIamge, value); 
        }

        /// <summary>
        /// Fan icons are split into main and backup the same way.
        /// </summary>
        public BitmapImage MainFanImage {
            get => _mainFanImage; 
            set => SetProperty(ref _mainFanImage, value); 
        }
        public BitmapImage BackupFanImage {
            get => _backupFanImage; 
            set => SetProperty(ref _backupFanImage, value); 
        }
        /// <summary>
        /// DVI icons are split into main and backup the same way.
        /// </summary>
        public BitmapImage MainDVIImage {
            get => _mainDVIImage; 
            set => SetProperty(ref _mainDVIImage, value); 
        }
        public BitmapImage BackupDVIImage {
            get => _backupDVIImage;
            set => SetProperty(ref _backupDVIImage, value); 
        }
        /// <summary>
        /// Starts false. Setting it has no side effect here beyond storing the value.
        /// </summary>
        private bool _isSelfBackUp = false;
        public bool IsSelfBackup {
            get => _isSelfBackUp; 
            set => SetProperty(ref _isSelfBackUp, value); 
        }

        /// <summary>
        /// Connection text for the main side, stored as given without formatting.
        /// </summary>
        private string _MainConn;
        public string MainConn {
            get => _MainConn; 
            set => SetProperty(ref _MainConn, value);
        }
        /// <summary>
        /// Starts false, so backup display is off until a caller sets ShowBackup.
        /// </summary>
        public bool _ShowBackup = false;
        /// <summary>
        /// 收否显示备份
        /// </summary>
        public bool ShowBackup {
            get => _ShowBackup; 
            set => SetProperty(ref _ShowBackup, value);
        }

        /// <summary>
        /// Null until a caller assigns a list. Only replacing the whole list goes through
        /// SetProperty; editing items inside the same list does not.
        /// </summary>
        private List<SenderRudeInfo> _BackupDevice;
        /// <summary>
        /// 双备份时才会有子设备
        /// </summary>
        public List<SenderRudeInfo> BackupDevice {
            get => _BackupDevice; 
            set => SetProperty(ref _BackupDevice, value); 
        }

        /// <summary>
        /// Connection text for the backup side, the counterpart of MainConn.
        /// </summary>
        private string _BackupConn;
        public string BackupConn {
            get => _BackupConn; 
            set => SetProperty(ref _BackupConn, value);
        }
        /// <summary>
        /// 从Station调过来的统计Index。
        /// 因为该值确定后不会更改，所以不使用SetProperty方式
        /// </summary>
        public int SenderIndex { get; set; }
    }
}
