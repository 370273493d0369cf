/*
 * Extension method that checks whether a MonitorItem satisfies a list of rules. It casts the item
 * to the concrete reading class chosen by its MonitorType and passes it to a new SimpleRuleEngine.
 * Items whose read completed are checked across the full set of reading types. Items whose read
 * did not complete are checked only for the sender, scan board, hub, expansion card and computer
 * status types. Any type not listed in the applicable switch returns false without evaluating the
 * rules.
 */
using Monitor.Rule;
using System.Collections.Generic;

namespace Monitor.BLL.Common
{
    public static class MonitorItemExpansion
    {
        /// <summary>
        /// item must be non-null, because its ReadResultState is read first. rules is passed to the
        /// engine unchanged, and the result is whatever VerifyRule returns for the matched type.
        /// </summary>
        public static bool MonitorItemVerifyRule(this MonitorItem item, List<Monitor.Rule.Rule> rules)
        {
            // A completed read means the item carries measured values, so value readings such as
            // voltage, temperature, humidity or version are evaluated only in this branch.
            if (item.ReadResultState == ReadResultStateType.ReadComplate)
            {
                // A fresh engine is created for each call, so no state carries over between
                // checks.
                SimpleRuleEngine ruleEngine = new SimpleRuleEngine();
                switch (item.MonitorType)
                {
                    case SystemMonitorType.SenderWorkStatus:
                        // Each cast fixes the static type handed to VerifyRule, which binds the
                        // call for that reading class. If the item is not actually of the class
                        // its MonitorType implies, the as-cast yields null and that null is what
                        // VerifyRule receives.
                        return ruleEngine.VerifyRule((item as SenderWorkState), rules);
                    case SystemMonitorType.SenderDVIState:
                        return ruleEngine.VerifyRule((item as DVIStateValue), rules);
                    case SystemMonitorType.SenderVoltage:
                        return ruleEngine.VerifyRule((item as SenderVoltage), rules);
                    case SystemMonitorType.SenderTemperature:
                        return ruleEngine.VerifyRule((item as SenderTemperature), rules);
                    case SystemMonitorType.SenderPortLinkState:
                        return ruleEngine.VerifyRule((item as SenderPortLink), rules);
                    case SystemMonitorType.SenderPortReduState:
                        return ruleEngine.VerifyRule((item as SenderReduState), rules);
                    case SystemMonitorType.SenderHardwareVersion:
                        return ruleEngine.VerifyRule((item as SenderVersion), rules);

                    case SystemMonitorType.ScanBDWorkStatus:
                        return ruleEngine.VerifyRule((item as ScanBDWorkState), rules);
                    case SystemMonitorType.ScanBDVoltage:
                        return ruleEngine.VerifyRule((item as ScamBDWorkVoltage), rules);
                    case SystemMonitorType.ScanBDTemperature:
                        return ruleEngine.VerifyRule((item as ScanBDTemperature), rules);
                    case SystemMonitorType.ScanBDHumidity:
                        return ruleEngine.VerifyRule((item as ScanBDDumidity), rules);
                    case SystemMonitorType.Brightness:
                        return ruleEngine.VerifyRule((item as ScanBDBrightness), rules);
                    case SystemMonitorType.ScanBDSubWorkState:
                        return ruleEngine.VerifyRule((item as ScanBDSubWorkState), rules);
                    case SystemMonitorType.ScanBDBackPower:
                        return ruleEngine.VerifyRule((item as ScanBDBackPowerState), rules);
                    case SystemMonitorType.ScanBDVersion:
                        return ruleEngine.VerifyRule((item as ScanBDFirmwareVersion), rules);

                    case SystemMonitorType.MonitorHubWorkStatus:
                        return ruleEngine.VerifyRule((item as MonitorHUBWorkStatus), rules);
                    case SystemMonitorType.MonitorExCardWorkStatus:
                        return ruleEngine.VerifyRule((item as MonitorExCardWorkStatus), rules);
                    case SystemMonitorType.DoorStatus:
                        return ruleEngine.VerifyRule((item as DoorStatus), rules);
                    case SystemMonitorType.FanSpeed://风扇转速
                        return ruleEngine.VerifyRule((item as FanSpeedStatus), rules);
                    case SystemMonitorType.Smoke:
                        return ruleEngine.VerifyRule((item as SmokeState), rules);
                    case SystemMonitorType.MonitorExCardFlatCableStatus:
                        return ruleEngine.VerifyRule((item as MonitorExCardFlatCableState), rules);
                    case SystemMonitorType.MonitorExCardVoltage:
                        return ruleEngine.VerifyRule((item as MonitorExCardWorkVoltage), rules);
                    case SystemMonitorType.MonitorExCardTemperature:
                        return ruleEngine.VerifyRule((item as MonitorExCardTemperature), rules);
                    case SystemMonitorType.MonitorExCardHumidity:
                        return ruleEngine.VerifyRule((item as MonitorExCardHumidity), rules);
                    case SystemMonitorType.MonitorExCardMonitorVoltage:
                        return ruleEngine.VerifyRule((item as MonitorExCardMonitorVoltage), rules);

                    case SystemMonitorType.SmartModelWorkState:
                        return ruleEngine.VerifyRule((item as SmartModelWorkStatus), rules);
                    case SystemMonitorType.SmartModelVoltage:
                        return ruleEngine.VerifyRule((item as SmartModelVoltage), rules);
                    case SystemMonitorType.SmartModelTemperature:
                        return ruleEngine.VerifyRule((item as SmartModelTemperature), rules);
                    case SystemMonitorType.SmartModelWorkTime:
                        return ruleEngine.VerifyRule((item as SmartModelWorkTime), rules);
                    case SystemMonitorType.SmartModelFlatCableStatus:
                        return ruleEngine.VerifyRule((item as SmartModelFlatCableStatus), rules);

                    case SystemMonitorType.EnvironmentBrightness:
                        return ruleEngine.VerifyRule((item as EnvironmentBrightness), rules);
                    case SystemMonitorType.ComputeStatus:
                        return ruleEngine.VerifyRule((item as ComputeState), rules);
                    // MonitorType values with no case here, such as ones added to the enum later,
                    // leave the switch and reach the final false.
                    default:
                        break;
                }
            }
            else
            {
                // When the read did not complete, only eight status types are evaluated, so their
                // rules can still judge an incomplete read. All value and version types fall to
                // the final false.
                SimpleRuleEngine ruleEngine = new SimpleRuleEngine();
                switch (item.MonitorType)
                {
                    case SystemMonitorType.SenderWorkStatus:
                        return ruleEngine.VerifyRule((item as SenderWorkState), rules);
                    case SystemMonitorType.SenderDVIState:
                        return ruleEngine.VerifyRule((item as DVIStateValue), rules);
                    case SystemMonitorType.SenderPortLinkState:
                        return ruleEngine.VerifyRule((item as SenderPortLink), rules);
                    case SystemMonitorType.SenderPortReduState:
                        return ruleEngine.VerifyRule((item as SenderReduState), rules);
                    case SystemMonitorType.ScanBDWorkStatus:
                        return ruleEngine.VerifyRule((item as ScanBDWorkState), rules);
                    case SystemMonitorType.MonitorExCardWorkStatus:
                        return ruleEngine.VerifyRule((item as MonitorExCardWorkStatus), rules);
                    case SystemMonitorType.MonitorHubWorkStatus:
                        return ruleEngine.VerifyRule((item as MonitorHUBWorkStatus), rules);
                    case SystemMonitorType.ComputeStatus:
                        return ruleEngine.VerifyRule((item as ComputeState), rules);
                    default:
                        break;
                }
            }
            // Reached only when neither switch handled the MonitorType. The answer is then false
            // no matter what rules contains.
            return false;
        }

    }
}
