/*
 * Locates a function card by COM connection, sender index, port index and function index, with a
 * connection flag; Clone returns a new instance holding the same five values.
 */
using System;

namespace Monitor.HWAccesser.Common
{
    public class FunctionCardLoction:ICloneable
    {
        public bool IsConnetCom { get; set; }

        public string Com { get; set; } //连接点

        public byte SenderIndex { get; set; }

        public byte PortIndex { get; set; }

        public ushort FunctionIndex { get; set; }//连接了发送卡的功能卡ID

        public object Clone()
        {
            return new FunctionCardLoction() { IsConnetCom = this.IsConnetCom, Com = this.Com, FunctionIndex = this.FunctionIndex, PortIndex = this.PortIndex, SenderIndex = this.SenderIndex };
        }
    }
}
