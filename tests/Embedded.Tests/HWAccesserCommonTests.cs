/*
 * Writes hardware parameter blocks (smart brightness, gamma, brightness-sync enable) to a sending
 * card through an IServiceProxy connected to the simulated server. Each test then reads the blocks
 * back and checks that the round trip keeps the values. Connected resets the proxy's model and
 * waits until both simulated controllers appear in its equipment table. WriteAll turns each block
 * into one synchronous write addressed to the given sender. Reading goes the other way: read
 * requests become synchronous reads, and their replies are fed to the block's parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monitor.HWAccesser.Common;
using Monitor.HWAccesser.Common.SmartBright;
using Nova.Equipment.Protocol.TGProtocol;
using ServerProxy;
using Xunit;

namespace Embedded.Tests
{
    /// <summary>
    /// Classes in the same xUnit collection do not run in parallel, so they do not share the
    /// simulated server at the same time.
    /// </summary>
    [Collection("simulated server")]
    public class HWAccesserCommonTests
    {
        static IServiceProxy Connected()
        {
            SimulatedServer.Connect("server", SimulatedServer.TwoControllers);
            IServiceProxy proxy = ServiceProxyManager.ProxtManager.GetProxy();
            // The model is cleared before connecting, so the count check below sees only the
            // equipment of this connection.
            proxy.ClearDomeModel();
            proxy.ConnectEquipment(null);
            // Blocks until both controllers of TwoControllers are known; only then can requests be
            // addressed to COM3 or COM4.
            SimulatedServer.WaitFor(() => proxy.EquipmentTable.Count == 2);
            return proxy;
        }

        static bool WriteAll(IServiceProxy proxy, SenderAddress sender, IEnumerable<HWWriteDate> writes)
        {
            // All stops at the first write whose result fails verification and returns false. An
            // empty set of writes gives true.
            return writes.All(w => proxy.WriteDataSynchronize(sender.GetSdkWriteRequestData(w)).Result.RequestResultVerify());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SmartBrightConfigIsSavedToTheSenderAndReadBack(bool smartEnable)
        {
            IServiceProxy proxy = Connected();
            var sender = new SenderAddress("COM3", 1);
            var config = new DisplaySmartBrightEasyConfigBase
            {
                IsSmartEnable = smartEnable,
                IsBrightGradualEnable = true,
                AutoAdjustPeriod = 300,
                AutoBrightReadLuxCnt = 4,
                OneDayConfigList = new List<OneSmartBrightEasyConfig>
                {
                    new OneSmartBrightEasyConfig { StartTime = DateTime.Today.AddHours(18).AddMinutes(30), ScheduleType = SmartBrightAdjustType.FixBright, BrightPercent = 40, CustomDayCollection = new List<DayOfWeek> { DayOfWeek.Sunday } }
                }
            };
            Assert.True(WriteAll(proxy, sender, new SmartBrightConfigHW(config).GetWriteData()));

            var read = new SmartBrightConfigHW();
            // InitIncreaseHW is given a callback that turns each of its read requests into a
            // synchronous read on the same sender.
            Assert.True(read.InitIncreaseHW(r => proxy.ReadDataSynchronize(sender.GetSdkReadRequestData(r))));
            var back = read.DisplaySmartBrightEasyConfigBase;
            Assert.Equal(smartEnable, back.IsSmartEnable);
            Assert.True(back.IsBrightGradualEnable);
            Assert.Equal(300, back.AutoAdjustPeriod);
            // Only the time of day is compared, since the stored start time was built on today's
            // date.
            Assert.Equal(new DateTime(1, 1, 1, 18, 30, 0).TimeOfDay, back.OneDayConfigList.Single().StartTime.TimeOfDay);
            Assert.Equal(40f, back.OneDayConfigList.Single().BrightPercent);
            Assert.Equal(new[] { DayOfWeek.Sunday }, back.OneDayConfigList.Single().CustomDayCollection.ToArray());
        }

        [Fact]
        public void GammaValuesAndTablesUseTheAddressesOfTheirMode()
        {
            // These address checks need no connection; each gamma mode reads its value from its
            // own address.
            Assert.Equal(AddressMapping.GammaAddr, new GammaValueHW(GammaMode.Gamma8Bit).GetReadData().Address);
            Assert.Equal(AddressMapping.Sender_10bitGammaValueAddr, new GammaValueHW(GammaMode.Gamma10Bit).GetReadData().Address);
            Assert.Equal(AddressMapping.Sender_12bitGammaValueAddr, new GammaValueHW(GammaMode.Gamma12Bit).GetReadData().Address);

            IServiceProxy proxy = Connected();
            var sender = new SenderAddress("COM4", 0);
            // One entry per two bytes of the green table. i * 3 % 4096 keeps every entry below
            // 4096: for example, i = 1366 gives 4098 % 4096 = 2.
            var table = Enumerable.Range(0, AddressMapping.Sender_GreenGammaTableOccupancy / 2).Select(i => i * 3 % 4096).ToArray();
            var gamma = new GammaHW(GammaMode.Gamma12Bit, GammaPart.G);
            gamma.GammaValueHW.GammaValue = 28;
            gamma.G_GammaTableHW.GammeTable = table;
            Assert.True(WriteAll(proxy, sender, gamma.GetWriteData()));

            var back = new GammaHW(GammaMode.Gamma12Bit, GammaPart.G);
            // One reply per read request, in request order; FromArray needs them in that order to
            // rebuild the value and the table.
            var replies = back.GetReadData().Select(r => proxy.ReadDataSynchronize(sender.GetSdkReadRequestData(r)).ReadData).ToList();
            Assert.True(back.FromArray(replies));
            Assert.Equal(28, back.GammaValueHW.GammaValue);
            Assert.Equal(table, back.G_GammaTableHW.GammeTable);
            // a reply of the wrong length is refused
            Assert.False(new GammaTableHW(GammaMode.Gamma8Bit, GammaPart.R).FromArray(new byte[10]));

            var sync = new BrightSyncAdjustEnableHW(true);
            Assert.True(WriteAll(proxy, sender, new[] { sync.GetWriteData() }));
            var syncBack = new BrightSyncAdjustEnableHW();
            Assert.True(syncBack.FromArray(proxy.ReadDataSynchronize(sender.GetSdkReadRequestData(syncBack.GetReadData())).ReadData));
            Assert.True(syncBack.Enable);
        }
    }
}
