/*
 * View model for the screen detail view. It shows one button per configured screen alongside the
 * topology view model of the selected screen. InitilizeControl builds the buttons from
 * ScreenInfoConverter and then selects the requested screen. A topology view model is created once
 * per screen address and cached, until the back command disposes all of them and raises
 * JumpBackEvent.
 */
using Monitor.BLL.Common;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Models;
using Monitor.View.RealtimeMonitor.NewTopology;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Monitor.Manager.BasicsControls
{
	public class UC_ScreenTabViewMode : ViewModelBase
	{
		private readonly ScreenInfoConverter screenInfoConverter;
		private ObservableCollection<CloseableButtonOption> _menuItems;
		private BaseTopologyViewModel _tpologyViewModel;

		public event JumpBackHandle JumpBackEvent;

		private Dictionary<ScreenAddress, BaseTopologyViewModel> viewModelCach = new Dictionary<ScreenAddress, BaseTopologyViewModel>();

		#region public Property

		public UC_ScreenTabViewMode()
		{
			screenInfoConverter = new ScreenInfoConverter();
		}

		public ObservableCollection<CloseableButtonOption> MenuItems
		{
			get { return _menuItems; }
			set { SetProperty(ref _menuItems, value); }
		}

		public BaseTopologyViewModel TopologyViewModel
		{
			get { return _tpologyViewModel; }
			set { SetProperty(ref _tpologyViewModel, value); }
		}

		#endregion public Property

		public void InitilizeControl(ScreenAddress screenAddr)
		{
			var screenInfoList = screenInfoConverter.GetConfigedScreenInfo();
			// With no configured list, MenuItems keeps its previous value and nothing is selected.
			if (screenInfoList == null)
			{
				return;
			}
			MenuItems = new ObservableCollection<CloseableButtonOption>();
			for (var i = 0; i < screenInfoList.Count; i++)
			{
				var model = new CloseableButtonOption();
				model.ScreenAddress = screenInfoList[i].ScreenAddress;
				model.ID = screenInfoList[i].ScreenAddress.ScreenGuid;
				model.Name = screenInfoList[i].ScreenAddress.Name;
				model.ResourceKey = "RealState";//屏体监控界面标识
				// Every button shares one command, whose handler casts its parameter to
				// ScreenAddress.
				model.Command = ButtonClicked;
				MenuItems.Add(model);
			}
			OnStateBtnClicked(screenAddr);
		}

		#region 按钮点击命令

		/// <summary>
		/// 按钮点击命令
		/// </summary>
		public ICommand ButtonClicked => new RelayCommand<object>(OnStateBtnClicked, arg => true);

		private void OnStateBtnClicked(object obj)
		{
			var address = (ScreenAddress)obj;
			// Exceptions from the selection update, such as MenuItems still being null, are
			// swallowed and leave TopologyViewModel unchanged. The cast above is outside the try.
			try

			{
				// Marks as selected only the button whose ScreenAddress == the requested address.
				MenuItems.ToList().ForEach(bt => bt.Selected = (bt.ScreenAddress == address));
				TopologyViewModel = GetDataContextFromCach(address);
			}
			catch (Exception)
			{ }
		}

		private BaseTopologyViewModel GetDataContextFromCach(ScreenAddress screenAddr)
		{
			BaseTopologyViewModel model;
			// Lookup uses ScreenAddress equality. The first visit builds a view model and runs
			// ScreenTopologyShow; later visits reuse the cached instance.
			if (viewModelCach.ContainsKey(screenAddr))
			{
				model = viewModelCach[screenAddr];
			}
			else
			{
				model = new BaseTopologyViewModel();
				model.ScreenTopologyShow(screenAddr);
				viewModelCach[screenAddr] = model;
			}
			return model;
		}

		#endregion 按钮点击命令

		#region 返回到屏体卡片

		/// <summary>
		/// 返回按钮命令
		/// </summary>
		public ICommand BackClicked => new RelayCommand<object>(OnBackBtnClicked, arg => true);

		private void OnBackBtnClicked(object obj)
		{
			// Every cached view model is disposed and the cache emptied, so the next visit builds
			// fresh ones before the view jumps back.
			foreach (var tmp in viewModelCach.Values)
			{
				tmp.Dispose();
			}
			viewModelCach.Clear();
			JumpBackEvent?.Invoke();
		}

		#endregion 返回到屏体卡片

		public delegate void JumpBackHandle();
	}
}
