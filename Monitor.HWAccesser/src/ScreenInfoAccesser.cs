/*
 * Reads the screen configuration of every COM port through the SDK's AllCOMHWBaseInfoAccessor and
 * reshapes it into OriginalScreenInfo objects. ReadALLComBase waits for the asynchronous read and
 * returns the per-port dictionary. ReadScreen picks one port from that dictionary, while
 * ReadScreens keeps every port that has displays. OriginalScreenInfo copies the port's sender
 * serial, graphics DVI info, display list and redundancy list.
 */
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.Xml.Serialization;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Monitor.HWAccesser
{
    public class ScreenInfoAccesser : BaseAccesser
    {
        #region 屏体信息读取

        /// <summary>
        /// 读取屏体信息，单屏
        /// </summary>
        /// <param name="com"></param>
        /// <param name="isSucess"></param>
        /// <returns></returns>
        public OriginalScreenInfo ReadScreen(string com, out bool isSucess)
        {
            Nova.Xml.Serialization.SerializableDictionary<string, OneCOMHWBaseInfo> baseDict =
                this.ReadALLComBase(out isSucess);

            // If the port is missing from the dictionary, the method returns null while isSucess
            // keeps what the read reported. So true together with null means the port was not
            // found.
            if (baseDict != null && baseDict.ContainsKey(com))
            {
                OneCOMHWBaseInfo hWBaseInfo = baseDict[com];
                return new OriginalScreenInfo()
                {
                    Com = com,
                    FirstSenderSN = hWBaseInfo.FirstSenderSN,
                    GraphicsDviInfo = hWBaseInfo.GraphicsDviInfo,
                    LEDDisplayInfoList = hWBaseInfo.LEDDisplayInfoList,
                    ReduInfoList = hWBaseInfo.ReduInfoList,
                };
            }

            return null;
        }

        /// <summary>
        /// 读取屏体信息，多屏
        /// </summary>
        /// <param name="isSucess"></param>
        /// <returns></returns>
        public List<OriginalScreenInfo> ReadScreens(out bool isSucess)
        {
            // This value is overwritten by ReadALLComBase right away; the out value always comes
            // from the read.
            isSucess = true;
            Nova.Xml.Serialization.SerializableDictionary<string, OneCOMHWBaseInfo> baseDict =
                this.ReadALLComBase(out isSucess);

            // An empty dictionary, as returned after a failed or proxy-less config read, gives
            // null rather than an empty list.
            if (baseDict != null && baseDict.Count > 0)
            {
                List<OriginalScreenInfo> screens = new List<OriginalScreenInfo>();
                foreach (KeyValuePair<string, OneCOMHWBaseInfo> item in baseDict)
                {
                    // Ports without any LED display are left out and logged. For example, with
                    // COM3 holding two displays and COM4 none, the list holds only COM3.
                    if (item.Value.LEDDisplayInfoList != null &&
                        item.Value.LEDDisplayInfoList.Count > 0)
                    {
                        screens.Add(new OriginalScreenInfo()
                        {
                            Com = item.Key,
                            FirstSenderSN = item.Value.FirstSenderSN,
                            GraphicsDviInfo = item.Value.GraphicsDviInfo,
                            LEDDisplayInfoList = item.Value.LEDDisplayInfoList,
                            ReduInfoList = item.Value.ReduInfoList,
                        });
                    }
                    else
                    {
                        Log.Fatal("读取屏体为空! " + item.Key + "   " + isSucess.ToString());
                    }
                }

                // The list may be empty when every port lacked displays. That case differs from
                // the null returned when nothing was read at all.
                return screens;
            }

            return null;
        }

        SerializableDictionary<string, OneCOMHWBaseInfo> ReadALLComBase(out bool isSucess)
        {
            isSucess = false;
            object token = new object();
            // Empty task used as a completion signal: the callback starts it, and Wait blocks
            // without a timeout.
            Task task = new Task(() => { });

            SerializableDictionary<string, OneCOMHWBaseInfo> screenMaps = new SerializableDictionary<string, OneCOMHWBaseInfo>();
            AllCOMHWBaseInfoAccessor baseInfoAccesser = new AllCOMHWBaseInfoAccessor(Proxy.GetRealProxy() as Nova.LCT.Message.Client.ILCTServerBaseProxy);
            HWSoftwareSpaceRes res = baseInfoAccesser.ReadAllComHWBaseInfo((CompleteReadAllComHWBaseInfoParams args, object t) =>
            {
                SerializableDictionary<string, OneCOMHWBaseInfo> allInfo = args.AllInfo.AllInfoDict;

                // The callback replaces the initially empty dictionary with the one the SDK
                // supplies.
                screenMaps = allInfo;

                task.Start();
            }, token);

            // Only a no-error start waits for the callback. A read-config failure or a missing
            // proxy counts as success but returns the empty dictionary at once. Any other result
            // is logged, sets isSucess to false, and also returns without waiting.
            if (res == HWSoftwareSpaceRes.kCommand_No_Error)
            {
                task.Wait();
                isSucess = true;
            }
            else if (res == HWSoftwareSpaceRes.kHardwareSpace_ReadConfig_Failed ||
                     res == HWSoftwareSpaceRes.kHardwareSpace_ReadConfig_NoProxy)
            {
                isSucess = true;
                return screenMaps;
            }
            else
            {
                isSucess = false;
                Log.Fatal("屏体读取失败!");
            }

            return screenMaps;
        }

        #endregion
    }

    /// <summary>
    /// 原始的屏体信息
    /// </summary>
    public class OriginalScreenInfo
    {
        /// <summary>
        /// 端口号
        /// </summary>
        public string Com { get; set; }

        /// <summary>
        /// 列表
        /// </summary>
        public List<ILEDDisplayInfo> LEDDisplayInfoList { get; set; }

        /// <summary>
        /// 显卡配置信息
        /// </summary>
        public GraphicsDVIPortInfo GraphicsDviInfo { get; set; }

        /// <summary>
        /// 冗余列表
        /// </summary>
        public List<SenderRedundancyInfo> ReduInfoList { get; set; }
        /// <summary>
        /// 主发送卡唯一编号
        /// </summary>
        public string FirstSenderSN { get; set; }
    }
}
