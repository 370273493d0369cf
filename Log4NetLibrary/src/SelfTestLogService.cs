/*
 * Writes each level's message as one timestamped line through the shared LCTClassLog, into a dated
 * file under the folder named by typePathName. For example, with flag "A", Warn("x") becomes
 * "[A][Warn]x", and the file line reads "yyyy-MM-dd HH:mm:ss::[A][Warn]x". No level is filtered.
 */
namespace Log4NetLibrary
{
    /// <summary>
    /// 自检日志
    /// </summary>
    public class SelfTestLogService : ILogService
    {
        private string _typePathName;
        private string _flag;

        public SelfTestLogService(string typePathName, string flag)
        {
            _typePathName = typePathName;
            _flag = flag;
        }

        private void OutPut(string message)
        {
            LCTClassLog.GetInstance().WriteToFileAutoPath(_typePathName, message);
        }

        public void Fatal(string message)
        {
            OutPut(string.Concat("[", _flag, "][Fatal]", message));
        }

        public void Error(string message)
        {
            OutPut(string.Concat("[", _flag, "][Error]", message));
        }

        public void Warn(string message)
        {
            OutPut(string.Concat("[", _flag, "][Warn]", message));
        }

        public void Info(string message)
        {
            OutPut(string.Concat("[", _flag, "][Info]", message));
        }

        public void Debug(string message)
        {
            OutPut(string.Concat("[", _flag, "][Debug]", message));
        }
    }
}
