/*
 * Holds color gamut settings as plain auto-properties: an on/off flag and a coverage value for
 * each of the BT709, BT2020, DCI-P3 and custom gamuts, plus a byte array of configuration data for
 * the hardware.
 */
namespace ColorMessageCommon {
    public class ColorEnable {
        // 是否開啟BT709色域
        public bool IsBT709Enable { get; set; }

        // 是否開啟BT2020色域
        public bool IsBT2020Enable { get; set; }

        // 是否開啟DCI-P3色域
        public bool IsDCIP3Enable { get; set; }

        // 是否開啟客戶色域
        public bool IsCUSTOMEnable { get; set; }

        // 顯示BT709色域覆蓋值
        public double ColorBT709Cover { get; set; }

        // 顯示BT2020色域覆蓋值
        public double ColorBT2020Cover { get; set; }

        // 顯示DCIP3色域覆蓋值
        public double ColorDCPIP3Cover { get; set; }

        // 顯示客戶色域覆蓋值
        public double ColorCustomCover { get; set; }

        // 傳給硬體的配置數據
        public byte[] CofigData { get; set; }
    }
}
