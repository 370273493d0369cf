/*
 * Carries one function card operation: where the card is, which peripheral index and type it
 * targets, and the raw data bytes.
 */
namespace Monitor.HWAccesser.Common
{
    public class FunctionCardOperateInfo
    {
        public FunctionCardLoction Location
        {
            get;
            set;
        }

        public byte PeripheralIndex//传感器索引号
        {
            get;
            set;
        }

        public byte PeripheralType//传感器类型
        {
            get;
            set;
        }

        public byte[] Data
        {
            get;
            set;
        }
    }
}
