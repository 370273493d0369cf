/*
 * Declares the five severity-level logging calls that every logger in this library implements.
 */
namespace Log4NetLibrary
{
    /// <summary>
    /// 日志功能接口
    /// </summary>
    public interface ILogService
    {
        void Fatal(string message);
        void Error(string message);
        void Warn(string message);
        void Info(string message);
        void Debug(string message);
    }
}
