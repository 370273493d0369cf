// Stand-in for the maker's configuration writers and register accessors
// (Nova.LCT.GigabitSystem.CommonInfoAccessor): sending-card inherent and HDMI settings, the
// redundancy, screen and receiving-card configuration written to the cards, and the generic
// software-space file table, all through the LCT server proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Message.Common;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>One sending card's modulation mode.</summary>
    public partial class SenderModulationInfo
    {
        public byte SenderIndex { get; set; }
        public byte ModulationMode { get; set; }
    }

    /// <summary>The video source: its size and how many DVI outputs it is split over.</summary>
    public partial class GraphicsDVIPortInfo
    {
        public ushort GraphicsWidth { get; set; }
        public ushort GraphicsHeight { get; set; }
        public byte DviPortCols { get; set; }
        public byte DviPortRows { get; set; }
    }

    /// <summary>A receiving card (255 / 255 / 65535: every card) to configure.</summary>
    public partial class ScanBoardPosition
    {
        public byte SenderIndex { get; set; }
        public byte PortIndex { get; set; }
        /// <summary>Receiving card index; -1 or 0xFFFF: every card on the port.</summary>
        public int ScanBdIndex { get; set; }
    }

    public partial class SenderInherentCallBackInfo
    {
        public ReadConfigRes ReadRes { get; set; }
        public ushort ModelID { get; set; }
        public ushort CompanyID { get; set; }
    }

    public partial class HDMIConfigCallBackInfo
    {
        public ReadConfigRes ReadRes { get; set; }
        public byte AudioControl { get; set; }
        public byte DviSelected { get; set; }
        public HDEnableMode HDEnableType { get; set; }
    }

    /// <summary>A sending card of a port.</summary>
    public partial class DeviceBaseInfo
    {
        public string PortName { get; set; }
        public byte SenderIndex { get; set; }

        public DeviceBaseInfo(string portName, byte senderIndex)
        {
            PortName = portName;
            SenderIndex = senderIndex;
        }
    }

    /// <summary>A file kept in a sending card's software space.</summary>
    public partial class FileObject
    {
        public string FileType { get; set; }
        public string Version { get; set; }
        public byte[] Data { get; set; }
    }
}

namespace Nova.LCT.GigabitSystem.CommonInfoAccessor
{
    public delegate void SenderInherentCallBack(SenderInherentCallBackInfo info, object userToken);
    public delegate void HDMIConfigCallBack(HDMIConfigCallBackInfo info, object userToken);

    /// <summary>Shared request plumbing: a write or read that reports whether every step succeeded.</summary>
    internal static class CardIO
    {
        public static bool IsOK(PackageBase pack)
        {
            return pack.PackResult == PackageResults.Success && pack.CommResult == CommResults.Success && pack.AckCode == 0;
        }

        /// <summary>Sends the writes in order; done gets whether all were answered OK.</summary>
        public static void WriteAll(ILCTServerBaseProxy proxy, IList<PackageRequestWriteData> writes, Action<bool> done)
        {
            int index = 0;
            CompletePackageRequestEventHandler next = null;
            next = (s, e) =>
            {
                if (e != null && !IsOK(e.Request))
                {
                    done?.Invoke(false);
                    return;
                }
                if (index == writes.Count)
                {
                    done?.Invoke(true);
                    return;
                }
                PackageRequestWriteData write = writes[index++];
                write.CompleteRequestEvent += next;
                if (!proxy.SendRequestWriteData(write))
                {
                    done?.Invoke(false);
                }
            };
            next(null, null);
        }

        public static PackageRequestWriteData SenderWrite(string port, byte sender, uint address, byte[] data, string tag)
        {
            return new PackageRequestWriteData(port, 0xFE, sender, 0, 0, 0, address >> 16, (ushort)address, 0,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, tag, false, data, data.Length, null, null);
        }
    }

    public partial class SenderPropertyAccessor
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _portName;

        public SenderPropertyAccessor(ILCTServerBaseProxy proxy, string portName)
        {
            _proxy = proxy;
            _portName = portName;
        }

        private void Read(byte senderIndex, uint address, int length, string tag, Action<byte[]> done)
        {
            if (_proxy == null || !_proxy.SendRequestReadData(new PackageRequestReadData(_portName, 0xFE, senderIndex, 0, 0, 0, address >> 16, (ushort)address, 0,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, tag, length, null, (s, e) => done(CardIO.IsOK(e.Request) ? ((PackageRequestReadData)e.Request).Data : null))))
            {
                done(null);
            }
        }

        /// <summary>Model id and company id of the sending card.</summary>
        public void GetInherentSetting(byte senderIndex, SenderInherentCallBack callback, object userToken)
        {
            Read(senderIndex, AddressMapping.Sender_InherentInfoAddr, AddressMapping.Sender_InherentInfoOccupancy, "GetInherentSetting", data =>
            {
                var info = new SenderInherentCallBackInfo { ReadRes = data == null ? ReadConfigRes.Failed : ReadConfigRes.OK };
                if (data != null)
                {
                    info.ModelID = BitConverter.ToUInt16(data, 0);
                    info.CompanyID = BitConverter.ToUInt16(data, 2);
                }
                callback?.Invoke(info, userToken);
            });
        }

        /// <summary>Audio, DVI input and HD mode of the sending card.</summary>
        public void GetHDMISetting(byte senderIndex, HDMIConfigCallBack callback, object userToken)
        {
            Read(senderIndex, AddressMapping.Sender_HDMISettingAddr, AddressMapping.Sender_HDMISettingOccupancy, "GetHDMISetting", data =>
            {
                var info = new HDMIConfigCallBackInfo { ReadRes = data == null ? ReadConfigRes.Failed : ReadConfigRes.OK };
                if (data != null)
                {
                    info.AudioControl = data[0];
                    info.DviSelected = data[1];
                    info.HDEnableType = (HDEnableMode)data[2];
                }
                callback?.Invoke(info, userToken);
            });
        }
    }

    /// <summary>Writes redundancy pairs to the sending cards' backup registers and the software space.</summary>
    public partial class ReduCofigAccessor : PortAccessorBase
    {
        public ReduCofigAccessor(ILCTServerBaseProxy proxy, string portName)
            : base(proxy, NSCardType.eNSCardTypeUnknown, portName)
        {
        }

        public bool SendHareWareBackupInfo(List<SenderRedundancyInfo> list)
        {
            return SendHareWareBackupInfo(list, null);
        }

        private bool SendHareWareBackupInfo(List<SenderRedundancyInfo> list, Action<bool> done)
        {
            if (_proxy == null || list == null)
            {
                return false;
            }
            CardIO.WriteAll(_proxy, new[] { CardIO.SenderWrite(SelectedPortName, SystemAddress.SENDER_BROADCAST_ADDRESS, AddressMapping.Sender_ReduConfigAddr, ReduToArray(list), "SendHareWareBackupInfo") }, done);
            return true;
        }

        public void SendReduInfo(List<SenderRedundancyInfo> list, WriteConfigCompleteCallBack callback)
        {
            bool sent = SendHareWareBackupInfo(list, ok =>
            {
                if (!ok)
                {
                    callback?.Invoke(WriteConfigRes.Failed);
                    return;
                }
                if (Save(AddressMapping.Sender_ReduInfoSpaceAddr, ReduToArray(list), saved => callback?.Invoke(saved ? WriteConfigRes.Success : WriteConfigRes.Failed)) != HWSoftwareSpaceRes.OK)
                {
                    callback?.Invoke(WriteConfigRes.Failed);
                }
            });
            if (!sent)
            {
                callback?.Invoke(WriteConfigRes.Failed);
            }
        }
    }

    /// <summary>Writes a screen configuration: the source size to every sending card, the screens to the software space.</summary>
    public partial class ScreenCofigAccessor : PortAccessorBase
    {
        private readonly SenderProperty _senderProp;
        private readonly GraphicsDVIPortInfo _dviInfo;
        private readonly WriteConfigCompleteCallBack _callback;

        public ScreenCofigAccessor(ILCTServerBaseProxy proxy, SenderProperty senderProp, GraphicsDVIPortInfo dviInfo, string portName, WriteConfigCompleteCallBack callback)
            : base(proxy, NSCardType.eNSCardTypeUnknown, portName)
        {
            _senderProp = senderProp;
            _dviInfo = dviInfo;
            _callback = callback;
        }

        public void SendScreenInfoToHW(List<ILEDDisplayInfo> displays, List<SenderRedundancyInfo> reduList)
        {
            if (_proxy == null || displays == null)
            {
                _callback?.Invoke(WriteConfigRes.Failed);
                return;
            }
            ushort senderCount = PortSenderCount();
            byte[] source = BitConverter.GetBytes(_dviInfo.GraphicsWidth).Concat(BitConverter.GetBytes(_dviInfo.GraphicsHeight)).ToArray();
            CardIO.WriteAll(_proxy, new[] { CardIO.SenderWrite(SelectedPortName, SystemAddress.SENDER_BROADCAST_ADDRESS, AddressMapping.Sender_VideoSourceSizeAddr, source, "SendScreenInfoToHW") }, ok =>
            {
                if (!ok || Save(AddressMapping.Sender_ScreenConfigSpaceAddr, SoftWareSpaceAnalyser.DviScreenInfoToArray(_dviInfo, senderCount, displays),
                    saved => _callback?.Invoke(saved ? WriteConfigRes.Success : WriteConfigRes.Failed)) != HWSoftwareSpaceRes.OK)
                {
                    _callback?.Invoke(WriteConfigRes.Failed);
                }
            });
        }
    }

    /// <summary>
    /// Writes a receiving-card configuration (parameter block with the card's gray-depth byte, and
    /// gamma table) to the given cards.
    /// </summary>
    public partial class ScannerPropertyAccessor
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly ScanBoardProperty _scanBoardProp;
        private readonly string _portName;
        private readonly WriteConfigCompleteCallBack _callback;

        /// <summary>Whether the gamma table is written too.</summary>
        public bool IsSendGammaEx { get; set; }

        public ScannerPropertyAccessor(ILCTServerBaseProxy proxy, ScanBoardProperty scanBoardProp, string portName, int minimumOE,
            Dictionary<ChipType, ChipInfo> chipDict, bool isAsync, object userToken, WriteConfigCompleteCallBack callback)
        {
            _proxy = proxy;
            _scanBoardProp = scanBoardProp;
            _portName = portName;
            _callback = callback;
        }

        public void SendParametersToAllScanBd(bool isSaveToFlash, List<ScanBoardPosition> positions, bool isBroadcast)
        {
            var writes = new List<PackageRequestWriteData>();
            foreach (ScanBoardPosition pos in positions)
            {
                writes.Add(Write(pos, AddressMapping.Scanner_ParameterAddr, _scanBoardProp.ToParameterBytes(), "SendScanBoardParameters"));
                writes.Add(Write(pos, AddressMapping.Scanner_ParameterAddr + ScanBoardProperty.OffsetCardGrayDepth,
                    new[] { (byte)_scanBoardProp.GetGrayBit(_scanBoardProp.StandardLedModuleProp.DriverChipType, _scanBoardProp.GrayDepth) }, "SendScanBoardParameters"));
                if (IsSendGammaEx)
                {
                    writes.Add(Write(pos, AddressMapping.RedGammaTableAddr, _scanBoardProp.RedGammaTable, "SendScanBoardGamma"));
                }
                if (isSaveToFlash)
                {
                    writes.Add(Write(pos, AddressMapping.Scanner_SaveToFlashAddr, new byte[] { 1 }, "SaveScanBoardParameters"));
                }
            }
            if (_proxy == null)
            {
                _callback?.Invoke(WriteConfigRes.Failed);
                return;
            }
            CardIO.WriteAll(_proxy, writes, ok => _callback?.Invoke(ok ? WriteConfigRes.Success : WriteConfigRes.Failed));
        }

        private PackageRequestWriteData Write(ScanBoardPosition pos, uint address, byte[] data, string tag)
        {
            return new PackageRequestWriteData(_portName, 0xFE, pos.SenderIndex, 1, pos.PortIndex, (ushort)pos.ScanBdIndex, address >> 16, (ushort)address, 0,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, tag, false, data, data.Length, null, null);
        }
    }

    /// <summary>The file table a sending card keeps in its user software space.</summary>
    public partial class NewSoftSpaceBasicAccessor : PortAccessorBase
    {
        private List<FileObject> _files = new List<FileObject>();

        public NewSoftSpaceBasicAccessor(ILCTServerBaseProxy proxy, DeviceBaseInfo device)
            : base(proxy, NSCardType.eNSCardTypeUnknown, device.PortName)
        {
            SenderIndex = device.SenderIndex;
        }

        public int GetFileCount()
        {
            return _files.Count;
        }

        public bool GetFileInfo(int index, out FileObject file)
        {
            file = index >= 0 && index < _files.Count ? _files[index] : null;
            return file != null;
        }

        public bool GetSpecFileInfo(string fileType, string version, out FileObject file)
        {
            file = _files.FirstOrDefault(f => f.FileType == fileType && f.Version == version);
            return file != null;
        }

        public bool AddNewFileInfo(FileObject file)
        {
            FileObject existing;
            if (file == null || GetSpecFileInfo(file.FileType, file.Version, out existing))
            {
                return false;
            }
            _files.Add(file);
            return true;
        }

        public bool UpdateFileInfo(string fileType, string version, FileObject file)
        {
            FileObject existing;
            if (file == null || !GetSpecFileInfo(fileType, version, out existing))
            {
                return false;
            }
            _files[_files.IndexOf(existing)] = file;
            return true;
        }

        public void BeginReadSoftSpaceData(LoadCommonInfoCompeleteCallBack callback)
        {
            if (Load(AddressMapping.Sender_UserSoftSpaceAddr, data =>
                {
                    _files = ArrayToFiles(data);
                    return _files;
                }, callback) != HWSoftwareSpaceRes.OK)
            {
                callback?.Invoke(this, new CommonInfoCompeleteArgs { Result = CommonInfoCompeleteResult.Failed });
            }
        }

        public void BeginWriteSoftSpaceData(SaveCommonInfoCompeleteCallBack callback)
        {
            if (Save(AddressMapping.Sender_UserSoftSpaceAddr, FilesToArray(_files), ok =>
                callback?.Invoke(this, new CommonInfoCompeleteArgs { Result = ok ? CommonInfoCompeleteResult.OK : CommonInfoCompeleteResult.Failed })) != HWSoftwareSpaceRes.OK)
            {
                callback?.Invoke(this, new CommonInfoCompeleteArgs { Result = CommonInfoCompeleteResult.Failed });
            }
        }

        private static byte[] FilesToArray(List<FileObject> files)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms, Encoding.UTF8);
            w.Write((ushort)files.Count);
            foreach (FileObject f in files)
            {
                w.Write(f.FileType ?? "");
                w.Write(f.Version ?? "");
                byte[] data = f.Data ?? new byte[0];
                w.Write(data.Length);
                w.Write(data);
            }
            return ms.ToArray();
        }

        private static List<FileObject> ArrayToFiles(byte[] data)
        {
            var files = new List<FileObject>();
            if (data.Length == 0)
            {
                return files;
            }
            var r = new BinaryReader(new MemoryStream(data), Encoding.UTF8);
            int count = r.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                files.Add(new FileObject { FileType = r.ReadString(), Version = r.ReadString(), Data = r.ReadBytes(r.ReadInt32()) });
            }
            return files;
        }
    }
}
