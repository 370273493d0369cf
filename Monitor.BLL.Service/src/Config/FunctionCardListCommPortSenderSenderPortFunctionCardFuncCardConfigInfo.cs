/*
 * Models one function card's configuration for XmlSerializer: a card name, a list of output device
 * type names, counts of connected fans and power units, and an AddrInfo child that locates the
 * card. Both classes are plain property bags over private fields with no logic of their own, and
 * AddrInfo is written as a child element inside the config info element.
 */
using Monitor.BLL.Service.ConfigCenter;
using System.Xml.Serialization;

namespace Monitor.BLL.Service.Config
{
    /// <summary>
    /// AnonymousType = true keeps this type from becoming a named schema type, so its XML appears
    /// inline under its parent element instead of being referenced by a type name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FunctionCardListCommPortSenderSenderPortFunctionCardFuncCardConfigInfo
    {

        /// <summary>
        /// Stays null after deserialization when the XML has no AddrInfo element, so readers must
        /// check it before use.
        /// </summary>
        private FunctionCardListCommPortSenderSenderPortFunctionCardFuncCardConfigInfoAddrInfo addrInfoField;

        private string funcCardNameField;

        private string[] deviceTypeListField;

        /// <summary>
        /// This count and ConnectPowerCount are bytes, so they run from 0 to 255; a larger number
        /// in the XML makes deserialization fail.
        /// </summary>
        private byte connectFanCountField;

        private byte connectPowerCountField;

        public FunctionCardListCommPortSenderSenderPortFunctionCardFuncCardConfigInfoAddrInfo AddrInfo
        {
            get
            {
                return this.addrInfoField;
            }
            set
            {
                this.addrInfoField = value;
            }
        }

        public string FuncCardName
        {
            get
            {
                return this.funcCardNameField;
            }
            set
            {
                this.funcCardNameField = value;
            }
        }

        /// <summary>
        /// Written as a DeviceTypeList element with one OutDeviceType child per string; IsNullable
        /// = false means a null entry produces no element at all instead of an xsi:nil element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("OutDeviceType", IsNullable = false)]
        public string[] DeviceTypeList
        {
            get
            {
                return this.deviceTypeListField;
            }
            set
            {
                this.deviceTypeListField = value;
            }
        }

        public byte ConnectFanCount
        {
            get
            {
                return this.connectFanCountField;
            }
            set
            {
                this.connectFanCountField = value;
            }
        }

        public byte ConnectPowerCount
        {
            get
            {
                return this.connectPowerCountField;
            }
            set
            {
                this.connectPowerCountField = value;
            }
        }
    }

    /// <summary>
    /// Holds a direct-port flag, a port name and three byte addresses (sender, port and function
    /// card), each limited to 0 to 255.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FunctionCardListCommPortSenderSenderPortFunctionCardFuncCardConfigInfoAddrInfo
    {

        private bool isDirectConnectPortField;

        private string portNameField;

        private byte senderAddrField;

        private byte portAddrField;

        private byte funcCardAddrField;

        public bool IsDirectConnectPort
        {
            get
            {
                return this.isDirectConnectPortField;
            }
            set
            {
                this.isDirectConnectPortField = value;
            }
        }
        public string PortName
        {
            get
            {
                return this.portNameField;
            }
            set
            {
                this.portNameField = value;
            }
        }

        public byte SenderAddr
        {
            get
            {
                return this.senderAddrField;
            }
            set
            {
                this.senderAddrField = value;
            }
        }

        public byte PortAddr
        {
            get
            {
                return this.portAddrField;
            }
            set
            {
                this.portAddrField = value;
            }
        }

        public byte FuncCardAddr
        {
            get
            {
                return this.funcCardAddrField;
            }
            set
            {
                this.funcCardAddrField = value;
            }
        }
    }

}
