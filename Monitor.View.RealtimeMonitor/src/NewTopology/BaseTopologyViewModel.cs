/*
 * Shows the realtime topology of one selected screen and switches between receiving card, box,
 * module and transfer views, keeping them scaled and updated. ScreenTopologyShow runs a fixed
 * sequence: it loads the screen's monitor config and brightness, draws the sending card list,
 * builds the shared base rectangles and their canvas extent, loads the raw receiving card data,
 * and then shows the receiving card view. Each view's control is built on its first display and
 * cached in userControlDic. It is filled by converting every base rectangle through that type's
 * action in TypeActionDic. Slider changes rescale every view built so far. Events from the monitor
 * database service redraw the sending cards, push receiving card updates into built views, or
 * rebuild everything when the screen is read again.
 */
using Monitor.BLL.Common;
using Monitor.BLL.Service;
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Models;
using Monitor.View.RealtimeMonitor.NewTopology.Box;
using Monitor.View.RealtimeMonitor.NewTopology.Module;
using Monitor.View.RealtimeMonitor.NewTopology.ReceivingCard;
using Monitor.View.RealtimeMonitor.NewTopology.Transfer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Monitor.View.RealtimeMonitor.NewTopology
{
    public class BaseTopologyViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Holds which of the views is shown. TopologyShow sets it through the CurTopologyType
        /// property, so bindings are notified.
        /// </summary>
        public TopologyType _curTopologyType = TopologyType.Rcv;
        private string _screenBrightnessValue = string.Empty;
        private double _sliderValue = 100;
        private string _envirBrightnessValue = string.Empty;
        private bool _sliderEnable = true;

        /// <summary>
        /// Full scale of a brightness reading. Both brightness texts show the raw value over this
        /// number and its percentage of it.
        /// </summary>
        private readonly int maxBrightness = 255;

        /// <summary>
        /// Base rectangles for the current screen, laid out by WarmRetangleViewBase at the current
        /// zoom. Every view type is filled by converting these.
        /// </summary>
        private List<RetangleViewModel> retangleViewBase = new List<RetangleViewModel>();
        private TopologyDataConvert topologyDataConvert = new TopologyDataConvert();
        private MonitorConfigConvert monitorConfigConvert = new MonitorConfigConvert();

        private ScreenAddress curScreenInfo;
        /// <summary>
        /// Number of rectangles BindingWithDoEvents adds between two pumps of the dispatcher. Init
        /// reads it from app settings, and it is static, so all instances share it.
        /// </summary>
        private static int FrequentOfRefreshOnTopologyDisplay;
        /// <summary>
        /// Right and bottom extent of the laid out rectangles. WarmRetangleViewBase resets them to
        /// zero and ResizeRetangleViewModel only raises them; they size each view's canvas.
        /// </summary>
        private double maxX;
        private double maxY;
        /// <summary>
        /// Raw receiving card data of the current screen. RetsetField loads it, and every
        /// conversion in TypeActionDic reads it.
        /// </summary>
        private List<TopologyRcvCard> rcvCardRaw;
        private MonitorConfig curMonitorConfig;
        /// <summary>
        /// One control per view type, created on first display and kept until the screen is read
        /// again. The control's DataContext is that view's model.
        /// </summary>
        private Dictionary<TopologyType, UserControl> userControlDic = new Dictionary<TopologyType, UserControl>();
        /// <summary>
        /// For each view type, converts one base rectangle using rcvCardRaw and adds the result to
        /// that view's TopologyList.
        /// </summary>
        private Dictionary<TopologyType, Action<RetangleViewModel>> TypeActionDic = new Dictionary<TopologyType, Action<RetangleViewModel>>();
        private IMonitorDBManagerService monitorDBManagerService;
        /// <summary>
        /// Control currently displayed, exposed for binding through TopologyContent.
        /// </summary>
        public UserControl topologyContent;

        /// <summary>
        /// Each of these reads the cached control's DataContext, so it is null until that view has
        /// been shown once. The resize and update code skips null views.
        /// </summary>
        private UC_RcvCardTopologyViewModel rcvCardTopologyViewModel { get => GetUCModel<UC_RcvCardTopologyViewModel>(TopologyType.Rcv); }
        private UC_BoxTopologyViewModel boxTopologyViewModel { get => GetUCModel<UC_BoxTopologyViewModel>(TopologyType.Box); }
        private UC_ModuleTopologyViewModel moduleTopologyViewModel { get => GetUCModel<UC_ModuleTopologyViewModel>(TopologyType.Module); }
        private UC_TransferTopologyViewModel transferTopologyViewModel { get => GetUCModel<UC_TransferTopologyViewModel>(TopologyType.Tran); }

        public TopologyType CurTopologyType { get => _curTopologyType; set => SetProperty(ref _curTopologyType, value); }
        public string ScreenBrightnessValue { get => _screenBrightnessValue; set => SetProperty(ref _screenBrightnessValue, value); }
        public UserControl TopologyContent { get => topologyContent; set => SetProperty(ref topologyContent, value); }

        public double SliderValue
        {
            get => _sliderValue;
            set
            {
                // Resizing runs only on a real change, so setting the same value again does no
                // layout work.
                if (_sliderValue != value)
                {
                    SetProperty(ref _sliderValue, value);
                    OnSliderValuesChanged(value);
                }
            }
        }

        private bool _boxConfiged;
        public bool BoxConfiged { get => _boxConfiged; set => SetProperty(ref _boxConfiged, value); }
        public string EnvirBrightnessValue { get => _envirBrightnessValue; set => SetProperty(ref _envirBrightnessValue, value); }

        private UC_SendingCardListViewModel _SendingCardList;
        public UC_SendingCardListViewModel SendingCardList { get => _SendingCardList; set => SetProperty(ref _SendingCardList, value); }
        public bool SliderEnable { get => _sliderEnable; set => SetProperty(ref _sliderEnable, value); }
        private ICommand buttonClick;
        public ICommand ButtonClick
        {
            get
            {
                if (buttonClick == null)
                    buttonClick = new RelayCommand<object>(LeftButtonClick, arg => { return true; });
                return buttonClick;
            }
        }

        public BaseTopologyViewModel()
        {
            // Init must run before BindEvent, because Init fetches the service whose events
            // BindEvent subscribes to.
            Init();
            BindEvent();
        }

        private void OnSliderValuesChanged(double value)
        {
            // The resize is queued on the UI dispatcher and reads SliderValue when it runs, not
            // the passed value, so several quick changes each lay out at the latest zoom. The lock
            // only covers the queuing.
            lock (this)
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    // The slider is a percentage: 150 gives pct 1.5, so a rectangle with default
                    // width 40 and initial left 100 becomes 60 wide at left 150.
                    var pct = SliderValue / 100;
                    ResizeBoxTopologyBySlider(pct);
                    ResizeRcvTopologyBySlider(pct);
                    ResizeModuleTopologyBySlider(pct);
                    ResizeTransferTopologyBySlider(pct);
                    ResizeBaseTopologyBySlider(pct);
                });
        }

        private void ResizeBaseTopologyBySlider(double pct)
        {
            // Unlike ResizeRetangleViewModel, this leaves maxX and maxY untouched, so the base
            // rectangles do not change the canvas extent.
            foreach (var item in retangleViewBase)
            {
                item.TopoWidth = pct * item.DefaultWidth;
                item.TopoHeight = pct * item.DefaultHeight;
                item.Left = item.InitLeft * pct;
                item.Top = item.InitTop * pct;
            }
        }

        private void ResizeTransferTopologyBySlider(double pct)
        {
            if (transferTopologyViewModel == null) return;
            foreach (var item in transferTopologyViewModel.TopologyList)
            {
                ResizeRetangleViewModel(pct, item);
            }
            // Canvas size takes the running maxima, which a larger zoom raises and which are not
            // lowered here.
            transferTopologyViewModel.CanvasWidth = maxX;
            transferTopologyViewModel.CanvasHeight = maxY;
        }

        private void ResizeModuleTopologyBySlider(double pct)
        {
            if (moduleTopologyViewModel == null) return;
            foreach (UC_ModuleRetangleViewModel item in moduleTopologyViewModel.TopologyList)
            {
                ResizeRetangleViewModel(pct, item);
                // Module rectangles inside each box scale from their own initial geometry. The
                // inner canvas then takes the outer rectangle's new size, so both stay in step.
                foreach (UC_ModuleRectViewModel module in item.ModuleCanvasVM.ModuleRectList)
                {
                    module.RectHeight = pct * module.InitHeight;
                    module.RectWidth = pct * module.InitWidth;
                    module.RectLeft = pct * module.InitLeft;
                    module.RectTop = pct * module.InitTop;
                }
                item.ModuleCanvasVM.ModHeight = item.TopoHeight;
                item.ModuleCanvasVM.ModWidth = item.TopoWidth;
            }
            moduleTopologyViewModel.CanvasWidth = maxX;
            moduleTopologyViewModel.CanvasHeight = maxY;
        }

        private void ResizeRcvTopologyBySlider(double pct)
        {
            if (rcvCardTopologyViewModel == null) return;
            foreach (var item in rcvCardTopologyViewModel.TopologyList)
            {
                ResizeRetangleViewModel(pct, item);
            }
            rcvCardTopologyViewModel.CanvasWidth = maxX;
            rcvCardTopologyViewModel.CanvasHeight = maxY;
        }

        /// <summary>
        /// Every size and offset is its stored default or initial value times pct, so repeated
        /// zooms do not compound. The far corner of the result then widens maxX and maxY.
        /// </summary>
        private void ResizeRetangleViewModel(double pct, RetangleViewModel viewMode)
        {
            viewMode.TopoWidth = pct * viewMode.DefaultWidth;
            viewMode.TopoHeight = pct * viewMode.DefaultHeight;
            viewMode.Left = viewMode.InitLeft * pct;
            viewMode.Top = viewMode.InitTop * pct;
            maxX = Math.Max(maxX, viewMode.Left + viewMode.TopoWidth);
            maxY = Math.Max(maxY, viewMode.Top + viewMode.TopoHeight);
        }

        private void ResizeBoxTopologyBySlider(double pct)
        {
            if (boxTopologyViewModel == null) return;
            foreach (var item in boxTopologyViewModel.TopologyList)
            {
                ResizeRetangleViewModel(pct, item);
            }
            boxTopologyViewModel.CanvasWidth = maxX;
            boxTopologyViewModel.CanvasHeight = maxY;
        }

        //CurrentScreenAddress 用于各组件模型之间传递屏体基本信息
        public void ScreenTopologyShow(ScreenAddress screenAddr)
        {
            // Order matters: config and brightness first, then sending cards, then base rectangles
            // and the extents that UsercontrolFactory passes to each view, then rcvCardRaw for
            // filling, and last the receiving card view.
            curScreenInfo = screenAddr;
            ResetScreen();
            DrawSndCard();
            WarmRetangleViewBase();
            RetsetField();
            // A receiving card control is built only if none is cached for that type; otherwise
            // the cached control is shown as it is.
            TopologyShow(TopologyType.Rcv); //切换组件模型重置retangleViewBase。第一加载用户控件TopologyType.Rcv
        }

        private void ResetScreen()
        {
            // ResetUI reads curMonitorConfig, so the config must be loaded first.
            curMonitorConfig = monitorConfigConvert.GetMonitorConfig(curScreenInfo);
            ResetUI();
        }

        /// <summary>
        /// 初始化参数 频率、获取所需服务
        /// </summary>
        private void Init()
        {
            // The service is resolved here because BindEvent and ResetUI both use it.
            monitorDBManagerService = GetService<IMonitorDBManagerService>();
            // A missing or non-numeric setting leaves a default of 5 rectangles per dispatcher
            // pump.
            if (!int.TryParse(ConfigurationManager.AppSettings["FrequentOfRefreshOnTopologyDisplay"], out FrequentOfRefreshOnTopologyDisplay))
            {
                FrequentOfRefreshOnTopologyDisplay = 5;
            }

            //硬件绑定
            TypeActionDic.Add(TopologyType.Box, item => boxTopologyViewModel.TopologyList.Add(item.ToBoxViewModel(rcvCardRaw).ToBoxPowerView()));
            // These lambdas read the view model properties when invoked, so each one works only
            // after TopologyShow has cached that type's control.
            TypeActionDic.Add(TopologyType.Rcv, item => rcvCardTopologyViewModel.TopologyList.Add(item.ToRcvViewModel(rcvCardRaw).ToWorkStatusView(false)));
            // The module conversion also takes the current slider value, so smart modules start at
            // the present zoom.
            TypeActionDic.Add(TopologyType.Module, item => moduleTopologyViewModel.TopologyList.Add(item.ToModuleViewModel(rcvCardRaw).FillSmartModule(SliderValue).ToDefaultView(moduleTopologyViewModel)));
            TypeActionDic.Add(TopologyType.Tran, item => transferTopologyViewModel.TopologyList.Add(item.ToTranViewModel(rcvCardRaw)));
        }

        /// <summary>
        /// 事件绑定
        /// </summary>
        private void BindEvent()
        {
            // Removing the handlers first means a repeated call does not attach each handler
            // twice.
            UnbindEvent();
            monitorDBManagerService.OnSystemScreenReadComplate += MonitorDBManagerService_OnSystemScreenChange;
            monitorDBManagerService.OnReceiveScanBDMonitor += ReceiveScreenMonitorComplete;
            monitorDBManagerService.OnReceiveScreenMonitor += MonitorDBManagerService_OnReceiveScreenMonitor;
            monitorDBManagerService.OnReceiveScreenSenderMonitor += MonitorDBManagerService_OnReceiveScreenSenderMonitor;
            monitorDBManagerService.OnScreenSpotCheakComplate += MonitorDBManagerService_OnScreenSpotCheakComplate;
        }

        private void UnbindEvent()
        {
            // Detaching here lets Dispose stop the service from calling back into this instance.
            monitorDBManagerService.OnSystemScreenReadComplate -= MonitorDBManagerService_OnSystemScreenChange;
            monitorDBManagerService.OnReceiveScanBDMonitor -= ReceiveScreenMonitorComplete;
            monitorDBManagerService.OnReceiveScreenMonitor -= MonitorDBManagerService_OnReceiveScreenMonitor;
            monitorDBManagerService.OnReceiveScreenSenderMonitor -= MonitorDBManagerService_OnReceiveScreenSenderMonitor;
            monitorDBManagerService.OnScreenSpotCheakComplate -= MonitorDBManagerService_OnScreenSpotCheakComplate;
        }
        /// <summary>
        /// Must run before TopologyShow fills a view, because every TypeActionDic action converts
        /// using rcvCardRaw.
        /// </summary>
        private void RetsetField()
        {
            //拿到TopologyRaw 用于后续填充
            rcvCardRaw = topologyDataConvert.GetReceiveCardList(curScreenInfo);
            //格式化TopologyRaw数组 填充模型信息
            topologyDataConvert.AddReceiveCardModelInfo(curScreenInfo, rcvCardRaw);
        }

        private void ResetUI()
        {
            // Whether the loaded config has box configuration, exposed through BoxConfiged.
            BoxConfiged = curMonitorConfig.IfBoxConfiged();
            ScanBDBrightness brightness = monitorDBManagerService.GetSystemScreenBrightness(curScreenInfo);
            // A null reading makes the lifted comparison false, and so does a negative one; both
            // show the Unknown resource text. A value of 128 shows as 128/255 and 50.2%.
            if (brightness?.BrightnessValue >= 0)
                ScreenBrightnessValue = $"{brightness.BrightnessValue}/{maxBrightness}   {brightness.BrightnessValue * 100.0f / maxBrightness:F1}%";
            else
                ScreenBrightnessValue = (string)Application.Current.Resources["Unknown"];

            EnvironmentBrightness envir = monitorDBManagerService.GetSystemScreenEnvironmentBrightness(curScreenInfo);
            // The environment reading follows the same rule: null or negative shows Unknown,
            // otherwise the value over 255 and its percentage.
            if (envir?.Brightness >= 0)
                EnvirBrightnessValue = $"{envir.Brightness}/{maxBrightness}   {envir.Brightness * 100.0f / maxBrightness:F1}%";
            else
                EnvirBrightnessValue = (string)Application.Current.Resources["Unknown"];
        }

        /// <summary>
        /// 初始化 所有组件模型共有属性。初始化填充右侧组件余地及屏体信息 retangleViewBase
        /// </summary>
        private void WarmRetangleViewBase()
        {
            // The extents restart at zero, so a smaller screen does not inherit the previous
            // canvas size.
            retangleViewBase.Clear();
            maxX = maxY = 0;
            List<TopologyRect> baseRectengs = topologyDataConvert.GetTopologyRects(curScreenInfo);
            // An empty rectangle list leaves no base rectangles and zero extents, so every view
            // starts with an empty canvas.
            if (baseRectengs.Count > 0)
            {
                foreach (TopologyRect item in baseRectengs)
                {
                    RetangleViewModel toView = item.ToRetangleViewModel();
                    toView.CurrentScreenAddress = curScreenInfo;
                    // Laid out at the current zoom, so a newly shown screen opens at the slider's
                    // present scale.
                    ResizeRetangleViewModel(SliderValue / 100, toView);
                    maxX = Math.Max(maxX, toView.Left + toView.TopoWidth);
                    maxY = Math.Max(maxY, toView.Top + toView.TopoHeight);
                    retangleViewBase.Add(toView);
                }
            }
        }

        private UC_BoxRetangleViewModel SetBoxTopoContext(UC_BoxRetangleViewModel viewModel)
        {
            if (boxTopologyViewModel.BoxPowerStatus)
            {
                viewModel.ToBoxPowerView();
            }
            else if (boxTopologyViewModel.BoxPowerBackup)
            {
                viewModel.ToPowerBackupView();
            }
            else if (boxTopologyViewModel.SmogStatus)
            {
                viewModel.ToSmokeView();
            }
            else if (boxTopologyViewModel.BoxsDoorStatus)
            {
                viewModel.ToBoxDoorView();
            }
            else if (boxTopologyViewModel.HumidityStatus)
            {
                viewModel.ToHumidityView();
            }
            else if (boxTopologyViewModel.FansStatus)
            {
                viewModel.ToFanView();
            }
            else if (boxTopologyViewModel.MonitorStatus)
            {
                viewModel.ToMonitorView();
            }
            return viewModel;
        }

        /// <summary>
        /// 组件模型切换显示
        /// </summary>
        /// <param name="type"></param>
        private void TopologyShow(TopologyType type = TopologyType.Rcv)
        {
            CurTopologyType = type;
            // A control is built and filled only on the first visit to a type. Later visits swap
            // the cached control back in without refilling it.
            UserControl uc = userControlDic.ContainsKey(type) ? userControlDic[type] : null;
            if (uc == null)
            {
                uc = UsercontrolFactory(type);
                // The control is cached before filling because the TypeActionDic actions find the
                // view model through userControlDic.
                userControlDic[type] = uc;
                TopologyContent = uc;
                //组件填充
                BindingWithDoEvents(FrequentOfRefreshOnTopologyDisplay, type);
            }
            else
            {
                TopologyContent = uc;
            }
        }

        /// <summary>
        /// 用户控件工厂
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private UserControl UsercontrolFactory(TopologyType type)
        {
            UserControl uc = null;
            // Invoke runs synchronously on the UI thread, so the control exists when this returns,
            // even if the call came from another thread. Each view model starts with the current
            // extents and monitor config.
            Application.Current.Dispatcher.Invoke(() =>
            {
                switch (type)
                {
                    case TopologyType.Box:
                        UC_BoxTopologyViewModel boxTopologyViewModel = new UC_BoxTopologyViewModel();
                        boxTopologyViewModel.Init(maxX, maxY, curMonitorConfig);
                        uc = new UC_BoxTopology { DataContext = boxTopologyViewModel };
                        break;
                    case TopologyType.Rcv:
                        UC_RcvCardTopologyViewModel rcvCardTopologyViewModel = new UC_RcvCardTopologyViewModel();
                        rcvCardTopologyViewModel.Init(maxX, maxY, curMonitorConfig);
                        uc = new UC_RcvCardTopology { DataContext = rcvCardTopologyViewModel };
                        break;
                    case TopologyType.Module:
                        uc = new UC_ModuleTopology();
                        UC_ModuleTopologyViewModel moduleTopologyViewModel = new UC_ModuleTopologyViewModel();
                        moduleTopologyViewModel.Init(maxX, maxY, curMonitorConfig);
                        uc.DataContext = moduleTopologyViewModel;
                        break;
                    case TopologyType.Tran:
                        uc = new UC_TransferTopology();
                        UC_TransferTopologyViewModel TransferTopologyViewModel = new UC_TransferTopologyViewModel();
                        TransferTopologyViewModel.Init(maxX, maxY, curMonitorConfig);
                        uc.DataContext = TransferTopologyViewModel;
                        break;
                }
            });
            return uc;
        }

        /// <summary>
        /// 组件模型数据填充，按频率更新UI
        /// </summary>
        /// <param name="freq"></param>
        /// <param name="type"></param>
        private void BindingWithDoEvents(int freq, TopologyType type)
        {
            // Example: with freq 5 and twelve rectangles, the dispatcher is pumped before items 0,
            // 5 and 10, which lets the UI render while the list fills.
            var i = 0;
            retangleViewBase.ForEach(item =>
            {
                if (i++ % freq == 0)//按频率更新UI
                {
                    DoEvents();
                }
                // Each addition is posted to the UI dispatcher rather than run inline, so
                // rectangles reach the list after this loop has queued them.
                WrapSynchronizationContext(() =>
                {
                    TypeActionDic[type].Invoke(item);
                });
            });
        }

        /// <summary>
        /// 获取组件Model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        private T GetUCModel<T>(TopologyType type)
        {
            // Returns default (null for the view model types) when the view has not been built;
            // otherwise returns the control's DataContext cast to T.
            if (userControlDic.ContainsKey(type))
            {
                return (T)userControlDic[type].DataContext;
            }
            return default(T);
        }

        /// <summary>
        /// 包装 SynchronizationContext
        /// </summary>
        /// <param name="action"></param>
        private void WrapSynchronizationContext(Action action)
        {
            // A pool thread installs a dispatcher context for the application dispatcher and posts
            // the action. The action therefore runs later on the UI thread, and the caller returns
            // at once.
            ThreadPool.QueueUserWorkItem(delegate
            {
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(Application.Current.Dispatcher));
                SynchronizationContext.Current.Post(pl => { action.Invoke(); }, null);
            });
        }

        /// <summary>
        /// 处理当前调度队列中的消息
        /// </summary>
        public static void DoEvents()
        {
            // Pushes a nested frame and queues its exit at Background priority. The frame ends
            // only after pending work of higher priority, such as rendering and input, has run on
            // the current thread's dispatcher.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        private static object ExitFrame(object state)
        {
            ((DispatcherFrame)state).Continue = false;
            return null;
        }

        /// <summary>
        /// 绘制左侧发送卡
        /// </summary>
        /// <param name="screenAddress"></param>
        private void DrawSndCard(ScreenAddress screenAddress = null)
        {
            // A null address falls back to curScreenInfo. A null card list keeps the sending cards
            // already shown.
            List<TopologySdrCard> sdrCards = topologyDataConvert.GetSendingCardList(screenAddress ?? curScreenInfo);
            if (sdrCards == null) return;
            WrapSynchronizationContext(() =>
            {
                try
                {
                    // The list model is created on first use and then refilled from scratch, with
                    // each card view model built from its index in the list.
                    if (SendingCardList == null)
                    {
                        SendingCardList = new UC_SendingCardListViewModel();
                    }
                    SendingCardList.SendingCard.Clear();
                    for (int i = 0; i < sdrCards.Count; i++)
                    {
                        UC_SendingCard uC_SendingCard = new UC_SendingCard();
                        uC_SendingCard.DataContext = sdrCards[i].ToViewModel(i);
                        SendingCardList.SendingCard.Add(uC_SendingCard);
                    }
                }
                catch (Exception)
                {
                }
            });

        }

        private void MonitorDBManagerService_OnScreenSpotCheakComplate(object sender, MonitorScreenSpotCheakEventArgs e)
        {
        }

        private void MonitorDBManagerService_OnReceiveScreenSenderMonitor(object sender, MonitorDBReceiveSenderMonitorEventArgs e)
        {
            var leftRect = e.ScreenAddress;
            // Redraws only for the screen currently shown; a null address and any other screen are
            // ignored.
            if (leftRect == curScreenInfo && leftRect != null)
            {
                DrawSndCard(e.ScreenAddress);
            }
        }

        private void MonitorDBManagerService_OnReceiveScreenMonitor(object sender, MonitorDBReceiveScreenMonitorDataEventArgs e)
        {
            if (e.Monitor.Screen == curScreenInfo)
            {
                // The redraw is queued on the UI dispatcher, and DrawSndCard also posts its own
                // list change.
                Application.Current.Dispatcher.InvokeAsync(() => DrawSndCard(e.Monitor.Screen));
            }
        }

        private void ReceiveScreenMonitorComplete(object sender, MonitorDBReceiveScanBDMonitorEventArgs e)
        {
            var screen = e.ScreenAddress;
            if (screen == curScreenInfo)
            {
                // Conversion runs on the calling thread, and only the pushes into the views run
                // synchronously on the UI thread. Views not yet built are skipped by the null
                // checks.
                TopologyRcvCard rcvCard = topologyDataConvert.ConvertModel(e.Monitor, screen);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    rcvCardTopologyViewModel?.UpdateWithRcvCard(rcvCard);
                    boxTopologyViewModel?.UpdateWithRcvCard(rcvCard);
                    // The module view also gets the current zoom, so updated module rectangles
                    // match the present scale.
                    moduleTopologyViewModel?.UpdateWithRcvCard(rcvCard, SliderValue);
                    transferTopologyViewModel?.UpdateWithRcvCard(rcvCard);
                });
            }
        }

        private void MonitorDBManagerService_OnSystemScreenChange(object sender, MonitorDBScreenReadComplateEventArgs e)
        {
            // Only a read that includes the current screen triggers a rebuild. Clearing the cache
            // makes every view be built and filled again from fresh data.
            if (e.Screens?.Find(c => c.Address.Equals(curScreenInfo)) != null)
            {
                userControlDic.Clear();
                ScreenTopologyShow(curScreenInfo);
            }
        }

        private void LeftButtonClick(object obj = null)
        {
            TopologyType topologyType;
            // Null or the receiving card tag opens the receiving card view. Any tag other than the
            // four known ones falls through to the transfer view.
            if (obj == null || obj.ToString() == "_ReceivingCard")
                topologyType = TopologyType.Rcv;
            else if (obj.ToString() == "_Box")
                topologyType = TopologyType.Box;
            else if (obj.ToString() == "_Module")
                topologyType = TopologyType.Module;
            else
                topologyType = TopologyType.Tran;
            TopologyShow(topologyType);

        }


        internal void RectengClick(RectengInfo rectengInfo)
        {
            // Reads the module view model without a null check, so it relies on the module view
            // having been shown. Nothing happens unless its LamptStatus is set.
            if (moduleTopologyViewModel.LamptStatus)
            {
                // In monitor card mode, a scan board click reads the whole board's spot check and
                // sizes the grid from the board's height and width.
                if (moduleTopologyViewModel.UCModelType == UC_ModuleTopologyViewModel.ModelType.MonitorCard && rectengInfo.ClickType == RectengClickType.ScanBDClick && rectengInfo.ScanBDInfo != null)
                {
                    ModelSpotCheakErrorData scanSpotData = topologyDataConvert.GetScanBDSpotCheak(curScreenInfo, rectengInfo.SenderIndex, rectengInfo.PortIndex, rectengInfo.ConnectIndex);
                    SpotCheakColorType[,] data = GetonePointInfo(scanSpotData, rectengInfo.ScanBDInfo.ScanBDHeight, rectengInfo.ScanBDInfo.ScanBDWidth);
                    if (data != null)
                    {
                        Window_SpotCheakExhibition window_SpotCheakExhibition = new Window_SpotCheakExhibition();
                        window_SpotCheakExhibition.InitSpotCheakTitle(scanSpotData.ScanSpotCheakCount);
                        window_SpotCheakExhibition.InitSpotCheakData(data);
                        window_SpotCheakExhibition.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        // ShowDialog opens the window modally, so this handler waits until the
                        // window closes.
                        window_SpotCheakExhibition.ShowDialog();
                    }
                }
                else if (moduleTopologyViewModel.UCModelType == UC_ModuleTopologyViewModel.ModelType.SmartModel && rectengInfo.ClickType == RectengClickType.SmartModelClick && rectengInfo.ModelRectengInfo != null)
                {

                    // In smart module mode, the spot check narrows to one module on the bus, and
                    // the grid takes the module's own height and width.
                    ModelSpotCheakErrorData scanSpotData = topologyDataConvert.GetScanBDSpotCheak(curScreenInfo, rectengInfo.SenderIndex, rectengInfo.PortIndex, rectengInfo.ConnectIndex, rectengInfo.ModelRectengInfo.FlashSerialNumOnThisBus, rectengInfo.ModelRectengInfo.SerialNumOfThisBus);
                    SpotCheakColorType[,] data = GetonePointInfo(scanSpotData, rectengInfo.ModelRectengInfo.ModelHeight, rectengInfo.ModelRectengInfo.ModelWidth);
                    if (data != null)
                    {
                        Window_SpotCheakExhibition window_SpotCheakExhibition = new Window_SpotCheakExhibition();
                        window_SpotCheakExhibition.InitSpotCheakTitle(scanSpotData.ScanSpotCheakCount);
                        window_SpotCheakExhibition.InitSpotCheakData(data);
                        window_SpotCheakExhibition.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        window_SpotCheakExhibition.ShowDialog();
                    }
                }

            }
        }

        private SpotCheakColorType[,] GetonePointInfo(ModelSpotCheakErrorData scanSpotData, int height, int width)
        {
            // No spot check data gives null, and the caller then opens no window.
            if (scanSpotData == null) return null;
            // The grid is rows by columns. Cells with no entry in ErrorPointLocationDIC keep the
            // element type's default value.
            SpotCheakColorType[,] datas = new SpotCheakColorType[height, width];
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // Keys use x as the column and y as the row, so with height 2 and width 3 an
                    // entry at point (2, 1) lands in datas[1, 2].
                    System.Drawing.Point p = new System.Drawing.Point(j, i);
                    if (scanSpotData.ErrorPointLocationDIC.ContainsKey(p))
                    {
                        datas[i, j] = scanSpotData.ErrorPointLocationDIC[p];
                    }
                }
            }
            return datas;
        }


        public void Dispose()
        {
            // Only detaches the service events. Cached controls and their view models remain in
            // userControlDic.
            UnbindEvent();
        }
    }
}
