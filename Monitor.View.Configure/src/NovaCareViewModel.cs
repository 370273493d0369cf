/*
 * NovaCareViewModel backs the iCare window. Its commands fetch iCare node names from
 * NovaCareProService and the screen list from the database service. They then register the
 * selected screen using the UserName and ScreenName fields. Services are resolved in the
 * constructor through NovaInitCare, and can be resolved again through its command. GetScreen
 * caches the screen records and their addresses, which Register reads later, so the screens must
 * be fetched before registering. Combined displays are refused. Failures while fetching are caught
 * and shown in a message box instead of propagating.
 */
using Monitor.BLL.Service.MonitorDB;
using Monitor.View.Core;
using Monitor.View.Dialog;
using Monitor.BLL.Common;
using MonitorICare;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Monitor.View.Configure
{
    public class NovaCareViewModel : ViewModelBase
    {
        NovaCareProService proService;
        IMonitorDBManagerService dbService;
        /// <summary>
        /// Both caches stay null until GetScreen succeeds. They hold parallel lists, where
        /// screenAddresses[i] is the Address of screeins[i].
        /// </summary>
        List<ScreenAddress> screenAddresses;
        List<SystemScreenInfo> screeins;
        public NovaCareViewModel()
        {
            // Services are resolved at construction, so the other commands work without running
            // NovaInitCare first.
            NovaInitCare(null);
        }

        ICommand novaInitCareHandler;
        public ICommand NovaInitCareHandler
        {
            get
            {
                if (novaInitCareHandler == null)
                {
                    novaInitCareHandler = new RelayCommand<object>(NovaInitCare, (args) =>
                    {
                        return true;
                    });
                }
                return novaInitCareHandler;
            }
        }

        void NovaInitCare(object obj)
        {
            // Running the command again replaces both references with whatever GetService returns
            // at that moment.
            proService = GetService<NovaCareProService>();
            dbService = GetService<IMonitorDBManagerService>();
        }

        ICommand getICareNodeHandler;
        public ICommand GetICareNodeHandler
        {
            get
            {
                if (getICareNodeHandler == null)
                {
                    getICareNodeHandler = new RelayCommand<object>(GetICareNode, (args) =>
                    {
                        return true;
                    });
                }
                return getICareNodeHandler;
            }
        }

        void GetICareNode(object obj)
        {
            try
            {
                // The culture string "zh-cn" is passed through. Only each entry's node is kept,
                // and ICareNodes gets a new list each time rather than being edited in place.
                var servrs = proService.GetNovaCareNodes("zh-cn");
                ICareNodes = servrs.Select(a => a.node).ToList();
            }
            catch (Exception)
            {
                // Any exception only shows a message, and ICareNodes keeps its previous value.
                NovaMessageBox.Show("获取ICare节点失败!", DialogTypeEnum.Default);
            }
        }

        ICommand getSceenHandler;
        public ICommand GetScreenHandler
        {
            get
            {
                if (getSceenHandler == null)
                {
                    getSceenHandler = new RelayCommand<object>(GetScreen, (args) =>
                    {
                        return true;
                    });
                }
                return getSceenHandler;
            }
        }

        void GetScreen(object obj)
        {
            try
            {
                screeins = dbService.GetSystemScreenInfos();
                screenAddresses = screeins.Select(a => a.Address).ToList();
                // ScreenAddress holds only the address names. The user's choice from it comes back
                // as CurScreenAddress, which Register matches by name.
                ScreenAddress = screenAddresses.Select(a => a.Name).ToList();
            }
            catch (Exception)
            {
                NovaMessageBox.Show("获取屏体信息失败!", DialogTypeEnum.Default);
            }
        }

        ICommand registerHandler;
        public ICommand RegisterHandler
        {
            get
            {
                if (registerHandler == null)
                {
                    registerHandler = new RelayCommand<object>(Register, (args) =>
                    {
                        return true;
                    });
                }
                return registerHandler;
            }
        }

        void Register(object obj)
        {
            // A null screeins means GetScreen has never succeeded. A null CurScreenAddress means
            // no screen has been chosen.
            if(CurScreenAddress == null || screeins == null)
            {
                NovaMessageBox.Show("请获取屏体", DialogTypeEnum.Default);
                return;
            }
            // The first screen whose address name equals the selection decides whether
            // registration is allowed.
            var t = screeins.FirstOrDefault(screen => screen.Address.Name == CurScreenAddress);
            if (t.IsCombineDisplay)
            {
                // 组合屏不能注册
                NovaMessageBox.Show("不能直接注册组合屏，请选择其他屏体。", DialogTypeEnum.Default);
                return;
            }
            // Every address with the selected name is sent. If two screens are both named "A" and
            // the first is not combined, both addresses are registered together.
            List<ScreenAddress> list = screenAddresses.Where(a => a.Name == CurScreenAddress).ToList();
            // UserName and ScreenName are sent with their initial values unless they have been
            // edited.
            proService.RegisterScreen(list, UserName, ScreenName);
        }

        ICommand getICareScreenHandler;
        public ICommand GetICareScreenHandler
        {
            get
            {
                if (getICareScreenHandler == null)
                {
                    getICareScreenHandler = new RelayCommand<object>(GetICareScreen, (args) =>
                    {
                        return true;
                    });
                }
                return getICareScreenHandler;
            }
        }

        void GetICareScreen(object obj)
        {
            // The refresh is left to the service, and no result is read or stored here.
            proService.RefreshRegisterScreen();
        }

        ICommand upLoadScreenHandler;
        public ICommand UpLoadScreenHandler
        {
            get
            {
                if (upLoadScreenHandler == null)
                {
                    upLoadScreenHandler = new RelayCommand<object>(UpLoadScreen, (args) =>
                    {
                        return true;
                    });
                }
                return upLoadScreenHandler;
            }
        }

        void UpLoadScreen(object obj)
        {
        }

        ICommand getMacHandler;
        public ICommand GetMacHandler
        {
            get
            {
                if (getMacHandler == null)
                {
                    getMacHandler = new RelayCommand<object>(GetMac, (args) =>
                    {
                        return true;
                    });
                }
                return getMacHandler;
            }
        }

        void GetMac(object obj)
        {
            // The single selected node is wrapped in a one-item list. If nothing is selected, that
            // item is null.
            proService.GetMac(new List<string>() { curCareNode });
        }

        List<string> iCareNodes;
        public List<string> ICareNodes
        {
            get { return iCareNodes; }
            set
            {
                SetProperty(ref iCareNodes, value);
            }
        }

        string curCareNode;
        public string CurCareNode
        {
            get { return curCareNode; }
            set
            {
                SetProperty(ref curCareNode, value);
            }
        }

        List<string> screenAddress;
        public List<string> ScreenAddress
        {
            get { return screenAddress; }
            set
            {
                SetProperty(ref screenAddress, value);
            }
        }

        string curScreenAddress;
        /// <summary>
        /// The value is a name string, not a ScreenAddress object.
        /// </summary>
        public string CurScreenAddress
        {
            get { return curScreenAddress; }
            set
            {
                SetProperty(ref curScreenAddress, value);
            }
        }

        string userName = "13000000000";
        public string UserName
        {
            get { return userName; }
            set
            {
                SetProperty(ref userName, value);
            }
        }

        private string screenName = "MonitorTest";
        public string ScreenName
        {
            get { return screenName; }
            set
            {
                SetProperty(ref screenName, value);
            }
        }
    }
}
