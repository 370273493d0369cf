using System;

#region Define

#endregion
namespace ServerProxy
{
    /// <summary>
    /// Value type: the Synchronize methods fill in a copy and return it, so callers must use the
    /// returned value.
    /// </summary>
    public struct SdkReadRequestData
    {
        /// <summary>
        /// Reading address, high sixteen bits is the byte mapping address in RAM on the device; 
        /// the low sixteen bits are the address of 2 byte mapping in RAM on the port module.
        /// </summary>
        public uint Address { get; set; }
        /// <summary>
        /// Length of read data.
        /// </summary>
        public int ReadLength { get; set; }
        /// <summary>
        /// Read device type
        /// </summary>
        public DeviceType Device { get; set; }
        /// <summary>
        /// Node deployment string
        /// </summary>
        public string COM { get; set; }
        /// <summary>
        /// COM device sender index
        /// </summary>
        public int SenderIndex { get; set; }
        /// <summary>
        /// Portindex
        /// </summary>
        public int PortIndex { get; set; }
        /// <summary>
        /// Network index
        /// </summary>
        public int ConnextIndex { get; set; }
        /// <summary>
        /// Reading data
        /// </summary>
        public Byte[] ReadData { get; set; }
        /// <summary>
        /// Read the result
        /// </summary>
        public RequestResult Result { get; set; }
        /// <summary>
        /// Maximum response waiting time
        /// </summary>
        public int MaxWaitTime { get; set; }
        /// <summary>
        /// 相应数据包
        /// </summary>
        public Nova.Message.Common.PackageRequestReadData BasePackage { get; set; }
    }

    public struct SdkReadRequestFile
    {
        /// <summary>
        /// Reading address, high sixteen bits is the byte mapping address in RAM on the device; 
        /// the low sixteen bits are the address of 2 byte mapping in RAM on the port module.
        /// </summary>
        public uint Address { get; set; }
        /// <summary>
        /// Length of read data.
        /// </summary>
        public int ReadLength { get; set; }
        /// <summary>
        /// 请求设备类型
        /// </summary>
        public DeviceType Device { get; set; }
        /// <summary>
        /// Connection string Node deployment
        /// </summary>
        public string COM { get; set; }
        /// <summary>
        /// Portindex
        /// </summary>
        public int PortIndex { get; set; }
        /// <summary>
        /// COM device sender index
        /// </summary>
        public int SenderIndex { get; set; }
        /// <summary>
        /// Network index
        /// </summary>
        public int ConnextIndex { get; set; }
        /// <summary>
        /// Save the path to read data, generally speaking, is made by the SDK request, does not equal to ""
        /// </summary>
        public string ReadFilePath { get; set; }
        /// <summary>
        /// Read the result
        /// </summary>
        public RequestResult Result { get; set; }
        /// <summary>
        /// Maximum response waiting time
        /// </summary>
        public int MaxWaitTime { get; set; }
    }

    /// <summary>
    /// Only WriteData is sent; WriteLength is passed alongside it as the length.
    /// </summary>
    public struct SdkWriteRequestData
    {
        /// <summary>
        /// Writeing address, high sixteen bits is the byte mapping address in RAM on the device; 
        /// the low sixteen bits are the address of 2 byte mapping in RAM on the port module.
        /// </summary>
        public uint Address { get; set; }
        /// <summary>
        /// Length of write data.
        /// </summary>
        public int WriteLength { get; set; }
        /// <summary>
        /// Node deployment string
        /// </summary>
        public string COM { get; set; }
        /// <summary>
        /// COM device sender index
        /// </summary>
        public int SenderIndex { get; set; }
        /// <summary>
        /// Portindex
        /// </summary>
        public int PortIndex { get; set; }
        /// <summary>
        /// Network index
        /// </summary>
        public int ConnextIndex { get; set; }
        /// <summary>
        /// Writes the device type
        /// </summary>
        public DeviceType Device { get; set; }
        /// <summary>
        /// The data length cannot exceed 1450 in this way
        /// </summary>
        public byte[] WriteData { get; set; }
        /// <summary>
        /// Write result
        /// </summary>
        public RequestResult Result { get; set; }
        /// <summary>
        /// Maximum response waiting time
        /// </summary>
        public int MaxWaitTime { get; set; }
    }

    /// <summary>
    /// WriteLength is not used by WriteFileSynchronize, which always passes 0.
    /// </summary>
    public struct SdkWriteRequestFile
    {
        /// <summary>
        /// Writeing address, high sixteen bits is the byte mapping address in RAM on the device; 
        /// the low sixteen bits are the address of 2 byte mapping in RAM on the port module.
        /// </summary>
        public uint Address { get; set; }
        /// <summary>
        /// Length of write data.
        /// </summary>
        public int WriteLength { get; set; }
        /// <summary>
        /// Node deployment string
        /// </summary>
        public string COM { get; set; }
        /// <summary>
        /// COM device sender index
        /// </summary>
        public int SenderIndex { get; set; }
        /// <summary>
        /// Portindex
        /// </summary>
        public int PortIndex { get; set; }
        /// <summary>
        /// Network index
        /// </summary>
        public int ConnextIndex { get; set; }
        /// <summary>
        /// Writes the device type
        /// </summary>
        public DeviceType Device { get; set; }
        /// <summary>
        /// The path to save write data. To send the request.
        /// </summary>
        public string WriteFilePath { get; set; }
        /// <summary>
        /// Write result
        /// </summary>
        public RequestResult Result { get; set; }
        /// <summary>
        /// Maximum response waiting time
        /// </summary>
        public int MaxWaitTime { get; set; }
    }
}
