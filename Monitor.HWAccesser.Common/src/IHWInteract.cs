using Nova.Equipment.Protocol.TGProtocol;
using System.Collections.Generic;

namespace Monitor.HWAccesser.Common
{
    /// <summary>
    /// 组合数据协议处理后和实体类交互接口
    /// </summary>
    public interface ICombinedHWInteract
    {
        /// <summary>
        /// 获取组合数据
        /// </summary>
        /// <returns></returns>
        List<HWWriteDate> GetWriteData();

        /// <summary>
        /// 获取组合读数据请求
        /// </summary>
        /// <returns></returns>
        List<HWReadDate> GetReadData();

        /// <summary>
        /// 从返回列表读取
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        bool FromArray(List<byte[]> data);
    }
    /// <summary>
    /// 使用简单协议数据协议处理后和实体类交互接口
    /// </summary>
    public interface IHWInteract
    {
        HWWriteDate GetWriteData();

        HWReadDate GetReadData();

        bool FromArray(byte[] data);
    }

    /// <summary>
    /// 使用简单协议数据协议处理后和实体类交互接口
    /// </summary>
    public interface IIncreaseHWInteract
    {
        /// <summary>
        /// Returns true when one step is accepted and the state moves on. GetReadData then gives
        /// the next request, or false when no read remains.
        /// </summary>
        bool FromArray(byte[] data);
        bool GetReadData(out HWReadDate hWReadDate);
        List<HWWriteDate> GetWriteData();
    }

    /// <summary>
    /// 包括1级，2级，3级，4级
    /// </summary>
    public enum IncreaseLevel
    {    
        /// <summary>
        /// The values count down to Level_OK; the state machine treats Level2 as the first step.
        /// </summary>
        Level_OK=0,
        Level1=1,
        Level2=2,
        Level3=3,
        Level4=4,
        Level5=5
    }
}
