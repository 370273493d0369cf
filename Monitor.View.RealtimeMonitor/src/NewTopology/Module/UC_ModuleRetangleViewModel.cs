/*
 * Backs one rectangle of the module topology, holding its alarm level, tooltip flags, status texts
 * and a nested canvas view model that lists the smart-module rectangles drawn inside it.
 * FillSmartModule rebuilds that list from SmartModelsRaw, scaled by a slider percentage. The
 * To…View methods then switch what every listed rectangle shows: temperature, voltage, flat cable,
 * work time or lamp status. They change only rectangles already in the list, so FillSmartModule
 * has to run first. Each method returns the same instance so calls can be chained, and tooltip
 * text is built lazily from resource strings and inherited position values.
 */
using Monitor.BLL.Communicate;
using Monitor.BLL.Common;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Monitor.View.RealtimeMonitor.NewTopology.Module
{
    public class UC_ModuleRetangleViewModel : RetangleViewModel
    {
        /// <summary>
        /// ******************** 报警信息相关 **************************
        /// 传感器所在控制板的报警信息
        /// </summary>
        private AlarmConfig.AlarmLevel _topologyAlarmLevel = AlarmConfig.AlarmLevel.None;
        public AlarmConfig.AlarmLevel TopologyAlarmLevel
        {
            get
            {
                return _topologyAlarmLevel;
            }
            set
            {
                // The property name is passed as a literal string, so renaming the property means
                // updating this string too, or bindings stop refreshing.
                SetProperty<AlarmConfig.AlarmLevel>(ref this._topologyAlarmLevel, value, "TopologyAlarmLevel");
            }
        }

        #region 绑定属性
        /// <summary>
        /// 这个ModuleRectList会作用到灯珠视图中。(这个属性中涉及到所有子属性的变更通知，它不能同时传给两个视图，要依次传给两个视图。)
        /// </summary>
        private UC_ModCanvasViewModel _moduleCanvasVM = new UC_ModCanvasViewModel();

        /// <summary>
        /// 显示监控卡的哪个端口。
        /// </summary>
        private bool _monitorCardToolTip = false;
        /// <summary>
        /// MonitorCardToolTip and IsNotMonitorCardToolTip are always written together by the view
        /// methods as opposites: the smart-model branches set false/true and the monitor-card
        /// branches true/false.
        /// </summary>
        public bool MonitorCardToolTip
        { get { return _monitorCardToolTip; } set { SetProperty(ref _monitorCardToolTip, value); } }

        private bool _isNotMonitorCardToolTip = false;
        public bool IsNotMonitorCardToolTip
        { get { return _isNotMonitorCardToolTip; } set { SetProperty(ref _isNotMonitorCardToolTip, value); } }

        /// <summary>
        /// Text shown in monitor-card mode: ToFlexibleCableView fills it from FlatCableAlarmLevel,
        /// and ToLamptView copies LampBead into it.
        /// </summary>
        private string _modelTopologyContext = null;
        public string ModelTopologyContext { get { return _modelTopologyContext; } set { SetProperty(ref _modelTopologyContext, value); } }

        private string _moduleTemperature;
        public string ModuleTemperature
        {
            get { return _moduleTemperature; }
            set { SetProperty(ref _moduleTemperature, value); }
        }

        private string _moduleVoltage;
        public string ModuleVoltage
        {
            get { return _moduleVoltage; }
            set { SetProperty(ref _moduleVoltage, value); }
        }

        /// <summary>
        /// 排线状态。
        /// </summary>
        private string _flatCable = null;
        /// <summary>
        /// FlatCable and LampBead also appear on the last two lines of the tooltip text.
        /// </summary>
        public string FlatCable { get { return _flatCable; } set { SetProperty(ref _flatCable, value); } }

        /// <summary>
        /// 灯珠状态。
        /// </summary>
        private string _lampBead = null;
        public string LampBead { get { return _lampBead; } set { SetProperty(ref _lampBead, value); } }

        /// <summary>
        /// 这个ModuleRectList会作用到灯珠视图中。
        /// </summary>
        public UC_ModCanvasViewModel ModuleCanvasVM
        {
            // The view methods and FillSmartModule change ModuleRectList in place rather than
            // replacing this object, so replacing it through the setter drops whatever rectangles
            // the old instance held.
            get { return _moduleCanvasVM; }
            set
            {
                SetProperty(ref _moduleCanvasVM, value);
            }
        }

        private Visibility _moduleToolTipVis;
        public Visibility ModuleToolTipVis
        {
            get { return _moduleToolTipVis; }
            set
            {
                SetProperty(ref _moduleToolTipVis, value);
            }
        }

        /// <summary>
        /// 报警信息
        /// </summary>
        public AlarmConfig.AlarmLevel FlatCableAlarmLevel { get; internal set; }

        /// <summary>
        /// Card-level lamp alarm read by the monitor-card branch of ToLamptView, just as
        /// FlatCableAlarmLevel feeds ToFlexibleCableView; both are set only from inside this
        /// assembly.
        /// </summary>
        public AlarmConfig.AlarmLevel LamptStatusAlarm { get; internal set; }
        #endregion

        /// <summary>
        /// 智能模组值。
        /// </summary>
        public List<TopologySmartModel> SmartModelsRaw { get; internal set; }

        #region 3个视图绑定

        /// <summary>
        /// 将当前监控拓扑视图信息转换成监控模组详细视图——温度视图
        /// </summary>
        /// <param name="modelType"></param>
        /// <param name="excepOnly"></param>
        public UC_ModuleRetangleViewModel ToTemperatureView(UC_ModuleTopologyViewModel.ModelType modelType, bool excepOnly)
        {
            // In smart-model mode each child rectangle shows its temperature and temperature
            // alarm. In monitor-card mode only TopologyAlarmLevel becomes Default and the tooltip
            // flags keep their earlier values. Any other model type leaves everything unchanged.
            if (modelType == UC_ModuleTopologyViewModel.ModelType.SmartModel)
            {   // 智能模组视图
                foreach (var module in ModuleCanvasVM.ModuleRectList)
                {
                    module.ModContent = module.ModTempurature;
                    module.ModAlarmLevel = module.ModTempAlarm;
                    // With excepOnly false every rectangle gets SmartModelExcept true; with
                    // excepOnly true a rectangle whose ModTempAlarm is None gets false.
                    module.SmartModelExcept = excepOnly ? module.ModTempAlarm > AlarmConfig.AlarmLevel.None : true;
                }
                MonitorCardToolTip = false;
                IsNotMonitorCardToolTip = true;
                TopologyAlarmLevel = AlarmConfig.AlarmLevel.Normal;
            }
            else if (modelType == UC_ModuleTopologyViewModel.ModelType.MonitorCard)
            {   // 监控卡视图
                TopologyAlarmLevel = AlarmConfig.AlarmLevel.Default;
            }
            return this;
        }

        /// <summary>
        /// 将当前监控拓扑视图信息转换成监控模组详细视图——电压视图
        /// </summary>
        /// <param name="modelType"></param>
        /// <param name="excepOnly"></param>
        public UC_ModuleRetangleViewModel ToVoltageView(UC_ModuleTopologyViewModel.ModelType modelType, bool excepOnly)
        {
            // Same pattern as ToTemperatureView, but content and exception filtering come from
            // ModVoltage and ModVoltageAlarm.
            if (modelType == UC_ModuleTopologyViewModel.ModelType.SmartModel)
            {   // 智能模组视图
                foreach (var module in ModuleCanvasVM.ModuleRectList)
                {
                    module.ModContent = module.ModVoltage;
                    module.ModAlarmLevel = module.ModVoltageAlarm;
                    module.SmartModelExcept = excepOnly ? module.ModVoltageAlarm > AlarmConfig.AlarmLevel.None : true;
                }
                MonitorCardToolTip = false;
                IsNotMonitorCardToolTip = true;
                TopologyAlarmLevel = AlarmConfig.AlarmLevel.Normal;
            }
            else if (modelType == UC_ModuleTopologyViewModel.ModelType.MonitorCard)
            {   // 监控卡视图
                TopologyAlarmLevel = AlarmConfig.AlarmLevel.Default;
            }
            return this;
        }

        /// <summary>
        /// 将当前监控拓扑视图信息转换成监控模组详细视图——排线视图
        /// </summary>
        /// <param name="modelType"></param>
        /// <param name="excepOnly"></param>
        public UC_ModuleRetangleViewModel ToFlexibleCableView(UC_ModuleTopologyViewModel.ModelType modelType, bool excepOnly)
        {
            // Smart-model mode uses ModWinding and ModWindingAlarm. Unlike temperature and
            // voltage, monitor-card mode here also sets the card text and shows the monitor-card
            // tooltip.
            if (modelType == UC_ModuleTopologyViewModel.ModelType.SmartModel)
            {   // 智能模组视图
                foreach (var module in ModuleCanvasVM.ModuleRectList)
                {
                    module.ModContent = module.ModWinding;
                    module.ModAlarmLevel = module.ModWindingAlarm;
                    module.SmartModelExcept = excepOnly ? module.ModWindingAlarm > AlarmConfig.AlarmLevel.None : true;
                }
                MonitorCardToolTip = false;
                IsNotMonitorCardToolTip = true;
                TopologyAlarmLevel = AlarmConfig.AlarmLevel.Normal;
            }
            else if (modelType == UC_ModuleTopologyViewModel.ModelType.MonitorCard)
            {   // 监控卡视图
                // Example: with excepOnly true and FlatCableAlarmLevel None the result is Default;
                // with excepOnly false it is FlatCableAlarmLevel itself, None included.
                TopologyAlarmLevel = excepOnly ? (FlatCableAlarmLevel > AlarmConfig.AlarmLevel.None ? FlatCableAlarmLevel : AlarmConfig.AlarmLevel.Default) : FlatCableAlarmLevel;
                ModelTopologyContext = DeviceWorkStateTypeExtend.ConvertModWindingTostring(this.FlatCableAlarmLevel);
                MonitorCardToolTip = true;
                IsNotMonitorCardToolTip = false;
            }
            return this;
        }

        /// <summary>
        /// 将当前监控拓扑视图信息转换成监控模组详细视图——模组工作时间
        /// </summary>
        /// <param name="modelType"></param>
        /// <returns></returns>
        public UC_ModuleRetangleViewModel ToModWorkTimeView(UC_ModuleTopologyViewModel.ModelType modelType)
        {
            // Takes no excepOnly and never touches SmartModelExcept, so each rectangle keeps the
            // value left by the previous view; every alarm level is forced to Default.
            if (modelType == UC_ModuleTopologyViewModel.ModelType.SmartModel)
            {   // 智能模组视图
                foreach (var module in ModuleCanvasVM.ModuleRectList)
                {
                    module.ModContent = module.WorkTime;
                    module.ModAlarmLevel = AlarmConfig.AlarmLevel.Default;
                }
                MonitorCardToolTip = false;
                IsNotMonitorCardToolTip = true;
                TopologyAlarmLevel = AlarmConfig.AlarmLevel.Normal;
            }
            else if (modelType == UC_ModuleTopologyViewModel.ModelType.MonitorCard)
            {   // 监控卡视图
                TopologyAlarmLevel = AlarmConfig.AlarmLevel.Default;
            }

            return this;
        }

        /// <summary>
        /// 将当前监控拓扑视图信息转换成监控模组详细视图——灯珠视图
        /// </summary>
        /// <param name="modelType"></param>
        /// <param name="excepOnly"></param>
        public UC_ModuleRetangleViewModel ToLamptView(UC_ModuleTopologyViewModel.ModelType modelType, bool excepOnly)
        {
            if (modelType == UC_ModuleTopologyViewModel.ModelType.SmartModel)
            {   // 智能模组视图
                foreach (var module in ModuleCanvasVM.ModuleRectList)
                {
                    module.ModContent = module.LamptStatus;
                    module.ModAlarmLevel = module.LamptStatusAlarm;
                    module.SmartModelExcept = excepOnly ? module.LamptStatusAlarm > AlarmConfig.AlarmLevel.None : true;
                }
                MonitorCardToolTip = false;
                IsNotMonitorCardToolTip = true;
                TopologyAlarmLevel = AlarmConfig.AlarmLevel.Normal;
            }
            else if (modelType == UC_ModuleTopologyViewModel.ModelType.MonitorCard)
            {   // 监控卡视图
                // Same choice as in ToFlexibleCableView, using LamptStatusAlarm: None with
                // excepOnly true becomes Default.
                TopologyAlarmLevel = excepOnly ? (LamptStatusAlarm > AlarmConfig.AlarmLevel.None ? LamptStatusAlarm : AlarmConfig.AlarmLevel.Default) : LamptStatusAlarm;
                ModelTopologyContext = LampBead;
                MonitorCardToolTip = true;
                IsNotMonitorCardToolTip = false;
            }
            else
            {   // 默认拓扑图视图
                TopologyAlarmLevel = AlarmConfig.AlarmLevel.Normal;
            }
            return this;
        }

        /// <summary>
        /// 将当前监控拓扑视图信息转换成监控模组详细视图 -- 默认拓扑图视图
        /// </summary>
        /// <param name="moduleTopologyViewModel"></param>
        internal UC_ModuleRetangleViewModel ToDefaultView(UC_ModuleTopologyViewModel moduleTopologyViewModel)
        {
            // Rendering of the default view is left entirely to the topology view model, which
            // receives this rectangle.
            moduleTopologyViewModel.UpdateRactangleView(this);
            return this;
        }
        #endregion

        /// <summary>
        /// 根据百分比刷新智能模组视图界面
        /// </summary>
        /// <param name="slideValue"></param>
        public UC_ModuleRetangleViewModel FillSmartModule(double slideValue)
        {
            // With no raw data the method returns early without clearing, so rectangles from an
            // earlier fill stay visible.
            if (SmartModelsRaw == null || SmartModelsRaw.Count == 0)
            {
                return this;
            }
            // The slider value is a percentage, e.g. 50 gives ratio 0.5.
            double ratio = slideValue / 100.0;
            double smartWidth = 0;
            double smartHeight = 0;
            // Clearing first keeps repeated slider moves from stacking duplicate rectangles.
            ModuleCanvasVM.ModuleRectList.Clear();
            foreach (TopologySmartModel modelItem in SmartModelsRaw)
            {
                // Entries that are null or lack ModelFixInfo are skipped without any placeholder.
                if (modelItem != null && modelItem.ModelFixInfo != null)
                {
                    UC_ModuleRectViewModel moduleConverted = new UC_ModuleRectViewModel();

                    // Init values keep the unscaled grid data, Rows as height and Cols as width.
                    // Example at ratio 0.5: Rows 8, Cols 16, X 32, Y 0 give height 4, width 8,
                    // left 16, top 0.
                    moduleConverted.InitHeight = modelItem.ModelFixInfo.Rows;
                    moduleConverted.InitWidth = modelItem.ModelFixInfo.Cols;
                    moduleConverted.InitLeft = modelItem.ModelFixInfo.X;
                    moduleConverted.InitTop = modelItem.ModelFixInfo.Y;
                    moduleConverted.SerialNumOfThisBus = modelItem.ModelFixInfo.SerialNumOfThisBus;
                    moduleConverted.FlashSerialNumOnThisBus = modelItem.ModelFixInfo.FlashSerialNumOnThisBus;
                    moduleConverted.RectHeight = ratio * moduleConverted.InitHeight;
                    moduleConverted.RectWidth = ratio * moduleConverted.InitWidth;
                    moduleConverted.RectLeft = ratio * moduleConverted.InitLeft;
                    moduleConverted.RectTop = ratio * moduleConverted.InitTop;
                    smartWidth = smartWidth > moduleConverted.RectLeft + moduleConverted.RectWidth ? smartWidth : moduleConverted.RectLeft + moduleConverted.RectWidth;
                    smartHeight = smartHeight > moduleConverted.RectTop + moduleConverted.RectHeight ? smartHeight : moduleConverted.RectTop + moduleConverted.RectHeight;

                    moduleConverted.ModTempurature = modelItem.ModTemperature;
                    moduleConverted.ModVoltage = modelItem.ModVoltage;
                    moduleConverted.WorkTime = modelItem.ModWorkTime;
                    moduleConverted.ModWinding = modelItem.ModWinding;
                    moduleConverted.ModWindingDescription = modelItem.ModWindingDescription;

                    moduleConverted.ModVoltageAlarm = modelItem.ModVoltageAlarm;
                    moduleConverted.ModTempAlarm = modelItem.ModTempAlarm;
                    moduleConverted.ModWindingAlarm = modelItem.ModWindingAlarm;
                    // Spot-check alarm and description feed the lamp fields that ToLamptView later
                    // displays.
                    moduleConverted.LamptStatusAlarm = modelItem.ModSpotCheckAlarm;
                    moduleConverted.LamptStatus = modelItem.ModSpotCheckDescription; // 灯珠状态

                    ModuleCanvasVM.ModuleRectList.Add(moduleConverted);
                }
            }

            // Canvas size comes from the inherited TopoHeight and TopoWidth.
            ModuleCanvasVM.ModHeight = TopoHeight;
            ModuleCanvasVM.ModWidth = TopoWidth;

            return this;
        }

        /// <summary>
        /// 刷新工具提示。
        /// </summary>
        protected override void RefreshToolTipText()
        {
            // Assigning through the property raises a change notification, so the bound tooltip
            // picks up new indices and states.
            this.ToolTipText = GetFormatToopTipText();
        }

        private string _toopTipText;

        public string ToolTipText
        {
            get
            {
                // The first read builds and caches the text. Later reads return the cache until
                // RefreshToolTipText or the setter replaces it; setting null forces a rebuild on
                // the next read.
                if (_toopTipText == null)
                {
                    _toopTipText = GetFormatToopTipText();
                }
                return _toopTipText;
            }
            set
            {
                SetProperty<string>(ref this._toopTipText, value, "ToolTipText");
            }
        }

        public AlarmConfig.AlarmLevel DefaultAlarmLevel
        {
            // Computed again on each read and never announced through a change notification, so
            // bindings see a new value only when re-read.
            get { return GetDefaultAlarmLevel(); }
        }

        /// <summary>
        /// 获取默认的报警等级。
        /// </summary>
        /// <returns></returns>
        private AlarmConfig.AlarmLevel GetDefaultAlarmLevel()
        {
            // An empty list gives Warning, any rectangle with ModAlarmLevel above None gives
            // Severity, and otherwise the result is None. For example, three rectangles with one
            // above None give Severity.
            if (ModuleCanvasVM.ModuleRectList.Count == 0)
            {
                return AlarmConfig.AlarmLevel.Warning;
            }
            else if (ModuleCanvasVM.ModuleRectList.Count(r => r.ModAlarmLevel > AlarmConfig.AlarmLevel.None) > 0)
            {
                return AlarmConfig.AlarmLevel.Severity;
            }
            else
            {
                return AlarmConfig.AlarmLevel.None;
            }
        }

        private string GetFormatToopTipText()
        {
            // Labels are resource lookups by key, and values come from the inherited position
            // members plus FlatCable and LampBead. Blank lines separate the position block from
            // the description block, and the indented detail lines use CRLF breaks.
            return $"{ViewModelBase.GetResource("PositionInfo")}" // 位置信息
                + $"\r\n\r\n     {ViewModelBase.GetResource("SendingCard")} {SenderIndex}"
                + $"\r\n     {ViewModelBase.GetResource("EthernetPort")} {PortIndex}"
                + $"\r\n     {ViewModelBase.GetResource("ReceivingCard")} {ConnectIndex}"
                + $"\r\n     {ViewModelBase.GetResource("StartPosition")} {Position}"
                + $"\r\n     {ViewModelBase.GetResource("OnLoadRange")} {OnLoadRange}"
                + $"\r\n\r\n{ViewModelBase.GetResource("Description")}" // 描述
                + $"\r\n\r\n     {ViewModelBase.GetResource("ModWindingState")} {FlatCable}"
                + $"\r\n     {ViewModelBase.GetResource("LampBeadState")} {LampBead}";
        }
    }
}
