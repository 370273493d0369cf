/*
 * Wraps a log4net logger behind ILogService for the rest of the program. The static constructor
 * runs once per AppDomain before any instance exists: it loads log4net.config from the application
 * folder and prunes old rolled log files. Each instance binds one logger, chosen by type or by
 * name. Every level method checks that the level is enabled and swallows any exception, so logging
 * never throws into callers.
 */
using System;
using System.IO;

namespace Log4NetLibrary
{
    /// <summary>
    /// 日志服务
    /// </summary>
    public sealed class FileLogService : ILogService
    {
        private readonly log4net.ILog _logger;

        /// <summary>
        /// Folder under the roaming application-data directory that holds the monitoring logs; only
        /// the pruning step reads it.
        /// </summary>
        private readonly static string _logPath;
        /// <summary>
        /// Base log file name; rolled copies carry a numeric suffix after it.
        /// </summary>
        private readonly static string _logName;

        static FileLogService()
        {
            _logPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\NovaLCT 2012\Config\Monitoring\Log\";
            _logName = "MonitorManager.log";

            // RelativeSearchPath is set in some hosts, so it is preferred; otherwise the base
            // directory is used.
            string basePath = AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory;
            string filePath = Path.Combine(basePath, "log4net.config");
            FileInfo configFile = new FileInfo(filePath);
            // Watching the file means later edits to log4net.config take effect without a restart.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(configFile);

            //删除日志【当日志超过5个的时候删除最老的日志】
            DeleteMoreLog();
        }

        #region Private Method

        /// <summary>
        /// 删除日志【当日志超过5个的时候删除最老的日志】
        /// </summary>
        private static void DeleteMoreLog()
        {
            // All errors are swallowed because an exception escaping a static constructor would
            // make every later use of this type throw TypeInitializationException.
            try
            {
                if (Directory.Exists(_logPath))
                {
                    string[] allFile = Directory.GetFiles(_logPath);
                    if (allFile != null && allFile.Length > 0)
                    {
                        foreach (var item in allFile)
                        {
                            // Matches the live file and its rolled copies such as
                            // MonitorManager.log.3.
                            if (item.Contains(_logName))
                            {
                                var arr = item.Split(new char[] { '.' });
                                if (arr != null && arr.Length > 0)
                                {
                                    // Only the text after the last dot counts, so dots in the
                                    // folder path do not matter.
                                    var value = arr[arr.Length - 1];
                                    int num = 0;
                                    try
                                    {
                                        // Example: "MonitorManager.log.7" gives 7, which is above
                                        // 5, so it is deleted. "MonitorManager.log" gives "log",
                                        // which fails to parse, so it is kept. The live file and
                                        // copies 1 to 5 survive.
                                        if (int.TryParse(value, out num))
                                        {
                                            if (num > 5)
                                            {
                                                File.Delete(item);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch 
            {

            }
        }

        #endregion
       
        /// <summary>
        /// 使用类作为记录日志依据
        /// </summary>
        /// <param name="logClass">logClass</param>
        public FileLogService(Type logClass)
        {
             // Loggers come from the repository configured in the static constructor, so instances
             // share its appenders.
             _logger = log4net.LogManager.GetLogger(logClass);
        }

        /// <summary>
        /// 使用logname作为记录日志依据
        /// </summary>
        /// <param name="logname">logname</param>
        public FileLogService(string logname)
        {
            _logger = log4net.LogManager.GetLogger(logname);
        }

        /// <summary>
        /// 记录错误
        /// </summary>
        /// <param name="errorMessage"></param>
        public void Fatal(string errorMessage)
        {
            // The enabled check skips disabled levels cheaply, and the empty catch keeps appender
            // failures away from the caller.
            if (_logger.IsFatalEnabled)
            {
                try
                {
                    _logger.Fatal(errorMessage);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 记录错误
        /// </summary>
        /// <param name="errorMessage"></param>
        public void Error(string errorMessage)
        {
            // Same guard-and-swallow pattern as Fatal.
            if (_logger.IsErrorEnabled)
            {
                try
                {
                    _logger.Error(errorMessage);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 记录警告
        /// </summary>
        /// <param name="message"></param>
        public void Warn(string message)
        {
            // Same pattern, at Warn level.
            if (_logger.IsWarnEnabled)
            {
                try
                {
                    _logger.Warn(message);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 记录信息
        /// </summary>
        /// <param name="message"></param>
        public void Info(string message)
        {
            // Same pattern, at Info level.
            if (_logger.IsInfoEnabled)
            {
                try
                {
                    _logger.Info(message);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 记录调试信息
        /// </summary>
        /// <param name="message"></param>
        public void Debug(string message)
        {
            // Same pattern, at Debug level.
            if (_logger.IsDebugEnabled)
            {
                try
                {
                    _logger.Debug(message);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
