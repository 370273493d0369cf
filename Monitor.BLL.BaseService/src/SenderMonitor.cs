/*
 * Data holders for one sending card. SenderBaseInfo carries the fields taken from the proxy's
 * equipment entry, and SenderMonitor adds the online state, the per-index values and the port
 * links that SenderInfoService.ReadSenderInfos fills in.
 */
using System.Collections.Generic;

namespace Monitor.BLL.BaseService
{
    using Monitor.HWAccesser;
    using Monitor.HWAccesser.Common;

    using Nova.LCT.GigabitSystem.Common;

    public class SenderMonitor : SenderBaseInfo
    {
        public SenderAddress Address { get; set; }

        public OnLineState OnLineState { get; set; }

        public WorkStatusType WorkState { get; set; }

        public SenderRedundantStateInfo ReduStats { get; set; }

        public VersionItem Version { get; set; }

        public ValueInfo RefreshRate { get; set; }

        /// <summary>
        /// Link states for the card's port, as returned by ReadPortLinked.
        /// </summary>
        public List<LinkState> Links { get; set; }

        public string InputSource { get; set; }


        public int PCBVersion { get; set; }
    }

    public class SenderBaseInfo
    {
        public ushort ModuleID { get; set; }

        public int EquipTypeCount { get; set; }

        public string FirstSenderSN { get; set; }

        public string SenderName { get; set; }

        public int MaxCommuPackageSize { get; set; }
    }
}
