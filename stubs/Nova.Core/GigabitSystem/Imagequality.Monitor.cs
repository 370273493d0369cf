// Stand-ins for the maker's monitoring client (Nova.LCT.GigabitSystem.MonitorClientManager: the
// smart-brightness switch) and correction watcher (Nova.LCT.GigabitSystem.CorrectionController) as
// the image-quality engine (ImagequalityEngine) uses them.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Message.Common;

namespace Nova.LCT.GigabitSystem.MonitorClientManager
{
    /// <summary>
    /// Smart (ambient-light) brightness per screen: tools that measure the screen switch it off
    /// while they run.
    /// </summary>
    public partial class MonitorClient
    {
        private readonly object _smartBrightLock = new object();
        private readonly Dictionary<string, bool> _smartBright = new Dictionary<string, bool>();

        /// <summary>Raised with "port|screen" when a screen's smart brightness is switched.</summary>
        public event EventHandler<string> SmartBrightChanged;

        /// <summary>Switches smart brightness of one screen on a port.</summary>
        public void SetIsEnableSmartBright(string portName, int screenIndex, bool isEnable)
        {
            string key = portName + "|" + screenIndex;
            bool changed;
            lock (_smartBrightLock)
            {
                bool old;
                changed = !_smartBright.TryGetValue(key, out old) || old != isEnable;
                _smartBright[key] = isEnable;
            }
            if (changed)
            {
                SmartBrightChanged?.Invoke(this, key);
                SendSmartBright(portName, screenIndex, isEnable);
            }
        }

        /// <summary>Whether smart brightness is on for the screen (on unless switched off).</summary>
        public bool IsEnableSmartBright(string portName, int screenIndex)
        {
            lock (_smartBrightLock)
            {
                bool value;
                return !_smartBright.TryGetValue(portName + "|" + screenIndex, out value) || value;
            }
        }
    }
}

namespace Nova.LCT.GigabitSystem.CorrectionController
{
    /// <summary>Why an upload counts as a brightness loss, and the package that showed it.</summary>
    public class LightExceptionCause
    {
        public string Reason { get; set; }
        public PackageBase Package { get; set; }

        public override string ToString()
        {
            return Reason;
        }
    }

    public class UploadStatusResult
    {
        public bool IsException { get; set; }
        public LightExceptionCause ExceptionCause { get; set; }
    }

    /// <summary>Brightness read back from the card an upload failed on.</summary>
    public class RetrievedLightData
    {
        public string PortName { get; set; }
        public byte SenderIndex { get; set; }
        public byte PortIndex { get; set; }
        public ushort ScanIndex { get; set; }
        public BrightnessType Type { get; set; }
        public byte GlobalBrightness { get; set; }
        public byte RedBrightness { get; set; }
        public byte GreenBrightness { get; set; }
        public byte BlueBrightness { get; set; }
        public bool Success { get; set; }
    }

    /// <summary>
    /// Watches brightness and gamma uploads for the card losing its brightness data (an AC power
    /// cut during the upload shows as a transfer failure or a refused write); the caller then has
    /// the card's brightness read back and handed to a recipient.
    /// </summary>
    public class ShowLightExceptionWatcher
    {
        public static ShowLightExceptionWatcher Instance { get; } = new ShowLightExceptionWatcher();

        private readonly object _lock = new object();
        public int ExceptionCount { get; private set; }

        private static bool IsLightUpload(PackageBase pack)
        {
            if (pack == null || pack.PackageType != PackTypes.Write)
                return false;
            uint address = pack.Address;
            return address == AddressMapping.GlobalBrightnessAddr
                || (address >= AddressMapping.RGBBrightnessAddr && address < AddressMapping.RGBBrightnessAddr + AddressMapping.RGBBrightnessOccupancy)
                || address == AddressMapping.GammaAddr
                || (address >> 16) == (AddressMapping.RedGammaTableAddr >> 16);
        }

        /// <summary>Checks a completed package: a failed brightness or gamma write is an exception.</summary>
        public UploadStatusResult UpdateUploadStatus(CompletePackageRequestEventArgs e)
        {
            var result = new UploadStatusResult();
            PackageBase pack = e?.Request;
            if (!IsLightUpload(pack))
                return result;
            string reason = null;
            if (pack.CommResult != CommResults.Success)
                reason = "transfer failed: " + pack.CommResult;
            else if (pack.AckCode != (ushort)AckResults.OK)
                reason = "card refused the write: ack " + pack.AckCode;
            else if (pack.PackResult != PackageResults.Success)
                reason = "package failed: " + pack.PackResult;
            if (reason != null)
            {
                lock (_lock)
                    ExceptionCount++;
                result.IsException = true;
                result.ExceptionCause = new LightExceptionCause { Reason = reason, Package = pack };
            }
            return result;
        }

        /// <summary>
        /// Reads the brightness (global and red/green/blue) of the card the failed package went to
        /// (the first card when it was a broadcast) through sender, the server proxy, on a worker
        /// thread, and hands it to recipient.
        /// </summary>
        public void StartRetrieveLightData(LightExceptionCause cause, object sender, Action<RetrievedLightData> recipient, BrightnessType type)
        {
            var proxy = sender as ILCTServerBaseProxy;
            PackageBase pack = cause?.Package;
            if (proxy == null || pack == null)
                return;
            Task.Factory.StartNew(() =>
            {
                ushort scan = pack.ScanBoardAddr == SystemAddress.SCANBOARD_BROADCAST_ADDRESS ? (ushort)0 : pack.ScanBoardAddr;
                byte senderIndex = pack.DesAddr == SystemAddress.SENDER_BROADCAST_ADDRESS ? (byte)0 : pack.DesAddr;
                byte portIndex = pack.PortAddr == SystemAddress.PORT_BROADCAST_ADDRESS ? (byte)0 : pack.PortAddr;
                var data = new RetrievedLightData { PortName = pack.PortName, SenderIndex = senderIndex, PortIndex = portIndex, ScanIndex = scan, Type = type };
                byte[] image = BlockingRequest.Read(proxy, TGProtocolParser.ReadOnePackageSBParameters(pack.PortName, senderIndex, portIndex, scan,
                    CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "RetrieveLightData", 8, null, null));
                if (image != null && image.Length > ScanBoardProperty.OffsetBlueBrightness)
                {
                    data.Success = true;
                    data.GlobalBrightness = image[ScanBoardProperty.OffsetBrightness];
                    data.RedBrightness = image[ScanBoardProperty.OffsetRedBrightness];
                    data.GreenBrightness = image[ScanBoardProperty.OffsetGreenBrightness];
                    data.BlueBrightness = image[ScanBoardProperty.OffsetBlueBrightness];
                }
                recipient?.Invoke(data);
            });
        }
    }
}
