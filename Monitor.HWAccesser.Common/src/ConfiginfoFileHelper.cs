/*
 * Loads the scan board info list once, from ScanBordInfo.xml in a Config folder one level above
 * the application's base directory, and exposes it as a static list. The static constructor reads
 * the file, logs the path and either the count or a null notice, then stores the list, which stays
 * null when the reader gives back null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using ScanBoardConfig;
using Log4NetLibrary;
using Monitor.Ioc;

namespace Monitor.HWAccesser.Common
{
    public class ConfiginfoFileHelper
    {

        /// <summary>
        /// Static field initializers run before the static constructor body, so this path is
        /// already resolved when the read happens.
        /// </summary>
        private static string ScanBordInfoXml = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\Config\ScanBordInfo.xml"));

        public static List<ScanBordInfo> ScanBordInfoModleNames { get; }

        static ConfiginfoFileHelper()
        {
            List<ScanBordInfo> scanBordInfoModleNames;
            ConfiginfoFile.ReadScanBordInfoFromFile(ScanBordInfoXml, out scanBordInfoModleNames);
            // The log service is fetched inside the static constructor, so Ioc must supply it
            // before the class is first used; an exception here surfaces as
            // TypeInitializationException on later accesses.
            var log = Monitor.Ioc.Ioc.Get<ILogService>();
            log.Info("ConfiginfoFileHelper>>ReadScanBordInfoFromFile>>path=" + ScanBordInfoXml);
            if (scanBordInfoModleNames == null)
            {
                log.Info("ConfiginfoFileHelper>>ReadScanBordInfoFromFile>> scanBordInfoModleNames is null");
            }
            else
            {
                log.Info("ConfiginfoFileHelper>>ReadScanBordInfoFromFile>> scanBordInfoModleNames count=" + scanBordInfoModleNames.Count().ToString());
            }
            ScanBordInfoModleNames = scanBordInfoModleNames;
        }
    }
}
