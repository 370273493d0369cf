/*
 * Wraps a log4net logger behind ILogService so callers never receive logging exceptions. The
 * static constructor runs once before first use. It fixes the log folder and file name, loads
 * log4net.config and watches it for changes, then prunes old numbered log files. Each instance
 * binds to one log4net logger, chosen by type or by name. Each level method checks whether that
 * level is enabled before writing, and it discards any exception the write raises.
 */
using log4net;
using System;
using System.IO;

namespace Log4NetLibrary
{
    public sealed class Log4netService : ILogService
    {
        private readonly ILog _logger;
        private static readonly string _logPath;
        private static readonly string _logName;

        static Log4netService()
        {
            _logPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+ "\\SyveTra 2012\\Config\\Monitoring\\Log\\";
            _logName = "MonitorManager.log";
           
            // RelativeSearchPath is used when it is not null, otherwise BaseDirectory;
            // ConfigureAndWatch reloads the configuration when that file changes.
            var log4NetConfig = new FileInfo(Path.Combine(AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory, "log4net.config"));
            log4net.Config.XmlConfigurator.ConfigureAndWatch(log4NetConfig);
            DeleteMoreLog();
        }

        /// <summary>
        /// Deletes files in the log folder whose path contains the log name and whose last
        /// dot-separated part is an integer above 5. For example, MonitorManager.log.7 is removed,
        /// MonitorManager.log.3 is kept, and MonitorManager.log is kept because "log" does not
        /// parse. A missing folder skips the work, and every exception is swallowed so the type
        /// initializer does not fail here.
        /// </summary>
        private static void DeleteMoreLog()
        {
            try
            {
                if (Directory.Exists(_logPath))
                {
                    var fils = Directory.GetFiles(_logPath);
                    if (fils != null && fils.Length > 0)
                    {
                        foreach (var item in fils)
                        {
                            if (item.Contains(_logName))
                            {
                                var tempAct = item.Split('.');
                                if (tempAct != null && tempAct.Length > 0)
                                {
                                    var index = tempAct[tempAct.Length - 1];
                                    int n = 0;
                                    try
                                    {
                                        if (int.TryParse(index, out n))
                                        {
                                            if (n > 5)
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
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 使用类型初始化日志记录器
        /// </summary>
        /// <param name="logClass">日志类型</param>
        public Log4netService(Type logClass)
        {
            // A logger obtained by type is named by the type's full name, so messages follow that
            // name's configuration.
            _logger = LogManager.GetLogger(logClass);
        }

        /// <summary>
        /// 使用标记名称初始化日志记录器
        /// </summary>
        /// <param name="logname">日志名称</param>
        public Log4netService(string logname)
        {
            _logger = LogManager.GetLogger(logname);
        }

        public void Fatal(string errorMessage)
        {
            // The level check skips the call when that level is disabled, and the empty catch
            // keeps appender failures from reaching the caller; Error, Warn, Info and Debug follow
            // the same pattern.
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

        public void Error(string errorMessage)
        {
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

        public void Warn(string message)
        {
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

        public void Info(string message)
        {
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


        public void Debug(string message)
        {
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
