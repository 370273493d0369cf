/*
 * Describe a single hardware read (address and byte count) or write (address and bytes), each with
 * a timeout. The constructors without a timeout argument fill in
 * CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT.
 */
using System;

namespace Monitor.HWAccesser.Common
{
    public struct HWReadDate
    {
        public UInt32 Address;

        /// <summary>
        /// UInt16 caps one read at 65535 bytes; callers such as GammaTableHW cast their Int32
        /// lengths down to fit.
        /// </summary>
        public UInt16 Readlength;

        public Int32 TimeOut;

        public HWReadDate(UInt32 address, UInt16 readlength, Int32 timeOut)
        {
            this.Address = address;
            this.Readlength = readlength;
            this.TimeOut = timeOut;
        }

        public HWReadDate(UInt32 address, UInt16 readlength)
        {
            this.Address = address;
            this.Readlength = readlength;
            this.TimeOut = Nova.LCT.GigabitSystem.Common.CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT;
        }
    }

    /// <summary>
    /// A default instance, as new HWWriteDate() gives, has Address 0, WriteData null and TimeOut 0.
    /// </summary>
    public struct HWWriteDate
    {
        public UInt32 Address;

        public byte[] WriteData;

        public Int32 TimeOut;

        public HWWriteDate(UInt32 address, byte[] writeData)
        {
            this.Address = address;
            this.WriteData = writeData;
            this.TimeOut = Nova.LCT.GigabitSystem.Common.CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT;
        }

        public HWWriteDate(UInt32 address, byte[] writeData, Int32 timeOut)
        {
            this.Address = address;
            this.WriteData = writeData;
            this.TimeOut = timeOut;
        }
    }
}
