/*
 * Holds one typed data accessor for each stored table and fills them all during construction. The
 * constructor calls Initilize, which asks the derived class's GetAccesser for an IDBAccesser of
 * each of the sixteen model types and stores it in a property with a private setter. Callers then
 * reach every table through these properties, while the derived class alone decides how an
 * accessor for a model type is built.
 */
namespace Monitor.DB.Shared
{
    public abstract class DBContextBase
    {
        public DBContextBase() {
             // Initilize runs from the base constructor, before any derived constructor body. A
             // GetAccesser override therefore sees derived fields holding only their initializer
             // values or defaults, not values assigned in the derived constructor.
             Initilize();
        }
        /// <summary>
        ///     基本信息
        /// </summary>
        public IDBAccesser<T_ScreenInfo> ScreenInfo { get; private set; }
        /// <summary>
        ///     基本配置信息  ->指的是是否开启连接检测 各种监控项目等。
        /// </summary>
        public IDBAccesser<T_ScreenMonitorConfig> ScreenMonitorConfig { get; private set; }
        /// <summary>
        ///     屏拓扑维度
        ///     屏拓扑维度，由ScreenKey 确定维度。每一行都是一个发送卡的维度象限等信息。组合起来等于整屏
        /// </summary>
        public IDBAccesser<T_ScreenTopology> ScreenTopology { get; private set; }
        /// <summary>
        /// 警戒开关配置
        /// 当前警戒开关跟提示灯强绑定
        /// 视为主键，警戒开关通过智能亮度控制，主键与智能控制亮度对应，
        /// 1.亮度有效，那么警戒生效，检测时候会读取智能控制参数内容的警戒参数。
        /// 2.警戒参数失效，那么也重新生成数据(历史数据，读取的类型就按历史来，参数变化，数据拉取类型未变，全部，需要复制当前参数到历史，) 。重新开始记录报警信息
        /// </summary>
        public IDBAccesser<T_AlarmConfig> AlarmConfig { get; private set; }
        /// <summary>
        /// 警戒参数<br />
        ///  警戒信息序列化存储格式的类型   ScreenConst.AlarmMothodCode + 参数名a1 + ScreenConst.AlarmKeyCode +值V <br />
        ///  警戒信息存储，序列化结构 ：返回类型 + 参数名 + 值<br />
        ///  使用a1 a2
        /// </summary>
        public IDBAccesser<T_AlarmParameter> AlarmParameter { get; private set; }
        /// <summary>
        ///     参数配置，屏Key中存储，一个屏 一个参数配置行
        /// </summary>
        public IDBAccesser<T_ParameterConfig> ParameterConfig { get; private set; }
        /// <summary>
        /// 智能亮度配置
        /// </summary>
        public IDBAccesser<T_SmartBrightConfig> SmartBrightConfig { get; private set; }
        /// <summary>
        ///     联动策略
        /// </summary>
        public IDBAccesser<T_Strategy> Strategy { get; private set; }
        /// <summary>
        /// 驱动监控数据
        /// </summary>
        public IDBAccesser<T_ScreenSenderMonitor> ScreenSenderMonitor { get; private set; }
        /// <summary>
        /// 驱动监控串口列表树
        /// </summary>
        public IDBAccesser<T_ScreenScanBDMonitor> ScreenScanBDMonitor { get; private set; }
        /// <summary>
        /// 监控周期配置
        /// </summary>
        public IDBAccesser<T_MonitorPeriodConfig> MonitorPeriodConfig { get; private set; }
        /// <summary>
        /// 监控UI实时显示界面配置
        /// </summary>
        public IDBAccesser<T_UIRealTimeConfig> UIRealTimeConfig { get; private set; }
        /// <summary>
        /// 巡检配置-数据独立
        /// </summary>
        public IDBAccesser<Models.T_SpotCheckConfig> SpotCheckConfig { get; private set; }
        /// <summary>
        /// 键值对配置
        /// </summary>
        public IDBAccesser<T_KeyValue> KeyValue { get; private set; }
        /// <summary>
        /// 邮件配置
        /// </summary>
        public IDBAccesser<Models.T_EmailConfig> EmailConfig { get; private set; }
        /// <summary>
        /// NovaICare配置
        /// </summary>
        public IDBAccesser<Models.T_NovaICareConfig> NovaICareConfig { get; private set; }
       
        
        /// <summary>
        /// 初始化执行
        /// </summary>
        public virtual void Initilize()
        {
            // An override of Initilize that does not call this base version leaves every one of
            // these properties null. Their setters are private, so no derived class can assign
            // them instead.
            ScreenMonitorConfig = GetAccesser<T_ScreenMonitorConfig>();
            ScreenInfo = GetAccesser<T_ScreenInfo>();
            ScreenTopology = GetAccesser<T_ScreenTopology>();
            AlarmConfig = GetAccesser<T_AlarmConfig>();
            AlarmParameter = GetAccesser<T_AlarmParameter>();
            ParameterConfig = GetAccesser<T_ParameterConfig>();
            SmartBrightConfig = GetAccesser<T_SmartBrightConfig>();
            Strategy = GetAccesser<T_Strategy>();
            ScreenSenderMonitor = GetAccesser<T_ScreenSenderMonitor>();
            ScreenScanBDMonitor = GetAccesser<T_ScreenScanBDMonitor>();
            MonitorPeriodConfig = GetAccesser<T_MonitorPeriodConfig>();
            UIRealTimeConfig = GetAccesser<T_UIRealTimeConfig>();
            // SpotCheckConfig, EmailConfig and NovaICareConfig use model types from the Models
            // namespace. The other accessors use types declared directly in Monitor.DB.Shared.
            SpotCheckConfig = GetAccesser<Models.T_SpotCheckConfig>();
            KeyValue = GetAccesser<T_KeyValue>();
            EmailConfig = GetAccesser<Models.T_EmailConfig>();
            // Each line makes its own GetAccesser call. Whether two accessors share one underlying
            // connection, and so take part in the same RunTransaction, depends entirely on the
            // derived implementation.
            NovaICareConfig = GetAccesser<Models.T_NovaICareConfig>();
            

        }
        /// <summary>
        /// The new() constraint lets an implementation create TModel instances itself with new
        /// TModel(). Both row bases here, DBModel and ScreenIsPrimaryModelBase, set UpdateDate to
        /// the current time in that constructor.
        /// </summary>
        public abstract IDBAccesser<TModel> GetAccesser<TModel>() where TModel : new();

       
    }
}
