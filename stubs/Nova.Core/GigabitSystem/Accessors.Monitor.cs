// Stand-ins for the maker's accessors the monitoring hardware accessers (Monitor.HWAccesser) hand
// the LCT server proxy to (Nova.LCT.GigabitSystem.CommonInfoAccessor and .HWConfigAccessor): the
// base information of every port (screens, redundancy, first sending card), a receiving card's
// parameters, the sending cards' state (work state, redundancy, refresh rate, version, input
// source, PCB version), the output ports' links and the function cards found behind the ports. Each
// reads through the proxy and answers through its callback on a worker thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using Nova.Xml.Serialization;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>0 switches a function card's power port off, 1 on.</summary>
    public enum PowerOperateType
    {
        Close = 0,
        Open = 1
    }

    public enum BaudRateType
    {
        BaudRate1200,
        BaudRate2400,
        BaudRate4800,
        BaudRate9600
    }

    public enum OutDeviceType
    {
        OutputDevice_None,
        OutputDevice_LightSensor,
        OutputDevice_TemperatureSensor
    }

    /// <summary>A function card: behind a sending card's port, or on the serial port itself.</summary>
    public partial class FunctionCardLocation
    {
        public string CommPort { get; set; }
        public int SenderIndex { get; set; }
        public int PortIndex { get; set; }
        public int FuncCardIndex { get; set; }
        public bool IsConnectCommPort { get; set; }
    }

    public enum RedundantStateType
    {
        DMA_REDU_NONE = 0,
        DMA_REDU_WORKING = 1
    }

    /// <summary>The redundancy state of each output port of one sending card.</summary>
    public partial class SenderRedundantStateInfo
    {
        public Dictionary<int, RedundantStateType> RedundantStateTypeList { get; set; }
    }

    /// <summary>What the hardware of one serial port holds: screens, graphics card, redundancy.</summary>
    public partial class OneCOMHWBaseInfo
    {
        public string FirstSenderSN { get; set; }
        public GraphicsDVIPortInfo GraphicsDviInfo { get; set; }
        public List<ILEDDisplayInfo> LEDDisplayInfoList { get; set; }
        public List<SenderRedundancyInfo> ReduInfoList { get; set; }
    }

    public partial class AllCOMHWBaseInfo
    {
        public SerializableDictionary<string, OneCOMHWBaseInfo> AllInfoDict { get; set; }

        public AllCOMHWBaseInfo()
        {
            AllInfoDict = new SerializableDictionary<string, OneCOMHWBaseInfo>();
        }
    }
}

namespace Nova.LCT.GigabitSystem.CommonInfoAccessor
{
    public partial class CompleteReadAllComHWBaseInfoParams
    {
        public AllCOMHWBaseInfo AllInfo { get; set; }
    }

    public delegate void CompleteReadAllComHWBaseInfoCallBack(CompleteReadAllComHWBaseInfoParams args, object userToken);

    /// <summary>Reads the screen configuration and redundancy kept by each port's first sending card.</summary>
    public partial class AllCOMHWBaseInfoAccessor
    {
        private readonly ILCTServerBaseProxy _proxy;

        public AllCOMHWBaseInfoAccessor(ILCTServerBaseProxy proxy)
        {
            _proxy = proxy;
        }

        /// <summary>The callback runs once, with every connected port, unless the read could not start.</summary>
        public HWSoftwareSpaceRes ReadAllComHWBaseInfo(CompleteReadAllComHWBaseInfoCallBack callback, object userToken)
        {
            if (_proxy == null)
            {
                return HWSoftwareSpaceRes.kHardwareSpace_ReadConfig_NoProxy;
            }
            if (!_proxy.IsRegisted)
            {
                return HWSoftwareSpaceRes.kHardwareSpace_ReadConfig_Failed;
            }
            List<KeyValuePair<string, EquipmentInfo>> ports;
            lock (_proxy.EquimentObject)
            {
                ports = _proxy.EquipmentTable.ToList();
            }
            Task.Run(() =>
            {
                var all = new AllCOMHWBaseInfo();
                foreach (KeyValuePair<string, EquipmentInfo> port in ports)
                {
                    var cardType = (NSCardType)port.Value.ModuleID;
                    var screen = Load(done => new ScreenInfoAccessor(_proxy, cardType, port.Key).LoadDviScreenInfoFromHW(done)) as ScreenDviInfoObj;
                    var redu = Load(done => new RedundancyInfoAccessor(_proxy, cardType, port.Key).LoadReduInfoFromHW(done)) as RedundancyInfoObject;
                    all.AllInfoDict[port.Key] = new OneCOMHWBaseInfo
                    {
                        FirstSenderSN = port.Value.FirstSenderSN,
                        GraphicsDviInfo = screen == null ? null : screen.DviInfo,
                        LEDDisplayInfoList = screen == null ? null : screen.DisplayInfoList,
                        ReduInfoList = redu == null ? null : redu.SenderReduInfoList
                    };
                }
                callback(new CompleteReadAllComHWBaseInfoParams { AllInfo = all }, userToken);
            });
            return HWSoftwareSpaceRes.kCommand_No_Error;
        }

        private static object Load(Func<LoadCommonInfoCompeleteCallBack, HWSoftwareSpaceRes> load)
        {
            object result = null;
            using (var done = new ManualResetEvent(false))
            {
                if (load((s, e) => { result = e.SoftwareSpaceObj; done.Set(); }) == HWSoftwareSpaceRes.OK)
                {
                    done.WaitOne(2 * CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT + BlockingRequest.Margin);
                }
            }
            return result;
        }
    }
}

namespace Nova.LCT.GigabitSystem.HWConfigAccessor
{
    public partial class FunctionCardLocateInfo
    {
        public List<FunctionCardLocation> UseableFunctionCardList { get; set; }
    }

    public delegate void ReadAllFunctionCardCallBack(FunctionCardLocateInfo info, object userToken);

    /// <summary>
    /// Finds the function cards behind every output port of every sending card: cards answer in
    /// cascade order, so a port's search ends at the first index that does not answer.
    /// </summary>
    public partial class FunctionCardFinderAccessor
    {
        private readonly ILCTServerBaseProxy _proxy;

        public FunctionCardFinderAccessor(ILCTServerBaseProxy proxy)
        {
            _proxy = proxy;
        }

        /// <summary>The callback runs once with all cards found; false when there is no server.</summary>
        public bool ReadAllFunctionCardOnPort(ReadAllFunctionCardCallBack callback, object userToken)
        {
            if (_proxy == null || !_proxy.IsRegisted)
            {
                return false;
            }
            List<KeyValuePair<string, EquipmentInfo>> ports;
            lock (_proxy.EquimentObject)
            {
                ports = _proxy.EquipmentTable.ToList();
            }
            Task.Run(() =>
            {
                var found = new List<FunctionCardLocation>();
                foreach (KeyValuePair<string, EquipmentInfo> port in ports)
                {
                    for (int sender = 0; sender < port.Value.EquipTypeCount; sender++)
                    {
                        for (int portIndex = 0; portIndex < AddressMapping.Sender_PortCount; portIndex++)
                        {
                            for (ushort card = 0; IsAnswering(port.Key, (byte)sender, (byte)portIndex, card); card++)
                            {
                                found.Add(new FunctionCardLocation { CommPort = port.Key, SenderIndex = sender, PortIndex = portIndex, FuncCardIndex = card });
                            }
                        }
                    }
                }
                callback(new FunctionCardLocateInfo { UseableFunctionCardList = found }, userToken);
            });
            return true;
        }

        private bool IsAnswering(string port, byte sender, byte portIndex, ushort card)
        {
            uint address = AddressMapping.FuncCard_PowerPortCtrlAddr;
            return BlockingRequest.Read(_proxy, new PackageRequestReadData(port, 0xFE, sender, 2, portIndex, card, address >> 16, (ushort)address, 0,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "FindFunctionCard", 1, null, null)) != null;
        }
    }

    public partial class CompletedReadScanBdPropInfo
    {
        public ReadConfigRes ReadRes { get; set; }
        public ScanBoardProperty ScanBdProperty { get; set; }
    }

    public delegate void CompletedReadScanBdPropCallBack(CompletedReadScanBdPropInfo info);

    /// <summary>Reads one receiving card's parameter block into a ScanBoardProperty.</summary>
    public partial class ScannerPropertyReader
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _portName;

        public ScannerPropertyReader(ILCTServerBaseProxy proxy, string portName)
        {
            _proxy = proxy;
            _portName = portName;
        }

        /// <summary>The callback always runs once: kSuccess with the property, or Failed.</summary>
        public void ReadMinScanBdInfo(ScanBoardPosition position, CompletedReadScanBdPropCallBack callback)
        {
            uint address = AddressMapping.Scanner_ParameterAddr;
            var pack = new PackageRequestReadData(_portName, 0xFE, position.SenderIndex, 1, position.PortIndex, (ushort)position.ScanBdIndex,
                address >> 16, (ushort)address, 0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadMinScanBdInfo", AddressMapping.Scanner_ParameterOccupancy, null, null);
            Task.Run(() =>
            {
                byte[] data = BlockingRequest.Read(_proxy, pack);
                var property = new ScanBoardProperty();
                bool ok = data != null && property.FromArray(data);
                callback(new CompletedReadScanBdPropInfo { ReadRes = ok ? ReadConfigRes.kSuccess : ReadConfigRes.Failed, ScanBdProperty = ok ? property : null });
            });
        }
    }

    /// <summary>Each port's sending cards, in cascade order: one entry per card in every list.</summary>
    public partial class CompleteRefreshSenderDviEventArgs : EventArgs
    {
        public bool IsRefreshSuccess { get; set; }
        public Dictionary<string, List<WorkStatusType>> StatusDic { get; set; }
        /// <summary>By sending card index.</summary>
        public Dictionary<string, Dictionary<int, SenderRedundantStateInfo>> RedundantState { get; set; }
        public Dictionary<string, List<ValueInfo>> RefreshRateDic { get; set; }
        public Dictionary<string, List<VersionItem>> SenderVisionDic { get; set; }
        public Dictionary<string, List<string>> InputSourceDic { get; set; }
        public Dictionary<string, List<int>> SenderPCBVersionDic { get; set; }
    }

    /// <summary>Reads the state of every sending card the server has connected.</summary>
    public partial class ReadSenderDviInfo
    {
        private readonly ILCTServerBaseProxy _proxy;

        public event EventHandler<CompleteRefreshSenderDviEventArgs> CompleteRefreshDviInfoEvent;

        public ReadSenderDviInfo(ILCTServerBaseProxy proxy)
        {
            _proxy = proxy;
        }

        /// <summary>
        /// Raises CompleteRefreshDviInfoEvent once done (IsRefreshSuccess false without a server). A
        /// card that does not answer is in ERROR with invalid values.
        /// </summary>
        public void RefreshSenderDviInfo()
        {
            Task.Run(() =>
            {
                var args = new CompleteRefreshSenderDviEventArgs
                {
                    IsRefreshSuccess = _proxy != null && _proxy.IsRegisted,
                    StatusDic = new Dictionary<string, List<WorkStatusType>>(),
                    RedundantState = new Dictionary<string, Dictionary<int, SenderRedundantStateInfo>>(),
                    RefreshRateDic = new Dictionary<string, List<ValueInfo>>(),
                    SenderVisionDic = new Dictionary<string, List<VersionItem>>(),
                    InputSourceDic = new Dictionary<string, List<string>>(),
                    SenderPCBVersionDic = new Dictionary<string, List<int>>()
                };
                if (args.IsRefreshSuccess)
                {
                    List<KeyValuePair<string, EquipmentInfo>> ports;
                    lock (_proxy.EquimentObject)
                    {
                        ports = _proxy.EquipmentTable.ToList();
                    }
                    foreach (KeyValuePair<string, EquipmentInfo> port in ports)
                    {
                        ReadPort(port.Key, port.Value.EquipTypeCount, args);
                    }
                }
                CompleteRefreshDviInfoEvent?.Invoke(this, args);
            });
        }

        private void ReadPort(string port, int senderCount, CompleteRefreshSenderDviEventArgs args)
        {
            args.StatusDic[port] = new List<WorkStatusType>();
            args.RedundantState[port] = new Dictionary<int, SenderRedundantStateInfo>();
            args.RefreshRateDic[port] = new List<ValueInfo>();
            args.SenderVisionDic[port] = new List<VersionItem>();
            args.InputSourceDic[port] = new List<string>();
            args.SenderPCBVersionDic[port] = new List<int>();
            for (int i = 0; i < senderCount; i++)
            {
                byte sender = (byte)i;
                byte[] rate = Read(port, sender, AddressMapping.Sender_RefreshRateAddr, 2);
                byte[] source = Read(port, sender, AddressMapping.Sender_InputSourceAddr, AddressMapping.Sender_InputSourceOccupancy);
                byte[] pcb = Read(port, sender, AddressMapping.Sender_PCBVersionAddr, 1);
                byte[] redu = Read(port, sender, AddressMapping.Sender_RedundantStateAddr, AddressMapping.Sender_PortCount);
                var versionPack = TGProtocolParser.ReadSender_MCUVersionInfo(port, sender, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "RefreshSenderDviInfo", null, null);
                string versionName = null, remark = null;
                bool hasVersion = BlockingRequest.Read(_proxy, versionPack) != null && TGProtocolParser.ParseVersionInfo(versionPack, 0, out versionName, out remark);
                bool answered = rate != null && source != null && pcb != null && redu != null && hasVersion;

                ushort rateValue = rate == null ? (ushort)0 : BitConverter.ToUInt16(rate, 0);
                args.StatusDic[port].Add(answered ? WorkStatusType.OK : WorkStatusType.ERROR);
                args.RefreshRateDic[port].Add(new ValueInfo { IsValid = (rateValue & 0x8000) != 0, Value = rateValue & 0x7FFF });
                args.InputSourceDic[port].Add(source == null ? string.Empty : Encoding.ASCII.GetString(source).TrimEnd('\0'));
                args.SenderPCBVersionDic[port].Add(pcb == null ? 0 : pcb[0]);
                args.SenderVisionDic[port].Add(new VersionItem
                {
                    VersionType = Nova.LCT.GigabitSystem.VersionInformation.EVersionType.SenderMCU,
                    VersionName = versionName,
                    Remark = remark,
                    SendName = (i + 1).ToString()
                });
                args.RedundantState[port][i] = new SenderRedundantStateInfo
                {
                    RedundantStateTypeList = (redu ?? new byte[AddressMapping.Sender_PortCount]).Select((state, p) => new { state, p })
                        .ToDictionary(x => x.p, x => (RedundantStateType)x.state)
                };
            }
        }

        private byte[] Read(string port, byte sender, uint address, int length)
        {
            return BlockingRequest.Read(_proxy, new PackageRequestReadData(port, 0xFE, sender, 0, 0, 0, address >> 16, (ushort)address, 0,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "RefreshSenderDviInfo", length, null, null));
        }
    }

    /// <summary>The link of each output port of one sending card (true: linked).</summary>
    public partial class SenderPortLinkInfo
    {
        public int SenderIndex { get; set; }
        public List<bool> LinkList { get; set; }
    }

    /// <summary>An output port is linked when the first receiving card behind it answers.</summary>
    public partial class SenderPortLinkStatusAccessor
    {
        private readonly ILCTServerBaseProxy _proxy;

        public SenderPortLinkStatusAccessor(ILCTServerBaseProxy proxy)
        {
            _proxy = proxy;
        }

        /// <summary>The callback runs once on a worker thread; false (and no callback) without a server.</summary>
        public bool GetSenderPortLinkStateByComSenderIndex(string com, byte senderIndex, Action<List<SenderPortLinkInfo>> callback)
        {
            if (_proxy == null || !_proxy.IsRegisted)
            {
                return false;
            }
            Task.Run(() =>
            {
                var links = new List<bool>();
                uint address = AddressMapping.Scanner_ParameterAddr;
                for (int port = 0; port < AddressMapping.Sender_PortCount; port++)
                {
                    links.Add(BlockingRequest.Read(_proxy, new PackageRequestReadData(com, 0xFE, senderIndex, 1, (byte)port, 0, address >> 16, (ushort)address, 0,
                        CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "GetSenderPortLinkState", 1, null, null)) != null);
                }
                callback(new List<SenderPortLinkInfo> { new SenderPortLinkInfo { SenderIndex = senderIndex, LinkList = links } });
            });
            return true;
        }
    }
}
