using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Threading;

using Newtonsoft.Json;


using Log4NetLibrary;

using Nova.LCT.GigabitSystem.Common;

namespace Monitor.BLL.Service.Config
{
    /// <summary>
    /// Reads the multi-function card settings from the external XML file.
    /// </summary>
    public class FunctionCardManager
    {
        /// <summary>
        /// log4net
        /// </summary>
        private ILogService _log = Ioc.Ioc.Get<LogFactory>().CreateLog("MonitorDBService");

        /// <summary>
        /// 从XML文件中读取多功能卡信息，并解析为对象数据
        /// </summary>
        public IEnumerable<FunctionCardListCommPortSenderSenderPortFunctionCard> Read()
        {
            // Starts empty, so a missing or unreadable file gives an empty list, not an exception.
            List<FunctionCardListCommPortSenderSenderPortFunctionCard> functionCards = new List<FunctionCardListCommPortSenderSenderPortFunctionCard>();
            try
            {
                String strXml = File.ReadAllText(ConstValue.MUL_FUNC_CARD_CONFIG_EXTERNFFILE);
                using (TextReader outReader = new StringReader(strXml))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(FunctionCardList));
                    FunctionCardList funcCardList = (FunctionCardList)xs.Deserialize(outReader);
                    // Flattens the function cards of every sender port into one list; a port with
                    // no cards is skipped; a missing element throws and ends in the catch.
                    funcCardList.CommPort.Sender.SenderPort.ToList().ForEach(port => { if (port.FunctionCard != null) functionCards.AddRange(port.FunctionCard); });
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged with the file path and swallowed; cards added before the
                // failure are still returned.
                this._log.Error("从配置文件" + ConstValue.MUL_FUNC_CARD_CONFIG_EXTERNFFILE + "读取多功能卡信息失败，错误信息：" + ex.ToString());
            }
            return functionCards;
        }
    }
}
