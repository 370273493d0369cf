/*
 * Returns a log4net-backed logger whose logger name is the given type string.
 */
namespace Log4NetLibrary
{
    /// <summary>
    /// 日志工厂类：创建不同类型的日志
    /// </summary>
    public class LogFactory
    {
        public ILogService CreateLog(string type)
        {
            return new Log4netService(type);
        }
    }
}
