/*
 * Moves color-management and fine-grayscale coefficients between JSON or zip files on disk and the
 * receiving cards of the selected LED screen, and can ask the cards to store their parameters in
 * flash. Upload paths parse a file into byte buffers and send one write request per sender/port
 * pair to the card broadcast address through _serverProxy, with a completion callback attached to
 * the last request only. Read paths instead address one live card found by GetAliveScan. Each send
 * blocks the calling thread on an AutoResetEvent that the callback signals, with a fixed timeout.
 * The methods share _curSelectScreenIndex, _selectedPortName and _lastInfoList.softData.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.LCT.Message;
using Nova.Correct.ComputeCommon;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.Message.Common;
using Nova.Equipment.Protocol.TGProtocol;
using System.Threading.Tasks;
using Nova.LCT.GigabitSystem.PollingScannerRegister;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ICSharpCode.SharpZipLib.Zip;
using Nova.LCT.GigabitSystem.Log;


namespace ImagequalityEngine
{
    public partial class ImagequalityEdit : Form
    {
        /// <summary>
        /// Keeps the last buffers sent to the cards. softData mirrors the 256-byte color-management
        /// block, so byte 193 can be carried into the next upload.
        /// </summary>
        /// <summary>
        /// Reads one color channel's fine-grayscale coefficients from a single live receiving card,
        /// not from every card. colorType picks the channel, and the result is copied into a fresh
        /// buffer of lenth bytes. If no reply arrives within the wait, it returns false.
        /// </summary>
        bool ReadScannerGrayScaleCoef(int colorType,out byte[] da,int lenth= 2048)
        {
            // res starts true and is cleared only by the callback, when the reply reports a failed
            // pack, a communication error or a non-ACK code.
            bool res = true;
            da = new byte[lenth];
            byte[] data = new byte[lenth];
            PollingScannerRegisterAccessor.PackInfo m_SelectScaner = GetAliveScan(_ledDisplayInfoList[_curSelectScreenIndex]);
            // With no live card the method returns false before any request is sent, and da stays
            // a zeroed buffer of lenth bytes.
            if (null == m_SelectScaner)
            {
                SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  获取活动状态接收卡失败"));
                return false;
            }
            AutoResetEvent locker = new AutoResetEvent(false);
            // The lambda passed last is the completion callback; it runs when the proxy finishes
            // the request and signals locker on both branches.
            var packageRequestData = TGProtocolParser.ReadScannerGrayScaleCoef(
                          _selectedPortName
                         , m_SelectScaner.Sender
                          , m_SelectScaner.Port
                          , m_SelectScaner.Scanner
                          , CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT
                          , ""
                          , colorType
                         ,null
                         , (object sender, CompletePackageRequestEventArgs e) =>
                         {

                             if (e.Request.PackResult != PackageResults.Successful || e.Request.CommResult != CommResults.OK || e.Request.AckCode != (byte)TGAckCode.ACK)
                             {
                                 SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> ReadAdjustMatrixAndEnable >> 读取颜色管理系数失败 Faild!!!!!e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}"
                                                                    , e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                                 res = false;
                             }
                             else
                             {
                                 // On success the reply payload replaces the zeroed local buffer;
                                 // the failure branch leaves the zeroed buffer in place.
                                 data = ((PackageRequestReadData)e.Request).Data;

                             }
                             // Set is reached on both branches, so the waiting caller wakes for a
                             // failed reply as well as a good one.
                             locker.Set();

                         });
            _serverProxy.SendRequestReadData(packageRequestData);
            // The callback runs on another thread, so this wait is the only thing keeping data
            // from being read before the reply lands. The 2000 ms limit stops a silent card from
            // blocking the caller, and a card that did not answer in it counts as a failed read.
            if (!locker.WaitOne(2000, false))
            {
                return false;
            }
            // The reply must hold at least lenth bytes (2048 by default), or Array.Copy throws
            // ArgumentException here.
            Array.Copy(data, 0, da, 0, lenth);

            return res;
        }

        /// <summary>
        /// Extracts each entry of a zip archive under unZipDestination with SharpZipLib's
        /// forward-only ZipInputStream, so entries come in archive order and each entry's bytes are
        /// consumed before GetNextEntry moves on.
        /// </summary>
        void UnZip(string fileToUnZip, string unZipDestination)
        {


            Stream s = File.OpenRead(fileToUnZip);
            ZipInputStream zipstream = new ZipInputStream(s);
            ZipEntry entry;

            // The archive's own base name is cut out between the last backslash and the last dot:
            // for "C:\coef\pack.zip" name_begin is 8 and name_end is 11, giving "pack". It is used
            // only for the fallback file name below.
            int name_begin = fileToUnZip.LastIndexOf("\\") + 1;
            int name_end = fileToUnZip.LastIndexOf(".") - 1;
            string fileName = fileToUnZip.Substring(name_begin, name_end - name_begin + 1);
            while ((entry = zipstream.GetNextEntry()) != null)
            {
                unZipDestination += "/";
                // mFilename is empty for directory entries such as "sub/", so those only create
                // their folder and write no file.
                string mFilename = Path.GetFileName(entry.Name);
                // dir is the folder that will hold the entry, ending in a slash so the file name
                // can be appended directly.
                string dir = Path.GetDirectoryName(unZipDestination + entry.Name) + "/";

                // Entries whose folder resolves outside the destination, for example names
                // climbing out with "..", are skipped and nothing is written for them.
                if (!IsPathUnderFolder(unZipDestination, dir))
                {
                    continue;
                }

                Directory.CreateDirectory(dir);

                if (!String.IsNullOrEmpty(mFilename))
                {
                    FileStream m_FileStream = null;
                    try
                    {
                        m_FileStream = File.Create(dir + mFilename);
                    }
                    catch
                    {
                        // If the entry's own name cannot be created, the file is named after the
                        // archive plus the entry's last three characters: entry "数据.bin" inside
                        // "pack.zip" becomes "pack.bin". Substring needs a name of at least three
                        // characters, and a second create failure throws out of UnZip.
                        mFilename = fileName + "." + mFilename.Substring(mFilename.Length - 3, 3);
                        m_FileStream = File.Create(dir + mFilename);
                    }
                    int size = 2048;
                    byte[] data = new byte[2048];
                    while (true)
                    {
                        // Read returns bytes of the current entry only and 0 at its end, so this
                        // loop copies exactly one entry in chunks of up to 2048 bytes.
                        size = zipstream.Read(data, 0, data.Length);
                        if (size > 0)
                        {
                            m_FileStream.Write(data, 0, size);
                        }
                        else
                        {
                            break;
                        }
                    }
                    m_FileStream.Close();
                }
            }
            zipstream.Close();
        }

        /// <summary>
        /// Tells whether path, once made absolute, lies inside baseFolder, comparing
        /// case-insensitively.
        /// </summary>
        private static bool IsPathUnderFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder);
            // A separator is appended to the root so that a sibling folder sharing a prefix does
            // not pass: base "C:\out" becomes "C:\out\", and "C:\output\a" no longer matches.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            // GetFullPath collapses "." and ".." segments before the prefix test, so "C:\out\..\x"
            // resolves to "C:\x" and fails.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes a byte array to the error log as comma-separated decimal values after msg; bytes
        /// 1, 200, 3 appear as "[1,200,3]".
        /// </summary>
        void SetCoefLog(byte[] coef, string msg)
        {
            string coefLog = string.Empty;

            // A null array logs a fixed placeholder text instead of values.
            if (coef == null)
            {
                coefLog = "数据为null";
            }
            else
            {
                for (int i = 0; i < coef.Length; i++)
                {
                    // The comma goes before every value except the first, so the list has no
                    // leading or trailing separator.
                    if (coefLog.Length != 0)
                    {
                        coefLog += ",";
                    }
                    coefLog += coef[i];
                }
            }

            SystemLogCtrl.Error(string.Format("ImagequalityEdit >> UploadColorManageCoef >> {0}：[{1}]", msg, coefLog));
        }

        /// <summary>
        /// Builds the 256-byte color-management block from a JSON file, sends it to every port of
        /// the selected screen through SetColorManageCoefData, then stores it in
        /// _lastInfoList.softData.
        /// </summary>
        bool UploadColorManageCoef(string datastr)
        {

            // datastr is a file path; the file must hold a JSON object with the "Screen Info",
            // "TargetColorGamnut" and "LEDColorGamnut" keys spelled as shown.
            var txt = File.ReadAllText(datastr);
            JObject data = JsonConvert.DeserializeObject(txt) as JObject;

            // An empty luminance for any channel stops the upload before anything is sent, and all
            // three values are logged.
            if (string.IsNullOrEmpty(data["Screen Info"]["RLum"].ToString())
                || string.IsNullOrEmpty(data["Screen Info"]["GLum"].ToString())
                || string.IsNullOrEmpty(data["Screen Info"]["BLum"].ToString()))
            {
                SystemLogCtrl.Error(string.Format("ImagequalityEdit >> UploadColorManageCoef >> 色彩管理上传系数,亮度值为空!!!!!RLum：{0}, GLum:{1}, BLum:{2}",
                                                 data["Screen Info"]["RLum"].ToString(), data["Screen Info"]["GLum"].ToString(), data["Screen Info"]["BLum"].ToString()));
                return false;
            }

            // Luminances must be whole numbers from 0 to 65535; anything else makes ushort.Parse
            // throw out of the method.
            ushort rluma = ushort.Parse(data["Screen Info"]["RLum"].ToString());
            ushort gluma = ushort.Parse(data["Screen Info"]["GLum"].ToString());
            ushort bluma = ushort.Parse(data["Screen Info"]["BLum"].ToString());

            String[] names = Enum.GetNames(typeof(ColorGamutType));
            List<int> targetIndex = new List<int>();
            Dictionary<int, short[]> targetColorMng = new Dictionary<int, short[]>();
            // Each child property of "TargetColorGamnut" is one target: its "index" becomes the
            // slot key and tag, and its "Standard"/"COEF" string holds nine comma-separated
            // values.
            foreach (var token in data["TargetColorGamnut"].Children())
            {
                string colorType = (token as JProperty).Name;
                int index = -1;
                string cof = "";
                index = int.Parse((token as JProperty).Value["index"].ToString());
                cof = (token as JProperty).Value["Standard"]["COEF"].ToString();
                // Brackets and CRLF breaks are stripped and empty pieces dropped, so "[1024,
                // 0,\r\n 0, ...]" yields one string per value, trimmed again before parsing.
                string[] asc = cof.Trim(new char[] { '[', ']' }).Replace("\r\n", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // A target whose COEF does not hold exactly nine values fails the whole upload
                // before anything is sent.
                if (asc.Length != 9)
                {
                    return false;
                }
                short[] coef = new short[asc.Length];
                for (int i = 0; i < asc.Length; i++)
                {
                    coef[i] = short.Parse(asc[i].Trim());
                }
                targetIndex.Add(index);
                // Two targets with the same index make Dictionary.Add throw ArgumentException.
                targetColorMng.Add(index, coef);
            }
            int N = targetIndex.Count;
            // colorID becomes bytes 192 to 255 of the block: its byte 0 holds the target count,
            // byte 2 is set to 1, and bytes from 34 onward list the target indices in JSON order.
            byte[] colorID = new byte[64];
            colorID[0] = (byte)N;
            colorID[2] = 1;
            for (int i = 0; i < N; i++)
            {
                // With targets of index 3 and 7, colorID[34] = 3 and colorID[35] = 7, which land
                // at block offsets 226 and 227.
                colorID[i + 10 + 24] = (byte)targetIndex[i];
            }

            // The slot table is padded to six entries with all-zero coefficient sets under keys
            // 51, 52 and so on; with two targets, keys 51 to 54 are added.
            int less4 = 6 - targetColorMng.Keys.Count;
            for (int i = 0; i < less4; i++)
            {
                int b = 51 + i;
                short[] ss = new short[9];
                targetColorMng.Add(b, ss);
            }
            // Each slot takes 32 bytes, so six slots fill offsets 0 to 191 and the header region
            // starts at 192; bytes 25 to 31 of each slot stay zero.
            byte[] colorCoefBuffer = new byte[256];

            for (int i = 0; i < targetColorMng.Keys.Count; i++)
            {
                // Slot i takes the i-th key of the dictionary's key collection; the key array is
                // rebuilt on each pass.
                int index = targetColorMng.Keys.ToArray()[i];

                short[] value = targetColorMng[index];
                // Each short is stored low byte first: -300 (0xFED4) becomes 0xD4 then 0xFE, since
                // the shift keeps the sign and the byte cast keeps the low eight bits.
                colorCoefBuffer[32 * i + 0] = (byte)value[0];
                colorCoefBuffer[32 * i + 1] = (byte)(value[0] >> 8);
                colorCoefBuffer[32 * i + 2] = (byte)value[1];
                colorCoefBuffer[32 * i + 3] = (byte)(value[1] >> 8);
                colorCoefBuffer[32 * i + 4] = (byte)value[2];
                colorCoefBuffer[32 * i + 5] = (byte)(value[2] >> 8);
                colorCoefBuffer[32 * i + 6] = (byte)value[3];
                colorCoefBuffer[32 * i + 7] = (byte)(value[3] >> 8);
                colorCoefBuffer[32 * i + 8] = (byte)value[4];
                colorCoefBuffer[32 * i + 9] = (byte)(value[4] >> 8);
                colorCoefBuffer[32 * i + 10] = (byte)value[5];
                colorCoefBuffer[32 * i + 11] = (byte)(value[5] >> 8);
                colorCoefBuffer[32 * i + 12] = (byte)value[6];
                colorCoefBuffer[32 * i + 13] = (byte)(value[6] >> 8);
                colorCoefBuffer[32 * i + 14] = (byte)value[7];
                colorCoefBuffer[32 * i + 15] = (byte)(value[7] >> 8);
                colorCoefBuffer[32 * i + 16] = (byte)value[8];
                colorCoefBuffer[32 * i + 17] = (byte)(value[8] >> 8);
                // Bytes 18 to 23 of every slot repeat the same screen luminances for red, green
                // and blue, low byte first.
                colorCoefBuffer[32 * i + 18] = (byte)rluma;
                colorCoefBuffer[32 * i + 19] = (byte)(rluma >> 8);
                colorCoefBuffer[32 * i + 20] = (byte)gluma;
                colorCoefBuffer[32 * i + 21] = (byte)(gluma >> 8);
                colorCoefBuffer[32 * i + 22] = (byte)bluma;
                colorCoefBuffer[32 * i + 23] = (byte)(bluma >> 8);
                // Keys under 50 are written as the slot tag at byte 24; any larger key, including
                // the filler keys from 51, writes 0.
                if (index < 50)
                {
                    colorCoefBuffer[32 * i + 24] = (byte)index;
                }
                else
                {
                    colorCoefBuffer[32 * i + 24] = 0;
                }
            }
            // Copied after the slots so it fills 192 to 255; the gamut points written next
            // overwrite offsets 202 to 225, which colorID leaves zero.
            Array.Copy(colorID, 0, colorCoefBuffer, 192, 64);

            // Each LED primary named redpoint, greenpoint, bluepoint or whitepoint (any letter
            // case) takes six bytes from offset 202 in that order: luminance, then x and y scaled
            // by 1000, each low byte first. Other names are ignored.
            foreach (var token in data["LEDColorGamnut"].Children())
            {
                // Luminance is parsed as float and truncated toward zero; only its low 16 bits
                // reach the buffer.
                int rlum = (int)float.Parse((token as JProperty).Value["lum"].ToString());
                // Chromaticity is scaled to thousandths and truncated: x = 0.6404 gives 640,
                // stored as 0x80 then 0x02.
                int rx = (int)(float.Parse((token as JProperty).Value["x"].ToString()) * 1000);
                int ry = (int)(float.Parse((token as JProperty).Value["y"].ToString()) * 1000);
                switch ((token as JProperty).Name.ToLower())
                {
                    case "redpoint":

                        colorCoefBuffer[202 + 00] = (byte)rlum;
                        colorCoefBuffer[202 + 01] = (byte)(rlum >> 8);
                        colorCoefBuffer[202 + 02] = (byte)rx;
                        colorCoefBuffer[202 + 03] = (byte)(rx >> 8);
                        colorCoefBuffer[202 + 04] = (byte)ry;
                        colorCoefBuffer[202 + 05] = (byte)(ry >> 8);
                        break;
                    case "greenpoint":

                        colorCoefBuffer[202 + 06] = (byte)rlum;
                        colorCoefBuffer[202 + 07] = (byte)(rlum >> 8);
                        colorCoefBuffer[202 + 08] = (byte)rx;
                        colorCoefBuffer[202 + 09] = (byte)(rx >> 8);
                        colorCoefBuffer[202 + 10] = (byte)ry;
                        colorCoefBuffer[202 + 11] = (byte)(ry >> 8);
                        break;
                    case "bluepoint":
                        colorCoefBuffer[202 + 12] = (byte)rlum;
                        colorCoefBuffer[202 + 13] = (byte)(rlum >> 8);
                        colorCoefBuffer[202 + 14] = (byte)rx;
                        colorCoefBuffer[202 + 15] = (byte)(rx >> 8);
                        colorCoefBuffer[202 + 16] = (byte)ry;
                        colorCoefBuffer[202 + 17] = (byte)(ry >> 8);
                        break;
                    case "whitepoint":
                        colorCoefBuffer[202 + 18] = (byte)rlum;
                        colorCoefBuffer[202 + 19] = (byte)(rlum >> 8);
                        colorCoefBuffer[202 + 20] = (byte)rx;
                        colorCoefBuffer[202 + 21] = (byte)(rx >> 8);
                        colorCoefBuffer[202 + 22] = (byte)ry;
                        colorCoefBuffer[202 + 23] = (byte)(ry >> 8);
                        break;
                    default:
                        break;
                }
            }
            // colorID leaves byte 193 at zero, so the value kept in softData from the last block
            // is placed there instead.
            byte cur = _lastInfoList.softData[193];
            colorCoefBuffer[193] = cur;
            // The send comes before logging and before softData is updated; softData receives the
            // new block whatever the send returns.
            bool res = SetColorManageCoefData(colorCoefBuffer);
            SetCoefLog(colorCoefBuffer, "色彩管理的系数");

            // The full 256 bytes overwrite the start of softData, so the next upload carries this
            // block's byte 193 forward.
            Array.Copy(colorCoefBuffer, 0, _lastInfoList.softData, 0, 256);

            return res;
        }

        /// <summary>
        /// Writes the same block to the broadcast card address on every sender/port pair of the
        /// selected screen; the returned result comes from the last pair's reply.
        /// </summary>
        bool SetColorManageCoefData(byte[] data)
        {
            string displayMsg = string.Empty;
            bool res = true;

            List<ScreenPortAddrInfo> m_ScreenPortAddrInfoList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out m_ScreenPortAddrInfoList);
            // An empty port list shows a localized message and returns false without sending.
            if (m_ScreenPortAddrInfoList.Count < 1)
            {
                displayMsg = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(displayMsg);
                Debug.WriteLine("设置接收卡自测试画面RGB失败！");
                return false;
            }

            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);

            for (int i = 0; i < m_ScreenPortAddrInfoList.Count; i++)
            {
                // Earlier pairs are sent with no callback, so their replies are neither logged nor
                // counted in res.
                CompletePackageRequestEventHandler callback = null;

                if (i == m_ScreenPortAddrInfoList.Count - 1)
                {
                    // The callback sets the captured res and then signals waitForMoudelInfo, so
                    // res holds its outcome once the wait below returns.
                    callback = (object sender, CompletePackageRequestEventArgs e) =>
                    {
                        if (e.Request.PackResult != PackageResults.Successful || e.Request.CommResult != CommResults.OK || e.Request.AckCode != (byte)TGAckCode.ACK)
                        {
                            displayMsg = GetLanguageInfo("ColorManageCoefFild", "色彩管理系数上传失败");
                            res = false;

                            SystemLogCtrl.Error(string.Format("ImagequalityEdit >> SetGrayScaleState >> 色彩管理上传系数 Faild!!!!!e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}"
                                                                , e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                        }
                        else
                        {
                            res = true;
                        }
                        waitForMoudelInfo.Set();

                    };


                }
                var packageRequestData = TGProtocolParser.SetScanner_ColorManageCoefData(_selectedPortName
                                                                                        , m_ScreenPortAddrInfoList[i].SenderIndex
                                                                                        , m_ScreenPortAddrInfoList[i].PortIndex
                                                                                        , SystemAddress.SCANBOARD_BROADCAST_ADDRESS
                                                                                        , CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT
                                                                                        , "SetGrayScaleState"
                                                                                        , false
                                                                                        , data
                                                                                        ,null
                                                                                        ,callback);
                _serverProxy.SendRequestWriteData(packageRequestData);

                // Earlier sends are not awaited; the method blocks only after the last request has
                // been queued.
                if (i == m_ScreenPortAddrInfoList.Count - 1)
                {
                    // Waits up to 2000 ms for the last request. If it times out, the upload
                    // counts as failed.
                    if (!waitForMoudelInfo.WaitOne(2000, false))
                    {
                        res = false;
                    }

                }

            }
            return res;

        }
        /// <summary>
        /// Checks a fine-grayscale JSON file without sending anything: the "rGrayCoeffs",
        /// "gGrayCoeffs" and "bGrayCoeffs" arrays must each parse and contain at least one value.
        /// </summary>
        bool GaryDataVaild(string path)
        {
            var aaa = File.ReadAllText(path);
            JObject magnitudesJO = JsonConvert.DeserializeObject(aaa) as JObject;

            byte[] rG = FromStringToByte(magnitudesJO["rGrayCoeffs"].ToString());
            byte[] gG = FromStringToByte(magnitudesJO["gGrayCoeffs"].ToString());
            byte[] bG = FromStringToByte(magnitudesJO["bGrayCoeffs"].ToString());
            // FromStringToByte never returns null, so an empty array such as "[]" is what makes
            // this false; a missing key or a non-numeric item throws instead.
            if (rG != null && rG.Length != 0 && gG != null && gG.Length != 0 && bG != null && bG.Length != 0)
            {
                return true;
            }
            else
            {

                return false;
            }
        }

        /// <summary>
        /// Sends the red, green and blue fine-grayscale tables from the JSON file, then the
        /// "magnitudes" weights, and returns true only if all four writes succeed.
        /// </summary>
        bool UploadGrayCoef(string path)
        {
            var aaa = File.ReadAllText(path);
            JObject magnitudesJO = JsonConvert.DeserializeObject(aaa) as JObject;

            byte[] rG = FromStringToByte(magnitudesJO["rGrayCoeffs"].ToString());
            byte[] gG = FromStringToByte(magnitudesJO["gGrayCoeffs"].ToString());
            byte[] bG = FromStringToByte(magnitudesJO["bGrayCoeffs"].ToString());

            // Channels are numbered 0, 1 and 2 for red, green and blue, matching the log labels
            // below; all three are sent even when an earlier one fails.
            bool rRes = SetGrayScaleState(0, rG,false);
            bool gRes = SetGrayScaleState(1, gG,false);
            bool bRes = SetGrayScaleState(2, bG,false);

            SetCoefLog(rG, "精细灰度红色系数");
            SetCoefLog(gG, "精细灰度绿色系数");
            SetCoefLog(bG, "精细灰度蓝色系数");

            // The weights are parsed and sent only after all three channel writes succeed;
            // otherwise they are not sent at all.
            if (rRes && gRes && bRes)
            {
                byte[] magnitudes = FromStringToByte(magnitudesJO["magnitudes"].ToString());
                SetCoefLog(magnitudes, "精细灰度系数权重");
                return SetMagnitudes(magnitudes);
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Parses array text such as "[12, 0, 255]" into bytes; the outer brackets are trimmed and
        /// empty items skipped, so "[]" gives an empty array.
        /// </summary>
        byte[] FromStringToByte(string val)
        {
            string tt = val.Trim(new char[] { '[', ']' });
            string[] s = tt.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            byte[] ret = new byte[s.Length];

            for (int i = 0; i < s.Length; i++)
            {
                // int.Parse accepts surrounding spaces, and the cast keeps only the low eight
                // bits: 300 becomes 44 and -1 becomes 255.
                ret[i] = (byte)int.Parse(s[i]);
            }
            return ret;
        }
        /// <summary>
        /// Returns the whole file as a byte array, reading one byte per loop pass into a
        /// MemoryStream for fs.Length passes.
        /// </summary>
        byte[] ReadBinFormFile(string filePath)
        {
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            MemoryStream ms = new MemoryStream();
            for (int i = 0; i < fs.Length; i++)
            {
                byte[] b = new byte[] { br.ReadByte() };
                ms.Write(b, 0, 1);
            }
            byte[] result = ms.ToArray();
            br.Close();
            fs.Close();
            return result;
        }


        /// <summary>
        /// Follows the same steps as SetColorManageCoefData with the grayscale weight payload: one
        /// write per sender/port pair to the broadcast address, with only the last pair given a
        /// callback and awaited for up to 2000 ms.
        /// </summary>
        bool SetMagnitudes(byte[] data)
        {
            string displayMsg = string.Empty;
            bool res = true;
            List<ScreenPortAddrInfo> m_ScreenPortAddrInfoList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out m_ScreenPortAddrInfoList);
            // An empty port list shows a localized message and returns false without sending.
            if (m_ScreenPortAddrInfoList.Count < 1)
            {
                displayMsg = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(displayMsg);
                Debug.WriteLine("设置接收卡自测试画面RGB失败！");
                return false;
            }


            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);


            for (int i = 0; i < m_ScreenPortAddrInfoList.Count; i++)
            {
                // Only the last pair's reply is logged and counted; earlier pairs go out without a
                // callback.
                CompletePackageRequestEventHandler callback = null;

                if (i == m_ScreenPortAddrInfoList.Count - 1)
                {
                    callback = (object sender, CompletePackageRequestEventArgs e) =>
                    {
                        if (e.Request.PackResult != PackageResults.Successful || e.Request.CommResult != CommResults.OK || e.Request.AckCode != (byte)TGAckCode.ACK)
                        {
                            res = false;
                            SystemLogCtrl.Error(string.Format("ImagequalityEdit >> SetMagnitudes >> 精细灰度权重下发失败 Faild!!!!!e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}"
                                                                , e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                        }
                        else
                        {
                            res = true;
                        }
                        waitForMoudelInfo.Set();

                    };


                }
                var packageRequestData = TGProtocolParser.SetMagnitudes(_selectedPortName
                                                                                        , m_ScreenPortAddrInfoList[i].SenderIndex
                                                                                        , m_ScreenPortAddrInfoList[i].PortIndex
                                                                                        , SystemAddress.SCANBOARD_BROADCAST_ADDRESS
                                                                                        , CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT
                                                                                        , "SetGrayScaleState"
                                                                                        , false
                                                                                        , data
                                                                                        ,null
                                                                                        ,callback);
                _serverProxy.SendRequestWriteData(packageRequestData);

                if (i == m_ScreenPortAddrInfoList.Count - 1)
                {
                    // A timeout sets the result to failure even if no reply was seen.
                    if (!waitForMoudelInfo.WaitOne(2000, false))
                    {
                        res = false;
                    }

                }

            }
            return res;
        }


        /// <summary>
        /// Reads the grayscale weight bytes back from one live card, nine by default, using the
        /// same request-and-wait steps as ReadScannerGrayScaleCoef.
        /// </summary>
        bool ReadScannerMagnitudes(out byte[] da, int lenth = 9)
        {
            bool res = true;
            da = new byte[lenth];
            byte[] data = new byte[lenth];
            PollingScannerRegisterAccessor.PackInfo m_SelectScaner = GetAliveScan(_ledDisplayInfoList[_curSelectScreenIndex]);
            // With no live card the method returns false before sending, leaving da zeroed.
            if (null == m_SelectScaner)
            {
                SystemLogCtrl.Error(string.Format("#sll >> TcpServer >> ImagequalityEdit_Load  获取活动状态接收卡失败"));
                return false;
            }
            AutoResetEvent locker = new AutoResetEvent(false);
            var packageRequestData = TGProtocolParser.ReadMagnitudes(
                          _selectedPortName
                         , m_SelectScaner.Sender
                          , m_SelectScaner.Port
                          , m_SelectScaner.Scanner
                          , CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT
                          , ""
                         , null
                         , (object sender, CompletePackageRequestEventArgs e) =>
                          {

                              if (e.Request.PackResult != PackageResults.Successful || e.Request.CommResult != CommResults.OK || e.Request.AckCode != (byte)TGAckCode.ACK)
                              {
                                  SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> ReadAdjustMatrixAndEnable >> 读取颜色管理系数失败 Faild!!!!!e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}"
                                                                     , e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                                  res = false;
                              }
                              else
                              {
                                  data = ((PackageRequestReadData)e.Request).Data;

                              }
                              locker.Set();

                          });
            _serverProxy.SendRequestReadData(packageRequestData);
            // Waits at most 2000 ms for the callback; the copy below needs the reply to hold at
            // least lenth bytes, or Array.Copy throws ArgumentException.
            locker.WaitOne(2000, false);
            Array.Copy(data, 0, da, 0, lenth);

            return res;
        }

        /// <summary>
        /// Asks every sender/port pair of the selected screen to store parameters to SPI flash with
        /// data as the command byte, then blocks until the last request and a follow-up card-state
        /// poll finish or 100 s pass. The outcome is only logged.
        /// </summary>
        void SaveToHardware(byte data)
        {
            // Without a display list or a selected screen the method returns at once and sends
            // nothing.
            if (this.LEDDisplayInfoList == null || _curSelectScreenIndex < 0)
                return;

            string displayMsg = string.Empty;
            List<ScreenPortAddrInfo> m_ScreenPortAddrInfoList;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out m_ScreenPortAddrInfoList);
            if (m_ScreenPortAddrInfoList.Count < 1)
            {
                displayMsg = GetLanguageInfo("ScreenListisNull", "屏体列表为空");
                UpdateRecv(displayMsg);
                Debug.WriteLine("获取屏体信息失败！");
            }
            AutoResetEvent waitForMoudelInfo = new AutoResetEvent(false);
            for (int i = 0; i < m_ScreenPortAddrInfoList.Count; i++)
            {
                // As in the other writers, only the last pair carries a callback and is awaited.
                CompletePackageRequestEventHandler callback = null;
                if (i == m_ScreenPortAddrInfoList.Count - 1)
                {
                    callback = (object sender, CompletePackageRequestEventArgs e) =>
                    {
                        // A failed reply is logged and releases the waiting thread at once, with
                        // no poll.
                        if (e.Request.PackResult != PackageResults.Successful || e.Request.CommResult != CommResults.OK || e.Request.AckCode != (byte)TGAckCode.ACK)
                        {

                            SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SaveToHardware >> 保存系数到Flash失败 Faild!!!!!e.Request.PackResult：{0}, e.Request.CommResult:{1}, e.Request.AckCode:{2}"
                                                                   , e.Request.PackResult, e.Request.CommResult, e.Request.AckCode));
                            waitForMoudelInfo.Set();

                        }
                        else
                        {
                            // On success the poll runs on a task-pool thread, so the callback
                            // returns at once and the event is set only when the poll's
                            // continuation runs.
                            Task.Factory.StartNew(() =>
                            {
                                PollingScannerRegisterAccessor pollingScannerRegisterAccessor = new PollingScannerRegisterAccessor(_serverProxy);
                                // CheckOneScreenScannerState polls the card states of the selected
                                // screen; any result other than SUCCESSED is logged, and the event
                                // is set in both cases.
                                pollingScannerRegisterAccessor.CheckOneScreenScannerState(_selectedPortName, 0, 200, 500, _ledDisplayInfoList[_curSelectScreenIndex]).Then(ren =>
                                {
                                    if (ren != CheckResult.SUCCESSED)
                                    {
                                        SystemLogCtrl.Error(string.Format("ImagequalityEditFunction >> SaveToHardware >> 保存系数到Flash轮询返回失败"));
                                    }
                                    waitForMoudelInfo.Set();
                                });
                            });


                        }

                    };


                }
                var packageRequestData = TGProtocolParser.SetParameterStore2SpiFlash(_selectedPortName
                                                                                        , m_ScreenPortAddrInfoList[i].SenderIndex
                                                                                        , m_ScreenPortAddrInfoList[i].PortIndex
                                                                                        , SystemAddress.SCANBOARD_BROADCAST_ADDRESS
                                                                                        , CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT
                                                                                        , "SetGrayScaleState"
                                                                                        , false
                                                                                        , data
                                                                                        ,null
                                                                                        ,callback);
                _serverProxy.SendRequestWriteData(packageRequestData);

                if (i == m_ScreenPortAddrInfoList.Count - 1)
                {
                    // The wait allows up to 100000 ms because it covers both the flash store and
                    // the poll.
                    waitForMoudelInfo.WaitOne(100000, false);
                    // When data is 0, the method pauses further through CustomTransform.Delay with
                    // arguments 3000 and 6 before returning.
                    if (data == 0)
                    {
                        CustomTransform.Delay(3 * 1000, 6);
                    }
                }


            }



        }
    }
}
