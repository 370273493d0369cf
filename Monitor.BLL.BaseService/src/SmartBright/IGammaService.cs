namespace Monitor.BLL.BaseService.SmartBright
{
    interface IGammaService
    {
        /// <summary>
        /// 获取GAMMA算法
        /// </summary>
        /// <param name="gamma">伽玛值 范围【1.00-3.00】</param>
        int[] GetGamma(double gamma);
    }
}
