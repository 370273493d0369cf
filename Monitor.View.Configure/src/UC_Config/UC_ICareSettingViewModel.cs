/*
 * Backs the iCare settings page, where the user picks a service node and registers the local
 * screens with it. At construction, NovaInitCare resolves the care and database services, loads
 * the node list, and picks the stored node or the first one. It then reports that choice through
 * SelectedChanged and builds the screen list. GetScreenModel joins the screens from the database,
 * minus combined displays, with the service's registration records by SN to produce
 * ScreenAddressUI. The register, refresh and node-change commands call the same service and
 * rebuild that list when needed; GetICareNode and GetScreenModel catch their exceptions and show a
 * message box instead.
 */
using Monitor.BLL.Common;
using Monitor.View.Converter;
using Monitor.View.Core;
using Monitor.View.Dialog;
using MonitorICare;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Monitor.View.Configure.UC_Config
{
    public class UC_ICareSettingViewModel : ViewModelBase
    {
        KeyValueDBService KeyValueDBService = new KeyValueDBService();
        /// <summary>
        /// Key under which the chosen node is kept in the key-value store; GetCurrentNode reads it
        /// and SelectedChanged writes it.
        /// </summary>
        readonly string CurrentNodeKey = "CurrentNodeKey";
        NovaCareProService proService;
        BLL.Service.MonitorDB.IMonitorDBManagerService dbService;
        /// <summary>
        /// Addresses of the non-combined screens, set by GetScreenModel and passed to
        /// RegisterScreen. It stays null until a load gets past the database read.
        /// </summary>
        List<ScreenAddress> screenAddresses;
        /// <summary>
        /// Full screen records from the database, used to sum each screen's topology width and
        /// height.
        /// </summary>
        List<SystemScreenInfo> screeins;
        private ICommand novaInitCareHandler;
        private ICommand registerHandler;
        private ICommand getICareScreenHandler;
        private ICommand upLoadScreenHandler;
        private ICommand getMacHandler;
        private ICommand _selectedChangedCommand;
        private List<string> iCareNodes;
        private string curCareNode;
        private List<ScreenRegisterModel> screenAddress;
        private string curScreenAddress;
        private string userName = "";
        private string screenName = "ScreenName";

        public UC_ICareSettingViewModel()
        {
            // Runs the full initialization at construction; NovaInitCareHandler lets the view run
            // it again.
            NovaInitCare(null);
        }

        /// <summary>
        /// nova初始化注册
        /// </summary>
        public ICommand NovaInitCareHandler => novaInitCareHandler ?? (novaInitCareHandler = new RelayCommand<object>(NovaInitCare, args => true));

        /// <summary>
        /// nova初始化注册
        /// </summary>
        /// <param name="obj"></param>
        private void NovaInitCare(object obj)
        {
            // The services are resolved first because every step below goes through proService or
            // dbService.
            proService = base.GetService<NovaCareProService>();
            dbService = base.GetService<BLL.Service.MonitorDB.IMonitorDBManagerService>();
            // Order matters: GetCurrentNode falls back to ICareNodes, so the node list has to be
            // loaded first. If that load fails, ICareNodes may be null and the current node
            // becomes null.
            GetICareNode(null); //获取ICare节点
            CurCareNode = GetCurrentNode();
            // Saves and applies the chosen node before the screens are fetched from the service.
            SelectedChanged(null);
            GetScreenModel(null);
        }

        private string GetCurrentNode()
        {
            // An empty or missing stored value falls back to the first listed node, or to null
            // when there is none.
            var curNode = KeyValueDBService.Get<string>(CurrentNodeKey);
            if (string.IsNullOrEmpty(curNode))
            {
                curNode = ICareNodes?.FirstOrDefault();
            }
            return curNode;
        }

        /// <summary>
        /// 获取ICare节点
        /// </summary>
        /// <param name="obj"></param>
        private void GetICareNode(object obj)
        {
            try
            {
                // Requests the nodes with the zh-cn language tag and keeps only each node's name.
                // On an exception, ICareNodes keeps its previous value.
                var nodes = proService.GetNovaCareNodes("zh-cn");
                ICareNodes = nodes.Select(a => a.node).ToList();
            }
            catch (Exception)
            {
                NovaMessageBox.Show("获取ICare节点失败!", DialogTypeEnum.Default);
            }
        }

        /// <summary>
        /// 获取屏体信息
        /// </summary>
        /// <param name="obj"></param>
        private void GetScreenModel(object obj)
        {
            try
            {
                //获取配置文件里的屏体信息
                screeins = dbService.GetSystemScreenInfos();
                // Combined displays are left out, so only separate screens are offered for
                // registration.
                screenAddresses = screeins.Where(s => !s.IsCombineDisplay).Select(a => a.Address).ToList();

                //从ICare获取屏幕信息
                var registedScreens = proService.GetRegistedScreen();
                // The user name shown comes from the first registration record, or is null when
                // the service returns no records.
                UserName = registedScreens.FirstOrDefault()?.User;

                //比对注册信息返回注册屏体信息
                ScreenAddressUI = screenAddresses.Select(s =>
                {
                    ScreenRegisterModel screenRegisterModel = new ScreenRegisterModel() { Name = s.Name };
                    // Screens are matched to registration records by SN. An unregistered screen
                    // gets a null nickname and a null IsRegisted, which the model's setter turns
                    // into false.
                    screenRegisterModel.NickName = registedScreens.FirstOrDefault(r => r.SN == s.SN)?.Name;
                    screenRegisterModel.IsRegisted = registedScreens.FirstOrDefault(r => r.SN == s.SN)?.IsRegisted;
                    // Width and height are sums over all topology entries of the matching screen;
                    // for example, two entries 1920 wide give 3840. A missing topology yields
                    // null, which is stored as 0.
                    screenRegisterModel.Width = screeins.FirstOrDefault(sinfo => sinfo.Address.SN == s.SN)?.Topologys?.Sum(t => t.Width);
                    screenRegisterModel.Height = screeins.FirstOrDefault(sinfo => sinfo.Address.SN == s.SN)?.Topologys?.Sum(t => t.Height);
                    return screenRegisterModel;
                }).ToList();
            }
            catch (Exception)
            {
                // Fields assigned before the failing call keep their new values, so
                // screenAddresses may already be refreshed while ScreenAddressUI still holds the
                // previous list.
                NovaMessageBox.Show("获取屏体信息失败!", DialogTypeEnum.Default);
            }
        }

        /// <summary>
        /// 注册命令
        /// </summary>
        public ICommand RegisterHandler => registerHandler ?? (registerHandler = new RelayCommand<object>(Register, args => true));

        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="obj"></param>
        private void Register(object obj)
        {
            // The checks run in order: a user name is required first, then both screen lists from
            // a completed GetScreenModel.
            if (string.IsNullOrEmpty(UserName))
            {
                NovaMessageBox.Show("用户名不能为空！", DialogTypeEnum.Default);
                return;
            }
            if (screenAddresses == null || ScreenAddressUI == null)
            {
                NovaMessageBox.Show("获取屏体信息失败!", DialogTypeEnum.Default);
                return;
            }
            var screens = screenAddresses.ToList();

            // Sends a copy of the address list together with each row's name and nickname. Item1
            // of the result signals success and Item2 carries the error text.
            var result = proService.RegisterScreen(screens, UserName, ScreenAddressUI.Select(s => new Tuple<string, string>(s.Name, s.NickName)));
            if (result.Item1)
            {
                // Reloads so the rows show the new registration state.
                GetScreenModel(null);
                NovaMessageBox.Show("注册成功！", DialogTypeEnum.Default);
            }
            else
            {
                NovaMessageBox.Show("注册失败,错误信息:" + result.Item2, DialogTypeEnum.Default);
            }
        }

        /// <summary>
        /// 获取ICare屏信息刷新
        /// </summary>
        public ICommand GetICareScreenHandler => getICareScreenHandler ?? (getICareScreenHandler = new RelayCommand<object>(GetICareScreen, args => true));

        /// <summary>
        /// 获取ICare屏信息刷新
        /// </summary>
        /// <param name="obj"></param>
        private void GetICareScreen(object obj)
        {
            // Asks the service to refresh its registration data, then rebuilds the rows from it.
            proService.RefreshRegisterScreen();
            GetScreenModel(null);
        }

        /// <summary>
        /// 立即上报数据
        /// </summary>
        public ICommand UpLoadScreenHandler => upLoadScreenHandler ?? (upLoadScreenHandler = new RelayCommand<object>(UpLoadScreen, args => true));

        /// <summary>
        /// 立即上报数据
        /// </summary>
        /// <param name="obj"></param>
        private void UpLoadScreen(object obj)
        {
        }

        /// <summary>
        /// 获取Mac
        /// </summary>
        public ICommand GetMacHandler => getMacHandler ?? (getMacHandler = new RelayCommand<object>(GetMac, args => true));

        /// <summary>
        /// 获取Mac
        /// </summary>
        /// <param name="obj"></param>
        private void GetMac(object obj)
        {
            // Passes only the current node, wrapped in a one-element list.
            proService.GetMac(new List<string>() { curCareNode });
        }

        /// <summary>
        /// ICare值修改后
        /// </summary>
        public ICommand SelectedChangedCommand => _selectedChangedCommand ?? (_selectedChangedCommand = new RelayCommand<object>(SelectedChanged, arg => true));

        /// <summary>
        /// ICare值修改后
        /// </summary>
        /// <param name="obj"></param>
        private void SelectedChanged(object obj)
        {
            // Saves the node first so the next GetCurrentNode picks it up, then tells the service
            // to use it with an empty label. A null node is saved and sent as it is.
            KeyValueDBService.Save(CurrentNodeKey, CurCareNode);
            proService.UsedNovaNode(new ServerInfo() { label = "", node = CurCareNode });
        }

        /// <summary>
        /// nova节点列表
        /// </summary>
        public List<string> ICareNodes { get => iCareNodes; set => SetProperty(ref iCareNodes, value); }

        /// <summary>
        /// 当前nova节点
        /// </summary>
        public string CurCareNode { get => curCareNode; set => SetProperty(ref curCareNode, value); }

        /// <summary>
        /// 屏体地址列表
        /// </summary>
        public List<ScreenRegisterModel> ScreenAddressUI { get => screenAddress; set => SetProperty(ref screenAddress, value); }

        /// <summary>
        /// 当前屏体地址
        /// </summary>
        public string CurScreenAddress { get => curScreenAddress; set => SetProperty(ref curScreenAddress, value); }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get => userName; set => SetProperty(ref userName, value); }

        /// <summary>
        /// 屏名称
        /// </summary>
        public string ScreenName { get => screenName; set => SetProperty(ref screenName, value); }
    }

    /// <summary>
    /// iCare统一屏幕配置信息Model
    /// </summary>
    public class ScreenRegisterModel : ViewModelBase
    {
        private string name;
        private string nickName;
        /// <summary>
        /// These nullable fields start out non-null, and the setters turn null into false or 0, so
        /// IsRegisted, Width and Height never read back as null.
        /// </summary>
        private bool? isRegisted = false;
        private int? width=0;
        private int? height=0;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get => name; set => SetProperty(ref name, value); }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get => nickName; set => SetProperty(ref nickName, value); }

        /// <summary>
        /// 服务端是否更新
        /// </summary>
        public bool? IsRegisted { get => isRegisted; set => SetProperty(ref isRegisted, value ??false); }

        /// <summary>
        /// 宽度
        /// </summary>
        public int? Width { get => width; set => SetProperty(ref width, value ?? 0); }
        /// <summary>
        /// 高度
        /// </summary>

        public int? Height { get => height; set => SetProperty(ref height, value ?? 0); }
    }
}
