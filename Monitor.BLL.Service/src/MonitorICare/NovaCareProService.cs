// Stand-in for the maker's iCare cloud client, which registers screens with the maker's remote
// care service: that service is not rebuilt and nothing here contacts the network. The node the
// pages choose is kept as the address of the stored iCare configuration, and the screens
// registered (user and nickname per screen) in the stored key-value settings, so the iCare pages
// list, register and refresh against what was kept.
namespace MonitorICare
{
    using Monitor.BLL.Common;
    using Monitor.BLL.Service;
    using Monitor.BLL.Service.ConfigCenter;
    using Monitor.Ioc;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.NetworkInformation;

    /// <summary>
    /// iCare服务节点
    /// </summary>
    public class ServerInfo
    {
        public string label { get; set; }

        public string node { get; set; }
    }

    /// <summary>
    /// 在iCare注册的屏体
    /// </summary>
    public class RegistedScreen
    {
        public string SN { get; set; }

        public string Name { get; set; }

        public string User { get; set; }

        public bool IsRegisted { get; set; }
    }

    public class NovaCareProService
    {
        private const string RegistedScreenKey = "NovaICareRegistedScreens";

        /// <summary>
        /// 可用节点：已保存的iCare配置中的节点
        /// </summary>
        public List<ServerInfo> GetNovaCareNodes(string language)
        {
            NovaICareConfig config = Ioc.Get<INovaICareConfigGet>().GetNovaCareConfig();
            return new List<ServerInfo>() { new ServerInfo() { label = config.NovaICareAddress, node = config.NovaICareAddress } };
        }

        /// <summary>
        /// 使用节点：保存到iCare配置
        /// </summary>
        public void UsedNovaNode(ServerInfo info)
        {
            INovaICareConfigGet configGet = Ioc.Get<INovaICareConfigGet>();
            NovaICareConfig config = configGet.GetNovaCareConfig();
            if (info != null && !string.IsNullOrEmpty(info.node))
            {
                config.NovaICareAddress = info.node;
                configGet.SaveNovaCareConfig(config);
            }
        }

        public List<RegistedScreen> GetRegistedScreen()
        {
            string json = Ioc.Get<IMonitorDBService>().GetKeyValue(RegistedScreenKey);
            return string.IsNullOrEmpty(json) ? new List<RegistedScreen>() : JsonConvert.DeserializeObject<List<RegistedScreen>>(json);
        }

        /// <summary>
        /// 注册屏体，昵称按屏名对应
        /// </summary>
        public Tuple<bool, string> RegisterScreen(List<ScreenAddress> screens, string user, IEnumerable<Tuple<string, string>> nickNames)
        {
            if (screens == null || screens.Count == 0 || string.IsNullOrEmpty(user))
            {
                return new Tuple<bool, string>(false, "no screen or user");
            }
            List<RegistedScreen> registed = GetRegistedScreen().Where(r => !screens.Any(s => s.SN == r.SN)).ToList();
            foreach (var screen in screens)
            {
                var nick = nickNames?.FirstOrDefault(n => n.Item1 == screen.Name);
                registed.Add(new RegistedScreen() { SN = screen.SN, Name = nick?.Item2 ?? screen.Name, User = user, IsRegisted = true });
            }
            if (!Ioc.Get<IMonitorDBService>().SetKeyValue(RegistedScreenKey, JsonConvert.SerializeObject(registed)))
            {
                return new Tuple<bool, string>(false, "save failed");
            }
            INovaICareConfigGet configGet = Ioc.Get<INovaICareConfigGet>();
            NovaICareConfig config = configGet.GetNovaCareConfig();
            config.EnableICare = true;
            configGet.SaveNovaCareConfig(config);
            return new Tuple<bool, string>(true, "");
        }

        public Tuple<bool, string> RegisterScreen(List<ScreenAddress> screens, string user, string screenName)
        {
            return RegisterScreen(screens, user, screens?.Select(s => new Tuple<string, string>(s.Name, screenName)));
        }

        /// <summary>
        /// 注册信息保存在本地，每次读取即为最新
        /// </summary>
        public void RefreshRegisterScreen()
        {
        }

        /// <summary>
        /// 本机网卡地址
        /// </summary>
        public List<string> GetMac(List<string> nodes)
        {
            return NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress().ToString()).Where(m => m.Length > 0).ToList();
        }
    }
}
