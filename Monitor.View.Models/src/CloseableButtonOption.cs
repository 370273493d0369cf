/*
 * A tab button for one screen, with a label, a resource key and a command. The view sees later
 * changes to Selected, but not later changes to the other properties.
 */
using Monitor.BLL.Common;
using Monitor.View.Core;
using System.Windows.Input;

namespace Monitor.View.Models
{
    /// <summary>
    /// 屏体页签按钮；只有 Selected 发出变更通知
    /// </summary>
    public class CloseableButtonOption : ViewModelBase
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string ResourceKey { get; set; }
        public ScreenAddress ScreenAddress { get; set; }
        public ICommand Command { get; set; }

        private bool _selected;
        public bool Selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value); }
        }
    }
}
