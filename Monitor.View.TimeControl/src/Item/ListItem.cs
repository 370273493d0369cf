/*
 * A bindable option with a display title, an integer value and a checked flag. Equality, hash code
 * and sort order all depend only on Value, so two items with the same Value but different titles
 * or check states count as the same item.
 */
using Monitor.View.Core;
using System;

namespace Monitor.View.TimeControl.Item
{
    public class ListItem : ViewModelBase, IComparable
    {
        public int CompareTo(object obj)
        {
            // A null or non-ListItem argument returns -1, which places this item before it.
            var item = obj as ListItem;
            if (item == null)
            {
                return -1;
            }

            if (Value > item.Value)
            {
                return 1;
            }
            else if (Value < item.Value)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        public override bool Equals(object obj)
        {
            var item = obj as ListItem;
            if (item == null)
            {
                return false;
            }

            // Title and IsChecked are ignored. This is what lets Hour.Equals in the duplicate
            // check treat separately created hour items with the same number as equal.
            return Value.Equals(item.Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        private string title;
        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                SetProperty(ref title, value);
            }
        }

        private int value;
        public int Value
        {
            get
            {
                return value;
            }

            set
            {
                SetProperty(ref this.value, value);
            }
        }

        private bool isChecked;
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                SetProperty(ref isChecked, value);
            }
        }
    }
}
