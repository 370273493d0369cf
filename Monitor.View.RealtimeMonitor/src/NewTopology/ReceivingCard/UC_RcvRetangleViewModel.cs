/*
 * Backs one receiving-card rectangle in the topology view with a short status text, an alarm level
 * and a tooltip. Work status, temperature and voltage are stored as strings. Setting any of them
 * rebuilds ToolTipText from all three plus the position fields of the base RetangleViewModel. The
 * ToWorkStatusView, ToTemperatureView and ToVoltageView methods copy one reading into RcvContext
 * and may copy its matching alarm level into RcvAlarmLevel, so callers fill in the readings and
 * levels before switching views.
 */
using static Monitor.BLL.Common.AlarmConfig;

namespace Monitor.View.RealtimeMonitor.NewTopology.ReceivingCard
{
    public class UC_RcvRetangleViewModel : RetangleViewModel
    {
        /// <summary>
        /// Starts true, so the card's text is visible until a caller turns it off.
        /// </summary>
        private bool _rcvVisiable = true;
        //资源更新时料不刷新，为了下次WorkStatus变为异常后刷新。
        public bool RcvVisiable
        {
            get => _rcvVisiable;
            set => SetProperty(ref _rcvVisiable, value);
        }
    
        private string _rcvContext;
        /// <summary>
        /// 工作状态、温度、电压
        /// </summary>
        public string RcvContext
        {
            get => _rcvContext;
            set => SetProperty(ref _rcvContext, value);
        }

        /// <summary>
        /// Level of whichever reading RcvContext currently shows. The view-switch methods below
        /// copy it from one of the three per-reading levels.
        /// </summary>
        private AlarmLevel _rcvAlarmLevel;
        public AlarmLevel RcvAlarmLevel
        {
            get => _rcvAlarmLevel;
            set => SetProperty(ref _rcvAlarmLevel, value);
        }

        private string _recvWorkStatus;
        public string RecvWorkStatus {
            get => _recvWorkStatus;
            set
            {
                // The value is stored before the tooltip is rebuilt, so the new text already
                // contains it. The temperature and voltage setters keep the same order.
                SetProperty(ref _recvWorkStatus, value);
                RefreshToolTipText();
            }
        }

        private string _recvTemperature;
        public string RecvTemperature {
            get => _recvTemperature;
            set
            {
                SetProperty(ref _recvTemperature, value);
                RefreshToolTipText();
            }
        }

        private string _recvVoltage;
        public string RecvVoltage {
            get => _recvVoltage;
            set
            {
                SetProperty(ref _recvVoltage, value);
                RefreshToolTipText();
            }
        }

        private string _toopTipText;
        public string ToolTipText
        {
            get {
                // Built lazily on the first read when no setter has run yet, so the tooltip shows
                // position info even before any reading arrives.
                if (_toopTipText == null)
                    _toopTipText = GetFormatToopTipText();
                return _toopTipText;
            }
            set => SetProperty(ref _toopTipText, value);
        }

        // 刷新tooltiptext时会用到多个property,所以覆盖此方法集中处理
        protected override void RefreshToolTipText()
        {
            // Assigns through the ToolTipText setter rather than the field, so the new text goes
            // through SetProperty like every other property.
            ToolTipText = GetFormatToopTipText();
        }

        private string GetFormatToopTipText()
        {
            // Eighteen placeholders: a position header, then five indented label/value lines
            // (sending card, port, receiving card, start position, load range), then a description
            // header and work state, voltage and temperature lines. A null reading formats as
            // empty text, leaving the label alone on its line.
            return string.Format(
                    "{0}\r\n\r\n" +
                    "     {1} {2}\r\n" +
                    "     {3} {4}\r\n" +
                    "     {5} {6}\r\n" +
                    "     {7} {8}\r\n" +
                    "     {9} {10}\r\n\r\n"+
                    "{11}\r\n\r\n" +
                    "     {12} {13}\r\n" +
                    "     {14} {15}\r\n" +
                    "     {16} {17}",
                    GetResource("PositionInfo"),GetResource("SendingCard"), SenderIndex,
                    GetResource("EthernetPort"), PortIndex,
                    GetResource("ReceivingCard"), ConnectIndex,
                    GetResource("StartPosition"), Position,
                    GetResource("OnLoadRange"), OnLoadRange,
                    GetResource("Description"),GetResource("WorkState"),RecvWorkStatus,GetResource("Voltage"), RecvVoltage,GetResource("Temperatuer"),RecvTemperature);
        }

        /// <summary>
        /// Per-reading alarm levels, settable only from inside this assembly. The view methods
        /// below pick which one becomes RcvAlarmLevel.
        /// </summary>
        public AlarmLevel RecvWorkStatusAlarmLevel { get; internal set; }
        public AlarmLevel RecvTempAlarmLevel { get; internal set; }
        public AlarmLevel RecvVoltageAlarmLevel { get; internal set; }
        

        // 视图变更 方法
        public UC_RcvRetangleViewModel ToWorkStatusView(bool exceptOnly)
        {
            // With exceptOnly true, only the text changes and RcvAlarmLevel keeps its previous
            // value. Returning this lets a caller chain the switch onto a lookup.
            RcvContext = RecvWorkStatus;
            if (!exceptOnly)
                RcvAlarmLevel = RecvWorkStatusAlarmLevel;
            return this;
        }
        public UC_RcvRetangleViewModel ToTemperatureView(bool exceptOnly)
        {
            RcvContext = RecvTemperature;
            if (!exceptOnly)
                RcvAlarmLevel = RecvTempAlarmLevel;
            return this;
        }
        public UC_RcvRetangleViewModel ToVoltageView(bool exceptOnly)
        {
            RcvContext = RecvVoltage;
            if (!exceptOnly)
                RcvAlarmLevel = RecvVoltageAlarmLevel;
            return this;
        }

    }
}
