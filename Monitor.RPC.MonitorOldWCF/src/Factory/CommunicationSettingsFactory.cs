/*
 * Builds the WCF binding for the data service: TCP with no security, the given idle receive
 * timeout, and the message size and XML reader quotas raised to their maximums.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace Monitor.RPC.MonitorOldWCF.Factory
{
    /// <summary>
    /// 通信设置
    /// </summary>
    public static class CommunicationSettingsFactory
    {
        /// <summary>
        /// 数据服务的绑定。Mono的WCF没有双工的命名管道，这里用本机回环地址上的TCP。
        /// </summary>
        /// <param name="timeout">空闲连接保持的时间</param>
        public static Binding CreateDataServicePipeBinding(TimeSpan timeout)
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.ReceiveTimeout = timeout;
            // 监控数据以JSON文本传送，可能很大
            binding.MaxReceivedMessageSize = int.MaxValue;
            // The quotas limit string length, array length and nesting depth inside a message, so
            // large JSON payloads also need them at maximum, beyond the raised message size.
            binding.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
            return binding;
        }
    }
}
