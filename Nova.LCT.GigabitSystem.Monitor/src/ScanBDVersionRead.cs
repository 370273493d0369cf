/*
 * Reads a card's versions with four synchronous requests: FPGA edition, card model, FPGA program
 * info and MCU program info. Two items are reported through NotifyReadResult, the FPGA version
 * first and the MCU version second, each carrying its own result status. The model ID is mapped to
 * a board name from the ScanBordInfo configuration and stored on the MCU item as HWName.
 */
using Monitor.HWAccesser.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;
using System.Linq;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 扫描板的版本信息读取,包括固件和软件，所以是个复合的例子
    /// </summary>
    class ScanBDVersionRead : MonitorItemReaderBase
    {

        public ScanBDVersionRead(MonitorItemReaderBase nextread) : base(nextread)
        {
        }

        public ScanBDVersionRead() : this(null)
        {
        }

        protected override bool ReadItem(ScanBDReadRegionAddress readaddress)
        {
            // Both items are created up front so each can be reported with its status even when
            // its read fails.
            ScanBDFPGAVersion fpgaResult = new ScanBDFPGAVersion();
            ScanBDMCUVersion mcuResult = new ScanBDMCUVersion();
            //读取FPGA版本

            var readrq = PackageReadPackage(readaddress, AddressMapping.Scanner_FPGAProgramEditionAddr, AddressMapping.Scanner_FPGAProgramEditionOccupancy);
            // Each Proxy read blocks until it returns, so one card's version step costs four round
            // trips in sequence.
            var result = Proxy.ReadDataSynchronize(readrq);
            fpgaResult.Address = readaddress;
            fpgaResult.SetResult(result.Result);

            if (result.Result.RequestResultVerify())
            {
                fpgaResult.FromPackage(result);
            }

            NotifyReadResult(fpgaResult);

            // The logger is resolved from the Ioc container on every call.
            var log = global::Monitor.Ioc.Ioc.Get<Log4NetLibrary.ILogService>();
            log.Info("ScanBDVersionRead>>ReadItem");
            // The model read result is not checked; a failed read is parsed as it is.
            var readmodle = PackageReadPackage(readaddress, AddressMapping.ScanCardModleAddr, AddressMapping.ScanCardModleOccupancy);
            var modleresult = Proxy.ReadDataSynchronize(readmodle);
            int modleindex;
            // The parse result is ignored; modleindex holds whatever the parser wrote to the out
            // value.
            TGProtocolParser.ParseScanCardModle(modleresult.BasePackage, out modleindex);
            log.Info("ScanBDVersionRead>>ParseScanCardModle，scanModle=" + modleindex.ToString());
            // An unknown model ID, or no ScanBordInfo.xml, gives a null name.
            var modlename = ConfiginfoFileHelper.ScanBordInfoModleNames?.FirstOrDefault(scanInfo => scanInfo.ModuleID == modleindex)?.ScanBordName;
            var fpgareadrq = PackageReadPackage(readaddress, AddressMapping.Scanner_FPGAProgramInfoAddr, AddressMapping.Scanner_FPGAProgramInfoOccupancy);
            // This result is read but not used.
            var fpgaaResult = Proxy.ReadDataSynchronize(fpgareadrq);

            var mcureadrq = PackageReadPackage(readaddress, AddressMapping.Scanner_McuProgramInfoAddr, AddressMapping.Scanner_McuProgramInfoOccupancy);

            var mcuaResult = Proxy.ReadDataSynchronize(mcureadrq);

            mcuResult.Address = readaddress;
            // HWName is set even when the MCU read fails, so a failed item can still carry the
            // board name.
            mcuResult.HWName = modlename;
            mcuResult.SetResult(mcuaResult.Result);
            if (mcuaResult.Result.RequestResultVerify())
            {
                mcuResult.FromPackage(mcuaResult);
            }
            //通知结果
            NotifyReadResult(mcuResult);

            // Only the MCU read decides the result; a failed FPGA read does not stop the chain.
            return mcuaResult.Result.RequestResultVerify();
        }

    }


}
