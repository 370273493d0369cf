/*
 * Turns a list of requested read types into monitor readers, links them into one chain and wires
 * the caller's result and filter callbacks into every reader. CreateMonitorReads builds the
 * readers in request order and appends a version reader at the end. CrossChainOfRead sets each
 * reader's next reader and returns the head, so a single ReadMonitor call on the head walks the
 * whole list for one address. SetMonitorSpecialConfig then connects the topology reader's
 * completion event to the smart-module state reader when the list holds both.
 */
using Monitor.HWAccesser.Common;
using ServerProxy;
using System;
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Monitor
{
    class MonitorReadChainsFactory
    {


        /// <summary>
        /// Types with no case are skipped, an empty list yields just the version reader, and a null
        /// list throws in the foreach. Types are not deduplicated: requesting Scanner_Monitor and
        /// MonitorExHub_Monitor together adds two ScanBDMonitorStateRead instances.
        /// </summary>
        public static List<MonitorItemReaderBase> CreateMonitorReads(List<ScanBDReadTypes> readtypes)
        {
            var result = new List<MonitorItemReaderBase>();

            foreach (var item in readtypes)
            {
                switch (item)
                {
                    case ScanBDReadTypes.Scanner_Monitor:
                        result.Add(new ScanBDMonitorStateRead());
                        break;
                    case ScanBDReadTypes.MonitorExCard_Monitor:
                        result.Add(new ScanBDMonitorExCardStateRead());
                        break;
                    case ScanBDReadTypes.MonitorExHub_Monitor:
                        result.Add(new ScanBDMonitorStateRead());
                        result.Add(new ScanBDMonitorHUBStateRead());
                        break;
                    case ScanBDReadTypes.SmartModuel_Monitor:
                        // The topology reader is added ahead of the smart-module state reader, so
                        // once chained it reads each address before the reader that
                        // SetSmartModuelMonitorConfig subscribes to its completion event.
                        result.Add(new FlashTopologyRead());
                        result.Add(new ScanBDSmartModelStateRead());
                        break;
                    case ScanBDReadTypes.ScannerBackPowerWork:
                        result.Add(new PowerWorkStateRead());
                        break;
                }

            }
            // Added after the loop, so the version read is always the last link of the chain.
            result.Add(new ScanBDVersionRead());
            return result;
        }

        /// <summary>
        /// Returns the head of the chain, or null for a null or empty list. Each handler is removed
        /// before it is added, so calling this again with the same delegates leaves one
        /// subscription per reader rather than two. For readers A, B, C the loop sets A.next = B
        /// and B.next = C and returns A.
        /// </summary>
        public static MonitorItemReaderBase CrossChainOfRead(List<MonitorItemReaderBase> readlist, Action<ScanBDMonitorItemBase> readResult, Func<ScanBDReadRegionAddress, bool> filter)
        {
            if (readlist != null && readlist.Count > 0)
            {
                if (readlist.Count == 1)
                {
                    readlist[0].OnReadResult -= readResult;
                    readlist[0].OnFilter -= filter;
                    readlist[0].OnReadResult += readResult;
                    readlist[0].OnFilter += filter;
                }
                else
                {
                    //生成链 原则上应该是可以随便添加的，只是第一个和最后一个要注意
                    readlist[0].OnReadResult -= readResult;
                    readlist[0].OnFilter -= filter;
                    readlist[0].OnReadResult += readResult;
                    readlist[0].OnFilter += filter;

                    var lastindex = readlist.Count - 1;
                    for (int i = 1, c = readlist.Count; i < c; i++)
                    {
                        readlist[i - 1].OnReadResult -= readResult;
                        readlist[i - 1].OnReadResult += readResult;
                        readlist[i - 1].OnFilter -= filter;
                        readlist[i - 1].OnFilter += filter;
                        readlist[i - 1].SetNextReader = readlist[i];
                    }
                    // The loop only reaches index Count-2, so the last reader gets its handlers
                    // here, and its own next reader is left as it was.
                    readlist[lastindex].OnReadResult -= readResult;
                    readlist[lastindex].OnFilter -= filter;
                    readlist[lastindex].OnReadResult += readResult;
                    readlist[lastindex].OnFilter += filter;
                }

                return readlist[0];
            }
            return null;
        }

    }

    class MonitorReadChainsCustomFactory
    {
        /// <summary>
        /// Does nothing for a null or empty list.
        /// </summary>
        internal static void SetMonitorSpecialConfig(List<MonitorItemReaderBase> chains)
        {
            if(chains==null||chains.Count==0)
            {
                return;
            }
            SetSmartModuelMonitorConfig(chains);
        }

        /// <summary>
        /// 注入拓扑检测结果
        /// </summary>
        /// <param name="chains"></param>
        internal static void SetSmartModuelMonitorConfig(List<MonitorItemReaderBase> chains)
        {
            FlashTopologyRead flashTopologyRead = null;
            ScanBDSmartModelStateRead smartModelState = null;

            // If the list holds several readers of either type, the last one found is used.
            foreach (var item in chains)
            {
                if(item is FlashTopologyRead)
                {
                    flashTopologyRead = item as FlashTopologyRead;
                }
                else if(item is ScanBDSmartModelStateRead)
                {
                    smartModelState = item as ScanBDSmartModelStateRead;
                }
            }

            if(flashTopologyRead!=null&& smartModelState != null)
            {
                // Remove-then-add keeps repeated configuration from subscribing the same handler
                // twice.
                flashTopologyRead.OnFlashTopologyComplate  -= smartModelState.FlashTopology_OnFlashTopologyComplate;
                flashTopologyRead.OnFlashTopologyComplate += smartModelState.FlashTopology_OnFlashTopologyComplate;
            }
        }
    }
}
