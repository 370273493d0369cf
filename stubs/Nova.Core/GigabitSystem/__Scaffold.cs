// TEMP scaffold
namespace Nova.LCT.GigabitSystem.Common
{
   
   
    public partial class CardPositionInfo { }
   
    public partial class CoefUploadCompletedEventArgs { }
    public partial class CoefUploadPercentChangedEventArgs { }
    public partial class CoefUploadProcessingEventArgs { }
   
   
    public partial class CompletedLoadProgramProgressEventArgs { }
    public partial class CompletedMcuResultEventArgs { }
    public partial class CorrectionEnterParam { }
   
   
   
   
   
   
   
   
   
    public partial class HWVersionInfoRead { }
   
   
   
   
   
   
   
   
    public partial class ReadVisionInfo { }
   
   
   
   
   
   
    public partial class SenderInfo { }
   
   
   
   
   
   
   
   
   
   
   
    public partial class UpdateUserMessageEventArgs { }
    public delegate void UpdateUserMessageEventHandler(object sender, UpdateUserMessageEventArgs e);
    public partial class VersionCont { }
    public partial class VersionItem { }
    public partial class VersionStatisticalInfo { }
   
}
namespace Nova.LCT.GigabitSystem.CommonInfoAccessor { }
namespace Nova.LCT.GigabitSystem.HWConfigAccessor { public partial class ScanBoardProgramVersion { } }
namespace Nova.LCT.GigabitSystem.Common { public partial class PicturePrestoreConfig { } }
