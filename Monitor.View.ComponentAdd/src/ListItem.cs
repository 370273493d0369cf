/*
 * A bindable checklist row for one screen. It holds the ScreenAddress, shows its Name as Text, and
 * raises change notifications for IsSelected and IsEnable through SetProperty, so bound checkboxes
 * follow whenever a view model flips them.
 */
using Monitor.BLL.Common;
using Monitor.View.Core;

namespace Monitor.View.ComponentAdd
{
    public class ListItem : ViewModelBase
    {
        public bool _isEnable = true;

        /// <summary>
        /// Text is copied from addr.Name once. Replacing ScreenAddress later does not update Text,
        /// and addr must not be null.
        /// </summary>
        public ListItem(bool isSelected, ScreenAddress addr, bool enable)
        {
            IsSelected = isSelected;
            Text = addr.Name;
            ScreenAddress = addr;
            IsEnable = enable;
        }

        bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        public string Text { get; set; }

        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                SetProperty(ref _isEnable, value);
            }
        }

        /// <summary>
        /// 屏ID
        /// </summary>
        public ScreenAddress ScreenAddress { get; set; }
    }
}
