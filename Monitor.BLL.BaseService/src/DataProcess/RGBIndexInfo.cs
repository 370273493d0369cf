using Monitor.BLL.Common;
using Nova.LCT.GigabitSystem.Monitor;

namespace Monitor.BLL.BaseService.DataProcess
{
    /// <summary>
    /// RGB索引信息
    /// </summary>
    public class RGBIndexInfo
    {
        /// <summary>
        /// R索引
        /// </summary>
        public int RIndex = -1;

        /// <summary>
        /// G索引
        /// </summary>
        public int GIndex = -1;

        /// <summary>
        /// B索引
        /// </summary>
        public int BIndex = -1;

        /// <summary>
        /// 虚拟像素索引
        /// </summary>
        public int VRIndex = -1;
    }
}
