/*
 * Reads ambient light sensors attached to a COM port's function card, to a sender card, or to a
 * function card behind a sender port. Each low-level read builds a TG protocol packet whose
 * completion callback parses the value and starts an empty task. The method waits on that task
 * only if the proxy accepted the request. The two ReadReadLightSensor overloads dispatch on
 * SensorLocation.LocationType. Where a backup path is configured, they retry through it when the
 * first reading is invalid.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.Message.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Monitor.HWAccesser
{
    public class ScreenLightSensorAccessor : BaseAccesser
    {
        /// <summary>
        /// Logs under "ScreenLightSensorAccessor" instead of the base default name; the proxy is
        /// the same shared one.
        /// </summary>
        public ScreenLightSensorAccessor()
              : base(ServerProxy.ServiceProxyManager.ProxtManager.GetProxy(),
                    new Log4NetLibrary.Log4netService("ScreenLightSensorAccessor"))
        {

        }

        /// <summary>
        /// Returns the first valid reading, trying the primary path and then the backup; IsEnable
        /// is not consulted here. An unhandled location type, or a location whose primary and
        /// backup readings are both invalid, yields a ValueInfo with IsValid false.
        /// </summary>
        public ValueInfo ReadReadLightSensor(SensorLocation location)
        {
            ValueInfo brightnessLuxInfo;
            switch (location.LocationType)
            {
                case SensorLocationType.LightSensorOnComm:
                    // Sensors on a COM port have no backup path, so this reading is returned as it
                    // is, valid or not.
                    return ReadLightSendsorComm(location.COM, location.FuncCardIndex, location.SensorIndex);
                case SensorLocationType.LightSensorOnSender:
                {
                    brightnessLuxInfo = ReadLightSensorOnSender(location.COM, location.SensorIndex);
                    if (brightnessLuxInfo.IsValid)
                        return brightnessLuxInfo;

                    if (location.IsHasRedu)
                    {
                        // The backup for a sender sensor is read through SlaveCom with the same
                        // sensor index.
                        brightnessLuxInfo = ReadLightSensorOnSender(location.SlaveCom, location.SensorIndex);

                        if (brightnessLuxInfo.IsValid)
                            return brightnessLuxInfo;
                    }
                    break;
                }
                case SensorLocationType.LightSensorOnFuncCardInPort:
                {
                    brightnessLuxInfo = ReadLightSendsorOnFunc(location.COM, location.SenderIndex,
                                                              location.PortIndex, location.FuncCardIndex, location.SensorIndex);
                    if (brightnessLuxInfo.IsValid)
                        return brightnessLuxInfo;

                    if (location.IsHasRedu)
                    {
                        // The backup for a function-card sensor keeps COM, the card index and the
                        // sensor index but switches to the slave sender and port indices.
                        brightnessLuxInfo = ReadLightSendsorOnFunc(location.COM, location.SlaveSenderIndex,
                                                             location.SlavePortIndex, location.FuncCardIndex, location.SensorIndex);
                        if (brightnessLuxInfo.IsValid)
                            return brightnessLuxInfo;
                    }
                    break;
                }
            }
            return new ValueInfo() { IsValid = false };
        }


        /// <summary>
        /// Collects one reading for each enabled sensor that produced a valid value, so the result
        /// can be shorter than the input and its positions need not match it. For example, with
        /// three sensors where the second is disabled and the third fails on both paths, the list
        /// holds one value. Backup fallback works as in the single-location overload.
        /// </summary>
        public List<ValueInfo> ReadReadLightSensor(List<SensorLocation> location)
        {
            List<ValueInfo> brightnessLuxInfo = new List<ValueInfo>();

            foreach (var iSens in location)
            {
                // Disabled sensors are skipped before any request is sent.
                if (!iSens.IsEnable)
                    continue;
                ValueInfo pan;
                switch (iSens.LocationType)
                {
                    case SensorLocationType.LightSensorOnComm:
                        pan = ReadLightSendsorComm(iSens.COM, iSens.FuncCardIndex, iSens.SensorIndex);
                        // Invalid readings are dropped rather than added with IsValid false.
                        if (!pan.IsValid)
                            continue;
                        brightnessLuxInfo.Add(pan);
                        continue;
                    case SensorLocationType.LightSensorOnSender:
                    {

                        pan = ReadLightSensorOnSender(iSens.COM, iSens.SensorIndex);

                        if (pan.IsValid)
                        {
                            brightnessLuxInfo.Add(pan);
                            continue;
                        }
                        // Without a backup path, an invalid primary reading is simply dropped.
                        if (!iSens.IsHasRedu)
                            continue;

                        pan = ReadLightSensorOnSender(iSens.SlaveCom, iSens.SensorIndex);

                        if (!pan.IsValid)
                            continue;

                        brightnessLuxInfo.Add(pan);

                        continue;
                    }
                    case SensorLocationType.LightSensorOnFuncCardInPort:
                    {
                        ValueInfo reaLux = ReadLightSendsorOnFunc(iSens.COM, iSens.SenderIndex,
                                                                  iSens.PortIndex, iSens.FuncCardIndex,
                                                                  iSens.SensorIndex);
                        if (reaLux.IsValid)
                            brightnessLuxInfo.Add(reaLux);
                        else if (iSens.IsHasRedu)
                        {
                            reaLux = ReadLightSendsorOnFunc(iSens.COM, iSens.SlaveSenderIndex,
                                                                  iSens.SlavePortIndex, iSens.FuncCardIndex,
                                                                  iSens.SensorIndex);
                            if (reaLux.IsValid)
                                brightnessLuxInfo.Add(reaLux);

                        }
                            // The break leaves the switch, which here has the same effect as the
                            // continue used in the other cases. Location types not listed add
                            // nothing.
                            break;
                    }
                }


            }

            return brightnessLuxInfo;
        }

        /// <summary>
        /// Reads the brightness value held by one sender card. If the proxy rejects the request,
        /// the method returns at once with a default-constructed ValueInfo instead of a parsed one.
        /// </summary>
        public ValueInfo ReadLightSensorOnSender(string com, int sendrindex)
        {
            // Completion signal: the callback starts it, and it is waited on without a timeout.
            Task task = new Task(() => { });

            ValueInfo valInfo = new ValueInfo();

            PackageRequestReadData readDataPackage = TGProtocolParser.ReadSenderBrightnessLux(com, (byte)sendrindex, 1000, "ReadLightSensorOnSender",
                                            null, delegate(object sender, CompletePackageRequestEventArgs e)
                                            {
                                                ValueInfo valInfo2 = new ValueInfo();
                                                TGProtocolParser.ParseSenderBrightnessLux(e.Request as PackageRequestReadData, out valInfo2);

                                                // Assigned in the callback before task.Start, so the
                                                // value is in place by the time Wait returns.
                                                valInfo = valInfo2;

                                                task.Start();
                                            });

            if (Proxy.SendRequestReadData(readDataPackage))
            {
                task.Wait();
            }

            return valInfo;
        }

        /// <summary>
        /// Runs two steps in order. The write sets the port's output device to a light sensor at
        /// 1200 baud, then the read fetches its value. The write's result is not checked, so only
        /// the read decides whether a value comes back.
        /// </summary>
        public ValueInfo ReadLightSendsorComm(string com, int funindex, int sensorindex)
        {

            Task task = new Task(() => { });

            ValueInfo valInfo = new ValueInfo();

            //配置主控上端口环境亮度传感器设备类型 ParseCommPortEnvSensorTypeSetting
            PackageRequestWriteData writeDataPacket = TGProtocolParser.FuncCard_SetOutDevice(com, (byte)funindex,
                          CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "", false, (byte)sensorindex, BaudRateType.BaudRate1200, OutDeviceType.OutputDevice_LightSensor,
                                                                                          null, null);

            //获取主控上端口的环境亮度传感器亮度 ParseReadCommPortEnvSensorData
            PackageRequestReadData readDataPackage = TGProtocolParser.FuncCard_ReadOutDeviceValue(com, (byte)funindex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadLightSendsorComm", (byte)sensorindex,
                                            null, delegate(object sender, CompletePackageRequestEventArgs e)
                                            {
                                                ValueInfo valInfo2 = new ValueInfo();
                                                TGProtocolParser.FuncCard_ParseOutDeviceValue(e.Request as PackageRequestReadData, out valInfo2);

                                                valInfo = valInfo2;

                                                task.Start();
                                            });

            Proxy.SendRequestWriteData(writeDataPacket);

            // Waits only when the read was accepted; otherwise the default ValueInfo is returned.
            if (Proxy.SendRequestReadData(readDataPackage))
            {
                task.Wait();
            }

            return valInfo;

        }

        /// <summary>
        /// Runs the same configure-then-read sequence as ReadLightSendsorComm, but addresses the
        /// card through a sender, port and function card index.
        /// </summary>
        public ValueInfo ReadLightSendsorOnFunc(string com, int senderindex, int portindex, int funcindex, int sensorindex)
        {
            Task task = new Task(() => { });

            ValueInfo valInfo = new ValueInfo();

            //配置主控上端口环境亮度传感器设备类型 ParseCommPortEnvSensorTypeSetting
            PackageRequestWriteData writeDataPacket = TGProtocolParser.FuncCard_SetOutDevice(com, (byte)senderindex,
                (byte)portindex, (ushort)funcindex,
                          CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                          "", false, (byte)sensorindex, BaudRateType.BaudRate1200, OutDeviceType.OutputDevice_LightSensor,
                                                                                          null, null);

            //获取主控上端口的环境亮度传感器亮度 ParseReadCommPortEnvSensorData
            PackageRequestReadData readDataPackage = TGProtocolParser.FuncCard_ReadOutDeviceValue(com, (byte)senderindex,
                                     (byte)portindex, (ushort)funcindex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                                     "FuncCard_ReadOutDeviceValue", (byte)sensorindex,
                                                                          null, delegate(object sender, CompletePackageRequestEventArgs e)
                                                                          {
                                                                              ValueInfo valInfo2 = new ValueInfo();
                                                                              TGProtocolParser.FuncCard_ParseOutDeviceValue(e.Request as PackageRequestReadData, out valInfo2);

                                                                              valInfo = valInfo2;

                                                                              task.Start();
                                                                          });

            // Sent before the read, as in ReadLightSendsorComm; its result is ignored.
            Proxy.SendRequestWriteData(writeDataPacket);

            if (Proxy.SendRequestReadData(readDataPackage))
            {
                task.Wait();
            }

            return valInfo;
        }
    }

    /// <summary>
    /// 传感器的位置信息
    /// </summary>
    public class SensorLocation
    {
        /// <summary>
        /// 是否已启用
        /// </summary>
        public bool IsEnable { get; set; }

        /// <summary>
        /// Selects the read path and the fields it uses. On a COM port it uses COM, FuncCardIndex
        /// and SensorIndex. On a sender it uses COM or SlaveCom with SensorIndex. On a function
        /// card in a port it uses COM, SenderIndex, PortIndex, FuncCardIndex and SensorIndex, or
        /// the Slave indices for the backup.
        /// </summary>
        public SensorLocationType LocationType { get; set; }

        /// <summary>
        /// 传感器所连接的COM口
        /// </summary>
        public string COM { get; set; }

        /// <summary>
        /// 传感器索引
        /// </summary>
        public int SensorIndex { get; set; }

        /// <summary>
        /// 发送卡索引
        /// </summary>
        public int SenderIndex { get; set; }

        /// <summary>
        /// 端口索引
        /// </summary>
        public int PortIndex { get; set; }

        /// <summary>
        /// 功能卡索引
        /// </summary>
        public int FuncCardIndex { get; set; }

        /// <summary>
        /// 是否包含备份
        /// </summary>
        public bool IsHasRedu { get; set; }

        /// <summary>
        /// 备份使用的COM口
        /// </summary>
        public string SlaveCom { get; set; }

        /// <summary>
        /// 备份发送卡索引
        /// </summary>
        public int SlaveSenderIndex { get; set; }

        /// <summary>
        /// 备份端口索引
        /// </summary>
        public int SlavePortIndex { get; set; }






    }
}
