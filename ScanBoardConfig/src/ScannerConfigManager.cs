/*
 * Reads blocks of receive-card register memory through the server proxy and saves them as one
 * binary record file. RecoveryScannerParameter reads four fixed blocks. CopyAllScannerParameter
 * first reads a 512-byte parameter block, derives three further block sizes from it, drops
 * zero-size ones, then reads those together with fixed blocks. Each read goes through
 * ReadScannerData, which sends an asynchronous request and blocks the calling thread until the
 * completion callback signals or a wait limit passes. The collected blocks become records
 * serialized by GetOneRecordData and framed by WriteSendRequestToFile behind a 64-byte header, and
 * the outcome is reported through the optional callback.
 */
using Nova.LCT.GigabitSystem.Assistant;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.Message.Client;
using Nova.Message.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace ScanBoardConfig
{
    /// <summary>
    /// Outcome codes passed to the callback. Sucess is declared equal to Success, so both names
    /// compare as the same value.
    /// </summary>
    public enum ReasultCallBack
    {
        ServerError = 0,
        ScannerAddrError,
        ReadScannerError,
        SaveFileError,
        DataAnalysisError,
        Success, Sucess = Success
    }
    /// <summary>
    /// 扫描板设置类
    /// </summary>
    public class ScannerConfigManager
    {
        /// <summary>
        /// The private constructor leaves the static methods as the only way to use the class.
        /// </summary>
        private ScannerConfigManager()
        {
        }

        /// <summary>
        /// Validates the proxy and address first, reporting ServerError or ScannerAddrError before
        /// any request is sent.
        /// </summary>
        public static void RecoveryScannerParameter(ILCTServerBaseProxy serverProxy, ScannerAddr scannerAddr, string filePath, Action<ReasultCallBack> callback)
        {
            if (serverProxy == null)
            {
                if (callback != null)
                    callback(ReasultCallBack.ServerError);
                return;
            }
            if (scannerAddr == null)
            {
                if (callback != null)
                    callback(ReasultCallBack.ScannerAddrError);
                return;
            }
            // Addresses are built by shifting the top byte, e.g. 0x02 << 24 equals 0x02000000,
            // matching the comment above each entry.
            List<ReadDataStruct> dataStructList = new List<ReadDataStruct>();
            //0x0200_0000
            dataStructList.Add(new ReadDataStruct((0x02 << 24), 512, "0x0200_0000", 2000));
            //0x0500_0000
            dataStructList.Add(new ReadDataStruct((0x05 << 24), 2048, "0x0500_0000", 2000));
            //0x0600_0000
            dataStructList.Add(new ReadDataStruct((0x06 << 24), 512, "0x0600_0000", 2000));
            //0x1b00_0000
            dataStructList.Add(new ReadDataStruct((0x1B << 24), 512, "0x1B00_0000", 2000));


            List<ScanBdRecordNoSendParams> recrodNoSendList = new List<ScanBdRecordNoSendParams>();


            // Reading stops at the first failed block, so no file is written unless all four
            // blocks arrive. Only then does the write result choose between Success and
            // SaveFileError.
            foreach (var item in dataStructList)
            {
                byte[] data = ReadScannerData(serverProxy, scannerAddr, item);
                if (data == null)
                {
                    if (callback != null)
                        callback(ReasultCallBack.ReadScannerError);
                    return;
                }
                // The record address is rebuilt as (high << 16) + low. For example, high 0x0200
                // with low 0x0000 gives 0x02000000, and the delay field is written as 0.
                ScanBdRecordNoSendParams record = new ScanBdRecordNoSendParams()
                {
                    ScanBdAddr = ((uint)item.RegisterHighAddr << 16) + item.RegisterLowAddr,
                    ParamsData = data,
                    DelayMillisecond = 0
                };
                recrodNoSendList.Add(record);
            }
            //写入文件
            if (WriteSendRequestToFile(recrodNoSendList, filePath))
            {
                if (callback != null)
                    callback(ReasultCallBack.Success);
            }
            else
            {
                if (callback != null)
                    callback(ReasultCallBack.SaveFileError);
            }
        }

        /// <summary>
        /// Unlike RecoveryScannerParameter, the list of blocks depends on the card's own parameter
        /// block, so that block is read and parsed before the rest are queued.
        /// </summary>
        public static void CopyAllScannerParameter(ILCTServerBaseProxy serverProxy, ScannerAddr scannerAddr, string filePath, Action<ReasultCallBack> callback)
        {
            if (serverProxy == null)
            {
                if (callback != null)
                    callback(ReasultCallBack.ServerError);
                return;
            }
            if (scannerAddr == null)
            {
                if (callback != null)
                    callback(ReasultCallBack.ScannerAddrError);
                return;
            }
            List<ReadDataStruct> dataStructList = new List<ReadDataStruct>();
            List<ScanBdRecordNoSendParams> recrodNoSendList = new List<ScanBdRecordNoSendParams>();
            //0x0200_0000
            ReadDataStruct readData = new ReadDataStruct((0x02 << 24), 512, "ScannerParam", 10000);
            //读取接收卡参数
             var data = ReadScannerData(serverProxy, scannerAddr, readData);
             if (data == null)
             {
                 SystemLogCtrl.Error(string.Format("#sll >> 读取的接收卡参数为null"));
                if (callback != null)
                    callback(ReasultCallBack.ReadScannerError);
                return;
            }
            // The parameter block is stored as the first record, ahead of every block whose size
            // was derived from it.
            recrodNoSendList.Add(new ScanBdRecordNoSendParams()
            {
                ScanBdAddr = ((uint)readData.RegisterHighAddr << 16) + readData.RegisterLowAddr,
                DelayMillisecond = 0,
                ParamsData = data
            });
            //解数据
            ScannerParam scannerParam = GetScannerParam(data);
            // A null result means GetScannerParam caught an exception while parsing. Otherwise the
            // three derived blocks are queued with a timeout of Length / 256 * 50 ms, never below
            // 3000. For example, 16384 bytes gives 64 * 50 = 3200 ms, while 4096 bytes gives 800,
            // which is raised to 3000.
            if (scannerParam == null)
            {
                SystemLogCtrl.Error(string.Format("#sll >>获取到的 scannerParam 为空"));
                if (callback != null)
                    callback(ReasultCallBack.DataAnalysisError);
                return;
            }
            //0x0300_0000
            dataStructList.Add(new ReadDataStruct((0x03 << 24), scannerParam.Length_0x03000000, "0x0300_0000", scannerParam.Length_0x03000000 / 256 * 50 < 3000 ? 3000 : scannerParam.Length_0x03000000 / 256 * 50));
            //0x0400_0000
            dataStructList.Add(new ReadDataStruct((0x04 << 24), scannerParam.Length_0x04000000, "0x0400_0000", scannerParam.Length_0x04000000 / 256 * 50 < 3000 ? 3000 : scannerParam.Length_0x04000000 / 256 * 50));
            //0x0300_4000
            dataStructList.Add(new ReadDataStruct((0x03 << 24) + 0x04000, scannerParam.Length_0x03004000, "0x0300_4000", scannerParam.Length_0x03004000 / 256 * 50 < 3000 ? 3000 : scannerParam.Length_0x03004000 / 256 * 50));
            //0x0500_0000
            dataStructList.Add(new ReadDataStruct((0x05 << 24), 2048, "0x0500_0000", 30000));
            //0x0600_0000
            dataStructList.Add(new ReadDataStruct((0x06 << 24), 512, "0x0600_0000", 30000));
            //0x0e00_0000
            dataStructList.Add(new ReadDataStruct((0x0e << 24), 256, "0x0E00_0000", 30000));
            //0x0f00_0000
            dataStructList.Add(new ReadDataStruct((0x0f << 24), 256, "0x0F00_0000", 30000));
            //0x1000_0000
            dataStructList.Add(new ReadDataStruct((0x10 << 24), 256, "0x1000_0000", 30000));
            //0x1a00_0000
            dataStructList.Add(new ReadDataStruct((0x1A << 24), 256, "0x1A00_0000", 30000));
            //0x0300_0800
            dataStructList.Add(new ReadDataStruct((0x03 << 24) + 0x00800, 2048, "0x0300_0800", 30000));
            //0x1b00_0000
            dataStructList.Add(new ReadDataStruct((0x1B << 24), 512, "0x1B00_0000", 30000));
            //0x2800_0000
            dataStructList.Add(new ReadDataStruct((0x28 << 24), 256, "0x2800_0000", 30000));
            //0x0300_2000
            dataStructList.Add(new ReadDataStruct((0x03 << 24) + 0x02000, 4096, "0x0300_2000", 30000));
            // The loop walks backwards so RemoveAt never shifts entries not yet visited. Only the
            // three derived blocks can have length zero, since every other entry uses a fixed
            // size.
            for (int i = dataStructList.Count - 1; i >= 0; i--)
            {
                if (dataStructList[i].DataLengh == 0)
                    dataStructList.RemoveAt(i);
            }
            // Any failed read aborts the whole copy, so a partly read card never produces a file.
            foreach (var item in dataStructList)
            {
                data = ReadScannerData(serverProxy, scannerAddr, item);
                if (data == null)
                {
                    SystemLogCtrl.Error(string.Format("#sll >> 读取到的接收卡数据为null"));
                    if (callback != null)
                        callback(ReasultCallBack.ReadScannerError);
                    return;
                }
                ScanBdRecordNoSendParams record = new ScanBdRecordNoSendParams()
                {
                    ScanBdAddr = ((uint)item.RegisterHighAddr << 16) + item.RegisterLowAddr,
                    ParamsData = data,
                    DelayMillisecond = 0
                };
                recrodNoSendList.Add(record);
            }

            // Appends a final one-byte zero record at address 0x01000012 after all the blocks that
            // were read.
            var record1 = new ScanBdRecordNoSendParams()
            {
                ScanBdAddr = 0x01000012,
                ParamsData = new byte[1],
                DelayMillisecond = 0
            };
            recrodNoSendList.Add(record1);
            //写入文件
            if (WriteSendRequestToFile(recrodNoSendList, filePath))
            {
                if (callback != null)
                    callback(ReasultCallBack.Success);
            }
            else
            {
                SystemLogCtrl.Error(string.Format("#sll >> 接收卡信息写入文件失败。"));
                if (callback != null)
                    callback(ReasultCallBack.SaveFileError);
            }
        }

        #region Assist

        /// <summary>
        /// Turns the proxy's callback-based read into a blocking call. The data is returned only
        /// when the request completes with all three success codes and the reply length equals the
        /// requested length. Bad arguments, a refused send, a wait timeout or a failed completion
        /// all return null.
        /// </summary>
        private static byte[] ReadScannerData(ILCTServerBaseProxy proxy, ScannerAddr scannerAddr, ReadDataStruct readStruct)
        {
            if (proxy == null || scannerAddr == null || readStruct == null)
            {
                SystemLogCtrl.Error(string.Format("#sll >>proxy == null || scannerAddr == null || readStruct == null"));
                return null;
            }
            bool isReadSuccess = false;

            byte[] readData = null;

            // A manual-reset event set by the completion callback on every path. The captured
            // isReadSuccess and readData are read only after the wait returns.
            ManualResetEvent autoResetEvent = new ManualResetEvent(false);

            PackageRequestReadData requestReadData = new PackageRequestReadData(
                scannerAddr.PortName,
                (Byte)ScreenPacketAddressType.ADDRESSTYPE_SCAN,
                scannerAddr.SenderIndex,
                (Byte)ProtocolCode.UDP_CODE,
                scannerAddr.PortIndex,
                scannerAddr.ScanIndex,
                (uint)readStruct.RegisterHighAddr,
                readStruct.RegisterLowAddr,
                (byte)UpgradeType.UPGRADE_DONT,
                readStruct.TimeOut,
                readStruct.Tag,
                readStruct.DataLengh, null,
                (object sender, CompletePackageRequestEventArgs e) =>
                {
                    SystemLogCtrl.Error(string.Format("#sll ReadScannerData >> 高位地址：{0}，低位地址：{1}", readStruct.RegisterHighAddr, readStruct.RegisterLowAddr));
                    SystemLogCtrl.Error(string.Format("#sll ReadScannerData >> 超时时间：{0}", readStruct.TimeOut));
                    SystemLogCtrl.Error(string.Format("#sll ReadScannerData >> 收到回调。"));
                    if (!IsRequestOK(e))
                    {
                        isReadSuccess = false;
                        autoResetEvent.Set();
                        SystemLogCtrl.Error(string.Format("#sll >>IsRequestOK false"));
                        return;
                    }
                    PackageRequestReadData requestData = e.Request as PackageRequestReadData;
                    // Rejects a reply of any other length, so every array returned has exactly
                    // DataLengh bytes. GetScannerParam relies on this for its fixed byte offsets.
                    if (requestData == null || requestData.Data == null || requestData.Data.Length != readStruct.DataLengh)
                    {
                        isReadSuccess = false;
                        autoResetEvent.Set();
                        SystemLogCtrl.Error(string.Format("#sll >>requestData.Data.Length != readStruct.DataLengh"));
                        return;
                    }
                    readData = requestData.Data;
                    isReadSuccess = true;
                    autoResetEvent.Set();
                    return;
                });
            autoResetEvent.Reset();
            SystemLogCtrl.Error(string.Format("#sll ReadScannerData >> 高位地址：{0}，低位地址：{1},开始等待。", readStruct.RegisterHighAddr, readStruct.RegisterLowAddr));
            SystemLogCtrl.Error(string.Format("#sll >> 数据长度：{0}", readStruct.DataLengh));
            // When the proxy refuses the request, null is returned at once without waiting on the
            // event.
            if (!proxy.SendRequestReadData(requestReadData))
            {
                return null;
            }
            // The local wait is at least 30000 ms. A request timeout above that extends it to
            // timeout + 10000, e.g. 40000 gives 50000 ms, while 2000 or 30000 leave it at 30000.
            int timeWaite = 30000;
            if (readStruct?.TimeOut > timeWaite)
            {
                timeWaite = readStruct.TimeOut + 10000;
            }
            // After a wait timeout, a callback that arrives later still sets the captured
            // variables, but nothing reads them.
            if (!autoResetEvent.WaitOne(timeWaite))
            {
                SystemLogCtrl.Error(string.Format("#sll >> 获取接收卡参数超时。"));
                return null;
            }
            SystemLogCtrl.Error(string.Format("#sll ReadScannerData >> 高位地址：{0}，低位地址：{1},等待结束。", readStruct.RegisterHighAddr, readStruct.RegisterLowAddr));
            if (!isReadSuccess)
            {
                return null;
            }
            return readData;
        }

        /// <summary>
        /// The ack code, communication result and package result must all report success; any other
        /// combination counts as a failed read.
        /// </summary>
        private static bool IsRequestOK(CompletePackageRequestEventArgs e)
        {
            if (e.Request.AckCode == (ushort)OperationResults.SUCCESS && e.Request.CommResult == Nova.IO.Port.CommResults.SUCCESS && e.Request.PackResult == PackageResults.SUCCESS)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds the whole file in memory: the ASCII title at offset 0, header fields at bytes
        /// 4–11 and zeros up to 64, then each record back to back. A null or empty list returns
        /// false and writes nothing, and any exception also returns false.
        /// </summary>
        private static bool WriteSendRequestToFile(List<ScanBdRecordNoSendParams> scanBdRdNoSendParamsList, string filePath)
        {
            if (scanBdRdNoSendParamsList == null || scanBdRdNoSendParamsList.Count == 0)
                return false;

            try
            {
                ushort crcType = 1001;

                string title = "RCCB";

                MemoryStream msSend = new MemoryStream();

                byte[] bTitle = ASCIIEncoding.ASCII.GetBytes(title);

                msSend.Write(bTitle, 0, bTitle.Length);

                // Seeking past the end and then writing zero-fills bytes 4–63, which are patched
                // in the array afterwards.
                msSend.Seek(64, SeekOrigin.Begin);

                foreach (var scanBdRdNoDelay in scanBdRdNoSendParamsList)
                {
                    byte[] oneRecordData = GetOneRecordData(scanBdRdNoDelay);
                    msSend.Write(oneRecordData, 0, oneRecordData.Length);
                }

                //最后记录所有数据写入文件
                byte[] adjSetData = msSend.ToArray();

                msSend.Close();

                // The size counts the whole file, header included, and is stored little-endian at
                // bytes 4–7. For example, one 544-byte record gives 608 = 0x260, stored as 60 02
                // 00 00.
                int addSize = adjSetData.Length;

                //先写入大小
                adjSetData[4] = (byte)addSize;
                adjSetData[5] = (byte)(addSize >> 8);
                adjSetData[6] = (byte)(addSize >> 16);
                adjSetData[7] = (byte)(addSize >> 24);

                //计算校验值
                ushort wBCC = CustomTransform.CaculateCRC(adjSetData, 64, (addSize - 64), (ushort)0x5555);

                // The checksum covers only the records from offset 64 onward, starts from 0x5555
                // and is stored little-endian at bytes 8–9. The type value 1001 follows at bytes
                // 10–11.
                adjSetData[8] = (byte)(wBCC);
                adjSetData[9] = (byte)(wBCC >> 8);

                //解析类型
                adjSetData[10] = (byte)crcType;
                adjSetData[11] = (byte)(crcType >> 8);

                // Deleting first matters because OpenOrCreate does not truncate, so a longer old
                // file would otherwise keep its trailing bytes.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
                {
                    BinaryWriter bw = new BinaryWriter(fs);
                    bw.Write(adjSetData, 0, adjSetData.Length);
                    bw.Flush();
                    bw.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each record is a 32-byte header followed by the parameter bytes. The header holds total
        /// size at 0–3, type 1 at 4–5, address at 6–9, parameter length at 10–13 and delay at
        /// 14–15, all little-endian. For example, a 256-byte block at 0x0E000000 yields a 288-byte
        /// record with size bytes 20 01 00 00 and address bytes 00 00 00 0E.
        /// </summary>
        private static byte[] GetOneRecordData(ScanBdRecordNoSendParams record)
        {
            int reocrdSize = record.ParamsData.Length + 32;

            int costType = 1;

            int paramSize = record.ParamsData.Length;

            int nDelay = record.DelayMillisecond;

            /*oneRecordDataArray 数组包括的值：
             * 数据总长度是数组 Params 长度 + 32 字节。
             * Size：数据总长度。
             * CostType：记录类型，0 为不需要发送的记录，1 为需要发送的记录。
             * Offset：偏移值
             * ParaSize：参数长度
             * nDelay：该条记录需要发送的时间间隔，单位ms。
             * 剩余数组存放参数
             */
            byte[] oneRecordDataArray = new byte[reocrdSize];

            //Size 地址
            oneRecordDataArray[0] = (byte)reocrdSize;
            oneRecordDataArray[1] = (byte)(reocrdSize >> 8);
            oneRecordDataArray[2] = (byte)(reocrdSize >> 16);
            oneRecordDataArray[3] = (byte)(reocrdSize >> 24);

            //CostType 地址
            oneRecordDataArray[4] = (byte)(costType);
            oneRecordDataArray[5] = (byte)(costType >> 8);

            //Offset 地址
            oneRecordDataArray[6] = (byte)(record.ScanBdAddr);
            oneRecordDataArray[7] = (byte)(record.ScanBdAddr >> 8);
            oneRecordDataArray[8] = (byte)(record.ScanBdAddr >> 16);
            oneRecordDataArray[9] = (byte)(record.ScanBdAddr >> 24);

            //ParaSize 地址
            oneRecordDataArray[10] = (byte)(paramSize);
            oneRecordDataArray[11] = (byte)(paramSize >> 8);
            oneRecordDataArray[12] = (byte)(paramSize >> 16);
            oneRecordDataArray[13] = (byte)(paramSize >> 24);

            //Delay 地址
            oneRecordDataArray[14] = (byte)(nDelay);
            oneRecordDataArray[15] = (byte)(nDelay >> 8);

            // Parameters start at offset 32, leaving bytes 16–31 zero; only the low 16 bits of the
            // delay were stored above.
            Array.Copy(record.ParamsData, 0, oneRecordDataArray, 32, paramSize);

            return oneRecordDataArray;
        }

        /// <summary>
        /// Byte counts for the three blocks whose size varies per card; they are set only by
        /// GetScannerParam.
        /// </summary>
        private class ScannerParam
        {
            public int Length_0x03000000
            {
                get;
                set;
            }
            public int Length_0x04000000
            {
                get;
                set;
            }
            public int Length_0x03004000
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Derives the three lengths from fixed offsets in the 512-byte parameter block. Any
        /// exception is logged and turned into null.
        /// </summary>
        private static ScannerParam GetScannerParam(byte[] array)
        {
            try
            {
                ScannerParam sacnnerParam = new ScannerParam();
                // The value comes from bytes 29–30 read little-endian, e.g. 00 01 gives 256.
                sacnnerParam.Length_0x03000000 = array[29] | (array[30] << 8);            
                sacnnerParam.Length_0x04000000 = 0;
                // This length stays 0 unless bit 0 of byte 33 is set. Then it is byte 34 × the
                // 29–30 value × byte 13 × 4 when bit 4 of byte 251 is set, else × 2. For example,
                // 2 × 256 × 3 × 2 = 3072.
                if ((array[33] & 0x01) == 0x01)
                {
                    if ((array[251] & 0x10) == 0x10)
                    {
                        sacnnerParam.Length_0x04000000 = (array[34]) * (array[29] | (array[30] << 8)) * (array[13]) * 4;
                    }
                    else
                    {
                        sacnnerParam.Length_0x04000000 = (array[34]) * (array[29] | (array[30] << 8)) * (array[13]) * 2;
                    }

                }
                sacnnerParam.Length_0x03004000 = 0;
                // The length becomes 0x1000 only when the high four bits of byte 33 are zero;
                // otherwise it stays 0 and the block is dropped.
                if ((array[33] >> 4) == 0)
                {

                    sacnnerParam.Length_0x03004000 = 0x1000;
                }
                return sacnnerParam;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error(string.Format("#sll >> error:{0}", ex.Message));
                return null;
            }
        }

        #endregion
    }
}
