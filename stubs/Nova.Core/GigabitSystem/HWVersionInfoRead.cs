// Stand-in for the maker's hardware version reader (Nova.LCT.GigabitSystem.Common.HWVersionInfoRead):
// reads the program version registers of the sending cards of a port, the receiving cards behind
// them and, when asked, the module MCUs behind each receiving card, through the LCT server proxy.
// It reports each read's position, each card's versions and the end of the read-back through its
// events, from a worker thread.
using System;
using System.Collections.Generic;
using System.Threading;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.VersionInformation;
using Nova.LCT.Message.Client;
using Nova.Message.Common;

namespace Nova.LCT.GigabitSystem.Common
{
    public partial class HWVersionInfoRead
    {
        public delegate void ReadInfoEventHandler(SenderInfo sender, VersionCont info);

        /// <summary>Ports probed when the hardware list does not know the sending card model.</summary>
        private const int MaxPortCount = 16;

        private readonly ILCTServerBaseProxy _serverProxy;

        /// <summary>Raised with the versions read back from each card.</summary>
        public event ReadInfoEventHandler ReadVersionResEvent;
        /// <summary>Raised for each version read, successful or not (the sending card FPGA read is not reported).</summary>
        public event ReadHWProstionInfoEventHander ReadPositionInfoEvent;
        /// <summary>Raised once every card has been read.</summary>
        public event CompletedMcuResultEventHandler OnCompletedReadAllResultEvent;

        /// <summary>Read every card (true) or only the one at SenderAddr / PortAddr / ScanderAddr.</summary>
        public bool IsRefreshAll { get; set; }
        public byte SenderAddr { get; set; }
        public byte PortAddr { get; set; }
        public ushort ScanderAddr { get; set; }
        /// <summary>Also read the module MCU versions behind each receiving card.</summary>
        public bool IsReadModuleMCUFile { get; set; }
        /// <summary>Also read the sending card's FPGA version.</summary>
        public bool IsReadSenderFPGAVersionInfo { get; set; }
        /// <summary>Asynchronous devices are always read as a whole.</summary>
        public bool IsAsynchronous { get; set; }
        public NSCardType nSCardType { get; set; }

        public HWVersionInfoRead(ILCTServerBaseProxy serverProxy)
        {
            _serverProxy = serverProxy;
            IsRefreshAll = true;
        }

        /// <summary>Starts the read-back of the cards on the port; the results arrive through the events.</summary>
        public void ReadVersionInformation(string portName)
        {
            var thread = new Thread(() =>
            {
                try
                {
                    ReadAll(portName);
                }
                finally
                {
                    OnCompletedReadAllResultEvent?.Invoke(this, new CompletedMcuResultEventArgs());
                }
            });
            thread.IsBackground = true;
            thread.Name = "HWVersionInfoRead";
            thread.Start();
        }

        private void ReadAll(string portName)
        {
            if (_serverProxy == null || portName == null)
            {
                return;
            }
            int senderCount;
            int moduleID;
            lock (_serverProxy.EquimentObject)
            {
                EquipmentInfo equipment;
                if (!_serverProxy.EquipmentTable.TryGetValue(portName, out equipment))
                {
                    return;
                }
                senderCount = equipment.EquipTypeCount;
                moduleID = equipment.ModuleID;
            }
            bool isAll = IsRefreshAll || IsAsynchronous;
            int portCount = CustomTransform.GetPortNumber(moduleID);
            if (portCount <= 0)
            {
                portCount = MaxPortCount;
            }
            for (int sender = isAll ? 0 : SenderAddr; sender < (isAll ? senderCount : SenderAddr + 1); sender++)
            {
                var senderInfo = new SenderInfo { PortName = portName, SenderIndex = (byte)sender };
                ReadSenderVersions(senderInfo);
                for (int port = isAll ? 0 : PortAddr; port < (isAll ? portCount : PortAddr + 1); port++)
                {
                    if (!isAll)
                    {
                        ReadScannerVersions(senderInfo, (byte)port, ScanderAddr, true);
                        continue;
                    }
                    // The cards of a port are numbered from 0 on; the first that does not answer ends the chain.
                    for (ushort scan = 0; scan < SystemAddress.SCANBOARD_BROADCAST_ADDRESS; scan++)
                    {
                        if (!ReadScannerVersions(senderInfo, (byte)port, scan, false))
                        {
                            break;
                        }
                    }
                }
            }
        }

        private void ReadSenderVersions(SenderInfo senderInfo)
        {
            var cont = new VersionCont();
            PackageRequestReadData mcu = ReadAndWait(TGProtocolParser.ReadSender_MCUVersionInfo(senderInfo.PortName, senderInfo.SenderIndex,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadSenderMCUVersion", null, null));
            AddVersion(cont, mcu, EVersionType.SenderMCU, senderInfo, -1, -1);
            OnReadPosition(CardPositionInfo.ReadProgramType.ReadSendMCU, senderInfo.SenderIndex, 0, 0, mcu != null);
            if (IsReadSenderFPGAVersionInfo)
            {
                PackageRequestReadData fpga = ReadAndWait(TGProtocolParser.ReadSender_FPGAVersionInfo(senderInfo.PortName, senderInfo.SenderIndex,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadSenderFPGAVersion", null, null));
                AddVersion(cont, fpga, EVersionType.SenderFPGA, senderInfo, -1, -1);
            }
            OnReadVersion(senderInfo, cont);
        }

        /// <summary>
        /// Reads one receiving card's versions. A card that answers neither read is missing: when
        /// reportMissing is false (probing a port) nothing is reported for it and false returned.
        /// </summary>
        private bool ReadScannerVersions(SenderInfo senderInfo, byte port, ushort scan, bool reportMissing)
        {
            PackageRequestReadData mcu = ReadAndWait(TGProtocolParser.ReadScanner_MCUVersionInfo(senderInfo.PortName, senderInfo.SenderIndex,
                port, scan, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadScannerMCUVersion", null, null));
            PackageRequestReadData fpga = ReadAndWait(TGProtocolParser.ReadScanner_FPGAVersionInfo(senderInfo.PortName, senderInfo.SenderIndex,
                port, scan, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadScannerFPGAVersion", null, null));
            if (mcu == null && fpga == null && !reportMissing)
            {
                return false;
            }
            var cont = new VersionCont();
            AddVersion(cont, fpga, EVersionType.ScanerFPGA, senderInfo, port, scan);
            OnReadPosition(CardPositionInfo.ReadProgramType.ReadScanderFPGA, senderInfo.SenderIndex, port, scan, fpga != null);
            AddVersion(cont, mcu, EVersionType.ScanerMCU, senderInfo, port, scan);
            OnReadPosition(CardPositionInfo.ReadProgramType.ReadScanderMCU, senderInfo.SenderIndex, port, scan, mcu != null);
            if (IsReadModuleMCUFile)
            {
                bool isModuleOK = ReadModuleVersions(cont, senderInfo, port, scan);
                OnReadPosition(CardPositionInfo.ReadProgramType.ReadModuleMCU, senderInfo.SenderIndex, port, scan, isModuleOK);
            }
            OnReadVersion(senderInfo, cont);
            return mcu != null || fpga != null;
        }

        private bool ReadModuleVersions(VersionCont cont, SenderInfo senderInfo, byte port, ushort scan)
        {
            byte busCount;
            byte moduleCountPerBus;
            PackageRequestReadData count = ReadAndWait(TGProtocolParser.ReadScanner_ModuleMCUCount(senderInfo.PortName, senderInfo.SenderIndex,
                port, scan, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadModuleMCUCount", null, null));
            if (!TGProtocolParser.ParseScanner_ModuleMCUCount(count, out busCount, out moduleCountPerBus))
            {
                return false;
            }
            for (byte bus = 0; bus < busCount; bus++)
            {
                if (moduleCountPerBus == 0)
                {
                    break;
                }
                PackageRequestReadData versions = ReadAndWait(TGProtocolParser.ReadScanner_ModuleMCUVersionInfo(senderInfo.PortName, senderInfo.SenderIndex,
                    port, scan, bus, moduleCountPerBus, CommandTimeOut.SENDER_COMMONCOMMAND_TIMEOUT, "ReadModuleMCUVersion", null, null));
                if (versions == null)
                {
                    return false;
                }
                for (int module = 0; module < moduleCountPerBus; module++)
                {
                    VersionItem item = MakeItem(versions, module, EVersionType.ModuleMCU, senderInfo, port, scan);
                    if (item != null)
                    {
                        item.BusIndex = bus;
                        item.PerNumberIndex = module;
                        cont.VersionList.Add(item);
                    }
                }
            }
            return true;
        }

        /// <summary>Sends the read and waits for its answer; null unless the card answered it.</summary>
        private PackageRequestReadData ReadAndWait(PackageRequestReadData pack)
        {
            return BlockingRequest.Wait(pack, () => _serverProxy.SendRequestReadData(pack)) ? pack : null;
        }

        private void AddVersion(VersionCont cont, PackageRequestReadData pack, EVersionType type, SenderInfo senderInfo, int port, int scan)
        {
            VersionItem item = MakeItem(pack, 0, type, senderInfo, port, scan);
            if (item != null)
            {
                cont.VersionList.Add(item);
            }
        }

        private static VersionItem MakeItem(PackageRequestReadData pack, int index, EVersionType type, SenderInfo senderInfo, int port, int scan)
        {
            string versionName;
            string remark;
            if (!TGProtocolParser.ParseVersionInfo(pack, index, out versionName, out remark))
            {
                return null;
            }
            return new VersionItem
            {
                VersionType = type,
                VersionName = versionName,
                Remark = remark,
                SendName = (senderInfo.SenderIndex + 1).ToString(),
                NetName = port < 0 ? string.Empty : (port + 1).ToString(),
                ScannerName = scan < 0 ? string.Empty : (scan + 1).ToString()
            };
        }

        private void OnReadPosition(CardPositionInfo.ReadProgramType type, int sender, int port, int scan, bool isSuccess)
        {
            ReadPositionInfoEvent?.Invoke(this, new CardPositionInfo
            {
                ReadType = type,
                SenderCardIndex = sender,
                PortIndex = port,
                ConnectIndex = scan,
                IsReadSuccess = isSuccess
            });
        }

        private void OnReadVersion(SenderInfo senderInfo, VersionCont cont)
        {
            if (cont.VersionList.Count > 0)
            {
                ReadVersionResEvent?.Invoke(senderInfo, cont);
            }
        }
    }
}
