/*
 * Holds one color's gamma table and maps it to a hardware address and byte length chosen by
 * GammaMode and GammaPart through AddressMapping. Reads request exactly that length; writes pack
 * each Int32 entry into two little-endian bytes; FromArray accepts only a buffer of that length
 * and unpacks it into entries. GetGammaAddress is the single place the address and length are
 * chosen, so all three operations stay consistent.
 */
using Nova.Equipment.Protocol.TGProtocol;
using System;

namespace Monitor.HWAccesser.Common.SmartBright
{
    public partial class GammaTableHW : IHWInteract
    {
        public GammaMode GammaMode;

        public GammaPart GammaPart;

        /// <summary>
        /// Null until set by the three-argument constructor or by FromArray; GetWriteData needs it
        /// non-null.
        /// </summary>
        public Int32[] GammeTable;

        public GammaTableHW(GammaMode gammaMode, GammaPart gammaPart)
        {
            this.GammaPart = gammaPart;
            this.GammaMode = gammaMode;
        }

        public GammaTableHW(GammaMode gammaMode, GammaPart gammaPart, Int32[] gammeTable)
        {
            this.GammaMode = gammaMode;
            this.GammaPart = gammaPart;
            this.GammeTable = gammeTable;
        }

        public HWReadDate GetReadData()
        {
            uint address;
            Int32 readlength;

            GetGammaAddress(out address, out readlength);

            // The Int32 occupancy is cast to UInt16 because HWReadDate takes a UInt16 length.
            return new HWReadDate(address, (UInt16)readlength);
        }

        public HWWriteDate GetWriteData()
        {
            uint address;
            Int32 readlength;

            GetGammaAddress(out address, out readlength);

            // Only two bytes per entry are written, so values above 0xFFFF lose their high bits.
            var writeData = GetGammeTableByte(this.GammeTable);

            return new HWWriteDate(address, writeData);
        }

        public bool FromArray(byte[] data)
        {
            if (data == null)
            {
                return false;
            }
            uint address;
            Int32 readlength;

            GetGammaAddress(out address, out readlength);

            // The length must match the occupancy for the current mode and part exactly; on a
            // mismatch GammeTable is left unchanged.
            if (data.Length != readlength)
            {
                return false;
            }

            this.GammeTable = FromGammeTableByte(data);

            return true;
        }

        private byte[] GetGammeTableByte(Int32[] gammeTable)
        {
            var writeData = new byte[gammeTable.Length * 2];
            var writeIndex = 0;
            for (int i = 0; i < gammeTable.Length; i++)
            {
                // Example: entry 0x0345 (837) is written as 0x45, then 0x03.
                writeData[writeIndex] = (byte)gammeTable[i];
                writeIndex++;
                writeData[writeIndex] = (byte)(gammeTable[i] >> 8);
                writeIndex++;
            }
            return writeData;
        }

        /// <summary>
        /// The reverse of GetGammeTableByte: every two little-endian bytes give one entry.
        /// </summary>
        private Int32[] FromGammeTableByte(byte[] data)
        {
            // An odd final byte has no partner and is dropped by the integer division.
            var gammeTable = new Int32[data.Length / 2];
            for (int i = 0; i < gammeTable.Length; i++)
            {
                // Entries read back lie from 0 to 65535, since only two bytes are combined.
                gammeTable[i] = data[2 * i] | (data[2 * i + 1] << 8);
            }
            return gammeTable;
        }

        void GetGammaAddress(out uint address, out Int32 readlength)
        {
            // Unknown modes fall to the 8-bit addresses, and any part other than B or G, RGB
            // included, to the red ones.
            GammaMode gammaMode = this.GammaMode;
            GammaPart gammaPart = this.GammaPart;
            switch (gammaMode)
            {
                // The 10-bit tables have their own addresses but reuse the 12-bit occupancy
                // values, so both modes expect the same read length.
                case GammaMode.Gamma10Bit:

                    if (gammaPart == GammaPart.B)
                    {
                        address = AddressMapping.Sender_Blue10GammaTableAddr;
                        readlength = AddressMapping.Sender_BlueGammaTableOccupancy;
                    }
                    else if (gammaPart == GammaPart.G)
                    {
                        address = AddressMapping.Sender_Green10GammaTableAddr;
                        readlength = AddressMapping.Sender_GreenGammaTableOccupancy;
                    }
                    else
                    {
                        address = AddressMapping.Sender_Red10GammaTableAddr;
                        readlength = AddressMapping.Sender_RedGammaTableOccupancy;
                    }
                    break;

                case GammaMode.Gamma12Bit:

                    if (gammaPart == GammaPart.B)
                    {
                        address = AddressMapping.Sender_BlueGammaTableAddr;
                        readlength = AddressMapping.Sender_BlueGammaTableOccupancy;
                    }
                    else if (gammaPart == GammaPart.G)
                    {
                        address = AddressMapping.Sender_GreenGammaTableAddr;
                        readlength = AddressMapping.Sender_GreenGammaTableOccupancy;
                    }
                    else
                    {
                        address = AddressMapping.Sender_RedGammaTableAddr;
                        readlength = AddressMapping.Sender_RedGammaTableOccupancy;
                    }
                    break;

                // The 8-bit tables use the AddressMapping entries without the Sender_ prefix.
                case GammaMode.Gamma8Bit:
                default:
                    if (gammaPart == GammaPart.B)
                    {
                        address = AddressMapping.BlueGammaTableAddr;
                        readlength = AddressMapping.BlueGammaTableOccupancy;
                    }
                    else if (gammaPart == GammaPart.G)
                    {
                        address = AddressMapping.GreenGammaTableAddr;
                        readlength = AddressMapping.GreenGammaTableOccupancy;
                    }
                    else
                    {
                        address = AddressMapping.RedGammaTableAddr;
                        readlength = AddressMapping.RedGammaTableOccupancy;
                    }
                    break;
            }
        }
    }
}
