using System.Collections.Generic;
using Monitor.HWAccesser.Common;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 发送卡离线消息
    /// </summary>
    public class SenderOffLineMessage
    {
        /// <summary>
        /// 发送卡地址集
        /// </summary>
        public List<SenderAddress> Addresss { get; set; }
    }
}
