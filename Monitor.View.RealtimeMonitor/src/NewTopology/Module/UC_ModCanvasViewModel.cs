/*
 * Bindable state for a module canvas: the list of module rectangle view models to draw and the
 * width and height of the area they occupy. Each property setter goes through SetProperty so bound
 * views are notified.
 */
using System.Collections.ObjectModel;
using Monitor.View.Core;

namespace Monitor.View.RealtimeMonitor.NewTopology.Module
{
    public class UC_ModCanvasViewModel : ViewModelBase
    {
        /// <summary>
        /// 单个模组的展示列表
        /// </summary>
        public ObservableCollection<UC_ModuleRectViewModel> ModuleRectList
        {
            get { return _moduleRectList; }
            set { SetProperty(ref _moduleRectList, value, () => ModuleRectList); }
        }

        /// <summary>
        /// Starts as an empty list rather than null, so items can be added before any list is
        /// assigned. Adding items raises only CollectionChanged; assigning a new list through the
        /// setter raises the property change.
        /// </summary>
        ObservableCollection<UC_ModuleRectViewModel> _moduleRectList = new ObservableCollection<UC_ModuleRectViewModel>();

        /// <summary>
        /// 模组展示区域的宽度
        /// </summary>
        public double ModWidth
        {
            get { return _modWidth; }
            set { SetProperty(ref _modWidth, value, () => ModWidth); }
        }

        /// <summary>
        /// 模组展示区域的高度
        /// </summary>
        public double ModHeight
        {
            get { return _modHeight; }
            set { SetProperty(ref _modHeight, value, () => ModHeight); }
        }

        double _modWidth;

        double _modHeight;
    }
}
