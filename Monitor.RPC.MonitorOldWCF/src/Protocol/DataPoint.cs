namespace Monitor.RPC.MonitorOldWCF.Protocol
{
    /// <summary>
    /// 上位机的复合数据
    /// </summary>
    public class DataPoint
    {
    }
}
