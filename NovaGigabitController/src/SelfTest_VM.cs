/*
 * Holds the selected device type and whether scan-board operations are enabled, and raises a
 * change notification for each when set. Setting SelectedDeviceType recomputes ScanBdOperateEnable
 * itself, so a binding only needs to write the device type. The static helpers build WinForms
 * binding sources of label/value pairs for combo boxes.
 */
using Nova.LCT.GigabitSystem.Common;
namespace Nova.GigabitController
{
    public class SelfTest_VM : NotificationObject
    {
        /// <summary>
        /// Starts at ScanBd so that it agrees with _scanBdOperateEnable starting true.
        /// </summary>
        private DeviceTypes _selectedDeviceType = DeviceTypes.ScanBd;

        public DeviceTypes SelectedDeviceType
        {
            get
            {
                return _selectedDeviceType;
            }
            set
            {
                _selectedDeviceType = value;
                // Enabled only for ScanBd. The ScanBdOperateEnable notification is raised through
                // its setter before the SelectedDeviceType notification.
                if (DeviceTypes.ScanBd == _selectedDeviceType)
                {
                    ScanBdOperateEnable = true;
                }
                else
                {
                    ScanBdOperateEnable = false;
                }
                NotifyPropertyChanged("SelectedDeviceType");
            }
        }

        private bool _scanBdOperateEnable = true;

        public bool ScanBdOperateEnable
        {
            get
            {
                return _scanBdOperateEnable;
            }
            set
            {
                _scanBdOperateEnable = value;
                NotifyPropertyChanged("ScanBdOperateEnable");
            }
        }

        public static System.Windows.Forms.BindingSource GetDeviceTypesBs()
        {
            System.Windows.Forms.BindingSource tmpBs = new System.Windows.Forms.BindingSource();
            foreach (DeviceTypes each in System.Enum.GetValues(typeof(DeviceTypes)))
            {
                // Any enum member whose numeric value is 0 is left out of the list. Each other
                // member is shown by its enum name, with the enum value as its value.
                if (0x00 == (int)each)
                {
                    continue;
                }
                tmpBs.Add(new Nova.LCT.GigabitSystem.Common.ComboBoxDataSet(each.ToString(), each));
            }
            return tmpBs;
        }

        public static System.Windows.Forms.BindingSource GetReadType()
        {
            System.Windows.Forms.BindingSource tmpBs = new System.Windows.Forms.BindingSource();
            // The values are not contiguous: 0 to 4, then 32 to 34. Any code reading the selection
            // must use these exact numbers, not the list position.
            tmpBs.Add(new Nova.LCT.GigabitSystem.Common.ComboBoxDataSet("MCU", 0));
            tmpBs.Add(new Nova.LCT.GigabitSystem.Common.ComboBoxDataSet("FPGA", 1));
            tmpBs.Add(new Nova.LCT.GigabitSystem.Common.ComboBoxDataSet("8028", 2));
            tmpBs.Add(new Nova.LCT.GigabitSystem.Common.ComboBoxDataSet("Mstar", 3));
            tmpBs.Add(new Nova.LCT.GigabitSystem.Common.ComboBoxDataSet("IP Core", 4));
            tmpBs.Add(new Nova.LCT.GigabitSystem.Common.ComboBoxDataSet("字库", 32));
            tmpBs.Add(new Nova.LCT.GigabitSystem.Common.ComboBoxDataSet("图库", 33));
            tmpBs.Add(new Nova.LCT.GigabitSystem.Common.ComboBoxDataSet("WEB", 34));
            return tmpBs;
        }
    }
}
