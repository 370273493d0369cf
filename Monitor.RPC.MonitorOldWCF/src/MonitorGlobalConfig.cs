namespace Monitor.RPC.MonitorOldWCF
{
    /// <summary>
    /// 监控与上位机通信的地址
    /// </summary>
    public static class MonitorGlobalConfig
    {
        /// <summary>
        /// 服务所在主机：两个程序在同一台电脑上，使用本机回环地址
        /// </summary>
        public static string PipeAddress = "127.0.0.1";

        /// <summary>
        /// 服务端口
        /// </summary>
        public static int PipePort = 8733;
    }
}
