/*
 * Reads and writes a one-byte heartbeat interval at address 0x0200003F, starting at 60 until
 * FromArray or a caller changes it; FromArray accepts exactly one byte and otherwise leaves the
 * interval unchanged.
 */
namespace Monitor.HWAccesser.Common.SmartBright
{
    public class HeartbeatHW : IHWInteract
    {
        public byte HeartbeatInterval;

        public HeartbeatHW()
        {
            HeartbeatInterval = 60;
        }

        public bool FromArray(byte[] data)
        {
            if (data == null || data.Length!=1)
            {
                return false;
            }

            this.HeartbeatInterval = data[0];

            return true;
        }

        public HWReadDate GetReadData()
        {
            return new HWReadDate(0x0200003Fu, 1);
        }

        public HWWriteDate GetWriteData()
        {
            var writeData = new byte[] { (byte)HeartbeatInterval };
            return new HWWriteDate(0x0200003Fu, writeData);
        }
    }
}
