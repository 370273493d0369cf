namespace ColorMessageCommon {
    /// <summary>
    /// 接收消息处理
    /// </summary>
    /// <param name="sender">消息来源进程</param>
    /// <param name="e">传输的参数</param>
    /// <returns></returns>
    public delegate int ReceiveMessageDelegate(object sender, ReceiveMessageEventArgs e);
}
