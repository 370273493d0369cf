// Stand-in for the maker's card property model (Nova.LCT.GigabitSystem.Common): the receiving-card
// (scan board) and sending-card parameters the project reads, edits and writes, the redundancy
// pairs and the driver-chip property classes.
using System;
using System.Collections.Generic;

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>The LED module the receiving card drives.</summary>
    [Serializable]
    public partial class StandardLedModuleProperty
    {
        public ChipType DriverChipType { get; set; }
        public ScanType ScanType { get; set; }
        public DecodeType DecType { get; set; }
        public DataDirectionType DataDirectType { get; set; }
        public OEPolarityType OEPolarity { get; set; }
        public ushort ModulePixelCols { get; set; }
        public ushort ModulePixelRows { get; set; }
        public byte DataGroup { get; set; }
        public ushort TotalPointInTable { get; set; }
        public byte[] DataGroupSequence { get; set; }
        public byte[] RowsCtrlByDataGroup { get; set; }
        public byte[] PointTableData { get; set; }
        public byte[] ScanABCDCode { get; set; }
        public byte[] RGBCode { get; set; }

        public StandardLedModuleProperty()
        {
            DataGroupSequence = new byte[32];
            RowsCtrlByDataGroup = new byte[32];
            PointTableData = new byte[1024];
            ScanABCDCode = new byte[32];
            RGBCode = new byte[4];
        }

        public StandardLedModuleProperty Clone()
        {
            var copy = (StandardLedModuleProperty)MemberwiseClone();
            copy.DataGroupSequence = (byte[])DataGroupSequence.Clone();
            copy.RowsCtrlByDataGroup = (byte[])RowsCtrlByDataGroup.Clone();
            copy.PointTableData = (byte[])PointTableData.Clone();
            copy.ScanABCDCode = (byte[])ScanABCDCode.Clone();
            copy.RGBCode = (byte[])RGBCode.Clone();
            return copy;
        }
    }

    /// <summary>Driver-chip specific settings; one subclass per chip family.</summary>
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(Chip2053ExtendPropety))]
    public partial class ChipBaseProperty
    {
        public ChipType ChipType { get; set; }

        public virtual ChipBaseProperty Clone()
        {
            return (ChipBaseProperty)MemberwiseClone();
        }
    }

    [Serializable]
    public partial class Chip2053ExtendPropety : ChipBaseProperty
    {
        public bool RAberrationOptimize { get; set; }
        public int RLowAshPitsImprove { get; set; }
    }

    /// <summary>The receiving card's parameters.</summary>
    [Serializable]
    public partial class ScanBoardProperty : ICloneable
    {
        public StandardLedModuleProperty StandardLedModuleProp { get; set; }
        public ChipBaseProperty ChipPropey { get; set; }
        public string ProgramVersion { get; set; }

        public ushort X { get; set; }
        public ushort Y { get; set; }
        public ushort Width { get; set; }
        public ushort Height { get; set; }
        public ushort ModuleCols { get; set; }
        public ushort ModuleRows { get; set; }
        public ModuleCascadeDiretion ModCascadeType { get; set; }
        public byte PhysicalDataGroupNum { get; set; }
        public byte LogicalDataGroupNum { get; set; }
        public ushort PointNumberPerDriver { get; set; }
        public bool IsIrRegular { get; set; }
        public byte DriverFucntion { get; set; }

        public byte GammaValue { get; set; }
        public byte Brightness { get; set; }
        public byte RedBright { get; set; }
        public byte GreenBright { get; set; }
        public byte BlueBright { get; set; }
        public byte VRedBright { get; set; }
        public float Max2053Gamma { get; set; }
        public byte[] RedGammaTable { get; set; }
        public ushort[] ColorMatrix { get; set; }

        public byte GrayDepth { get; set; }
        public GrayModeType GrayMode { get; set; }
        public GrayRealizeType GrayRealize { get; set; }
        public byte RefNumPerVs { get; set; }
        public bool IsLightFrom1stGray { get; set; }
        public GhostRemoveModeType GhostRemoveType { get; set; }
        public byte BlankUnitNumPerScan { get; set; }
        public byte RowChangePoint { get; set; }
        public bool ABCDRollOver { get; set; }
        public ushort GclkNumPerScan { get; set; }
        public byte LightTimeRatio { get; set; }
        public ushort ShiftUnitNum { get; set; }
        public ushort TotalUnitNum { get; set; }
        public ushort LightTime { get; set; }
        public byte DclkUnitCycle { get; set; }
        public byte DclkPhase { get; set; }
        public byte DclkHigh { get; set; }
        public byte CtrlEndPoint { get; set; }
        public byte DclkHighRatio { get; set; }
        public byte GCLKRate { get; set; }
        public byte GCLKPhase { get; set; }
        public byte GCLKDuty { get; set; }
        public byte SubFields { get; set; }
        public byte[] SubFieldPart { get; set; }
        public ushort TotalGclkUnitNumPerScan { get; set; }
        public bool Enable18BitModel { get; set; }

        public bool IsEnableCalibration { get; set; }
        public bool IsChromaCorrentionLowGray { get; set; }
        public byte CorrectionMode { get; set; }
        public CoefficientSourceType CoefSourceType { get; set; }
        public ShowTypeWhenPortDisconnected OfflineFrame { get; set; }
        public SmartSetMode SmartSetMode { get; set; }
        public byte LowGrayCompensation { get; set; }
        public LowGrayQueryMode LowGrayQuery { get; set; }
        public byte AddrExtend { get; set; }
        public bool TwentyDataGroupEnable { get; set; }
        public bool GroupSwapEnable { get; set; }
        public byte[] GroupSwapInfo { get; set; }

        public ScanBoardProperty()
        {
            StandardLedModuleProp = new StandardLedModuleProperty();
            ChipPropey = new ChipBaseProperty();
            RedGammaTable = new byte[512];
            ColorMatrix = new ushort[16];
            SubFieldPart = new byte[8];
            GroupSwapInfo = new byte[32];
        }

        /// <summary>
        /// The start of the receiving card's parameter block (AddressMapping.Scanner_ParameterAddr):
        /// gamma at 0 and brightness at 1..5 as AddressMapping gives them, then the module.
        /// </summary>
        public byte[] ToParameterBytes()
        {
            var data = new byte[33];
            data[1] = Brightness;
            data[2] = RedBright;
            data[3] = GreenBright;
            data[4] = BlueBright;
            data[5] = VRedBright;
            data[0] = GammaValue;
            data[7] = (byte)Max2053Gamma;
            data[8] = (byte)StandardLedModuleProp.DriverChipType;
            data[9] = (byte)StandardLedModuleProp.ScanType;
            data[10] = (byte)StandardLedModuleProp.DecType;
            data[11] = (byte)StandardLedModuleProp.DataDirectType;
            data[12] = (byte)StandardLedModuleProp.OEPolarity;
            data[13] = StandardLedModuleProp.DataGroup;
            BitConverter.GetBytes(StandardLedModuleProp.ModulePixelCols).CopyTo(data, 14);
            BitConverter.GetBytes(StandardLedModuleProp.ModulePixelRows).CopyTo(data, 16);
            BitConverter.GetBytes(Width).CopyTo(data, 18);
            BitConverter.GetBytes(Height).CopyTo(data, 20);
            data[22] = GrayDepth;
            data[23] = RefNumPerVs;
            data[24] = GCLKRate;
            data[25] = SubFields;
            data[26] = DriverFucntion;
            data[27] = (byte)GrayMode;
            data[28] = (byte)GrayRealize;
            data[31] = (byte)(Enable18BitModel ? 1 : 0);
            data[32] = (byte)(IsEnableCalibration ? 1 : 0);
            return data;
        }

        public void FromParameterBytes(byte[] data)
        {
            Brightness = data[1];
            RedBright = data[2];
            GreenBright = data[3];
            BlueBright = data[4];
            VRedBright = data[5];
            GammaValue = data[0];
            Max2053Gamma = data[7];
            StandardLedModuleProp.DriverChipType = (ChipType)data[8];
            StandardLedModuleProp.ScanType = (ScanType)data[9];
            StandardLedModuleProp.DecType = (DecodeType)data[10];
            StandardLedModuleProp.DataDirectType = (DataDirectionType)data[11];
            StandardLedModuleProp.OEPolarity = (OEPolarityType)data[12];
            StandardLedModuleProp.DataGroup = data[13];
            StandardLedModuleProp.ModulePixelCols = BitConverter.ToUInt16(data, 14);
            StandardLedModuleProp.ModulePixelRows = BitConverter.ToUInt16(data, 16);
            Width = BitConverter.ToUInt16(data, 18);
            Height = BitConverter.ToUInt16(data, 20);
            GrayDepth = data[22];
            RefNumPerVs = data[23];
            GCLKRate = data[24];
            SubFields = data[25];
            DriverFucntion = data[26];
            GrayMode = (GrayModeType)data[27];
            GrayRealize = (GrayRealizeType)data[28];
            Enable18BitModel = data[31] == 1;
            IsEnableCalibration = data[32] == 1;
        }

        /// <summary>The chip-property class that belongs to a driver chip.</summary>
        public static ChipBaseProperty GetChipPropeyByChipType(ChipType chipType)
        {
            ChipBaseProperty prop = chipType == ChipType.CHIP_2053 || chipType == ChipType.AM2053 || chipType == ChipType.GS2053
                ? new Chip2053ExtendPropety() : new ChipBaseProperty();
            prop.ChipType = chipType;
            return prop;
        }

        /// <summary>Copies every setting into another instance.</summary>
        public bool CopyTo(ScanBoardProperty target)
        {
            if (target == null)
            {
                return false;
            }
            var copy = (ScanBoardProperty)Clone();
            foreach (System.Reflection.PropertyInfo prop in typeof(ScanBoardProperty).GetProperties())
            {
                if (prop.CanWrite)
                {
                    prop.SetValue(target, prop.GetValue(copy));
                }
            }
            return true;
        }

        public object Clone()
        {
            var copy = (ScanBoardProperty)MemberwiseClone();
            copy.StandardLedModuleProp = StandardLedModuleProp.Clone();
            copy.ChipPropey = ChipPropey == null ? null : ChipPropey.Clone();
            copy.RedGammaTable = (byte[])RedGammaTable.Clone();
            copy.ColorMatrix = (ushort[])ColorMatrix.Clone();
            copy.SubFieldPart = (byte[])SubFieldPart.Clone();
            copy.GroupSwapInfo = (byte[])GroupSwapInfo.Clone();
            return copy;
        }
    }

    /// <summary>The sending card's parameters.</summary>
    [Serializable]
    public partial class SenderProperty
    {
        public string SN { get; set; }
        public int ModalID { get; set; }
        public ushort CompanyID { get; set; }
        public float FieldRate { get; set; }
        public byte AudioControl { get; set; }
        public byte DviSelect { get; set; }
        public HDEnableMode HDEnable { get; set; }
    }

    /// <summary>A backup pair: the slave port takes over the master port's cards.</summary>
    [Serializable]
    public partial class SenderRedundancyInfo : ICloneable
    {
        public byte MasterSenderIndex { get; set; }
        public byte MasterPortIndex { get; set; }
        public byte SlaveSenderIndex { get; set; }
        public byte SlavePortIndex { get; set; }

        public SenderRedundancyInfo()
        {
        }

        public SenderRedundancyInfo(byte masterSenderIndex, byte masterPortIndex, byte slaveSenderIndex, byte slavePortIndex)
        {
            MasterSenderIndex = masterSenderIndex;
            MasterPortIndex = masterPortIndex;
            SlaveSenderIndex = slaveSenderIndex;
            SlavePortIndex = slavePortIndex;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>Copies the four indexes into target, which must be a SenderRedundancyInfo.</summary>
        public void CopyTo(object obj)
        {
            var target = (SenderRedundancyInfo)obj;
            target.MasterSenderIndex = MasterSenderIndex;
            target.MasterPortIndex = MasterPortIndex;
            target.SlaveSenderIndex = SlaveSenderIndex;
            target.SlavePortIndex = SlavePortIndex;
        }
    }
}

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>A window of the controller program that follows the chosen language and font.</summary>
    public partial interface ILCTFunctionForm
    {
        bool UpdateLanguage(string langFileName, string proxyLangName);
        bool UpdateFont(System.Drawing.Font windowFont);
    }

    /// <summary>A whole-system configuration file (.scfg): receiving card, redundancy and screens.</summary>
    [Serializable]
    public partial class SystemParameterConfig
    {
        public ScanBoardProperty SacnBdProp { get; set; }
        public List<SenderRedundancyInfo> ReduInfoList { get; set; }
        /// <summary>The screens in SoftWareSpaceAnalyser's byte form.</summary>
        public byte[] ScreenCfgInfo { get; set; }
        public byte CaptureScreenFrame { get; set; }
        /// <summary>Per sending card: its index, then the sync and total-data bytes.</summary>
        public byte[] SyncVideoData { get; set; }
    }
}
