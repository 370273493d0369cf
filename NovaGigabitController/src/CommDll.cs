/*
 * Holds serializable request descriptions for reading and writing the storage of sending and
 * receiving cards. TestPackageBase carries the addressing and bookkeeping values that all requests
 * share: destination and source addresses, port, receiving-card number, serial number, context tag
 * and timeout. Four subclasses each add only the fields their own request needs. Every member is a
 * plain field-backed property with no checks, so whatever fills an object must keep its values in
 * range and consistent. Each class carries its own [Serializable] attribute because that attribute
 * is not inherited by subclasses.
 */
using System;

namespace Nova.GigabitController
{
    /// <summary>
    /// 测试包基类
    /// </summary>
    [Serializable]
    public class TestPackageBase
    {
        /// <summary>
        /// Every byte and ushort address field starts at zero, so a new object addresses zero in
        /// each of them until the caller sets it.
        /// </summary>
        protected byte _desAddr = 0x00;       //硬件的目标地址
        protected byte _deviceType = 0x00;
        /// <summary>
        /// Both extensions are 16-bit, so their setters accept 0 to 65535 with no narrowing to a
        /// byte.
        /// </summary>
        protected ushort _highAddr = 0x00;     //标准卡的srcAddr的高字节扩增
        protected ushort _lowAddr = 0x00;     //标准卡的srcAddr的低字节扩增
        protected byte _portAddr = 0x00;      //模组通讯对象的PortAddr
        /// <summary>
        /// This field has no initializer, so PortName stays null until it is assigned, unlike the
        /// numeric fields.
        /// </summary>
        protected string _portName;        //端口名称

        /// <summary>
        /// 解码卡的目标地址
        /// </summary>
        public byte DesAddr
        {
            get { return _desAddr; }
            set { _desAddr = value; }
        }

        public byte DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        /// <summary>
        /// 标准卡的srcAddr的高字节扩增
        /// </summary>
        public ushort HighAddr
        {
            get { return _highAddr; }
            set { _highAddr = value; }
        }

        /// <summary>
        /// 标准卡的srcAddr的低字节扩增
        /// </summary>
        public ushort LowAddr
        {
            get { return _lowAddr; }
            set { _lowAddr = value; }
        }

        /// <summary>
        /// 模组通讯对象的PortAddr，连接发送卡和PC的是发送卡的串口
        /// </summary>
        public byte PortAddr
        {
            get { return _portAddr; }
            set { _portAddr = value; }
        }

        /// <summary>
        /// 端口名称
        /// </summary>
        public string PortName
        {
            get { return _portName; }
            set { _portName = value; }
        }

        protected byte _reserved2 = 0x00;
        public byte Reserved2
        {
            get { return _reserved2; }
            set { _reserved2 = value; }
        }

        protected ushort _scanBoardAddr = 0x00;   //指定接收卡的编号地址，屏级的测试默认置为零
        /// <summary>
        /// 接收卡地址：屏级测试传默认值0 
        /// </summary>
        public ushort ScanBoardAddr
        {
            get { return _scanBoardAddr; }
            set { _scanBoardAddr = value; }
        }

        protected byte _scrAddr = 0x00;       //标准卡的源地址，比如发送卡的源地址1
        /// <summary>
        /// 标准卡的源地址,比如发送卡的源地址
        /// </summary>
        public byte ScrAddr
        {
            get { return _scrAddr; }
            set { _scrAddr = value; }
        }

        /// <summary>
        /// The serial number is 16-bit and holds 0 to 65535; nothing in these classes advances it,
        /// so each request keeps whatever value its creator gives it.
        /// </summary>
        protected ushort _serialNum = 0;
        /// <summary>
        /// 包序号，用于操作的跟踪
        /// </summary>
        public ushort SerialNum
        {
            get { return _serialNum; }
            set { _serialNum = value; }
        }

        protected string _tag;
        /// <summary>
        /// 用于传递上下文的字符串
        /// </summary>
        public string Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        /// <summary>
        /// This stays at the default of 0 when not set, and the property stores zero or negative
        /// values unchanged.
        /// </summary>
        protected int _timeout;       //超时，单位为毫秒
        /// <summary>
        /// 当没有收到ACK时使用该值计算等待时长，单位为ms
        /// </summary>
        public int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }
    }

    /// <summary>
    /// 读取发送卡或接收卡存储文件的内容
    /// </summary>
    [Serializable]
    public class TestPackageRequestReadFile : TestPackageBase
    {
        /// <summary>
        /// This starts as an empty string rather than null, so reading the path before it is set
        /// never returns null.
        /// </summary>
        protected string _fileNameWithPath = "";    //文件名（含路径） 
        public string FileNameWithPath
        {
            get { return _fileNameWithPath; }
            set { _fileNameWithPath = value; }
        }

        /// <summary>
        /// The length is stored exactly as given, with no check against zero, negative or oversized
        /// values.
        /// </summary>
        protected int _replyDataLength;
        /// <summary>
        /// 指定回复的数据包中要求的数据域的长度
        /// </summary>
        public int ReplyDataLength
        {
            get { return _replyDataLength; }
            set { _replyDataLength = value; }
        }
    }

    /// <summary>
    /// 读取发送卡或接收卡存储文件的所有内容
    /// </summary>
    [Serializable]
    public class TestPackageRequestReadData : TestPackageBase
    {
        /// <summary>
        /// The field is declared again here because this class derives directly from
        /// TestPackageBase and shares no field with TestPackageRequestReadFile.
        /// </summary>
        protected int _replyDataLength;
        /// <summary>
        /// 指定回复的数据包中要求的数据域的长度
        /// </summary>
        public int ReplyDataLength
        {
            get { return _replyDataLength; }
            set { _replyDataLength = value; }
        }
    }

    /// <summary>
    /// 将内部数据写入发送卡或接收卡的存储文件
    /// </summary>
    [Serializable]
    public class TestPackageRequestWriteData : TestPackageBase
    {
        protected byte[] _data;
        /// <summary>
        /// 待发送的数据
        /// </summary>
        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Nothing ties this value to Data.Length because the two are set separately, so a 10-byte
        /// Data can carry a DataLength of 4.
        /// </summary>
        protected int _dataLength;
        /// <summary>
        /// 待发送数据的长度
        /// </summary>
        public int DataLength
        {
            get { return _dataLength; }
            set { _dataLength = value; }
        }
    }

    /// <summary>
    /// 将内部文件写入发送卡或接收卡的存储文件
    /// </summary>
    [Serializable]
    public class TestPackageRequestWriteFile : TestPackageBase
    {
        protected string _fileNameWithPath = "";        //文件名（含路径） 
        public string FileNameWithPath
        {
            get { return _fileNameWithPath; }
            set { _fileNameWithPath = value; }
        }

        /// <summary>
        /// The offset is an int with no check, so a negative value is stored as given.
        /// </summary>
        protected int _offset = 0;
        /// <summary>
        /// 在接收卡存储器内指定开始存储的偏移地址。发送卡存储器不适用。
        /// </summary>
        public int Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }
    }

}
