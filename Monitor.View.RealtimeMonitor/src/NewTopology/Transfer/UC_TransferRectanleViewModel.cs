/*
 * Backs one rectangle of the transfer topology. It holds a shortened error-rate text, that text's
 * alarm level and whether the error box is visible, and it builds a tooltip from the base class
 * position fields plus the error rate. The ErrorRate setter does not rebuild the tooltip itself;
 * the text is rebuilt only through the RefreshToolTipText override or built lazily on first read.
 */
using static Monitor.BLL.Common.AlarmConfig;


namespace Monitor.View.RealtimeMonitor.NewTopology.Transfer
{
    public class UC_TransferRectanleViewModel : RetangleViewModel
    {
        /// <summary>
        /// Starts true. The transfer topology view model switches it for the except-only filter and
        /// for the error-box checkbox.
        /// </summary>
        private bool _errorCodeVisiable = true;
        //资源更新时料不刷新，为了下次WorkStatus变为异常后刷新。
        public bool ErrorCodeVisiable
        {
            get => _errorCodeVisiable;
            set => SetProperty(ref _errorCodeVisiable, value);
        }
    
        private string _errorRate;
        /// <summary>
        /// 误码率缩略文本（不含%）
        /// </summary>
        public string ErrorRate
        {
            get => _errorRate;
            set => SetProperty(ref _errorRate, value);
        }

        private AlarmLevel _errorRateAlarm;
        public AlarmLevel ErrorRateAlarm
        {
            get => _errorRateAlarm;
            set => SetProperty(ref _errorRateAlarm, value);
        }

        private string _toopTipText;
        public string ToolTipText
        {
            get {
                // Built on the first read if nothing has been assigned yet, so a tooltip exists
                // even before any refresh.
                if (_toopTipText == null)
                    _toopTipText = GetFormatToopTipText();
                return _toopTipText;
            }
            set => SetProperty(ref _toopTipText, value);
        }

        // 刷新tooltiptext时会用到多个property,所以覆盖此方法集中处理
        protected override void RefreshToolTipText()
        {
            ToolTipText = GetFormatToopTipText();
        }

        private string GetFormatToopTipText()
        {
            // Fourteen placeholders: the same five position lines as the receiving-card tooltip,
            // then a description header and one error-rate line. A null ErrorRate leaves the value
            // blank.
            return string.Format(
                    "{0}\r\n\r\n" +
                    "     {1} {2}\r\n" +
                    "     {3} {4}\r\n" +
                    "     {5} {6}\r\n" +
                    "     {7} {8}\r\n" +
                    "     {9} {10}\r\n\r\n"+
                    "{11}\r\n\r\n" +
                    "     {12} {13}",
                    GetResource("PositionInfo"),GetResource("SendingCard"), SenderIndex,
                    GetResource("EthernetPort"), PortIndex,
                    GetResource("ReceivingCard"), ConnectIndex,
                    GetResource("StartPosition"), Position,
                    GetResource("OnLoadRange"), OnLoadRange,
                    GetResource("Description"), GetResource("ErrorRate"), ErrorRate);
        }

    }
}
