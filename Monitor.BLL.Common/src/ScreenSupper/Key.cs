/*
 * Compares and hashes three values through EqualityComparer<T>.Default, so two keys built
 * separately from equal parts find the same dictionary entry or group.
 */
using System.Collections.Generic;

namespace Monitor.BLL.Common.ScreenSupper
{
    /// <summary>
    /// 组合键：三个值都相等时两个键相等，可用于分组和字典
    /// </summary>
    public class Key<T1, T2, T3>
    {
        public T1 Item1 { get; private set; }

        public T2 Item2 { get; private set; }

        public T3 Item3 { get; private set; }

        public Key(T1 item1, T2 item2, T3 item3)
        {
            this.Item1 = item1;
            this.Item2 = item2;
            this.Item3 = item3;
        }

        public override bool Equals(object obj)
        {
            // The as cast makes null, objects of other types and keys with different type
            // arguments compare unequal.
            var other = obj as Key<T1, T2, T3>;
            return other != null
                && EqualityComparer<T1>.Default.Equals(this.Item1, other.Item1)
                && EqualityComparer<T2>.Default.Equals(this.Item2, other.Item2)
                && EqualityComparer<T3>.Default.Equals(this.Item3, other.Item3);
        }

        public override int GetHashCode()
        {
            // The hash is (h1 * 31 + h2) * 31 + h3, and a null part hashes as 0 under the default
            // comparer. The private setters keep the hash stable while the key is stored in a
            // dictionary.
            int hash = EqualityComparer<T1>.Default.GetHashCode(this.Item1);
            hash = hash * 31 + EqualityComparer<T2>.Default.GetHashCode(this.Item2);
            return hash * 31 + EqualityComparer<T3>.Default.GetHashCode(this.Item3);
        }
    }
}
