using Monitor.BLL.Common;
using System;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// 读取显示屏亮度事件
    /// </summary>
    public class ReadBrightEventArgs : EventArgs
    {
        /// <summary>
        /// 是否读取成功
        /// </summary>
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// 显示屏地址
        /// </summary>
        public ScreenAddress Address { get; set; }

        /// <summary>
        /// 亮度值
        /// </summary>
        public byte BrightValue { get; set; }

        /// <summary>
        /// 读取显示屏亮度事件
        /// </summary>
        public ReadBrightEventArgs(ScreenAddress address, bool isSuccessed, byte brightValue)
        {
            // This class only carries data, and a failed read still carries a BrightValue, so
            // check IsSuccessed before using it.
            this.Address = address;
            this.IsSuccessed = isSuccessed;
            this.BrightValue = brightValue;
        }
    }

    /// <summary>
    /// 设置显示屏亮度事件参数
    /// </summary>
    public class SetBrightEventArgs : EventArgs
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccessed { get; set; }

        /// <summary>
        /// 显示屏地址
        /// </summary>
        public ScreenAddress Address { get; set; }

        /// <summary>
        /// 亮度类型
        /// </summary>
        public SetBrightType SType { get; set; }

        /// <summary>
        /// 亮度值
        /// </summary>
        public byte BrightValue { get; set; }

        /// <summary>
        /// 设置显示屏亮度事件参数
        /// </summary>
        public SetBrightEventArgs(ScreenAddress address, bool isSuccessed, SetBrightType sType, byte brightValue)
        {
            // A failed set still reports the requested type and value, so handlers must check
            // IsSuccessed first.
            this.Address = address;
            this.IsSuccessed = isSuccessed;
            this.SType = sType;
            this.BrightValue = brightValue;
        }
    }

    /// <summary>
    /// 亮度异常：用于设置亮度
    /// </summary>
    public class BrightException : Exception
    {
        /// <summary>
        /// 显示器地址
        /// </summary>
       public ScreenAddress Address { get; private set; }
        /// <summary>
        /// Carries the screen address so that handlers can tell which screen's brightness operation
        /// failed without parsing the message.
        /// </summary>
        public BrightException(ScreenAddress address, string message)
            :base(message)
        {
            this.Address = address;
        }
    }

    /// <summary>
    /// 显示屏监控数据处理事件参数
    /// </summary>
    public class ScreenMonitorEventArgsBase : EventArgs
    {
        /// <summary>
        /// 显示屏地址
        /// </summary>
        public ScreenAddress Address { get; set; }
    }

    /// <summary>
    /// 显示屏监控数据处理事件参数
    /// </summary>
    public class ScreenMonitorEventArgs : ScreenMonitorEventArgsBase
    {
        /// <summary>
        /// 显示屏监控数据
        /// </summary>
        public ScreenMonitorData Monitor { get; set; }
    }

    /// <summary>
    /// 显示屏扫描板监控数据处理事件参数
    /// </summary>
    public class OneScreenScanBDMonitorEventArgs : ScreenMonitorEventArgsBase
    {
        /// <summary>
        /// 扫描板监控数据
        /// </summary>
        public ScreenScanBDMonitor Monitor { get; set; }
    }

    /// <summary>
    /// 显示屏发送卡监控数据处理事件参数
    /// </summary>
    public class OneScreenSenderMonitorEventArgs : ScreenMonitorEventArgsBase
    {
        /// <summary>
        /// 发送卡监控数据
        /// </summary>
        public ScreenSenderMonitor Monitor { get; set; }
    }

    /// <summary>
    /// 显示屏开始读取取监控数据事件参数
    /// </summary>
    public class ScreenMonitorStartReadEventArgs : ScreenMonitorEventArgsBase
    {
    }

    /// <summary>
    /// 显示屏读取监控数据完成事件参数
    /// </summary>
    public class ScreenMonitorReadComplateEventArgs : ScreenMonitorEventArgsBase
    {
        /// <summary>
        /// True when at least one item in this screen's read failed; set by whoever raises the
        /// event.
        /// </summary>
        public bool IsHaveError { get; set; }
    }

    /// <summary>
    /// 显示屏读取监控数据项事件
    /// </summary>
    public class ScreenMonitorReadItemEventArgs : ScreenMonitorEventArgsBase
    {
        /// <summary>
        /// 显示屏类型
        /// </summary>
        public SystemMonitorType SMType { get; set; }
        /// <summary>
        /// 发送卡序号
        /// </summary>
        public int SenderIndex { get; set; }
        /// <summary>
        /// 端口序号
        /// </summary>
        public int PortIndex { get; set; }
        /// <summary>
        /// 连接序号
        /// </summary>
        public int ConnectIndex { get; set; }
        /// <summary>
        /// 是否读取成功
        /// </summary>
        public bool IsSucess { get; set; }
    }

    public static class BrightValueHelper
    {
        public static byte BrightPercentToValue(float brightPercent)
        {
            // The cast truncates, and it is not clamped: 100% gives 255, and values above 100% or
            // below 0 wrap or are undefined under unchecked casts.
            return (byte)(brightPercent * 255f / 100f);
        }

        public static float BrightValueToPercent(byte brightValue)
        {
            // Inverse of the conversion above, but not exact after truncation: 127 gives about
            // 49.8%.
            return (brightValue / 255f) * 100f;
        }
    }
}
