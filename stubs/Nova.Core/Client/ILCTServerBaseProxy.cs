// Stand-in for the maker's LCT server client library (Nova.LCT.Message.Client): the proxy
// interface, the equipment table entries and the connection events.
using System;
using System.Collections.Generic;
using Nova.Message.Common;

namespace Nova.LCT.Message.Client
{
    public delegate void ConnectEquipmentEventHandler(object sender, ConnectEquipmentEventArgs e);
    public delegate void NotifyRegisterErrEventHandler(object sender, NotifyRegisterErrorEventArgs e);

    public class ConnectEquipmentEventArgs : EventArgs
    {
        public string PortName { get; private set; }

        public ConnectEquipmentEventArgs(string portName)
        {
            PortName = portName;
        }
    }

    public class NotifyRegisterErrorEventArgs : EventArgs
    {
        public string Reason { get; private set; }

        public NotifyRegisterErrorEventArgs(string reason)
        {
            Reason = reason;
        }
    }

    /// <summary>
    /// What the server knows of one port: the sending cards connected in cascade on it.
    /// </summary>
    public class EquipmentInfo
    {
        /// <summary>Number of sending cards on the port.</summary>
        public int EquipTypeCount { get; set; }
        public string FirstSenderSN { get; set; }
        public ushort ModuleID { get; set; }
        /// <summary>Name the server gives the first sending card; empty when it has none.</summary>
        public string SenderName { get; set; }
        /// <summary>Largest package the port's link carries (bytes).</summary>
        public int MaxCommuPackageSize { get; set; }
        /// <summary>One entry per sending card, in cascade order.</summary>
        public List<EquipmentInfo> EquipmentInfoList { get; set; }

        public EquipmentInfo()
        {
            EquipmentInfoList = new List<EquipmentInfo>();
        }
    }

    public interface ILCTServerBaseProxy
    {
        /// <summary>Connected equipment by port name; read it under EquimentObject.</summary>
        Dictionary<string, EquipmentInfo> EquipmentTable { get; }
        object EquimentObject { get; }
        bool IsRegisted { get; }
        int HandshakeServerProviderInterval { get; set; }

        void Initalize();
        void Terminate();
        bool ConnectController();
        bool ConnectController(string portName);
        void SetAutoConnectSwitch(bool isAutoConnect);

        bool SendRequestReadData(PackageRequestReadData pack);
        bool SendRequestWriteData(PackageRequestWriteData pack);
        bool SendRequestReadFile(PackageRequestReadFile pack);
        bool SendRequestWriteFile(PackageRequestWriteFile pack);
        bool SendStartRequestSpecialPacke(SpecialPackageRequest pack, out int result);
        bool SendEndRequestSpecialPacke(SpecialPackageRequest pack, out int result);

        event EventHandler EquipmentChangeEvent;
        event ConnectEquipmentEventHandler CompleteConnectEquipment;
        event EventHandler CompleteConnectAllController;
        event NotifyRegisterErrEventHandler NotifyRegisterErrEvent;
    }
}
