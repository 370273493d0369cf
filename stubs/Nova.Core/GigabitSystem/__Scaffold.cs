// TEMP scaffold
namespace Nova.LCT.GigabitSystem.Common
{
    public partial class AsyncDeviceInfo { }
    public partial class AsyncDeviceLoginStateChangeEventArgs { }
    public partial class CardPositionInfo { }
    public partial class ChipInfo { }
    public partial class CoefUploadCompletedEventArgs { }
    public partial class CoefUploadPercentChangedEventArgs { }
    public partial class CoefUploadProcessingEventArgs { }
    public partial class CombineDisplayFileWatcher { }
    public partial class CompletedDetectAllScanBdEventArgs { }
    public partial class CompletedDetectOneScanBdEventArgs { }
    public partial class CompletedLoadProgramProgressEventArgs { }
    public partial class CompletedMcuResultEventArgs { }
    public partial class CorrectionEnterParam { }
    public partial class CorrectionSwitchChangeEventArgs { }
    public partial class DateInfo { }
    public partial class DetectPointPerformer { }
    public partial class DeviceInfo { }
    public partial class EMailNotifyConfig { }
    public partial class EMailSendError { }
    public partial class EnterAdvancedConfigModeEventArgs { }
    public partial class GraphicsDVIPortInfo { }
    public partial class HDMIConfigCallBackInfo { }
    public partial class HWVersionInfoRead { }
    public partial interface ILCTFunctionForm { }
    public partial interface ILEDDisplayInfo { }
    public partial class MonitorDisplayType { }
    public partial class NewAdjustLines { }
    public partial class NewSoftSpaceBasicAccessor { }
    public partial class NotifyContent { }
    public partial class OEDiscriptionItem { }
    public partial class PhysicalDisplayInfo { }
    public partial class PointDetectConfig { }
    public partial class ReadVisionInfo { }
    public partial class ReceiveDataEventArgs { }
    public partial class ScanBoardProperty { }
    public partial class ScreenInfoAccessor { }
    public partial class ScreenInfoChangedEventArgs { }
    public partial class ScreenPortAddrInfo { }
    public partial class ScreenRequestParam { }
    public partial class SendAcquisitionConfigEventArgs { }
    public partial class SendHWConfigEventArgs { }
    public partial class SenderInfo { }
    public partial class SenderInherentCallBackInfo { }
    public partial class SenderModulationInfo { }
    public partial class SenderModulationInfoAccessor { }
    public partial class SenderModulationInfoChangedEventArgs { }
    public partial class SenderProperty { }
    public partial class SenderPropertyAccessor { }
    public partial class SenderRedundancyInfo { }
    public partial class SpecifySendScannerData { }
    public partial class StartDetectScanBdEventArgs { }
    public partial class SystemParameterConfig { }
    public partial class TimePointDetectInfo { }
    public partial class UpdateUserMessageEventArgs { }
    public delegate void UpdateUserMessageEventHandler(object sender, UpdateUserMessageEventArgs e);
    public partial class VersionCont { }
    public partial class VersionItem { }
    public partial class VersionStatisticalInfo { }
    public partial class WriteDataStruct { }
}
namespace Nova.LCT.GigabitSystem.Common.HardwareInfo { public partial class HardwareInfo { } }
namespace Nova.LCT.GigabitSystem.CommonInfoAccessor { public partial class CommonInfoCompeleteArgs { } }
namespace Nova.LCT.GigabitSystem.HWConfigAccessor { public partial class ScanBoardProgramVersion { } }
namespace Nova.LCT.GigabitSystem.HWPointDetect { public partial class DetectConfigParams { } }
namespace Nova.LCT.GigabitSystem.DataBase { public partial class ModuleCabinetDataBase { } }
namespace Nova.LCT.GigabitSystem.Common { public partial class UserLoginInfo { } public partial class SaveDataToHWInfo { } public partial class NotificationObject { } public partial class PicturePrestoreConfig { } public partial class ConstValue { } }
namespace Nova.LCT.GigabitSystem.Common { public partial class SerialPortMatch { } }
namespace Nova.LCT.Message.Client { public partial class LCTServerNetProxy : LCTServerMessageProxy { } }
namespace Nova.Net.Udp { public partial class UdpPeer { } }
