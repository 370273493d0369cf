// Stand-in for the maker's EDID writer (Nova.LCT.GigabitSystem.UI.Form_WriteEDID): offers the server's ports in a list and shows the EDID file path it was given.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Nova.Forms.Dialogs;
using Nova.LCT.Message.Client;

namespace Nova.LCT.GigabitSystem.UI
{
    public class Form_WriteEDID : StandInForm
    {
        public static string DefaultEDIDFilePath { get; set; }

        private readonly ComboBox _portBox = new ComboBox { Name = "comboBox_serialPort", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public ILCTServerBaseProxy LCTServerProxy { get; set; }
        public bool IsDemoMode { get; set; }

        public Form_WriteEDID()
            : base("Write EDID")
        {
            Controls.Add(_portBox);
        }

        /// <summary>Fills the port list with the server's ports and selects the first.</summary>
        public void UpdateSerialPortComBox()
        {
            _portBox.Items.Clear();
            if (LCTServerProxy != null && LCTServerProxy.EquipmentTable != null)
            {
                lock (LCTServerProxy.EquimentObject ?? LCTServerProxy.EquipmentTable)
                {
                    _portBox.Items.AddRange(LCTServerProxy.EquipmentTable.Keys.Cast<object>().ToArray());
                }
            }
            if (_portBox.Items.Count > 0)
                _portBox.SelectedIndex = 0;
        }

        protected override IEnumerable<string> Describe()
        {
            yield return "EDID file: " + TextOf(DefaultEDIDFilePath);
            yield return "Ports: " + _portBox.Items.Count;
            yield return "Demo mode: " + YesNo(IsDemoMode);
        }
    }
}
