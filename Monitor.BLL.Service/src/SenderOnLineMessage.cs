using System.Collections.Generic;
using Monitor.HWAccesser.Common;

namespace Monitor.BLL.Service
{
    /// <summary>
    /// 发送卡上线消息
    /// </summary>
    public class SenderOnLineMessage
    {
        /// <summary>
        /// 发送卡地址集
        /// </summary>
        public List<SenderAddress> Addresss { get; set; }
    }
}
