/*
 * Keeps the tab pages of the monitoring main view and the commands that add, select, delete,
 * rename and refresh them. At construction, pages are rebuilt from the tab records in
 * TabItemService. Each add, delete and name save is written back to that service by GUID and
 * title. Screen-list and monitor-data events from the monitor database service are passed on to
 * each page's content view model. A page's request to show screen details is forwarded through
 * JumpScreenDetailEvent. Selection is exclusive: selecting one page clears SelcetBtn on every
 * other page.
 */
using Log4NetLibrary;
using Monitor.BLL.Common;
using Monitor.BLL.Communicate;
using Monitor.BLL.Communicate.Commands;
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Dialog;
using Monitor.View.Models;
using Monitor.View.TotalStateControls;
using Monitor.View.TotalStateControls.BasicsControls;
using Monitor.View.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Monitor.Manager.BasicsControls
{
	public class UC_MainTabViewMode : ViewModelBase
	{
		/// <summary>
		/// 屏体ID<===>屏体配置实体 转换
		/// </summary>
		private MonitorConfigConvert monitorConfigConvert = new MonitorConfigConvert();

		private ICommandParamsDispatch commandParamsDispatch;   //屏体实时状态命令
		private IMonitorDBManagerService monitorDBManagerService;
		private TabItemService realTimeCardService = TabItemService.GetInstance();
		private ILogService LogManager = new LogFactory().CreateLog("UC_MainTabViewMode");
		private string defaultStr;
		/// <summary>
		/// Upper bound on pages; OnAddClick does nothing once 16 exist.
		/// </summary>
		private readonly int MaxItemCount = 16;

		private ObservableCollection<TabItem> _tabItems = new ObservableCollection<TabItem>();

		private TabItem _selectedTabItem;

		public TabItem SelectedTabItem
		{
			get { return _selectedTabItem; }
			set { SetProperty(ref _selectedTabItem, value); }
		}

		public ObservableCollection<TabItem> TabItems
		{
			get { return _tabItems; }
			set { SetProperty(ref _tabItems, value); }
		}

		public UC_MainTabViewMode()
		{
			defaultStr = GetResource("HomePageStr", "首页");
			monitorDBManagerService = GetService<IMonitorDBManagerService>();
			// Handlers are attached before the first manual refresh is requested, so results that
			// refresh raises reach this view model. Pages are then restored from the saved
			// records.
			InitEvent();
			commandParamsDispatch = GetService<ICommandParamsDispatch>();
			commandParamsDispatch.ManualRefreshMonitor();
			InitUIData();
		}

		private void InitUIData()
		{
			realTimeCardService.TabItemDTOs.ForEach(item =>
			{
				var t = CreateTabItem(item);
				TabItems.Add(t);
			});
			if (TabItems.Count > 0)
			{
				// After restore, the first page becomes the selected one.
				OnStateBtnClicked(TabItems[0]);
			}
		}

		private void InitEvent()
		{
			monitorDBManagerService.OnSystemScreenReadComplate += SystemScreenChangeComplete;
			// Removing before adding keeps this handler from being attached twice to the same
			// service instance.
			monitorDBManagerService.OnReceiveScreenMonitor -= ReceiveScreenMonitorComplete;
			monitorDBManagerService.OnReceiveScreenMonitor += ReceiveScreenMonitorComplete;
		}

		#region 新建卡片命令

		public ICommand AddClicked
		{
			get
			{
				// Each get builds a new command whose CanExecute is always true; the other
				// commands here follow the same pattern.
				return new RelayCommand<object>(OnAddClick, arg => { return true; });
			}
		}

		private void OnAddClick(object obj)
		{
			if (TabItems?.Count >= MaxItemCount)
			{
				return;
			}
			AddNewTabItem();
		}

		#endregion 新建卡片命令

		#region 删除卡片命令

		public ICommand DeleteClicked
		{
			get
			{
				return new RelayCommand<object>(OnDeleteClicked, arg => { return true; });
			}
		}

		private void OnDeleteClicked(object obj)
		{
			var t = (TabItem)obj;
			TabItems.Remove(t);
			// The saved record is removed by GUID and title.
			realTimeCardService.Remove(t.GuidStr, t.TitleName);

			// Each screen card on the deleted page also has its monitor configuration removed by
			// screen address. This expects the DataContext of each ScreenPart to be a
			// ScreenPartViewMode.
			t.ContentViewModel?
				.PartList?
				.Where(item => item is ScreenPart)
				.ToList()
				.ForEach(item => monitorConfigConvert.RemoveMonitorConfig(((ScreenPartViewMode)item.DataContext).ScreenAddress));

			// After a delete, the first remaining page is selected, or the selection is cleared
			// when no pages are left.
			if (TabItems.Count > 0)
			{
				OnStateBtnClicked(TabItems[0]);
			}
			else
			{
				SelectedTabItem = null;
			}
		}

		#endregion 删除卡片命令

		#region Tab选择按钮命令

		public ICommand ButtonClicked
		{
			get
			{
				return new RelayCommand<object>(OnStateBtnClicked, arg => { return true; });
			}
		}

		private void OnStateBtnClicked(object obj)
		{
			var btn = (TabItem)obj;
			SelectedTabItem = btn;
			// Sets SelcetBtn true only on the chosen page and false on all others, comparing by
			// reference.
			TabItems.ToList().ForEach(item => item.SelcetBtn = (item == SelectedTabItem));
		}

		#endregion Tab选择按钮命令

		#region 保存名称

		public ICommand SaveNameCommand => new RelayCommand<object>(SaveName, arg => true);

		private void SaveName(object obj)
		{
			var tabItem = (TabItem)obj;
			string invalidMessage;
			// An invalid title shows an error and leaves IsEdited true, so the page stays in edit
			// mode and nothing is saved.
			if (!tabItem.IsValid(out invalidMessage))
			{
				NovaMessageBox.Show($"输入无效！{invalidMessage}", DialogTypeEnum.Error);
				return;
			}
			tabItem.IsEdited = false;
			realTimeCardService.UpdateName(tabItem.GuidStr, tabItem.TitleName);
		}

		#endregion 保存名称

		public event JumpScreenDetailHandle JumpScreenDetailEvent;

		/// <summary>
		/// 跳转屏体实时状态详情
		/// </summary>
		/// <param name="screenAddr"></param>
		private void EnterScreenDetailControl(ScreenAddress screenAddr)
		{
			JumpScreenDetailEvent?.Invoke(screenAddr);
		}

		#region 刷新数据

		/// <summary>
		/// 刷新数据(点击刷新按钮)
		/// </summary>
		public void RefreshData()
		{
			TabItems.ToList().ForEach(item =>
			{
				item?.ContentViewModel.RefreshData();
			});
		}

		#endregion 刷新数据

		#region 监听系统结果变更消息

		public ICommand RefreshClicked => new RelayCommand<object>(RefreshCommand, arg => true);

		private void RefreshCommand(object obj)
		{
			commandParamsDispatch.ManualRefreshMonitor();
		}

		private void SystemScreenChangeComplete(object sender, MonitorDBScreenReadComplateEventArgs e)
		{
			var systemScreenInfoList = e.Screens;
			//如果屏幕数为空，则直接返回（所有屏体掉线的情况）
			if (systemScreenInfoList == null || systemScreenInfoList.Count == 0)
			{
				// An empty or null list is only logged. Processing continues, so every screen card
				// is then marked Collapsed because none can match.
				LogManager.Info("收到屏体变更消息，内容为空(所有屏体掉线)");
			}

			/*遍历TabItems -> 获取UC_TabItemContentViewModel -> 获取ScreenPartViewMode -> 若未在systemScreenInfoList匹配上则更改_haveScreen状态*/
			TabItems
				.Where(item => item?.ContentViewModel?.PartList?.Count > 0)
				.Select(item => item.ContentViewModel)
				.ToList()
				.ForEach(mode =>
				{
					mode.PartList
					.Where(part => part is ScreenPart)
					.Select(part => Dispatcher.Invoke(() => part.DataContext as ScreenPartViewMode))
					.ToList()
					.ForEach(viewMode =>
					{
						// A card matches when a reported screen's Address equals the card's
						// ScreenAddress.
						var screenAddress = systemScreenInfoList?
							.FirstOrDefault(c => c.Address.Equals(viewMode.ScreenAddress));
						//匹配上
						if (screenAddress != null)  //_haveScreen 默认Visible
						{
							viewMode.HaveScreen = System.Windows.Visibility.Visible;
							// Matched cards are shown again and their board is refreshed with a
							// null argument.
							viewMode.UpdateBoard(null);   //屏体状态刷新(变更——>离线)
						}
						else
						{
							viewMode.HaveScreen = System.Windows.Visibility.Collapsed;
						}
					});
				});
		}

		#endregion 监听系统结果变更消息

		#region ReceiveScreenMonitorComplete监听屏体状态变更广播

		/// <summary>
		/// 接收屏体变更广播
		/// </summary>
		private void ReceiveScreenMonitorComplete(object sender, MonitorDBReceiveScreenMonitorDataEventArgs e)
		{
			var monitorData = e.Monitor;

			LogManager.LogMethodDebug("ReceiveScreenMonitorComplete:", monitorData);
			// Null data is logged as a warning and ignored.
			if (monitorData == null)
			{
				LogManager.Warn("ReceiveScreenMonitorComplete中读取屏体为空");
				return;
			}

			// Every page's content view model receives the same monitor data.
			TabItems
				.Select(item => item.ContentViewModel)
				.ToList()
				.ForEach(viewMode =>
				{
					//遍历所有tabItem内容信息，更新屏体监控数据
					viewMode.UpdateScreenMonitorData(monitorData);
				});
		}

		#endregion ReceiveScreenMonitorComplete监听屏体状态变更广播

		/// <summary>
		/// Builds a page wired to this view model's commands and detail event. Without a record, it
		/// gets a generated unique name and a new GUID. With a record, its GUID, title and screen
		/// cards are restored. VMGuid is copied last, so the content view model carries the page's
		/// final GUID.
		/// </summary>
		private TabItem CreateTabItem(TabItemDTO dto = null)
		{
			var tabItem = new TabItem();
			tabItem.SelectCommand = ButtonClicked;
			tabItem.RefreshCommand = RefreshPageClicked;
			tabItem.DeleteCommand = DeleteClicked;
			tabItem.RenameCommand = RenamePageClicked;
			tabItem.SaveNameCommand = SaveNameCommand;
			tabItem.ContentViewModel.ShowScreenDetailEvent += new UC_TabItemContentViewModel.ShowScreenDetailHandle(EnterScreenDetailControl);
			if (dto == null)
			{
				tabItem.TitleName = GetNewTabItemName();
				tabItem.GuidStr = Guid.NewGuid().ToString();
			}
			else
			{
				tabItem.GuidStr = dto.Guid;
				tabItem.TitleName = dto.TitleName;
				dto.ScreenCardList.ForEach(item =>
				{
					tabItem.ContentViewModel.AddScreenCardToUI(item);
				});
			}
			tabItem.ContentViewModel.VMGuid = tabItem.GuidStr;
			return tabItem;
		}

		private void AddNewTabItem()
		{
			// The new page is added and selected before its GUID and title are saved to the
			// service.
			var n = this.GetNewTabItem();
			TabItems.Add(n);
			OnStateBtnClicked(n);
			realTimeCardService.Add(n.GuidStr, n.TitleName);
		}

		private TabItem GetNewTabItem()
		{
			var retItem = this.CreateTabItem();
			return retItem;
		}

		private string GetNewTabItemName()
		{
			// Starts from the current page count and steps upward until no saved record has that
			// title. For example, with 2 pages and a saved title of defaultStr+"2", the result is
			// defaultStr+"3". Only the service's records are checked, not TabItems.
			int idx = TabItems.Count;
			string tabItemName = defaultStr + idx;
			var oldstandardpds = realTimeCardService.TabItemDTOs;
			if (oldstandardpds != null)
			{
				while (oldstandardpds.Find(c => c.TitleName == tabItemName) != null)
				{
					idx++;
					tabItemName = defaultStr + idx;
				}
			}
			return tabItemName;
		}

		#region  单屏刷新

		/// <summary>
		/// 单屏刷新
		/// </summary>
		public ICommand RefreshPageClicked => new RelayCommand<object>(RefreshPageDataSetting, arg => true);

		/// <summary>
		/// 刷新命令
		/// </summary>
		/// <param name="obj"></param>
		private void RefreshPageDataSetting(object obj)
		{
			var btn = (TabItem)obj;
			if (btn.ContentViewModel != null)
			{
				// Gathers the page's screen addresses and requests a refresh for them only when at
				// least one exists.
				var list = btn.ContentViewModel.GetTagScreenAddr().ToList();

				if (list?.Count > 0)
				{
					commandParamsDispatch.ManualRefreshMonitors(list);
				}
			}
		}

		#endregion  单屏刷新

		#region  重命名

		/// <summary>
		/// 重命名
		/// </summary>
		public ICommand RenamePageClicked => new RelayCommand<object>(RenamePageDataSetting, arg => true);

		/// <summary>
		/// 改名命令
		/// </summary>
		/// <param name="obj"></param>
		private void RenamePageDataSetting(object obj)
		{
			var btn = (TabItem)obj;
			// Puts the page into edit mode; SaveName ends it after validation.
			btn.IsEdited = true;
		}

		#endregion  重命名

		public delegate void JumpScreenDetailHandle(ScreenAddress screenAddr);
	}
}
