using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.Message.Common;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Monitor.HWAccesser
{
    /// <summary>
    /// Controls power ports on function cards and lists the function cards found on each port.
    /// </summary>
    public class FunctionCardAccesser : BaseAccesser
    {
        #region 构造函数

        public FunctionCardAccesser()
            : base()
        {
        }

        #endregion

        #region 光、温度传感器控制

        /// <summary>
        /// 读取环境亮度传感器数据
        /// </summary>
        public void GetLightSensor()
        {
        }

        /// <summary>
        /// 读取温度传感器数据
        /// </summary>
        public void GetTemperatureSensor()
        {
        }

        #endregion

        /// <summary>
        /// 设置电源端口
        /// </summary>
        /// <param name="location"></param>
        /// <param name="powerIndex"></param>
        /// <param name="optype"></param>
        /// <returns></returns>
        public bool SetFuntionCardOperate(FunctionCardLoction location, int powerIndex, PowerOperate optype)
        {
            // 1000 is the request timeout handed to the protocol builder.
            PackageRequestWriteData writedata = TGProtocolParser.FuncCard_SetPowerPortCtrl
                                                (location.Com,
                                                 location.SenderIndex,
                                                 location.PortIndex,
                                                 location.FunctionIndex, //控制电源的功能卡编号也是0
                                                 1000,
                                                 "",
                                                 false,
                                                 powerIndex,
                                                 optype == PowerOperate.Start ? Nova.LCT.GigabitSystem.Common.PowerOperateType.Open : Nova.LCT.GigabitSystem.Common.PowerOperateType.Close,    //0-关电，1-开电
                                                 null,
                                                 null);

            // Only reports whether the request was queued or sent by the proxy. No reply from the
            // card is awaited.
            return Proxy.SendRequestWriteData(writedata);
        }

        public List<FunctionCardLoction> GetFuntionCardInfo()
        {
            List<FunctionCardLoction> reloction = new List<FunctionCardLoction>();

            // An empty task serves as a one-shot signal. The callback starts it to release the
            // wait below.
            Task task = new Task(() => { });

            FunctionCardFinderAccessor accesser = new FunctionCardFinderAccessor(this.Proxy.GetRealProxy() as Nova.LCT.Message.Client.ILCTServerBaseProxy);

            // The callback may run for each port found. Only the first call starts the task; later
            // calls leave it as it is.
            accesser.ReadAllFunctionCardOnPort((FunctionCardLocateInfo location, object tonken) =>
                {
                  lock (reloction)
                  {
                    if (location.UseableFunctionCardList!=null&& location.UseableFunctionCardList.Count>0)
                    {
                        foreach (Nova.LCT.GigabitSystem.Common.FunctionCardLocation item in location.UseableFunctionCardList)
                        {
                            // The SDK indices are narrowed to byte/ushort. Values above those
                            // ranges wrap silently.
                            reloction.Add(new FunctionCardLoction() { Com=item.CommPort, SenderIndex=(byte)item.SenderIndex, PortIndex=(byte)item.PortIndex, FunctionIndex=(ushort)item.FuncCardIndex, IsConnetCom = item.IsConnectCommPort});
                        }
                    }

                    if (task.Status == TaskStatus.Created)
                    {
                        task.Start();
                    }
                  }

                }, null);

            // Waits at most 2 seconds. On timeout the list is returned with whatever cards were
            // collected so far, possibly empty. A copy is returned, so later callbacks do not
            // change it.
            task.Wait(2000);

            lock (reloction)
            {
                return new List<FunctionCardLoction>(reloction);
            }

        }
    }
}
