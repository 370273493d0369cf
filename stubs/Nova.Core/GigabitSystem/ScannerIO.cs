// Stand-in for the maker's scan-board read/write helpers (ScannerReader, ScannerSender): each
// request goes to the receiving card at a ScannerAddr through the LCT server proxy, one after the
// other, and the promise is resolved with every answer in request order.
using System;
using System.Collections.Generic;
using System.Linq;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using RSG;

namespace Nova.LCT.GigabitSystem.Assistant
{
    public static class ScannerReader
    {
        /// <summary>Reads every register of the list from one receiving card.</summary>
        public static IPromise<List<PackageRequestReadData>> ReadAllScannerData(ILCTServerBaseProxy proxy, ScannerAddr scanner, List<ReadDataStruct> reads)
        {
            return ScannerIO.RunAll(reads.Select(r => (Func<Action<PackageRequestReadData>, bool>)(done => ScannerIO.Read(proxy, scanner, r, done))).ToList());
        }

        /// <summary>Reads one register from every receiving card of the list.</summary>
        public static IPromise<List<PackageRequestReadData>> ReadAllScannerData(ILCTServerBaseProxy proxy, List<ScannerAddr> scanners, ReadDataStruct read)
        {
            return ScannerIO.RunAll(scanners.Select(s => (Func<Action<PackageRequestReadData>, bool>)(done => ScannerIO.Read(proxy, s, read, done))).ToList());
        }
    }

    public static class ScannerSender
    {
        /// <summary>Writes the data to every receiving card of the list; true for each card that acknowledged.</summary>
        public static IPromise<List<bool>> SendAllScannerData(ILCTServerBaseProxy proxy, List<ScannerAddr> scanners, WriteDataStruct write)
        {
            return SendAllScannerData(proxy, scanners.Select(s => new SpecifySendScannerData(s, write)).ToList());
        }

        /// <summary>Writes each item's data to its receiving card; true for each write that was acknowledged.</summary>
        public static IPromise<List<bool>> SendAllScannerData(ILCTServerBaseProxy proxy, List<SpecifySendScannerData> items)
        {
            var writes = (items ?? new List<SpecifySendScannerData>())
                .Select(i => (Func<Action<PackageRequestWriteData>, bool>)(done => ScannerIO.Write(proxy, i.Scanner, i.Data, done))).ToList();
            return ScannerIO.RunAll(writes).Then(packs => packs.Select(ScannerIO.IsOK).ToList());
        }
    }

    internal static class ScannerIO
    {
        public static bool IsOK(PackageBase pack)
        {
            return pack != null && pack.PackResult == PackageResults.Success && pack.CommResult == CommResults.Success && pack.AckCode == 0;
        }

        public static bool Read(ILCTServerBaseProxy proxy, ScannerAddr scanner, ReadDataStruct read, Action<PackageRequestReadData> done)
        {
            var pack = new PackageRequestReadData(scanner.PortName, 0xFE, scanner.SenderIndex, LCTServerMessageProxy.ScanBoardDevice, scanner.PortIndex, scanner.ScanIndex,
                read.RegisterHighAddr, read.RegisterLowAddr, 0, read.TimeOut, read.Tag, read.DataLengh, null, null);
            pack.CompleteRequestEvent += (s, e) => done((PackageRequestReadData)e.Request);
            return proxy.SendRequestReadData(pack);
        }

        public static bool Write(ILCTServerBaseProxy proxy, ScannerAddr scanner, WriteDataStruct write, Action<PackageRequestWriteData> done)
        {
            var pack = new PackageRequestWriteData(scanner.PortName, 0xFE, scanner.SenderIndex, LCTServerMessageProxy.ScanBoardDevice, scanner.PortIndex, scanner.ScanIndex,
                write.Address >> 16, (ushort)write.Address, 0, write.TimeOut, write.Tag, false, write.Data, write.Data.Length, null, null);
            pack.CompleteRequestEvent += (s, e) => done((PackageRequestWriteData)e.Request);
            return proxy.SendRequestWriteData(pack);
        }

        /// <summary>Runs the requests one after the other; a request the proxy refuses answers null.</summary>
        public static IPromise<List<T>> RunAll<T>(List<Func<Action<T>, bool>> requests) where T : class
        {
            var promise = new Promise<List<T>>();
            var answers = new List<T>();
            Action next = null;
            next = () =>
            {
                if (answers.Count == requests.Count)
                {
                    promise.Resolve(answers);
                    return;
                }
                Func<Action<T>, bool> request = requests[answers.Count];
                if (!request(answer => { answers.Add(answer); next(); }))
                {
                    answers.Add(null);
                    next();
                }
            };
            next();
            return promise;
        }
    }
}
