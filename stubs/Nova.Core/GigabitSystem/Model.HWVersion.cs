// Stand-in for the maker's common library (Nova.LCT.GigabitSystem.Common and
// Nova.LCT.GigabitSystem.VersionInformation): the records and events of the hardware version
// read-back (HWVersionInfoRead) that the version page shows.
using System;
using System.Collections.Generic;
using Nova.LCT.GigabitSystem.VersionInformation;

namespace Nova.LCT.GigabitSystem.VersionInformation
{
    /// <summary>The sending card a group of versions was read through.</summary>
    public partial class SenderInfo
    {
        public string PortName { get; set; }
        public byte SenderIndex { get; set; }
    }

    /// <summary>Which program a version belongs to.</summary>
    public enum EVersionType
    {
        SenderMCU,
        SenderFPGA,
        ScanerMCU,
        ScanerFPGA,
        ModuleMCU,
        Sender3DMCU,
        Sender3DFPGA
    }
}

namespace Nova.LCT.GigabitSystem.Common
{
    public delegate void CompletedMcuResultEventHandler(object sender, CompletedMcuResultEventArgs e);
    public delegate void ReadHWProstionInfoEventHander(object sender, CardPositionInfo info);

    /// <summary>One program version read back, with the card (and module) it was read from; names are 1-based.</summary>
    public partial class VersionItem
    {
        public EVersionType VersionType { get; set; }
        /// <summary>"major.minor.build.revision"</summary>
        public string VersionName { get; set; }
        public string Remark { get; set; }
        /// <summary>Sending card number.</summary>
        public string SendName { get; set; }
        /// <summary>Sending card output port number.</summary>
        public string NetName { get; set; }
        /// <summary>Receiving card number on the port.</summary>
        public string ScannerName { get; set; }
        /// <summary>Module bus index (0-based).</summary>
        public int BusIndex { get; set; }
        /// <summary>Module index on its bus (0-based).</summary>
        public int PerNumberIndex { get; set; }
    }

    /// <summary>The versions read back from one card.</summary>
    public partial class VersionCont
    {
        public List<VersionItem> VersionList { get; set; }

        public VersionCont()
        {
            VersionList = new List<VersionItem>();
        }
    }


    /// <summary>Where one version read went and whether it was answered; indexes are 0-based.</summary>
    public partial class CardPositionInfo
    {
        public enum ReadProgramType
        {
            ReadSendMCU,
            ReadScanderMCU,
            ReadScanderFPGA,
            ReadModuleMCU,
            ReadSender3DMCU,
            ReadSender3DFPGA
        }

        public ReadProgramType ReadType { get; set; }
        public int SenderCardIndex { get; set; }
        public int PortIndex { get; set; }
        public int ConnectIndex { get; set; }
        public bool IsReadSuccess { get; set; }
    }

    /// <summary>State the version page shares with the program loader.</summary>
    public partial class ReadVisionInfo
    {
        /// <summary>True once the version list has been handed to the UI thread.</summary>
        public bool IsInvoke { get; set; }
    }

    public partial class UpdateUserMessageEventArgs : EventArgs
    {
    }

    public delegate void UpdateUserMessageEventHandler(object sender, UpdateUserMessageEventArgs e);

    /// <summary>How many cards carry one version of one program; the version page keeps these per hardware kind.</summary>
    public partial class VersionStatisticalInfo
    {
    }

    /// <summary>Raised once a version read-back has gone through every card it covers.</summary>
    public partial class CompletedMcuResultEventArgs : EventArgs
    {
    }

    public partial class CompletedLoadProgramProgressEventArgs : EventArgs
    {
        /// <summary>Progress as a fraction of 1.</summary>
        public double LoadProgramProgress { get; set; }
    }
}
