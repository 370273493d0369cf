/*
 * Decodes per-module status records of smart modules, using the flash topology to know how many
 * records there are and how long each is. The topology must be supplied through
 * InitFlashTopologyConfig before FromPackage; without it, or with an empty module list,
 * FromPackage returns false and adds nothing. Each record becomes a OneModuleInfo appended to
 * ModuleInfoList, which is never cleared, so repeated calls accumulate entries.
 */
using Monitor.HWAccesser.Common;
using Nova.LCT.GigabitSystem.Common;
using Nova.Equipment.Protocol.TGProtocol;
using ServerProxy;
using System;
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 监测智能模组状态
    /// </summary>
    public class ScanBDSmartModelState : ScanBDMonitorItemBase
    {
        /// <summary>
        /// Every record starts with 22 fixed bytes, followed by two status bytes per group in the
        /// module.
        /// </summary>
        readonly int ModuleBaseCount = 22;//网线控制卡返回的数据固定22个数据，后面根据通道组数量和组内模组个数进行增加，

        public ScanBDSmartModelState()
            : base(ScanBDReadTypes.SmartModuel_Monitor)
        {
        }

        /// <summary>
        /// 扫描板拓扑
        /// </summary>
        public FlashTopology FlashPTopology { get; private set; }

        /// <summary>
        /// 数据有效性判断
        /// </summary>
        bool InfoIsValid(int data)
        {
            // Bit 7 of a flag byte marks the reading valid.
            if ((data & 0x80) == 0x80)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 扫描板拓扑
        /// </summary>
        public void InitFlashTopologyConfig(FlashTopology flashPTopology)
        {
            FlashPTopology = flashPTopology;
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        public override bool FromPackage(SdkReadRequestData pack)
        {
            byte[] data = pack.ReadData;

            if (FlashPTopology == null || FlashPTopology.FlashTopologyAndMeaasges.Count == 0)
            {
                return false;
            }

            int moduleLength = 0; int sumLength = 0;
            for (int i = 0; i < FlashPTopology.FlashTopologyAndMeaasges.Count; i++)
            {
                FlashTopologyAndMeaasge mFlashTopologyAndMeaasge = FlashPTopology.FlashTopologyAndMeaasges[i];
                OneModuleInfo tmpOneModuleInfo = new OneModuleInfo();
                tmpOneModuleInfo.TemperInfo = new ValueInfo();
                tmpOneModuleInfo.PowerInfo = new ValueInfo();

                // E.g. a module with 3 groups has a 22 + 6 = 28 byte record, 6 of which go to
                // ModuleStatusBytes; sumLength then advances by 28 to the next record.
                moduleLength = ModuleBaseCount + mFlashTopologyAndMeaasge.GroupNumInModule * 2;
                tmpOneModuleInfo.ModuleStatusBytes = new byte[moduleLength - ModuleBaseCount];

                byte[] data2 = new byte[moduleLength];
                Array.Copy(data, sumLength, data2, 0, moduleLength);
                if (data2[0] != 0)//当前连接状态 0-无连接 1-有连接
                {
                    tmpOneModuleInfo.IsConnectModule = true;
                }

                tmpOneModuleInfo.TemperInfo.IsValid = InfoIsValid(data2[1]);
                // Byte 2 is the magnitude in 0.5 °C steps and bit 0 of byte 1 the sign: 0x81 with
                // 50 gives a valid -25.0.
                tmpOneModuleInfo.TemperInfo.Value = 0.5f * data2[2];  //温度 uint8 数据 0.5°C，为负时 把最高位置起
                if ((data2[1] & 0x01) == 0x01)
                {
                    tmpOneModuleInfo.TemperInfo.Value = -(tmpOneModuleInfo.TemperInfo.Value);
                }

                tmpOneModuleInfo.PowerInfo.IsValid = InfoIsValid(data2[3]);
                // Byte 3 carries both the valid bit and the power in its low 7 bits, 0.1 W each:
                // 0x8A gives a valid 1.0 W.
                tmpOneModuleInfo.PowerInfo.Value = (data2[3] & 0x7f) * 0.1f;  //功率 0.1W为单位
                // Bytes 4 to 7 form a little-endian count that is integer-divided by 60: 0x20 0x1C
                // 0x00 0x00 is 7200, giving 120.
                tmpOneModuleInfo.WorkTime = (data2[4] + (data2[5] << 8) + (data2[6] << 16) + (data2[7] << 24)) / 60;  //累计工作时间  单位 分钟
                Array.Copy(data2, ModuleBaseCount, tmpOneModuleInfo.ModuleStatusBytes, 0, tmpOneModuleInfo.ModuleStatusBytes.Length);

                ModuleInfoList.Add(tmpOneModuleInfo);
                sumLength = sumLength + moduleLength;
            }

            return true;
        }

        /// <summary>
        /// 扫描板下所有智能模组状态
        /// </summary>
        public List<OneModuleInfo> ModuleInfoList { get; set; } = new List<OneModuleInfo>();

    }
}
