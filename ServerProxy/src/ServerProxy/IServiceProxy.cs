using Nova.LCT.Message.Client;
using Nova.Message.Common;
using System;
using System.Collections.Generic;

namespace ServerProxy
{
    /// <summary>
    /// 连接方式
    /// </summary>
    public enum ConnectType
    {
        /// <summary>
        /// 串口上电
        /// </summary>
        ConnectOn = 0,
        /// <summary>
        /// 串口断电
        /// </summary>
        ConnectOff = 1,
    }
    /// <summary>
    /// 设备类型
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// 发送单元
        /// </summary>
        Sender = 0,
        /// <summary>
        /// 发送单元（MCTRL型号）
        /// </summary>
        MCTRLv3 = 0,
        /// <summary>
        /// 接收单元
        /// </summary>
        ScanDB = 1,
        ScanBD = 1,
        /// <summary>
        /// 接收单元（扫描板监控读取所用的叫法）
        /// </summary>
        Large = 1,
        /// <summary>
        /// 多功能卡
        /// </summary>
        FunctionCard = 2,
    }

    /// <summary>
    /// 发送返回状态（包本质的有效性）
    /// </summary>
    public enum RequestResult
    {
        /// <summary>
        /// 未发送，尚无应答
        /// </summary>
        无应答后返回 = 0,
        /// <summary>
        /// ACK正确返回OK
        /// </summary>
        ACK_OK = 1,
        /// <summary>
        /// 超时
        /// </summary>
        ACK_TimeOut,
        /// <summary>
        /// 完成100%
        /// </summary>
        Package_Ok = 10,
        /// <summary>
        /// COM层面完成
        /// </summary>
        COM_Ok = 20,
        /// <summary>
        /// 返回不匹配
        /// </summary>
        ResponseTypeError = 997,
        /// <summary>
        /// 未注册完成事件
        /// </summary>
        NoComplateEvent = 998,
        /// <summary>
        /// 发送失败
        /// </summary>
        SendFail = 999,
    }

    /// <summary>
    /// Common operations for a proxy that sends read and write requests through the server and
    /// reports device and server state by events.
    /// </summary>
    public interface IServiceProxy
    {
        /// <summary>
        /// 当前设备列表
        /// </summary>
        Dictionary<string, EquipmentInfo> EquipmentTable { get; }
        /// <summary>
        /// 发送请求读取数据(ReadData)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        bool SendRequestReadData(PackageRequestReadData pack);
        /// <summary>
        /// 发送请求读取文件(ReadFile)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        bool SendRequestReadFile(PackageRequestReadFile pack);
        /// <summary>
        /// 发送请求写数据(WriteData)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        bool SendRequestWriteData(PackageRequestWriteData pack);
        /// <summary>
        /// 发送请求写文件(WriteFile)
        /// </summary>
        /// <param name="pack"></param>
        /// <returns></returns>
        bool SendRequestWriteFile(PackageRequestWriteFile pack);
        /// <summary>
        /// 检测服务器是否已经注册上
        /// </summary>
        /// <returns></returns>
        bool ServiceIsRegister();
        /// <summary>
        /// 建立链接
        /// </summary>
        /// <param name="com"></param>
        /// <returns></returns>
        bool ConnectEquipment(string com);
        /// <summary>
        /// 设置缓存命令
        /// </summary>
        void SetCacheEnable();
        /// <summary>
        /// 取消缓存命令
        /// </summary>
        void SetCacheDisable();

        /// <summary>
        /// 新设备上线的事件
        /// </summary>
        event EventHandler<DeviceConnectEventArgs> OnNewDeviceOnline;
        /// <summary>
        /// 设备下线的事件
        /// </summary>
        event EventHandler<DeviceConnectEventArgs> OnDeviceOffline;
        /// <summary>
        /// 服务器报错的事件
        /// </summary>
        event EventHandler<ServiceErrorEventArgs> OnServiceError;
        /// <summary>
        /// 服务器恢复正常的事件
        /// </summary>
        event EventHandler<ServiceErrorEventArgs> OnServiceOk;

        /// <summary>
        /// 完成一个包指令的通讯（无论成功否）
        /// </summary>
        event EventHandler<DeviceComplateEventArgs> OnDeviceComplate;
        /// <summary>
        /// 获取realproxy
        /// </summary>
        /// <returns></returns>
        object GetRealProxy();
        /// <summary>
        /// 设置realproxy
        /// </summary>
        void SetRealProxy(object proxy);

        void SetDomeModel();

        void ClearDomeModel();
    }
}
