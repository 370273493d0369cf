// Stand-in for the maker's LCT server proxy (Nova.LCT.Message.Client.LCTServerMessageProxy) and,
// behind it, the LCT server process and the LED hardware it drives. The server runs in-process:
// its controllers come from a settings file (SettingsFile, SimulatedServer.xml beside the program
// by default), every read answers with the bytes stored at its address and every write stores its
// bytes. Answers come back on a worker thread through each package's completion callback.
// A save-to-flash request (a write to one of the save addresses of AddressMapping) makes the cards
// it reaches keep all their registers in the flash file beside the settings file
// (SimulatedServer.flash.xml: Register lines as in the settings, replacing what those cards kept
// before); the next server that loads the settings file loads the flash file after them, so reads
// answer with what was saved.
// The asynchronous system behind the server (the settings' AsyncSystem) answers the program's UDP
// search on port 9966 of the BroadcastIP setting with its name, as long as the process runs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using Nova.Message.Common;

namespace Nova.LCT.Message.Client
{
    public class LCTServerMessageProxy : ILCTServerBaseProxy
    {
        public const byte SenderDevice = 0;
        public const byte ScanBoardDevice = 1;
        public const byte FunctionCardDevice = 2;

        /// <summary>The simulated server's settings: ports, sending cards, the cards behind them, registers.</summary>
        public static string SettingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SimulatedServer.xml");

        #region simulated server and hardware (one per process)
        private static readonly object _serverLock = new object();
        private static Dictionary<string, List<SimSender>> _ports = new Dictionary<string, List<SimSender>>();
        private static readonly Dictionary<string, Dictionary<uint, byte>> _memory = new Dictionary<string, Dictionary<uint, byte>>();
        private static readonly HashSet<string> _seededFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static string _serverVersion = "1.0";
        /// <summary>The save-to-flash addresses and the device each belongs to.</summary>
        private static readonly Dictionary<uint, byte> _saveToFlashAddresses = new Dictionary<uint, byte>
        {
            { AddressMapping.Sender_SaveParametersAddr, SenderDevice },
            { AddressMapping.Scanner_SaveToFlashAddr, ScanBoardDevice },
            { AddressMapping.Scanner_SaveDistributeAddr, ScanBoardDevice },
            { AddressMapping.SdramToFlashAddr, ScanBoardDevice },
            { AddressMapping.Scanner_CoefficientStore2SpiFlashAddr, ScanBoardDevice }
        };
        private static int _specialID;
        private static string _asyncSystemName;
        private static UdpClient _searchAnswerer;

        private class SimSender
        {
            public string SN;
            public ushort ModuleID;
            public string Name;
            public Dictionary<int, int> ScanBoards = new Dictionary<int, int>();
            public Dictionary<int, int> FunctionCards = new Dictionary<int, int>();
        }

        /// <summary>Reads the settings file; false when it is missing (no server running).</summary>
        private static bool LoadSettings()
        {
            string file = SettingsFile;
            if (!File.Exists(file))
            {
                return false;
            }
            XElement root = XDocument.Load(file).Root;
            var ports = new Dictionary<string, List<SimSender>>();
            foreach (XElement com in root.Elements("Com"))
            {
                var senders = new List<SimSender>();
                foreach (XElement s in com.Elements("Sender"))
                {
                    var sender = new SimSender
                    {
                        SN = (string)s.Attribute("SN") ?? "",
                        ModuleID = (ushort)Number((string)s.Attribute("ModuleID") ?? "0"),
                        Name = (string)s.Attribute("Name")
                    };
                    foreach (XElement b in s.Elements("ScanBoards"))
                        sender.ScanBoards[(int)Number((string)b.Attribute("Port"))] = (int)Number((string)b.Attribute("Count"));
                    foreach (XElement f in s.Elements("FunctionCards"))
                        sender.FunctionCards[(int)Number((string)f.Attribute("Port"))] = (int)Number((string)f.Attribute("Count"));
                    senders.Add(sender);
                }
                ports[(string)com.Attribute("Name")] = senders;
            }
            lock (_serverLock)
            {
                _ports = ports;
                _serverVersion = (string)root.Attribute("Version") ?? "1.0";
                AnswerSearch((string)root.Elements("AsyncSystem").Attributes("Name").FirstOrDefault());
                // Register contents are loaded once per settings file, then what was saved to
                // flash; later writes are kept.
                if (_seededFiles.Add(Path.GetFullPath(file)))
                {
                    var registers = root.Elements("Register");
                    if (File.Exists(FlashFile()))
                        registers = registers.Concat(XDocument.Load(FlashFile()).Root.Elements("Register"));
                    foreach (XElement r in registers)
                    {
                        byte[] data = ((string)r.Attribute("Data") ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(x => (byte)Number("0x" + x)).ToArray();
                        Store(RegisterKey(r), (uint)Number((string)r.Attribute("Address")), data, data.Length);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Answers every search packet on port 9966 of the BroadcastIP setting with the asynchronous
        /// system's name, while the settings name one; binds once per process.
        /// </summary>
        private static void AnswerSearch(string name)
        {
            _asyncSystemName = name;
            IPAddress address;
            if (name == null || _searchAnswerer != null || !IPAddress.TryParse(ConfigurationManager.AppSettings["BroadcastIP"] ?? "", out address))
                return;
            try
            {
                _searchAnswerer = new UdpClient(new IPEndPoint(address, 9966));
            }
            catch (SocketException)
            {
                return;
            }
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint from = null;
                        _searchAnswerer.Receive(ref from);
                        string system = _asyncSystemName;
                        if (system == null)
                            continue;
                        byte[] answer = Encoding.Unicode.GetBytes(system);
                        _searchAnswerer.Send(answer, answer.Length, from);
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true, Name = "AsyncSystemSearch" }.Start();
        }

        private static string FlashFile()
        {
            return Path.ChangeExtension(SettingsFile, ".flash.xml");
        }

        private static string RegisterKey(XElement r)
        {
            return DeviceKey((string)r.Attribute("Com"), (byte)Number((string)r.Attribute("Device") ?? "0"),
                (byte)Number((string)r.Attribute("Sender") ?? "0"), (byte)Number((string)r.Attribute("Port") ?? "0"),
                (ushort)Number((string)r.Attribute("Index") ?? "0"));
        }

        /// <summary>Keeps all registers of the cards in the flash file, in place of what they kept before.</summary>
        private static void SaveToFlash(List<string> keys)
        {
            string file = FlashFile();
            XElement root = File.Exists(file) ? XDocument.Load(file).Root : new XElement("Flash");
            foreach (string key in keys)
            {
                root.Elements("Register").Where(r => RegisterKey(r) == key).Remove();
                // com|device|sender for a sending card, com|device|sender|port|index for the others
                string[] parts = key.Split('|');
                List<uint> addresses = _memory[key].Keys.OrderBy(a => a).ToList();
                for (int start = 0, end; start < addresses.Count; start = end)
                {
                    for (end = start + 1; end < addresses.Count && addresses[end] == addresses[end - 1] + 1; end++)
                    {
                    }
                    byte[] data = addresses.Skip(start).Take(end - start).Select(a => _memory[key][a]).ToArray();
                    root.Add(new XElement("Register", new XAttribute("Com", parts[0]), new XAttribute("Device", parts[1]), new XAttribute("Sender", parts[2]),
                        parts.Length > 3 ? new XAttribute("Port", parts[3]) : null, parts.Length > 3 ? new XAttribute("Index", parts[4]) : null,
                        new XAttribute("Address", "0x" + addresses[start].ToString("X8")), new XAttribute("Data", BitConverter.ToString(data).Replace("-", " "))));
                }
            }
            root.Save(file);
        }

        private static long Number(string text)
        {
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return long.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return long.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string DeviceKey(string com, byte device, byte sender, byte port, ushort index)
        {
            return device == SenderDevice ? string.Format("{0}|0|{1}", com, sender)
                : string.Format("{0}|{1}|{2}|{3}|{4}", com, device, sender, port, index);
        }

        private static void Store(string key, uint address, byte[] data, int length)
        {
            Dictionary<uint, byte> mem;
            if (!_memory.TryGetValue(key, out mem))
            {
                mem = new Dictionary<uint, byte>();
                _memory[key] = mem;
            }
            for (int i = 0; i < length; i++)
                mem[address + (uint)i] = data[i];
        }

        private static byte[] Load(string key, uint address, int length)
        {
            byte[] data = new byte[Math.Max(length, 0)];
            Dictionary<uint, byte> mem;
            if (_memory.TryGetValue(key, out mem))
            {
                for (int i = 0; i < data.Length; i++)
                    mem.TryGetValue(address + (uint)i, out data[i]);
            }
            return data;
        }

        /// <summary>
        /// The cards a package reaches: 0xFF sender / port and 0xFFFF scan board broadcast to every
        /// card that exists. An empty list means no such card answers.
        /// </summary>
        private static List<string> Targets(PackageBase pack)
        {
            var keys = new List<string>();
            List<SimSender> senders;
            if (pack.PortName == null || !_ports.TryGetValue(pack.PortName, out senders))
                return keys;
            for (int s = 0; s < senders.Count; s++)
            {
                if (pack.DesAddr != SystemAddress.SENDER_BROADCAST_ADDRESS && pack.DesAddr != s)
                    continue;
                if (pack.DeviceType == SenderDevice)
                {
                    keys.Add(DeviceKey(pack.PortName, SenderDevice, (byte)s, 0, 0));
                    continue;
                }
                var cards = pack.DeviceType == FunctionCardDevice ? senders[s].FunctionCards : senders[s].ScanBoards;
                foreach (var port in cards.OrderBy(p => p.Key))
                {
                    if (pack.PortAddr != SystemAddress.PORT_BROADCAST_ADDRESS && pack.PortAddr != port.Key)
                        continue;
                    for (int i = 0; i < port.Value; i++)
                    {
                        if (pack.ScanBoardAddr == SystemAddress.SCANBOARD_BROADCAST_ADDRESS || pack.ScanBoardAddr == i)
                            keys.Add(DeviceKey(pack.PortName, pack.DeviceType, (byte)s, (byte)port.Key, (ushort)i));
                    }
                }
            }
            return keys;
        }

        /// <summary>Carries out one package at the simulated hardware and sets its results.</summary>
        private static void Execute(PackageBase pack)
        {
            lock (_serverLock)
            {
                List<string> targets = Targets(pack);
                if (targets.Count == 0)
                {
                    pack.PackResult = PackageResults.Success;
                    pack.CommResult = CommResults.TimeOut;
                    pack.AckCode = (ushort)AckResults.NoAck;
                    return;
                }
                uint address = pack.Address;
                if (pack is PackageRequestReadData)
                {
                    var read = (PackageRequestReadData)pack;
                    read.Data = Load(targets[0], address, read.ReplyDataLength);
                    read.DataLength = read.Data.Length;
                }
                else if (pack is PackageRequestReadMemData)
                {
                    var read = (PackageRequestReadMemData)pack;
                    read.Data = Load(targets[0], address, read.ReplyDataLength);
                    read.DataLength = read.Data.Length;
                }
                else if (pack is PackageRequestReadFile)
                {
                    var read = (PackageRequestReadFile)pack;
                    string dir = Path.GetDirectoryName(read.FileNameWithPath);
                    if (!string.IsNullOrEmpty(dir))
                        Directory.CreateDirectory(dir);
                    File.WriteAllBytes(read.FileNameWithPath, Load(targets[0], address, read.ReplyDataLength));
                }
                else
                {
                    byte[] data;
                    int length;
                    if (pack is PackageRequestWriteFile)
                    {
                        var write = (PackageRequestWriteFile)pack;
                        data = File.ReadAllBytes(write.FileNameWithPath).Skip(write.Offset).ToArray();
                        length = data.Length;
                    }
                    else if (pack is PackageRequestWriteMemData)
                    {
                        data = ((PackageRequestWriteMemData)pack).Data;
                        length = ((PackageRequestWriteMemData)pack).DataLength;
                    }
                    else
                    {
                        data = ((PackageRequestWriteData)pack).Data;
                        length = ((PackageRequestWriteData)pack).DataLength;
                    }
                    foreach (string key in targets)
                        Store(key, address, data, Math.Min(length, data.Length));
                    byte device;
                    if (_saveToFlashAddresses.TryGetValue(address, out device) && device == pack.DeviceType)
                        SaveToFlash(targets);
                }
                pack.PackResult = PackageResults.Success;
                pack.CommResult = CommResults.Success;
                pack.AckCode = (ushort)AckResults.OK;
            }
        }
        #endregion

        private readonly Dictionary<string, EquipmentInfo> _equipmentTable = new Dictionary<string, EquipmentInfo>();
        private readonly object _equipmentObject = new object();
        private readonly BlockingCollection<PackageBase> _requests = new BlockingCollection<PackageBase>();
        private Thread _replyThread;
        private bool _isRegisted;
        private bool _isAutoConnect = true;

        public Dictionary<string, EquipmentInfo> EquipmentTable
        {
            get { return _equipmentTable; }
        }

        public object EquimentObject
        {
            get { return _equipmentObject; }
        }

        public virtual bool IsRegisted
        {
            get { return _isRegisted; }
        }

        public int HandshakeServerProviderInterval { get; set; }

        public event EventHandler EquipmentChangeEvent;
        public event ConnectEquipmentEventHandler CompleteConnectEquipment;
        public event EventHandler CompleteConnectAllController;
        public event NotifyRegisterErrEventHandler NotifyRegisterErrEvent;
        /// <summary>Raised when the server process was restarted; the simulated server never restarts.</summary>
        public event EventHandler ServerProcessChanged;

        public virtual void Initalize()
        {
            lock (_equipmentObject)
            {
                if (_replyThread == null)
                {
                    _replyThread = new Thread(ReplyThread) { IsBackground = true, Name = "LCTServerReply" };
                    _replyThread.Start();
                }
            }
        }

        public virtual void Terminate()
        {
            _isRegisted = false;
            _requests.CompleteAdding();
        }

        /// <summary>Registers with the server; the server then connects its controllers on its own.</summary>
        public virtual bool Register(string serverWndName, out string serverVer)
        {
            serverVer = string.Empty;
            if (!LoadSettings())
            {
                return false;
            }
            serverVer = _serverVersion;
            _isRegisted = true;
            // Like the real server, it connects its controllers a moment after a client registers.
            if (_isAutoConnect)
            {
                Task.Delay(200).ContinueWith(t => ConnectAll(null));
            }
            return true;
        }

        public virtual bool UnRegister()
        {
            _isRegisted = false;
            return true;
        }

        public virtual bool ConnectController()
        {
            return ConnectController(null);
        }

        /// <summary>Reconnects the controllers (all, or those of one port) as the settings list them now.</summary>
        public virtual bool ConnectController(string portName)
        {
            if (!_isRegisted)
            {
                return false;
            }
            Task.Run(() => ConnectAll(portName));
            return true;
        }

        public void SetAutoConnectSwitch(bool isAutoConnect)
        {
            _isAutoConnect = isAutoConnect;
        }

        private void ConnectAll(string portName)
        {
            if (!LoadSettings())
            {
                _isRegisted = false;
                NotifyRegisterErrEvent?.Invoke(this, new NotifyRegisterErrorEventArgs("server stopped"));
                return;
            }
            bool changed = false;
            List<string> connected;
            lock (_equipmentObject)
            {
                Dictionary<string, List<SimSender>> ports;
                lock (_serverLock)
                {
                    ports = _ports;
                }
                foreach (string key in _equipmentTable.Keys.ToList())
                {
                    if ((portName == null || portName == key) && !ports.ContainsKey(key))
                    {
                        _equipmentTable.Remove(key);
                        changed = true;
                    }
                }
                connected = ports.Keys.Where(k => portName == null || portName == k).OrderBy(k => k).ToList();
                foreach (string key in connected)
                {
                    List<SimSender> senders = ports[key];
                    var info = new EquipmentInfo { EquipTypeCount = senders.Count };
                    foreach (SimSender s in senders)
                        info.EquipmentInfoList.Add(new EquipmentInfo { EquipTypeCount = 1, FirstSenderSN = s.SN, ModuleID = s.ModuleID, SenderName = s.Name });
                    if (senders.Count > 0)
                    {
                        info.FirstSenderSN = senders[0].SN;
                        info.ModuleID = senders[0].ModuleID;
                        info.SenderName = senders[0].Name;
                    }
                    EquipmentInfo old;
                    if (!_equipmentTable.TryGetValue(key, out old) || old.EquipTypeCount != info.EquipTypeCount
                        || old.FirstSenderSN != info.FirstSenderSN || old.ModuleID != info.ModuleID)
                    {
                        changed = true;
                    }
                    _equipmentTable[key] = info;
                }
            }
            foreach (string key in connected)
                CompleteConnectEquipment?.Invoke(this, new ConnectEquipmentEventArgs(key));
            if (changed)
                EquipmentChangeEvent?.Invoke(this, EventArgs.Empty);
            CompleteConnectAllController?.Invoke(this, EventArgs.Empty);
        }

        #region requests
        private bool Enqueue(PackageBase pack)
        {
            if (pack == null || !_isRegisted || _requests.IsAddingCompleted)
            {
                return false;
            }
            Initalize();
            _requests.Add(pack);
            return true;
        }

        private void ReplyThread()
        {
            foreach (PackageBase pack in _requests.GetConsumingEnumerable())
            {
                try
                {
                    pack.OnBeginRequest(this, new BeginPackageRequestEventArgs(pack));
                    Execute(pack);
                }
                catch (Exception)
                {
                    pack.PackResult = PackageResults.Failed;
                }
                // Each answer reaches its callback on a thread of its own, as the server's replies
                // do: a callback that waits (for the window's thread, say) holds up no other answer.
                PackageBase done = pack;
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        done.OnCompletePackageRequest(this, new RecvedPackageRequestEventArgs(done) { CompleteSender = this });
                    }
                    catch (Exception)
                    {
                    }
                });
            }
        }

        public virtual bool SendRequestReadData(PackageRequestReadData pack)
        {
            return Enqueue(pack);
        }

        public virtual bool SendRequestWriteData(PackageRequestWriteData pack)
        {
            return Enqueue(pack);
        }

        public virtual bool SendRequestReadFile(PackageRequestReadFile pack)
        {
            return Enqueue(pack);
        }

        public virtual bool SendRequestWriteFile(PackageRequestWriteFile pack)
        {
            return Enqueue(pack);
        }

        public virtual bool SendRequestReadMemData(PackageRequestReadMemData pack)
        {
            return Enqueue(pack);
        }

        public virtual bool SendRequestWriteMemData(PackageRequestWriteMemData pack)
        {
            return Enqueue(pack);
        }

        public virtual bool SendCombinationRequest(PackageRequestCombination pack)
        {
            return pack != null && pack.PackageList.All(Enqueue);
        }

        public virtual bool SendStartRequestSpecialPacke(SpecialPackageRequest pack, out int result)
        {
            result = Interlocked.Increment(ref _specialID);
            return _isRegisted;
        }

        public virtual bool SendEndRequestSpecialPacke(SpecialPackageRequest pack, out int result)
        {
            result = Interlocked.Increment(ref _specialID);
            return _isRegisted;
        }
        #endregion
    }
}
