/*
 * Builds gamma tables for the selected screen's scan boards, sends them to the screen's output
 * ports, and turns the device replies into status messages. SendGamma fills six tables (red,
 * green, blue and an extended table for each) in one of three ways: a computed gamma-1 set from
 * GetEnterCorrectionSendParam, all-zero tables, or a copy of the backup. It writes them to fixed
 * temp files and calls commonMethod_SetGammaEvent once per port. Only the call for the last port
 * attaches CompleteRequestDealing, which routes the reply to RequestComplete by tag and starts a
 * brightness read-back through Recipient when the upload is flagged as an exception. The
 * Change*GammaTo1 helpers compute a chip-specific gamma-1 red table into the board property and
 * the red temp file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Nova.LCT.GigabitSystem.CorrectionController;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Files;
using Nova.LCT.GigabitSystem.Log;
using Nova.Message.Common;
using Nova.Correct.ComputeCommon;
using Nova.LCT.GigabitSystem.Correction;
using Nova.LCT.GigabitSystem.LS9929Caculater;
using Nova.LCT.GigabitSystem.LS9935Caculater;
using Nova.LCT.GigabitSystem.LS9926Caculater;
using Nova.LCT.GigabitSystem.LS9930Caculater;
using Nova.Equipment.Protocol.TGProtocol;

namespace ImagequalityEngine
{
    /// <summary>
    /// 画质引擎功能函数
    /// </summary>
    public partial class ImagequalityEdit
    {

        /// <summary>
        /// 设置gamma
        /// </summary>
        /// <param name="gammaval"></param>
        private void SendGamma(int gammaval)
        {
            // Three values fill these six tables: 10 computes a gamma-1 set, 0 builds zero tables,
            // and 256 copies the backup.
            byte[] redGan = null;
            byte[] redExGan = null;
            byte[] greenGan = null;
            byte[] greenExGan = null;
            byte[] blueGan = null;
            byte[] blueExGan = null;
            String info = "";
            if (gammaval == 10)
            {
                CorrectionEnterParam enterPara = null;
                List<ScreenRequestParam> requests = null;
                ScanBoardProperty bdP = null;
                // The gamma-1 computation runs on the object returned by Clone, not on
                // _lastInfoList.ScanBdProp itself. Its GammaValue, Enable18BitModel and gamma
                // table fields are rewritten along the way.
                bdP = (ScanBoardProperty)_lastInfoList.ScanBdProp.Clone();//获取当前的
                // If this fails, the user sees the gamma failure message and nothing is written to
                // file or sent.
                bool enterSucces = GetEnterCorrectionSendParam(bdP, out requests, out enterPara);
                if (!enterSucces)
                {
                    info = GetLanguageInfo("GetGamma", "获取gamma：");
                    string filed = GetLanguageInfo("Fild", "失败");
                    UpdateRecv(info + filed);
                    return;
                }
                // GetEnterCorrectionSendParam puts one array into red, green and blue, and one
                // array into all three extended tables, so every channel gets the same curve.
                redGan = enterPara.Red8BitGamma;
                redExGan = enterPara.ExtendRed8BitGamma;
                greenGan = enterPara.Green8BitGamma;
                greenExGan = enterPara.ExtendGreen8BitGamma;
                blueGan = enterPara.Blue8BitGamma;
                blueExGan = enterPara.ExtendBlue8BitGamma;
            }
            else if (gammaval == 0)
            {
                // Each table is 512 bytes, the same size the gamma-1 path builds, and every byte
                // is zero.
                redGan = new byte[512];
                redExGan = new byte[512];
                greenGan = new byte[512];
                greenExGan = new byte[512];
                blueGan = new byte[512];
                blueExGan = new byte[512];
                for (int i = 0; i < redGan.Length; i++)
                {
                    redGan[i] = 0;
                    redExGan[i] = 0;
                    greenGan[i] = 0;
                    greenExGan[i] = 0;
                    blueGan[i] = 0;
                    blueExGan[i] = 0;
                }
            }
            else if (gammaval == 256)
            {
                SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >> SendGamma >> 开始还原gamma"));
                // Restore is refused with a failure message when _lastInfoList holds no last red
                // gamma table.
                if (_lastInfoList.LastRedGammaTable == null)
                {
                    info = GetLanguageInfo("RestoreGamma", "恢复gamma：");
                    string filed = GetLanguageInfo("fild", "失败");
                    UpdateRecv(info + filed);
                    return;
                }
                // Each table is copied into a new array sized to the backup's own length, so later
                // changes to these arrays leave _scanBoardGammaBackUp unchanged.
                redGan = new byte[_scanBoardGammaBackUp.RedGamma.Length];
                redExGan = new byte[_scanBoardGammaBackUp.ExtendRedGamma.Length];
                greenGan = new byte[_scanBoardGammaBackUp.GreenGamma.Length];
                greenExGan = new byte[_scanBoardGammaBackUp.ExtendGreenGamma.Length];
                blueGan = new byte[_scanBoardGammaBackUp.BlueGamma.Length];
                blueExGan = new byte[_scanBoardGammaBackUp.ExtendBlueGamma.Length];
                // gammaval is replaced by the backed-up value, so the value command and the status
                // text below carry the restored gamma rather than 256.
                gammaval = _scanBoardGammaBackUp.GammaValue;
                Array.Copy(_scanBoardGammaBackUp.RedGamma, 0, redGan, 0, _scanBoardGammaBackUp.RedGamma.Length);
                Array.Copy(_scanBoardGammaBackUp.ExtendRedGamma, 0, redExGan, 0, _scanBoardGammaBackUp.ExtendRedGamma.Length);
                Array.Copy(_scanBoardGammaBackUp.GreenGamma, 0, greenGan, 0, _scanBoardGammaBackUp.GreenGamma.Length);
                Array.Copy(_scanBoardGammaBackUp.ExtendGreenGamma, 0, greenExGan, 0, _scanBoardGammaBackUp.ExtendGreenGamma.Length);
                Array.Copy(_scanBoardGammaBackUp.BlueGamma, 0, blueGan, 0, _scanBoardGammaBackUp.BlueGamma.Length);
                Array.Copy(_scanBoardGammaBackUp.ExtendBlueGamma, 0, blueExGan, 0, _scanBoardGammaBackUp.ExtendBlueGamma.Length);
                SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >> SendGamma >> 内存copy完成"));
            }
            // All six tables go to fixed ConstValue temp paths. The send step below reads them by
            // path, so these writes have to come before any port is addressed. Each call
            // overwrites whatever an earlier SendGamma left in those files.
            SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >> SendGamma >> 开始写入gamma到文件"));
            string redGammFile = ConstValue.TEMP_GAMMA_FILE;
            string greenGammFile = ConstValue.TEMP_GREEN_GAMMA_FILE;
            string blueGammFile = ConstValue.TEMP_BLUE_GAMMA_FILE;
            string extendRedPath = ConstValue.TEMP_EXTEND_GAMMA_FILE;
            string extendGreenPath = ConstValue.TEMP_EXTEND_GREEN_GAMMA_FILE;
            string extendBluePath = ConstValue.TEMP_EXTEND_BLUE_GAMMA_FILE;
            GammaFileCreator.WriteGammaTable(redGammFile, redGan, true);
            GammaFileCreator.WriteGammaTable(extendRedPath, redExGan, true);
            GammaFileCreator.WriteGammaTable(greenGammFile, greenGan, true);
            GammaFileCreator.WriteGammaTable(extendGreenPath, greenExGan, true);
            GammaFileCreator.WriteGammaTable(blueGammFile, blueGan, true);
            GammaFileCreator.WriteGammaTable(extendBluePath, blueExGan, true);
            SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >> SendGamma >> gamma写入到文件完成"));

            List<ScreenPortAddrInfo> ports;
            // The ports are those of the screen at _curSelectScreenIndex, and every port gets the
            // same set of files.
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out ports);
            bool senLast = false;
            SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >> SendGamma >> 开始下发gamma到硬件"));
            info = GetLanguageInfo("SendGamma", "发送gamma:");
            // Integer division produces the shown number: 10 shows 1, 0 shows 0, and a restored
            // value such as 28 shows 2.
            UpdateRecv(info + ((gammaval/10).ToString()));
            for (int i = 0; i < ports.Count; i++)
            {
                // senLast becomes true only on the final iteration. Only that call registers
                // CompleteRequestDealing, so the completion report comes from the last port's
                // red-table write.
                if (i == (ports.Count - 1))
                {
                    senLast = true;
                }
                // The array layout is positional and read by index: [1] gamma byte, [2] red-table
                // tag, [3] red file, [4] extended red, [5] green, [6] extended green, [7] blue,
                // [8] extended blue. The (byte) cast keeps only the low 8 bits; for case 256,
                // gammaval has already been replaced by the backup value.
                commonMethod_SetGammaEvent(senLast, _selectedPortName, ports[i], false,
                    new object[] 
                    { 
                        "SetGamma_GammaValue",(byte)(gammaval),
                        "SetGamma_GammaTableR",redGammFile,extendRedPath,greenGammFile,extendGreenPath,blueGammFile,extendBluePath
                    });
            }
        }


        /// <summary>
        /// 设置gamma函数
        /// </summary>
        private void commonMethod_SetGammaEvent(bool isLast, string commPort, ScreenPortAddrInfo screenPort, bool send22bitgamma, params object[] param)
        {
            // With fewer than four entries nothing is sent. The indices used below go up to 8, so
            // callers pass the full nine-item layout built in SendGamma.
            if (param == null || param.Count() < 4)
            {
                return;
            }
            CompletePackageRequestEventHandler completeRequestHandler = null;
            // The handler stays null for every port except the last, so only that port's red-table
            // write reports back to CompleteRequestDealing.
            if (isLast)
            {
                completeRequestHandler = CompleteRequestDealing;
            }
            // The gamma value goes out first, broadcast to the scan boards on this sender port.
            // param[1] is unboxed as byte before widening to int, so it has to be stored as a
            // boxed byte; a boxed int would throw InvalidCastException here.
            PackageRequestWriteData packageReqWriteDataSGammaValue = TGProtocolParser.SetGamma(commPort, screenPort.SenderIndex, screenPort.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, ("SetGamma_GammaValue"), false, (int)(byte)param[1], null, null);
            _serverProxy.SendRequestWriteData(packageReqWriteDataSGammaValue);

            // Only the red table is read into memory and sent as data. Green, blue and the
            // extended tables are sent by file path.
            string filepath = param[3].ToString();

            byte[] buffer = null;
            // A missing red file ends the method after the gamma value has already been sent. No
            // tables go out for this port, and on the last port no completion handler is
            // registered.
            if (!File.Exists(filepath))
            {
                SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >> commonMethod_SetGammaEvent >> 设置SetRedGammaTable：文件不存在！"));
                return;
            }
            using (FileStream fs = new FileStream(param[3].ToString(), FileMode.Open, FileAccess.Read))
            {
                // The buffer is sized from the file's length on disk. The cast to int limits this
                // to files under 2 GB, far larger than the tables written here.
                long fileLength = new FileInfo(filepath).Length;
                buffer = new byte[fileLength];
                fs.Read(buffer, 0, (int)(fileLength));
            }

            // param[2] is the tag "SetGamma_GammaTableR". RequestComplete matches on it, and on
            // the last port this is the request that carries the completion handler.
            PackageRequestWriteData packageReqWDataSGammaTableR = TGProtocolParser.SetRedGammaTableData(commPort, screenPort.SenderIndex, screenPort.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, (string)(param[2]), false, buffer, null, completeRequestHandler, send22bitgamma);
            _serverProxy.SendRequestWriteData(packageReqWDataSGammaTableR);

            // Green and blue are queued after red. Their tags match no branch in RequestComplete,
            // and they carry no completion handler.
            PackageRequestWriteFile packageReqWFileGamma = TGProtocolParser.SetGreenGammaTable(commPort, screenPort.SenderIndex, screenPort.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, ("SetGamma_GammaTableG"), false, (string)(param[5]),0, null, null, send22bitgamma);
            _serverProxy.SendRequestWriteFile(packageReqWFileGamma);

            packageReqWFileGamma = TGProtocolParser.SetBlueGammaTable(commPort, screenPort.SenderIndex, screenPort.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, ("SetGamma_GammaTableB"), false, (string)(param[7]), 0, null, null, send22bitgamma);
            _serverProxy.SendRequestWriteFile(packageReqWFileGamma);

            // Extended tables are sent only when the scanner function map marks Scan_Feature_18bit
            // as true. A null or empty map skips them for every port.
            if(func != null && func.Keys.Count > 0 && func[ScannerFunctionListEnum.Scan_Feature_18bit])
            {
                SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >>commonMethod_SetGammaEvent >> 是否支持18bit gamma：{0}", func[ScannerFunctionListEnum.Scan_Feature_18bit]));
                // param[4], [6] and [8] are the extended red, green and blue temp paths set by
                // SendGamma.
                packageReqWFileGamma = TGProtocolParser.SetExtendRedGammaTable(commPort, screenPort.SenderIndex, screenPort.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, ("SetGamma_ExtendGammaTableR"), false, (string)(param[4]), 0, null, null, send22bitgamma);
                _serverProxy.SendRequestWriteFile(packageReqWFileGamma);

                packageReqWFileGamma = TGProtocolParser.SetExtendGreenGammaTable(commPort, screenPort.SenderIndex, screenPort.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, ("SetExtendGreenGammaTable"), false, (string)(param[6]), 0, null, null, send22bitgamma);
                _serverProxy.SendRequestWriteFile(packageReqWFileGamma);

                packageReqWFileGamma = TGProtocolParser.SetExtendBlueGammaTable(commPort, screenPort.SenderIndex, screenPort.PortIndex, SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT, ("SetExtendBlueGammaTable"), false, (string)(param[8]), 0, null, null, send22bitgamma);
                _serverProxy.SendRequestWriteFile(packageReqWFileGamma);
            }
        }

        /// <summary>
        /// Receives the brightness read back from a card after a brightness or gamma upload to it
        /// failed (AC loss); the values are shown in the message list.
        /// </summary>
        private Action<Nova.LCT.GigabitSystem.CorrectionController.RetrievedLightData> Recipient
        {
            // Each get returns a new delegate. On success the message shows global brightness
            // followed by red, green and blue in parentheses; for example, 200 with channels 255,
            // 250, 245 prints "200 (255,250,245)" after the label. Otherwise it shows the failure
            // text.
            get
            {
                return data =>
                {
                    string info = GetLanguageInfo("RetrieveLight", "取回亮度：");
                    UpdateRecv(data.Success
                        ? string.Format("{0}{1} ({2},{3},{4})", info, data.GlobalBrightness, data.RedBrightness, data.GreenBrightness, data.BlueBrightness)
                        : info + GetLanguageInfo("Fild", "失败"));
                };
            }
        }

        /// <summary>
        /// 收到回复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            try
            {
                PackageBase request = e.Request;
                // A reply without a request skips the tag dispatch but still goes through the
                // light-loss check below.
                if (request != null)
                {
                    String strTag = request.Tag;
                    // The tag set when the package was built (for gamma, "SetGamma_GammaTableR")
                    // decides which branch RequestComplete takes.
                    RequestComplete(request.PackResult, request.CommResult, (AckResults)request.AckCode, strTag, request);
                }
                //AC亮度丢失异常处理
                var result = ShowLightExceptionWatcher.Instance.UpdateUploadStatus(e);
                // 异常响应 --> 自动取回
                if (result.IsException)
                {
                    // The read-back reuses the sender that completed the request, requests all
                    // brightness types, and hands the result to Recipient for display.
                    ShowLightExceptionWatcher.Instance.StartRetrieveLightData(result.ExceptionCause, e.CompleteSender, this.Recipient, BrightnessType.All);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the dispatch or the watcher are logged here instead of
                // propagating to the code that raised the completion event.
                var msg = $"#LD >> UC_CorrectionUIBase >> CompleteRequestDealing >> Exception:{ex.Message}";
                SystemLogCtrl.Error(msg);
            }
        }

        /// <summary>
        /// Handles a completed request by its tag. Tags not listed below produce only the log
        /// lines.
        /// </summary>
        protected virtual void RequestComplete(PackageResults packageRes, Nova.IO.Port.CommResults comRes, AckResults ackType, string strTag, PackageBase request)
        {
            SystemLogCtrl.Error(string.Format("#LD >> ImagequalityEdit >> RequestComplete[{0}]:{1},CommResults:{2},AckResults:{3}", packageRes, comRes, ackType, strTag));
            String info = String.Empty;
            try
            {
                SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >> RequestComplete >> strTag:{0}", strTag));
                // A request counts as failed if the ack is not OK, the comm result is not OK, or
                // the package result is not Success. For example, ack OK and comm OK with a
                // non-Success package still takes the failure branch.
                if (!(ackType == AckResults.OK && comRes == Nova.IO.Port.CommResults.OK) || packageRes != PackageResults.Success)
                {
                    string filed = GetLanguageInfo("Fild", "失败");
                    if (strTag == "SetGamma_GammaTableR")
                    {
                        SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >> RequestComplete >> 发送gamma失败"));
                        // au.Set() is reached for this tag on failure as well as on success.
                        au.Set();
                        info = GetLanguageInfo("SendGamma", "发送gamma:");
                        UpdateRecv(info + filed);
                    }
                    else if (strTag == "GetGrayCoefficientEN")
                    {
                        info = GetLanguageInfo("GetGrayCoefSwitch", "获取精细灰度校正开关:");
                        UpdateRecv(info + filed);
                    }
                    else if (strTag == "SetBrightnessRed")
                    {
                        // Red and green brightness failures are only logged. The user message and
                        // auBright.Set() come from the blue tag, which is treated as the last
                        // write of a brightness change.
                        SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEdit >> RequestComplete >> 设置全局亮度红色分量失败"));
                    }
                    else if (strTag == "SetBrightnessGreen")
                    {
                        SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEdit >> RequestComplete >> 设置全局亮度绿色分量失败"));
                    }
                    else if (strTag == "SetBrightnessBlue")
                    {
                        SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEdit >> RequestComplete >> 设置全局亮度蓝色分量失败"));
                        info = GetLanguageInfo("SetLight", "设置亮度：");
                        UpdateRecv(info + filed);
                        // auBright.Set() is reached for the blue tag on both failure and success.
                        auBright.Set();
                    }
                }
                else
                {
                    string suc = GetLanguageInfo("Success", "成功");
                    if (strTag == "SetGamma_GammaTableR")
                    {
                        SystemLogCtrl.Error(string.Format("#sll >> ImagequalityEditFunction >> RequestComplete >> 发送gamma完成"));
                        au.Set();
                        info = GetLanguageInfo("SendGamma", "发送gamma：");
                        UpdateRecv(info + suc);
                    }
                    else if (strTag == "GetGrayCoefficientEN")
                    {
                        // Here the request is a read request, and its first returned byte is
                        // stored as the gray-coefficient switch. An empty reply makes retData[0]
                        // throw, and the catch below logs it.
                        byte[] retData = ((PackageRequestReadData)request).Data;
                        _lastInfoList.GrayCoefficientEN = retData[0];
                        info = GetLanguageInfo("SGetGrayCoefSwitch", "获取精细灰度校正开关:");
                        UpdateRecv(info + suc);
                    }
                    else if (strTag == "SetBrightnessBlue")
                    {
                        // Only the blue tag reports brightness success.
                        info = GetLanguageInfo("SetLight", "设置亮度：");
                        UpdateRecv(info + suc);
                        SystemLogCtrl.Error(string.Format("#sll >> ImagequlityEngineFunction >>RequestComplete >> 设置亮度完成！"));
                        auBright.Set();
                    }
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error(string.Format("#sll >> ImagequlityEngineFunction >>RequestComplete >> ERROR:{0}", ex.Message));
            }
        }

        #region 扫描板gamma相关
        /// <summary>
        /// 修改gamma为1
        /// </summary>
        /// <param name="scanBdProp"></param>
        /// <param name="gammaValue"></param>
        /// <param name="tempGammaFile"></param>
        /// <returns></returns>
        private bool Change2055GammaTo1(ref ScanBoardProperty scanBdProp, byte gammaValue, string tempGammaFile)
        {
            // The initial array is replaced when generation succeeds; 512 bytes is the length
            // copied into scanBdProp.RedGammaTable below.
            byte[] redGammaTable = new byte[512];
            try
            {
                // An empty path falls back to the shared red temp file that SendGamma also writes.
                if (string.IsNullOrEmpty(tempGammaFile))
                {
                    tempGammaFile = ConstValue.TEMP_GAMMA_FILE;
                }
                // Only SM16236, SM16238 and GS32508 with a non-null property are handled. Any
                // other chip, or a null property, returns false without touching the file.
                if (scanBdProp != null && (scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.SM16236 || scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.SM16238 || scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.GS32508))
                {
                    // 18-bit mode is switched off on the property before generation.
                    // GetEnterCorrectionSendParam later serializes this same object into
                    // RecvCardParam, so the setting goes out with it.
                    scanBdProp.Enable18BitModel = false;
                    int[] gammaTable;
                    // _isopen22bit and the GammaCheckOut mode are passed to the generator. A false
                    // result returns false and leaves RedGammaTable and the file as they were.
                    if (GammaFileCreator.Generate2055GammaTable(scanBdProp, out gammaTable, _isopen22bit, HDEnableMode.GammaCheckOut))
                    {
                        // The int curve is converted to bytes, and the first 512 bytes overwrite
                        // RedGammaTable. The temp file then holds that same table.
                        redGammaTable = GammaTableInfo.GetGammaTableValue(gammaTable);
                        Array.Copy(redGammaTable, 0, scanBdProp.RedGammaTable, 0, 512);
                        GammaFileCreator.WriteGammaTable(tempGammaFile, scanBdProp.RedGammaTable, true);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                // Any exception is written to debug output and reported as false. This includes
                // Array.Copy throwing because RedGammaTable or the converted table is shorter than
                // 512 bytes.
                Debug.WriteLine("Generate Gamma failed：" + exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// 改变当前Gamma为1
        /// </summary>
        /// <param name="scanBdProp"></param>
        /// <param name="gammaValue"></param>
        /// <param name="tempGammaFile"></param>
        /// <returns></returns>
        private bool Change9929GammaTo1(ref ScanBoardProperty scanBdProp, byte gammaValue, string tempGammaFile)
        {
            byte[] redGammaTable = new byte[512];
            try
            {
                if (string.IsNullOrEmpty(tempGammaFile))//如果文件路径为空的话，则赋值为常量里定义的文件路径
                {
                    tempGammaFile = ConstValue.TEMP_GAMMA_FILE;
                }
                // Each supported LS chip follows the same steps on a clone of its chip data: read
                // parameters for the decode type, compute coefficients, build a table at gamma
                // 1.0, copy the data back into scanBdProp, then copy 512 bytes of GameTable into
                // RedGammaTable and the temp file. Any other chip returns false.
                if (scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.LS9929)
                {
                    LS9929SpecialParamterCaculate ls2053Caculator = new LS9929SpecialParamterCaculate();
                    ls2053Caculator.ls9929Data = (LS9929Data)scanBdProp.LS9929Data.Clone();
                    DecodeType decodeType = scanBdProp.StandardLedModuleProp.DecType;
                    // LS9929 calls Initailize before UpdateParamaters(true), and LS9926 does the
                    // same. LS9935 and LS9930 skip Initailize and pass false.
                    ls2053Caculator.ReadParamaters(false, decodeType);

                    // 初始化后计算0级电压系数
                    ls2053Caculator.Initailize(false);

                    // 计算所有参数系数
                    ls2053Caculator.UpdateParamaters(true);

                    // 计算Gamma表
                    ls2053Caculator.GetGamaTable(1.0f,
                        ls2053Caculator.ls9929Data.GammaStartValue,
                        ls2053Caculator.ls9929Data.GammaShift,
                        (int)(ls2053Caculator.ls9929Data.GammaMaxValue * (ls2053Caculator.ls9929Data.MaxBrightness / 100.0f)));
                    // The last GetGamaTable argument scales GammaMaxValue by MaxBrightness as a
                    // percentage and truncates; for example, 4000 at 75 gives 3000. CopyTo writes
                    // the calculator's data back only after the table is built, so an exception
                    // before this point skips the write-back.
                    ls2053Caculator.ls9929Data.CopyTo(scanBdProp.LS9929Data);
                    //赋值gamma表
                    redGammaTable = ls2053Caculator.ls9929Data.GameTable;
                    // GameTable must hold at least 512 bytes, or Array.Copy throws and the catch
                    // returns false.
                    Array.Copy(redGammaTable, 0, scanBdProp.RedGammaTable, 0, 512);
                    GammaFileCreator.WriteGammaTable(tempGammaFile, scanBdProp.RedGammaTable, true);
                    return true;
                }
                else if (scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.LS9935)
                {
                    // LS9935 skips Initailize and passes false to UpdateParamaters.
                    LS9935SpecialParamterCaculate ls2053Caculator = new LS9935SpecialParamterCaculate();
                    ls2053Caculator.ls9935Data = (LS9935Data)scanBdProp.LS9935Data.Clone();
                    DecodeType decodeType = scanBdProp.StandardLedModuleProp.DecType;
                    ls2053Caculator.ReadParamaters(false, decodeType);

                    // 计算所有参数系数
                    ls2053Caculator.UpdateParamaters(false);

                    // 计算Gamma表
                    ls2053Caculator.GetGamaTable(1.0f,
                        ls2053Caculator.ls9935Data.GammaStartValue,
                        ls2053Caculator.ls9935Data.GammaShift,
                        (int)(ls2053Caculator.ls9935Data.GammaMaxValue * (ls2053Caculator.ls9935Data.MaxBrightness / 100.0f)));
                    ls2053Caculator.ls9935Data.CopyTo(scanBdProp.LS9935Data);
                    //赋值gamma表
                    redGammaTable = ls2053Caculator.ls9935Data.GameTable;
                    Array.Copy(redGammaTable, 0, scanBdProp.RedGammaTable, 0, 512);
                    GammaFileCreator.WriteGammaTable(tempGammaFile, scanBdProp.RedGammaTable, true);
                    return true;
                }
                else if (scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.LS9926)
                {
                    // Same sequence as LS9929, including Initailize(false) and
                    // UpdateParamaters(true).
                    LS9926SpecialParamterCaculate ls2053Caculator = new LS9926SpecialParamterCaculate();
                    ls2053Caculator.ls9926Data = (LS9926Data)scanBdProp.LS9926Data.Clone();
                    DecodeType decodeType = scanBdProp.StandardLedModuleProp.DecType;
                    ls2053Caculator.ReadParamaters(false, decodeType);
                    // 初始化后计算0级电压系数
                    ls2053Caculator.Initailize(false);

                    // 计算所有参数系数
                    ls2053Caculator.UpdateParamaters(true);

                    // 计算Gamma表
                    ls2053Caculator.GetGamaTable(1.0f,
                        ls2053Caculator.ls9926Data.GammaStartValue,
                        ls2053Caculator.ls9926Data.GammaShift,
                        (int)(ls2053Caculator.ls9926Data.GammaMaxValue * (ls2053Caculator.ls9926Data.MaxBrightness / 100.0f)));
                    ls2053Caculator.ls9926Data.CopyTo(scanBdProp.LS9926Data);
                    //赋值gamma表
                    redGammaTable = ls2053Caculator.ls9926Data.GameTable;
                    Array.Copy(redGammaTable, 0, scanBdProp.RedGammaTable, 0, 512);
                    GammaFileCreator.WriteGammaTable(tempGammaFile, scanBdProp.RedGammaTable, true);
                    return true;
                }
                else if (scanBdProp.StandardLedModuleProp.DriverChipType == ChipType.LS9930)
                {
                    // Same sequence as LS9935: no Initailize, and UpdateParamaters(false).
                    LS9930SpecialParamterCaculate ls2053Caculator = new LS9930SpecialParamterCaculate();
                    ls2053Caculator.ls9930Data = (LS9930Data)scanBdProp.LS9930Data.Clone();
                    DecodeType decodeType = scanBdProp.StandardLedModuleProp.DecType;
                    ls2053Caculator.ReadParamaters(false, decodeType);

                    // 计算所有参数系数
                    ls2053Caculator.UpdateParamaters(false);

                    // 计算Gamma表
                    ls2053Caculator.GetGamaTable(1.0f,
                        ls2053Caculator.ls9930Data.GammaStartValue,
                        ls2053Caculator.ls9930Data.GammaShift,
                        (int)(ls2053Caculator.ls9930Data.GammaMaxValue * (ls2053Caculator.ls9930Data.MaxBrightness / 100.0f)));
                    ls2053Caculator.ls9930Data.CopyTo(scanBdProp.LS9930Data);
                    //赋值gamma表
                    redGammaTable = ls2053Caculator.ls9930Data.GameTable;
                    Array.Copy(redGammaTable, 0, scanBdProp.RedGammaTable, 0, 512);
                    GammaFileCreator.WriteGammaTable(tempGammaFile, scanBdProp.RedGammaTable, true);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                // A null scanBdProp or chip data throws inside the try and also ends up here as
                // false.
                Debug.WriteLine("Generate Gamma failed：" + exp.ToString());
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Builds the parameters for entering gamma-1 check-out on the selected screen. It picks a
        /// red gamma-1 table by driver chip, builds one request per port, and packs the board
        /// property and tables into a CorrectionEnterParam. It returns false, with both outs null,
        /// when a chip-specific computation fails.
        /// </summary>
        private bool GetEnterCorrectionSendParam(ScanBoardProperty scanBoardp, out List<ScreenRequestParam> req, out CorrectionEnterParam enterParam)
        {
            bool isSucc = false;
            String redGammFile = ConstValue.TEMP_GAMMA_FILE;
            // Both outs start null, so every early return leaves them null.
            enterParam = null;
            req = null;
            byte[] redGammaTable = new byte[512];
            byte[] extendRedGammaTable = new byte[512];
            // value / 10.0f gives the 1.0 gamma passed to WriteGammaTable in the default branch.
            byte value = (byte)(10);//gamma为1
            int[] gammaTabl;
            List<ScreenPortAddrInfo> ports;
            LEDDisplayInfoList[_curSelectScreenIndex].GetScreenPortAddrInfo(out ports);
            // SM16235 and GS8508 use Change2053IPCoreGammaTo1, and scanBoardp.RedGammaTable is
            // read only after it succeeds.
            if (scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.SM16235 || scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.GS8508)
            {
                isSucc = Change2053IPCoreGammaTo1(ref scanBoardp);
                if (!isSucc)
                {
                    SystemLogCtrl.Error("#sll >> ImagequalityEdit >> GetEnterCorrectionSendParam >> Change2053IPCoreGammaTo1 : False");
                    return isSucc;
                }
                redGammaTable = scanBoardp.RedGammaTable;
            }
            else if (scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.SM16236 || scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.SM16238 || scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.GS32508)
            {
                // redGammFile is the same red temp path that SendGamma rewrites afterwards with
                // the returned table.
                isSucc = Change2055GammaTo1(ref scanBoardp, value, redGammFile);
                if (!isSucc)
                {
                    SystemLogCtrl.Error("#LD >> ImagequalityEdit >> GetEnterCorrectionSendParam >> Change2055GammaTo1 : False");
                    return isSucc;
                }
                redGammaTable = scanBoardp.RedGammaTable;
            }
            else if (scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.LS9929 || scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.LS9935 || scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.LS9926 || scanBoardp.StandardLedModuleProp.DriverChipType == ChipType.LS9930)
            {
                // If the computation fails, the method reports failure instead of using the
                // clone's existing table.
                isSucc = Change9929GammaTo1(ref scanBoardp, value, redGammFile);
                if (!isSucc)
                {
                    SystemLogCtrl.Error("#LD >> ImagequalityEdit >> GetEnterCorrectionSendParam >> Change9929GammaTo1 : False");
                    return isSucc;
                }
                redGammaTable = scanBoardp.RedGammaTable;
            }
            else
            {
                //18bit的处理
                if (_isopen22bit)
                {
                    // Each int entry of the curve is split little-endian over four bytes: the low
                    // two go into the red table and the high two into the extended table. For
                    // example, 200000 (0x30D40) gives red bytes 0x40, 0x0D and extended bytes
                    // 0x03, 0x00. At two bytes per entry, each 512-byte table holds 256 entries.
                    GammaFileCreator.CountGammaCurve(out gammaTabl, 1.0f, 18, 1.0f, false, false, 0, GrayRealizeType.PWM, 262143, 256);
                    int j = 0;
                    for (int i = 0; i < gammaTabl.Length; i++)
                    {
                        redGammaTable[j] = (byte)gammaTabl[i];
                        redGammaTable[j + 1] = (byte)(gammaTabl[i] >> 8);
                        extendRedGammaTable[j] = (byte)(gammaTabl[i]>>16);
                        extendRedGammaTable[j+1] = (byte)(gammaTabl[i]>>24);
                        j += 2;
                    }
                }
                else
                {
                    // Without 22-bit mode, the plain 1.0 curve is written to the red temp file and
                    // returned as the table. The extended table stays all zero.
                    GammaFileCreator.WriteGammaTable(redGammFile, (double)(value / 10.0f), true, out redGammaTable);
                }
            }
            // One request is built per port, all on the same COM port and screen, and every
            // request gets RecvCardIndex 0xffff.
            req = new List<ScreenRequestParam>();
            string commPort = _selectedPortName;
            foreach (var port in ports)
            {
                ScreenRequestParam request = new ScreenRequestParam();
                request.ComPort = commPort;
                request.ScreenIndex = _curSelectScreenIndex;
                request.SenderIndex = port.SenderIndex;
                request.Port = port.PortIndex;
                request.RecvCardIndex = 0xffff;
                req.Add(request);
            }
            // GammaValue is set before ToArray so that the serialized property carries 10.
            scanBoardp.GammaValue = 10;
            enterParam = new CorrectionEnterParam();
            enterParam.HDEnableMode = HDEnableMode.GammaCheckOut;
            enterParam.GlobalBrightness = 255;
            enterParam.RecvCardParam = scanBoardp.ToArray();
            // The red table is used for all three channels, and the extended red table for all
            // three extended channels.
            enterParam.Red8BitGamma = redGammaTable;
            enterParam.Green8BitGamma = redGammaTable;
            enterParam.Blue8BitGamma = redGammaTable;
            enterParam.ExtendRed8BitGamma = extendRedGammaTable;
            enterParam.ExtendGreen8BitGamma = extendRedGammaTable;
            enterParam.ExtendBlue8BitGamma = extendRedGammaTable;
            isSucc = true;
            return isSucc;
        }

    }
}
