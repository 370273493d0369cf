/*
 * Event argument types that carry monitoring payloads between publishers and subscribers. The
 * payloads are sender addresses that came online or went offline, per-screen sender, scan-board
 * and whole-screen monitor data, spot-check data, screen changes, completed screen reads,
 * redundancy info, validation results and brightness readings. Each is a plain property bag with
 * no logic, so nothing is checked when the properties are set.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using System;
using System.Collections.Generic;

namespace Monitor.BLL.Service.MonitorDB
{
   public class MonitorDBSenerOnLineEventArgs :EventArgs
    {
        public List<SenderAddress> Address { get; set; }
    }

    public class MonitorDBSenerOffLineEventArgs : EventArgs
    {
        public List<SenderAddress> Address { get; set; }
    }

    public class MonitorDBReceiveSenderMonitorEventArgs :EventArgs
    {
        public ScreenAddress ScreenAddress { get; set; }
        public ScreenSenderMonitor Monitor { get; set; }
    }

    public class MonitorDBReceiveScanBDMonitorEventArgs:EventArgs
    {
        public ScreenAddress ScreenAddress { get; set; }
        public ScreenScanBDMonitor Monitor { get; set; }
    }

    public class MonitorScreenSpotCheakEventArgs:EventArgs
    {

        public ScreenSpotCheakData ScreenSpotCheak { get; set; }

    }

    public class MonitorDBReceiveScreenMonitorDataEventArgs : EventArgs
    {
        public ScreenMonitorData Monitor { get; set; }
    }


    public class MonitorDBScreenChangeEventArgs:EventArgs
    {
        public List<ScreenAddress> ChangeAddress { get; set; }
    }

    public class MonitorDBScreenReadComplateEventArgs:EventArgs
    {
        public List<SystemScreenInfo> Screens { get; set; }
    }

    public class MonitorBDReduChangeEventArgs :EventArgs
    {
        public List<SystemRudeInfo> Rudes { get; set; }

    }

    /// <summary>
    /// Two lists, so one event reports both the screens that passed validation and those that did
    /// not.
    /// </summary>
    public class MonitorDBScreenVaildEventArgs:EventArgs
    {
        public List<ScreenAddress> VaildedList { get; set; }
        public List<ScreenAddress> NoVaildedList { get; set; }
    }

    /// <summary>
    /// Pairs one screen's scan-board brightness with the environment brightness for the same
    /// address.
    /// </summary>
    public class MonitorBrightEventArgs : EventArgs
    {
        public ScreenAddress Address { get; set; }
        public ScanBDBrightness ScreenBright { get; set; }
        public EnvironmentBrightness EnvironmentBright { get; set; }
    }
}
