/*
 * Reads the global brightness from the standard brightness address but writes it, together with a
 * per-sender port selection, as one payload to address 0x02400000. SendPorts maps each sender
 * index to the output ports that should take the value; GetWriteData packs these into a three-byte
 * header plus four bytes per sender.
 */
using System;
using System.Collections.Generic;

using Nova.Equipment.Protocol.TGProtocol;

namespace Monitor.HWAccesser.Common.SmartBright
{
    public class GlobalBrightByScreenHW : IHWInteract
    {
        /// <summary>
        /// 全局亮度：0~254
        /// </summary>
        public byte GlobalValue;
        /// <summary>
        /// 需要设置屏体下的发送下标
        /// </summary>
        public Dictionary<byte, List<byte>> SendPorts;

        public GlobalBrightByScreenHW(byte globalValue, Dictionary<byte, List<byte>> sendPorts)
        {
            this.SendPorts = sendPorts;
            this.GlobalValue = globalValue;
        }

        public HWReadDate GetReadData()
        {
            return new HWReadDate(AddressMapping.GlobalBrightnessAddr, (UInt16)AddressMapping.GlobalBrightnessOccupancy);
        }

        public HWWriteDate GetWriteData()
        {
            // With no senders a default HWWriteDate is returned: Address 0, WriteData null,
            // TimeOut 0.
            if (this.SendPorts == null || this.SendPorts.Count == 0)
            {
                return new HWWriteDate();
            }

            int sendPortCount = this.SendPorts.Count;

            // Layout: value, sender count low and high byte, then per sender its index low and
            // high byte, a mask for ports 0 to 7 and a mask for ports 8 and up.
            var writeData = new byte[3 + 4 * sendPortCount];
            writeData[0] = this.GlobalValue;
            writeData[1] = (byte)sendPortCount;
            writeData[2] = (byte)(sendPortCount >> 8);

            int i = 0;
            foreach (var item in this.SendPorts)
            {
                byte sendIndex = item.Key;
                writeData[3 + 4 * i] = sendIndex;
                // The key is a byte, so this high byte is always 0.
                writeData[3 + 4 * i + 1] = (byte)(sendIndex >> 8);
                writeData[3 + 4 * i + 2] = 0;
                writeData[3 + 4 * i + 3] = 0;
                // Each port list must be non-null. Example: value 200 with {1: [0, 3, 9]} gives
                // 200, 1, 0, 1, 0, 0x09, 0x02, since ports 0 and 3 set bits 0 and 3 and port 9
                // sets bit 1 of the high mask.
                for (int j = 0; j < item.Value.Count; j++)
                {
                    var port = item.Value[j];
                    if (port >= 8)
                    {
                        writeData[3 + 4 * i + 3] |= (byte)(1 << (port - 8));
                    }
                    else
                    {
                        writeData[3 + 4 * i + 2] |= (byte)(1 << port);
                    }

                }
                i++;
            }

            return new HWWriteDate(0x02400000u, writeData);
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
