// Stand-in for the maker's assistant library (Nova.LCT.GigabitSystem.Assistant): records the
// receiving-card tools build their reads and parameter files from.
namespace Nova.LCT.GigabitSystem.Assistant
{
    /// <summary>One region to read: a 32-bit address split into halves, its length, tag and timeout.</summary>
    public class ReadDataStruct
    {
        public ushort RegisterHighAddr { get; set; }
        public ushort RegisterLowAddr { get; set; }
        public int DataLengh { get; set; }
        public string Tag { get; set; }
        public int TimeOut { get; set; }

        public ReadDataStruct(uint address, int dataLength, string tag, int timeOut)
        {
            RegisterHighAddr = (ushort)(address >> 16);
            RegisterLowAddr = (ushort)address;
            DataLengh = dataLength;
            Tag = tag;
            TimeOut = timeOut;
        }
    }

    /// <summary>One record of a receiving-card parameter file: where its bytes go and the delay after.</summary>
    public class ScanBdRecordNoSendParams
    {
        public uint ScanBdAddr { get; set; }
        public byte[] ParamsData { get; set; }
        public int DelayMillisecond { get; set; }
    }
}
