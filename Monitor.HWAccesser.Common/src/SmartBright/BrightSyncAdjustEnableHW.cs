/*
 * Reads and writes the one-byte enable flag for automatic brightness correction at address
 * 0x0200004E. GetReadData and GetWriteData target the same address, and FromArray turns the byte
 * read back into Enable, so a write followed by a read round-trips.
 */
namespace Monitor.HWAccesser.Common.SmartBright
{
    public partial class BrightSyncAdjustEnableHW : IHWInteract
    {
        /// <summary>
        /// 是否启用亮度自动校正
        /// </summary>
        public bool Enable;

        /// <summary>
        /// 默认不启用
        /// </summary>
        public BrightSyncAdjustEnableHW()
        {
            this.Enable = false;
        }

        public BrightSyncAdjustEnableHW(bool enable)
        {
            this.Enable = enable;
        }

        public bool FromArray(byte[] data)
        {
            // Anything but exactly one byte is rejected, and Enable keeps its previous value.
            if (data == null || data.Length != 1)
            {
                return false;
            }

            // Only 0xA8 means enabled, so a read of 0x01 gives Enable false.
            if (data[0] == 0xA8)
            {
                this.Enable = true;
            }
            else
            {
                this.Enable = false;
            }

            return true;
        }

        public HWReadDate GetReadData()
        {
            var addr = 0x0200004Eu;
            ushort readLength = 1;

            return new HWReadDate(addr, readLength);
        }

        /// <summary>
        /// 0xA8 enables the correction; FromArray reads any other byte as disabled.
        /// </summary>
        public HWWriteDate GetWriteData()
        {
            return new HWWriteDate(0x0200004Eu, new byte[] { (byte)(this.Enable ? 0xA8 : 0x00) });
        }
    }
}
