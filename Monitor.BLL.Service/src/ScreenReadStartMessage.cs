namespace Monitor.BLL.Service
{
    /// <summary>
    /// 显示屏开始读取消息
    /// </summary>
    public class ScreenReadStartMessage
    {
    }
}
