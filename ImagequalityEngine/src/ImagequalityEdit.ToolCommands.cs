/*
 * Answers framed requests that a remote client sends over a socket, and replies to each one with a
 * small JSON string. Only complete packages are handled. Group-0 requests are dispatched by
 * command byte to the form's hardware helpers: collection modes, test patterns, coefficient files,
 * feature switches and color gamuts. Group 1 is accepted but does nothing. Most group-0 branches
 * build a reply of the form {"cmd": n, "error": 0 or 1, ...} and send it on the same socket
 * through GetReComMessage. Many branches read or change shared form state, such as _lastInfoList,
 * _curSelectScreenIndex, the bit-mode flags and the gamut lists. Any exception inside the dispatch
 * becomes an error-1 reply.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Text;
using System.Windows.Forms;

using Nova.LCT.GigabitSystem.Common;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Nova.SiteManager;
using System.Net.Sockets;
using Nova.Windows.Forms;
using Nova.Resource.Language;
using Nova.LCT.GigabitSystem.Assistant;
using Nova.LCT.GigabitSystem.Log;
using System.Linq;

namespace ImagequalityEngine
{
    /// <summary>
    /// 画质引擎主控制窗体。
    /// </summary>
    ///
    public partial class ImagequalityEdit : Form
    {

        /// <summary>
        /// 发送请求事件处理程序。
        /// </summary>
        /// <param name="sender">sender。</param>
        /// <param name="args">RecvRequestEventArgs。</param>  
        void OnRecvRequest(object sender, RecvRequestEventArgs args)
        {
            // strInfo is reused for the status text shown by UpdateRecv. A case that never assigns
            // it still holds the empty string it starts with here.
            string strInfo = string.Empty;
            // Every reply goes back through the socket that raised the event, so this handler
            // depends on the event sender being a Socket. A sender of any other type leaves socket
            // null.
            Socket socket = sender as Socket;
            //1、分包情况处理
            if (args.RecvPackIntegrality == PackageIntegralityType.Integrate)
            {
                // reply is assigned in each branch before it is sent. It is never sent while still
                // null, except through the catch, which builds its own string.
                string reply = null;
                // ret starts false for every request. A branch that never assigns it therefore
                // reports error 1. For example, the managed-coefficient upload leaves ret false
                // when Data is empty or the file does not exist.
                bool ret = false;

                //2、信息cmd分类处理
                if (args.Request.Group == 0)
                {
                    // The try covers the whole switch. A JSON parse failure, a missing key, a
                    // number format error or an exception from any hardware helper lands in the
                    // catch below, which then replies error 1 with the request's command number
                    // instead of letting the exception leave the event.
                    try
                    {
                        switch (args.Request.Cmd)
                        {
                            //采集 上传 1 2 3
                            case (byte)ScannerProtocolCommand.CMD_ReadyToGrayCoefFicient://开灯――――设置为精细灰度的系数采集模式
                                // The progress text is shown before ReadyToGrayCoefficient runs,
                                // so the user sees it while the collection mode is being set up,
                                // even if that call then fails.
                                strInfo = GetLanguageInfo("ReadyToGrayCoefFicient", "准备采集精细灰度") + "……";
                                this.UpdateRecv(strInfo);
                                ret = this.ReadyToGrayCoefficient();
                                if (ret)
                                {
                                    // The reply is built by string concatenation, with the command
                                    // enum cast to byte and written in decimal. A success
                                    // therefore looks like {"cmd": N,"error": 0}, where N is that
                                    // byte. The same pattern is repeated in every branch below.
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ReadyToGrayCoefFicient + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ReadyToGrayCoefFicient + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ExitToGrayCoefFicient://退出采集精细灰度
                                // Unlike the ready case, the exit status text is shown only after
                                // the reply has been sent. It is shown whether the exit succeeded
                                // or not.
                                ret = this.ExitToGrayCoefficient();
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ExitToGrayCoefFicient + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ExitToGrayCoefFicient + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                strInfo = GetLanguageInfo("ExitToGrayCoefFicient", "已退出精细灰度采集");
                                this.UpdateRecv(strInfo);
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ReadyToColorManage://开灯――――设置为色域亮色度管理模式
                                strInfo = GetLanguageInfo("ReadyToColorManage", "准备色彩管理采集") + "……";
                                this.UpdateRecv(strInfo);
                                ret = this.ReadyToColorManage();
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ReadyToColorManage + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ReadyToColorManage + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ExitToColorManage://退出采集色域亮色度
                                strInfo = GetLanguageInfo("ExitToColorManage", "退出色彩管理采集") + "……";
                                this.UpdateRecv(strInfo);
                                ret = this.ExitToColorManage();
                                if (ret)
                                {
                                    reply = "{\"cmd\":" + (byte)ScannerProtocolCommand.CMD_ExitToColorManage + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ExitToColorManage + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ReadyToQCManage://准备QC色彩管理
                                strInfo = GetLanguageInfo("ReadyToQCManage", "进入QC采集") + "……";
                                this.UpdateRecv(strInfo);
                                // Unlike most branches, Data is not checked for empty here, and
                                // the contrast value is read from the top level of the JSON rather
                                // than from under "data". If the key or the object is missing, the
                                // lookup throws and the catch replies error 1.
                                JObject jsondata = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                string contrast = ((object)jsondata["contrast"]).ToString();
                                // The contrast token is passed on as its text form. No number
                                // parsing happens here, so ReadyToQCManage receives exactly what
                                // the client sent, for example "50".
                                ret = this.ReadyToQCManage(contrast);
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ReadyToQCManage + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ReadyToQCManage + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ExitToQCManage://退出QC色彩管理
                                strInfo = GetLanguageInfo("ExitToQCManage", "退出QC采集") + "……";
                                this.UpdateRecv(strInfo);
                                ret = this.ExitToQCManage();
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ExitToQCManage + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ExitToQCManage + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GrayScaleCreateImage:// 灰阶打图
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    Color c1 = System.Drawing.Color.White;
                                    string str = "";
                                    // rgbMode selects the test color. "0" is red, "1" is green,
                                    // "2" is blue and "3" is white. Any other value matches no
                                    // case, so c1 stays White and str stays empty, and the request
                                    // is handled as a white pattern.
                                    string rgbMode = ((object)jsonObject["data"]["rgbMode"]).ToString();
                                    switch (rgbMode)
                                    {
                                        case "0"://红色
                                            c1 = Color.Red;
                                            str = GetLanguageInfo("Red", "红色");
                                            break;
                                        case "1"://绿色
                                            c1 = Color.Green;
                                            str = GetLanguageInfo("Green", "绿色");
                                            break;
                                        case "2"://蓝色
                                            c1 = Color.Blue;
                                            str = GetLanguageInfo("Blue", "蓝色");
                                            break;
                                        case "3"://白色
                                            c1 = Color.White;
                                            str = GetLanguageInfo("White", "白色");
                                            break;
                                    }
                                    strInfo = GetLanguageInfo("GrayScaleCreateImage", "灰阶打图：");
                                    string str1 = GetLanguageInfo("Gray", "灰度");
                                    
                                    // The status line shows the raw gray text from the request
                                    // before any parsing. For example, rgbMode "0" with gray "512"
                                    // shows the localized red and gray words followed by 512.
                                    this.UpdateRecv(strInfo + str + "，" + str1 + "：" + ((object)jsonObject["data"]["gray"]).ToString());
                                    // White uses a separate helper that takes an int gray level,
                                    // while red, green and blue go through GrayScaleCreateImage
                                    // with a ushort. A single-color gray value below 0 or above
                                    // 65535 makes ushort.Parse throw, and the catch replies error
                                    // 1.
                                    if (c1 != Color.White)
                                    {
                                        ret = this.GrayScaleCreateImage(c1, ushort.Parse(((object)jsonObject["data"]["gray"]).ToString()));
                                    }
                                    else
                                    {
                                        ret = WhiteGrayScaleCreateImage(int.Parse(((object)jsonObject["data"]["gray"]).ToString()));
                                    }
                                }
                                else
                                {
                                    // An empty Data string sends no pattern and reports error 1.
                                    ret = false;
                                }
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GrayScaleCreateImage + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GrayScaleCreateImage + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ColorGamutCreateImage://色域打图
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    // The r, g and b values are parsed as int and then cast to
                                    // byte without range checks. The cast keeps only the low eight
                                    // bits, so 300 is sent as 44 and 256 as 0, while 0 to 255 pass
                                    // through unchanged.
                                    int r = int.Parse(((object)jsonObject["data"]["r"]).ToString());
                                    int g = int.Parse(((object)jsonObject["data"]["g"]).ToString());
                                    int b = int.Parse(((object)jsonObject["data"]["b"]).ToString());
                                    ret = this.SetScannerRGBColor(new byte[3] { (byte)r, (byte)g, (byte)b });
                                    strInfo = GetLanguageInfo("ColorGamutCreateImage", "色域打图");
                                    // The status line is written after the hardware call and shows
                                    // the parsed int values, not the truncated bytes actually
                                    // sent.
                                    this.UpdateRecv(string.Format(strInfo + "RGB({0},{1},{2})", r, g, b));
                                    if (ret)
                                    {
                                        reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ColorGamutCreateImage + ",\"error\": 0}";
                                    }
                                    else
                                    {
                                        reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ColorGamutCreateImage + ",\"error\": 1}";
                                    }
                                }
                                else
                                {
                                    // With no Data, no color is written to the hardware and the
                                    // reply reports error 1 directly.
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ColorGamutCreateImage + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ConfigScannerGetGSparFile://接收卡参数存储目录
                                // ret starts true here, and only an empty port list or the copy
                                // callback can turn it false.
                                ret = true;
                                // The folder path has its backslashes doubled because it is pasted
                                // into a JSON string by concatenation. For example, C:\cfg\bin
                                // becomes C:\\cfg\\bin in the reply, which a JSON parser reads
                                // back as the original path.
                                string GrayPath = ConstValue.CONFIG_FOLDER + "bin";
                                GrayPath = GrayPath.Replace("\\", "\\\\");
                                // The port list is read for the currently selected screen. Only
                                // its first entry is used below, so an empty list must be caught
                                // before indexing.
                                LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out List<ScreenPortAddrInfo> screenPortAddrInfos);
                                if (screenPortAddrInfos.Count < 1)
                                {
                                    strInfo = GetLanguageInfo("GetScanerFileFild", "获取接收卡参数文件失败！");
                                    this.UpdateRecv(strInfo);
                                    Debug.WriteLine($"获取屏体信息失败！");
                                    ret = false;
                                }
                                if (ret)
                                {
                                    // The copy is addressed to the first port's sender and port
                                    // index, with scanner index 0, on the selected serial port
                                    // name.
                                    ScannerAddr scannerAddr = new ScannerAddr(_selectedPortName, screenPortAddrInfos[0].SenderIndex, screenPortAddrInfos[0].PortIndex, 0);
                                    // The callback sets ret from the copy result and logs any
                                    // other result value. The reply below reads ret as soon as
                                    // CopyAllScannerParameter returns, so it reflects the callback
                                    // only if the callback has already run by then.
                                    ScanBoardConfig.ScannerConfigManager.CopyAllScannerParameter(_serverProxy, scannerAddr, GrayPath, (T1) =>
                                    {
                                        if (T1 == ScanBoardConfig.ReasultCallBack.Sucess)
                                        {
                                            ret = true;
                                        }
                                        else
                                        {
                                            ret = false;
                                            SystemLogCtrl.Error($"#sll >> ImagequalityEdit >> 获取bin失败:{T1}");
                                        }
                                    });
                                }
                                if (ret)
                                {
                                    // The folder path is sent with both success and failure, so
                                    // the client always learns where the parameter files are
                                    // expected.
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ConfigScannerGetGSparFile + ",\"error\": 0,\"data\":\"" + GrayPath + "\"}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ConfigScannerGetGSparFile + ",\"error\": 1,\"data\":\"" + GrayPath + "\"}";
                                }
                                socket.Send(GetReComMessage(reply));

                                break;
                            case (byte)ScannerProtocolCommand.CMD_ConfigScannerUploadGSparFile://接收卡上传系数色彩管理托管文件
                                // ret is reset to false, so a missing Data field, a missing file
                                // or a failed upload all give error 1.
                                ret = false;
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    string path = ((object)jsonObject["data"]).ToString();
                                    // File.Exists is checked before UploadToCoef, so a wrong path
                                    // is reported with its own message and nothing is sent to the
                                    // cards.
                                    if (File.Exists(path))
                                    {
                                        strInfo = GetLanguageInfo("BusyToSendingCoef", "正在上传系数……！");
                                        this.UpdateRecv(strInfo);
                                        ret = this.UploadToCoef(path);
                                        if (ret)
                                        {
                                            strInfo = GetLanguageInfo("CoefSendSuccess", "系数上传成功");
                                            this.UpdateRecv(strInfo);
                                            ret = true;
                                        }
                                        else
                                        {
                                            strInfo = GetLanguageInfo("CoefSendFild", "系数上传失败");
                                            this.UpdateRecv(strInfo);
                                            ret = false;
                                        }
                                    }
                                    else
                                    {
                                        strInfo = GetLanguageInfo("NoFile", "上传失败：系数文件不存在");
                                        this.UpdateRecv(strInfo);
                                        ret = false;
                                    }
                                }
                                else
                                {
                                    ret = false;
                                }
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ConfigScannerUploadGSparFile + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ConfigScannerUploadGSparFile + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_SetFineGrayScalSwitch://设置精细灰度开关
                                ret = false;
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    // The "data" field is compared as text. Only "1" switches fine
                                    // grayscale on, and "0", "2" or "true" all switch it off.
                                    // SetGrayCoeffSwitchStatue then broadcasts 0x03 or 0x00 to
                                    // every port of the selected screen.
                                    string SwitchStatue = ((object)jsonObject["data"]).ToString();
                                    strInfo = GetLanguageInfo("SetGrayCoefSwitch", "设置精细灰度开关：");
                                    bool isOn = (SwitchStatue == "1") ? true : false;
                                    // The status text is shown only after the write has returned.
                                    // A failure or missing ack from the last port shows the
                                    // localized failure word instead of on or off.
                                    if (SetGrayCoeffSwitchStatue(isOn))
                                    {
                                        if (isOn)
                                        {
                                            string open1 = GetLanguageInfo("Open", "开启");
                                            this.UpdateRecv(strInfo + open1);
                                        }
                                        else
                                        {
                                            string close2 = GetLanguageInfo("Close", "关闭");
                                            this.UpdateRecv(strInfo + close2);
                                        }
                                        ret = true;
                                    }
                                    else
                                    {
                                        string fild = GetLanguageInfo("Fild", "失败");
                                        this.UpdateRecv(strInfo + fild);
                                        ret = false;
                                    }
                                }
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetFineGrayScalSwitch + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetFineGrayScalSwitch + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ColorManageChangeIndex://切换色域
                                ret = false;
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    // The gamut index is parsed as an int from the "data" field. A
                                    // non-numeric value throws, and the catch replies error 1.
                                    int colorIndex = int.Parse(((object)jsonObject["data"]).ToString());
                                    strInfo = GetLanguageInfo("ColorManageChangeIndex", "查看色域效果：");
                                    // ret comes directly from SetColorAdjustMatrixType, and the
                                    // status line shows success or failure to match it.
                                    ret = SetColorAdjustMatrixType(colorIndex);
                                    if (ret)
                                    {
                                        string success = GetLanguageInfo("Success", "成功");
                                        this.UpdateRecv(strInfo + success);
                                    }
                                    else
                                    {
                                        string fild = GetLanguageInfo("Fild", "失败");
                                        this.UpdateRecv(strInfo + fild);
                                    }
                                }
                                else
                                {
                                    ret = false;
                                }
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ColorManageChangeIndex + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ColorManageChangeIndex + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_SetColorManageSwitch://设置色域开关
                                ret = false;
                                strInfo = GetLanguageInfo("SetColorManageSwitch", "设置色域效果开关：");
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    // 0 turns color management off, and any other integer turns it
                                    // on. The status text is shown after the call whether or not
                                    // the call succeeded, while the reply follows ret.
                                    int IsOn = int.Parse(((object)jsonObject["data"]).ToString());
                                    if (IsOn == 0)
                                    {
                                        string off = GetLanguageInfo("Close", "关闭");
                                        ret = SetColorAdjustMatrixAndEnableNew(false);
                                        this.UpdateRecv(strInfo + off);
                                    }
                                    else
                                    {
                                        string on = GetLanguageInfo("Open", "开启");
                                        ret = SetColorAdjustMatrixAndEnableNew(true);
                                        this.UpdateRecv(strInfo + on);
                                    }
                                }
                                else
                                {
                                    ret = false;
                                }

                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetColorManageSwitch + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetColorManageSwitch + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_SetScannerRGBBitSwitch://设置XBIT开关
                                ret = false;
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    int bitEn = 0;
                                    int bitMode = 0;
                                    // The values are read through JValue.Value, so both a JSON
                                    // number 1 and a string "1" produce the text "1" after
                                    // ToString.
                                    bitMode = int.Parse(((object)((JValue)jsonObject["data"]["xbitMode"]).Value).ToString());
                                    string bitIsOn = ((object)((JValue)jsonObject["data"]["xbitEn"]).Value).ToString();
                                    // The enable code combines the on flag and the mode. On with
                                    // mode 1 gives 5, on with any other mode gives 1, off with
                                    // mode 1 gives 4, and off with any other mode gives 0.
                                    if (bitIsOn == "1")
                                    {
                                        bitEn = 1;
                                        if (bitMode == 1)
                                        {
                                            bitEn = 5;
                                        }
                                    }
                                    else
                                    {
                                        if (bitMode == 1)
                                        {
                                            bitEn = 4;
                                        }
                                    }
                                    // The width value is moved into the upper nibble. Width 2
                                    // becomes 0x20, which is later ORed with the enable code, so
                                    // mode 1 switched on with width 2 sends 0x25.
                                    int xbitWidth = int.Parse(((object)((JValue)jsonObject["data"]["xbitWidth"]).Value).ToString()) << 4;//效果增强 1  2 3 
                                    // The flicker value is parsed and truncated to a byte, but it
                                    // is not passed on in this branch.
                                    byte xbitTwinkleOpti = (byte)int.Parse(((object)((JValue)jsonObject["data"]["xbitTwinkleOpti"]).Value).ToString());//低灰亮点优化  1 2 3
                                    int xbitGrayDepth = int.Parse(((object)((JValue)jsonObject["data"]["xbitGrayDepth"]).Value).ToString());
                                    int HighValid = int.Parse(((object)((JValue)jsonObject["data"]["highValidEn"]).Value).ToString());
                                    byte ResHigh = 0;
                                    // A gray depth of 0 means use the depth already known for the
                                    // screen, taken from _lastInfoList.Graybit.
                                    if (xbitGrayDepth == 0)
                                    {
                                        xbitGrayDepth = _lastInfoList.Graybit;
                                    }
                                    // Bit 7 carries the high-valid flag and bits 0 to 6 the depth.
                                    // Depth 14 with high-valid 1 gives 0x8E, while 0x7F masking
                                    // with high-valid 0 keeps 14 as 0x0E.
                                    if (HighValid == 1)
                                    {
                                        ResHigh = (byte)(xbitGrayDepth | 0x80);

                                    }
                                    else
                                    {
                                        ResHigh = (byte)(xbitGrayDepth & 0x7f);
                                    }
                                    // The 18-bit gamma is loaded before the switch write, and only
                                    // when the mode is being turned on. This way the card already
                                    // has the gamma when the new mode becomes active.
                                    if (bitIsOn == "1")
                                    {
                                        Set18BitGamma();
                                    }

                                    // SetXbitSwitchStatue writes the computed gray-bit byte and
                                    // then this enable byte to every port. Only the last port's
                                    // ack, or a 2 s timeout treated as success, decides the
                                    // outcome.
                                    if (SetXbitSwitchStatue((byte)(bitEn | xbitWidth)))
                                    {
                                        ret = true;
                                        strInfo = GetLanguageInfo("SetXbitSwitch", "设置xbit开关：");
                                        if (bitIsOn == "1")
                                        {
                                            // _isopen22bit records the requested state only after
                                            // a successful write. The gamma read below passes it
                                            // to GetGammaTableVal10.
                                            _isopen22bit = true;
                                            string open = GetLanguageInfo("Open", "开启");
                                            this.UpdateRecv(strInfo + open);
                                        }
                                        else
                                        {
                                            _isopen22bit = false;
                                            string close = GetLanguageInfo("Close", "关闭");
                                            this.UpdateRecv(strInfo + close);
                                        }
                                    }
                                    else
                                    {
                                        ret = false;
                                    }
                                }
                                else
                                {
                                    ret = false;
                                }
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetScannerRGBBitSwitch + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetScannerRGBBitSwitch + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_SeverToScannerCoefficient://保存系数到内存
                                // The result of SaveToHardware is not checked, so this command
                                // always replies error 0.
                                SaveToHardware(1);
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SeverToScannerCoefficient + ",\"error\": 0}";
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ReadHighLowGrayScaleStatue://读取高低亮度状态
                                // HighLowEnable packs two values into one byte. Bit 7 is the mode
                                // and the low seven bits are the level. For example, 138 (0x8A)
                                // gives mode 1 and level 10, while 10 gives mode 0 and level 10.
                                byte result1 = _lastInfoList.HighLowEnable;
                                string ListStr1 = "0";
                                if (result1 >= 128)
                                {
                                    ListStr1 = "1";
                                    result1 -= 128;
                                }
                                else
                                {
                                    ListStr1 = "0";
                                }
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ReadHighLowGrayScaleStatue + ",\"error\": 0,\"data\":{\"level\":" + result1.ToString() + ",\"mode\":" + ListStr1 + "}}";
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ReadScannerGrayScaleConfig://读取开关状态，几个开关
                                // When func is null, nothing is sent back for this command. Each
                                // listed feature maps a true entry to "0" and a false entry to "1"
                                // in the reply.
                                if (func != null)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ReadScannerGrayScaleConfig + ",\"error\": 0,\"data\":" + "{\"graycoef\":" + (func[ScannerFunctionListEnum.FINE_GRAYLEVEL] ? "0" : "1") + ",\"colormanage\":" + (func[ScannerFunctionListEnum.COLORMANAGE] ? "0" : "1") + ",\"xbit\":" + (func[ScannerFunctionListEnum.CROSSILLUM_INSTED_OF_COLORENHANCED] ? "0" : "1") + "}}";
                                    socket.Send(GetReComMessage(reply));
                                }
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ReadGrayScaleValue://读取当前屏体伽马
                                // The gamma table is computed from a clone of the scan-board
                                // properties rather than from _lastInfoList.ScanBdProp itself.
                                ScanBoardProperty scanbdPro = (ScanBoardProperty)_lastInfoList.ScanBdProp.Clone();
                                ret = false;
                                // The boolean returned by GetGammaTableVal10 is replaced right
                                // after the call. Success is decided only by whether the out array
                                // is non-null.
                                ret = GetGammaTableVal10(scanbdPro, _isopen22bit, out int[] szvalue14Bit);
                                string gammaStr = string.Empty;
                                if (szvalue14Bit == null)
                                {
                                    ret = false;
                                }
                                else
                                {
                                    // The values are joined with commas and no trailing separator.
                                    // For example, [0, 4, 16] becomes "0,4,16", which is sent as a
                                    // single JSON string.
                                    for (int i = 0; i < szvalue14Bit.Length; i++)
                                    {
                                        if (!string.IsNullOrEmpty(gammaStr))
                                        {
                                            gammaStr = gammaStr + ",";
                                        }
                                        gammaStr = gammaStr + szvalue14Bit[i].ToString();
                                    }
                                    ret = true;
                                }
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ReadGrayScaleValue + ",\"error\": 0,\"data\":" + "{\"graybit\":" + _lastInfoList.Graybit.ToString() + ",\"gamma\":\"" + gammaStr + "\"}}";
                                }
                                else
                                {
                                    // On failure the reply still carries a graybit of 16 and an
                                    // empty gamma string, not the screen's real depth.
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ReadGrayScaleValue + ",\"error\": 1,\"data\":" + "{\"graybit\":" + 16 + ",\"gamma\":\"\"}}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_DeviceOffline://贴片采集模式退出
                                // Going offline hides the control form, answers the client, and
                                // only then turns smart brightness off for the selected screen.
                                this.ContronlFormShow(false);
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_DeviceOffline + ",\"error\": 0}";
                                socket.Send(GetReComMessage(reply));
                                SetIsEnableSmartBright(_curSelectScreenIndex, false);
                                break;
                            case (byte)ScannerProtocolCommand.CMD_DeviceOnline://验证贴片模式进入
                                // Going online mirrors the offline order, then calls DoEvent after
                                // smart brightness has been turned back on.
                                this.ContronlFormShow(true);
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_DeviceOnline + ",\"error\": 0}";
                                socket.Send(GetReComMessage(reply));
                                SetIsEnableSmartBright(_curSelectScreenIndex, true);
                                this.DoEvent();
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GetMaxGrayScaleLevel:// 获取当前扫描板最大灰度等级值
                                ScanBoardProperty scanBoardProperty = (ScanBoardProperty)_lastInfoList.ScanBdProp.Clone();
                                // MaxGammaValue is read from a clone of the scan-board properties
                                // and sent as a bare JSON number.
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetMaxGrayScaleLevel + ",\"error\": 0,\"data\":" + scanBoardProperty.MaxGammaValue.ToString() + "}";
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GraySwitchReadStates://8b
                                // ReadGrayCoeffSwitchStatue asks one live card for its enable
                                // byte. 3 matches the 0x03 the setter writes and is reported as
                                // "1". Any other value, including the 0 returned when no card
                                // answers, is reported as "0" with error 0.
                                byte stu = ReadGrayCoeffSwitchStatue();
                                string result = stu == 3 ? "1" : "0";
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GraySwitchReadStates + ",\"error\": 0,\"data\":\"" + result + "\"}";
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_SetColorGamuts://设置色域属性
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {

                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    // The new gamut takes its name from the request. Four entries
                                    // follow for the red, green, blue and white LEDs, with cx and
                                    // cy converted to float and lum to double.
                                    string _curName = ((object)jsonObject["data"]["name"]).ToString();

                                    ColorGamut colorGamut3 = new ColorGamut();
                                    colorGamut3.ColorGamutName = _curName;
                                    colorGamut3.ColorItemList = new List<ColorItem>();
                                    colorGamut3.ColorItemList.Add(new ColorItem
                                    {
                                        ColLedType = LedType.RedLed,
                                        LedCx = System.Convert.ToSingle(((object)jsonObject["data"]["rLxy"]["cx"]).ToString()),
                                        LedCy = System.Convert.ToSingle(((object)jsonObject["data"]["rLxy"]["cy"]).ToString()),
                                        LedLum = System.Convert.ToDouble(((object)jsonObject["data"]["rLxy"]["lum"]).ToString())
                                    });
                                    colorGamut3.ColorItemList.Add(new ColorItem
                                    {
                                        ColLedType = LedType.GreenLed,
                                        LedCx = System.Convert.ToSingle(((object)jsonObject["data"]["gLxy"]["cx"]).ToString()),
                                        LedCy = System.Convert.ToSingle(((object)jsonObject["data"]["gLxy"]["cy"]).ToString()),
                                        LedLum = System.Convert.ToDouble(((object)jsonObject["data"]["gLxy"]["lum"]).ToString())
                                    });
                                    colorGamut3.ColorItemList.Add(new ColorItem
                                    {
                                        ColLedType = LedType.BlueLed,
                                        LedCx = System.Convert.ToSingle(((object)jsonObject["data"]["bLxy"]["cx"]).ToString()),
                                        LedCy = System.Convert.ToSingle(((object)jsonObject["data"]["bLxy"]["cy"]).ToString()),
                                        LedLum = System.Convert.ToDouble(((object)jsonObject["data"]["bLxy"]["lum"]).ToString())
                                    });
                                    colorGamut3.ColorItemList.Add(new ColorItem
                                    {
                                        ColLedType = LedType.WhiteLed,
                                        LedCx = System.Convert.ToSingle(((object)jsonObject["data"]["wLxy"]["cx"]).ToString()),
                                        LedCy = System.Convert.ToSingle(((object)jsonObject["data"]["wLxy"]["cy"]).ToString()),
                                        LedLum = System.Convert.ToDouble(((object)jsonObject["data"]["wLxy"]["lum"]).ToString())
                                    });

                                    //3.新色域添加到现在的色域数据源中
                                    UpdateColorGamuts(colorGamut3);

                                    //4.当前显示设置为新色域
                                    this.SetColourGamut(_curName, false);
                                    ret = true;
                                }
                                else
                                {
                                    ret = false;
                                }
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetColorGamuts + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetColorGamuts + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GetColorGamuts://读取色域所有属性
                                // The current gamut is looked up by _curOriginalName in
                                // _colorGamuts. If the gamut lacks one of the four LED entries,
                                // Find returns null, the member access throws, and the catch
                                // replies error 1.
                                ColorGamut curColor = _colorGamuts.Find(c => { return c.ColorGamutName == _curOriginalName; });
                                if (curColor != null)
                                {
                                    ColorItem color_RLed = curColor.ColorItemList.Find(c => { return c.ColLedType == LedType.RedLed; });
                                    ColorItem color_GLed = curColor.ColorItemList.Find(c => { return c.ColLedType == LedType.GreenLed; });
                                    ColorItem color_BLed = curColor.ColorItemList.Find(c => { return c.ColLedType == LedType.BlueLed; });
                                    ColorItem color_WLed = curColor.ColorItemList.Find(c => { return c.ColLedType == LedType.WhiteLed; });
                                    // The numbers are added with their default ToString text, so
                                    // the JSON holds plain numeric literals such as 0.64 without
                                    // quotes.
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetColorGamuts + ",\"error\": 0,\"data\":{\"name\":\"" + _curOriginalName
                                        + "\",\"rLxy\":{\"lum\":" + color_RLed.LedLum + ",\"cx\":" + color_RLed.LedCx + ",\"cy\":" + color_RLed.LedCy + "},\"gLxy\":{\"lum\":" + color_GLed.LedLum + ",\"cx\":" + color_GLed.LedCx + ",\"cy\":" + color_GLed.LedCy + "},\"bLxy\":{\"lum\":" + color_BLed.LedLum + ",\"cx\":" + color_BLed.LedCx + ",\"cy\":" + color_BLed.LedCy + "},\"wLxy\":{\"lum\":" + color_WLed.LedLum + ",\"cx\":" + color_WLed.LedCx + ",\"cy\":" + color_WLed.LedCy + "}}}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetColorGamuts + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_SetColorGamutsPropertys://更改色域属性
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {

                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    // The edited properties always go to the gamut named
                                    // _originalName in _colorCoordinatesSource. This is a
                                    // different list and name from the ones the get-all branch
                                    // reads.
                                    ColorGamut colorGamut = new ColorGamut();
                                    colorGamut.ColorGamutName = _originalName;
                                    colorGamut.ColorItemList = new List<ColorItem>();
                                    colorGamut.ColorItemList.Add(new ColorItem
                                    {
                                        ColLedType = LedType.RedLed,
                                        LedCx = System.Convert.ToSingle(((object)jsonObject["data"]["rLxy"]["cx"]).ToString()),
                                        LedCy = System.Convert.ToSingle(((object)jsonObject["data"]["rLxy"]["cy"]).ToString()),
                                        LedLum = System.Convert.ToDouble(((object)jsonObject["data"]["rLxy"]["lum"]).ToString())
                                    });
                                    colorGamut.ColorItemList.Add(new ColorItem
                                    {
                                        ColLedType = LedType.GreenLed,
                                        LedCx = System.Convert.ToSingle(((object)jsonObject["data"]["gLxy"]["cx"]).ToString()),
                                        LedCy = System.Convert.ToSingle(((object)jsonObject["data"]["gLxy"]["cy"]).ToString()),
                                        LedLum = System.Convert.ToDouble(((object)jsonObject["data"]["gLxy"]["lum"]).ToString())
                                    });
                                    colorGamut.ColorItemList.Add(new ColorItem
                                    {
                                        ColLedType = LedType.BlueLed,
                                        LedCx = System.Convert.ToSingle(((object)jsonObject["data"]["bLxy"]["cx"]).ToString()),
                                        LedCy = System.Convert.ToSingle(((object)jsonObject["data"]["bLxy"]["cy"]).ToString()),
                                        LedLum = System.Convert.ToDouble(((object)jsonObject["data"]["bLxy"]["lum"]).ToString())
                                    });
                                    colorGamut.ColorItemList.Add(new ColorItem
                                    {
                                        ColLedType = LedType.WhiteLed,
                                        LedCx = System.Convert.ToSingle(((object)jsonObject["data"]["wLxy"]["cx"]).ToString()),
                                        LedCy = System.Convert.ToSingle(((object)jsonObject["data"]["wLxy"]["cy"]).ToString()),
                                        LedLum = System.Convert.ToDouble(((object)jsonObject["data"]["wLxy"]["lum"]).ToString())
                                    });
                                    //找到当前的原色域然后修改赋值
                                    ColorGamut colorGamutFind = _colorCoordinatesSource.Find(c => { return c.ColorGamutName == _originalName; });
                                    // If no entry with that name exists yet, an empty one is added
                                    // first, so CopyTo always has a target in the list.
                                    if (colorGamutFind == null)
                                    {
                                        colorGamutFind = new ColorGamut();
                                        colorGamutFind.ColorGamutName = _originalName;
                                        _colorCoordinatesSource.Add(colorGamutFind);
                                    }
                                    colorGamut.CopyTo(colorGamutFind);



                                    ret = true;
                                }
                                else
                                {
                                    ret = false;
                                }
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetColorGamutsPropertys + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetColorGamutsPropertys + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GetDefauleColorGamutsPropertys://读取默认色域的属性
                                // The default gamut is read from the same _colorCoordinatesSource
                                // entry that the property setter writes. If it is absent,
                                // defaultColor is null, and the catch replies error 1.
                                ColorGamut defaultColor = _colorCoordinatesSource.Find(c => { return c.ColorGamutName == _originalName; });
                                ColorItem color_RLedDefault = defaultColor.ColorItemList.Find(c => { return c.ColLedType == LedType.RedLed; });
                                ColorItem color_GLedDefault = defaultColor.ColorItemList.Find(c => { return c.ColLedType == LedType.GreenLed; });
                                ColorItem color_BLedDefault = defaultColor.ColorItemList.Find(c => { return c.ColLedType == LedType.BlueLed; });
                                ColorItem color_WLedDefault = defaultColor.ColorItemList.Find(c => { return c.ColLedType == LedType.WhiteLed; });
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetDefauleColorGamutsPropertys + ",\"error\": 0,\"data\":{\"rLxy\":{\"lum\":" + color_RLedDefault.LedLum + ",\"cx\":" + color_RLedDefault.LedCx + ",\"cy\":" + color_RLedDefault.LedCy + "},\"gLxy\":{\"lum\":" + color_GLedDefault.LedLum + ",\"cx\":" + color_GLedDefault.LedCx + ",\"cy\":" + color_GLedDefault.LedCy + "},\"bLxy\":{\"lum\":" + color_BLedDefault.LedLum + ",\"cx\":" + color_BLedDefault.LedCx + ",\"cy\":" + color_BLedDefault.LedCy + "},\"wLxy\":{\"lum\":" + color_WLedDefault.LedLum + ",\"cx\":" + color_WLedDefault.LedCx + ",\"cy\":" + color_WLedDefault.LedCy + "}}}";
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GetPwmCoefficient://读取PWM采集系数
                                // 256 bytes are read. Byte 0 and byte 1 are both compared with
                                // APM_id.Gamut: byte 0 gives hasNicc and byte 1 gives hasGray, and
                                // each is sent as 1 or 0.
                                ret = ReadColorManageCoefData(out byte[] gotGrayCoef, 256, 1);//读取数据
                                if (ret)
                                {
                                    byte hasColorManage = gotGrayCoef[0] == (byte)APM_id.Gamut ? (byte)1 : (byte)0;//查看是否有色域采集系数
                                    byte hasGrayManage = gotGrayCoef[1] == (byte)APM_id.Gamut ? (byte)1 : (byte)0;//查看是否有灰度采集系数
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetPwmCoefficient + ",\"error\": 0,\"data\":" + "{\"hasGray\":" + hasGrayManage + ",\"hasNicc\":" + hasColorManage + "}}";
                                    socket.Send(GetReComMessage(reply));
                                }
                                else
                                {
                                    // A failed read reports both flags as 0 with error 1.
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetPwmCoefficient + ",\"error\": 1,\"data\":" + "{\"hasGray\":0,\"hasNicc\":0}}";
                                    socket.Send(GetReComMessage(reply));
                                }
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GetFineGrayCoefficient://获取接收卡系数
                                byte[] rGray = null;
                                byte[] gGray = null;
                                byte[] bGray = null;
                                // The three reads use && short-circuiting, so a failed red read
                                // skips green and blue. The loop below indexes all three arrays by
                                // the red length, so it needs all three to hold at least that many
                                // bytes.
                                ret = ReadScannerGrayScaleCoef(0, out rGray, 2048) && ReadScannerGrayScaleCoef(1, out gGray, 2048) && ReadScannerGrayScaleCoef(2, out bGray, 2048);
                                StringBuilder strrGray = new StringBuilder();
                                StringBuilder strgGray = new StringBuilder();
                                StringBuilder strbGray = new StringBuilder();
                                // Each channel is written as a comma-separated decimal list with
                                // no trailing comma, for example "12,0,255".
                                for (int i = 0; i < rGray.Length; i++)
                                {
                                    if (i == rGray.Length - 1)
                                    {
                                        strrGray.Append(rGray[i]);
                                        strgGray.Append(gGray[i]);
                                        strbGray.Append(bGray[i]);
                                    }
                                    else
                                    {
                                        strrGray.Append(rGray[i].ToString() + ",");
                                        strgGray.Append(gGray[i].ToString() + ",");
                                        strbGray.Append(bGray[i].ToString() + ",");
                                    }
                                }
                                byte[] MULTY_coef = null;
                                StringBuilder MULTY_Coef = new StringBuilder();
                                // The magnitude read asks for 9 bytes. Its return value is not
                                // included in ret, so the reply's error flag depends only on the
                                // three gray reads.
                                ReadScannerMagnitudes(out MULTY_coef, 9);
                                for (int i = 0; i < MULTY_coef.Length; i++)
                                {
                                    if (i == MULTY_coef.Length - 1)
                                    {
                                        MULTY_Coef.Append(MULTY_coef[i]);
                                    }
                                    else
                                    {
                                        MULTY_Coef.Append(MULTY_coef[i].ToString() + ",");
                                    }
                                }
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetFineGrayCoefficient + ",\"error\": 0,\"data\":" + "{\"rGrayCoeffs\":\"" + strrGray.ToString() + "\"" + ",\"gGrayCoeffs\":\"" + strgGray.ToString() + "\"" + ",\"bGrayCoeffs\":\"" + strbGray.ToString() + "\"" + ",\"magnitude\":\"" + MULTY_Coef.ToString() + "\"" + "}}";
                                    socket.Send(GetReComMessage(reply));
                                }
                                else
                                {
                                    // The error reply carries the red list built above, while
                                    // green, blue and magnitude are sent as empty strings.
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetFineGrayCoefficient + ",\"error\": 1,\"data\":" + "{\"rGrayCoeffs\":\"" + strrGray.ToString() + "\",\"gGrayCoeffs\":\"\"" + "," + "\"bGrayCoeffs\":\"\"" + "," + "\"magnitude\":\"\"}}";
                                    socket.Send(GetReComMessage(reply));
                                }

                                break;
                            case (byte)ScannerProtocolCommand.CMD_ManageCoefUpload://多系数托管文件 上传到接收卡
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    string path = ((object)jsonObject["data"]).ToString();

                                    // ret is set only when the file exists. A missing file, or
                                    // empty Data, leaves ret at its initial false, so the reply is
                                    // error 1.
                                    if (File.Exists(path))
                                    {
                                        ret = UploadTwoCoef(path);
                                    }
                                    else
                                    {
                                        //不存在
                                        this.UpdateRecv(strInfo);
                                    }
                                }
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ManageCoefUpload + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ManageCoefUpload + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_ConfigScannerGetColorManageFile://色域，托管文件保存地址
                                // The color-management folder is sent with doubled backslashes,
                                // like the parameter folder above, so that it survives being
                                // embedded in a JSON string.
                                string colormanagepath = _colorPath.Replace("\\", "\\\\");
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_ConfigScannerGetColorManageFile + ",\"error\": 0,\"data\":\"" + colormanagepath + "\"}";
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GetCurrentColorGamutMode://读取色域开关状态
                                // The matrix enable state is sent as 1 or 0, and the reply always
                                // reports error 0.
                                int matrixstatus = ReadAdjustMatrixAndEnable() ? 1 : 0;
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetCurrentColorGamutMode + ",\"error\": 0,\"data\":" + matrixstatus + "}";
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GetRGBBitSwitchStatue://读取15bit开关 18 16灰阶
                                byte readSwitch = ReadXbitSwitchStatue();
                                // The switch counts as on only when the byte read equals
                                // XbitEnableFlag exactly. The 0 returned when no card answers
                                // reads as off.
                                int xbitOnOrOff = readSwitch == (byte)XBitGrayScaleEN.XbitEnableFlag ? 1 : 0;
                                string xbit1022 = "";
                                // The gamma type byte is read from offset 402 of one scan-board
                                // parameter package. Gamma1 maps to type 1, Gamma2 to type 2, and
                                // any other value to 0.
                                byte gammaStatus = ReadGammaType();
                                if (gammaStatus == (byte)XBitGrayScaleEN.XbitGamma1)
                                {
                                    xbit1022 = "1";//10bit
                                }
                                else if (gammaStatus == (byte)XBitGrayScaleEN.XbitGamma2)
                                {
                                    xbit1022 = "2";
                                }
                                else
                                {
                                    xbit1022 = "0";
                                }
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetRGBBitSwitchStatue + ",\"error\": 0,\"data\":{\"enable\":" + xbitOnOrOff + ",\"type\":" + xbit1022 + "}}";
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_Set1022BitRGBBitSwitch://设置XBIT开关1022新增
                                ret = false;
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    int bitEn = int.Parse(((object)((JValue)jsonObject["data"]["enable"]).Value).ToString());
                                    int bitType = int.Parse(((object)((JValue)jsonObject["data"]["type"]).Value).ToString());
                                    // The byte sent is chosen only by enable. 1 selects
                                    // XbitEnableFlag, and any other number selects XbitCloseFlag.
                                    byte bitEnOrClose = 0;
                                    if (bitEn == 1)
                                    {
                                        bitEnOrClose = (byte)XBitGrayScaleEN.XbitEnableFlag;
                                    }
                                    else
                                    {
                                        bitEnOrClose = (byte)XBitGrayScaleEN.XbitCloseFlag;
                                    }
                                    // Gamma is prepared only when enabling, and the helper depends
                                    // on type and chip. Type 1 on a UCS7241 uses SetGrayFist(1),
                                    // and other types 0 or 1 use Set18BitGamma2. Types other than
                                    // 0 and 1 use SetGrayFist(2), except on a UCS7241, which uses
                                    // Set18BitGamma2.
                                    if (bitEn == 1)
                                    {
                                        if (bitType == 0 || bitType == 1)
                                        {
                                            // If any link in the property chain is null, the
                                            // lifted comparison with UCS7241 is false. Type 1 then
                                            // goes to Set18BitGamma2, and type 2 goes to
                                            // SetGrayFist(2).
                                            if (bitType == 1 && (_lastInfoList?.ScanBdProp?.StandardLedModuleProp?.DriverChipType) == Nova.LCT.GigabitSystem.Common.ChipType.UCS7241)
                                            {
                                                SetGrayFist(1);//芯片7241USE
                                            }
                                            else
                                            {
                                                Set18BitGamma2(bitType);
                                            }
                                        }
                                        else
                                        {
                                            if ((_lastInfoList?.ScanBdProp?.StandardLedModuleProp?.DriverChipType) != Nova.LCT.GigabitSystem.Common.ChipType.UCS7241)
                                            {
                                                SetGrayFist(2);
                                            }
                                            else
                                            {
                                                Set18BitGamma2(bitType);
                                            }
                                        }
                                    }

                                    // The same two-step per-port write as the older xbit command
                                    // is used: the computed gray-bit byte first, then this enable
                                    // or close flag.
                                    if (SetXbitSwitchStatue(bitEnOrClose))
                                    {
                                        ret = true;
                                        strInfo = GetLanguageInfo("SetXbitSwitch", "设置xbit开关：");
                                        if (bitEn == 1)
                                        {
                                            // _isopen22bit2 is a separate flag from _isopen22bit,
                                            // which the older xbit command sets. Changing one does
                                            // not update the other.
                                            _isopen22bit2 = true;
                                            string open = GetLanguageInfo("Open", "开启");
                                            this.UpdateRecv(strInfo + open);
                                        }
                                        else
                                        {
                                            _isopen22bit2 = false;
                                            string close = GetLanguageInfo("Close", "关闭");
                                            this.UpdateRecv(strInfo + close);
                                        }
                                    }
                                    else
                                    {
                                        ret = false;
                                    }
                                }
                                else
                                {
                                    ret = false;
                                }
                                // The save to the receiving cards runs on every request of this
                                // kind, even with empty Data or a failed switch write. Its result
                                // does not change the reply.
                                SaveToHardware(1);
                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_Set1022BitRGBBitSwitch + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_Set1022BitRGBBitSwitch + ",\"error\": 1}";
                                }
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_DeleteScannerColorScaleCoef://删除相应的配置和色域
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    // The delete result is stored but not used. Any request with
                                    // non-empty Data is answered with error 0.
                                    bool _ret = this.DeleteColorGamuts(((object)jsonObject["data"]).ToString());
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_DeleteScannerColorScaleCoef + ",\"error\": 0}";
                                    socket.Send(GetReComMessage(reply));
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_DeleteScannerColorScaleCoef + ",\"error\": 1}";
                                    socket.Send(GetReComMessage(reply));
                                }
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GetDeviceVerifyMode://获取设备模式验证
                                // The verify request shows the control form and turns smart
                                // brightness on like the online command. It replies with
                                // CMD_DeviceOnline's command number and then calls DoEvent2 rather
                                // than DoEvent.
                                this.ContronlFormShow(true);
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_DeviceOnline + ",\"error\": 0}";
                                socket.Send(GetReComMessage(reply));
                                SetIsEnableSmartBright(_curSelectScreenIndex, true);
                                this.DoEvent2();
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GetScannerFuncList://获取当前类型接搜卡的功能列表属性
                                if (func != null)
                                {
                                    // The same true-to-"0", false-to-"1" mapping as the
                                    // switch-config reply is used, here with four features. No
                                    // reply is sent when func is null.
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetScannerFuncList + ",\"error\": 0,\"data\":" + "{\"graycoef\":" + (func[ScannerFunctionListEnum.FINE_GRAYLEVEL] ? "0" : "1") + ",\"colormanage\":" + (func[ScannerFunctionListEnum.COLORMANAGE_V2026_1004_1] ? "0" : "1") + ",\"xbit\":" + (func[ScannerFunctionListEnum.CROSSILLUM_INSTED_OF_COLORENHANCED] ? "0" : "1") + ",\"bit18\":" + (func[ScannerFunctionListEnum.SCANNER_1022] ? "0" : "1") + "}}";
                                    socket.Send(GetReComMessage(reply));
                                }
                                break;
                            case (byte)ScannerProtocolCommand.CMD_GetRGBBitSwitchStatueNew://显示驱动模式新
                                byte readSwitch11 = ReadXbitSwitchStatue();
                                // Bits 0 and 2 must both be set, the value 5 that the xbit command
                                // writes for mode 1 switched on. For example, 0x25 gives 1, while
                                // 0x01 or 0x04 gives 0.
                                int xbitOnOrOff11 = ((readSwitch11 & 5) == 5) ? 1 : 0;
                                reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_GetRGBBitSwitchStatueNew + ",\"error\": 0,\"data\":" + xbitOnOrOff11 + "}";
                                socket.Send(GetReComMessage(reply));
                                break;
                            case (byte)ScannerProtocolCommand.CMD_SetIs18BitSwitchStatue://设置1818码率优化
                                ret = false;
                                if (!string.IsNullOrEmpty(args.Request.Data))
                                {
                                    JObject jsonObject = (JObject)JsonConvert.DeserializeObject(args.Request.Data);
                                    string onOrOffFlag = ((object)jsonObject["data"]).ToString();
                                    // Only the text "1" enables 18-bit mode, and any other value
                                    // disables it. Empty Data skips the call and leaves ret false.
                                    bool isOpen = onOrOffFlag == "1" ? true : false;
                                    ret = this.Set18bitSwitchStatue(isOpen);
                                }

                                if (ret)
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetIs18BitSwitchStatue + ",\"error\": 0}";
                                }
                                else
                                {
                                    reply = "{\"cmd\": " + (byte)ScannerProtocolCommand.CMD_SetIs18BitSwitchStatue + ",\"error\": 1}";
                                }

                                socket.Send(GetReComMessage(reply));
                                break;
                            default:
                                // A command byte that matches no case is echoed back with error 1,
                                // so the client always gets an answer.
                                reply = "{\"cmd\": " + ((byte)args.Request.Cmd).ToString() + ",\"error\": 1}";
                                socket.Send(GetReComMessage(reply));
                                break;

                        }
                    }
                    catch
                    {
                        //控制器忙碌中
                        reply = "{\"cmd\": " + ((byte)args.Request.Cmd).ToString() + ",\"error\": 1}";
                        // Reached whenever parsing or a helper call in the switch throws. The
                        // reply reuses the request's command number with error 1.
                        socket.Send(GetReComMessage(reply));
                    }
                }
                else if (args.Request.Group == 1)//扩展协议处理
                {
                    // Extended group-1 commands reach a switch that has only an empty default.
                    // They are accepted but get no action and no reply, and requests of any other
                    // group are ignored entirely.
                    byte extendCmd = (byte)args.Request.Cmd;
                    switch (extendCmd)
                    {
                        default:
                            break;
                    }
                }
            }
        }
    }


}
