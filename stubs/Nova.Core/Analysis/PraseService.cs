// Stand-in for the maker's packet analysis library (AnalysisThirdGeneration): names a package by
// direction, card and register address for the package log.
namespace AnalysisThirdGeneration
{
    public enum DeviceType
    {
        Sender = 0,
        ScanDB = 1,
        FunctionCard = 2,
        Splitter = 3
    }

    public enum NotifyTypes
    {
        Null,
        Analysis_Along,
        Analysis_ReadData,
        Analysis_ReadFile,
        Analysis_ReadMemData,
        Analysis_WriteData,
        Analysis_WriteFile,
        Analysis_WriteMemData
    }

    public class PraseService
    {
        /// <summary>request 0 describes the request, any other value the reply.</summary>
        public string ParseOneGetPackageDescription(int request, int packageType, int deviceType, int highAddr, int lowAddr)
        {
            return string.Format("{0}{1}{2}:0x{3:X4}{4:X4}", request == 0 ? "请求" : "应答", packageType == 0 ? "读" : "写",
                (DeviceType)deviceType, highAddr, lowAddr);
        }
    }
}
