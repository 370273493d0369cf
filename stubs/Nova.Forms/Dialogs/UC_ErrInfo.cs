// Stand-in for the maker's monitoring summary control (Nova.LCT.GigabitSystem.UI.UC_ErrInfo): lists how much fault, alarm and redundancy data it was last given, and a line for each screen of the fault and alarm data; a double click on a screen's line asks to open monitoring for it.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.LCT.GigabitSystem.Common;

namespace Nova.LCT.GigabitSystem.UI
{
    public delegate void ClickFaultOrAlarmInfoEventHandler(string displayName, MonitorDisplayType curType);

    /// <summary>The list of fault and alarm lines inside UC_ErrInfo.</summary>
    public class UC_OneErrInfo : UserControl
    {
        private readonly ListBox _lines = new ListBox { Name = "listBox_errInfo", Dock = DockStyle.Fill, IntegralHeight = false };

        /// <summary>Raised by the maker's control when a screen's fault or alarm line is clicked.</summary>
        public event ClickFaultOrAlarmInfoEventHandler ClickFaultOrAlarmInfoEvent;

        /// <summary>The screen and kind of each screen line, by the line's text.</summary>
        private readonly Dictionary<string, KeyValuePair<string, MonitorDisplayType>> _screenLines = new Dictionary<string, KeyValuePair<string, MonitorDisplayType>>();

        public UC_OneErrInfo()
        {
            Controls.Add(_lines);
            _lines.DoubleClick += (s, e) =>
            {
                KeyValuePair<string, MonitorDisplayType> screen;
                if (_lines.SelectedItem != null && _screenLines.TryGetValue((string)_lines.SelectedItem, out screen))
                    ClickFaultOrAlarmInfoEvent?.Invoke(screen.Key, screen.Value);
            };
        }

        internal void ShowLines(IEnumerable<string> lines)
        {
            _lines.BeginUpdate();
            _lines.Items.Clear();
            _screenLines.Clear();
            foreach (string line in lines)
                _lines.Items.Add(line);
            _lines.EndUpdate();
        }

        /// <summary>Adds a line for each screen (the keys) of the fault or alarm data.</summary>
        internal void ShowScreens(object infos, MonitorDisplayType type)
        {
            var screens = infos as IDictionary;
            if (screens == null)
                return;
            foreach (object screen in screens.Keys)
            {
                string line = type + " " + screen;
                _screenLines[line] = new KeyValuePair<string, MonitorDisplayType>(screen.ToString(), type);
                _lines.Items.Add(line);
            }
        }
    }

    public class UC_ErrInfo : UserControl
    {
        private readonly Label _title = new Label { Name = "label_title", Dock = DockStyle.Top, Text = "Monitoring" };

        public UC_OneErrInfo OneErrInfoFrm { get; private set; }

        public UC_ErrInfo()
        {
            Name = "UC_ErrInfo";
            OneErrInfoFrm = new UC_OneErrInfo { Dock = DockStyle.Fill };
            Controls.Add(OneErrInfoFrm);
            Controls.Add(_title);
            UpdateCurErrInfo(null, null, null, null, null);
        }

        /// <summary>Takes the title from the "Frm_MonitorStatusDisplayInfo" language section, keyed by the label's name.</summary>
        public void UpdateLanguge(Hashtable langTable)
        {
            if (langTable != null && langTable.ContainsKey(_title.Name))
                _title.Text = (string)langTable[_title.Name];
        }

        /// <summary>
        /// Shows the latest monitoring data; the parameters are the maker's monitoring records
        /// (fault and alarm lists, refresh flags, validity flags, redundancy states), whose types
        /// the stubs do not declare yet. All null clears the list.
        /// </summary>
        public void UpdateCurErrInfo(object faultMonitorInfos, object alarmMonitorInfos, object refreshTypeInfo,
            object validInfo, object redundantStateInfoDic)
        {
            OneErrInfoFrm.ShowLines(new[]
            {
                "Faults: " + Count(faultMonitorInfos),
                "Alarms: " + Count(alarmMonitorInfos),
                "Redundancy states: " + Count(redundantStateInfoDic),
                "Refresh flags: " + (refreshTypeInfo == null ? "none" : "given"),
                "Validity flags: " + (validInfo == null ? "none" : "given")
            });
            OneErrInfoFrm.ShowScreens(faultMonitorInfos, MonitorDisplayType.Fault);
            OneErrInfoFrm.ShowScreens(alarmMonitorInfos, MonitorDisplayType.Alarm);
        }

        private static string Count(object items)
        {
            if (items == null)
                return "none";
            var collection = items as ICollection;
            return collection == null ? "given" : collection.Count.ToString();
        }
    }
}
