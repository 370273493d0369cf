/*
 * Reads and writes the global brightness as a single byte at AddressMapping.GlobalBrightnessAddr.
 * The write sends only GlobalValue; FromArray accepts a buffer only when its length equals
 * GlobalBrightnessOccupancy, and keeps its first byte.
 */
using Nova.Equipment.Protocol.TGProtocol;
using System;


namespace Monitor.HWAccesser.Common.SmartBright
{
    public class GlobalBrightHW : IHWInteract
    {
        public byte GlobalValue;

        /// <summary>
        /// GlobalValue stays 0 until it is set or read back.
        /// </summary>
        public GlobalBrightHW()
        {
        }

        public GlobalBrightHW(byte globalValue)
        {
            this.GlobalValue = globalValue;
        }

        public HWReadDate GetReadData()
        {
            return new HWReadDate(AddressMapping.GlobalBrightnessAddr, (UInt16)AddressMapping.GlobalBrightnessOccupancy);
        }

        public HWWriteDate GetWriteData()
        {
            var writeData = new byte[] { this.GlobalValue };
            return new HWWriteDate(AddressMapping.GlobalBrightnessAddr, writeData);
        }

        public bool FromArray(byte[] data)
        {
            if (data == null || data.Length != AddressMapping.GlobalBrightnessOccupancy)
            {
                return false;
            }

            this.GlobalValue = data[0];

            return true;
        }
    }
}
