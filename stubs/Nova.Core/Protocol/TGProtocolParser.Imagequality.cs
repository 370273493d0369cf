// Stand-in for the maker's protocol builder (Nova.Equipment.Protocol.TGProtocol.TGProtocolParser):
// the requests of the image-quality engine (ImagequalityEngine). Every request goes to receiving
// cards (device type 1) behind one sending card and port, at the register AddressMapping names for
// it; the caller hands it to the server proxy. Reads ask for the register's length; writes carry
// their bytes. scanIndex 0xFFFF, port 0xFF and sender 0xFF address every card.
using System;
using System.IO;
using Nova.LCT.GigabitSystem.Common;
using Nova.Message.Common;

namespace Nova.Equipment.Protocol.TGProtocol
{
    public static partial class TGProtocolParser
    {
        private const byte PcAddress = (byte)ComTransmitType.Normal;
        private const byte ScanCard = (byte)UartFlag.SenderToScanner;

        private static PackageRequestWriteData ScanWrite(string portName, byte senderIndex, byte portIndex, ushort scanIndex, uint address,
            int timeout, string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler, byte reserved = 0)
        {
            data = data ?? new byte[0];
            return new PackageRequestWriteData(portName, PcAddress, senderIndex, ScanCard, portIndex, scanIndex, address >> 16, (ushort)address,
                reserved, timeout, tag, isBroadcast, data, data.Length, userToken, handler);
        }

        private static PackageRequestReadData ScanRead(string portName, byte scrAddr, byte senderIndex, byte portIndex, ushort scanIndex, uint address,
            int length, int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return new PackageRequestReadData(portName, scrAddr, senderIndex, ScanCard, portIndex, scanIndex, address >> 16, (ushort)address,
                0, timeout, tag, length, userToken, handler);
        }

        private static PackageRequestWriteFile ScanWriteFile(string portName, byte senderIndex, byte portIndex, ushort scanIndex, uint address,
            int timeout, string tag, bool isBroadcast, string fileName, int offset, object userToken, CompletePackageRequestEventHandler handler, bool send22BitGamma)
        {
            return new PackageRequestWriteFile(portName, PcAddress, senderIndex, ScanCard, portIndex, scanIndex, address >> 16, (ushort)address,
                (byte)(send22BitGamma ? 1 : 0), timeout, tag, isBroadcast, fileName, offset, userToken, handler);
        }

        #region parameter image and switches
        /// <summary>Reads length bytes of the parameter image from its start.</summary>
        public static PackageRequestReadData ReadOnePackageSBParameters(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, int length, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.ScanBdParamAddr,
                Math.Min(length, AddressMapping.ScanBdParamOccupancy), timeout, tag, userToken, handler);
        }

        /// <summary>Writes the gamma value (tenths) to the card's gamma register.</summary>
        public static PackageRequestWriteData SetGamma(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout, string tag,
            bool isBroadcast, int gammaValue, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.GammaAddr, timeout, tag, isBroadcast,
                new[] { (byte)gammaValue }, userToken, handler);
        }

        public static PackageRequestWriteData SetGlobalBrightness(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte brightness, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.GlobalBrightnessAddr, timeout, tag, isBroadcast,
                new[] { brightness }, userToken, handler);
        }

        public static PackageRequestWriteData SetRedBrightness(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte brightness, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.RGBBrightnessAddr, timeout, tag, isBroadcast,
                new[] { brightness }, userToken, handler);
        }

        public static PackageRequestWriteData SetGreenBrightness(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte brightness, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.RGBBrightnessAddr + 1, timeout, tag, isBroadcast,
                new[] { brightness }, userToken, handler);
        }

        public static PackageRequestWriteData SetBlueBrightness(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte brightness, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.RGBBrightnessAddr + 2, timeout, tag, isBroadcast,
                new[] { brightness }, userToken, handler);
        }

        /// <summary>Turns the colour matrix on (4) or off (0).</summary>
        public static PackageRequestWriteData SetColorAdjustMatrixAndEnableNew(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, bool isBroadcast, bool enable, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.ColorMatrixSwitchAddr, timeout, tag, isBroadcast,
                new[] { (byte)(enable ? 4 : 0) }, userToken, handler);
        }

        /// <summary>Writes the colour-matrix switch byte as given (20: on, with the LED points at their defaults).</summary>
        public static PackageRequestWriteData SetColorAdjustMatrixAndDataNew(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, bool isBroadcast, byte data, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.ColorMatrixSwitchAddr, timeout, tag, isBroadcast,
                new[] { data }, userToken, handler);
        }

        public static PackageRequestReadData ReadAdjustMatrixAndEnable(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.ColorMatrixSwitchAddr, 1, timeout, tag, userToken, handler);
        }

        /// <summary>Writes the colour-gamut tag (the gamut the matrix converts to).</summary>
        public static PackageRequestWriteData SetColorAdjustMatrixType(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, bool isBroadcast, byte[] gamutTag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.ColorGamutTagAddr, timeout, tag, isBroadcast,
                gamutTag, userToken, handler);
        }

        public static PackageRequestReadData ReadColorAdjustMatrixType(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.ColorGamutTagAddr, 1, timeout, tag, userToken, handler);
        }

        /// <summary>The nine colour-matrix coefficients' low bytes.</summary>
        public static PackageRequestWriteData WriteLowCoef(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte[] lowBytes, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.ColorMatrixLowCoefAddr, timeout, tag, isBroadcast,
                lowBytes, userToken, handler);
        }

        /// <summary>The nine colour-matrix coefficients' high bytes.</summary>
        public static PackageRequestWriteData WriteHighCoef(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte[] highBytes, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.ColorMatrixHighCoefAddr, timeout, tag, isBroadcast,
                highBytes, userToken, handler);
        }

        /// <summary>The gamma type byte (0x50 | mode: 0 standard, 1 gray priority, 2 low-gray optimisation).</summary>
        public static PackageRequestWriteData SetXbitGammaMode(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte gammaMode, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.GammaTypeAddr, timeout, tag, isBroadcast,
                new[] { gammaMode }, userToken, handler);
        }

        public static PackageRequestWriteData SetScannerxBit1d8(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.XBit1d8Addr, timeout, tag, isBroadcast, data, userToken, handler);
        }

        /// <summary>The gray-depth byte: depth in bits 0-6, high-valid flag in bit 7.</summary>
        public static PackageRequestWriteData SetScannerxBit1d9(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.XBit1d9Addr, timeout, tag, isBroadcast, data, userToken, handler);
        }

        /// <summary>The xbit switch byte (XBitGrayScaleEN / BitControlSwitchControlEnum values, or the 18-bit bits).</summary>
        public static PackageRequestWriteData SetScannerxBitEnable(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte data, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.XBitSwitchAddr, timeout, tag, isBroadcast,
                new[] { data }, userToken, handler);
        }

        /// <summary>18-bit mode lives in the xbit switch byte: bits 0 and 2 set (5) is on, 0 off.</summary>
        public static PackageRequestWriteData SetScanner18BitEnable(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, bool enable, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.XBitSwitchAddr, timeout, tag, isBroadcast,
                new[] { (byte)(enable ? 0x05 : 0x00) }, userToken, handler);
        }

        public static PackageRequestReadData ReadScanner18BitEnable(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.XBitSwitchAddr, 1, timeout, tag, userToken, handler);
        }

        /// <summary>The gray bit count the xbit engine outputs (18, or the card depth).</summary>
        public static PackageRequestWriteData SetGrayBit(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, int grayBit, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.GrayBitAddr, timeout, tag, isBroadcast,
                new[] { (byte)grayBit }, userToken, handler);
        }

        public static PackageRequestReadData ReadGrayBit(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.GrayBitAddr, 1, timeout, tag, userToken, handler);
        }

        /// <summary>The fine-gray coefficient enable byte (0x03 on, 0 off; 170 while coefficients are measured).</summary>
        public static PackageRequestWriteData SetGrayCoefficientEN(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, byte value, bool isBroadcast, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.GrayCoefficientENAddr, timeout, tag, isBroadcast,
                new[] { value }, userToken, handler);
        }

        public static PackageRequestReadData GetGrayCoefficientEN(string portName, byte scrAddr, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, scrAddr, senderIndex, portIndex, scanIndex, AddressMapping.GrayCoefficientENAddr, 1, timeout, tag, userToken, handler);
        }

        /// <summary>The card's self-test picture mode (the TestMode member's number).</summary>
        public static PackageRequestWriteData SetSelfTestMode(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, TestMode mode, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.SelfTestModeAddr, timeout, tag, isBroadcast,
                new[] { (byte)mode }, userToken, handler);
        }

        /// <summary>The colour the self-test picture shows (red, green, blue).</summary>
        public static PackageRequestWriteData SetScannerRGBColor(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte[] rgb, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.SelfTestRGBAddr, timeout, tag, isBroadcast, rgb, userToken, handler);
        }

        /// <summary>The self-test gray level of one colour (0 red, 1 green, 2 blue): two bytes, low first.</summary>
        public static PackageRequestWriteData SetScannerGrayScale(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte[] data, int colorType, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.SelfTestGrayAddr + (uint)(2 * ClampColor(colorType)), timeout, tag,
                isBroadcast, data, userToken, handler);
        }

        /// <summary>Bits 16-23 of the self-test gray level of one colour (22-bit gray).</summary>
        public static PackageRequestWriteData SetScanner22bitGrayScale(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte[] data, int colorType, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.SelfTest22BitGrayAddr + (uint)ClampColor(colorType), timeout, tag,
                isBroadcast, data, userToken, handler);
        }

        /// <summary>
        /// Turns correction on or off at the correction switch (bit 0), with the kind of correction
        /// in bits 1-2 and, when saveToFlash, bit 7 to store the switch too.
        /// </summary>
        public static PackageRequestWriteData SetCorrectionOn(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, bool isOn, CorrectType correctType, bool saveToFlash, object userToken, CompletePackageRequestEventHandler handler)
        {
            byte value = (byte)((isOn ? 0x01 : 0x00) | ((int)correctType << 1) | (saveToFlash ? 0x80 : 0x00));
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.Scanner_CorrectionOnAddr, timeout, tag, isBroadcast,
                new[] { value }, userToken, handler);
        }

        public static PackageRequestWriteData WriteScanerSdramToSlaveFlash(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, bool isBroadcast, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.SdramToFlashAddr, timeout, tag, isBroadcast,
                new byte[] { 1 }, userToken, handler);
        }

        /// <summary>Reads the card's work state byte (0 idle).</summary>
        public static PackageRequestReadData ReadScannerWorkState(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.ScannerWorkStateAddr, 1, timeout, tag, userToken, handler);
        }

        /// <summary>Reads the card's function list bitmap.</summary>
        public static PackageRequestReadData ReadScannerFunctionList(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.ScannerFunctionListAddr,
                AddressMapping.ScannerFunctionListOccupancy, timeout, tag, userToken, handler);
        }

        /// <summary>Writes a whole parameter image (or its first bytes).</summary>
        public static PackageRequestWriteData WriteScanBoardParameters(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler)
        {
            if (data != null && data.Length > AddressMapping.ScanBdParamOccupancy)
                Array.Resize(ref data, AddressMapping.ScanBdParamOccupancy);
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.ScanBdParamAddr, timeout, tag, isBroadcast, data, userToken, handler);
        }
        #endregion

        #region gamma tables (the red one from a file: TGProtocolParser.Controller.cs)
        public static PackageRequestWriteFile SetGreenGammaTable(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, string fileName, int offset, object userToken, CompletePackageRequestEventHandler handler, bool send22BitGamma = false)
        {
            return ScanWriteFile(portName, senderIndex, portIndex, scanIndex, AddressMapping.GreenGammaTableAddr, timeout, tag, isBroadcast,
                fileName, offset, userToken, handler, send22BitGamma);
        }

        public static PackageRequestWriteFile SetBlueGammaTable(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, string fileName, int offset, object userToken, CompletePackageRequestEventHandler handler, bool send22BitGamma = false)
        {
            return ScanWriteFile(portName, senderIndex, portIndex, scanIndex, AddressMapping.BlueGammaTableAddr, timeout, tag, isBroadcast,
                fileName, offset, userToken, handler, send22BitGamma);
        }

        public static PackageRequestWriteFile SetExtendRedGammaTable(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, string fileName, int offset, object userToken, CompletePackageRequestEventHandler handler, bool send22BitGamma = false)
        {
            return ScanWriteFile(portName, senderIndex, portIndex, scanIndex, AddressMapping.ExtendRedGammaTableAddr, timeout, tag, isBroadcast,
                fileName, offset, userToken, handler, send22BitGamma);
        }

        public static PackageRequestWriteFile SetExtendGreenGammaTable(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, string fileName, int offset, object userToken, CompletePackageRequestEventHandler handler, bool send22BitGamma = false)
        {
            return ScanWriteFile(portName, senderIndex, portIndex, scanIndex, AddressMapping.ExtendGreenGammaTableAddr, timeout, tag, isBroadcast,
                fileName, offset, userToken, handler, send22BitGamma);
        }

        public static PackageRequestWriteFile SetExtendBlueGammaTable(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, string fileName, int offset, object userToken, CompletePackageRequestEventHandler handler, bool send22BitGamma = false)
        {
            return ScanWriteFile(portName, senderIndex, portIndex, scanIndex, AddressMapping.ExtendBlueGammaTableAddr, timeout, tag, isBroadcast,
                fileName, offset, userToken, handler, send22BitGamma);
        }

        /// <summary>The red table from memory; send22BitGamma marks it (reserved byte 1) as the 22-bit curve.</summary>
        public static PackageRequestWriteData SetRedGammaTableData(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler, bool send22BitGamma = false)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.RedGammaTableAddr, timeout, tag, isBroadcast,
                data, userToken, handler, (byte)(send22BitGamma ? 1 : 0));
        }

        /// <summary>Reads one of the six tables (0..2 red/green/blue, 3..5 their extended tables).</summary>
        public static PackageRequestReadData ReadGammaTable(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int table,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            uint[] addresses =
            {
                AddressMapping.RedGammaTableAddr, AddressMapping.GreenGammaTableAddr, AddressMapping.BlueGammaTableAddr,
                AddressMapping.ExtendRedGammaTableAddr, AddressMapping.ExtendGreenGammaTableAddr, AddressMapping.ExtendBlueGammaTableAddr
            };
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, addresses[Math.Max(0, Math.Min(5, table))],
                AddressMapping.RedGammaTableOccupancy, timeout, tag, userToken, handler);
        }
        #endregion

        #region colour management and fine gray
        /// <summary>Selects which block of the colour-management space the next read returns.</summary>
        public static PackageRequestWriteData SetReadColorCoef(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte block, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.ColorCoefReadSelectAddr, timeout, tag, isBroadcast,
                new[] { block }, userToken, handler);
        }

        public static PackageRequestReadData ReadColorManageCoefData(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.ColorManageCoefAddr,
                AddressMapping.ColorManageCoefOccupancy, timeout, tag, userToken, handler);
        }

        /// <summary>Writes the 256-byte colour-management block (coefficients, gamut points, tags).</summary>
        public static PackageRequestWriteData SetScanner_ColorManageCoefData(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler)
        {
            if (data != null && data.Length > AddressMapping.ColorManageCoefOccupancy)
                Array.Resize(ref data, AddressMapping.ColorManageCoefOccupancy);
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.ColorManageCoefAddr, timeout, tag, isBroadcast,
                data, userToken, handler);
        }

        /// <summary>The fine-gray coefficients of one colour (0 red, 1 green, 2 blue), up to 2048 bytes.</summary>
        public static PackageRequestWriteData SetScannerGrayScaleCoef(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte[] data, int colorType, object userToken, CompletePackageRequestEventHandler handler)
        {
            if (data != null && data.Length > AddressMapping.GrayScaleCoefOccupancy)
                Array.Resize(ref data, AddressMapping.GrayScaleCoefOccupancy);
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, GrayCoefAddress(colorType), timeout, tag, isBroadcast, data, userToken, handler);
        }

        public static PackageRequestReadData ReadScannerGrayScaleCoef(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, int colorType, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, GrayCoefAddress(colorType), AddressMapping.GrayScaleCoefOccupancy,
                timeout, tag, userToken, handler);
        }

        /// <summary>The fine-gray weights (magnitudes).</summary>
        public static PackageRequestWriteData SetMagnitudes(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, bool isBroadcast, byte[] data, object userToken, CompletePackageRequestEventHandler handler)
        {
            if (data != null && data.Length > AddressMapping.GrayMagnitudesOccupancy)
                Array.Resize(ref data, AddressMapping.GrayMagnitudesOccupancy);
            return ScanWrite(portName, senderIndex, portIndex, scanIndex, AddressMapping.GrayMagnitudesAddr, timeout, tag, isBroadcast, data, userToken, handler);
        }

        public static PackageRequestReadData ReadMagnitudes(string portName, byte senderIndex, byte portIndex, ushort scanIndex, int timeout,
            string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.GrayMagnitudesAddr,
                AddressMapping.GrayMagnitudesOccupancy, timeout, tag, userToken, handler);
        }

        private static uint GrayCoefAddress(int colorType)
        {
            return AddressMapping.GrayScaleCoefAddr + (uint)(ClampColor(colorType) * AddressMapping.GrayScaleCoefOccupancy);
        }

        private static int ClampColor(int colorType)
        {
            return Math.Max(0, Math.Min(2, colorType));
        }
        #endregion

        #region driver-chip registers
        /// <summary>The ICND2055 ("2200") register records.</summary>
        public static PackageRequestReadData Read2200RegisterData(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.Chip2200RegisterAddr,
                AddressMapping.Chip2200RegisterOccupancy, timeout, tag, userToken, handler);
        }

        public static PackageRequestReadData Read5359RegAddress(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, int length, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.Chip5359RegisterAddr, length, timeout, tag,
                userToken, handler);
        }

        public static PackageRequestReadData ReadScanner_MutiChipRamB(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, int length, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.MultiChipRamBAddr, length, timeout, tag,
                userToken, handler);
        }

        /// <summary>The bytes a multi-chip RAM B read returned; false when it returned none.</summary>
        public static bool ParseScanner_MutiChipRamB(PackageRequestReadData request, out byte[] data, out int dataLength)
        {
            data = null;
            dataLength = 0;
            if (request == null || request.Data == null)
                return false;
            dataLength = Math.Min(request.DataLength, request.Data.Length);
            data = new byte[dataLength];
            Array.Copy(request.Data, data, dataLength);
            return dataLength > 0;
        }

        /// <summary>The PM block of LS99xx driver chips.</summary>
        public static PackageRequestReadData ReadLS99xxPmData(string portName, byte senderIndex, byte portIndex, ushort scanIndex,
            int timeout, string tag, object userToken, CompletePackageRequestEventHandler handler)
        {
            return ScanRead(portName, PcAddress, senderIndex, portIndex, scanIndex, AddressMapping.LS99xxPmDataAddr,
                AddressMapping.LS99xxPmDataOccupancy, timeout, tag, userToken, handler);
        }
        #endregion
    }
}
