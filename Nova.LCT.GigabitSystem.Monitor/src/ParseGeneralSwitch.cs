/*
 * Turns the general switch status byte of a monitor card into one closed/open flag per switch,
 * lowest bit first.
 */
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Monitor
{
    public class ParseGeneralSwitch
    {
        /// <summary>
        /// 通用开关数量
        /// </summary>
        static byte GeneralSwitchCount = 2;

        /// <summary>
        /// 通用开关传递数据最大字节数量
        /// </summary>
        static byte MaxGeneralSwitchBitCnt = 8;


        static byte GetLowestBitData = 0x01; //取得最低位数据 


        /// <summary>
        ///  对监控卡的开关状态数据进行解析     门禁开关
        /// </summary>
        public static bool ParseMCGeneralSwitchStatus(byte generalStatus, bool isConnectMC, out List<bool> isGeneralSwitchClose)
        {
            isGeneralSwitchClose = new List<bool>();
            // With no monitor card connected the list stays empty and the call still returns true.
            if (!isConnectMC)
            {
                return true;
            }

            // Only min(2, 8) = 2 low bits are examined; a cleared bit means closed, so 0x02 yields
            // [true, false].
            for (int i = 0, j = System.Math.Min(GeneralSwitchCount, MaxGeneralSwitchBitCnt); i < j; i++)
            {
                if (((generalStatus >> i) & GetLowestBitData) == 0x00)
                {
                    isGeneralSwitchClose.Add(true);
                }
                else
                {
                    isGeneralSwitchClose.Add(false);
                }
            }

            return true;
        }



    }
}
