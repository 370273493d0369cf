/*
 * Identifies a sender card by COM and sender index, with a master/slave model that defaults to
 * Master. Equals, GetHashCode and the == and != operators all compare the same three values, so
 * instances compare by value and can serve as dictionary keys.
 */
using System;

namespace Monitor.HWAccesser.Common
{
    /// <summary>
    /// 对发送卡操作的表示
    /// </summary>
    public class SenderAddress
    {
        public const byte Sender_Broadcast_Index = 255;

        public string Com { get; set; }

        public byte SenderIndex { get; set; }

        public MasterSlaveModel SlaveModel { get; set; }

        public SenderAddress(string com,byte senderIndex)
        {
            this.Com = com;
            this.SenderIndex = senderIndex;
            this.SlaveModel = MasterSlaveModel.Master;
        }

        public override string ToString()
        {
            return string.Format("{0}-{1}", Com, SenderIndex);
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a SenderAddress, null included, is unequal.
            if ((object)this == null ||obj == null|| !(obj is SenderAddress))
            {
                return false;
            }
            SenderAddress comparer = obj as SenderAddress;
            // string.Equals treats two null Com values as equal.
            if (string.Equals(this.Com, comparer.Com) && this.SenderIndex == comparer.SenderIndex
                 && this.SlaveModel == comparer.SlaveModel)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hash built from Com, SenderIndex and SlaveModel, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // Example: Com null and SenderIndex 3 give 0*31+3 = 3, then 3*31 plus the SlaveModel
            // hash.
            int hash = (Com == null) ? 0 : Com.GetHashCode();
            hash = hash * 31 + SenderIndex;
            hash = hash * 31 + SlaveModel.GetHashCode();
            return hash;
        }

        public static bool operator == (SenderAddress lhs,SenderAddress rhs)
        {
            // Casting to object avoids calling this operator again; two nulls are equal, a null
            // lhs with a non-null rhs is not, and a null rhs is handled by Equals.
            if ((object)lhs == null)
            {
                if ((object)rhs == null)
                {
                    return true;
                }
                return false;
            }
            return lhs.Equals(rhs);
        }

        public static bool operator != (SenderAddress lhs, SenderAddress rhs)
        {
            return !(lhs == rhs);
        }
    }
}
