namespace Monitor.BLL.Service
{
    /// <summary>
    /// 显示屏读取完成消息
    /// </summary>
    public class ScreenReadComplateMessage
    {
    }
}
