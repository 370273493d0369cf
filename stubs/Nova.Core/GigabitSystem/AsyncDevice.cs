// Stand-in for the maker's asynchronous-device support (Nova.LCT.GigabitSystem.Common and
// AsyncDeviceMessageProxy): the proxy the controller program uses for synchronous systems, which
// can also log in to asynchronous (network) devices, and the monitoring-card configuration it
// forwards to them. The devices are the simulated server's controllers; a device's login
// password is its sending card's Password attribute in the simulated server's settings (none: empty).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.Common
{
    public enum LoginState
    {
        Logined,
        Logout,
        Disconnect
    }

    /// <summary>An asynchronous device a user can log in to.</summary>
    public partial class AsyncDeviceInfo
    {
        public string Sn { get; set; }
        public int ModelID { get; set; }
        public string IP { get; set; }
        public string Password { get; set; }
    }

    public partial class LoginedAsyncDeviceInfo
    {
        public string SN { get; set; }
        public int ModelID { get; set; }
    }

    public partial class AsyncDeviceLoginStateChangeEventArgs : EventArgs
    {
        public LoginState State { get; set; }
        public LoginedAsyncDeviceInfo ChangeDeviceInfo { get; set; }
    }

    /// <summary>The monitoring-card settings an asynchronous device keeps.</summary>
    public partial class HWConfig
    {
        public string SN { get; set; }
        public byte MonitoringType { get; set; }
        public ParameterMonitoringConfig[] ConfigTable { get; set; }

        public class ParameterMonitoringConfig
        {
            public byte ConfigType { get; set; }
            public byte ParamType { get; set; }
            public bool MonitoringEnable { get; set; }
            public int GeneralParam { get; set; }
            public int ExtendParam { get; set; }
            public ParameterExtendedConfig[] AdvParam { get; set; }
        }

        public class ParameterExtendedConfig
        {
            public int ReceiveCardId { get; set; }
            public int ParamContent { get; set; }
        }
    }

    /// <summary>How often an asynchronous device collects monitoring data.</summary>
    public partial class AcquisitionConfig
    {
        public int DataPeriod { get; set; }
        public bool IsAutoRefresh { get; set; }
        public int RetryCount { get; set; }
    }

    public partial interface ILCTServerMessageProxyAsyncDevice : ILCTServerBaseProxy
    {
        bool IsAllAsyncDevice();
        bool Login(AsyncDeviceInfo device);
    }

    public partial class LCTServerMessageProxyAsyncDevice : LCTServerMessageProxy, ILCTServerMessageProxyAsyncDevice
    {
        private readonly Dictionary<string, LoginedAsyncDeviceInfo> _loginedDevices = new Dictionary<string, LoginedAsyncDeviceInfo>();

        public event EventHandler<AsyncDeviceLoginStateChangeEventArgs> OnAsyncDeviceLoginStateChange;

        /// <summary>The devices logged in to, by serial number.</summary>
        public Dictionary<string, LoginedAsyncDeviceInfo> LoginedDevices
        {
            get { return _loginedDevices; }
        }

        /// <summary>Whether every connected controller is an asynchronous device a user is logged in to.</summary>
        public bool IsAllAsyncDevice()
        {
            lock (EquimentObject)
            {
                return EquipmentTable.Count > 0 && EquipmentTable.Values.All(e => _loginedDevices.ContainsKey(e.FirstSenderSN ?? ""));
            }
        }

        public bool Login(AsyncDeviceInfo device)
        {
            if (device == null || !IsRegisted || (device.Password ?? "") != DevicePassword(device.Sn))
            {
                return false;
            }
            var info = new LoginedAsyncDeviceInfo { SN = device.Sn, ModelID = device.ModelID };
            _loginedDevices[device.Sn] = info;
            OnAsyncDeviceLoginStateChange?.Invoke(this, new AsyncDeviceLoginStateChangeEventArgs { State = LoginState.Logined, ChangeDeviceInfo = info });
            return true;
        }

        /// <summary>The password the device with this serial number keeps.</summary>
        private static string DevicePassword(string sn)
        {
            if (!File.Exists(SettingsFile))
            {
                return null;
            }
            XElement sender = XDocument.Load(SettingsFile).Root.Descendants("Sender").FirstOrDefault(s => (string)s.Attribute("SN") == sn);
            return sender == null ? null : (string)sender.Attribute("Password") ?? "";
        }

        public void LogOut()
        {
            foreach (LoginedAsyncDeviceInfo info in _loginedDevices.Values.ToList())
            {
                _loginedDevices.Remove(info.SN);
                OnAsyncDeviceLoginStateChange?.Invoke(this, new AsyncDeviceLoginStateChangeEventArgs { State = LoginState.Logout, ChangeDeviceInfo = info });
            }
        }

        /// <summary>Hands the monitoring-card settings to a logged-in device; false when it is not logged in.</summary>
        public bool SendAsynsHWConfig(string sn, HWConfig config, Action<bool> callback)
        {
            bool ok = sn != null && _loginedDevices.ContainsKey(sn) && config != null;
            callback?.Invoke(ok);
            return ok;
        }

        /// <summary>Hands the collection settings to the logged-in devices (an empty SN: all of them).</summary>
        public bool SendAsyncAcquisitionConfig(string sn, AcquisitionConfig config, Action<bool> callback)
        {
            bool ok = config != null && (string.IsNullOrEmpty(sn) ? _loginedDevices.Count > 0 : _loginedDevices.ContainsKey(sn));
            callback?.Invoke(ok);
            return ok;
        }
    }
}

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>Device state queries: the program hands in how to tell an asynchronous model ID.</summary>
    public static class DeviceStateQuerier
    {
        public static Func<int, bool> VerifyModelIDIsAsync { get; set; }
    }

    /// <summary>
    /// Plain stand-in for the maker's asynchronous-device correction helper: the correction mode
    /// lives in the device, which is not rebuilt, so leaving it only reports back.
    /// </summary>
    public static class AsyncCorrectionHelper
    {
        public static void ExitCorrection(string sn, Action<bool> callback)
        {
            callback?.Invoke(true);
        }
    }
}
