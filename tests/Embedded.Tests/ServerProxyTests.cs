/*
 * Drives the service proxy against the simulated server: it connects controllers, watches them
 * come and go, and reads and writes card registers and files. It also checks the failure results,
 * switches demo mode on and off, and backs receiving-card parameters up to a file. Each test first
 * loads a server description with SimulatedServer.Connect, gets the proxy from
 * ServiceProxyManager, clears demo mode and asks it to scan the equipment. It then waits with
 * WaitFor until the expected ports appear before issuing requests. The proxy is shared, so a test
 * that switches a mode restores it in finally.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Test;
using Nova.LCT.Message.Client;
using ScanBoardConfig;
using ServerProxy;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// The tests share one simulated server and one proxy, so they are placed in one xunit
    /// collection, which runs them one after another.
    /// </summary>
    [Collection("simulated server")]
    public class ServerProxyTests
    {
        /// <summary>
        /// Leaves the proxy out of demo mode, scans every port (null) and returns once two entries,
        /// COM3 and COM4, are in the equipment table.
        /// </summary>
        static IServiceProxy Connected()
        {
            SimulatedServer.Connect("server", SimulatedServer.TwoControllers);
            IServiceProxy proxy = ServiceProxyManager.ProxtManager.GetProxy();
            proxy.ClearDomeModel();
            proxy.ConnectEquipment(null);
            SimulatedServer.WaitFor(() => proxy.EquipmentTable.Count == 2);
            return proxy;
        }

        static SdkReadRequestData Read(IServiceProxy proxy, string com, DeviceType device, int sender, int port, int board, uint address, int length)
        {
            // Reads wait at most 200 (MaxWaitTime) and writes 2000; the board index goes into
            // ConnextIndex.
            return proxy.ReadDataSynchronize(new SdkReadRequestData { COM = com, Device = device, SenderIndex = sender, PortIndex = port, ConnextIndex = board, Address = address, ReadLength = length, MaxWaitTime = 200 });
        }

        static SdkWriteRequestData Write(IServiceProxy proxy, string com, DeviceType device, int sender, int port, int board, uint address, params byte[] data)
        {
            return proxy.WriteDataSynchronize(new SdkWriteRequestData { COM = com, Device = device, SenderIndex = sender, PortIndex = port, ConnextIndex = board, Address = address, WriteData = data, WriteLength = data.Length, MaxWaitTime = 2000 });
        }

        [Fact]
        public void ControllersComeOnlineAndGoOfflineWhenRemoved()
        {
            // The event handlers may add from other threads, hence the concurrent bags.
            var online = new ConcurrentBag<SenderConnectInfo>();
            var offline = new ConcurrentBag<SenderConnectInfo>();
            var complete = new ConcurrentBag<DeviceComplateEventArgs>();
            // start from a server without controllers, so every controller below is new
            SimulatedServer.Connect("server", "");
            IServiceProxy proxy = ServiceProxyManager.ProxtManager.GetProxy();
            // Subscribed before the scan so the completion of the empty scan is not missed; retry
            // repeats the scan until a completion with no ports arrives.
            proxy.OnDeviceComplate += (s, e) => complete.Add(e);
            proxy.ClearDomeModel();
            Assert.True(proxy.ServiceIsRegister());
            SimulatedServer.WaitFor(() => complete.Any(e => e.COMS.Count == 0), retry: () => proxy.ConnectEquipment(null));

            // Online and offline handlers are attached only after the empty baseline, so every
            // controller they see comes from the TwoControllers description.
            proxy.OnNewDeviceOnline += (s, e) => { foreach (var c in e.ConnectSenders) online.Add(c); };
            proxy.OnDeviceOffline += (s, e) => { foreach (var c in e.ConnectSenders) offline.Add(c); };
            SimulatedServer.Connect("server", SimulatedServer.TwoControllers);
            proxy.ConnectEquipment(null);
            // COM3 must report two senders and COM4 at least one, and some scan completion must
            // name both ports.
            SimulatedServer.WaitFor(() => online.Any(c => c.Com == "COM4") && online.Count(c => c.Com == "COM3") == 2
                && complete.Any(e => e.COMS.Contains("COM3") && e.COMS.Contains("COM4")), retry: () => proxy.ConnectEquipment(null));
            Assert.Contains(online, c => c.Com == "COM3" && c.SenderIndex == 1);
            Assert.Equal("1001", proxy.EquipmentTable["COM3"].FirstSenderSN);

            // Cuts the description just before COM4's element, leaving only COM3, then rescans
            // only COM4 so that port is reported offline while COM3 stays.
            SimulatedServer.Connect("server", SimulatedServer.TwoControllers.Substring(0, SimulatedServer.TwoControllers.IndexOf("<Com Name='COM4'>")));
            proxy.ConnectEquipment("COM4");
            SimulatedServer.WaitFor(() => offline.Any(c => c.Com == "COM4" && c.SenderIndex == 0), retry: () => proxy.ConnectEquipment("COM4"));
            Assert.DoesNotContain(offline, c => c.Com == "COM3");
            Assert.False(proxy.EquipmentTable.ContainsKey("COM4"));
        }

        [Fact]
        public void WhatIsWrittenIsReadBack()
        {
            IServiceProxy proxy = Connected();
            // Writes 7, 8, 9 to board 0 behind port 1 of sender 0 on COM3, then reads the three
            // bytes back from the same card.
            Assert.Equal(RequestResult.ACK_OK, Write(proxy, "COM3", DeviceType.ScanBD, 0, 1, 0, 0x02000010, 7, 8, 9).Result);
            var read = Read(proxy, "COM3", DeviceType.ScanBD, 0, 1, 0, 0x02000010, 3);
            Assert.Equal(RequestResult.ACK_OK, read.Result);
            Assert.Equal(new byte[] { 7, 8, 9 }, read.ReadData);
            // another card at the same address keeps its own registers
            Assert.Equal(new byte[] { 0, 0, 0 }, Read(proxy, "COM3", DeviceType.ScanBD, 0, 0, 0, 0x02000010, 3).ReadData);

            // a broadcast write reaches every card behind the port
            Assert.Equal(RequestResult.ACK_OK, Write(proxy, "COM3", DeviceType.ScanBD, 0, 0, 0xFFFF, 0x02000020, 5).Result);
            // Board 0xFFFF addresses the broadcast; board 1 behind port 0, never written directly,
            // now reads 5.
            Assert.Equal(new byte[] { 5 }, Read(proxy, "COM3", DeviceType.ScanBD, 0, 0, 1, 0x02000020, 1).ReadData);

            // The file round trip goes through the sender device on COM4: the four bytes written
            // from write.bin are read into read.bin and compared, using the path the result
            // reports.
            string source = Path.Combine(SimulatedServer.Folder, "write.bin");
            File.WriteAllBytes(source, new byte[] { 1, 2, 3, 4 });
            var wf = proxy.WriteFileSynchronize(new SdkWriteRequestFile { COM = "COM4", Device = DeviceType.Sender, Address = 0x01000100, WriteFilePath = source, MaxWaitTime = 2000 });
            Assert.Equal(RequestResult.ACK_OK, wf.Result);
            string target = Path.Combine(SimulatedServer.Folder, "read.bin");
            var rf = proxy.ReadFileSynchronize(new SdkReadRequestFile { COM = "COM4", Device = DeviceType.Sender, Address = 0x01000100, ReadLength = 4, ReadFilePath = target, MaxWaitTime = 2000 });
            Assert.Equal(RequestResult.ACK_OK, rf.Result);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(rf.ReadFilePath));
        }

        [Fact]
        public void UnknownDeviceAndNoAnswerGiveTheFailureResults()
        {
            IServiceProxy proxy = Connected();
            // None of these targets answers: COM9, board 5 behind port 1 of COM3, and sender 2 on
            // COM3. Each request ends with ACK_TimeOut rather than throwing.
            Assert.Equal(RequestResult.ACK_TimeOut, Read(proxy, "COM9", DeviceType.ScanBD, 0, 0, 0, 0x02000000, 4).Result);
            Assert.Equal(RequestResult.ACK_TimeOut, Read(proxy, "COM3", DeviceType.ScanBD, 0, 1, 5, 0x02000000, 4).Result);
            Assert.Equal(RequestResult.ACK_TimeOut, Write(proxy, "COM3", DeviceType.Sender, 2, 0, 0, 0x01000000, 1).Result);

            // while the cache proxy holds its requests nothing is answered
            proxy.SetCacheEnable();
            try
            {
                var read = Read(proxy, "COM3", DeviceType.ScanBD, 0, 0, 0, 0x02000000, 4);
                // The result is NoComplateEvent and no data is filled in; the finally block turns
                // the cache off again, or every later test on the shared proxy would get no
                // answers.
                Assert.Equal(RequestResult.NoComplateEvent, read.Result);
                Assert.Null(read.ReadData);
            }
            finally
            {
                proxy.SetCacheDisable();
            }
        }

        [Fact]
        public void DemoModeAnswersFromTheDemonstrateFilesAndSwitchesBack()
        {
            IServiceProxy proxy = Connected();
            // Demo mode swaps the real proxy for LCTServerProxyTest, whose equipment table holds
            // only COM990.
            proxy.SetDomeModel();
            try
            {
                Assert.IsType<LCTServerProxyTest>(proxy.GetRealProxy());
                Assert.Equal(new[] { "COM990" }, proxy.EquipmentTable.Keys.ToArray());
                var read = Read(proxy, "COM990", DeviceType.ScanBD, 0, 0, 0, 0x7F000000, 4);
                Assert.Equal(RequestResult.ACK_OK, read.Result);
                // The demonstrate files answer this address with four 0xFF bytes.
                Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, read.ReadData);
            }
            finally
            {
                // Clearing demo mode restores the real proxy; the wait below lets its equipment
                // table refill with COM3.
                proxy.ClearDomeModel();
            }
            Assert.IsNotType<LCTServerProxyTest>(proxy.GetRealProxy());
            SimulatedServer.WaitFor(() => proxy.EquipmentTable.ContainsKey("COM3"));
        }

        [Fact]
        public void ScanBoardParametersAreBackedUpToAFile()
        {
            // receiving card COM4-0-0-0: byte 29/30 give a 0x10-byte 0x0300_0000 region, byte 33 high nibble set
            SimulatedServer.Connect("backup", SimulatedServer.TwoControllers +
                "<Register Com='COM4' Device='1' Address='0x0200001D' Data='10 00 00 00 F0'/>" +
                "<Register Com='COM4' Device='1' Address='0x03000000' Data='AA BB'/>");
            IServiceProxy service = ServiceProxyManager.ProxtManager.GetProxy();
            service.ClearDomeModel();
            // The backup works on the real proxy behind the service, so that proxy is cast to
            // ILCTServerBaseProxy, and the wait checks its own table.
            var proxy = (ILCTServerBaseProxy)service.GetRealProxy();
            service.ConnectEquipment(null);
            SimulatedServer.WaitFor(() => proxy.EquipmentTable.ContainsKey("COM4"));

            string file = Path.Combine(SimulatedServer.Folder, "scanner.rcfgx");
            // Starts at ServerError and is set by the callback. Each call expects a result
            // different from the one before it, so each assertion shows the callback ran.
            ReasultCallBack result = ReasultCallBack.ServerError;
            ScannerConfigManager.CopyAllScannerParameter(proxy, new ScannerAddr("COM4", 0, 0, 0), file, r => result = r);
            Assert.Equal(ReasultCallBack.Success, result);

            byte[] bytes = File.ReadAllBytes(file);
            // The file starts with the ASCII tag RCCB and then the total file length as a 32-bit
            // int at offset 4. Records begin at offset 64, each with a 32-byte header holding the
            // address at +6 and the data length at +10, followed by the data.
            Assert.Equal("RCCB", System.Text.Encoding.ASCII.GetString(bytes, 0, 4));
            Assert.Equal(bytes.Length, System.BitConverter.ToInt32(bytes, 4));
            // first record: the 512-byte parameter block read from 0x0200_0000
            Assert.Equal(0x02000000u, System.BitConverter.ToUInt32(bytes, 64 + 6));
            Assert.Equal(512, System.BitConverter.ToInt32(bytes, 64 + 10));
            // Byte 29 of the first record's data is the 0x10 the Register preset put at 0x0200001D
            // (0x1D is 29).
            Assert.Equal(0x10, bytes[64 + 32 + 29]);
            // second record: the 0x0300_0000 region, with the length the parameters gave
            int second = 64 + 32 + 512;
            Assert.Equal(0x03000000u, System.BitConverter.ToUInt32(bytes, second + 6));
            Assert.Equal(16, System.BitConverter.ToInt32(bytes, second + 10));
            Assert.Equal(0xAA, bytes[second + 32]);

            // Board 3 behind port 0 does not answer, giving ReadScannerError; a null proxy gives
            // ServerError.
            ScannerConfigManager.CopyAllScannerParameter(proxy, new ScannerAddr("COM4", 0, 0, 3), file, r => result = r);
            Assert.Equal(ReasultCallBack.ReadScannerError, result);
            ScannerConfigManager.CopyAllScannerParameter(null, new ScannerAddr("COM4", 0, 0, 0), file, r => result = r);
            Assert.Equal(ReasultCallBack.ServerError, result);
        }
    }
}
