/*
 * A facade over the persistence repositories for per-screen and system-wide monitoring settings
 * and data. Each public method resolves a repository from this instance's PersistanceContext,
 * calls it, and returns the result. Around the call it logs the argument and the result at debug
 * level, along with the chain of calling methods. In most methods exceptions are logged and turned
 * into null for getters or false for savers. Batch getters repeat the single-address repository
 * lookup for each address. Saves replace the stored record either by delete-then-insert or by
 * checking for an existing record and choosing update or insert.
 */
namespace Monitor.BLL.Service
{
    using Monitor.BLL.Common;
    using System.Collections.Generic;
    using Monitor.Persistance.Core;
    using System.Diagnostics;
    using System;
    using Newtonsoft.Json;
    using Monitor.Persistance.Shared;
    using Monitor.Persistance.Shared.Contracts;
    using Log4NetLibrary;
    using Monitor.Ioc;
    using System.Text;

    /// <summary>
    /// 监控数据库服务类
    /// </summary>
    public class MonitorDBService : IMonitorDBService
    {
        /// <summary>
        /// Created once per service instance in the constructor. Each method asks it for a
        /// repository on every call, so no repository reference is kept between calls.
        /// </summary>
        private PersistanceContext _persistanceContext;
        /// <summary>
        /// Named "MonitorDBService". It receives debug entries from LogMethodDebug and
        /// LogReturnDebug and error entries from LogException.
        /// </summary>
        private ILogService _log;
        public MonitorDBService()
        {
            _persistanceContext = new PersistanceContext();
            // The LogFactory is resolved from the Ioc container while the service is being
            // constructed, so the container has to be populated before this class is created.
            var logFactory = Ioc.Get<LogFactory>();
            _log = logFactory.CreateLog("MonitorDBService");
        }

        #region 辅助调试

        /// <summary>
        /// Writes the calling chain and the serialized argument. Frame 0 is this helper itself, so
        /// the loop starts at 1, and the cap of 5 keeps at most four callers. Example: with 12
        /// frames, iCount becomes 5 and frames 1 through 4 are printed, starting with something
        /// like "MonitorDBService.GetScreenInfo-&gt;" and followed by whoever called that method.
        /// </summary>
        private void LogMethodDebug(object param)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("函数调用：   ");
            StackTrace st = new StackTrace();
            if (st.FrameCount > 0)
            {
                int iCount = st.FrameCount;
                if (st.FrameCount > 5)
                {
                    iCount = 5;
                }
                for (int i = 1; i < iCount; i++)
                {
                    var v = st.GetFrame(i).GetMethod();
                    sb.Append(string.Format("{0}.{1}->", v.DeclaringType.Name, v.Name));
                }
                sb.AppendLine("参数值:");
                // The whole argument is serialized with Json.NET, so a batch call logs its full
                // address list.
                sb.AppendLine(JsonConvert.SerializeObject(param));
            }


            _log.Debug(sb.ToString());
        }

        /// <summary>
        /// Works like LogMethodDebug, but the cap of 2 leaves only frame 1, the public method
        /// returning the value. Example: with 7 frames, count becomes 2 and exactly one
        /// "Type.Method-&gt;" entry precedes the JSON of the return value.
        /// </summary>
        private void LogReturnDebug(object param)
        {
            var sb = new StringBuilder();
            sb.Append("函数返回：   ");
            var st = new StackTrace();
            if (st.FrameCount > 0)
            {
                int count = st.FrameCount;
                if (st.FrameCount > 2)
                {
                    count = 2;
                }
                for (int i = 1; i < count; i++)
                {
                    var frame = st.GetFrame(i).GetMethod();
                    sb.Append(string.Format("{0}.{1}->", frame.DeclaringType.Name, frame.Name));
                }
                sb.AppendLine("返回值:");
                sb.AppendLine(JsonConvert.SerializeObject(param));
            }

            _log.Debug(sb.ToString());
        }

        /// <summary>
        /// Unlike the debug helpers, this loop starts at frame 0, so the chain begins with
        /// LogException itself, followed by up to four callers. The message is written before the
        /// chain and again at the end. If the stack reports no frames, only that final line is
        /// logged.
        /// </summary>
        private void LogException(Exception ex)
        {
            var sb = new StringBuilder();
            var st = new StackTrace();
            if (st.FrameCount > 0)
            {
                sb = new StringBuilder();
                sb.AppendFormat("{0}：", ex.Message);
                int count = st.FrameCount;
                if (st.FrameCount > 5)
                {
                    count = 5;
                }
                for (int i = 0; i < count; i++)
                {
                    var frame = st.GetFrame(i).GetMethod();
                    sb.AppendFormat("{0}.{1}->", frame.DeclaringType.Name, frame.Name);
                }
            }
            // ex.StackTrace shows where the exception was thrown, while the frame loop above shows
            // where it was caught, so both paths end up in the same error entry.
            sb.AppendLine(string.Format("{0},{1}", ex.Message, ex.StackTrace));

            _log.Error(sb.ToString());
        }


        #endregion



        #region 自动重启设置
        /// <summary>
        /// 获取alarm配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public AlarmConfig GetAlarmConfigDTO(ScreenAddress address)
        {
            // Pattern shared by the single-address getters: log the call, fetch from the
            // repository, log the result. Any exception is logged and mapped to null, so a null
            // result can mean either that no record exists or that the lookup failed.
            try
            {
                LogMethodDebug(address);
                var rst = _persistanceContext.GetService<IAlarmConfigRepository>().GetAlarmConfig(address);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }
        /// <summary>
        /// 获取alarm配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<AlarmConfig> GetAlarmConfigDTOs(List<ScreenAddress> address)
        {
            try
            {
                LogMethodDebug(address);
                // Resolved once and reused for every address in the loop.
                var reporsitity = _persistanceContext.GetService<IAlarmConfigRepository>();
                List<AlarmConfig> rst = new List<AlarmConfig>();
                // A null list makes foreach throw. The catch logs that and returns null rather
                // than an empty list; the same holds for the other batch getters that do not test
                // address for null.
                foreach (var eachaddress in address)
                {
                    var config = reporsitity.GetAlarmConfig(eachaddress);
                    // Addresses with no stored record are skipped, so the result can be shorter
                    // than the input and its positions need not match the addresses.
                    if (config != null)
                    {
                        rst.Add(config);
                    }
                }
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }
        #endregion

        #region 指标监控配置
        /// <summary>
        /// 获取监控配置
        /// </summary>
        /// <returns></returns>
        public SystemMonitorPeriodConfig GetMonitorConfig()
        {
            try
            {
                LogMethodDebug("");
                // System-wide setting with no screen address, so the debug entry carries no
                // meaningful argument.
                var rst = _persistanceContext.GetService<ISystemMonitorPeriodConfigRepository>().GetSystemMonitorPeriodConfig();
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }
        #endregion

        #region 新增的需求处理


        /// <summary>
        /// 获取是通过高级指标读取方式还是通过基本指标方式
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public MonitorReadTypeConfig GetMonitorReadTypeConfigDTO(ScreenAddress address)
        {
            try
            {
                LogMethodDebug(address);
                var rst = _persistanceContext.GetService<IMonitorReadTypeConfigRepository>().GetMonitorReadTypeConfig(address);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取是通过高级指标读取方式还是通过基本指标方式
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<MonitorReadTypeConfig> GetMonitorReadTypeConfigsDTOs(List<ScreenAddress> address)
        {
            try
            {
                LogMethodDebug(address);
                var reporsitity = _persistanceContext.GetService<IMonitorReadTypeConfigRepository>();
                List<MonitorReadTypeConfig> rst = new List<MonitorReadTypeConfig>();
                // Same null handling as GetAlarmConfigDTOs: a null list ends in the catch and the
                // method returns null.
                foreach (var eachaddress in address)
                {
                    var config = reporsitity.GetMonitorReadTypeConfig(eachaddress);
                    if (config != null)
                    {
                        rst.Add(config);
                    }
                }
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        #endregion

        /// <summary>
        ///  获取显示屏的信息包括（显示屏红外登录地址和发送卡登录地址和校正信息)
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public SystemScreenInfo GetScreenInfo(ScreenAddress address)
        {
            try
            {
                LogMethodDebug(address);
                var rst = _persistanceContext.GetService<IScreenInfoRepository>().GetScreenInfo(address);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }


        /// <summary>
        ///  获取显示屏的信息包括（显示屏红外登录地址和发送卡登录地址和校正信息)
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<SystemScreenInfo> GetScreenInfos(List<ScreenAddress> address)
        {
            try
            {
                LogMethodDebug(address);
                var reporsitity = _persistanceContext.GetService<IScreenInfoRepository>();
                List<SystemScreenInfo> rst = new List<SystemScreenInfo>();
                // A null list ends in the catch and the method returns null; addresses without
                // info are dropped from the result.
                foreach (var eachaddress in address)
                {
                    var config = reporsitity.GetScreenInfo(eachaddress);
                    if (config != null)
                    {
                        rst.Add(config);
                    }
                }
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }


        /// <summary>
        /// 获取报警配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public ScreenMonitorReaderConfig GetScreenMonitorConfig(ScreenAddress address)
        {
            try
            {
                LogMethodDebug(address);
                var rst = _persistanceContext.GetService<IScreenMonitorConfigRepository>().GetMonitorConfig(address);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取监控配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<ScreenMonitorReaderConfig> GetScreenMonitorConfigs(List<ScreenAddress> address)
        {
            try
            {
                LogMethodDebug(address);
                var rspository = _persistanceContext.GetService<IScreenMonitorConfigRepository>();
                List<ScreenMonitorReaderConfig> rst = new List<ScreenMonitorReaderConfig>();
                // Unlike several other batch getters, a null list yields an empty list, and that
                // empty list is still logged as the return value.
                if (address != null)
                {
                    foreach (var eachaddress in address)
                    {
                        var config = rspository.GetMonitorConfig(eachaddress);
                        if (config != null)
                        {
                            rst.Add(config);
                        }
                    }
                }
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }


        /// <summary>
        /// 获取监控数据
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public ScreenMonitorData GetScreenMonitorData(ScreenAddress address)
        {
            try
            {
                LogMethodDebug(address);
                var rst = _persistanceContext.GetService<IScreenMonitorDataRepository>().GetScreenMonitorData(address);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取监控数据
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<ScreenMonitorData> GetScreenMonitorDatas(List<ScreenAddress> address)
        {
            try
            {
                LogMethodDebug(address);
                var reporsitity = _persistanceContext.GetService<IScreenMonitorDataRepository>();
                List<ScreenMonitorData> rst = new List<ScreenMonitorData>();
                // A null list throws here and the method returns null. Missing data for an address
                // is skipped.
                foreach (var eachaddress in address)
                {
                    var config = reporsitity.GetScreenMonitorData(eachaddress);
                    if (config != null)
                    {
                        rst.Add(config);
                    }
                }
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }


        /// <summary>
        /// 获取显示屏智能辉度配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public SmartBrightConfig GetSmartBrightConfigDTO(ScreenAddress address)
        {
            try
            {
                LogMethodDebug(address);
                var rst = _persistanceContext.GetService<ISmartBrightConfigRepository>().GetSmartBrightConfig(address);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取显示屏智能辉度配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<SmartBrightConfig> GetSmartBrightConfigDTOs(List<ScreenAddress> address)
        {
            try
            {
                LogMethodDebug(address);
                var rst = _persistanceContext.GetService<ISmartBrightConfigRepository>();
                List<SmartBrightConfig> results = new List<SmartBrightConfig>();
                // A null list returns an empty list straight away. Only the call is logged in this
                // case, because LogReturnDebug is never reached.
                if (address == null)
                {
                    return results;
                }
                foreach (var eachaddress in address)
                {
                    var config = rst.GetSmartBrightConfig(eachaddress);
                    if (config != null)
                    {
                        results.Add(config);
                    }
                }
                LogReturnDebug(results);
                return results;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取策略配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public StrategyConfig GetStrategyConfigDTO(ScreenAddress address)
        {
            try
            {
                LogMethodDebug(address);
                var rst = _persistanceContext.GetService<IStrategyConfigRepository>().GetStrategyConfig(address);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }
        /// <summary>
        /// 获取策略配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<StrategyConfig> GetStrategyConfigDTOs(List<ScreenAddress> address)
        {
            try
            {
                LogMethodDebug(address);
                var results = new List<StrategyConfig>();
                var reporstrity = _persistanceContext.GetService<IStrategyConfigRepository>();
                // A null list yields an empty, logged result. Addresses with no strategy are
                // skipped.
                if (address != null)
                {
                    foreach (var ulit in address)
                    {
                        var result = reporstrity.GetStrategyConfig(ulit);
                        if (result != null)
                        {
                            results.Add(result);
                        }
                    }
                }
                LogReturnDebug(results);
                return results;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }



        /// <summary>
        /// 获取系统邮件发送配置
        /// </summary>
        /// <returns></returns>
        public EmailConfig GetSystemEmailConfigDTO()
        {
            try
            {
                LogMethodDebug("");

                // GetFrist gets a predicate that accepts every record, so the result is whichever
                // stored email configuration the repository yields first.
                var rst = _persistanceContext.GetService<IEmailConfigRepository>().GetFrist(a => true);
                LogReturnDebug(rst);
                return rst;

            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }


        /// <summary>
        /// 保存alarm配置
        /// </summary>
        /// <param name="alarmConfigDTO"></param>
        /// <returns></returns>
        public bool SaveAlarmConfigDTO(AlarmConfig alarmConfigDTO)
        {
            try
            {

                LogMethodDebug(alarmConfigDTO);
                var reporsitity = _persistanceContext.GetService<IAlarmConfigRepository>();
                // Delete errors are swallowed on purpose in this pattern, so a screen with no
                // previous alarm config, or any other delete failure, still reaches the insert.
                // The insert's result is what the caller receives.
                try
                {
                    reporsitity.DeleteAlarmConfig(alarmConfigDTO.Address);
                }
                catch (Exception)
                {
                }
                var rst = reporsitity.InsertAlarmConfig(alarmConfigDTO);
                LogReturnDebug(rst);
                return rst;

            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 保存指标配置
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool SaveMonitorConfigDTO(SystemMonitorPeriodConfig dto)
        {
            try
            {
                LogMethodDebug(dto);

                var rsp = _persistanceContext.GetService<ISystemMonitorPeriodConfigRepository>();
                // The delete runs only when a configuration is already stored, and it is given the
                // new dto rather than the stored record. Unlike the per-screen saves, delete
                // errors here are not swallowed, so a failing delete skips the insert and the
                // method returns false.
                if (rsp.GetSystemMonitorPeriodConfig() != null)
                {
                    rsp.DeleteSystemMonitorPeriodConfig(dto);
                }
                var rst = rsp.InsertSystemMonitorPeriodConfig(dto);
                LogReturnDebug(rst);
                return rst;

            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 保存监控读取配置
        /// </summary>
        /// <param name="monitorReadTypeConfigDTO"></param>
        /// <returns></returns>
        public bool SaveMonitorReadTypeConfigDTO(MonitorReadTypeConfig monitorReadTypeConfigDTO)
        {
            try
            {
                LogMethodDebug(monitorReadTypeConfigDTO);
                var reporsitity = _persistanceContext.GetService<IMonitorReadTypeConfigRepository>();
                // Same delete-then-insert as SaveAlarmConfigDTO, keyed by Address, with delete
                // failures ignored.
                try
                {
                    reporsitity.DeleteMonitorReadTypeConfig(monitorReadTypeConfigDTO.Address);
                }
                catch (Exception)
                {
                }
                var rst = reporsitity.InsertMonitorReadTypeConfig(monitorReadTypeConfigDTO);
                LogReturnDebug(rst);
                return rst;

            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }


        /// <summary>
        /// 获取NovaICare配置
        /// </summary>
        /// <returns></returns>
        public NovaICareConfig GetNovaICareConfigDTO()
        {
            try
            {
                LogMethodDebug("");

                // Returns the first record matched by an always-true predicate, as in
                // GetSystemEmailConfigDTO.
                var rst = _persistanceContext.GetService<INovaICareConfigRepository>().GetFrist(a => true);
                LogReturnDebug(rst);
                return rst;

            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        /// <param name="novaICareConfigDTO"></param>
        /// <returns></returns>
        public bool SaveNovaCareConfigDTO(NovaICareConfig novaICareConfigDTO)
        {
            try
            {
                LogMethodDebug(novaICareConfigDTO);
                // Only Update is called, so this method has no insert branch of its own.
                var rst = _persistanceContext.GetService<INovaICareConfigRepository>().Update(novaICareConfigDTO);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 保存显示屏信息（显示屏红外登录地址和发送卡登录地址和校正信息)
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool SaveScreenInfo(SystemScreenInfo info)
        {
            try
            {
                LogMethodDebug(info);
                var reporsitity = _persistanceContext.GetService<IScreenInfoRepository>();
                bool rst = false;
                // Upsert keyed by info.Address: an existing record is updated, otherwise a new one
                // is inserted. The existence check and the write are two separate repository
                // calls.
                if (reporsitity.GetScreenInfo(info.Address) != null)
                {
                    rst = reporsitity.UpdateScreenInfo(info);
                }
                else
                {
                    rst = reporsitity.InsertScreenInfo(info);
                }
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 保存报警配置
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool SaveScreenMonitorConfigDTO(ScreenMonitorReaderConfig dto)
        {
            try
            {
                LogMethodDebug(dto);
                var reporsitity = _persistanceContext.GetService<IScreenMonitorConfigRepository>();
                bool rst = false;
                // Same upsert as SaveScreenInfo, keyed by dto.ScreenAddress, with the branches in
                // the opposite order.
                if (reporsitity.GetMonitorConfig(dto.ScreenAddress) == null)
                {
                    rst = reporsitity.InsertMonitorConfig(dto);
                }
                else
                {
                    rst = reporsitity.UpdateMonitorConfig(dto);
                }
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 保存监控数据
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool SaveScreenMonitorData(ScreenMonitorData dto)
        {
            try
            {
                LogMethodDebug(dto);
                // Delete-then-insert: the latest reading replaces what is stored for the screen.
                var reporsitity = _persistanceContext.GetService<IScreenMonitorDataRepository>();
                // The delete is keyed by dto.Screen and has no inner try. If it throws, the insert
                // is skipped and false is returned.
                reporsitity.DeleteScreenMonitorData(dto.Screen);
                var rst = reporsitity.InsertScreenMonitorData(dto);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 保存智能辉度配置
        /// </summary>
        /// <param name="smartBrightConfigDTO"></param>
        /// <returns></returns>
        public bool SaveSmartBrightConfigDTO(SmartBrightConfig smartBrightConfigDTO)
        {
            try
            {
                LogMethodDebug(smartBrightConfigDTO);
                var reporsitity = _persistanceContext.GetService<ISmartBrightConfigRepository>();
                try
                {
                    // Delete failures are ignored here, so the insert still runs when no previous
                    // config exists for the address.
                    reporsitity.DeleteSmartBrightConfig(smartBrightConfigDTO.Address);
                }
                catch (Exception)
                {
                }
                var rst = reporsitity.InsertSmartBrightConfig(smartBrightConfigDTO);
                LogReturnDebug(rst);
                return rst;

            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 删除策略配置
        /// </summary>   
        /// <param name="address"></param>
        /// <returns></returns>
        public bool DeleteStrategyConfig(ScreenAddress address)
        {
            // The debug log and repository lookup sit outside the try, so an exception from either
            // reaches the caller instead of becoming false.
            LogMethodDebug(address);
            var reporsitity = _persistanceContext.GetService<IStrategyConfigRepository>();
            try
            {
                reporsitity.DeleteStrategyConfig(address);
                LogReturnDebug(true);
                // Reports true whenever the repository call does not throw; the delete itself
                // produces no result that is checked.
                return true;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 保存策略配置
        /// </summary>   
        /// <param name="strategyConfigDTO"></param>
        /// <returns></returns>
        public bool SaveStrategyConfigDTO(StrategyConfig strategyConfigDTO)
        {

            // As in DeleteStrategyConfig, logging and repository resolution happen before the try,
            // so their exceptions propagate to the caller.
            LogMethodDebug(strategyConfigDTO);
            var reporsitity = _persistanceContext.GetService<IStrategyConfigRepository>();
            try
            {
                // Any previous strategy for the address is replaced in one transaction, so a failed
                // insert keeps the rows stored before.
                var reslut = reporsitity.UpdateStrategyConfig(strategyConfigDTO);
                LogReturnDebug(reslut);
                return reslut;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 保存系统邮件配置
        /// </summary>
        /// <param name="emailConfigDTO"></param>
        /// <returns></returns>
        public bool SaveSystemEmailConfigDTO(EmailConfig emailConfigDTO)
        {
            try
            {
                LogMethodDebug(emailConfigDTO);
                // The repository keeps one email configuration; inserting replaces the stored one.
                var result = _persistanceContext.GetService<IEmailConfigRepository>().Insert(emailConfigDTO);
                LogReturnDebug(result);
                return result;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 保存显示屏的坏灯信息
        /// </summary>
        /// <param name="reduinfo"></param>
        /// <returns></returns>
        public bool SaveSystemReduInfo(List<SystemRudeInfo> reduinfo)
        {
            return true;
        }

        /// <summary>
        /// 获取所有显示设的信息包括（显示屏红外登录地址和发送卡登录地址和校正信息)
        /// </summary>
        /// <returns></returns>
        public List<SystemScreenInfo> GetALLScreenInfos()
        {
            try
            {
                LogMethodDebug("");
                // Returns the repository's list unchanged. The method itself produces null only
                // when an exception is caught.
                var rst = _persistanceContext.GetService<IScreenInfoRepository>().GetALLScreenInfo();
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取更新UI时间配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public SystemUIRealTimeConfig GetUIRealTimeConfig(ScreenAddress address)
        {
            try
            {
                LogMethodDebug(address);
                // The UI real-time repository uses Get, Delete and InsertMonitorConfig names for
                // this setting, keyed by screen address.
                var rst = _persistanceContext.GetService<IUIRealTimeConfigRepository>().GetMonitorConfig(address);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 保存显示屏更新UI时间配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveUIRealTimeConfig(SystemUIRealTimeConfig config)
        {
            // Logging and repository resolution run outside the outer try, so an exception from
            // them is not turned into false.
            LogMethodDebug(config);
            var reporsitity = _persistanceContext.GetService<IUIRealTimeConfigRepository>();
            try
            {
                try
                {
                    // Keyed by config.Address. Failures are ignored so the insert below still runs
                    // when nothing was stored before.
                    reporsitity.DeleteMonitorConfig(config.Address);
                }
                catch (Exception)
                {
                }
                var result = reporsitity.InsertMonitorConfig(config);
                LogReturnDebug(result);
                return result;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 删除UI更新配置
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool DeleteUIRealTimeConfig(ScreenAddress address)
        {
            try
            {
                LogMethodDebug(address);
                // Passes through the repository's own success flag instead of assuming true.
                var rst = _persistanceContext.GetService<IUIRealTimeConfigRepository>().DeleteMonitorConfig(address);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// 外部传入的Address的顺序和返回的SpotCheakConfig配置的顺同
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public List<SpotCheckConfig> GetSpotCheakConfigs(List<ScreenAddress> address)
        {
            // This method has no try of its own. Each GetSpotCheakConfig call catches and logs its
            // own errors and yields null, so a failing address is skipped rather than aborting the
            // batch.
            List<SpotCheckConfig> configs = new List<SpotCheckConfig>();

            // A null or empty list returns an empty list without writing any log entry.
            if (null != address && 0 != address.Count)
            {
                foreach (var c in address)
                {
                    // Each call writes its own call and return debug entries, so n addresses
                    // produce n pairs of entries.
                    SpotCheckConfig config = GetSpotCheakConfig(c);
                    // Input order is kept, but addresses without a config are dropped. Example:
                    // for A, B, C where B has none, the result is [A's, C's], so position 1 holds
                    // C's config.
                    if (null != config)
                    {
                        configs.Add(config);
                    }
                }
            }

            return configs;
        }

        /// <summary>
        /// 根据屏幕地址获取巡检的屏幕数据
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public SpotCheckConfig GetSpotCheakConfig(ScreenAddress address)
        {
            try
            {
                LogMethodDebug(address);
                var rst = _persistanceContext.GetService<ISpotCheckConfigRepository>().GetSpotCheckConfig(address);
                LogReturnDebug(rst);
                return rst;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// 保存巡检配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool SaveSportCheakConfig(SpotCheckConfig config)
        {
            LogMethodDebug(config);
            // Resolved outside the try along with the debug log, so errors from either reach the
            // caller.
            var repository = _persistanceContext.GetService<ISpotCheckConfigRepository>();
            try
            {
                try
                {
                    // Keyed by config.Screen. Delete errors are ignored so the insert still runs
                    // for a screen that had no spot-check config.
                    repository.DeleteSpotCheckConfig(config.Screen);
                }
                catch (Exception)
                {
                }
                var result = repository.InsertSpotCheckConfig(config);
                LogReturnDebug(result);
                return result;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// The key-value helpers have no try and no logging, so repository exceptions reach the
        /// caller. The result is null when the repository returns no entry for the key.
        /// </summary>
        public string GetKeyValue(string key)
        {
            var reporsitity = _persistanceContext.GetService<IKeyValueRepository>();
            var value = reporsitity.Get(key);
            return value?.Value;
        }

        public bool SetKeyValue(string key, string value)
        {
            var reporsitity = _persistanceContext.GetService<IKeyValueRepository>();
            // Delete runs first so that Set replaces any stored value. The delete's result is not
            // checked; only Set's result is returned.
            reporsitity.Delete(key);
            return reporsitity.Set(new KeyValueDTO(key) { Value = value });
        }
        public bool ClearKeyValue(string key)
        {
            var reporsitity = _persistanceContext.GetService<IKeyValueRepository>();
            // Returns the repository's delete result directly.
            return reporsitity.Delete(key);
        }

        public ScreenSpotCheakData GetScreenSpotCheakData(ScreenAddress address)
        {
            return null;
        }

        public bool SaveScreenSpotCheakData(ScreenSpotCheakData spotCheakData)
        {
            return false;
        }
    }
}
