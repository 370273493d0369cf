/*
 * Backs a tab page holding a list of user controls: one card per monitored screen, with the
 * add-card control kept at the end. Cards created through that control are shown, reset, refreshed
 * and registered with the tab service under VMGuid. Removing a card drops its monitor config and
 * its registration. Each read of a card's view model goes through Dispatcher.Invoke, so these
 * methods can run off the UI thread.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Communicate.Commands;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Models;
using Monitor.View.TotalStateControls.BasicsControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace Monitor.View.TotalStateControls
{
    /// <summary>
    /// UC_TabItemContent.xaml 的交互逻辑，DataContext 为 UC_TabItemContentViewModel
    /// </summary>
    public partial class UC_TabItemContent : UserControl
    {
        public UC_TabItemContent()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// 控制面板页
    /// </summary>
    public class UC_TabItemContentViewModel : ViewModelBase
    {
        /// <summary>
        /// Key passed to the tab service with every card added or removed on this page.
        /// </summary>
        public string VMGuid { get; set; }
        private MonitorConfigConvert monitorConfigConvert = new MonitorConfigConvert();
        private TabItemService realTimeCardService = TabItemService.GetInstance();
        private ICommandParamsDispatch command;
        public delegate void ShowScreenDetailHandle(ScreenAddress screenAddr);
        public event ShowScreenDetailHandle ShowScreenDetailEvent;
        public ObservableCollection<UserControl> PartList
        {
            get { return _partList; }
            set { SetProperty(ref _partList, value, () => PartList); }
        }
        /// <summary>
        /// 实时卡集合
        /// </summary>
        private ObservableCollection<UserControl> _partList = new ObservableCollection<UserControl>();

        private UC_CardAdd _addControl = new UC_CardAdd();
        public UC_CardAdd AddControl
        {
            get { return _addControl; }
            set { SetProperty(ref _addControl, value, () => AddControl); }
        }

        public UC_TabItemContentViewModel()
        {
            // The add control starts as the only item, and AddScreenCardToUI keeps it last by
            // inserting at Count - 1; e.g. with two cards plus the add control (Count 3), a new
            // card goes to index 2.
            _partList.Add(_addControl);
            AddControl.AddCardEvent += AddNewCard;
            // Resolved once here and used by AddScreenCardToUI to request a refresh of each newly
            // added screen.
            command = GetService<ICommandParamsDispatch>();
        }

        /// <summary>
        /// 更新屏数据
        /// </summary>
        /// <param name="screenCardInfo"></param>
        public void AddScreenCardToUI(ScreenCardInfo screenCardInfo)
        {
            // Only monitor cards are shown; other card types are ignored.
            if (screenCardInfo.CardType == MainCardType.Monitor)
            {
                var screenPart = GetNewScreenPart();
                if (PartList.Contains(AddControl))
                    PartList.Insert(PartList.Count - 1, screenPart);
                else
                    PartList.Add(screenPart);
                var scanViewMode = Dispatcher.Invoke(() =>
                { return (screenPart.DataContext as ScreenPartViewMode); });
                scanViewMode.ScreenAddress = screenCardInfo.Screen;
                // Clears the board with no data, then asks for a manual refresh of just this one
                // screen.
                scanViewMode.UpdateBoard(null);
                if (screenCardInfo != null && screenCardInfo.Screen != null)
                {
                    command.ManualRefreshMonitors(new List<ScreenAddress> { screenCardInfo.Screen });
                }
            }
        }
        /// <summary>
        /// Pushes a reading to each card whose screen address equals monitor.Screen by Equals;
        /// cards with no match are untouched, and duplicate cards for one screen all receive it.
        /// </summary>
        public void UpdateScreenMonitorData(ScreenMonitorData monitor)
        {
            PartList.Where(part =>
            {
                if (part is ScreenPart)
                    return true;
                else
                    return false;
            }).Select(part =>
            {
                return Dispatcher.Invoke(() =>
                {
                    return (part as ScreenPart).DataContext as ScreenPartViewMode;
                });
            }).Where(viewMode =>
             {
                 return viewMode.ScreenAddress.Equals(monitor.Screen);
             }).ToList()
            .ForEach(viewMode =>
             {
                 viewMode.UpdateBoard(monitor);
             });
        }
        /// <summary>
        /// Clears every card's board by passing null, the same reset used when a card is first
        /// added.
        /// </summary>
        public void RefreshData()
        {
            PartList.Where(uc =>
            {
                if (uc is BasicsControls.ScreenPart)
                    return true;
                return false;
            })
            .Select(uc =>
            {
                return Dispatcher.Invoke(() =>
                {
                    return (uc.DataContext as BasicsControls.ScreenPartViewMode);
                });
            }).ToList()
            .ForEach(viewModel =>
            {
                viewModel.UpdateBoard(null);
            });
        }
        /// <summary>
        /// Returns each card's screen address in list order, skipping the add control; the query is
        /// deferred, so it reads PartList when enumerated, not when called.
        /// </summary>
        public IEnumerable<ScreenAddress> GetTagScreenAddr()
        {
            return PartList.Where(part =>
            {
                if (part is ScreenPart)
                    return true;
                else
                    return false;
            }).Select(part =>
            {
                return Dispatcher.Invoke(() =>
                {
                    return (part as ScreenPart).DataContext as BasicsControls.ScreenPartViewMode;
                });
            }).Select(viewMode =>
            {
                return viewMode.ScreenAddress;
            }
           );
        }
        /// <summary>
        /// Wires a new card's remove and detail events back to this view model before the card is
        /// placed in the list.
        /// </summary>
        private ScreenPart GetNewScreenPart()
        {
            var screenpart = new ScreenPart();
            screenpart.OnRemoved += OnRemoved;
            screenpart.ScreenDetailEvent += IniteScreenDetail;
            return screenpart;
        }
        /// <summary>
        /// Handler for the add control: shows the card first, then records it under VMGuid.
        /// </summary>
        private void AddNewCard(ScreenCardInfo info)
        {
            AddScreenCardToUI(info);
            realTimeCardService.AddScreenCard(VMGuid, info);
        }
        /// <summary>
        /// Removes the sender from the list; for a card, its address is then read from its view
        /// model to delete its monitor config and unregister it using a matching monitor-type info.
        /// </summary>
        private void OnRemoved(object sender, EventArgs e)
        {
            var sp = sender as UserControl;
            PartList.Remove(sp);
            if (sp is ScreenPart)
            {
                var screenAddr = Dispatcher.Invoke(() =>
                {
                    return (sp.DataContext as ScreenPartViewMode).ScreenAddress;
                });
                monitorConfigConvert.RemoveMonitorConfig(screenAddr);
                realTimeCardService.RemoveScreenCard(VMGuid,
                  new ScreenCardInfo { CardType = MainCardType.Monitor, Screen = screenAddr });
            }
        }
        /// <summary>
        /// Forwards a card's detail request outward; does nothing when no one subscribes.
        /// </summary>
        private void IniteScreenDetail(ScreenAddress screenAddr)
        {
            ShowScreenDetailEvent?.Invoke(screenAddr);
        }
    }
}
