/*
 * Holds a name and email address for one receiver, with a Clone that returns a new instance built
 * from the same two values.
 */
using System;
using Nova.LCT.GigabitSystem.Common;

namespace Nova.GigabitController
{
    /// <summary>
    /// 接收者信息
    /// </summary>
    [Serializable]
    public class ReceiverInfo : ICloneable
    {
        private string _name = string.Empty;
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get { return this._name; } set { this._name = value; } }

        private string _emailAddr = string.Empty;
        /// <summary>
        /// 地址
        /// </summary>
        public string EmailAddr { get { return this._emailAddr; } set { this._emailAddr = value; } }

        public ReceiverInfo(string name, string emailAddr)
        {
            this._name = name;
            this._emailAddr = emailAddr;
        }

        /// <summary>
        /// This constructor chains to the two-argument one with empty strings, so a default
        /// instance has no null fields, although the setters still accept null.
        /// </summary>
        public ReceiverInfo() : this(string.Empty, string.Empty) { }

        /// <summary>
        /// 克隆对象
        /// </summary>     
        public object Clone()
        {
            // The clone is built through the constructor, so it is a distinct object; its strings
            // are shared, which cannot cause trouble because strings are immutable.
            ReceiverInfo cloneObj = new ReceiverInfo(this._name, this._emailAddr);
            return cloneObj;
        }
    }


}
