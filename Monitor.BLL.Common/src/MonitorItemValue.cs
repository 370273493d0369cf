/*
 * Defines the monitored readings of sender cards, scan boards and monitor extension cards as
 * MonitorItem subclasses. Each one passes its SystemMonitorType to the base constructor and marks
 * the judged property with RuleProperty attributes that pair an alarm level with an operator and a
 * limit. Numeric readings are wrapped in VoltageValue, TemperatureValue, HumidityValue and
 * FanSpeedValues, whose overloaded operators compare a reading with a bool or a plain number. For
 * the first three wrappers, an invalid reading fails every > and < comparison. Rules using
 * Operator.Custom name a verify method on the same class through CustomVerifyName, and that method
 * returns whether its level applies. FanSpeedValues comparisons also rebuild its per-fan
 * AlarmLevels list, so the list reflects only the most recent comparison.
 */
using Monitor.Rule;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Monitor.BLL.Common
{
    /// <summary>
    /// Voltage reading with a validity flag. Its operators let a voltage be tested against a bool
    /// (the flag) or a number (the value with a 0.01 margin). The number operators return false
    /// whenever the reading is not valid.
    /// </summary>
    public class VoltageValue
    {
        private float _Value = 0;
        public float Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        /// <summary>
        /// Starts as false, so a new reading counts as invalid until a caller sets IsValid
        /// explicitly.
        /// </summary>
        private bool _IsValid = false;
        public bool IsValid
        {
            get { return _IsValid; }
            set { _IsValid = value; }
        }

        /// <summary>
        /// Compares the IsValid flag, not the value, with the given bool. For example, v == false
        /// is true exactly when the reading is invalid. A null v1 throws NullReferenceException
        /// because IsValid is read directly.
        /// </summary>
        public static bool operator ==(VoltageValue v1, bool isvalid)
        {
            if (v1.IsValid == isvalid)
                return true;
            return false;
        }

        public static bool operator !=(VoltageValue v1, bool isvalid)
        {
            return !(v1 == isvalid);
        }

        /// <summary>
        /// Returns true only if the value exceeds v2 by more than 0.01. For example, 5.0 &gt;
        /// 4.995f gives 0.005, which is not above 0.01, so the result is false. C# requires each
        /// &gt; overload to have a matching &lt; overload, which is why they come in pairs.
        /// </summary>
        public static bool operator >(VoltageValue v1, float v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        /// <summary>
        /// Returns true when the value is below v2 + 0.01, so a reading slightly above the limit
        /// still counts as less. For example, with 8.005 &lt; 8.0f the difference is 0.005, which
        /// is under 0.01, so the result is true.
        /// </summary>
        public static bool operator <(VoltageValue v1, float v2)
        {
            if (!v1.IsValid)
                return false;
            
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        /// <summary>
        /// Same margin test with a double limit. Value is widened to double before the subtraction,
        /// so a float limit and a double limit can give slightly different results near the edge.
        /// </summary>
        public static bool operator >(VoltageValue v1, double v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(VoltageValue v1, double v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        /// <summary>
        /// The long limit is converted to float for the subtraction. Beyond that, the test matches
        /// the float overload.
        /// </summary>
        public static bool operator >(VoltageValue v1, long v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(VoltageValue v1, long v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        /// <summary>
        /// Uses the object identity hash, which matches Equals, since Equals also ends up comparing
        /// references.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A null argument or an object of another type returns false. Otherwise the two objects
        /// are compared by reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (!(obj is VoltageValue))
                return false;

            // Both sides are VoltageValue and no (VoltageValue, VoltageValue) operator exists, so
            // this == is reference equality. Two readings with equal Value and IsValid are still
            // unequal unless they are the same instance.
            return (obj as VoltageValue) == this;
        }
    }

    /// <summary>
    /// Temperature reading with the same flag-plus-value operators as VoltageValue, plus int and
    /// short limit overloads. A reading of 80.005 therefore still counts as &lt; 80, and -19.995 is
    /// not &gt; -20.
    /// </summary>
    public class TemperatureValue
    {
        private float _Value = 0;
        public float Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        private bool _IsValid = false;
        public bool IsValid
        {
            get { return _IsValid; }
            set { _IsValid = value; }
        }

        public static bool operator ==(TemperatureValue v1, bool isvalid)
        {
            if (v1.IsValid == isvalid)
                return true;
            return false;
        }

        public static bool operator !=(TemperatureValue v1, bool isvalid)
        {
            return !(v1 == isvalid);
        }

        public static bool operator >(TemperatureValue v1, float v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(TemperatureValue v1, float v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        public static bool operator >(TemperatureValue v1, double v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(TemperatureValue v1, double v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        public static bool operator >(TemperatureValue v1, long v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(TemperatureValue v1, long v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        /// <summary>
        /// The int limit is converted to float before the 0.01 margin test, exactly as in the long
        /// overload.
        /// </summary>
        public static bool operator >(TemperatureValue v1, int v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(TemperatureValue v1, int v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        /// <summary>
        /// The short limit is promoted to float. Example: value 61 against 60 gives a difference of
        /// 1, which is above 0.01, so the result is true.
        /// </summary>
        public static bool operator >(TemperatureValue v1, short v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(TemperatureValue v1, short v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// As in VoltageValue, this resolves to reference equality, because no operator takes two
        /// TemperatureValue operands.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (!(obj is TemperatureValue))
                return false;

            return (obj as TemperatureValue) == this;
        }
    }

    /// <summary>
    /// Humidity reading that mirrors TemperatureValue operator for operator. In this code only its
    /// validity is ruled on, by the Error rules of ScanBDDumidity and MonitorExCardHumidity.
    /// </summary>
    public class HumidityValue
    {
        private float _Value = 0;
        public float Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        private bool _IsValid = false;
        public bool IsValid
        {
            get { return _IsValid; }
            set { _IsValid = value; }
        }

        public static bool operator ==(HumidityValue v1, bool isvalid)
        {
            if (v1.IsValid == isvalid)
                return true;
            return false;
        }

        public static bool operator !=(HumidityValue v1, bool isvalid)
        {
            return !(v1 == isvalid);
        }

        public static bool operator >(HumidityValue v1, float v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(HumidityValue v1, float v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        public static bool operator >(HumidityValue v1, double v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(HumidityValue v1, double v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        public static bool operator >(HumidityValue v1, long v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(HumidityValue v1, long v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        public static bool operator >(HumidityValue v1, int v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(HumidityValue v1, int v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        public static bool operator >(HumidityValue v1, short v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 > 0.01)
                return true;
            return false;
        }

        public static bool operator <(HumidityValue v1, short v2)
        {
            if (!v1.IsValid)
                return false;
            if (v1.Value - v2 < 0.01)
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Resolves to reference equality for the same reason as in the other reading types.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (!(obj is HumidityValue))
                return false;

            return (obj as HumidityValue) == this;
        }
    }

    /// <summary>
    /// DVI link state of a sender. IsValid carries two rules with DefineValue true: a Default_False
    /// rule at Error level and a Default_True rule at Normal level. The link flag alone therefore
    /// selects between the two levels.
    /// </summary>
    public class DVIStateValue : MonitorItem
    {
        public DVIStateValue() : base(SystemMonitorType.SenderDVIState)
        {
        }

        public DVIType DviType { get; set; }

        /// <summary>
        /// Dvi link is ok
        /// </summary>
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Default_False, DefineValue = true)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Default_True, DefineValue = true)]
        public bool IsValid { get; set; }
        /// <summary>
        /// Carries no RuleProperty, so it is stored with the item but no rule on this class refers
        /// to it.
        /// </summary>
        public int DVIRate { get; set; }
    }

    /// <summary>
    /// Sender work state. Every CustomVerifyName string names a public method of this class that
    /// takes the property's type, so renaming a method means changing the string as well.
    /// </summary>
    public class SenderWorkState : MonitorItem
    {
        public SenderWorkState() : base(SystemMonitorType.SenderWorkStatus)
        {
        }

        /// <summary>
        /// VerifyError and VerifyNormal are exact complements: any state other than OK is an Error,
        /// and OK is Normal.
        /// </summary>
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyError")]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyNormal")]
        public DeviceWorkStateType WorkState { get; set; }

        public bool VerifyNormal(DeviceWorkStateType obj)
        {
            return obj == DeviceWorkStateType.OK;
        }

        public bool VerifyError(DeviceWorkStateType obj)
        {
            return obj != DeviceWorkStateType.OK;
        }

        /// <summary>
        /// Carries no RuleProperty, so it is data only.
        /// </summary>
        public UInt16 ModelID { get; set; }
    }

    /// <summary>
    /// Sender supply voltage. An invalid reading is an Error, and the Normal rules bound the value
    /// from both sides.
    /// </summary>
    public class SenderVoltage : MonitorItem
    {
        public SenderVoltage() : base(SystemMonitorType.SenderVoltage)
        {
        }

        /// <summary>
        /// With VoltageValue's operators, 2.005 is not &gt; 2.0 because the difference is only
        /// 0.005. However, 8.005 still counts as &lt; 8.0, so the Normal band is effectively just
        /// above 2.01 up to just under 8.01.
        /// </summary>
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Default_True, DefineValue = false)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Default_GreaterThan, DefineValue = 2.0f)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Default_LessThan, DefineValue = 8.0f)]
        public VoltageValue Value { get; set; }
    }

    /// <summary>
    /// Sender temperature. It uses the same pattern as SenderVoltage, with Normal limits of -20 and
    /// 80.
    /// </summary>
    public class SenderTemperature : MonitorItem
    {
        public SenderTemperature() : base(SystemMonitorType.SenderTemperature)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Default_True, DefineValue = false)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Default_GreaterThan, DefineValue = -20f)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Default_LessThan, DefineValue = 80f)]
        public TemperatureValue Value { get; set; }
    }

    /// <summary>
    /// Sender port link states, one entry per port in list order.
    /// </summary>
    public class SenderPortLink : MonitorItem
    {
        public SenderPortLink() : base(SystemMonitorType.SenderPortLinkState)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyError")]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyNormal")]
        public List<PortLinkState> PortLinks { get; set; }

        /// <summary>
        /// Normal when no port is LinkOff. An empty list gives true, because Any on an empty list
        /// is false. A null list throws ArgumentNullException from Enumerable.Any.
        /// </summary>
        public bool VerifyNormal(List<PortLinkState> obj)
        {
            return !obj.Any(a => a == PortLinkState.LinkOff);
        }

        /// <summary>
        /// Error when at least one port is LinkOff. For example, [LinkOff, another state] gives
        /// true here and false in VerifyNormal, so the two methods never agree.
        /// </summary>
        public bool VerifyError(List<PortLinkState> obj)
        {
            return obj.Any(a => a == PortLinkState.LinkOff);
        }
    }

    /// <summary>
    /// Sender port redundancy states. The Normal and Warning rules can both hold at once, because
    /// any list that satisfies All also satisfies Any whenever it has at least one entry.
    /// </summary>
    public class SenderReduState : MonitorItem
    {
        public SenderReduState() : base(SystemMonitorType.SenderPortReduState)
        {
        }

        /// <summary>
        /// 判断端口接线模式规则所对应操作符
        /// </summary>
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyNormal")]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Warning, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyWarning")]
        public List<ReduState> ReduStates { get; set; }

        /// <summary>
        /// 判断接在端口1\2都是备份线
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool VerifyNormal(List<ReduState> obj)
        {
            // All is true for an empty list, so an empty list counts as Normal. A null list throws
            // ArgumentNullException.
            return obj.All(a => a == ReduState.IsRedu);
        }

        /// <summary>
        /// 判断接在端口1\2其中之一是备份线
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool VerifyWarning(List<ReduState> obj)
        {
            // Example: [IsRedu, another state] gives true here and false in VerifyNormal, while
            // [IsRedu, IsRedu] makes both methods true. An empty list gives false.
            return obj.Any(a => a == ReduState.IsRedu);
        }
    }

    /// <summary>
    /// Version strings with no RuleProperty, so no alarm level is derived from this item in this
    /// code.
    /// </summary>
    public class SenderVersion : MonitorItem
    {
        public SenderVersion() : base(SystemMonitorType.SenderHardwareVersion)
        {
        }

        public string FirmwareVersion { get; set; }

        public string HardwareVersion { get; set; }
    }

    /// <summary>
    /// Input source name, held as plain text with no rule attached.
    /// </summary>
    public class SenderInputSource : MonitorItem
    {
        public SenderInputSource() : base(SystemMonitorType.SenderInputSource)
        {
        }

        public string InputSource { get; set; }
    }

    /// <summary>
    /// PCB version number, with no rule attached.
    /// </summary>
    public class SenderPCBVersion : MonitorItem
    {
        public SenderPCBVersion() : base(SystemMonitorType.SenderPCBVersion)
        {
        }

        public int Version { get; set; }
    }

    /// <summary>
    /// Scan board work state. Its rules are the same complementary OK versus non-OK pair used by
    /// SenderWorkState.
    /// </summary>
    public class ScanBDWorkState : MonitorItem
    {
        public ScanBDWorkState() : base(SystemMonitorType.ScanBDWorkStatus)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyError")]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyNormal")]
        public DeviceWorkStateType WorkState { get; set; }

        public bool VerifyNormal(DeviceWorkStateType obj)
        {
            return obj == DeviceWorkStateType.OK;
        }

        public bool VerifyError(DeviceWorkStateType obj)
        {
            return obj != DeviceWorkStateType.OK;
        }
    }

    /// <summary>
    /// Scan board voltage. The Warning rules pair a LessThan 3.8 limit with a GreaterThan 3.4
    /// limit, which marks a band just above the Error floor of 3.4.
    /// </summary>
    public class ScamBDWorkVoltage : MonitorItem
    {
        public ScamBDWorkVoltage() : base(SystemMonitorType.ScanBDVoltage)
        {
        }

        /// <summary>
        /// Error rules joined with Or. The validity check and each voltage limit can each raise the
        /// Error on its own.
        /// </summary>
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Default_True, DefineValue = false, RulesOperator = RulesOperator.Or)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Default_LessThan, DefineValue = 3.4f, RulesOperator = RulesOperator.Or)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Default_GreaterThan, DefineValue = 5.5f, RulesOperator = RulesOperator.Or)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Warning, IsUsedDedineRule = true, OP = Operator.Default_LessThan, DefineValue = 3.8f)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Warning, IsUsedDedineRule = true, OP = Operator.Default_GreaterThan, DefineValue = 3.4f)]
        public VoltageValue Value { get; set; }
    }

    /// <summary>
    /// Scan board temperature. An invalid reading is an Error, and a value more than 0.01 above 60
    /// (for example 60.5) meets the Warning rule.
    /// </summary>
    public class ScanBDTemperature : MonitorItem
    {
        public ScanBDTemperature() : base(SystemMonitorType.ScanBDTemperature)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Default_True, DefineValue = false)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Warning, IsUsedDedineRule = true, OP = Operator.Default_GreaterThan, DefineValue = 60.0f)]
        public TemperatureValue Value { get; set; }
    }

    /// <summary>
    /// Scan board humidity. Only the validity flag is ruled on, so any valid humidity value never
    /// meets the Error rule.
    /// </summary>
    public class ScanBDDumidity : MonitorItem
    {
        public ScanBDDumidity() : base(SystemMonitorType.ScanBDHumidity)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Default_True, DefineValue = false)]
        public HumidityValue Value { get; set; }
    }

    /// <summary>
    /// Brightness value. Its RuleProperty has no arguments, so no level, operator or limit is set
    /// on this attribute.
    /// </summary>
    public class ScanBDBrightness : MonitorItem
    {
        public ScanBDBrightness() : base(SystemMonitorType.Brightness)
        {
        }

        [RuleProperty]
        public Int32 BrightnessValue { get; set; }
    }

    /// <summary>
    /// Sub-board work state, judged with the same complementary OK versus non-OK methods.
    /// </summary>
    public class ScanBDSubWorkState : MonitorItem
    {
        public ScanBDSubWorkState() : base(SystemMonitorType.ScanBDSubWorkState)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyError")]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Custom, CustomVerifyName = "VerifyNormal")]
        public DeviceWorkStateType WorkState { get; set; }

        public bool VerifyNormal(DeviceWorkStateType obj)
        {
            return obj == DeviceWorkStateType.OK;
        }

        public bool VerifyError(DeviceWorkStateType obj)
        {
            return obj != DeviceWorkStateType.OK;
        }
    }

    /// <summary>
    /// Backup power states per supply. The bare RuleProperty sets no level, operator or verify
    /// method on this attribute.
    /// </summary>
    public class ScanBDBackPowerState : MonitorItem
    {
        public ScanBDBackPowerState() : base(SystemMonitorType.ScanBDBackPower)
        {
        }

        [RuleProperty]
        public List<DeviceWorkStateType> PowerStates { get; set; }
    }

    /// <summary>
    /// Bit error count report from a scan board, stored on ScanBDBitErrorState without any rule
    /// attribute.
    /// </summary>
    public class BitCountValue
    {
        /// <summary>
        /// 集控在检错（红线个数）
        /// </summary>
        public UInt32 BitCount { get; set; }

        public UInt32 TotleCount { get; set; }

        public bool IsValid { get; set; }

        public ScanBDErrorCode ErrorCode { get; set; }

        /// <summary>
        /// Members carry explicit numbers, and 1 has no member. Casting a raw 1 still yields an
        /// enum value, but it matches none of the named members.
        /// </summary>
        public enum ScanBDErrorCode
        {
            Normal = 0,
            CableNotConected = 2,
            NoDviSignal = 3,
            RedundantMode = 4,
        }
    }

    /// <summary>
    /// Holds the bit error report. With no RuleProperty, no alarm level is derived from it here.
    /// </summary>
    public class ScanBDBitErrorState : MonitorItem
    {
        public ScanBDBitErrorState() : base(SystemMonitorType.ScanBDErrorCode)
        {
        }

        public BitCountValue Value { get; set; }
    }

    /// <summary>
    /// Scan board firmware and hardware version strings, held with no rule attached.
    /// </summary>
    public class ScanBDFirmwareVersion : MonitorItem
    {
        public ScanBDFirmwareVersion() : base(SystemMonitorType.ScanBDVersion)
        {
        }

        public string FirmwareVersion { get; set; }

        public string HardwareVersion { get; set; }
    }

    /// <summary>
    /// Two free-text fields, Mark and HWName, with no rule attached.
    /// </summary>
    public class ScanBDMCUVersion : MonitorItem
    {
        public ScanBDMCUVersion() : base(SystemMonitorType.ScanBDMark)
        {
        }

        public string Mark { get; set; }
        public string HWName { get; set; }
    }

    /// <summary>
    /// Monitor extension card work state. It has three custom rules (Error, Normal and Ignore),
    /// each backed by a verify method below.
    /// </summary>
    public class MonitorExCardWorkStatus : MonitorItem
    {
        public MonitorExCardWorkStatus()
            : base(SystemMonitorType.MonitorExCardWorkStatus)
        {
            // Presets the inherited alarm state to Normal, so a freshly built item reports Normal
            // instead of having no AlarmState object at all.
            AlarmState = new MonitorItemAlarmState();
            AlarmState.Level = AlarmConfig.AlarmLevel.Normal;
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error,
            IsUsedDedineRule = true,
            OP = Operator.Custom,
            CustomVerifyName = "VerifyError")]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal,
            IsUsedDedineRule = true,
            OP = Operator.Custom,
            CustomVerifyName = "VerifyNormal")]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Ignore,
            IsUsedDedineRule = true,
            OP = Operator.Custom,
            CustomVerifyName = "VerifyIgnore")]
        public DeviceWorkStateType WorkState { get; set; }

        public bool VerifyNormal(DeviceWorkStateType obj)
        {
            return obj == DeviceWorkStateType.OK;
        }

        /// <summary>
        /// Any state other than OK is an Error unless its numeric value is 0. A state whose
        /// underlying value is 0 meets neither this rule nor VerifyNormal.
        /// </summary>
        public bool VerifyError(DeviceWorkStateType obj)
        {
            return obj != DeviceWorkStateType.OK && (int)obj != 0;
        }
        /// <summary>
        /// Returns true only for Unknown. If Unknown's value is neither OK nor 0, VerifyError is
        /// also true for it, so both the Error rule and the Ignore rule hold.
        /// </summary>
        public bool VerifyIgnore(DeviceWorkStateType obj)
        {
            return obj == DeviceWorkStateType.Unknown;
        }
    }

    /// <summary>
    /// HUB work state. Like the extension card, it starts with a Normal alarm state and then uses
    /// the plain complementary OK versus non-OK rules.
    /// </summary>
    public class MonitorHUBWorkStatus : MonitorItem
    {
        public MonitorHUBWorkStatus()
            : base(SystemMonitorType.MonitorHubWorkStatus)
        {
            AlarmState = new MonitorItemAlarmState();
            AlarmState.Level = AlarmConfig.AlarmLevel.Normal;
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true, OP = Operator.Custom,
            CustomVerifyName = "VerifyError")]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true, OP = Operator.Custom,
            CustomVerifyName = "VerifyNormal")]
        public DeviceWorkStateType WorkState { get; set; }

        public bool VerifyNormal(DeviceWorkStateType obj)
        {
            return obj == DeviceWorkStateType.OK;
        }

        public bool VerifyError(DeviceWorkStateType obj)
        {
            return obj != DeviceWorkStateType.OK;
        }
    }

    /// <summary>
    /// Door sensor. An open door meets the Warning rule, and a closed door meets the Normal rule.
    /// </summary>
    public class DoorStatus : MonitorItem
    {
        public DoorStatus()
            : base(SystemMonitorType.DoorStatus)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Warning, IsUsedDedineRule = true,
            OP = Operator.Default_True, DefineValue = true)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true,
            OP = Operator.Default_True, DefineValue = false)]
        public bool IsOpen { get; set; }
    }

    /// <summary>
    /// Speeds of several fans together with a parallel list of levels, one per fan, filled in by
    /// the comparison operators.
    /// </summary>
    public class FanSpeedValues
    {
        /// <summary>
        /// 风扇转速
        /// </summary>
        public List<int> FanSpeeds { get; set; }

        /// <summary>
        /// 风扇告警状态
        /// </summary>
        public List<AlarmConfig.AlarmLevel> AlarmLevels { get; set; }

        /// <summary>
        /// Both lists start empty, so comparing a new instance returns false until speeds are
        /// added.
        /// </summary>
        public FanSpeedValues()
        {
            FanSpeeds = new List<int>();
            AlarmLevels = new List<AlarmConfig.AlarmLevel>();
        }

        /// <summary>
        /// Returns true only if every fan is at or above the limit. Each fan gets Normal when it
        /// passes and Warning when it fails. Example: [1200, 800] &gt; 1000 sets levels to [Normal,
        /// Warning] and returns false. A null or empty list returns false and leaves AlarmLevels
        /// unchanged.
        /// </summary>
        public static bool operator >(FanSpeedValues v1, int speed)
        {
            if (v1.FanSpeeds == null || v1.FanSpeeds.Count == 0)
                return false;

            // A fresh list replaces the previous levels on every call, so only the last comparison
            // made on this object is reflected in AlarmLevels.
            v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();

            // Starts true and is cleared by any failing fan. The &= true branches leave it
            // unchanged.
            bool isOk = true;
            foreach (int v in v1.FanSpeeds)
            {
                if (v >= speed)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                    isOk &= true;
                }
                else
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Warning);
                    isOk &= false;
                }
            }

            return isOk;
        }

        /// <summary>
        /// Returns true only if every fan is at or below the limit. A fan at or under the limit
        /// gets Warning, and one above gets Normal. Example: [1200, 800] &lt; 1000 gives levels
        /// [Normal, Warning] and returns false, while [900, 800] gives [Warning, Warning] and
        /// returns true.
        /// </summary>
        public static bool operator <(FanSpeedValues v1, int speed)
        {
            if (v1.FanSpeeds == null || v1.FanSpeeds.Count == 0)
                return false;

            v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();

            bool isOk = true;
            foreach (int v in v1.FanSpeeds)
            {
                if (v <= speed)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Warning);
                    isOk &= true;
                }
                else
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                    isOk &= false;
                }
            }

            return isOk;
        }

        /// <summary>
        /// Same test as the int overload. Each int speed is widened to long for the comparison.
        /// </summary>
        public static bool operator >(FanSpeedValues v1, long speed)
        {
            if (v1.FanSpeeds == null || v1.FanSpeeds.Count == 0)
                return false;

            v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();

            bool isOk = true;
            foreach (int v in v1.FanSpeeds)
            {
                if (v >= speed)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                    isOk &= true;
                }
                else
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Warning);
                    isOk &= false;
                }
            }

            return isOk;
        }

        /// <summary>
        /// Same per-fan rule as the int &lt; overload, with a long limit.
        /// </summary>
        public static bool operator <(FanSpeedValues v1, long speed)
        {
            if (v1.FanSpeeds == null || v1.FanSpeeds.Count == 0)
                return false;

            v1.AlarmLevels = new List<AlarmConfig.AlarmLevel>();

            bool isOk = true;
            foreach (int v in v1.FanSpeeds)
            {
                if (v <= speed)
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Warning);
                    isOk &= true;
                }
                else
                {
                    v1.AlarmLevels.Add(AlarmConfig.AlarmLevel.Normal);
                    isOk &= false;
                }
            }

            return isOk;
        }

        /// <summary>
        /// Rounds the limit with Convert.ToInt32, which rounds halves to even (999.5 becomes 1000,
        /// and 1000.5 also becomes 1000). A limit outside the int range throws OverflowException.
        /// </summary>
        public static bool operator >(FanSpeedValues v1, double speed)
        {
            int dSpeed = Convert.ToInt32(speed);
            return v1 > dSpeed;
        }

        public static bool operator <(FanSpeedValues v1, double speed)
        {
            int dSpeed = Convert.ToInt32(speed);
            return v1 < dSpeed;
        }
    }

    /// <summary>
    /// Fan speed item. Its Warning rule uses the LessThan operator with 1000, so the comparison
    /// also fills the per-fan AlarmLevels on the FanSpeedValues instance.
    /// </summary>
    public class FanSpeedStatus : MonitorItem
    {
        public FanSpeedStatus()
            : base(SystemMonitorType.FanSpeed)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Warning, IsUsedDedineRule = true,
            OP = Operator.Default_LessThan, DefineValue = 1000)]
        public FanSpeedValues FanSpeed { get; set; }
    }

    /// <summary>
    /// Smoke sensor. An alarm flag of true meets the Warning rule, and false meets the Normal rule.
    /// </summary>
    public class SmokeState : MonitorItem
    {
        public SmokeState()
            : base(SystemMonitorType.Smoke)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Warning, IsUsedDedineRule = true,
            OP = Operator.Default_True, DefineValue = true)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true,
            OP = Operator.Default_True, DefineValue = false)]
        public bool IsAlarm { get; set; }
    }

    /// <summary>
    /// Ribbon-cable socket state of a monitor extension card. The Error-level rule is backed by the
    /// method named VerifyWarning, which is the exact negation of VerifyNormal.
    /// </summary>
    public class MonitorExCardFlatCableState : MonitorItem
    {
        public MonitorExCardFlatCableState()
            : base(SystemMonitorType.MonitorExCardFlatCableStatus)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal,
            IsUsedDedineRule = true,
            OP = Operator.Custom,
            CustomVerifyName = "VerifyNormal")]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error,
            IsUsedDedineRule = true,
            OP = Operator.Custom,
            CustomVerifyName = "VerifyWarning")]
        public List<SoketRowLineInfo> SoketRowLineStatusList { get; set; }

        
        /// <summary>
        /// Checks one socket row. A null row fails. All five signal flags must be true. A null RGB
        /// list then passes, but a null group or any group with a failed red, green, blue or VRed
        /// flag fails.
        /// </summary>
        private bool Vertify(SoketRowLineInfo rowLineInfo)
        {
            if (rowLineInfo == null)
            {
                return false;
            }
            if (rowLineInfo.IsOEOk && rowLineInfo.IsLatchOk && rowLineInfo.IsDCLKOk
                && rowLineInfo.IsCtrlOk && rowLineInfo.IsABCDOk)
            {
                // A row with good signal flags and no RGB list counts as OK, so missing RGB data
                // does not cause an Error.
                if (rowLineInfo.RGBStatusList == null) return true;
                for (int i = 0; i < rowLineInfo.RGBStatusList.Count;i++)
                {
                    OneGroupRGBStatus rgbInfo = rowLineInfo.RGBStatusList[i];
                    if (rgbInfo == null || rgbInfo.IsRedOk == false
                        || rgbInfo.IsGreenOk == false || rgbInfo.IsBlueOk == false
                        || rgbInfo.IsVRedOk == false)
                        return false;
                }
                return true;

            }
            return false;
        }

        /// <summary>
        /// Passes only if every row passes Vertify. It stops at the first failing row. Example:
        /// with rows [ok, null RGB group] the second row fails, so the method returns false.
        /// </summary>
        public bool VerifyNormal(List<SoketRowLineInfo> soketRowLineStatusList)
        {
            // No rows at all is treated as Normal, which also keeps VerifyWarning false for a null
            // list.
            if (soketRowLineStatusList == null || soketRowLineStatusList.Count == 0)
            {
                return true;
            }
            for (int i = 0; i < soketRowLineStatusList.Count;i++ )
            {
                SoketRowLineInfo rowLineInfo = soketRowLineStatusList[i];
                if (!Vertify(rowLineInfo))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Always the opposite of VerifyNormal, so for a given list exactly one of the Normal and
        /// Error rules holds.
        /// </summary>
        public bool VerifyWarning(List<SoketRowLineInfo> soketRowLineStatusList)
        {
            return !VerifyNormal(soketRowLineStatusList);
        }
    }

    /// <summary>
    /// Monitor extension card voltage. It is registered under MonitorExCardWorkStatus rather than a
    /// separate voltage type. Example: 3.7 is &lt; 3.8 and meets Warning, while 5.6 exceeds 5.5 by
    /// 0.1 and also meets Warning.
    /// </summary>
    public class MonitorExCardWorkVoltage : MonitorItem
    {
        public MonitorExCardWorkVoltage()
            : base(SystemMonitorType.MonitorExCardWorkStatus)
        {
        }

        /// <summary>
        /// An invalid reading is an Error. The Warning limits 3.8 and 5.5 are joined with Or by
        /// the rule engine.
        /// </summary>
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error,
            IsUsedDedineRule = true, OP = Operator.Default_True, DefineValue = false)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Warning,
            IsUsedDedineRule = true, OP = Operator.Default_LessThan,
            DefineValue = 3.8f, RulesOperator = RulesOperator.Or)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Warning,
            IsUsedDedineRule = true, OP = Operator.Default_GreaterThan,
            DefineValue = 5.5f, RulesOperator = RulesOperator.Or)]
        public VoltageValue Value { get; set; }
    }

    /// <summary>
    /// Extension card temperature. An invalid reading is an Error, and the Normal limits of -20 and
    /// 80 are applied through TemperatureValue's 0.01-margin operators.
    /// </summary>
    public class MonitorExCardTemperature : MonitorItem
    {
        public MonitorExCardTemperature()
            : base(SystemMonitorType.MonitorExCardTemperature)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error, IsUsedDedineRule = true,
            OP = Operator.Default_True, DefineValue = false)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true,
            OP = Operator.Default_GreaterThan, DefineValue = -20.0f)]
        [RuleProperty(Level = AlarmConfig.AlarmLevel.Normal, IsUsedDedineRule = true,
            OP = Operator.Default_LessThan, DefineValue = 80.0f)]
        public TemperatureValue Value { get; set; }
    }

    /// <summary>
    /// Extension card humidity. Only an invalid reading meets the single Error rule, because no
    /// numeric limits are declared.
    /// </summary>
    public class MonitorExCardHumidity : MonitorItem
    {
        public MonitorExCardHumidity()
            : base(SystemMonitorType.MonitorExCardHumidity)
        {
        }

        [RuleProperty(Level = AlarmConfig.AlarmLevel.Error,
            IsUsedDedineRule = true,
            OP = Operator.Default_True, DefineValue = false)]
        public HumidityValue Value { get; set; }
    }
}
