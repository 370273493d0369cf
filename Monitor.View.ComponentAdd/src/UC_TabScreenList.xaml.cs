/*
 * Lets the user pick one main screen and one backup screen. The control's code-behind only
 * restyles its two slot buttons. The view model loads the system screens and disables those
 * TabItemService already holds. isMainTab decides which slot a checkbox pick fills. Switching
 * slots re-evaluates every row so the screen held by the other slot cannot be picked. A search box
 * rebuilds a filtered view over the same ListItem objects, and ToMonitorConfigModel packs the
 * chosen names and the main address.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Monitor.BLL.Common;
using Monitor.View.Core;
using Monitor.BLL.Service.MonitorDB;
using System.Collections.ObjectModel;
using System.Linq;
using Monitor.View.Converter;
using Monitor.View.Models;

namespace Monitor.View.ComponentAdd
{
    /// <summary>
    /// UC_TabScreenList.xaml 的交互逻辑
    /// </summary>
    public partial class UC_TabScreenList : UserControl
    {
        public UC_TabScreenList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The button whose Name matches the sender gets the selected corner style, and the other
        /// button gets the plain style.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            List<Button> btns = new List<Button>()
            {
                MainRcvBtn,
                BackupRcvBtn
            };

            btns.ForEach(bt =>
            {
                if (bt.Name == btn.Name)
                {
                    bt.SetResourceReference(StyleProperty, "CornerButton_Big_Selected");
                }
                else
                {
                    bt.SetResourceReference(StyleProperty, "CornerButton_Big");
                }
            });
        }        
    }

    public class UC_TabScreenListViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts true, so picks made before any slot command go to the main screen.
        /// </summary>
        bool isMainTab = true;
        TabItemService realTimeCardService = TabItemService.GetInstance();
        /// <summary>
        /// Addresses of screens that already exist at construction time. Both slot commands keep
        /// these rows disabled whatever they are doing.
        /// </summary>
        List<ScreenAddress> configedScreen = new List<ScreenAddress>();        

        public UC_TabScreenListViewModel()
        {
            var screens = GetService<IMonitorDBManagerService>().GetSystemScreenInfos();
            if (screens != null)
            {
                foreach (var item in screens)
                {
                    bool exist = realTimeCardService.ScreenExist(item.Address);                    
                    if (exist)
                    {
                        configedScreen.Add(item.Address);
                    }                    
                    // _screenList has a field initializer, which runs before the constructor body,
                    // so it is already non-null here.
                    _screenList.Add(new ListItem(false, item.Address, !exist));
                }
            }
        }

        #region 数据模型

        /// <summary>
        /// Set only when a main-slot pick selects an item. Unselecting sets MainScreen to null but
        /// leaves the last address here.
        /// </summary>
        public ScreenAddress MainScreenAddr { get; set; }

        public string MainScreen { get; internal set; }

        public string BackupScreen { get; internal set; }

        #endregion

        #region 参数属性  

        List<ListItem> _screenList = new List<ListItem>();

        public List<ListItem> ScreenList
        {
            get { return _screenList; }
            set { SetProperty(ref _screenList, value); }
        }
        
        private ObservableCollection<ListItem> _screenListFilter;

        public ObservableCollection<ListItem> ScreenListFilter
        {
            // Built lazily from _screenList on first read. It holds the same ListItem objects, so
            // a check made in the filtered view changes the items in ScreenList too.
            get
            {
                if (_screenListFilter == null)
                {
                    _screenListFilter = new ObservableCollection<ListItem>(_screenList);
                }
                return _screenListFilter;
            }
            set { SetProperty(ref _screenListFilter, value); }
        }

        #endregion

        #region 委托事件

        /// <summary>
        /// Raised after each checkbox pick with the name just chosen for the current slot, or with
        /// null when the pick was cleared.
        /// </summary>
        public event SelectScreenHandle SelectScreenEvent;

        public delegate void OnScreenSelectedEventHandler(List<AlarmConfig.AlarmLevel> alarmLevels);

        public event OnScreenSelectedEventHandler OnScreenSelectedEvent;

        public delegate void SelectScreenHandle(string screenName);
       
        #endregion

        #region 命令

        public ICommand ItemSelected
        {
            get
            {
                return new RelayCommand<object>(SelectItemCheckbox, arg => true);
            }
        }

        public ICommand MainScreenClick
        {
            get
            {
                return new RelayCommand<object>(SelectMainScreen, arg => true);
            }
        }

        public ICommand BackupScreenClick
        {
            get
            {
                return new RelayCommand<object>(BackupMainScreen, arg => true);
            }
        }

        public ICommand SearchTextChangedCommand
        {
            get
            {
                return new RelayCommand<object>(SearchTextChanged, arg => true);
            }
        }

        public void SearchTextChanged(object search)
        {
            // Invoke runs the filter synchronously on the UI thread. search must not be null,
            // because ToString is called on it.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (!string.IsNullOrEmpty(search.ToString()))
                {
                    // This is a case-sensitive substring match on Text. Example: "A1" matches
                    // "A1-East" but not "a1-east". Assigning a new collection raises the change
                    // through SetProperty.
                    ScreenListFilter = new ObservableCollection<ListItem>(_screenList.Where(item => item.Text.Contains(search.ToString())));
                }
                else
                {
                    ScreenListFilter = new ObservableCollection<ListItem>(_screenList);
                }
            }));
        }
      
       
        #endregion

        #region 事件处理

        private void SelectItemCheckbox(object obj)
        {
            if (obj != null)
            {
                var item = obj as ListItem;

                // Keeps one selection per slot. The clicked row takes its own IsSelected state,
                // and every other enabled, selected row is cleared. Disabled rows, which are the
                // configured screens or the other slot's screen, keep their state.
                ScreenList.ForEach(cItem =>
                {
                    if (cItem.Text == item.Text)
                    {
                        cItem.IsSelected = item.IsSelected;
                    }
                    else
                    {
                        if (cItem.IsEnable && cItem.IsSelected)
                        {
                            cItem.IsSelected = false;
                        }
                    }
                });


                if (isMainTab == true)
                {
                    if (item.IsSelected == true)
                    {
                        MainScreen = item.Text;
                        // The lookup succeeds because item comes from the same list and Text was
                        // copied from ScreenAddress.Name.
                        MainScreenAddr = ScreenList.FirstOrDefault(r => r.ScreenAddress.Name == MainScreen).ScreenAddress;
                    }
                    else
                    {
                        MainScreen = null;
                    }

                    SelectScreenEvent?.Invoke(MainScreen);
                }
                else
                {
                    if (item.IsSelected == true)
                    {
                        BackupScreen = item.Text;
                    }
                    else
                    {
                        BackupScreen = null;
                    }


                    SelectScreenEvent?.Invoke(BackupScreen);
                }
            }
        }

        /// <summary>
        /// Switches to the main slot and rebuilds the row states from MainScreen and BackupScreen.
        /// This is also where configured screens are re-disabled.
        /// </summary>
        private void SelectMainScreen(object obj)
        {
            isMainTab = true;

            if (ScreenList == null)
            {
                return;
            }

            ScreenList.ForEach(item =>
            {
                if (configedScreen.Find(c => c.Equals(item.ScreenAddress)) != null)
                {
                    item.IsEnable = false;
                }
                else
                {
                    // Example: with MainScreen "S1" and BackupScreen "S2", S1 is checked and
                    // enabled, S2 is unchecked and disabled, and all other unconfigured rows are
                    // unchecked and enabled.
                    if(MainScreen == item.Text)
                    {
                        item.IsSelected = true;
                        item.IsEnable = true;
                    }
                    else if(BackupScreen == item.Text)
                    {
                        item.IsSelected = false;
                        item.IsEnable = false;
                    }
                    else
                    {
                        item.IsSelected = false;
                        item.IsEnable = true;
                    }                    
                }
            });

        }

        private void BackupMainScreen(object obj)
        {
            isMainTab = false;

            if (ScreenList == null)
            {
                return;
            }

            ScreenList.ForEach(item =>
            {
                // Configured screens only have IsEnable set to false; their IsSelected state is
                // left as it is.
                if (configedScreen.Find(c => c.Equals(item.ScreenAddress)) != null)
                {
                    item.IsEnable = false;
                }
                else
                {
                    // This mirrors SelectMainScreen with the roles swapped: the main screen is
                    // locked out and the backup screen shows as checked.
                    if (MainScreen == item.Text)
                    {
                        item.IsSelected = false;
                        item.IsEnable = false;
                    }
                    else if (BackupScreen == item.Text)
                    {
                        item.IsSelected = true;
                        item.IsEnable = true;
                    }
                    else
                    {
                        item.IsSelected = false;
                        item.IsEnable = true;
                    }
                }
            });
        }

        #endregion

        /// <summary>
        /// The backup name goes into the member named BackupSceen. MainScreenAddr may be null if no
        /// main screen was ever picked.
        /// </summary>
        internal MonitorConfig ToMonitorConfigModel()
        {
            return new MonitorConfig
            {
               ScreenAdr = this.MainScreenAddr,
               MainScreen = this.MainScreen,
               BackupSceen = this.BackupScreen
            };
        }
    }
}
