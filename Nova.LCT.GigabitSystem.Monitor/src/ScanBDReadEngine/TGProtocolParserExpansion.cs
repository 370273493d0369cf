/*
 * Decodes temperature, humidity and voltage from a block read at the start of the scanner's
 * monitor data area. Each field's byte offset is its register address minus the block's base
 * address, and multi-byte fields are joined little-endian. Bit 0x80 of each field marks the value
 * as valid, and the low seven bits carry the value.
 */
using Nova.LCT.GigabitSystem.Common;
using Nova.Equipment.Protocol.TGProtocol;

namespace ScanBDReadEngine
{
    /// <summary>
    /// 解析字节数组数据的类
    /// </summary>
    static class TGProtocolParserExpansion
    {
        /// <summary>
        /// 0x7F keeps the seven value bits, 0x80 tests the valid flag, and 0x01 tests the
        /// temperature sign bit.
        /// </summary>
        private static int DeleteValidParamter = 0x7F;
        private static int MonitorValueValidParamter = 0x80;
        private static int DeleteSymbolsParamter = 0x01;
        /// <summary>
        /// 根据接收卡读取的数据，解析出监控数据
        /// </summary>
        /// <param name="monitorData">待解析数据</param>
        public static bool ParseMonitorDataByBytes(byte[] monitorData
            , out ValueInfo tempInfoInScanCard
            , out ValueInfo humidityInfoInScanCard
            , out ValueInfo voltageInfoInScanCard )
        {
            // The out values are created before the length check, so callers get non-null
            // ValueInfo objects even when this returns false for null or fewer than 4 bytes.
            // Example: validity byte 0x81 with code 50 gives valid, 50 × 0.5 = 25, then −25
            // because bit 0 is set; a voltage byte of 0xB2 (178) gives valid and (178 & 0x7F) ×
            // 0.1 = 5.0.
            tempInfoInScanCard = new ValueInfo();
            humidityInfoInScanCard = new ValueInfo();
            voltageInfoInScanCard = new ValueInfo();

            if (monitorData == null || monitorData.Length < 4)
            {
                return false;
            }

            int tempValid = 0;
            int tempCode = 0;
            int tmpi = 0; //临时变量

            tmpi = (int)(AddressMapping.Scanner_TempInfoOfScanCardhAddr - AddressMapping.Scanner_AllMonitorDataAddr);
            ParseDataByLength(monitorData, tmpi, AddressMapping.Scanner_TempValidOfScanCardOccupancy, out tempValid);
            ParseDataByLength(monitorData, tmpi + AddressMapping.Scanner_TempValidOfScanCardOccupancy, AddressMapping.Scanner_TempValueOfScanCardOccupancy, out tempCode);
            tempInfoInScanCard.IsValid = InfoIsValid(tempValid); //温度传感器是否有效
            tempInfoInScanCard.Value = (float)tempCode * 0.5f;
            // Bit 0 of the temperature validity field marks the reading as negative.
            if ((tempValid & DeleteSymbolsParamter) == 1)
            {
                tempInfoInScanCard.Value = -tempInfoInScanCard.Value;
            }

            int humidityValue = 0; //湿度数据区
            tmpi = (int)(AddressMapping.Scanner_HumiOfScanCardAddr - AddressMapping.Scanner_AllMonitorDataAddr);
            ParseDataByLength(monitorData, tmpi, AddressMapping.Scanner_HumiOfScanCardOccupancy, out humidityValue);
            humidityInfoInScanCard.IsValid = InfoIsValid(humidityValue);
            // Humidity uses the low seven bits as the value with no scaling.
            humidityInfoInScanCard.Value = (humidityValue & DeleteValidParamter);

            int voltageValue = 0; //电压数据区
            tmpi = (int)(AddressMapping.Scanner_VoltageOfScanCardAddr - AddressMapping.Scanner_AllMonitorDataAddr);
            ParseDataByLength(monitorData, tmpi, AddressMapping.Scanner_VoltageOfScanCardOccupancy, out voltageValue);
            voltageInfoInScanCard.IsValid = InfoIsValid(voltageValue);
            voltageInfoInScanCard.Value = (voltageValue & DeleteValidParamter) * 0.1f;
            
            return true;
        }

        /// <summary>
        /// 根据高一位是否为1判断value是否有效
        /// </summary>
        private static bool InfoIsValid(int data)
        {
            // True only when bit 0x80 is set; for 0x7F it returns false.
            if ((data & MonitorValueValidParamter) == MonitorValueValidParamter)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Little-endian join: each later byte is shifted 8 bits further left, so bytes {0x34,
        /// 0x12} with length 2 give 0x1234. A length of 0 leaves data at 0.
        /// </summary>
        private static void ParseDataByLength(byte[] dataBytes, int beginIdnex, int dataLength, out int data)
        {
            data = 0;
            int index = 0;
            for (int i = 0; i < dataLength; i++)
            {
                data += dataBytes[i + beginIdnex] << index;
                index += 8;
            }
        }
    }
}
