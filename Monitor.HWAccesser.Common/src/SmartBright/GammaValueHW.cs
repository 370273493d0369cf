/*
 * Reads, writes and parses the one-byte gamma setting through the IHWInteract trio. GetReadData
 * and GetWriteData both take their address from GetGammaAddress, keyed on GammaMode, which only a
 * constructor sets. FromArray fills GammaValue from one reply byte.
 */
using Nova.Equipment.Protocol.TGProtocol;
using System;

namespace Monitor.HWAccesser.Common.SmartBright
{
    /// <summary>
    /// Single-byte gamma value, stored at an address that depends on GammaMode.
    /// </summary>
    public class GammaValueHW : IHWInteract
    {
        public GammaMode GammaMode { get; private set; }

        public byte GammaValue;

        /// <summary>
        /// GammaValue stays 0 until set by FromArray or by the other constructor.
        /// </summary>
        public GammaValueHW(GammaMode gammaMode)
        {
            this.GammaMode = gammaMode;
        }

        public GammaValueHW(GammaMode gammaMode, byte gammaValue)
        {
            this.GammaMode = gammaMode;
            this.GammaValue = gammaValue;
        }

        public HWReadDate GetReadData()
        {
            uint address;
            Int32 readlength;

            // readlength is always 1 here, so every read asks for one byte.
            GetGammaAddress(out address, out readlength);

            return new HWReadDate(address, (UInt16)readlength);
        }

        public HWWriteDate GetWriteData()
        {
            uint address;
            Int32 readlength;

            GetGammaAddress(out address, out readlength);

            // The length from GetGammaAddress is not used on write; the payload is always the one
            // stored byte.
            var writeData = new byte[] { this.GammaValue };
            return new HWWriteDate(address, writeData);
        }

        public bool FromArray(byte[] data)
        {
            // Any reply not exactly one byte long is rejected and leaves GammaValue unchanged.
            if (data == null || data.Length != 1)
            {
                return false;
            }

            this.GammaValue = data[0];

            return true;
        }

        /// <summary>
        /// 获取Gamma值地址
        /// </summary>
        void GetGammaAddress(out uint address, out  Int32 readlength)
        {
            readlength = 1;
            GammaMode gammaMode = this.GammaMode;
            switch (gammaMode)
            {
                case GammaMode.Gamma10Bit:
                    address = AddressMapping.Sender_10bitGammaValueAddr;
                    break;

                case GammaMode.Gamma12Bit:
                    address = AddressMapping.Sender_12bitGammaValueAddr;
                    break;

                case GammaMode.Gamma8Bit:
                // Unknown modes fall back to the 8-bit address, as GammaTableHW also does.
                default:
                    address = AddressMapping.GammaAddr;
                    break;
            }
        }
    }
}
