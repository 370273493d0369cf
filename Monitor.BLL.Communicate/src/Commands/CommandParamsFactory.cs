/*
 * Turns an incoming Command into a typed CommandParams object, chosen by the command's code.
 * GetTypeConvertDic builds a fresh map from each handled CommandCode to a delegate; a caller looks
 * up the code and invokes the delegate with the same Command. Each parser decodes CommandText in
 * its own format: a pipe-separated pair, a JSON list of pipe-separated triples, or a
 * tilde-separated quadruple. On malformed text some parsers return null and others return a partly
 * filled object, so callers must handle both.
 */
using Monitor.BLL.Common;
using System.Collections.Generic;
using System.Linq;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.GigabitSystem.HWPointDetect;
using Newtonsoft.Json;
using Nova.LCT.GigabitSystem.Common;
using Nova.Monitoring.Common;

namespace Monitor.BLL.Communicate.Commands
{
    /// <summary>
    /// 用于构建CommandParams的工厂类
    /// </summary>
    internal static class CommandParamsFactory
    {
        /// <summary>
        /// 获取类型转换字典
        /// </summary>
        /// <returns></returns>
        public static Dictionary<CommandCode, GetCommandParamsDelegate> GetTypeConvertDic()
        {
            Dictionary<CommandCode, GetCommandParamsDelegate> ret = new Dictionary<CommandCode, GetCommandParamsDelegate>();
            // Codes mapped to this delegate only get the raw code and text copied over, with no
            // parsing of CommandText.
            GetCommandParamsDelegate defaultDelegate = c => GetCommonCommandParams(c); 
            //点检,灰度测量
            ret.Add(CommandCode.UpdatePointDetectConfig, c => GetCommandDetectConfigParams(c));
            //开启\关闭智能亮度
            ret.Add(CommandCode.EnableSmartBright, c => GetCommandSmartBrightEnableParams(c));
            // Enable and disable share one parser, so the resulting IsEnable flag comes from the
            // text, not from which of the two codes was sent.
            ret.Add(CommandCode.DisableSmartBright, c => GetCommandSmartBrightEnableParams(c));
            //设置智能亮度微调信息
            ret.Add(CommandCode.SmartLightConfigInfo, c => GetCommandSmartLightConfigInfoParams(c));
            //复制状态
            ret.Add(CommandCode.MasterSlaveStateMonitor, defaultDelegate);
            // Dictionary.Add throws on a repeated key, so each code may be registered only once in
            // this method.
            ret.Add(CommandCode.RunCommand, defaultDelegate);
            ret.Add(CommandCode.KeepAlive, defaultDelegate);
            ret.Add(CommandCode.SetMonBrightUD, defaultDelegate);
            //服务端尝试连接客户端
            ret.Add(CommandCode.CheckConnection,
                 c => new CommandHeartBitsWithLCT(c)
                {
                    Direction = CommunicateDirection.ServerToClient
                });
            return ret;
        }

        /// <summary>
        /// 构造通用命令参数
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static CommonCommandParams GetCommonCommandParams(Command command)
        {
            var code = command.Code;
            var commandText = command.CommandText;
            var ret = new CommonCommandParams(command)
            {
                Code = code,
                CommandText = commandText
            };
            return ret;
        }

        /// <summary>
        /// 构建智能亮度命令参数
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static CommandSmartBrightEnableParams GetCommandSmartBrightEnableParams(Command command)
        {
            var commandText = command.CommandText;
            var ret = new CommandSmartBrightEnableParams(command);
            // Null or empty text yields null rather than an object with unset fields.
            if (string.IsNullOrEmpty(commandText))
            {
                return null;
            }
            // The text must split into exactly two parts, "SN|flag"; any other count returns null.
            var itemArray = commandText.Split('|');
            if (itemArray != null && itemArray.Count() == 2)
            {
                ret.ScreenSN = itemArray[0];
                // Only the exact lowercase string "false" disables; "False", "0" or anything else
                // counts as enabled.
                ret.IsEnable = itemArray[1] == "false" ? false : true;
                return ret;
            }
            return null;
        }

        /// <summary>
        /// 构建点检命令参数
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static CommandDetectConfigParams GetCommandDetectConfigParams(Command command)
        {
            var commandText = command.CommandText;
            var ret = new CommandDetectConfigParams(command);
            ret.Configs = new List<CommandDetectConfig>();
            // CommandText is a JSON array of strings, each holding one
            // "port|screenIndex|paramsJson" entry.
            var itemStrList = JsonConvert.DeserializeObject<List<string>>(commandText);
            if (itemStrList != null && itemStrList.Count > 0)
            {
                for (int i = 0; i < itemStrList.Count; i++)
                {
                    var itemArray = itemStrList[i].Split('|');
                    // Entries that do not split into exactly three parts are skipped silently, so
                    // a '|' inside the JSON part drops that entry.
                    if (itemArray != null && itemArray.Count() == 3)
                    {
                        CommandDetectConfig item = new CommandDetectConfig();
                        item.SelectedPortName = itemArray[0];
                        int index;
                        // If the index is not an integer, ScreenIndex keeps its default value and
                        // the entry is still added.
                        if (int.TryParse(itemArray[1], out index))
                        {
                            item.ScreenIndex = index;
                        }
                        item.ConfigParams = JsonConvert.DeserializeObject<DetectConfigParams>(itemArray[2]);
                        ret.Configs.Add(item);
                    }
                }
            }
            // An empty or null JSON list yields an object with an empty Configs list, not null.
            return ret;
        }

        /// <summary>
        /// 构建微调配置信息命令参数
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static CommandSmartLightConfigInfoParams GetCommandSmartLightConfigInfoParams(Command command)
        {
            var commandText = command.CommandText;
            if (string.IsNullOrEmpty(commandText))
            {
                return null;
            }
            var ret = new CommandSmartLightConfigInfoParams(command);
            // Expected form is "SN~adjustType~configJson~persistent"; with any other part count
            // the object is returned holding only the command.
            var itemArray = commandText.Split('~');
            if (itemArray != null && itemArray.Count() == 4)
            {
                ret.ScreenSN = itemArray[0];
                BrightAdjustType itemType;
                // Enum.TryParse accepts a member name or a numeric string; on failure AdjustType
                // keeps its default.
                if (System.Enum.TryParse<BrightAdjustType>(itemArray[1], out itemType))
                {
                    ret.AdjustType = itemType;
                }
                ret.Config = JsonConvert.DeserializeObject<SmartLightConfigInfo>(itemArray[2]);
                bool itemValue;
                // bool.TryParse accepts "true"/"false" in any letter case; anything else leaves
                // IsPersistent at its default.
                if (bool.TryParse(itemArray[3], out itemValue))
                {
                    ret.IsPersistent = itemValue;
                }
            }
            return ret;
        }

        /// <summary>
        /// Signature shared by every entry of the conversion map: it takes the source command and
        /// returns its parsed parameters, or null where a parser rejects the text.
        /// </summary>
        public delegate CommandParams GetCommandParamsDelegate(Command command);
    }
}
