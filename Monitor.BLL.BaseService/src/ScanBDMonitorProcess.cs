/*
 * Turns scan-board readings into screen-level monitor entries, one ScreenScanBDMonitor per input
 * reading, in input order. Process hands the list to FormatScreenScanBDMonitor, which walks each
 * reading's Monitors dictionary and sends every entry, by its key, to one Format helper. Each
 * helper checks the entry's MonitorType, casts the entry to the matching reading class, calls a
 * sub-processor or fills items itself, and returns a new dictionary that is merged into the
 * entry's tables. The four sub-processors are the only state kept between calls; the constructor
 * creates them, so no call order is needed after construction.
 */
using System.Collections.Generic;
using Monitor.BLL.BaseService.DataProcess;
using Monitor.BLL.Common;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Monitor;

namespace Monitor.BLL.BaseService
{
    /// <summary>
    /// Converts raw receiving-card readings into per-screen tables, passing each reading type to
    /// its own sub-processor built from the same configuration.
    /// </summary>
    internal class ScanBDMonitorProcess:MonitorProcess
    {
        /// <summary>
        /// Assigned only in the constructor and reused by every Process call, so any state a
        /// sub-processor keeps carries over between calls.
        /// </summary>
        private ScannerBaseMonitorProcess _baseMonitorProcess;
        private MonitorExCardProcess _monitorExProcess;
        private MonitorHUBProcess _hubProcess;
        private SmartModelProcess _smartProcess;

        /// <summary>
        /// The config object passed to the base class is the one handed to all four sub-processors
        /// below.
        /// </summary>
        public ScanBDMonitorProcess(MonitorReadTypeConfig config):base(config)
        {
            _baseMonitorProcess = new ScannerBaseMonitorProcess(config);
            _monitorExProcess = new MonitorExCardProcess(config);
            _hubProcess = new MonitorHUBProcess(config);
            _smartProcess = new SmartModelProcess(config);
        }

        /// <summary>
        /// minfos must not be null, because the foreach inside throws on null.
        /// </summary>
        public List<ScreenScanBDMonitor> Process(List<ScanBDMonitorInfo> minfos)
        {
            // An empty input list gives an empty result list; otherwise the result has exactly one
            // entry per input reading, in the same order.
            return FormatScreenScanBDMonitor(minfos);
        }

        #region 转换
        private List<ScreenScanBDMonitor> FormatScreenScanBDMonitor(List<ScanBDMonitorInfo> minfos)
        {
            // Entries are appended in the order of minfos, so result[i] always describes
            // minfos[i].
            List<ScreenScanBDMonitor> result = new List<ScreenScanBDMonitor>();
            foreach (var m in minfos)
            {

                // A new entry is built for every reading, even if none of its monitors adds
                // anything, so readings are never merged or dropped.
                var itm = new ScreenScanBDMonitor();

                // Address must be set before the monitor loop, because the smart-module branch
                // passes itm.Address to the sub-processor.
                itm.Address = m.RegionInfo;
                // Marks readings taken from the redundant address, which is found by comparing
                // against RegionInfo.ReduRegionInfo.
                itm.IsFormRudeAddress = m.ReadRegionInfo == m.RegionInfo.ReduRegionInfo;

                #region 遍历 监控信息
                // Every branch adds results with Dictionary.Add, so if two readings for one card
                // produce the same SystemMonitorType, the second add throws ArgumentException.
                // Smart-module results go into their own table; all other results share
                // ScanBDMonitorTables.
                foreach (var smt in m.Monitors)
                {
                    // The branch is chosen by the dictionary key, but each helper checks the
                    // entry's own MonitorType again; if the two disagree, the helper returns an
                    // empty dictionary and that entry adds nothing.
                    if (smt.Key == ScanBDReadTypes.SmartModelState)//智能模块
                    {
                        var smrst = FormatScreenSmartModelItem(smt.Value, itm.Address);
                        // The helper never returns null, so this check only skips empty results.
                        if (smrst != null && smrst.Count > 0)
                        {
                            foreach (var r in smrst)
                            {
                                // Smart-module results hold a List of SmartModelMonitorItem per
                                // type rather than a single MonitorItem, so they cannot share
                                // ScanBDMonitorTables.
                                itm.SmartModelMonitorTables.Add(r.Key, r.Value);
                            }
                        }
                    }
                    else if (smt.Key == ScanBDReadTypes.HUBInformation)//HUB
                    {
                        var rst = FormatScanBDMonitorHubItem(smt.Value);
                        if (rst != null && rst.Count > 0)
                        {
                            foreach (var r in rst)
                            {
                                itm.ScanBDMonitorTables.Add(r.Key, r.Value);
                            }
                        }
                    }
                    else if (smt.Key == ScanBDReadTypes.MonitorExCard)//监控卡
                    {
                        var rst = FormatScanBDMonitorExCardItem(smt.Value);
                        if (rst != null && rst.Count > 0)
                        {
                            foreach (var r in rst)
                            {
                                itm.ScanBDMonitorTables.Add(r.Key, r.Value);
                            }
                        }
                    }
                    else if (smt.Key == ScanBDReadTypes.BaseMonitorState)//基础监控 RTC 内温 亮度码 亮度等级
                    {
                        var rst = FormatScanBDMonitorItem(smt.Value);
                        if (rst != null && rst.Count > 0)
                        {
                            foreach (var r in rst)
                            {
                                itm.ScanBDMonitorTables.Add(r.Key, r.Value);
                            }
                        }
                    }
                    else
                    {
                        // Keys not matched above, such as MCUVersion, FPGAVersion and
                        // ScannerPowerState, end up here; any key that FormatOtherMonitorItem does
                        // not handle adds nothing.
                        var rst = FormatOtherMonitorItem(smt.Value);
                        if (rst != null && rst.Count > 0)
                        {
                            foreach (var r in rst)
                            {
                                itm.ScanBDMonitorTables.Add(r.Key, r.Value);
                            }
                        }
                    }
                }
                #endregion

                // The entry is added even when both tables are still empty.
                result.Add(itm);
            }
            return result;
        }

        /// <summary>
        /// Always returns a non-null dictionary, which is empty when the type does not match or the
        /// sub-processor returns nothing.
        /// </summary>
        private Dictionary<SystemMonitorType, List<SmartModelMonitorItem>>
            FormatScreenSmartModelItem(ScanBDMonitorItemBase scanbase,
            Monitor.HWAccesser.Common.ScanBDReadAddressInfo address)
        {
            Dictionary<SystemMonitorType, List<SmartModelMonitorItem>> ret =
                new Dictionary<SystemMonitorType, List<SmartModelMonitorItem>>();

            // The type is checked here again, so the "as" cast below gives the expected type for
            // readings of this kind.
            if (scanbase.MonitorType == ScanBDReadTypes.SmartModelState)
            {
                // The "as" cast gives null when the object's class does not match its MonitorType;
                // that null is passed on to the sub-processor unchanged.
                var rtmp = _smartProcess.Process(scanbase as ScanBDSmartModelState, address);
                if (rtmp != null && rtmp.Count > 0)
                {
                    foreach (var i in rtmp)
                    {
                        // Entries are copied into ret, a new dictionary, so callers never hold the
                        // sub-processor's own collection.
                        ret.Add(i.Key, i.Value);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Handles the base-monitor reading the same way as the smart-module helper. It returns one
        /// MonitorItem per SystemMonitorType, and an empty dictionary on a type mismatch.
        /// </summary>
        private Dictionary<SystemMonitorType, MonitorItem>
            FormatScanBDMonitorItem(ScanBDMonitorItemBase scanbase)
        {
            Dictionary<SystemMonitorType, MonitorItem> ret =
                new Dictionary<SystemMonitorType, MonitorItem>();

            if (scanbase.MonitorType == ScanBDReadTypes.BaseMonitorState)
            {
                var rtmp = _baseMonitorProcess.Process(scanbase as ScanBDMonitorState);
                if (rtmp != null && rtmp.Count > 0)
                {
                    foreach (var i in rtmp)
                    {
                        ret.Add(i.Key, i.Value);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Same pattern for the monitor extension card: it checks the type, casts, calls the
        /// sub-processor and copies the results into a new dictionary.
        /// </summary>
        private Dictionary<SystemMonitorType, MonitorItem>
            FormatScanBDMonitorExCardItem(ScanBDMonitorItemBase scanbase)
        {
            Dictionary<SystemMonitorType, MonitorItem> ret =
                new Dictionary<SystemMonitorType, MonitorItem>();

            if (scanbase.MonitorType == ScanBDReadTypes.MonitorExCard)
            {
                var rtmp = _monitorExProcess.Process(scanbase as ScanBDMonitorExCardState);
                if (rtmp != null && rtmp.Count > 0)
                {
                    foreach (var i in rtmp)
                    {
                        ret.Add(i.Key, i.Value);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Same pattern for HUB readings, handled by the HUB sub-processor.
        /// </summary>
        private Dictionary<SystemMonitorType, MonitorItem>
            FormatScanBDMonitorHubItem(ScanBDMonitorItemBase scanbase)
        {
            Dictionary<SystemMonitorType, MonitorItem> ret =
                new Dictionary<SystemMonitorType, MonitorItem>();

            if (scanbase.MonitorType == ScanBDReadTypes.HUBInformation)
            {
                var rtmp = _hubProcess.Process(scanbase as ScanBDMonitorHUBState);
                if (rtmp != null && rtmp.Count > 0)
                {
                    foreach (var i in rtmp)
                    {
                        ret.Add(i.Key, i.Value);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Handles the remaining reading types; any type not listed in the switch gives an empty
        /// dictionary.
        /// </summary>
        private Dictionary<SystemMonitorType, MonitorItem>
            FormatOtherMonitorItem(ScanBDMonitorItemBase scanbase)
        {
            Dictionary<SystemMonitorType, MonitorItem> ret =
                 new Dictionary<SystemMonitorType, MonitorItem>();

            // Each case builds its items directly, without a sub-processor. At most one key is
            // added per call, because every case adds a single type or copies an empty result.
            switch (scanbase.MonitorType)
            {
                case ScanBDReadTypes.MCUVersion:
                    {
                        // A reading whose class does not match gives tmp as null, so tmp.Mark
                        // below then throws NullReferenceException.
                        var tmp = scanbase as Nova.LCT.GigabitSystem.Monitor.ScanBDMCUVersion;
                        Monitor.BLL.Common.ScanBDMCUVersion item = null;
                        // ret was created empty a few lines above, so this check is always false
                        // and a new item is always added.
                        if (ret.ContainsKey(SystemMonitorType.ScannerMCUVersion))
                        {
                            item = ret[SystemMonitorType.FPGAFirmwareVersion] as Monitor.BLL.Common.ScanBDMCUVersion;
                        }
                        else
                        {
                            item = new Monitor.BLL.Common.ScanBDMCUVersion();
                            // For example, an MCU reading with Mark and HWName set gives ret = {
                            // ScannerMCUVersion: item }, with those two fields copied onto item.
                            ret.Add(SystemMonitorType.ScannerMCUVersion, item);
                        }
                        item.Mark = tmp.Mark;
                        item.HWName = tmp.HWName;
                        break;
                    }
                case ScanBDReadTypes.FPGAVersion:
                    {
                        var tmp = scanbase as ScanBDFPGAVersion;
                        ScanBDFirmwareVersion item = null;
                        // ret is still empty at this point, so this is false and a new
                        // ScanBDFirmwareVersion is always created and stored under
                        // FPGAFirmwareVersion.
                        if (ret.ContainsKey(SystemMonitorType.FPGAFirmwareVersion))
                        {
                            item = ret[SystemMonitorType.FPGAFirmwareVersion] as ScanBDFirmwareVersion;
                        }
                        else
                        {
                            item = new ScanBDFirmwareVersion();
                            ret.Add(SystemMonitorType.FPGAFirmwareVersion, item);
                        }
                        // tmp comes from an "as" cast, so a reading whose type does not match
                        // throws NullReferenceException here.
                        item.FirmwareVersion = tmp.FPGAVersion.ToString();
                        // The result is a single entry whose FirmwareVersion is the text form of
                        // the reading's FPGAVersion value.
                        break;
                    }
                case ScanBDReadTypes.ScannerPowerState:
                    {
                        // FormatScannerBackPowerWork currently always returns an empty dictionary,
                        // so power readings add nothing to the table.
                        var rtmp = FormatScannerBackPowerWork(scanbase as ScanBDMonitorState);
                        if (rtmp != null && rtmp.Count > 0)
                        {
                            foreach (var i in rtmp)
                            {
                                ret.Add(i.Key, i.Value);
                            }
                        }
                        break;
                    }
                default:
                    break;
            }

            return ret;
        }

        #region 
        //扫描版FPGA
        Dictionary<SystemMonitorType, MonitorItem>
            FormatFPGAVersion(ScanBDFPGAVersion itmbase)
        {
            // itmbase is not read; a new empty dictionary is returned for any argument, null
            // included.
            Dictionary<SystemMonitorType, MonitorItem> ret =
                new Dictionary<SystemMonitorType, MonitorItem>();
            return ret;
        }

        //扫描版MCU
        Dictionary<SystemMonitorType, MonitorItem>
            FormatMCUVersion(ScanBDMonitorItemBase itmbase)
        {
            // Like the FPGA helper above, this ignores its argument and always returns a new empty
            // dictionary.
            Dictionary<SystemMonitorType, MonitorItem> ret =
                new Dictionary<SystemMonitorType, MonitorItem>();
            return ret;
        }

        //扫描版电源工作状态
        Dictionary<SystemMonitorType, MonitorItem>
            FormatScannerBackPowerWork(ScanBDMonitorItemBase itmbase)
        {
            // itmbase is not read, so the null that the "as" cast in FormatOtherMonitorItem can
            // pass in causes no error here.
            Dictionary<SystemMonitorType, MonitorItem> ret =
                new Dictionary<SystemMonitorType, MonitorItem>();
            return ret;
        }
        #endregion
        #endregion
    }
}
