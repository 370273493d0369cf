/*
 * Turns one screen's monitor snapshot into alarm statistics in two ways. AnalysisScreenMonitor
 * keeps only items above Normal and counts them for each sender and each scan board, with every
 * item counting 1, grouped by level. It then joins every device's per-level list into screen-wide
 * sender and scan board lists. AnalysisScreenFaultMonitor ignores which device an item belongs to
 * and counts every item, Normal included, per monitor type and level across the whole screen. Both
 * return false with a null result only for null input, and the classes at the end just hold the
 * results.
 */
using Monitor.BLL.Common;
using Monitor.HWAccesser.Common;
using System.Collections.Generic;
using System.Linq;

namespace Monitor.BLL.Service.Alarm
{
    /// <summary>
    /// 任一类设备 统计其所有报警信息  发送错误数量 扫描板统计报警次数
    /// </summary>
    internal class ScreenAlarmStatisticalService : IScreenMonitorErrorTotalInfoGet
    {
        public ScreenAlarmStatisticalService()
        {

        }
        /// <summary>
        /// Returns true for any non-null input, even with no senders or scan boards; in that case
        /// both dictionaries are empty and both screen-wide lists are null.
        /// </summary>
        public bool AnalysisScreenMonitor(ScreenMonitorData data, out ScreenMonitorErrorTotalInfo totalInfo)
        {
            if (data == null)
            {
                totalInfo = null;
                return false;
            }
            Dictionary<SenderAddress, SenderErrorTotalInfo> senderTotals = new Dictionary<SenderAddress, SenderErrorTotalInfo>();
            Dictionary<ScanBDReadAddressInfo, ScanBDErrorTotalInfo> scanBDErrorTotalInfo = new Dictionary<ScanBDReadAddressInfo, ScanBDErrorTotalInfo>();
            // 分析渠
            if (data.SenderMointors != null && data.SenderMointors.Count > 0)
            {
                foreach (ScreenSenderMonitor one in data.SenderMointors)
                {
                    // A sender whose table is null yields null and is left out, while an empty
                    // table still yields an entry with no errors. An address equal to one already
                    // added makes Add throw ArgumentException.
                    SenderErrorTotalInfo oneSenderTotal = AnalysisSenderMonitor(one.Address, one.SenderMonitorTables);
                    if (oneSenderTotal != null)
                    {
                        senderTotals.Add(one.Address, oneSenderTotal);
                    }
                }
            }
            if (data.ScanBDMonitors != null && data.ScanBDMonitors.Count > 0)
            {
                foreach (ScreenScanBDMonitor one in data.ScanBDMonitors)
                {
                    // AnalysisScanBDMonitor returns null only for a null board, so every non-null
                    // board gets an entry, and a repeated address throws just as it does for
                    // senders.
                    ScanBDErrorTotalInfo oneScanBDErrorTotalInfo = AnalysisScanBDMonitor(one);
                    if (oneScanBDErrorTotalInfo != null)
                    {
                        scanBDErrorTotalInfo.Add(one.Address, oneScanBDErrorTotalInfo);
                    }
                }
            }
            // These lists are joined but not merged: sender A with {Warning:2} and sender B with
            // {Warning:1} give [Warning:2, Warning:1], so a screen total per level has to be
            // summed again by the consumer.
            List<ErrorTotalInfo> senderALLTotal = GetSenderALLTotal(senderTotals);
            List<ErrorTotalInfo> scanBDALLTotal = GetScanBDALLTotal(scanBDErrorTotalInfo);
            totalInfo = new ScreenMonitorErrorTotalInfo();
            totalInfo.Address = data.Screen;
            totalInfo.SenderTotals = senderTotals;
            totalInfo.ScanBDErrorTotalInfo = scanBDErrorTotalInfo;
            totalInfo.SenderALLTotals = senderALLTotal;
            totalInfo.ScanBDALLTotals = scanBDALLTotal;
            return true;
        }

        /// <summary>
        /// Returns null rather than an empty list when no scan board was analyzed; the boards'
        /// per-level entries are appended one after another and are not combined across boards.
        /// </summary>
        private List<ErrorTotalInfo> GetScanBDALLTotal(Dictionary<ScanBDReadAddressInfo, ScanBDErrorTotalInfo> scanBDErrorTotalInfo)
        {
            if (scanBDErrorTotalInfo == null || scanBDErrorTotalInfo.Count == 0)
            {
                return null;
            }
            List<ErrorTotalInfo> res = new List<ErrorTotalInfo>();
            var alllist = scanBDErrorTotalInfo.SelectMany((w) => w.Value.ALLTotles);
            if (alllist != null && alllist.Count() != 0)
            {
                res = alllist.ToList();
            }
            return res;
        }
        /// <summary>
        /// 获取所有报警统计值
        /// </summary>
        /// <returns></returns>
        private List<ErrorTotalInfo> GetSenderALLTotal(Dictionary<SenderAddress, SenderErrorTotalInfo> senderTotals)
        {
            // Returns null when no sender was analyzed, and an empty list when senders exist but
            // none has an alarm above Normal. Otherwise it returns each sender's per-level entries
            // in turn.
            if (senderTotals == null || senderTotals.Count == 0)
            {
                return null;
            }
            List<ErrorTotalInfo> res = new List<ErrorTotalInfo>();
            var alllist = senderTotals.SelectMany((w) => w.Value.ALLTotles);
            if (alllist != null && alllist.Count() != 0)
            {
                res = alllist.ToList();
            }
            return res;
        }

        /// <summary>
        /// 分析扫描板报警信息
        /// </summary>
        private ScanBDErrorTotalInfo AnalysisScanBDMonitor(ScreenScanBDMonitor one)
        {
            if (one == null)
            {
                return null;
            }
            Dictionary<SystemMonitorType, ErrorTotalInfo> ScanBDTotal = new Dictionary<SystemMonitorType, ErrorTotalInfo>();
            Dictionary<SystemMonitorType, List<ErrorTotalInfo>> SmartModelTotal = new Dictionary<SystemMonitorType, List<ErrorTotalInfo>>();
            List<ErrorTotalInfo> ALLTotles = new List<ErrorTotalInfo>();
            if (one.ScanBDMonitorTables != null && one.ScanBDMonitorTables.Count != 0)
            {
                // Every monitor type whose level is above Normal becomes one entry with Count 1;
                // types at Normal are dropped, so ScanBDTotal holds only alarming types.
                ScanBDTotal = one.ScanBDMonitorTables.Where(w => w.Value.AlarmState.Level > AlarmConfig.AlarmLevel.Normal).ToDictionary(k => k.Key, v => new ErrorTotalInfo() { Level = v.Value.AlarmState.Level, Count = 1 });
            }
            if (one.SmartModelMonitorTables != null && one.SmartModelMonitorTables.Count != 0)
            {
                // Every smart model type is kept even when none of its items is above Normal, in
                // which case its list is empty; each alarming item adds its own entry with Count
                // 1.
                SmartModelTotal = one.SmartModelMonitorTables.ToDictionary
                    (k => k.Key, v => v.Value.Where(w => w.AlarmState.Level > AlarmConfig.AlarmLevel.Normal).Select(oneList => new ErrorTotalInfo
                    {
                        Count = 1,
                        Level = oneList.AlarmState.Level
                    }).ToList());
            }
            //合并两个列表
            List<ErrorTotalInfo> lists = new List<ErrorTotalInfo>();
            // Both sources are pooled into one list and grouped by level with counts summed. For
            // example, two board types at Warning plus a smart model list [Warning, Error, Normal]
            // give [Warning:3, Error:1], with groups in order of first appearance.
            var listOne = ScanBDTotal.Select(w => w.Value);
            if (listOne != null && listOne.Count() != 0)
            {
                lists.AddRange(listOne.ToList());
            }
            var listTwo = SmartModelTotal.SelectMany(w => w.Value);
            if (listTwo != null && listTwo.Count() != 0)
            {
                lists.AddRange(listTwo.ToList());
            }

            //合并
            var collcetion = lists.GroupBy(error => error.Level, (error) => error.Count, (g, e) => new ErrorTotalInfo
            {
                Level = g,
                Count = e.Sum()
            });
            if (collcetion != null && collcetion.Count() != 0)
            {
                ALLTotles = collcetion.ToList();
            }
            ScanBDErrorTotalInfo ScanBDErrorTotalInfo = new ScanBDErrorTotalInfo()
            {
                Address = one.Address,
                ScanBDTotal = ScanBDTotal,
                SmartModelTotal = SmartModelTotal,
                ALLTotles = ALLTotles
            };
            //SmartModelTotal 为空 不做判断仅做逻辑支持
            return ScanBDErrorTotalInfo;
        }

        /// <summary>
        ///分析其中一个渠的相关 告警 信息
        /// </summary>
        private SenderErrorTotalInfo AnalysisSenderMonitor(SenderAddress address, System.Collections.Generic.Dictionary<Common.SystemMonitorType, MonitorItem> senderMonitorTables)
        {
            // Only a null table returns null; an empty table still yields an object whose
            // ErrorTotal and ALLTotles are empty.
            if (senderMonitorTables == null)
            {
                return null;
            }
            Dictionary<SystemMonitorType, ErrorTotalInfo> ErrorTotal = new Dictionary<SystemMonitorType, ErrorTotalInfo>();
            List<ErrorTotalInfo> ALLTotles = new List<ErrorTotalInfo>();
            if (senderMonitorTables.Count != 0)
            {
                ErrorTotal = senderMonitorTables.Where(w => w.Value.AlarmState.Level > AlarmConfig.AlarmLevel.Normal)
                    .ToDictionary(k => k.Key, v => new ErrorTotalInfo() { Level = v.Value.AlarmState.Level, Count = 1 });
            }
            // Each ErrorTotal entry has Count 1, so each group's sum is the number of monitor
            // types at that level; for example, three types at Warning and one at Error give
            // [Warning:3, Error:1].
            var alllist = ErrorTotal.GroupBy(error => error.Value.Level, (error) => error.Value.Count, (g, e) => new ErrorTotalInfo
            {
                Level = g,
                Count = e.Sum()
            });
            if (alllist != null && alllist.Count() != 0)
            {
                ALLTotles = alllist.ToList();
            }
            SenderErrorTotalInfo SenderErrorTotalInfo = new SenderErrorTotalInfo()
            {
                Address = address,
                ErrorTotal = ErrorTotal,
                ALLTotles = ALLTotles
            };
            return SenderErrorTotalInfo;
        }

        /// <summary>
        /// Unlike AnalysisScreenMonitor, nothing is filtered by level: items at Normal are counted
        /// too, so every item of every device adds one to its monitor type and level.
        /// </summary>
        public bool AnalysisScreenFaultMonitor(ScreenMonitorData monitor, out ScreenMonitorFaultTotalInfo faultTotalInfo)
        {
            if (monitor == null)
            {
                faultTotalInfo = null;
                return false;
            }
            Dictionary<SystemMonitorType, List<ErrorTotalInfo>> sendertotal = new Dictionary<SystemMonitorType, List<ErrorTotalInfo>>();
            Dictionary<SystemMonitorType, List<ErrorTotalInfo>> scanBDtotal = new Dictionary<SystemMonitorType, List<ErrorTotalInfo>>();
            #region 扫描板故障
            if (monitor.ScanBDMonitors != null && monitor.ScanBDMonitors.Count != 0)
            {
                // A scan board with a null ScanBDMonitorTables makes SelectMany throw when
                // enumerated; the same holds for the sender tables below.
                var scanBDMonitorTables = monitor.ScanBDMonitors.SelectMany(w => w.ScanBDMonitorTables);
                if (scanBDMonitorTables != null)
                {
                    foreach (var oneType in scanBDMonitorTables)
                    {
                        // Each monitor type gets one list with at most one entry per level; Find
                        // locates the existing counter, so boards that share a type and level add
                        // to the same Count.
                        if (!scanBDtotal.ContainsKey(oneType.Key))
                        {
                            scanBDtotal.Add(oneType.Key, new List<ErrorTotalInfo>());
                        }
                        var errorTotal = scanBDtotal[oneType.Key].Find(w => w.Level == oneType.Value.AlarmState.Level);
                        if (errorTotal == null)
                        {
                            // The counter is created at zero and incremented just below, so a
                            // newly seen level ends at Count 1.
                            errorTotal = new ErrorTotalInfo() { Level = oneType.Value.AlarmState.Level, Count = 0 };
                            scanBDtotal[oneType.Key].Add(errorTotal);
                        }
                        errorTotal.Count++;
                    }
                }
                // Smart model tables write into the same scanBDtotal dictionary, so a type present
                // in both the board tables and the smart model tables has its counts combined.
                var sm = monitor.ScanBDMonitors.Where(w => w.SmartModelMonitorTables != null).SelectMany(w => w.SmartModelMonitorTables);
                if (sm != null)
                {
                    foreach (var oneType in sm)
                    {
                        if (!scanBDtotal.ContainsKey(oneType.Key))
                        {
                            scanBDtotal.Add(oneType.Key, new List<ErrorTotalInfo>());
                        }
                        // A smart model type counts once per board, under the highest AlarmLevel
                        // value in its list rather than once per item; an empty list makes Max
                        // throw InvalidOperationException.
                        AlarmConfig.AlarmLevel level = oneType.Value.Max(w => w.AlarmState.Level);
                        var errorTotal = scanBDtotal[oneType.Key].Find(w => w.Level == level);
                        if (errorTotal == null)
                        {
                            errorTotal = new ErrorTotalInfo() { Level = level, Count = 0 };
                            scanBDtotal[oneType.Key].Add(errorTotal);
                        }
                        errorTotal.Count++;
                    }
                }
            }
            #endregion
            #region 发送其故障
            if (monitor.SenderMointors != null && monitor.SenderMointors.Count != 0)
            {
                var seMonitorTables = monitor.SenderMointors.SelectMany(w => w.SenderMonitorTables);
                if (seMonitorTables != null)
                {
                    // Sender items are counted exactly like scan board items, keyed by monitor
                    // type and level across all senders, regardless of which sender an item came
                    // from.
                    foreach (var oneType in seMonitorTables)
                    {
                        if (!sendertotal.ContainsKey(oneType.Key))
                        {
                            sendertotal.Add(oneType.Key, new List<ErrorTotalInfo>());
                        }
                        var errorTotal = sendertotal[oneType.Key].Find(w => w.Level == oneType.Value.AlarmState.Level);
                        if (errorTotal == null)
                        {
                            errorTotal = new ErrorTotalInfo() { Level = oneType.Value.AlarmState.Level, Count = 0 };
                            sendertotal[oneType.Key].Add(errorTotal);
                        }
                        errorTotal.Count++;
                    }
                }
            }
            #endregion

            // Both dictionaries are non-null here, though possibly empty, unlike the lists
            // AnalysisScreenMonitor may leave null.
            faultTotalInfo = new ScreenMonitorFaultTotalInfo();
            faultTotalInfo.Address = monitor.Screen;
            faultTotalInfo.ScanBDTotals = scanBDtotal;
            faultTotalInfo.SenderTotals = sendertotal;
            return true;
        }
    }
    /// <summary>
    /// This is the result of AnalysisScreenMonitor: per-device summaries keyed by address, plus the
    /// joined per-level lists, which are null when the matching dictionary is empty.
    /// </summary>
    public class ScreenMonitorErrorTotalInfo
    {
        public ScreenAddress Address { get; set; }
        /// <summary>
        /// 发送卡表
        /// </summary>
        public Dictionary<SenderAddress, SenderErrorTotalInfo> SenderTotals { get; set; }
        /// <summary>
        /// 扫描板表
        /// </summary>
        public Dictionary<ScanBDReadAddressInfo, ScanBDErrorTotalInfo> ScanBDErrorTotalInfo { get; set; }
        /// <summary>
        /// 总表
        /// </summary>
        public List<ErrorTotalInfo> SenderALLTotals { get; set; }
        public List<ErrorTotalInfo> ScanBDALLTotals { get; set; }

    }
    /// <summary>
    /// This is the result of AnalysisScreenFaultMonitor, keyed by monitor type; each list holds one
    /// counter for each level seen, Normal included.
    /// </summary>
    public class ScreenMonitorFaultTotalInfo
    {
        public ScreenAddress Address { get; set; }
        public Dictionary<SystemMonitorType, List<ErrorTotalInfo>> SenderTotals { get; set; }
        public Dictionary<SystemMonitorType, List<ErrorTotalInfo>> ScanBDTotals { get; set; }
    }
    /// <summary>
    /// Holds one sender's summary: ErrorTotal keeps only types above Normal, each with Count 1, and
    /// ALLTotles groups those entries by level.
    /// </summary>
    public class SenderErrorTotalInfo
    {
        public SenderAddress Address { get; set; }
        public Dictionary<SystemMonitorType, ErrorTotalInfo> ErrorTotal { get; set; }
        public List<ErrorTotalInfo> ALLTotles { get; set; }
    }
    /// <summary>
    /// Holds one scan board's summary as built by AnalysisScanBDMonitor, with ALLTotles merging
    /// both of its tables by level.
    /// </summary>
    public class ScanBDErrorTotalInfo
    {
        public ScanBDReadAddressInfo Address { get; set; }
        /// <summary>
        /// 单点的扫描板 只做布尔报警的统计 真情况扫描板 不存在布尔报警
        /// </summary>
        public Dictionary<SystemMonitorType, ErrorTotalInfo> ScanBDTotal { get; set; }
        /// <summary>
        /// 智能模块统计
        /// </summary>
        public Dictionary<SystemMonitorType, List<ErrorTotalInfo>> SmartModelTotal { get; set; }
        /// <summary>
        /// 所有统计的总合
        /// </summary>
        public List<ErrorTotalInfo> ALLTotles { get; set; }
    }
    /// <summary>
    /// Pairs a level with the number of items counted at it; Count starts at 1 in the error
    /// summaries and is later summed or incremented.
    /// </summary>
    public class ErrorTotalInfo
    {
        public AlarmConfig.AlarmLevel Level { get; set; }
        public int Count { get; set; }
    }
}
