/*
 * Serializes a display's smart-brightness settings into the byte block stored at the sender's
 * Sender_EnableProgramBrightAddr, and parses that block back. SmartBrightConfigHW reads the block
 * in two steps: it asks for 3 bytes to learn the block length, then asks for that many bytes and
 * hands them to DisplaySmartBrightEasyConfigBase.FromArray. Writing sends the whole ToArray result
 * in one request. The block is a 256-byte header of settings and little-endian offsets, followed
 * by variable-length sections for sensor locations, daily schedule entries, lux-to-brightness
 * mappings and probe-failure handling. SetBrightData and LightSensorData hold a second image with
 * its own ToBytes/FromBytes layout, and the remaining classes are plain data holders.
 */
using Log4NetLibrary;
using Nova.LCT.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Monitor.HWAccesser.Common.SmartBright
{
    /// <summary>
    /// 智能亮度配置数据
    /// </summary>
    public class SmartBrightConfigHW : IIncreaseHWInteract
    {
        /// <summary>
        /// Step of the read sequence: Level2 means the 3-byte length header comes next, Level1
        /// means the data block comes next, and Level_OK means the block has been parsed.
        /// GetReadData and FromArray both branch on it, and only FromArray advances it.
        /// </summary>
        private IncreaseLevel _increaseLevel = IncreaseLevel.Level2;//默认先获取数据的长度
        /// <summary>
        /// Byte count taken from the header's bytes 1 and 2 and capped at 4096. It sets the size of
        /// the second read and the exact length FromArray then demands.
        /// </summary>
        private int _level1Lengh;//数据长度
        /// <summary>
        /// Holds the settings being written or the result of a completed read. It is null after the
        /// parameterless constructor until FromArray succeeds on the data block, and GetWriteData
        /// needs it to be set.
        /// </summary>
        public DisplaySmartBrightEasyConfigBase DisplaySmartBrightEasyConfigBase;//智能亮度数据


        /// <summary>
        /// 创建默认智能亮度配置
        /// </summary>
        public SmartBrightConfigHW()
        {
        }

        /// <summary>
        /// 创建自定义智能亮度配置
        /// </summary>
        /// <param name="displaySmartBrightEasyConfigBase"></param>
        public SmartBrightConfigHW(DisplaySmartBrightEasyConfigBase displaySmartBrightEasyConfigBase)
        {
            // Keeps the caller's object by reference. GetWriteData serializes it as it is at call
            // time, and a later successful data read replaces it with a new instance.
            DisplaySmartBrightEasyConfigBase = displaySmartBrightEasyConfigBase;
        }

        /// <summary>
        /// Consumes one response per call, in the order GetReadData asks for them. At Level2 a
        /// 3-byte response gives the block length little-endian in bytes 1 and 2 (for example {x,
        /// 0x2C, 0x01} gives 300) and moves the state to Level1. At Level1 the response must be
        /// exactly that long and must parse; only then does the state become Level_OK. A wrong size
        /// or a failed parse returns false without moving the state, so the same request can be
        /// repeated. After Level_OK every call returns false.
        /// </summary>
        public bool FromArray(byte[] data)
        {
            if (data == null)
            {
                return false;
            }

            if (_increaseLevel == IncreaseLevel.Level2)
            {
                //读长度
                if (data.Length != 3)
                {
                    return false;
                }
                int length = data[1] + (data[2] << 8);
                // Lengths above 4096 are clamped; for example 0x1800 (6144) becomes 4096, and the
                // following Level1 response must then be exactly 4096 bytes long.
                if (length > 4096)
                {
                    length = 4096;
                }
                _level1Lengh = length;
                _increaseLevel = IncreaseLevel.Level1;
                return true;
            }
            else if (_increaseLevel == IncreaseLevel.Level1)
            {
                //读数据

                if (data.Length != _level1Lengh)
                {
                    return false;
                }
                // A fresh instance replaces any config given to the constructor before parsing, so
                // a failed parse leaves a partly filled object in place.
                this.DisplaySmartBrightEasyConfigBase = new DisplaySmartBrightEasyConfigBase();
                if (!DisplaySmartBrightEasyConfigBase.FromArray(data))
                {
                    return false;
                }
                _increaseLevel = IncreaseLevel.Level_OK;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Describes the next read to perform: 3 bytes from Sender_EnableProgramBrightAddr while
        /// the length is unknown, then _level1Lengh bytes from the same address, so the second read
        /// covers the header again from byte 0. At Level_OK it hands back a default HWReadDate and
        /// returns false, which tells the caller the sequence is finished.
        /// </summary>
        public bool GetReadData(out HWReadDate hWReadDate)
        {
            if (_increaseLevel == IncreaseLevel.Level2)
            {
                //读长度数据
                hWReadDate = new HWReadDate(Nova.Equipment.Protocol.TGProtocol.AddressMapping.Sender_EnableProgramBrightAddr, 3);
                return true;
            }
            else if (_increaseLevel == IncreaseLevel.Level1)
            {
                //读剩余数据
                hWReadDate = new HWReadDate(Nova.Equipment.Protocol.TGProtocol.AddressMapping.Sender_EnableProgramBrightAddr, (ushort)_level1Lengh);
                return true;
            }
            hWReadDate = new HWReadDate();
            return false;
        }

        /// <summary>
        /// Produces at most one write, covering the whole serialized block at
        /// Sender_EnableProgramBrightAddr. The list holds one entry whenever
        /// DisplaySmartBrightEasyConfigBase is set and serialization completes. Does not touch the
        /// read state.
        /// </summary>
        public List<HWWriteDate> GetWriteData()
        {
            List<HWWriteDate> hWWriteDates = new List<HWWriteDate>();
            byte[] data;
            if (this.DisplaySmartBrightEasyConfigBase.ToArray(out data))
            {
                hWWriteDates.Add(new HWWriteDate(Nova.Equipment.Protocol.TGProtocol.AddressMapping.Sender_EnableProgramBrightAddr, data));
            }
            return hWWriteDates;
        }
    }

    /// <summary>
    /// 定义智能亮度类-AutoBrightConfig.C++中的SetBrightStruct结构体
    /// </summary>
    public class DisplaySmartBrightEasyConfigBase
    {
        /// <summary>
        /// Header byte 0, stored as the raw enum value; On and AIBrightnessAdjust share
        /// DisHardWareControl's value.
        /// </summary>
        public BrightnessHWExecType BrightHWExecType { get; set; }//屏体开关机亮度执行方式类型

        /// <summary>
        /// Written to header bytes 13 and 14 little-endian, so only the low 16 bits survive; 300
        /// seconds becomes 0x2C, 0x01.
        /// </summary>
        public int AutoAdjustPeriod { get; set; } //自动调亮度的周期,单位为秒)

        /// <summary>
        /// Header byte 15.
        /// </summary>
        public byte AutoBrightReadLuxCnt { get; set; } //每次获取环境亮度参数平均采样次数

        /// <summary>
        /// Header byte 16, written as 1 for true; FromArray treats only 1 as true.
        /// </summary>
        public bool IsSmartEnable { get; set; } //监控默认打开

        /// <summary>
        /// Header byte 17, encoded the same way as IsSmartEnable.
        /// </summary>
        public bool IsBrightGradualEnable { get; set; } //平滑调节开关

        /// <summary>
        /// Bit 0 of header byte 18. ToArray forces it to false when NightModuList is null or empty.
        /// </summary>
        public bool IsEnableNightMode { get; set; } //夜间模式控制开关

        /// <summary>
        /// Bits 1 to 3 of header byte 18. FromArray replaces 0, or any value above 4, with 1.
        /// </summary>
        public byte NightModeCount { get; set; } //夜间模式时间段个数

        /// <summary>
        /// Each entry takes 3 header bytes from byte 19: max brightness percent, start hour, end
        /// hour. ToArray reads the first NightModeCount entries by index, so a non-empty list must
        /// hold at least that many.
        /// </summary>
        public List<NightMode> NightModuList { get; set; } //集合类，用NightModeCount决定最多读取几个值

        /// <summary>
        /// Supplies the calc type, the sensor list, the mapping list and the probe-failure section;
        /// when it is null, ToArray writes empty sections. FromArray replaces it only after every
        /// section has been read.
        /// </summary>
        public AutoBrightExtendData AutoBrightSetting { get; set; }//存储自动调亮度的扩展字段:包含显示屏映射数据,光照采集计算方式等

        /// <summary>
        /// Serialized as 16-byte records after the sensor section; a null or empty list writes a
        /// single 0 count byte.
        /// </summary>
        public List<OneSmartBrightEasyConfig> OneDayConfigList { get; set; } //一天中的单条配置集合

        /// <summary>
        /// 转换为数组
        /// </summary>
        /// <param name="arrayData"></param>
        /// <returns></returns>
        public bool ToArray(out byte[] arrayData)
        {
            // The header is written first as a 256-byte placeholder so that each section can be
            // appended after it. It is rewritten at the end, once all offsets are known; the
            // MemoryStream grows as sections are written past its end.
            MemoryStream ms = new MemoryStream();//用于追加数据

            // Header layout: 0 exec type, 1-2 total length, 3-4 sensor section offset, 5-6
            // schedule offset, 7-8 mapping offset, 9 calc type, 10-11 probe-failure offset, 12-18
            // flags and periods, 19 onward night-mode triples. All multi-byte values are
            // little-endian.
            byte[] allFrame = new byte[256];//这一帧需要先写数据后写长度
            int nowLength = 256;//第一个固定长度

            allFrame[0] = (byte)BrightHWExecType;
            // The sensor section starts directly after the header, so its offset is 256 (0x00,
            // 0x01).
            allFrame[3]= (byte)nowLength;
            allFrame[4]= (byte)(nowLength >> 8);

            allFrame[12] = 1;//不使用智能亮度时这个不能为0，否则简易亮度的在控制器工作中关闭智能亮度屏体亮度会变为0

            // startIndex and length are scratch values reused for each section. frameID is the
            // running end offset, that is, where the next section starts.
            int startIndex = 0;
            int length = 0;
            int frameID = 0;

            int orginIndex = 256;//自定义起始位置
            // Writes the placeholder header. The bytes filled in below reach the stream only
            // through the final rewrite.
            ms.Write(allFrame, 0, 256);

            if (this != null)// 
            {
                allFrame[13] = (byte)AutoAdjustPeriod;
                allFrame[14] = (byte)(AutoAdjustPeriod >> 8);

                allFrame[15] = AutoBrightReadLuxCnt; //光照采集次数
                allFrame[16] = (byte)(IsSmartEnable ? 1 : 0);

                if (IsBrightGradualEnable)   //平滑调节开关
                {
                    allFrame[17] = 1;
                }
                else
                {
                    allFrame[17] = 0;
                }

                // Byte 9 stays 0 (AllAverage) when AutoBrightSetting is null.
                if (AutoBrightSetting != null)
                {
                    if (AutoBrightSetting.CalcType == AutoBrightCalcType.AllAverage)
                    {
                        allFrame[9] = 0;
                    }
                    else
                    {
                        allFrame[9] = 1;
                    }
                }


                // Sensor section: a count byte, then 8 bytes per sensor starting at +1. In each
                // record, byte 0 is the kind (0 function card, 1 sender, 2 comm), 1 the port, 2-3
                // the function card index, 4 the sensor index and 5 the sender index; bytes 6-7
                // stay 0.
                if (AutoBrightSetting != null && AutoBrightSetting.UseLightSensorList != null && AutoBrightSetting.UseLightSensorList.Count > 0)
                {
                    length = AutoBrightSetting.UseLightSensorList.Count;

                    byte[] arr = new byte[8 * length + 1];
                    // The count is cast to a byte, so only its low 8 bits are stored.
                    arr[0] = (byte)length;

                    for (int i = 0; i < length; i++)
                    {
                        PeripheralsLocation location = AutoBrightSetting.UseLightSensorList[i];
                        startIndex = i * 8 + 1;
                        // Sender and comm records fill only the fields FromArray reads back for
                        // that kind. Every other kind is written as a function-card record with
                        // all five fields.
                        if (location.SensorType == PeripheralsType.LightSensorOnSender)
                        {
                            arr[startIndex] = 1; //光照采集位置
                            arr[startIndex + 5] = (byte)location.SenderIndex; //光照采集发送卡

                        }
                        else if (location.SensorType == PeripheralsType.LightSensorOnComm)
                        {
                            arr[startIndex + 4] = (byte)location.SensorIndex; //光照采集传感器索引
                            arr[startIndex] = 2; //光照采集位置
                        }
                        else
                        {
                            arr[startIndex] = 0;//功能卡上的传感器

                            arr[startIndex + 1] = (byte)location.PortIndex;
                            arr[startIndex + 2] = (byte)location.FuncCardIndex;
                            arr[startIndex + 3] = (byte)(location.FuncCardIndex >> 8);
                            arr[startIndex + 4] = (byte)location.SensorIndex;
                            arr[startIndex + 5] = (byte)location.SenderIndex;
                        }
                    }
                    if (arr.Length != 0)
                    {
                        ms.Seek(orginIndex, SeekOrigin.Begin);
                        ms.Write(arr, 0, arr.Length);
                    }
                    // Example: two sensors give 1 + 2*8 = 17 bytes, so the schedule section starts
                    // at 256 + 17 = 273.
                    frameID = orginIndex + arr.Length;
                }
                else
                {
                    // With no sensors the section is a single 0 count byte, and the next section
                    // starts at 257.
                    ms.Seek(orginIndex, SeekOrigin.Begin);
                    ms.WriteByte(0);
                    frameID = orginIndex + 1;
                }
                // Bytes 5-6 point to the schedule section, which starts here.
                allFrame[5] = (byte)frameID;
                allFrame[6] = (byte)(frameID >> 8);

                //鉴于可以为空
                if (OneDayConfigList != null && OneDayConfigList.Count > 0)
                {
                    length = OneDayConfigList.Count;

                    // Schedule section: a count byte, then one 16-byte record per entry. Record i
                    // occupies bytes 16*i+1 to 16*i+16, and only its first 7 bytes carry data.
                    byte[] arr = new byte[16 * length + 1];
                    arr[0] = (byte)length;
                    for (int i = 0; i < length; i++)
                    {
                        OneSmartBrightEasyConfig one = OneDayConfigList[i];
                        startIndex = 16 * i;

                        // Hour, minute and second go through CustomTransform.INT2BCD, and
                        // FromArray decodes them with BCD2INT.
                        arr[startIndex + 1] = (CustomTransform.INT2BCD(one.StartTime.Hour));
                        arr[startIndex + 2] = (CustomTransform.INT2BCD(one.StartTime.Minute));
                        arr[startIndex + 3] = (CustomTransform.INT2BCD(one.StartTime.Second));
                        // Byte 4 is 0 for FixBright and 1 for any other schedule type.
                        if (one.ScheduleType == SmartBrightAdjustType.FixBright)
                        {
                            arr[startIndex + 4] = 0;
                        }
                        else
                        {
                            arr[startIndex + 4] = 1;
                        }

                        // The day mask in byte 5 puts Monday at bit 0 and Sunday (DayOfWeek 0) at
                        // bit 6; for example Monday plus Sunday gives 0x41. FromArray undoes this
                        // mapping. A duplicate day just sets the same bit again.
                        int id = 0;
                        foreach (DayOfWeek now in one.CustomDayCollection)
                        {
                            id = (int)now;
                            if (id == 0)
                            {
                                id = 6;
                            }
                            else
                            {
                                id = id - 1;
                            }
                            arr[startIndex + 5] |= (byte)((1 << id));
                        }
                        // BrightPercent is a float, and the cast drops the fraction; for example
                        // 55.9 is stored as 55.
                        arr[startIndex + 6] = (byte)one.BrightPercent;
                        if (one.IsConfigEnable)
                        {
                            //一天中参数的启动
                            arr[startIndex + 7] = 1;
                        }
                        else
                        {
                            arr[startIndex + 7] = 0;
                        }
                    }

                    if (arr.Length != 0)
                    {
                        ms.Seek(frameID, SeekOrigin.Begin);
                        ms.Write(arr, 0, arr.Length);
                    }
                    // Continuing the example: three entries add 1 + 3*16 = 49 bytes, which moves
                    // the next offset from 273 to 322.
                    frameID = frameID + arr.Length;
                }
                else
                {
                    // An empty schedule is a single 0 count byte.
                    ms.Seek(frameID, SeekOrigin.Begin);
                    ms.WriteByte(0);
                    frameID = frameID + 1;
                }
                // Bytes 7-8 point to the mapping section, which starts here.
                allFrame[7] = (byte)frameID;
                allFrame[8] = (byte)(frameID >> 8);

                // Mapping section: a count byte, then 3 bytes per pair: the environment value as
                // 16 bits little-endian, then the display brightness as one byte. Four pairs take
                // 13 bytes.
                if (AutoBrightSetting != null && AutoBrightSetting.AutoBrightMappingList != null && AutoBrightSetting.AutoBrightMappingList.Count > 0)
                {
                    length = AutoBrightSetting.AutoBrightMappingList.Count;

                    byte[] arr = new byte[3 * length + 1];
                    arr[0] = (byte)length;
                    for (int i = 0; i < length; i++)
                    {
                        startIndex = 3 * i;
                        DisplayAutoBrightMapping autoData = AutoBrightSetting.AutoBrightMappingList[i];
                        arr[startIndex + 1] = (byte)autoData.EnvironmentBright;
                        arr[startIndex + 2] = (byte)(autoData.EnvironmentBright >> 8);
                        arr[startIndex + 3] = (byte)autoData.DisplayBright;
                    }
                    if (arr.Length != 0)
                    {
                        ms.Seek(frameID, SeekOrigin.Begin);
                        ms.Write(arr, 0, arr.Length);
                        frameID = frameID + arr.Length;
                    }
                }
                else
                {
                    ms.Seek(frameID, SeekOrigin.Begin);
                    ms.WriteByte(0);
                    frameID = frameID + 1;
                }

                // Bytes 10-11 point to the probe-failure section.
                allFrame[10] = (byte)frameID;
                allFrame[11] = (byte)(frameID >> 8);

                // The probe-failure section, when present, is 3 bytes: count 1, enable flag,
                // brightness byte. When absent it is a single 0, which FromArray reads as a
                // default disabled entry.
                if (AutoBrightSetting != null && AutoBrightSetting.OpticalFailureInfo != null)
                {
                    byte[] arr = new byte[3];
                    arr[0] = 1;
                    if (AutoBrightSetting.OpticalFailureInfo.IsEnable)
                    {
                        arr[1] = 1;
                    }
                    else
                    {
                        arr[1] = 0;
                    }
                    arr[2] = (byte)AutoBrightSetting.OpticalFailureInfo.BrightnessValue;
                    if (arr.Length != 0)
                    {
                        ms.Seek(frameID, SeekOrigin.Begin);
                        ms.Write(arr, 0, arr.Length);
                        frameID = frameID + arr.Length;
                    }
                }
                else
                {
                    ms.Seek(frameID, SeekOrigin.Begin);
                    ms.WriteByte(0);
                    frameID = frameID + 1;
                }
                // Bytes 1-2 hold the end of the last section, which is the whole block length;
                // SmartBrightConfigHW reads this pair to size its second read. Continuing the
                // example, 322 + 13 + 3 = 338 is stored as 0x52, 0x01.
                allFrame[1] = (byte)frameID;
                allFrame[2] = (byte)(frameID >> 8);

                // Changes the object's own properties: after ToArray with no night modes,
                // IsEnableNightMode is false and NightModeCount is 0.
                if (NightModuList == null || NightModuList.Count == 0)
                {
                    IsEnableNightMode = false;
                    NightModeCount = 0;
                }
                // Byte 18 then also takes the count shifted left by one; for example, enabled with
                // two modes gives 1 | 2<<1 = 5.
                if (IsEnableNightMode)
                {
                    allFrame[18] = 1;
                }
                else
                {
                    allFrame[18] = 0;
                }

                //夜间模式
                allFrame[18] = (byte)(allFrame[18] | (NightModeCount << 1));

                // Hours are written as plain binary bytes, not through INT2BCD like the schedule
                // times, and FromArray reads them back the same way.
                for (int i = 0; i < NightModeCount; i++)
                {
                    allFrame[19 + 3 * i] = (byte)NightModuList[i].NightModeMaxBrightPercent;
                    allFrame[20 + 3 * i] = (byte)NightModuList[i].NightModeStartTime.Hour;
                    allFrame[21 + 3 * i] = (byte)NightModuList[i].NightModeEndTime.Hour;
                }
            }
            else
            {
                allFrame[13] = 60;
                allFrame[14] = 0;
                allFrame[15] = 5;
            }
            // Rewrites the finished header over the placeholder so that all offsets and settings
            // reach the output.
            ms.Seek(0, SeekOrigin.Begin);
            ms.Write(allFrame, 0, 256);

            // MemoryStream.ToArray copies the whole stream content regardless of the current
            // position.
            arrayData = ms.ToArray();

            return true;
        }

        /// <summary>
        /// 从数组中获取数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool FromArray(byte[] data)
        {
            // Reads the layout that ToArray writes. Header fields are parsed first and stored at
            // once, while the sections go into locals that become AutoBrightSetting and
            // OneDayConfigList only after every section is read. A false return partway therefore
            // leaves header-derived properties updated and the earlier section properties
            // unchanged.
            if (data == null || data.Length == 0)
            {
                return false;
            }
            #region 未写进入AutoBrightStructForEasyArrangement
            // 0x9A, 0x9B and 0x9C map to HardWareControl, DisDisplayBlack and DisHardWareControl
            // (the member that follows 0x9B). Any other byte, including MannualControl's 0x9D,
            // becomes SoftWareControl.
            byte execway = data[0];
            switch (execway)
            {
                case (byte)BrightnessHWExecType.HardWareControl:
                    BrightHWExecType = BrightnessHWExecType.HardWareControl;
                    break;
                case (byte)BrightnessHWExecType.DisDisplayBlack:
                    BrightHWExecType = BrightnessHWExecType.DisDisplayBlack;
                    break;
                case (byte)BrightnessHWExecType.DisHardWareControl:
                    BrightHWExecType = BrightnessHWExecType.DisHardWareControl;
                    break;
                default:
                    BrightHWExecType = BrightnessHWExecType.SoftWareControl;
                    break;
            }

            // The period is little-endian in bytes 13 and 14; for example 0x2C, 0x01 gives 300.
            AutoAdjustPeriod = data[13] + (data[14] << 8);
            AutoBrightReadLuxCnt = data[15];

            if (data[16] == 1)
            {
                IsSmartEnable = true;
            }
            else
            {
                IsSmartEnable = false;
            }
            if (data[17] == 1)
            {
                IsBrightGradualEnable = true;
            }
            else
            {
                IsBrightGradualEnable = false;
            }

            // Bit 0 of byte 18 is the night-mode switch and bits 1 to 3 are the count; a value of
            // 5 means enabled with two modes.
            if ((data[18] & 0x1) == 1)
            {
                IsEnableNightMode = true; //1:开启夜间模式 0：不开启
            }
            else
            {
                IsEnableNightMode = false; //1:开启夜间模式 0：不开启
            }
            NightModeCount = (byte)((data[18] >> 1) & 0x7);

            // A count of 0, or of 5 to 7, becomes 1, so at least one triple is read from bytes 19
            // to 21 even when night mode is off.
            if ((NightModeCount > 4) || (NightModeCount <= 0))
            {
                NightModeCount = 1;
            }

            NightModuList = new List<NightMode>();
            for (int i = 0; i < NightModeCount; i++)
            {
                NightMode nightMode = new NightMode();
                nightMode.NightModeMaxBrightPercent = data[19 + 3 * i];
                // Hours outside 0-23 fall back to 18 for the start and 7 for the end. Minute and
                // second are fixed at 1, so only the hour carries data.
                int startTime = 18;
                startTime = data[20 + 3 * i];
                if (startTime > 23 || startTime < 0)
                {
                    startTime = 18;
                }
                nightMode.NightModeStartTime = new DateTime(2017, 1, 1, startTime, 1, 1);
                int endTime = 7;
                endTime = data[21 + 3 * i];
                if (endTime > 23 || endTime < 0)
                {
                    endTime = 7;
                }
                nightMode.NightModeEndTime = new DateTime(2017, 1, 1, endTime, 1, 1);
                NightModuList.Add(nightMode);
            }

            // Builds a SetBrightData from a 256-byte image cut from the block. bright is stored
            // whatever FromBytes returns.
            SetBrightData bright = new SetBrightData();
            byte[] setbright = new byte[256];

            // The image is taken from byte 18 on. A block shorter than 274 bytes leaves the rest
            // of the 256-byte image zero.
            if (data.Length < 18)
            {
                return false;
            }
            Array.Copy(data, 18, setbright, 0, Math.Min(data.Length - 18, setbright.Length));
            bright.FromBytes(setbright);
         
            #endregion


            #region
            // Bytes 3-4 give the sensor section offset, which ToArray sets to 256.
            int autoNowId = data[3] + (data[4] << 8);

                AutoBrightExtendData autoExData = new AutoBrightExtendData();//获取数据，后续传递到AutoBrightStructForEasyArrangement对象中
                List<PeripheralsLocation> list1 = new List<PeripheralsLocation>(); //临时变量
                List<OneSmartBrightEasyConfig> list2 = new List<OneSmartBrightEasyConfig>();//临时变量

                //光照采集计算方式
                if (data[9] == 0)
                {
                    // Only 0 in byte 9 maps to AllAverage; any nonzero byte becomes NoMaxMinAver.
                    autoExData.CalcType = AutoBrightCalcType.AllAverage;
                }
                else
                {
                    autoExData.CalcType = AutoBrightCalcType.NoMaxMinAver;
                }

                #endregion
            #region

            // Each section offset must fall inside the block so that its count byte can be read;
            // otherwise parsing stops with false.
            if (autoNowId >= data.Length)
                {
                    return false;
                }
                int length = data[autoNowId];
                int nowIndex = 0;
                for (int i = 0; i < length; i++)
                {
                    // Records start one byte after the count and are 8 bytes apart, matching
                    // ToArray.
                    nowIndex = 8 * i + autoNowId + 1; // 每个传感器位置长度为8
                    PeripheralsLocation location = new PeripheralsLocation();
                    location.SenderIndex = 0;
                    // Kind 0 is a function-card sensor with all fields, 1 a sender sensor and 2 a
                    // comm sensor. Any other kind byte still adds an entry, with the default
                    // SensorType and SenderIndex 0.
                    if (data[nowIndex] == 0)
                    {
                        location.PortIndex = data[nowIndex + 1];
                        location.FuncCardIndex = data[nowIndex + 2] + (data[nowIndex + 3] << 8);
                        location.SensorIndex = data[nowIndex + 4];
                        location.SenderIndex = data[nowIndex + 5];
                        location.SensorType = PeripheralsType.LightSensorOnFuncCardInPort;
                    }
                    else if (data[nowIndex] == 1)
                    {
                        location.SensorType = PeripheralsType.LightSensorOnSender;
                        location.SenderIndex = data[nowIndex + 5];
                    }
                    else if (data[nowIndex] == 2)
                    {
                        location.SenderIndex = 0;
                        location.SensorType = PeripheralsType.LightSensorOnComm;
                        location.SensorIndex = data[nowIndex + 4];
                    }
                    list1.Add(location);
                }
                autoExData.UseLightSensorList = list1;

                // Bytes 5-6 give the schedule section offset.
                autoNowId = data[5] + (data[6] << 8);//5,6
                if (autoNowId >= data.Length)
                {
                    return false;
                }
                length = data[autoNowId];
                for (int i = 0; i < length; i++)
                {
                    // nowIndex is the count position shifted by 16*i, so the +1 to +7 reads below
                    // hit the record that ToArray wrote at 16*i+1.
                    nowIndex = (16) * i + autoNowId; // 每条单条配置长度为16
                    OneSmartBrightEasyConfig configEasy = new OneSmartBrightEasyConfig();
                    configEasy.CustomDayCollection = new List<DayOfWeek>();

                    DateTime startTime;
                    // StartTime is today's date at midnight plus the decoded time; the string
                    // round trip keeps only the date part.
                    DateTime now = DateTime.Today;
                    now = Convert.ToDateTime(now.ToString("yyyy-MM-dd"));

                    startTime = now.Add(new TimeSpan(CustomTransform.BCD2INT(data[nowIndex + 1]), CustomTransform.BCD2INT(data[nowIndex + 2]), CustomTransform.BCD2INT(data[nowIndex + 3])));
                    configEasy.StartTime = startTime;

                    if (data[nowIndex + 4] == 0)
                    {
                        configEasy.ScheduleType = SmartBrightAdjustType.FixBright;
                    }
                    else
                    {
                        configEasy.ScheduleType = SmartBrightAdjustType.AutoBright;
                    }

                    // Bit j, for j from 0 to 5, becomes DayOfWeek j+1 (Monday to Saturday), and
                    // bit 6 becomes Sunday; for example 0x41 gives Monday and Sunday. Bit 7 is
                    // ignored.
                    int dayMask = data[nowIndex + 5];
                    for (int j = 0; j < 7; j++)
                    {
                        if ((1 << j & dayMask) != 0)
                        {
                            if (j == 6)
                            {
                                configEasy.CustomDayCollection.Add(DayOfWeek.Sunday);
                            }
                            else
                            {
                                // Enum.Parse receives the numeric string; for bit 2 it gets "3",
                                // which yields Wednesday.
                                configEasy.CustomDayCollection.Add((DayOfWeek)Enum.Parse(typeof(DayOfWeek), (j + 1).ToString()));
                            }
                        }
                    }
                    // The stored byte becomes the float percent, so no fraction comes back.
                    configEasy.BrightPercent = data[nowIndex + 6];
                    if (data[nowIndex + 7] == 1)
                    {
                        configEasy.IsConfigEnable = true; //单条
                    }
                    else
                    {
                        configEasy.IsConfigEnable = false;
                    }
                    list2.Add(configEasy);
                }

                autoExData.AutoBrightMappingList = new List<DisplayAutoBrightMapping>();

                // Bytes 7-8 give the mapping section offset. Each pair is read from 3*i+1 past the
                // count byte.
                autoNowId = data[7] + (data[8] << 8);//7,8
                if (autoNowId >= data.Length)
                {
                    return false;
                }

                length = data[autoNowId];
                for (int i = 0; i < length; i++)
                {
                    nowIndex = (3) * i + autoNowId; // 每个映射长度为3
                    DisplayAutoBrightMapping dis = new DisplayAutoBrightMapping();
                    dis.EnvironmentBright = data[nowIndex + 1] + (data[nowIndex + 2] << 8);
                    dis.DisplayBright = data[nowIndex + 3];
                    autoExData.AutoBrightMappingList.Add(dis);
                }

                // Bytes 10-11 give the probe-failure offset. A count of 0 leaves the new
                // OpticalProbeFailureInfo at its defaults: disabled, brightness 0.
                autoNowId = data[10] + (data[11] << 8);
                length = data[autoNowId];

                autoExData.OpticalFailureInfo = new OpticalProbeFailureInfo();
                if (length > 0)
                {
                    // Any nonzero flag byte reads as enabled.
                    if (data[autoNowId + 1] == 0)
                    {
                        autoExData.OpticalFailureInfo.IsEnable = false;
                    }
                    else
                    {
                        autoExData.OpticalFailureInfo.IsEnable = true;
                    }
                    autoExData.OpticalFailureInfo.BrightnessValue = data[autoNowId + 2];
                }
                // Sections are published only here, once every one of them has been read.
                autoExData.SetBrightData = bright;
                AutoBrightSetting = autoExData;
                OneDayConfigList = list2;
            #endregion
            return true;
        }
    }

    /// <summary>
    /// 智能亮度配置参数结构体
    /// </summary>
    public class SetBrightData : ICloneable
    {

        /// <summary>
        /// Size of the fixed part of the ToBytes image; sensor records start at this offset.
        /// </summary>
        private const int SET_STORAGESPACE = 32;
        /// <summary>
        /// The byte fields start at 0xFF and the lux limits at 0xFFFF, and ToBytes writes them as
        /// they are unless set. With PosNumber left at 0xFF, ToBytes expects 255 sensor entries.
        /// </summary>
        private byte _posNumber = 0xff;//传感器数据个数
        private byte _sectionNumber = 0xff;//分段亮度映射数据
        private UInt16 _maxLuxData = 0xffff;//光照上限
        private UInt16 _minLuxData = 0xffff;//光照下限
        private byte _maxAdjustBright = 0xff;//最大亮度
        private byte _minAdjustBright = 0xff;//最小亮度
        private bool _isHWAutoBright = false;//是否硬件自动调光
        private bool _isConfigurationSetted = false;//是否已经设置光照参数
        private List<LightSensorData> _lightSensorDataList = new List<LightSensorData>();//光照位置具体数据
        /// <summary>
        /// Has no initializer, so it is CommonMode (0) until set; it is written as the last byte of
        /// the image.
        /// </summary>
        private AdjustMode _selectAdjustMode;  //高蓝光符号      0     普通模式  1   高蓝光模式

        /// <summary>
        /// 是否硬件自动调光
        /// </summary>
        public bool IsHWAutoBright
        {
            get { return _isHWAutoBright; }
            set { _isHWAutoBright = value; }
        }

        /// <summary>
        /// 是否已经设置光照参数
        /// </summary>
        public bool IsConfigurationSetted
        {
            get { return _isConfigurationSetted; }
            set { _isConfigurationSetted = value; }
        }

        /// <summary>
        /// 传感器数据个数
        /// </summary>
        public byte PosNumber { get { return _posNumber; } set { _posNumber = value; } }

        /// <summary>
        /// 分段亮度映射数据
        /// </summary>
        public byte SectionNumber { get { return _sectionNumber; } set { _sectionNumber = value; } }

        /// <summary>
        /// 光照上限
        /// </summary>
        public UInt16 MaxLuxData { get { return _maxLuxData; } set { _maxLuxData = value; } }

        /// <summary>
        /// 光照下限
        /// </summary>
        public UInt16 MinLuxData { get { return _minLuxData; } set { _minLuxData = value; } }

        /// <summary>
        /// 最大亮度
        /// </summary>
        public byte MaxAdjustBright { get { return _maxAdjustBright; } set { _maxAdjustBright = value; } }

        /// <summary>
        /// 最小亮度
        /// </summary>
        public byte MinAdjustBright { get { return _minAdjustBright; } set { _minAdjustBright = value; } }

        /// <summary>
        /// 光照位置具体数据
        /// </summary>
        public List<LightSensorData> LightSensorDataList
        { get { return _lightSensorDataList; } set { _lightSensorDataList = value; } }

        //默认普通模式   
        public AdjustMode SelectAdjustMode
        {
            get { return _selectAdjustMode; }
            set { _selectAdjustMode = value; }
        }
        /// <summary>
        /// Keeps the list reference, and SelectAdjustMode stays CommonMode. iSetAutoBright feeds
        /// IsConfigurationSetted and isEnablingHardwareBrightSPC feeds IsHWAutoBright.
        /// </summary>
        public SetBrightData(byte posNumber, byte sectionNumber, UInt16 maxLuxData, UInt16 minLuxData,
                                byte maxAdjustBright, byte minAdjustBright, bool iSetAutoBright, bool isEnablingHardwareBrightSPC,
                                List<LightSensorData> lightSensorDataList)
        {
            this._posNumber = posNumber;
            this._sectionNumber = sectionNumber;
            this._maxLuxData = maxLuxData;
            this._minLuxData = minLuxData;
            this._maxAdjustBright = maxAdjustBright;
            this._minAdjustBright = minAdjustBright;
            this._lightSensorDataList = lightSensorDataList;
            this._isConfigurationSetted = iSetAutoBright;
            this._isHWAutoBright = isEnablingHardwareBrightSPC;
        }

        /// <summary>
        /// Same as the other constructor, plus the adjust mode.
        /// </summary>
        public SetBrightData(byte posNumber, byte sectionNumber, UInt16 maxLuxData, UInt16 minLuxData,
        byte maxAdjustBright, byte minAdjustBright, bool iSetAutoBright, bool isEnablingHardwareBrightSPC,
        List<LightSensorData> lightSensorDataList, AdjustMode selectAdjustMode)
        {
            _posNumber = posNumber;
            _sectionNumber = sectionNumber;
            _maxLuxData = maxLuxData;
            _minLuxData = minLuxData;
            _maxAdjustBright = maxAdjustBright;
            _minAdjustBright = minAdjustBright;
            _lightSensorDataList = lightSensorDataList;
            _isConfigurationSetted = iSetAutoBright;
            _isHWAutoBright = isEnablingHardwareBrightSPC;
            _selectAdjustMode = selectAdjustMode;
        }

        public SetBrightData()
        {
        }
        /// <summary>
        /// Builds an image of PosNumber*16 + 32 + 1 bytes; for example 2 sensors give 65. Every
        /// byte starts as 0xFF, so unwritten positions stay 0xFF: bytes 2-4, bytes 13-31 and the
        /// unused bytes of each sensor record. Sensor records start at 32, and the adjust mode goes
        /// in the last byte. LightSensorDataList must hold at least PosNumber entries.
        /// </summary>
        public byte[] ToBytes()
        {
            int arrayLength = (PosNumber) * LightSensorData.POS_STORAGE_SPACE + SET_STORAGESPACE + 1;//最后面也需要1位来表示有哪一种模式的调接模式（普通模式或者高蓝光模式）

            byte[] use = new byte[arrayLength];

            byte maxHighByte, maxLowByte, minHighByte, minLowByte;

            for (int i = 0; i < arrayLength; i++)
            {
                use[i] = 0xFF;
            }
            // 0x7D marks hardware auto brightness, and the property is set to match as a side
            // effect of serializing.
            use[0] = 0x7D;
            IsHWAutoBright = true;

            use[1] = PosNumber;

            maxHighByte = (byte)(MaxLuxData >> 8);
            maxLowByte = (byte)MaxLuxData;
            minHighByte = (byte)(MinLuxData >> 8);
            minLowByte = (byte)(MinLuxData);

            // Lux limits are little-endian; for example 1000 gives 0xE8, 0x03.
            use[5] = maxLowByte;
            use[6] = maxHighByte;

            use[7] = minLowByte;
            use[8] = minHighByte;

            use[9] = MaxAdjustBright;
            use[10] = MinAdjustBright;
            use[11] = SectionNumber;

            // 0x05 in byte 12 means configured; FromBytes treats any other value as not
            // configured.
            if (IsConfigurationSetted)
            {
                use[12] = 0x05;
            }
            else
            {
                use[12] = 0;
            }

            for (int i = 0; i < PosNumber; i++)
            {
                int nowStIndex = SET_STORAGESPACE + (LightSensorData.POS_STORAGE_SPACE) * i;
                // Only SendCard is written as 1. Every other site, including None, is written as
                // 0, which FromBytes reads back as FunctionCard.
                if (LightSensorDataList[i].LightSensorSite == EnLightSensorSite.SendCard)
                {
                    use[nowStIndex] = 1;
                }
                else
                {
                    use[nowStIndex] = 0;
                }
                use[nowStIndex + 1] = LightSensorDataList[i].PortAddrPosSite;

                byte highByte = (byte)((LightSensorDataList[i].FunctionCardPosSite) >> 8);
                byte lowByte = (byte)LightSensorDataList[i].FunctionCardPosSite;

                use[nowStIndex + 2] = lowByte;
                use[nowStIndex + 3] = highByte;

                use[nowStIndex + 4] = LightSensorDataList[i].PosInFunctionCardAddr;

            }
            use[arrayLength - 1] = (byte)SelectAdjustMode;
            return use;
        }

        /// <summary>
        /// Reverses ToBytes and needs at least PosNumber*16 + 33 bytes. A 256-byte image therefore
        /// carries at most 13 sensors: 13 need 241 bytes, while 14 need 257 and the call returns
        /// false. IsHWAutoBright and PosNumber are set before that length check, so they keep their
        /// new values even when it fails.
        /// </summary>
        public bool FromBytes(byte[] data)
        {
            if (data == null || data.Length < 2)
            {
                return false;
            }

            // Only 0x7D in byte 0 means hardware auto brightness.
            if (data[0] == 0x7D)
            {
                IsHWAutoBright = true;
            }
            else
            {
                IsHWAutoBright = false;
            }
            PosNumber = data[1];

            int nowArrayLength = (PosNumber) * LightSensorData.POS_STORAGE_SPACE + SET_STORAGESPACE + 1;

            if (data.Length < nowArrayLength)
            {
                return false;
            }
            byte maxLowByte = data[5];
            byte maxHighByte = data[6];

            byte minLowByte = data[7];
            byte minHighByte = data[8];

            MaxLuxData = (UInt16)((maxHighByte << 8) + maxLowByte);
            MinLuxData = (UInt16)((minHighByte << 8) + minLowByte);

            MaxAdjustBright = data[9];
            MinAdjustBright = data[10];
            SectionNumber = data[11];

            if (data[12] == 0x05)
            {
                IsConfigurationSetted = true;
            }
            else
            {
                IsConfigurationSetted = false;
            }
            // A site byte of 0 means FunctionCard and any other value means SendCard. Entries are
            // appended to LightSensorDataList without clearing it, so parsing twice into one
            // object accumulates sensors.
            for (int i = 0; i < PosNumber; i++)
            {
                int nowIcAddr = SET_STORAGESPACE + (LightSensorData.POS_STORAGE_SPACE) * i;
                LightSensorData nowLightSensor = new LightSensorData();
                if (data[nowIcAddr] == 0)
                {
                    nowLightSensor.LightSensorSite = EnLightSensorSite.FunctionCard;
                }
                else
                {
                    nowLightSensor.LightSensorSite = EnLightSensorSite.SendCard;
                }
                nowLightSensor.PortAddrPosSite = data[nowIcAddr + 1];
                byte lowByte = data[nowIcAddr + 2];
                UInt16 positionInIC = (UInt16)((data[nowIcAddr + 3] << 8) + lowByte);

                nowLightSensor.FunctionCardPosSite = positionInIC;
                nowLightSensor.PosInFunctionCardAddr = data[nowIcAddr + 4];

                LightSensorDataList.Add(nowLightSensor);
            }

            // The mode byte follows the sensor records; values other than 0 and 1 fall back to
            // CommonMode.
            int adjustModeIndex = PosNumber * LightSensorData.POS_STORAGE_SPACE + SET_STORAGESPACE;
            int modeIndex = data[adjustModeIndex];
            if (!Enum.IsDefined(typeof(AdjustMode), modeIndex))
            {
                SelectAdjustMode = AdjustMode.CommonMode;
            }
            else
            {
                SelectAdjustMode = (AdjustMode)Enum.Parse(typeof(AdjustMode), modeIndex.ToString());
            }

            return true;
        }

        /// <summary>
        /// Copies every property onto another SetBrightData and deep-copies the sensor list by
        /// cloning each entry, so the two objects share no LightSensorData; a null list stays null.
        /// Returns false, changing nothing, when obj is not a SetBrightData.
        /// </summary>
        public bool CopyTo(object obj)
        {
            if (!(obj is SetBrightData)) return false;

            SetBrightData lightAutoSet = obj as SetBrightData;

            lightAutoSet.IsConfigurationSetted = IsConfigurationSetted;
            lightAutoSet.IsHWAutoBright = IsHWAutoBright;
            lightAutoSet.MaxAdjustBright = MaxAdjustBright;
            lightAutoSet.MaxLuxData = MaxLuxData;
            lightAutoSet.MinAdjustBright = MinAdjustBright;
            lightAutoSet.MinLuxData = MinLuxData;
            lightAutoSet.PosNumber = PosNumber;
            lightAutoSet.SectionNumber = SectionNumber;
            lightAutoSet.SelectAdjustMode = SelectAdjustMode;

            if (LightSensorDataList == null)
            {
                lightAutoSet.LightSensorDataList = null;
            }
            else
            {
                lightAutoSet.LightSensorDataList = new List<LightSensorData>();
                for (int i = 0; i < LightSensorDataList.Count; i++)
                {
                    LightSensorData data = (LightSensorData)LightSensorDataList[i].Clone();
                    lightAutoSet.LightSensorDataList.Add(data);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a new instance filled through CopyTo.
        /// </summary>
        public object Clone()
        {
            SetBrightData retData = new SetBrightData();

            if (!CopyTo(retData))
            {
                return null;
            }
            else
            {
                return retData;
            }
        }
    }


    /// <summary>
    /// 光照传感器的某个位置信息
    /// </summary>
    public class LightSensorData : ICloneable
    {
        /// <summary>
        /// Bytes reserved per sensor in the SetBrightData image; only the first five are written.
        /// </summary>
        public const int POS_STORAGE_SPACE = 16;
        /// <summary>
        /// Defaults: site None and all-ones positions.
        /// </summary>
        private EnLightSensorSite _lightSersorSite = EnLightSensorSite.None;
        private UInt16 _functionCardPosSite = 0xffff;
        private byte _portAddrPosSite = 0xff;
        private byte _posInFunctionCardAddr = 0xff;

        /// <summary>
        /// 光照传感器的位置
        /// </summary>
        public EnLightSensorSite LightSensorSite
        {
            get { return _lightSersorSite; }
            set { _lightSersorSite = value; }
        }

        /// <summary>
        /// 功能卡的位置（以网口顺序为准）
        /// </summary>
        public UInt16 FunctionCardPosSite
        {
            get { return _functionCardPosSite; }
            set { _functionCardPosSite = value; }
        }

        /// <summary>
        /// 端口位置
        /// </summary>
        public byte PortAddrPosSite
        {
            get { return _portAddrPosSite; }
            set { _portAddrPosSite = value; }
        }

        /// <summary>
        /// 传感器在功能卡上的位置
        /// </summary>
        public byte PosInFunctionCardAddr
        {
            get { return _posInFunctionCardAddr; }
            set { _posInFunctionCardAddr = value; }
        }

        /// <summary>
        /// Copies the four properties onto another LightSensorData; returns false for any other
        /// type.
        /// </summary>
        public bool CopyTo(object obj)
        {
            if (!(obj is LightSensorData)) return false;

            (obj as LightSensorData).FunctionCardPosSite = FunctionCardPosSite;
            (obj as LightSensorData).LightSensorSite = LightSensorSite;
            (obj as LightSensorData).PortAddrPosSite = PortAddrPosSite;
            (obj as LightSensorData).PosInFunctionCardAddr = PosInFunctionCardAddr;
            return true;
        }

        /// <summary>
        /// Clones through CopyTo on a fresh instance.
        /// </summary>
        public object Clone()
        {
            LightSensorData retData = new LightSensorData();

            if (!CopyTo(retData))
            {
                return null;
            }
            else
            {
                return retData;
            }
        }
    }

    /// <summary>
    /// One night-mode period. ToArray keeps only the hour of each time, and the percent as a single
    /// byte.
    /// </summary>
    public class NightMode
    {
        /// <summary>
        /// 夜间模式开始时刻
        /// </summary>
        public DateTime NightModeStartTime { get; set; }

        /// <summary>
        /// 夜间模式结束时刻
        /// </summary>
        public DateTime NightModeEndTime { get; set; }

        /// <summary>
        /// 夜间模式最大亮度百分比，0-100
        /// </summary>
        public float NightModeMaxBrightPercent { get; set; }
    }

    /// <summary>
    /// 扩展自动调接参数
    /// </summary>
    public class AutoBrightExtendData
    {
        /// <summary>
        /// 显示屏映射关系
        /// </summary>
        public List<DisplayAutoBrightMapping> AutoBrightMappingList { get; set; }

        /// <summary>
        /// 光照采集计算方式
        /// </summary>
        public AutoBrightCalcType CalcType { get; set; }

        /// <summary>
        /// 使用的智能传感器数据
        /// </summary>
        public List<PeripheralsLocation> UseLightSensorList { get; set; }

        /// <summary>
        /// 光强探头失效处理方式
        /// </summary>
        public OpticalProbeFailureInfo OpticalFailureInfo { get; set; }

        /// <summary>
        /// 用户设置
        /// </summary>
        public SetBrightData SetBrightData { get; set; }
    }

    /// <summary>
    /// 光强探头失效信息
    /// </summary>
    public class OpticalProbeFailureInfo
    {
        /// <summary>
        /// Written as the enable flag byte of the probe-failure section.
        /// </summary>
        public bool IsEnable { get; set; }

        /// <summary>
        /// Written as one byte, so only its low 8 bits are kept.
        /// </summary>
        public int BrightnessValue { get; set; }
    }

    /// <summary>
    /// Location of a light sensor. ToArray and FromArray use only SensorType, PortIndex,
    /// FuncCardIndex, SensorIndex and SenderIndex, and which of these depends on SensorType;
    /// IsEable, CommPort and FirstSenderSN are not in the block.
    /// </summary>
    public class PeripheralsLocation
    {
        public bool IsEable { get; set; }

        public string CommPort { get; set; }

        public string FirstSenderSN { get; set; }

        // 上面的结构由于历史原因在光敏探头处理不到位，再新增SenderIndex存储
        public int SenderIndex { get; set; }

        /// <summary>
        /// LightSensorOnSender uses SenderIndex and LightSensorOnComm uses SensorIndex. Any other
        /// type is written as a function-card sensor using all four indexes.
        /// </summary>
        public PeripheralsType SensorType { get; set; }

        //软辅、硬辅，不再是主卡的东西,不再是单个发送卡的东西
        public int PortIndex { get; set; }
        /// <summary>
        /// Stored as two bytes, little-endian, in the sensor record.
        /// </summary>
        public int FuncCardIndex { get; set; }
        public int SensorIndex { get; set; }
    }

    /// <summary>
    /// 简易智能亮度一天中的单条记录
    /// </summary>
    public class OneSmartBrightEasyConfig
    {
        /// <summary>
        /// Only the start time, schedule type, day collection, brightness percent and enable flag
        /// are written to the block; color temperature, gamma and the adjusted flag are not.
        /// </summary>
        private DateTime _starttime;//开始时间
        private SmartBrightAdjustType _scheduletype;//调节方式
        private bool _isColorTemp;//是否开启色温
        private string _colorTempValue;//色温值，例：6500
        private float _brightPercent;//固定模式对应的亮度百分比，0-100
        private bool _isEnableGamma;//是否开启Gamma
        private float _gammaValue;//Gamma调节范围0.1-5
        /// <summary>
        /// FromArray creates a new list. ToArray iterates it, so it must be non-null for every
        /// entry written.
        /// </summary>
        private List<DayOfWeek> _customdaycollection;//自定义调节时的星期集合,这里使用DayOfWeek，枚举，0-6  0参照c#为星期日
        private bool isHasAdjusted;//该单条配置是否已调节
        /// <summary>
        /// Entries start enabled; the block stores this flag as byte 7 of the record.
        /// </summary>
        private bool _isConfigEnable = true;//当前单条启用

        public bool IsConfigEnable
        {
            get { return _isConfigEnable; }
            set { _isConfigEnable = value; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get { return _starttime; } set { _starttime = value; } }

        /// <summary>
        /// 调节方式
        /// </summary>
        public SmartBrightAdjustType ScheduleType { get { return _scheduletype; } set { _scheduletype = value; } }

        /// <summary>
        /// 是否开启色温
        /// </summary>
        public bool IsColorTemp { get { return _isColorTemp; } set { _isColorTemp = value; } }

        /// <summary>
        /// 色温值，例：6500
        /// </summary>
        public string ColorTempValue { get { return _colorTempValue; } set { _colorTempValue = value; } }

        /// <summary>
        /// 固定模式对应的亮度百分比，0-100，此亮度为最终亮度百分比
        /// </summary>
        public float BrightPercent { get { return _brightPercent; } set { _brightPercent = value; } }

        /// <summary>
        /// 是否使能Gamma设置
        /// </summary>
        public bool IsEnableGamma { get { return _isEnableGamma; } set { _isEnableGamma = value; } }

        /// <summary>
        /// Gamma值
        /// </summary>
        public float GammaValue { get { return _gammaValue; } set { _gammaValue = value; } }

        /// <summary>
        /// 当调节方式选择为自定义方式时，指定的星期集合
        /// </summary>
        public List<DayOfWeek> CustomDayCollection { get { return _customdaycollection; } set { _customdaycollection = value; } }

        /// <summary>
        /// 该单条配置是否已调节
        /// </summary>
        public bool IsHasAdjusted { get => isHasAdjusted; set => isHasAdjusted = value; }
    }

    /// <summary>
    /// 光照传感器检测的光照值和显示屏亮度百分比分段线性匹配
    /// </summary>
    public class DisplayAutoBrightMapping
    {
        /// <summary>
        /// Written as 16 bits little-endian, so values above 65535 lose their high bits.
        /// </summary>
        private int _environmentBright;//自动调接时YYYYYYYY对应的环境光照值
        /// <summary>
        /// Written as one byte.
        /// </summary>
        private int _displayBright;//自动调接时XXXX对应的环境光照能调节的亮度值

        /// <summary>
        /// 自动调接时YYYYYYYY对应的环境光照值
        /// </summary>
        public int EnvironmentBright { get { return _environmentBright; } set { _environmentBright = value; } }

        /// <summary>
        /// 自动调接时XXXX对应的环境光照能调节的亮度值
        /// </summary>
        public int DisplayBright { get { return _displayBright; } set { _displayBright = value; } }
    }
}
