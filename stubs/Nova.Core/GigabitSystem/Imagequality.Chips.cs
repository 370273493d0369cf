// Stand-in for the maker's driver-chip library (Nova.LCT.GigabitSystem.ChipDataClass, .ChipMaker and
// the chip records in Nova.LCT.GigabitSystem.Common): the register sets of the driver chips the
// image-quality engine (ImagequalityEngine) reads back, and the per-chip gray-depth rules.
//
// The register sets of the ICND2055 / ICN2065 families come as 8-byte records, one per register:
// bytes 0-1 red, 2-3 green, 4-5 blue, 6-7 the V channel, little-endian. Within a channel the
// registers mean: 0 GCLK number, 1 refresh groups, 2 DCLKs per scan part, 3 GCLK P (bits 0-7),
// M (bits 8-11) and N (bits 12-15), 28 and 29 the channel gain (bits 0-5 of register 29), and
// 24-27 hold the dark-compensation (bit 1) and advanced-mode (bit 0) flags.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Nova.LCT.GigabitSystem.ChipDataClass.ChipInterface;

namespace Nova.LCT.GigabitSystem.ChipDataClass.ChipInterface
{
    /// <summary>A chip whose registers are read as one block from its own address.</summary>
    public interface ISpecialGroupRegistor
    {
        int SpecialDataLen { get; }
        uint SpecialRegisterAddr { get; }
        void FromSpecialGroupBytes(byte[] data);
        byte[] ToSpecialGroupBytes();
    }
}

namespace Nova.LCT.GigabitSystem.Common
{
    /// <summary>
    /// The engine's chip records derive from the card record's chip property; CopyTo copies one
    /// into another of the same kind.
    /// </summary>
    [XmlInclude(typeof(Chip2200ExtendProperty))]
    [XmlInclude(typeof(ChipICND2055RGBVExtendProperty))]
    [XmlInclude(typeof(ChipICN2065RGBVExtendProperty))]
    [XmlInclude(typeof(Chip5359RGBExtendProperty))]
    [XmlInclude(typeof(ChipGW6808ExtendProperty))]
    public partial class ChipBaseProperty
    {
        /// <summary>Copies this record into target when it is the same kind of record; false otherwise.</summary>
        public virtual bool CopyTo(ChipBaseProperty target)
        {
            if (target == null || target.GetType() != GetType())
                return false;
            target.ChipType = ChipType;
            return true;
        }
    }

    /// <summary>Chips whose registers are kept as a raw list (the "2200" register read).</summary>
    [Serializable]
    public class Chip2200ExtendProperty : ChipBaseProperty
    {
        private byte[] _registerList = new byte[0];

        /// <summary>The raw register bytes; setting them lets a chip record decode its channels.</summary>
        public byte[] RegisterList
        {
            get { return _registerList; }
            set
            {
                _registerList = value ?? new byte[0];
                OnRegisterListChanged(_registerList);
            }
        }

        protected virtual void OnRegisterListChanged(byte[] data)
        {
        }

        public override ChipBaseProperty Clone()
        {
            var copy = (Chip2200ExtendProperty)MemberwiseClone();
            copy._registerList = (byte[])_registerList.Clone();
            return copy;
        }

        public override bool CopyTo(ChipBaseProperty target)
        {
            var other = target as Chip2200ExtendProperty;
            if (other == null)
                return false;
            other._registerList = (byte[])_registerList.Clone();
            return true;
        }
    }

    /// <summary>One colour channel of a chip with a 16-bit register file.</summary>
    [Serializable]
    public class ChipRegisterChannelProperty : ICloneable
    {
        public const int RegGclkNum = 0;
        public const int RegGroupNum = 1;
        public const int RegDclkNum = 2;
        public const int RegGclkFreq = 3;
        public const int RegGainCoarse = 28;
        public const int RegGain = 29;

        private ushort[] _regValue;

        public ChipRegisterChannelProperty(int regLength)
        {
            _regValue = new ushort[regLength];
        }

        /// <summary>The channel's registers; a shorter array only replaces the first registers.</summary>
        public ushort[] RegValue
        {
            get { return _regValue; }
            set
            {
                if (value == null)
                    return;
                if (value.Length >= _regValue.Length)
                {
                    _regValue = (ushort[])value.Clone();
                }
                else
                {
                    Array.Copy(value, _regValue, value.Length);
                }
            }
        }

        /// <summary>Whether the advanced register set (beyond the basic ones) is used.</summary>
        public bool IsAdvancedMode { get; set; }
        public bool FineTuningTheFirstSweepDarkCompensationEnable { get; set; }
        /// <summary>The channel gain as last converted from (or to) register 29.</summary>
        public ushort Gain { get; set; }

        public int GclkNum { get { return Reg(RegGclkNum); } }
        public byte Group_Num { get { return (byte)Reg(RegGroupNum); } }
        public int DclkNumPerScanRegPart { get { return Reg(RegDclkNum); } }
        public int GclkFreqP { get { return Reg(RegGclkFreq) & 0xFF; } }
        public int GclkFreqM { get { return (Reg(RegGclkFreq) >> 8) & 0x0F; } }
        public int GclkFreqN { get { return (Reg(RegGclkFreq) >> 12) & 0x0F; } }
        public ushort TwentyEightRegValue { get { return (ushort)Reg(RegGainCoarse); } }
        public ushort TwentyNineRegValue { get { return (ushort)Reg(RegGain); } }

        /// <summary>
        /// Converts between register 29 and the gain (its bits 0-5): toGain reads the gain out of
        /// regValue; otherwise the gain is put into regValue (other bits kept) and the register
        /// file updated.
        /// </summary>
        public void TwentyEightRegValueConvert(bool toGain, ref ushort regValue, ref ushort gain)
        {
            if (toGain)
            {
                gain = (ushort)(regValue & 0x3F);
            }
            else
            {
                regValue = (ushort)((regValue & ~0x3F) | (gain & 0x3F));
                if (_regValue.Length > RegGain)
                    _regValue[RegGain] = regValue;
            }
        }

        private int Reg(int index)
        {
            return index < _regValue.Length ? _regValue[index] : 0;
        }

        public object Clone()
        {
            var copy = (ChipRegisterChannelProperty)MemberwiseClone();
            copy._regValue = (ushort[])_regValue.Clone();
            return copy;
        }
    }

    [Serializable]
    public class ChipICND2055ExtendProperty : ChipRegisterChannelProperty
    {
        public const int RegLength = 32;

        public ChipICND2055ExtendProperty() : base(RegLength)
        {
        }
    }

    [Serializable]
    public class ChipICN2065ExtendProperty : ChipRegisterChannelProperty
    {
        public const int RegLength = 32;

        public ChipICN2065ExtendProperty() : base(RegLength)
        {
        }
    }

    /// <summary>Decodes the interleaved RGBV register records (see the top of this file).</summary>
    internal static class RgbvRecords
    {
        public static void Decode(byte[] data, int regLength, ChipRegisterChannelProperty red, ChipRegisterChannelProperty green,
            ChipRegisterChannelProperty blue, ChipRegisterChannelProperty v)
        {
            if (data == null)
                return;
            int count = Math.Min(regLength, data.Length / 8);
            var channels = new[] { red, green, blue, v };
            for (int c = 0; c < 4; c++)
            {
                var regs = new ushort[count];
                for (int i = 0; i < count; i++)
                    regs[i] = (ushort)(data[i * 8 + c * 2] | (data[i * 8 + c * 2 + 1] << 8));
                channels[c].RegValue = regs;
                ushort reg29 = channels[c].TwentyNineRegValue;
                ushort gain = 0;
                channels[c].TwentyEightRegValueConvert(true, ref reg29, ref gain);
                channels[c].Gain = gain;
            }
            // The flag bytes sit in the V slots of records 24 to 27.
            if (data.Length > 222)
            {
                red.FineTuningTheFirstSweepDarkCompensationEnable = (data[198] & 0x02) != 0;
                green.FineTuningTheFirstSweepDarkCompensationEnable = (data[206] & 0x02) != 0;
                blue.FineTuningTheFirstSweepDarkCompensationEnable = (data[214] & 0x02) != 0;
                bool advanced = (data[222] & 0x01) != 0;
                red.IsAdvancedMode = green.IsAdvancedMode = blue.IsAdvancedMode = v.IsAdvancedMode = advanced;
            }
        }

        public static byte[] Encode(int regLength, ChipRegisterChannelProperty red, ChipRegisterChannelProperty green,
            ChipRegisterChannelProperty blue, ChipRegisterChannelProperty v)
        {
            var data = new byte[regLength * 8];
            var channels = new[] { red, green, blue, v };
            for (int c = 0; c < 4; c++)
            {
                ushort[] regs = channels[c].RegValue;
                for (int i = 0; i < Math.Min(regLength, regs.Length); i++)
                {
                    data[i * 8 + c * 2] = (byte)regs[i];
                    data[i * 8 + c * 2 + 1] = (byte)(regs[i] >> 8);
                }
            }
            return data;
        }
    }

    /// <summary>ICND2055 modules: red, green, blue and V register files, read with the "2200" register read.</summary>
    [Serializable]
    public class ChipICND2055RGBVExtendProperty : Chip2200ExtendProperty
    {
        public ChipICND2055ExtendProperty RedProperty { get; set; } = new ChipICND2055ExtendProperty();
        public ChipICND2055ExtendProperty GreenProperty { get; set; } = new ChipICND2055ExtendProperty();
        public ChipICND2055ExtendProperty BlueProperty { get; set; } = new ChipICND2055ExtendProperty();
        public ChipICND2055ExtendProperty VRedProperty { get; set; } = new ChipICND2055ExtendProperty();

        protected override void OnRegisterListChanged(byte[] data)
        {
            RgbvRecords.Decode(data, ChipICND2055ExtendProperty.RegLength, RedProperty, GreenProperty, BlueProperty, VRedProperty);
        }

        public override ChipBaseProperty Clone()
        {
            var copy = (ChipICND2055RGBVExtendProperty)base.Clone();
            copy.RedProperty = (ChipICND2055ExtendProperty)RedProperty.Clone();
            copy.GreenProperty = (ChipICND2055ExtendProperty)GreenProperty.Clone();
            copy.BlueProperty = (ChipICND2055ExtendProperty)BlueProperty.Clone();
            copy.VRedProperty = (ChipICND2055ExtendProperty)VRedProperty.Clone();
            return copy;
        }

        public override bool CopyTo(ChipBaseProperty target)
        {
            var other = target as ChipICND2055RGBVExtendProperty;
            if (other == null || !base.CopyTo(target))
                return false;
            other.RedProperty = (ChipICND2055ExtendProperty)RedProperty.Clone();
            other.GreenProperty = (ChipICND2055ExtendProperty)GreenProperty.Clone();
            other.BlueProperty = (ChipICND2055ExtendProperty)BlueProperty.Clone();
            other.VRedProperty = (ChipICND2055ExtendProperty)VRedProperty.Clone();
            return true;
        }
    }

    /// <summary>ICN2065 modules: the same RGBV record layout, read as a special register group.</summary>
    [Serializable]
    public class ChipICN2065RGBVExtendProperty : ChipBaseProperty, ISpecialGroupRegistor
    {
        public const uint RegisterAddress = 0x04010000;

        public ChipICN2065ExtendProperty RedProperty { get; set; } = new ChipICN2065ExtendProperty();
        public ChipICN2065ExtendProperty GreenProperty { get; set; } = new ChipICN2065ExtendProperty();
        public ChipICN2065ExtendProperty BlueProperty { get; set; } = new ChipICN2065ExtendProperty();
        public ChipICN2065ExtendProperty VRedProperty { get; set; } = new ChipICN2065ExtendProperty();

        public int SpecialDataLen { get { return ChipICN2065ExtendProperty.RegLength * 8; } }
        public uint SpecialRegisterAddr { get { return RegisterAddress; } }

        public void FromSpecialGroupBytes(byte[] data)
        {
            RgbvRecords.Decode(data, ChipICN2065ExtendProperty.RegLength, RedProperty, GreenProperty, BlueProperty, VRedProperty);
        }

        public byte[] ToSpecialGroupBytes()
        {
            return RgbvRecords.Encode(ChipICN2065ExtendProperty.RegLength, RedProperty, GreenProperty, BlueProperty, VRedProperty);
        }

        public override ChipBaseProperty Clone()
        {
            var copy = (ChipICN2065RGBVExtendProperty)MemberwiseClone();
            copy.RedProperty = (ChipICN2065ExtendProperty)RedProperty.Clone();
            copy.GreenProperty = (ChipICN2065ExtendProperty)GreenProperty.Clone();
            copy.BlueProperty = (ChipICN2065ExtendProperty)BlueProperty.Clone();
            copy.VRedProperty = (ChipICN2065ExtendProperty)VRedProperty.Clone();
            return copy;
        }

        public override bool CopyTo(ChipBaseProperty target)
        {
            var other = target as ChipICN2065RGBVExtendProperty;
            if (other == null)
                return false;
            other.FromSpecialGroupBytes(ToSpecialGroupBytes());
            return true;
        }
    }

    /// <summary>MBI5359 modules: nine 16-bit configuration registers per colour.</summary>
    [Serializable]
    public class Chip5359RGBExtendProperty : ChipBaseProperty
    {
        public const int RegCount = 9;

        public ushort[] RedRegisters { get; set; } = new ushort[RegCount];
        public ushort[] GreenRegisters { get; set; } = new ushort[RegCount];
        public ushort[] BlueRegisters { get; set; } = new ushort[RegCount];

        public override ChipBaseProperty Clone()
        {
            var copy = new Chip5359RGBExtendProperty();
            CopyTo(copy);
            return copy;
        }

        public override bool CopyTo(ChipBaseProperty target)
        {
            var other = target as Chip5359RGBExtendProperty;
            if (other == null)
                return false;
            other.RedRegisters = (ushort[])RedRegisters.Clone();
            other.GreenRegisters = (ushort[])GreenRegisters.Clone();
            other.BlueRegisters = (ushort[])BlueRegisters.Clone();
            return true;
        }
    }

    /// <summary>
    /// Decodes the 54 bytes read from an MBI5359 card (red, green, blue: nine little-endian
    /// registers each) into a copy of the chip record and of the card properties; register 0 of
    /// each colour is its gain (bits 0-7) and register 1 of red the GCLK number.
    /// </summary>
    public class ChipMBI5359RegistorConfig
    {
        public const int DataLength = 3 * Chip5359RGBExtendProperty.RegCount * 2;

        public Chip5359RGBExtendProperty ExtendProperty { get; private set; }
        public ScanBoardProperty ScanBdPrpperty { get; private set; }

        public ChipMBI5359RegistorConfig(Chip5359RGBExtendProperty extendProperty, ScanBoardProperty scanBdProperty)
        {
            ExtendProperty = extendProperty == null ? new Chip5359RGBExtendProperty() : (Chip5359RGBExtendProperty)extendProperty.Clone();
            ScanBdPrpperty = scanBdProperty == null ? new ScanBoardProperty() : (ScanBoardProperty)scanBdProperty.Clone();
        }

        public bool FromBytes(byte[] data)
        {
            if (data == null || data.Length < DataLength)
                return false;
            ushort[][] colours = { ExtendProperty.RedRegisters, ExtendProperty.GreenRegisters, ExtendProperty.BlueRegisters };
            for (int c = 0; c < 3; c++)
            {
                for (int i = 0; i < Chip5359RGBExtendProperty.RegCount; i++)
                {
                    int at = (c * Chip5359RGBExtendProperty.RegCount + i) * 2;
                    colours[c][i] = (ushort)(data[at] | (data[at + 1] << 8));
                }
            }
            ScanBdPrpperty.RedGain = (ushort)(ExtendProperty.RedRegisters[0] & 0xFF);
            ScanBdPrpperty.GreenGain = (ushort)(ExtendProperty.GreenRegisters[0] & 0xFF);
            ScanBdPrpperty.BlueGain = (ushort)(ExtendProperty.BlueRegisters[0] & 0xFF);
            ScanBdPrpperty.GclkNumFor2055 = ExtendProperty.RedRegisters[1];
            return true;
        }

        public byte[] ToBytes()
        {
            var data = new byte[DataLength];
            ushort[][] colours = { ExtendProperty.RedRegisters, ExtendProperty.GreenRegisters, ExtendProperty.BlueRegisters };
            for (int c = 0; c < 3; c++)
            {
                for (int i = 0; i < Chip5359RGBExtendProperty.RegCount; i++)
                {
                    int at = (c * Chip5359RGBExtendProperty.RegCount + i) * 2;
                    data[at] = (byte)colours[c][i];
                    data[at + 1] = (byte)(colours[c][i] >> 8);
                }
            }
            return data;
        }
    }

    /// <summary>GW6808 modules: 32 configuration bytes (the "multi-chip RAM B" read).</summary>
    [Serializable]
    public class ChipGW6808ExtendProperty : ChipBaseProperty
    {
        public byte ConfigValue1 { get; set; }
        public byte ConfigValue2 { get; set; }
        public byte ConfigValue3 { get; set; }
        public byte ConfigValue4 { get; set; }
        public byte ConfigValue5 { get; set; }
        public byte ConfigValue6 { get; set; }
        public byte ConfigValue7 { get; set; }
        public byte ConfigValue8 { get; set; }
        public byte ConfigValue9 { get; set; }
        public byte ConfigValue10 { get; set; }
        public byte ConfigValue11 { get; set; }
        public byte ConfigValue12 { get; set; }
        public byte ConfigValue13 { get; set; }
        public byte ConfigValue14 { get; set; }
        public byte ConfigValue15 { get; set; }
        public byte ConfigValue16 { get; set; }
        public byte ConfigValue17 { get; set; }
        public byte ConfigValue18 { get; set; }
        public byte ConfigValue19 { get; set; }
        public byte ConfigValue20 { get; set; }
        public byte ConfigValue21 { get; set; }
        public byte ConfigValue22 { get; set; }
        public byte ConfigValue23 { get; set; }
        public byte ConfigValue24 { get; set; }
        public byte ConfigValue25 { get; set; }
        public byte ConfigValue26 { get; set; }
        public byte ConfigValue27 { get; set; }
        public byte ConfigValue28 { get; set; }
        public byte ConfigValue29 { get; set; }
        public byte ConfigValue30 { get; set; }
        public byte ConfigValue31 { get; set; }
        public byte ConfigValue32 { get; set; }
        /// <summary>The whole block as read.</summary>
        public byte[] ConfigArray { get; set; } = new byte[32];

        public override ChipBaseProperty Clone()
        {
            var copy = (ChipGW6808ExtendProperty)MemberwiseClone();
            copy.ConfigArray = ConfigArray == null ? null : (byte[])ConfigArray.Clone();
            return copy;
        }

        public override bool CopyTo(ChipBaseProperty target)
        {
            var other = target as ChipGW6808ExtendProperty;
            if (other == null)
                return false;
            foreach (var property in typeof(ChipGW6808ExtendProperty).GetProperties())
            {
                if (property.CanWrite)
                    property.SetValue(other, property.GetValue(this, null), null);
            }
            other.ConfigArray = ConfigArray == null ? null : (byte[])ConfigArray.Clone();
            return true;
        }
    }
}

namespace Nova.LCT.GigabitSystem.ChipDataClass.ChipCommonData
{
    using Nova.LCT.GigabitSystem.Common;

    /// <summary>
    /// A PWM chip's timing rule (the refreshes per frame, as for the ICN2053) plus the gray depth
    /// it reaches: the chip's native depth, less one bit for every doubling of the field rate
    /// above 60 Hz (the PWM engine then has half the time per frame).
    /// </summary>
    public class ChipScanBoardCapability : ScannerCapabilityICN2053
    {
        public byte NativeGrayDepth { get; private set; }

        public ChipScanBoardCapability(byte nativeGrayDepth)
        {
            NativeGrayDepth = nativeGrayDepth;
        }

        public override void UpdateParameters(ScanBoardProperty scanBoardProp, float fieldRate)
        {
            if (scanBoardProp == null)
                return;
            base.UpdateParameters(scanBoardProp, fieldRate);
            int depth = NativeGrayDepth;
            double rate = fieldRate <= 0 ? 60 : fieldRate;
            while (rate > 60 * 1.5 && depth > 9)
            {
                rate /= 2;
                depth--;
            }
            scanBoardProp.GrayDepth = (byte)depth;
        }
    }

    /// <summary>What the suite knows of one driver chip.</summary>
    public class ChipInfoBase
    {
        public ChipType ChipType { get; private set; }
        public string Name { get; private set; }
        /// <summary>The chip's timing and gray-depth rule; null when the standard rule (ScanBoardCapabilityFactory) applies.</summary>
        public IScanBoardCapability ScanBdCap { get; private set; }

        public ChipInfoBase(ChipType chipType, IScanBoardCapability capability)
        {
            ChipType = chipType;
            Name = chipType.ToString();
            ScanBdCap = capability;
        }
    }
}

namespace Nova.LCT.GigabitSystem.ChipMaker
{
    using Nova.LCT.GigabitSystem.ChipDataClass.ChipCommonData;
    using Nova.LCT.GigabitSystem.Common;

    /// <summary>The chip table: chips with their own PWM engine and the depth it realises.</summary>
    public static partial class ChipDataMaker
    {
        private static readonly Dictionary<ChipType, byte> NativeDepths = new Dictionary<ChipType, byte>
        {
            { ChipType.ICND2055, 16 }, { ChipType.ICND2153, 16 }, { ChipType.ICN2065, 16 }, { ChipType.ICN2137, 16 },
            { ChipType.ND2151, 16 }, { ChipType.ND2153, 16 }, { ChipType.ChipW5359, 16 }, { ChipType.GW6808, 16 },
            { ChipType.MBI5124, 14 }, { ChipType.SM16235, 14 }, { ChipType.SM16236, 16 }, { ChipType.SM16238, 16 },
            { ChipType.GS2053, 14 }, { ChipType.GS8508, 14 }, { ChipType.GS32508, 16 }, { ChipType.GS9922, 16 },
            { ChipType.AM2053, 16 }, { ChipType.AM2055, 16 }, { ChipType.LS9926, 16 }, { ChipType.LS9929, 16 },
            { ChipType.LS9930, 16 }, { ChipType.LS9935, 16 }, { ChipType.FP9830, 16 }, { ChipType.UCS7241, 16 }
        };

        /// <summary>The chip's record, or null for chips the table does not list (plain shift registers).</summary>
        public static ChipInfoBase GetChipInfo(ChipType chipType)
        {
            byte depth;
            if (!NativeDepths.TryGetValue(chipType, out depth))
                return null;
            return new ChipInfoBase(chipType, new ChipScanBoardCapability(depth));
        }
    }
}
