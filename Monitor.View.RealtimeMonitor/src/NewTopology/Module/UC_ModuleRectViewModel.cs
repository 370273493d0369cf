/*
 * Bindable view model for one module rectangle on the canvas. The Rect* properties drive where and
 * how large the rectangle is drawn. The Init* values record its first drawn position and size and
 * feed the text descriptions and the click payload. Alarm levels colour the border and fill, and
 * string properties hold the voltage, temperature, work time, wiring and inspection text. The
 * tooltip combines these values with labels fetched by GetResource. It is built on first read and
 * cached, so value changes show in it only after RefreshToolTipText runs.
 */
using Monitor.BLL.Common;

namespace Monitor.View.RealtimeMonitor.NewTopology.Module
{
    public class UC_ModuleRectViewModel : Core.ViewModelBase
    {
        /// <summary>
        /// Level for the sampling border, kept separate from ModAlarmLevel so the border and the
        /// fill can show different levels.
        /// </summary>
        AlarmConfig.AlarmLevel dottedBorder;

        /// <summary>
        /// 采样边框对应的报警颜色
        /// </summary>
        public AlarmConfig.AlarmLevel DottedBorder
        {
            get { return dottedBorder; }
            set { SetProperty(ref dottedBorder, value, () => DottedBorder); }
        }


        /// <summary>
        /// 模组起始位置描述
        /// </summary>
        public string SmartModuleStartDescription
        {
            // Reads InitLeft and InitTop rather than RectLeft and RectTop, so the text keeps the
            // initial drawing position. For example, InitLeft 0 and InitTop 64 give "(0,64)". It
            // is computed on each read and raises no change notification.
            get
            {
                return string.Format("({0},{1})", InitLeft,InitTop);
            }
        }

        /// <summary>
        /// 模组尺寸描述
        /// </summary>
        public string SmartModuleRangeDescription
        {
            get
            {
                // Formats the initial size in the same way, for example InitWidth 128 and
                // InitHeight 64 give "(128,64)". Later changes to RectWidth and RectHeight do not
                // affect it.
                return string.Format("({0},{1})", InitWidth,InitHeight);
            }
        }

        /// <summary>
        /// 是否排除极低级别的异常
        /// </summary>
        public bool SmartModelExcept
        {
            get { return _smartModelExcept; }
            set { SetProperty(ref _smartModelExcept, value, () => SmartModelExcept); }
        }

        /// <summary>
        /// Defaults to true, so very low level anomalies start out excluded.
        /// </summary>
        bool _smartModelExcept = true;


        double _rectHeight;
        /// <summary>
        /// 模组矩阵高度
        /// </summary>
        public double RectHeight
        {
            get { return _rectHeight; }
            set { SetProperty(ref _rectHeight, value, () => RectHeight); }
        }

        /// <summary>
        /// 初始化高度
        /// </summary>
        public double InitHeight { get; set; }

        double _rectWidth;
        /// <summary>
        /// 矩形宽度
        /// </summary>
        public double RectWidth
        {
            get { return _rectWidth; }
            set { SetProperty(ref _rectWidth, value, () => RectWidth); }
        }

        /// <summary>
        /// 初始化宽度
        /// </summary>
        public double InitWidth { get; set; }

        double _rectLeft;
        /// <summary>
        /// 矩形左方向的位置
        /// </summary>
        public double RectLeft
        {
            get { return _rectLeft; }
            set { SetProperty(ref _rectLeft, value, () => RectLeft); }
        }

        double _rectTop;
        /// <summary>
        /// 矩形顶部方向位置
        /// </summary>
        public double RectTop
        {
            get { return _rectTop; }
            set { SetProperty(ref _rectTop, value, () => RectTop); }
        }

        AlarmConfig.AlarmLevel _modAlarmLevel;
        /// <summary>
        /// 矩形报警颜色
        /// </summary>
        public AlarmConfig.AlarmLevel ModAlarmLevel
        {
            get { return _modAlarmLevel; }
            set { SetProperty(ref _modAlarmLevel, value, () => ModAlarmLevel); }
        }

        string _modContent;
        /// <summary>
        /// 矩形中展示的内容
        /// </summary>
        public string ModContent
        {
            get { return _modContent; }
            set { SetProperty(ref _modContent, value, () => ModContent); }
        }


        /// <summary>
        /// 初始化绘制时的LeftTop位置
        /// </summary>
        public double InitLeft { get; internal set; }
        /// <summary>
        /// 初始绘制时TopRight位置
        /// </summary>
        public double InitTop { get; internal set; }
        string _modVoltage;
        /// <summary>
        /// 模组的电压值
        /// </summary>
        public string ModVoltage
        {
            get { return _modVoltage; }
            set { SetProperty(ref _modVoltage, value, () => ModVoltage); }
        }

        string _modTempurature;
        /// <summary>
        /// 模组温度值
        /// </summary>
        public string ModTempurature
        {
            get { return _modTempurature; }
            set
            {
                SetProperty(ref _modTempurature, value, () => ModTempurature);
            }
        }

        public string _workTime;
        /// <summary>
        /// 工作时间
        /// </summary>
        public string WorkTime
        {
            get { return _workTime; }
            set { SetProperty(ref _workTime, value, () => WorkTime); }
        }

        public string _modWinding;
        /// <summary>
        /// 线材检查状态
        /// </summary>
        public string ModWinding
        {
            get { return _modWinding; }
            set { SetProperty(ref _modWinding, value, () => ModWinding); }
        }

        string _modWindingDescription;
        /// <summary>
        /// 线材文案描述
        /// </summary>
        public string ModWindingDescription
        {
            get { return _modWindingDescription; }
            set { SetProperty(ref _modWindingDescription, value, () => ModWindingDescription); }
        }

        /// <summary>
        /// 当前模组中电压的报警等级
        /// </summary>
        public AlarmConfig.AlarmLevel ModVoltageAlarm { get; internal set; }

        /// <summary>
        /// 当前模组中温度的报警等级
        /// </summary>
        public AlarmConfig.AlarmLevel ModTempAlarm { get; internal set; }

        /// <summary>
        /// 当前模组中连接线状态的报警等级
        /// </summary>
        public AlarmConfig.AlarmLevel ModWindingAlarm { get; internal set; }

        /// <summary>
        /// 模组巡检的报警等级
        /// </summary>
        public AlarmConfig.AlarmLevel LamptStatusAlarm { get; internal set; }

        string _lamptStatus;
        /// <summary>
        /// 点测状态
        /// </summary>
        public string LamptStatus
        {
            get { return _lamptStatus; }
            set { SetProperty(ref _lamptStatus, value, () => LamptStatus); }
        }

        /// <summary>
        /// 当前模组在本总线的编号
        /// </summary>
        public int SerialNumOfThisBus { get; internal set; }

        /// <summary>
        /// 本模组在本总线中的排列编号
        /// </summary>
        public int FlashSerialNumOnThisBus { get; internal set; }

        /// <summary>
        /// While this is null the tooltip has not been built yet, and the getter builds it on the
        /// next read.
        /// </summary>
        string _toopTipText;
        /// <summary>
        /// 提示文本
        /// </summary>
        public string ToolTipText
        {
            get
            {
                // The lazy build writes the field directly, so no change notification is raised.
                // After that, reads return the cached text even if ModVoltage or the other values
                // change, until RefreshToolTipText or the setter replaces it.
                if (_toopTipText == null)
                {
                    _toopTipText = GetFormatToopTipText();
                }
                return _toopTipText;
            }
            // Setting this to null forces a rebuild on the next read.
            set { SetProperty(ref _toopTipText, value, () => ToolTipText); }
        }

        /// <summary>
        /// Rebuilds the text from current values and assigns it through the setter, so bound
        /// tooltips are notified. Code that changes the displayed values calls this to bring the
        /// cache up to date.
        /// </summary>
        protected void RefreshToolTipText()
        {
            ToolTipText = GetFormatToopTipText();
        }

        /// <summary>
        /// The layout is a heading, two indented lines for location and size, a description
        /// heading, then five indented "label:value" lines. Label placeholders {6} to {10} pair
        /// with value placeholders {11} to {15}, an offset of 5. string.Format renders null values
        /// as empty text.
        /// </summary>
        private string GetFormatToopTipText()
        {
            return string.Format(
                "{0}" + "\r\n" + "\r\n" +
                "     {1} {2}" + "\r\n" +
                "     {3} {4}" + "\r\n" + "\r\n" +
                "{5}" + "\r\n" + "\r\n" +
                "     {6}" + ":" + "{11}" + "\r\n" +
                "     {7}" + ":" + "{12}" + "\r\n" +
                "     {8}" + ":" + "{13}" + "\r\n" +
                "     {9}" + ":" + "{14}" + "\r\n" +
                "     {10}" + ":" + "{15}",
                GetResource("PositionInfo"),
                GetResource("ModuleLocation"),
                SmartModuleStartDescription,
                GetResource("ModuleSize"),
                SmartModuleRangeDescription,
                GetResource("Description"),
                GetResource("Temperatuer"),
                GetResource("Voltage"),
                GetResource("ModWindingState"),
                GetResource("ModWorkTime"),
                GetResource("PointInspect"),
                ModTempurature,
                ModVoltage,
                ModWindingDescription,
                WorkTime,
                LamptStatus
                );
        }

    }
}
