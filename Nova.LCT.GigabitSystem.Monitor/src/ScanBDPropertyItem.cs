/*
 * Wraps a ScanBoardProperty as a monitor item of type ScanBDProperty, either parsed from a byte
 * array or given ready-made, with flags for what the board is connected to.
 */
using Nova.LCT.GigabitSystem.Common;
using ServerProxy;

namespace Nova.LCT.GigabitSystem.Monitor
{
    /// <summary>
    /// 扫描板状态参数
    /// </summary>
    public class ScanBDPropertyItem : ScanBDMonitorItemBase
    {
        private ScanBoardProperty _sbProperty;

        /// <summary>
        /// Goes through the object constructor with a new empty property, so the type is set twice
        /// to the same value.
        /// </summary>
        public ScanBDPropertyItem():this(new ScanBoardProperty())
        {
            MonitorType = ScanBDReadTypes.ScanBDProperty;
        }

        public ScanBDPropertyItem(byte[] sbarray)
        {
            _sbProperty = new ScanBoardProperty();
            MonitorType = ScanBDReadTypes.ScanBDProperty;

            // A payload that fails to parse is ignored and leaves a default property object.
            try
            {
                _sbProperty.FromArray(sbarray);
            }
            catch
            {
            }
        }

        public ScanBDPropertyItem(ScanBoardProperty sbProperty)
        {
            // Keeps the given object itself, not a copy, and accepts null; FormArray then parses
            // nothing.
            _sbProperty = sbProperty;
            MonitorType = ScanBDReadTypes.ScanBDProperty;
        }

        /// <summary>
        /// Returns the object held since construction; FormArray updates it in place.
        /// </summary>
        public ScanBoardProperty ScanBDProperty { get { return _sbProperty; } }

        public WorkStatusType WorkStatus { get; set; }

        public bool IsConnectMonitorCard { get;  set; }

        public bool IsConnectSmartModel { get; set; }

        public bool IsConnectHUB { get; set; }

        /// <summary>
        /// Returns false only when FromArray throws.
        /// </summary>
        public override bool FormArray(byte[] data)
        {
            try
            {
                if(_sbProperty!=null)
                {
                    _sbProperty.FromArray(data);
                }
                // Also returns true when _sbProperty is null and nothing was parsed.
                return true;
            }
            catch
            {
                return false;
            }
        }


    }


}
