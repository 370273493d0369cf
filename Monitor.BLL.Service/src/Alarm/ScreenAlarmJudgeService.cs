/*
 * Marks one screen's monitor items with alarm levels according to that screen's AlarmConfig. The
 * public Judge methods walk whole screen data, scan-board tables and sender tables, and hand each
 * table's items to DoJudgeMonitor. DoJudgeMonitor picks the parameter whose ReadType equals the
 * table key and, if that parameter is enabled, tests each item against the threshold rules. Items
 * are changed in place, and the same input object is returned. The config is swapped under the
 * writer lock and read under the reader lock.
 */
using Log4NetLibrary;
using Monitor.BLL.Common;
using Monitor.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Monitor.BLL.Service.Alarm
{
    public class ScreenMonitorAlarmEventArgs : EventArgs
    {
        public List<MonitorItem> ErrorItems { get; set; }
        public ScreenAddress Address { get; set; }
    }

    class ScreenAlarmJudgeService
    {
        AlarmConfig _alarmConfig;
        ILogService _log;

        private ReaderWriterLock _readWriteLocker = new ReaderWriterLock();

        public ScreenAlarmJudgeService(AlarmConfig config)
        {
            _alarmConfig = config;
            _log = Ioc.Ioc.Get<LogFactory>().CreateLog("Alarm");
        }

        public bool UpDateAlarmConfig(AlarmConfig config)
        {
            // Waits up to 100 ms for the lock. On timeout, ReaderWriterLock throws
            // ApplicationException before the try block, so the config is not replaced and the
            // exception reaches the caller. Whenever this method returns normally, it returns
            // true.
            _readWriteLocker.AcquireWriterLock(100);
            try
            {
                _alarmConfig = config;
            }
            finally
            {
                _readWriteLocker.ReleaseWriterLock();
            }
            return true;
        }

        public ScreenScanBDMonitor JudgeScanBDMonitorData(ScreenScanBDMonitor sdata)
        {
            if (sdata != null && sdata.ScanBDMonitorTables != null && sdata.ScanBDMonitorTables.Count > 0)
            {
                if (sdata.ScanBDMonitorTables != null && sdata.ScanBDMonitorTables.Count > 0)
                {
                    foreach (var item in sdata.ScanBDMonitorTables)
                    {
                        // Scan-board and sender tables hold one item per monitor type. That item
                        // is wrapped in a one-element list so DoJudgeMonitor treats it like the
                        // smart-model lists.
                        DoJudgeMonitor(item.Key, new List<MonitorItem>() { item.Value });
                    }
                }
            }

            if (sdata != null && sdata.SmartModelMonitorTables != null && sdata.SmartModelMonitorTables.Count > 0)
            {
                if (sdata.SmartModelMonitorTables != null && sdata.SmartModelMonitorTables.Count > 0)
                {
                    foreach (var item in sdata.SmartModelMonitorTables)
                    {
                        DoJudgeMonitor(item.Key, item.Value.Select((a) => { return a as MonitorItem; }).ToList());
                    }
                }
            }

            // Returns the same instance; the levels were set on the items inside it.
            return sdata;
        }
        public ScreenSenderMonitor JudgeSenderMonitorData(ScreenSenderMonitor sdata)
        {
            if (sdata != null && sdata.SenderMonitorTables != null && sdata.SenderMonitorTables.Count > 0)
            {
                foreach (var item in sdata.SenderMonitorTables)
                {
                    DoJudgeMonitor(item.Key, new List<MonitorItem>() { item.Value });
                }
            }
            return sdata;
        }
        public ScreenMonitorData JudgeScreenMonitorData(ScreenMonitorData mdata)
        {
            // A null mdata is returned as null. Otherwise each scan-board part and each sender
            // part is judged in turn.
            if (mdata != null)
            {
                if (mdata.ScanBDMonitors != null && mdata.ScanBDMonitors.Count > 0)
                {
                    foreach (var scanbord in mdata.ScanBDMonitors)
                    {
                        JudgeScanBDMonitorData(scanbord);
                    }
                }

                if (mdata.SenderMointors != null && mdata.SenderMointors.Count > 0)
                {
                    foreach (var sender in mdata.SenderMointors)
                    {
                        JudgeSenderMonitorData(sender);
                    }
                }
            }

            return mdata;
        }

        /// <summary>
        /// When there is no matching parameter, the parameter is disabled, or there are no items,
        /// the items stay as they are, including any AlarmState set earlier.
        /// </summary>
        private List<MonitorItem> DoJudgeMonitor(SystemMonitorType type, List<MonitorItem> items)
        {
            var parame = GetAlarmParameter(type);
            if (parame != null && parame.AlarmEnable && items != null && items.Count > 0)
            {
                items.ForEach((item) =>
                {
                    // The as cast applied to smart-model items shows that MonitorItem is a
                    // reference type. So the level set here lands on the object in the list, even
                    // though the ref only covers the lambda's local variable.
                    JudgeMonitorItem(ref item, parame.ThresholdTable);
                });
            }
            return items;
        }

        private AlarmConfig.AlarmParameter GetAlarmParameter(SystemMonitorType type)
        {
            // Uses the same 100 ms timeout as the writer side. The first parameter with a matching
            // ReadType is returned; null comes back when there is none or the config holds no
            // parameters.
            _readWriteLocker.AcquireReaderLock(100);
            try
            {
                if (_alarmConfig != null && _alarmConfig.AlarmParameters != null && _alarmConfig.AlarmParameters.Count > 0)
                {
                    return _alarmConfig.AlarmParameters.Where((a) => { return a.ReadType == type; }).FirstOrDefault();
                }
            }
            finally
            {
                _readWriteLocker.ReleaseReaderLock();
            }
            return null;
        }

        /// <summary>
        /// Sets every sender table item of the given data to one level, creating AlarmState where
        /// it is missing.
        /// </summary>
        private void SetScreenMonitorDataAlarmLevel(ref ScreenMonitorData data, AlarmConfig.AlarmLevel leve)
        {
            if (data != null && data.SenderMointors != null && data.SenderMointors.Count > 0)
            {
                foreach (var sender in data.SenderMointors)
                {
                    if (sender.SenderMonitorTables != null && sender.SenderMonitorTables.Count > 0)
                    {
                        foreach (var item in sender.SenderMonitorTables.Values)
                        {
                            if (item.AlarmState != null)
                            {
                                item.AlarmState.Level = leve;
                            }
                            else
                            {
                                item.AlarmState = new MonitorItemAlarmState() { Level = leve };
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every threshold entry whose rules match overwrites the level, so when several match, the
        /// one enumerated last remains. For example, if level X and then level Y both match, Y is
        /// kept. When none match, the existing level is not reset.
        /// </summary>
        private void JudgeMonitorItem(ref MonitorItem item, Dictionary<AlarmConfig.AlarmLevel, AlarmConfig.RuleThresholdParameter> ThresholdTable)
        {
            _log.LogMethodDebug(item, ThresholdTable);

            foreach (var pair in ThresholdTable)
            {
                if (item.MonitorItemVerifyRule(pair.Value.Rules))
                {
                    SetMonitorItemAlarmLevel(ref item, pair.Key);
                }
            }

            _log.LogReturnDebug(item);
        }

        /// <summary>
        /// A null item is ignored. A missing AlarmState is created instead of being written
        /// through.
        /// </summary>
        private void SetMonitorItemAlarmLevel(ref MonitorItem item, AlarmConfig.AlarmLevel level)
        {
            if (item != null)
            {
                if (item.AlarmState == null)
                {
                    item.AlarmState = new MonitorItemAlarmState() { Level = level };
                }
                else
                {
                    item.AlarmState.Level = level;
                }
            }
        }
    }
}
