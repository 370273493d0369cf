/*
 * Reads and writes red, green, blue and V brightness bytes at AddressMapping.RGBBrightnessAddr, in
 * the same order for writing and for parsing. The constructor copies the red value into VValue.
 */
using System;

namespace Monitor.HWAccesser.Common.SmartBright
{
    public class RGBVBrightHW : IHWInteract
    {
        public byte RValue;

        public byte GValue;

        public byte BValue;

        public byte VValue;

        public RGBVBrightHW(byte rValue, byte gValue, byte bValue)
        {
            this.RValue = rValue;
            this.GValue = gValue;
            this.BValue = bValue;
            this.VValue = rValue;
        }

        public HWReadDate GetReadData()
        {
            return new HWReadDate(Nova.Equipment.Protocol.TGProtocol.AddressMapping.RGBBrightnessAddr, (UInt16)Nova.Equipment.Protocol.TGProtocol.AddressMapping.RGBBrightnessOccupancy);
        }

        public HWWriteDate GetWriteData()
        {
            // The byte order here must match the indices FromArray reads: R at 0, G at 1, B at 2,
            // V at 3.
            var writeData = new byte[] { RValue, GValue, BValue, VValue };
            return new HWWriteDate(Nova.Equipment.Protocol.TGProtocol.AddressMapping.RGBBrightnessAddr, writeData);
        }

        public bool FromArray(byte[] data)
        {
            // The buffer length must equal RGBBrightnessOccupancy; on a mismatch all four values
            // keep their old contents.
            if (data == null || data.Length != Nova.Equipment.Protocol.TGProtocol.AddressMapping.RGBBrightnessOccupancy)
            {
                return false;
            }

            this.RValue = data[0];
            this.GValue = data[1];
            this.BValue = data[2];
            this.VValue = data[3];

            return true;
        }
    }
}
