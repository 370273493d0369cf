/*
 * Builds a multi-select screen checklist from the system screen list returned by
 * IMonitorDBManagerService. Each screen becomes a ListItem, disabled when the shared
 * TabItemService already has that address. The two commands keep SelectedScreenList, which holds
 * screen names, in step with the checkbox clicks. Select All adds only enabled items.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Core;
using Monitor.View.Converter;
using Monitor.View.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Monitor.View.ComponentAdd
{
    public class UC_ScreenListViewModel : ViewModelBase
    {
        /// <summary>
        /// The shared TabItemService instance. It is used only to find out which screens already
        /// exist.
        /// </summary>
        TabItemService realTimeCardService = TabItemService.GetInstance();
        /// <summary>
        /// Holds item Text, which is the screen name, not the address. The Contains checks keep
        /// each name in the list at most once.
        /// </summary>
        public List<string> SelectedScreenList { get; set; } = new List<string>();

        public UC_ScreenListViewModel()
        {
            var screens = GetService<IMonitorDBManagerService>().GetSystemScreenInfos();
            // When the service returns null, ScreenList stays null, and SelectAllCheckbox returns
            // early for that case.
            if (screens != null)
            {
                ScreenList = new List<ListItem>();
                foreach (var item in screens)
                {
                    bool exist = realTimeCardService.ScreenExist(item.Address);                    
                    // Screens that already have a view are added disabled, and Select All skips
                    // them.
                    ScreenList.Add(new ListItem(false, item.Address, !exist));
                }
            }
        }

        private List<ListItem> _ScreenList;

        public List<ListItem> ScreenList
        {
            get { return _ScreenList; }
            set { SetProperty(ref _ScreenList, value); }
        }

        #region 命令

        public ICommand AllSelected
        {
            get
            {
                // Each read builds a new command that can always execute.
                return new RelayCommand<object>(SelectAllCheckbox, arg => true);
            }
        }

        public ICommand ItemSelected
        {
            get
            {
                return new RelayCommand<object>(SelectItemCheckbox, arg => true);

            }
        }

        #endregion

        #region 事件处理

        private void SelectAllCheckbox(object obj)
        {
            if (ScreenList == null)
            {
                return;
            }
            // The parameter is expected to be a boxed bool; any other type is ignored.
            if (obj is bool)
            {
                bool isSelected = (bool)obj;

                // A false argument leaves every item and SelectedScreenList unchanged, so clearing
                // Select All does not uncheck anything.
                if (isSelected == true)
                {                    
                    ScreenList.ForEach(item =>
                    {
                        if (!item.IsEnable)
                        {
                            return;
                        }
                        item.IsSelected = true;

                        if (!this.SelectedScreenList.Contains(item.Text))
                        {
                            this.SelectedScreenList.Add(item.Text);
                        }
                    });
                }                
            }
        }

        private void SelectItemCheckbox(object obj)
        {
            if (obj == null)
            {
                return;
            }

            // The item's current IsSelected decides whether its Text is added or removed. Both
            // branches check membership first, so repeated clicks cause no duplicates and no
            // failed removals.
            var item = obj as ListItem;
            if (item.IsSelected == true)
            {
                if (!this.SelectedScreenList.Contains(item.Text))
                {
                    this.SelectedScreenList.Add(item.Text);
                }
            }
            else
            {                
                if (this.SelectedScreenList.Contains(item.Text))
                {
                    this.SelectedScreenList.Remove(item.Text);
                }
            }
        }

        #endregion
    }
}
