/*
 * Exposes two groups of hardware operations: power switching and discovery for function cards,
 * handled by a FunctionCardAccesser, and the scan-board self-test (start and cancel) for irregular
 * screens, handled by a ScanBDScreenTestAccesser. Both accessers are created with the service and
 * kept for its lifetime. The overloads that take a screen address and a route first ask
 * ScreenInfoService, obtained through GetInstance, for the system's scan-board list. They then
 * pick the entry whose source region matches the given COM, sender, port and connect indexes, and
 * forward it to the info-based overload.
 */
namespace Monitor.BLL.BaseService
{
    using HWAccesser;
    using HWAccesser.Common;
    using Monitor.BLL.Common;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 其他硬件服务
    /// </summary>
    public class OtherHWService : ServiceBase
    {
        /// <summary>
        /// 功能卡操作者
        /// </summary>
        private FunctionCardAccesser _accesser = new FunctionCardAccesser();

        /// <summary>
        /// 异形屏的走马灯测试
        /// </summary>
        private ScanBDScreenTestAccesser _scanBDTest = new ScanBDScreenTestAccesser();

        /// <summary>
        ///构造函数
        /// </summary>
        public OtherHWService()
            : base()
        {
            
        }

        /// <summary>
        /// 设置功能卡的电源控制
        /// </summary>
        /// <param name="loction">功能卡位置参数</param>
        /// <param name="powerIndex">电源通道</param>
        /// <param name="op">操作</param>
        /// <returns>成功返回true</returns>
        public bool SetFunctionPowerCtrl(FunctionCardLoction loction, int powerIndex, PowerOperate op)
        {
            // The result is whatever the accesser reports; powerIndex and op are passed on without
            // any check here.
            return _accesser.SetFuntionCardOperate(loction, powerIndex, op);
        }

        /// <summary>
        /// 获取系统连接的功能卡
        /// </summary>
        /// <returns>系统连接的功能卡</returns>
        public List<FunctionCardLoction> GetSystemConnectFunction()
        {
            // Callers get the accesser's list exactly as it returns it.
            return _accesser.GetFuntionCardInfo();
        }

        /// <summary>
        /// 设置异形屏走马灯
        /// </summary>
        /// <param name="scanbdinfo">异形屏信息</param>
        /// <returns>成功返回true</returns>
        public bool ScanBDScreenTest(ScanBDReadAddressInfo scanbdinfo)
        {
            // Starts the test through SendSelfTestModeRed; the address-based overload below ends
            // up here once it has resolved the scan board.
            return _scanBDTest.SendSelfTestModeRed(scanbdinfo);
        }

        /// <summary>
        /// 取消异形屏走马灯测试
        /// </summary>
        /// <param name="scanbdinfo">异形屏信息</param>
        /// <returns>成功返回true</returns>
        public bool CancelScreenBDScreen(ScanBDReadAddressInfo scanbdinfo)
        {
            // Counterpart of ScanBDScreenTest(ScanBDReadAddressInfo); the address-based cancel
            // overload forwards here.
            return _scanBDTest.CancelSelfTestMode(scanbdinfo);
        }

        /// <summary>
        /// 设置异形屏走马灯
        /// </summary>
        /// <param name="address">屏幕地址</param>
        /// <param name="com">串口</param>
        /// <param name="senderindex">发送卡索引</param>
        /// <param name="portindex">网口索引</param>
        /// <param name="conindex">连接索引</param>
        /// <returns>成功返回true</returns>
        public bool ScanBDScreenTest(ScreenAddress address, string com, byte senderindex, byte portindex, ushort conindex)
        {
            // 获取当前系统扫描板信息
            ScanBDReadAddressCollection scanBDAddress = this.GetInstance<ScreenInfoService>().GetSystemScanBDInfo(address);
            // A null collection gives no match; otherwise only the first entry whose route matches
            // is used, and any later duplicates are ignored.
            ScanBDReadAddressInfo scanbdinfo = scanBDAddress == null ? null : scanBDAddress.ScanBDReadAddress.Where(a =>
            {
                // All four route fields must be equal; COM is compared with string ==, which is
                // case-sensitive, so "COM3" does not match "com3".
                return  a.SrcRegionInfo.COM == com 
                        &&  a.SrcRegionInfo.SenderIndex == senderindex
                        &&  a.SrcRegionInfo.PortIndex == portindex
                        &&  a.SrcRegionInfo.ConnectIndex == conindex;
            }).FirstOrDefault();
            // Short-circuits: when no scan board matches, the method returns false without calling
            // the accesser.
            return scanbdinfo != null && this.ScanBDScreenTest(scanbdinfo);
        }

        /// <summary>
        /// 取消异形屏走马灯测试
        /// </summary>
        /// <param name="address">屏幕地址</param>
        /// <param name="com">串口</param>
        /// <param name="senderindex">发送卡索引</param>
        /// <param name="portindex">网口索引</param>
        /// <param name="conindex">连接索引</param>
        /// <returns>成功返回true</returns>
        public bool CancelScreenBDScreen(ScreenAddress address, string com, byte senderindex, byte portindex, ushort conindex)
        {
            // 获取当前系统扫描板信息
            ScanBDReadAddressCollection scanBDAddress = this.GetInstance<ScreenInfoService>().GetSystemScanBDInfo(address);
            // Same lookup as in the start overload, so start and cancel resolve a given route to
            // the same scan board.
            ScanBDReadAddressInfo scanbdinfo = scanBDAddress == null ? null : scanBDAddress.ScanBDReadAddress.Where(a =>
            {
                return a.SrcRegionInfo.COM == com
                        && a.SrcRegionInfo.SenderIndex == senderindex
                        && a.SrcRegionInfo.PortIndex == portindex
                        && a.SrcRegionInfo.ConnectIndex == conindex;
            }).FirstOrDefault();
            // Returns false when nothing matched; otherwise returns the cancel result from the
            // accesser.
            return scanbdinfo != null && this.CancelScreenBDScreen(scanbdinfo);
        }
    }
}
