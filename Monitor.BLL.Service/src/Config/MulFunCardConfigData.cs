/*
 * XmlSerializer mapping for a function card document nested as FunctionCardList, one CommPort, one
 * Sender, repeated SenderPort elements, and repeated FunctionCard elements under each port, each
 * card holding one FuncCardConfigInfo. Every class is a field-backed property bag with no logic,
 * so deserializing a FunctionCardList root fills the whole tree in one pass. Child objects map to
 * elements matched by property name, and members marked XmlAttribute map to attributes of the
 * enclosing element.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Monitor.BLL.Service.Config
{
    /// <summary>
    /// Root element FunctionCardList in no namespace; IsNullable false means a null root is not
    /// written as an xsi:nil element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class FunctionCardList
    {

        private FunctionCardListCommPort commPortField;

        public FunctionCardListCommPort CommPort
        {
            get
            {
                return this.commPortField;
            }
            set
            {
                this.commPortField = value;
            }
        }
    }

    /// <summary>
    /// Holds the single Sender element plus Value and Type, which are read as raw attribute text
    /// with no conversion or range check.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FunctionCardListCommPort
    {

        private FunctionCardListCommPortSender senderField;

        private string valueField;

        private string typeField;

        public FunctionCardListCommPortSender Sender
        {
            get
            {
                return this.senderField;
            }
            set
            {
                this.senderField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
    }

    /// <summary>
    /// Repeated SenderPort elements sit directly under Sender with no wrapping list element, one
    /// array entry per element in document order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FunctionCardListCommPortSender
    {

        private FunctionCardListCommPortSenderSenderPort[] senderPortField;

        /// <summary>
        /// Typed as byte, so the Value attribute must be a whole number from 0 to 255; anything
        /// else makes the whole deserialize call throw.
        /// </summary>
        private byte valueField;

        [System.Xml.Serialization.XmlElementAttribute("SenderPort")]
        public FunctionCardListCommPortSenderSenderPort[] SenderPort
        {
            get
            {
                return this.senderPortField;
            }
            set
            {
                this.senderPortField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FunctionCardListCommPortSenderSenderPort
    {

        /// <summary>
        /// Repeated FunctionCard elements sit directly under SenderPort, one array entry each in
        /// document order.
        /// </summary>
        private FunctionCardListCommPortSenderSenderPortFunctionCard[] functionCardField;

        /// <summary>
        /// Same 0 to 255 byte range as the Sender Value attribute.
        /// </summary>
        private byte valueField;

        [System.Xml.Serialization.XmlElementAttribute("FunctionCard")]
        public FunctionCardListCommPortSenderSenderPortFunctionCard[] FunctionCard
        {
            get
            {
                return this.functionCardField;
            }
            set
            {
                this.functionCardField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <summary>
    /// A card carries nothing but its FuncCardConfigInfo child element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class FunctionCardListCommPortSenderSenderPortFunctionCard
    {

        private FunctionCardListCommPortSenderSenderPortFunctionCardFuncCardConfigInfo funcCardConfigInfoField;

        public FunctionCardListCommPortSenderSenderPortFunctionCardFuncCardConfigInfo FuncCardConfigInfo
        {
            get
            {
                return this.funcCardConfigInfoField;
            }
            set
            {
                this.funcCardConfigInfoField = value;
            }
        }

    }
}
