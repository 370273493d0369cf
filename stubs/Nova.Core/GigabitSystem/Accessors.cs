// Stand-in for the maker's configuration accessors (Nova.LCT.GigabitSystem.CommonInfoAccessor):
// they read and write what a port's sending card keeps in its software space (screen
// configuration, redundancy pairs, modulation information, user files) and its inherent and HDMI
// registers, through the LCT server proxy. A software-space block is a 4-byte little-endian length
// followed by its bytes, at the block's AddressMapping address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Message.Common;

namespace Nova.LCT.GigabitSystem.CommonInfoAccessor
{
    public delegate void LoadCommonInfoCompeleteCallBack(object sender, CommonInfoCompeleteArgs args);
    public delegate void SaveCommonInfoCompeleteCallBack(object sender, CommonInfoCompeleteArgs args);
    public delegate void WriteConfigCompleteCallBack(WriteConfigRes res);

    public enum HWSoftwareSpaceRes
    {
        OK,
        ProxyError,
        SendFailed,
        kCommand_No_Error = OK,
        kHardwareSpace_ReadConfig_NoProxy = ProxyError,
        kHardwareSpace_ReadConfig_Failed = SendFailed
    }

    public partial class CommonInfoCompeleteArgs : EventArgs
    {
        public CommonInfoCompeleteResult Result { get; set; }
        /// <summary>What was read (ScreenDviInfoObj, RedundancyInfoObject, ...); null on failure.</summary>
        public object SoftwareSpaceObj { get; set; }
    }

    public partial class ScreenDviInfoObj
    {
        public GraphicsDVIPortInfo DviInfo { get; set; }
        public ushort SenderCount { get; set; }
        public List<ILEDDisplayInfo> DisplayInfoList { get; set; }
    }

    public partial class RedundancyInfoObject
    {
        public List<SenderRedundancyInfo> SenderReduInfoList { get; set; }
    }

    public partial class SenderModulationInfoObject
    {
        public List<SenderModulationInfo> SenderModulationInfoList { get; set; }
    }

    /// <summary>Reads and writes one software-space block of a sending card.</summary>
    internal static class SoftwareSpaceBlock
    {
        private static bool IsOK(PackageBase pack)
        {
            return pack.PackResult == PackageResults.Success && pack.CommResult == CommResults.Success && pack.AckCode == 0;
        }

        public static bool Read(ILCTServerBaseProxy proxy, string port, byte sender, uint address, Action<byte[]> done)
        {
            if (proxy == null)
            {
                return false;
            }
            return proxy.SendRequestReadData(new PackageRequestReadData(port, 0xFE, sender, 0, 0, 0, address >> 16, (ushort)address, 0,
                CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, "ReadSoftwareSpaceLength", 4, null, (s, e) =>
                {
                    var head = (PackageRequestReadData)e.Request;
                    int length = IsOK(head) ? BitConverter.ToInt32(head.Data, 0) : -1;
                    if (length <= 0)
                    {
                        done(length == 0 ? new byte[0] : null);
                        return;
                    }
                    uint dataAddress = address + 4;
                    if (!proxy.SendRequestReadData(new PackageRequestReadData(port, 0xFE, sender, 0, 0, 0, dataAddress >> 16, (ushort)dataAddress, 0,
                        CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, "ReadSoftwareSpace", length, null, (s2, e2) =>
                        {
                            done(IsOK(e2.Request) ? ((PackageRequestReadData)e2.Request).Data : null);
                        })))
                    {
                        done(null);
                    }
                }));
        }

        public static bool Write(ILCTServerBaseProxy proxy, string port, byte sender, uint address, byte[] payload, Action<bool> done)
        {
            if (proxy == null)
            {
                return false;
            }
            byte[] block = BitConverter.GetBytes(payload.Length).Concat(payload).ToArray();
            return proxy.SendRequestWriteData(new PackageRequestWriteData(port, 0xFE, sender, 0, 0, 0, address >> 16, (ushort)address, 0,
                CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, "WriteSoftwareSpace", false, block, block.Length, null, (s, e) =>
                {
                    done?.Invoke(IsOK(e.Request));
                }));
        }
    }

    /// <summary>The byte form of a screen configuration, as kept in a software space or a .scfg file.</summary>
    public static class SoftWareSpaceAnalyser
    {
        public static byte[] DviScreenInfoToArray(GraphicsDVIPortInfo dviInfo, ushort senderCount, List<ILEDDisplayInfo> displays)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(dviInfo.GraphicsWidth);
            w.Write(dviInfo.GraphicsHeight);
            w.Write(dviInfo.DviPortCols);
            w.Write(dviInfo.DviPortRows);
            w.Write(senderCount);
            w.Write((ushort)displays.Count);
            foreach (ILEDDisplayInfo display in displays)
            {
                var standard = display as StandardLEDDisplayInfo;
                w.Write((byte)display.Type);
                w.Write((byte)display.VirtualMode);
                w.Write(standard == null ? (ushort)0 : standard.X);
                w.Write(standard == null ? (ushort)0 : standard.Y);
                List<ScanBoardRegionInfo> boards = display.GetAllScanBoards();
                w.Write((ushort)(standard == null ? 0 : boards.Count == 0 ? 0 : boards.Max(b => b.ColIndexInScreen) + 1));
                w.Write((ushort)(standard == null ? 0 : boards.Count == 0 ? 0 : boards.Max(b => b.RowIndexInScreen) + 1));
                w.Write((ushort)boards.Count);
                foreach (ScanBoardRegionInfo b in boards)
                {
                    w.Write(b.SenderIndex);
                    w.Write(b.PortIndex);
                    w.Write(b.ConnectIndex);
                    w.Write(b.X);
                    w.Write(b.Y);
                    w.Write(b.Width);
                    w.Write(b.Height);
                    w.Write((ushort)b.ColIndexInScreen);
                    w.Write((ushort)b.RowIndexInScreen);
                }
            }
            return ms.ToArray();
        }

        public static bool ArrayToDviScreenInfo(byte[] data, ref GraphicsDVIPortInfo dviInfo, out ushort senderCount, ref List<ILEDDisplayInfo> displays, out ushort displayCount)
        {
            senderCount = 0;
            displayCount = 0;
            try
            {
                var r = new BinaryReader(new MemoryStream(data));
                var dvi = new GraphicsDVIPortInfo { GraphicsWidth = r.ReadUInt16(), GraphicsHeight = r.ReadUInt16(), DviPortCols = r.ReadByte(), DviPortRows = r.ReadByte() };
                senderCount = r.ReadUInt16();
                displayCount = r.ReadUInt16();
                var list = new List<ILEDDisplayInfo>();
                for (int i = 0; i < displayCount; i++)
                {
                    var type = (LEDDisplyType)r.ReadByte();
                    var virtualMode = (VirtualModeType)r.ReadByte();
                    ushort x = r.ReadUInt16(), y = r.ReadUInt16(), cols = r.ReadUInt16(), rows = r.ReadUInt16(), count = r.ReadUInt16();
                    var boards = new List<ScanBoardRegionInfo>();
                    for (int j = 0; j < count; j++)
                    {
                        boards.Add(new ScanBoardRegionInfo
                        {
                            SenderIndex = r.ReadByte(), PortIndex = r.ReadByte(), ConnectIndex = r.ReadUInt16(),
                            X = r.ReadUInt16(), Y = r.ReadUInt16(), Width = r.ReadUInt16(), Height = r.ReadUInt16(),
                            ColIndexInScreen = r.ReadUInt16(), RowIndexInScreen = r.ReadUInt16()
                        });
                    }
                    ILEDDisplayInfo display;
                    if (type == LEDDisplyType.StandardType)
                    {
                        var standard = new StandardLEDDisplayInfo { X = x, Y = y };
                        standard.SetScreenSbColsAndRows(cols, rows);
                        foreach (ScanBoardRegionInfo b in boards)
                        {
                            standard[b.ColIndexInScreen, b.RowIndexInScreen] = b;
                        }
                        display = standard;
                    }
                    else
                    {
                        var complex = type == LEDDisplyType.SimpleType ? new SimpleLEDDisplayInfo() : new ComplexLEDDisplayInfo();
                        complex.ScanBoardRegionInfoList = boards;
                        display = complex;
                    }
                    display.VirtualMode = virtualMode;
                    list.Add(display);
                }
                dviInfo = dvi;
                displays = list;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>Base of the accessors that work on one sending card of a port (the first by default).</summary>
    public abstract class PortAccessorBase
    {
        protected readonly ILCTServerBaseProxy _proxy;

        public string SelectedPortName { get; protected set; }
        public NSCardType HWCardType { get; protected set; }
        /// <summary>The port's sending card whose software space is used: the first unless the accessor is given another.</summary>
        protected byte SenderIndex { get; set; }

        protected PortAccessorBase(ILCTServerBaseProxy proxy, NSCardType cardType, string portName)
        {
            _proxy = proxy;
            HWCardType = cardType;
            SelectedPortName = portName;
        }

        /// <summary>Number of sending cards the server reports on the port.</summary>
        protected ushort PortSenderCount()
        {
            EquipmentInfo equipment;
            lock (_proxy.EquimentObject)
            {
                _proxy.EquipmentTable.TryGetValue(SelectedPortName, out equipment);
            }
            return (ushort)(equipment == null ? 0 : equipment.EquipTypeCount);
        }

        protected HWSoftwareSpaceRes Load(uint address, Func<byte[], object> parse, LoadCommonInfoCompeleteCallBack callback)
        {
            if (_proxy == null)
            {
                return HWSoftwareSpaceRes.ProxyError;
            }
            bool sent = SoftwareSpaceBlock.Read(_proxy, SelectedPortName, SenderIndex, address, data =>
            {
                object obj = null;
                try
                {
                    obj = data == null ? null : parse(data);
                }
                catch (Exception)
                {
                }
                callback?.Invoke(this, new CommonInfoCompeleteArgs { Result = obj == null ? CommonInfoCompeleteResult.Failed : CommonInfoCompeleteResult.OK, SoftwareSpaceObj = obj });
            });
            return sent ? HWSoftwareSpaceRes.OK : HWSoftwareSpaceRes.SendFailed;
        }

        protected HWSoftwareSpaceRes Save(uint address, byte[] payload, Action<bool> done)
        {
            if (_proxy == null)
            {
                return HWSoftwareSpaceRes.ProxyError;
            }
            return SoftwareSpaceBlock.Write(_proxy, SelectedPortName, SenderIndex, address, payload, done) ? HWSoftwareSpaceRes.OK : HWSoftwareSpaceRes.SendFailed;
        }

        protected static byte[] ReduToArray(List<SenderRedundancyInfo> list)
        {
            var bytes = new List<byte> { (byte)list.Count };
            foreach (SenderRedundancyInfo r in list)
            {
                bytes.AddRange(new[] { r.MasterSenderIndex, r.MasterPortIndex, r.SlaveSenderIndex, r.SlavePortIndex });
            }
            return bytes.ToArray();
        }

        protected static List<SenderRedundancyInfo> ArrayToRedu(byte[] data)
        {
            var list = new List<SenderRedundancyInfo>();
            for (int i = 0; i < (data.Length == 0 ? 0 : data[0]); i++)
            {
                list.Add(new SenderRedundancyInfo { MasterSenderIndex = data[1 + 4 * i], MasterPortIndex = data[2 + 4 * i], SlaveSenderIndex = data[3 + 4 * i], SlavePortIndex = data[4 + 4 * i] });
            }
            return list;
        }
    }

    public partial class ScreenInfoAccessor : PortAccessorBase
    {
        public ScreenInfoAccessor(ILCTServerBaseProxy proxy, NSCardType cardType, string portName)
            : base(proxy, cardType, portName)
        {
        }

        public HWSoftwareSpaceRes LoadDviScreenInfoFromHW(LoadCommonInfoCompeleteCallBack callback)
        {
            return Load(AddressMapping.Sender_ScreenConfigSpaceAddr, data =>
            {
                var dvi = new GraphicsDVIPortInfo();
                var displays = new List<ILEDDisplayInfo>();
                ushort senderCount, displayCount;
                if (data.Length == 0)
                {
                    return new ScreenDviInfoObj { DviInfo = dvi, DisplayInfoList = displays };
                }
                return SoftWareSpaceAnalyser.ArrayToDviScreenInfo(data, ref dvi, out senderCount, ref displays, out displayCount)
                    ? new ScreenDviInfoObj { DviInfo = dvi, SenderCount = senderCount, DisplayInfoList = displays } : null;
            }, callback);
        }

        public HWSoftwareSpaceRes SaveDviScreenInfoToHW(GraphicsDVIPortInfo dviInfo, List<ILEDDisplayInfo> displays, SaveCommonInfoCompeleteCallBack callback)
        {
            return Save(AddressMapping.Sender_ScreenConfigSpaceAddr, SoftWareSpaceAnalyser.DviScreenInfoToArray(dviInfo, PortSenderCount(), displays), ok =>
                callback?.Invoke(this, new CommonInfoCompeleteArgs { Result = ok ? CommonInfoCompeleteResult.OK : CommonInfoCompeleteResult.Failed }));
        }
    }

    public partial class RedundancyInfoAccessor : PortAccessorBase
    {
        public RedundancyInfoAccessor(ILCTServerBaseProxy proxy, NSCardType cardType, string portName)
            : base(proxy, cardType, portName)
        {
        }

        public HWSoftwareSpaceRes LoadReduInfoFromHW(LoadCommonInfoCompeleteCallBack callback)
        {
            return Load(AddressMapping.Sender_ReduInfoSpaceAddr, data => new RedundancyInfoObject { SenderReduInfoList = ArrayToRedu(data) }, callback);
        }

        public HWSoftwareSpaceRes SaveReduInfoToHW(List<SenderRedundancyInfo> list, SaveCommonInfoCompeleteCallBack callback)
        {
            return Save(AddressMapping.Sender_ReduInfoSpaceAddr, ReduToArray(list), ok =>
                callback?.Invoke(this, new CommonInfoCompeleteArgs { Result = ok ? CommonInfoCompeleteResult.OK : CommonInfoCompeleteResult.Failed }));
        }
    }

    public partial class SenderModulationInfoAccessor : PortAccessorBase
    {
        public SenderModulationInfoAccessor(ILCTServerBaseProxy proxy, NSCardType cardType, string portName)
            : base(proxy, cardType, portName)
        {
        }

        /// <summary>Each sending card's modulation mode, one byte per card in cascade order.</summary>
        public HWSoftwareSpaceRes LoadSenderModulationInfoFromHW(LoadCommonInfoCompeleteCallBack callback)
        {
            return Load(AddressMapping.Sender_ModulationSpaceAddr, data => new SenderModulationInfoObject
            {
                SenderModulationInfoList = data.Select((mode, i) => new SenderModulationInfo { SenderIndex = (byte)i, ModulationMode = mode }).ToList()
            }, callback);
        }
    }
}
