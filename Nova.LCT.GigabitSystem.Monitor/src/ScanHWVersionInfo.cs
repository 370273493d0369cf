/*
 * Result item that carries the scanner's software and hardware version text as one string.
 */
namespace Nova.LCT.GigabitSystem.Monitor
{ 
    /// <summary>
    /// 扫描板软、硬件版本号
    /// </summary>
    public class ScanHWVersionInfo: ScanBDMonitorItemBase
    {

        public ScanHWVersionInfo() : base(ScanBDReadTypes.ScannerHWVersionInfo)
        { }

        public string HWVersionInfo { get; set; }
    }
}
