/*
 * Runs a scheduled dead-point check on every LED screen of every communication port and emails a
 * summary when a screen's error count passes a limit; the file also holds several menu, login and
 * monitor-client handlers of the main form. A timer tick calls CheckPointDetectTime, which at the
 * configured minute calls StartPointDetect to copy the per-port screen lists into
 * _allLedDisplayDic and start ReadNextReadChipType. Each step takes one screen off that queue and
 * reads its chip type asynchronously. ReadChipCompleteRequestDealing, CheckChipIsSuport,
 * GetPointDetectConfig and PointCheckOneScreen then start detection, and the completion events
 * call ReadNextReadChipType again. When the queue is empty, SendEMailErrInfo mails the totals
 * gathered in _emailPointDetectInfoList. Because each step is chained through callbacks,
 * _portName, _screenIndex, _oneLedDisplayInfo and _curScreenChipType always describe the one
 * screen in progress.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Diagnostics;
using System.IO;
using System.Threading;

using System.Runtime.InteropServices;

using Nova.LCT.Message.Client;

using Nova.Equipment.Protocol.TGProtocol;

using Nova.Windows.Forms;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.Drawing;                                                 // for FontAdjuster
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Common.HardwareInfo;
using Nova.LCT.GigabitSystem.HWPointDetect;
using Nova.LCT.GigabitSystem.Control;
using Nova.LCT.GigabitSystem.MonitorClientManager;
using Nova.LCT.GigabitSystem.UI.BitErrorRateDetection;


namespace Nova.GigabitController
{
    /// <summary>
    /// 应用程序的主窗体
    /// </summary>
    public partial class FormMain : System.Windows.Forms.Form, ILCTFunctionForm
    {
        /// <summary>
        /// Adds one scan board's result to the totals of the screen now being checked. The entry is
        /// found by rebuilding its "port-index" name and passing a fresh object that carries only
        /// that name to Equals. If no entry matches, the result is dropped.
        /// </summary>
        void OnCompletedDetectOneScanBdEvent(object sender, CompletedDetectOneScanBdEventArgs e)
        {
            // On success the board's error points and its pixel count are added; a 64×32 board,
            // for example, adds 2048 to AllPointCount. On failure the board is counted in
            // AllScanBCount and ErrScanBCount but adds no pixels, so it does not dilute the error
            // ratio used later.
            if (e.IsDetectedSuccessful)
            {
                EmailPointDetectInfo emailInfo = new EmailPointDetectInfo();
                emailInfo.ScreenName = _portName + "-" + _screenIndex.ToString();
                EmailPointDetectInfo info = this._emailPointDetectInfoList.Find(data => data.Equals(emailInfo));
                if (info != null)
                {
                    info.AllScanBCount++;
                    info.AllErrPointCount += e.ErrorPointInfo.TotalErrorPointCount;
                    info.AllPointCount += e.ScanBdInfo.Width * e.ScanBdInfo.Height;
                }
            }
            else
            {
                EmailPointDetectInfo emailInfo = new EmailPointDetectInfo();
                emailInfo.ScreenName = _portName + "-" + _screenIndex.ToString();
                EmailPointDetectInfo info = _emailPointDetectInfoList.Find(data => data.Equals(emailInfo));
                if (info != null)
                {
                    info.AllScanBCount++;
                    info.ErrScanBCount++;
                }
            }
        }

        /// <summary>
        /// Fires once every scan board of the current screen is done and moves the chain on to the
        /// next queued screen; this is the only way a successful detection continues the loop.
        /// </summary>
        void OnCompletedDetectAllScanBdEvent(object sender, CompletedDetectAllScanBdEventArgs e)
        {
            ReadNextReadChipType();
        }

        private void timer_PointCheck_Tick(object sender, EventArgs e)
        {
           // The settings are reloaded on every tick, so a changed schedule takes effect on the
           // next tick without a restart.
           LoadPointDetectConfig();
           CheckPointDetectTime(DateTime.Now);
        }

        /// <summary>
        /// Returns true only when the schedule matched now and StartPointDetect was called.
        /// _pointDetectMinute holds the minute of the last start, so repeated ticks inside that
        /// same minute return false at once instead of starting a second run.
        /// </summary>
        private bool CheckPointDetectTime(DateTime time)
        {
            // Once the clock has left the recorded minute, the marker resets to -1, so the same
            // minute on a later day or week can match again.
            if (_pointDetectMinute != time.Minute)
            {
                _pointDetectMinute = -1;
            }
            else
            {
                return false;
            }
            if (_timePointDetectInfo == null)
            {
                return false;
            }
            int hour = _timePointDetectInfo.PointDetectTime.Hour;
            int minute = _timePointDetectInfo.PointDetectTime.Minute;
            DayOfWeek week = _timePointDetectInfo.WeekTimeTypeInfo;
            int day = _timePointDetectInfo.PointDetectDay;
            int daysInMonth = DateTime.DaysInMonth(time.Year, time.Month);//当月天数
            // OneDay matches hour and minute on every day, Week also requires the configured
            // weekday, and Month (or any other mode value) also requires the configured day.
            switch (_timePointDetectInfo.TimePointDetectModelInfo)
            {
                case TimePointDetectModel.OneDay:
                    if ((hour == time.Hour) && (minute == time.Minute))
                    {
                        // Recording the minute before starting is what blocks the next ticks in
                        // this minute from starting again.
                        _pointDetectMinute = minute;
                        StartPointDetect();
                        return true;
                    }
                    break;
                case TimePointDetectModel.Week:
                    if (week == time.DayOfWeek)
                    {
                        if ((hour == time.Hour) && (minute == time.Minute))
                        {
                            _pointDetectMinute = minute;
                            StartPointDetect();
                            return true;
                        }
                    }
                    break;
                case TimePointDetectModel.Month:
                default:
                    // A configured day beyond the month's length is clamped to the last day. With
                    // day 31 in a 30-day month, daysInMonth 30 <= 31 and time.Day 30 match, so the
                    // check still runs once that month.
                    if ((day == time.Day) || ((daysInMonth <= day) && (time.Day == daysInMonth)))
                    {
                        if ((hour == time.Hour) && (minute == time.Minute))
                        {
                            _pointDetectMinute = minute;
                            StartPointDetect();
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }

        private void StartPointDetect()
        {
            // Nothing runs unless timed detection is switched on, even though CheckPointDetectTime
            // has already reported a match.
            if ((_timePointDetectInfo != null) && _timePointDetectInfo.OpenTimePointDetect)
            {
                // Results from the previous run are discarded. _portName is emptied so that the
                // first queued key differs from it, which makes ReadNextReadChipType restart
                // _screenIndex at 1.
                this._emailPointDetectInfoList.Clear();
                _allLedDisplayDic.Clear();
                _portName = string.Empty;
                GetAllCommPortLedDisplayDic();
                ReadNextReadChipType();
            }
        }

        /// <summary>
        /// Treats _allLedDisplayDic as a queue. It takes only the first remaining key, pops that
        /// port's first screen and returns at once, so the dictionary is changed inside the foreach
        /// but never iterated after the change. Example: a port "COM3" with two screens gives
        /// "COM3-1" on the first call and "COM3-2" on the second, and then the key is removed. The
        /// next call finds no keys and sends the email.
        /// </summary>
        private void ReadNextReadChipType()
        {
            foreach (string key in _allLedDisplayDic.Keys)
            {
                if (_portName != key)
                {
                    // When the key differs from the port of the previous step, the index restarts,
                    // so the next screen is named "port-1". Otherwise the index keeps counting
                    // from its last value.
                    _screenIndex = 0;
                }
                _portName = key;
                _screenIndex++;
                EmailPointDetectInfo emailInfo = new EmailPointDetectInfo();
                emailInfo.ScreenName = _portName + "-" + _screenIndex.ToString();
                // Creates the result entry once per screen name, so the scan board events have
                // somewhere to add their counts and a name is never listed twice.
                if (this._emailPointDetectInfoList.Find(data => data.Equals(emailInfo)) == null)
                {
                    this._emailPointDetectInfoList.Add(emailInfo);
                }
                // A clone of the screen is kept in _oneLedDisplayInfo because the queue entry is
                // removed just below, while the readers and the detect call still need it.
                if (_allLedDisplayDic[key][0] is StandardLEDDisplayInfo)
                {
                    StandardLEDDisplayInfo displayInfo = (StandardLEDDisplayInfo)_allLedDisplayDic[key][0];
                    _oneLedDisplayInfo = (StandardLEDDisplayInfo)displayInfo.Clone();
                }
                else if (_allLedDisplayDic[key][0] is ComplexLEDDisplayInfo)
                {
                    ComplexLEDDisplayInfo displayInfo = (ComplexLEDDisplayInfo)_allLedDisplayDic[key][0];
                    _oneLedDisplayInfo = (ComplexLEDDisplayInfo)displayInfo.Clone();
                }
                else if (_allLedDisplayDic[key][0] is SimpleLEDDisplayInfo)
                {
                    SimpleLEDDisplayInfo displayInfo = (SimpleLEDDisplayInfo)_allLedDisplayDic[key][0];
                    _oneLedDisplayInfo = (SimpleLEDDisplayInfo)displayInfo.Clone();
                }
                // Removing the screen, and the key once its list is empty, is what lets the next
                // call reach the next screen or port; leaving it would check the same screen
                // forever.
                _allLedDisplayDic[key].RemoveAt(0);
                if (!(_allLedDisplayDic[key].Count > 0))
                {
                    _allLedDisplayDic.Remove(key);
                }
                // The result arrives later in ReadChipCompleteRequestDealing; this method only
                // starts the request.
                ReadChipType(_oneLedDisplayInfo, _portName);
                return;
            }
            SendEMailErrInfo();
        }

        private void SendEMailErrInfo()
        {
            // The lock on _sendObj keeps two sends from building or replacing _emailSender at the
            // same time. The config file is loaded fresh on each send, and the sender is rebuilt
            // from it after the old one is disposed.
            lock (_sendObj)
            {
                EMailNotifyConfig emailConfig = LoadEMailSettingConfigFile(_saveFileName);
                bool sendOk = false;
                if (_emailSender == null)
                {
                    _emailSender = new EMailSendError(emailConfig,out sendOk);
                }
                else if (_emailSender != null)
                {
                    _emailSender.Dispose();
                    _emailSender = new EMailSendError(emailConfig,out sendOk);
                }
                string title = "Hello";
                // Every text piece is looked up in _hsLangTable by key, and the built-in Chinese
                // text is used when the key is missing.
                if (!CustomTransform.GetLanguageString(title, _hsLangTable, out title))
                {
                    title = "您好：";
                }
                title += "\r\n";
                string pointDetectTitle = "";
                if (!CustomTransform.GetLanguageString("PointDetectErrNotify", _hsLangTable, out pointDetectTitle))
                {
                    pointDetectTitle = "定时点检邮件通知";
                }
                pointDetectTitle = emailConfig.EmailSendSource + " " + pointDetectTitle;
                title = title + "\t" + pointDetectTitle + "!\r\n";
                string screenLang = "";
                bool sendNotify = false;
                // Each screen that passes the limit adds its name, its total error points and its
                // error ratio to the body. sendNotify records whether at least one screen did so.
                for (int i = 0; i < _emailPointDetectInfoList.Count; i++)
                {
                    EmailPointDetectInfo emailInfo = _emailPointDetectInfoList[i];
                    // && binds tighter than ||, so this is either the absolute test (error points
                    // >= ErrPointCount) or the ratio test, each paired with its mode. The ratio is
                    // errors×1000/(pixels×3): 30 errors over 2048 pixels gives 30000/6144 ≈ 4.88.
                    // The float divisor means zero pixels yields NaN or infinity rather than an
                    // exception.
                    if ((emailInfo.AllErrPointCount >= _timePointDetectInfo.ErrPointCount) && (_timePointDetectInfo.ErrPointPersentType == ErrPointSendMailType.AbsoluteValue) ||
                        (((emailInfo.AllErrPointCount*1000 /(emailInfo.AllPointCount * 3f)) >=
                        _timePointDetectInfo.ErrorPointPersent) && (_timePointDetectInfo.ErrPointPersentType == ErrPointSendMailType.Persent)))
                    {
                        sendNotify = true;
                        // screen[0] is the text before the first '-' (the port) and screen[1] the
                        // text after it (the 1-based screen index); the localized word for screen
                        // is placed between them.
                        string[] screen = emailInfo.ScreenName.Split('-');
                        screenLang = "ScreenName";
                        if (!CustomTransform.GetLanguageString(screenLang, _hsLangTable, out screenLang))
                        {
                            screenLang = "屏";
                        }
                        title = title + "\t" + screen[0] + "-" + screenLang + screen[1] + "\r\n";
                        screenLang = "AllErrPointCount";
                        if (!CustomTransform.GetLanguageString(screenLang, _hsLangTable, out screenLang))
                        {
                            screenLang = "点检错误总点数:";
                        }
                        title = title + "\t\t" + screenLang + emailInfo.AllErrPointCount.ToString() + "\r\n";
                        screenLang = "ErrPersent";
                        if (!CustomTransform.GetLanguageString(screenLang, _hsLangTable, out screenLang))
                        {
                            screenLang = "点检错误点数万分比:";
                        }
                        // The same ratio as the limit test, printed with two decimals, such as
                        // 4.88 for the example above.
                        float errPersent = (emailInfo.AllErrPointCount*1000) /
                            (emailInfo.AllPointCount * 3f);
                        title = title + "\t\t" + screenLang + errPersent.ToString("0.00") + " ‰\r\n";
                    }
                }
                screenLang = "PleaseCheckScreen";
                if (!CustomTransform.GetLanguageString(screenLang, _hsLangTable, out screenLang))
                {
                    screenLang = "显示屏存在超标的坏点，请及时检修显示屏！";
                }
                title = title + "\t" + screenLang;
                string subject = "PointDetectErrNotify";
                if (!CustomTransform.GetLanguageString(subject, _hsLangTable, out subject))
                {
                    subject = "定时点检邮件通知";
                }
                // This fixed text goes into the content's ScreenName, because the mail covers many
                // screens rather than one.
                string displayName = "——————";
                DateTime now = DateTime.Now;
                NotifyContent content = GetEmailNotifyContent(emailConfig, subject, title, displayName, now);
                // One log file per day, named by the current date under EMAIL_NOTIFY_LOG_PATH,
                // receives the send record.
                string logFileName = now.Date.ToString("yyyy-MM-dd");
                logFileName = ConstValue.EMAIL_NOTIFY_LOG_PATH + logFileName + ".xml";
                // The body is built even when no screen passes the limit, but it is only sent when
                // at least one screen does.
                if (sendNotify)
                {
                    _emailSender.SendErrorNotify(content, logFileName);
                }
            }
        }

        /// <summary>
        /// Removes the current screen's result entry. List.Remove finds it through the same Equals
        /// match on the name that Find uses.
        /// </summary>
        private void DeleteErrInfo()
        {
            EmailPointDetectInfo emailInfo = new EmailPointDetectInfo();
            // Uses the name ReadNextReadChipType built for the screen being checked.
            emailInfo.ScreenName = _portName + "-" + _screenIndex.ToString();
            if (this._emailPointDetectInfoList.Find(data => data.Equals(emailInfo)) != null)
            {
                this._emailPointDetectInfoList.Remove(emailInfo);
            }
        }

        /// <summary>
        /// Deep-copies the master per-port screen lists by cloning each entry, so popping screens
        /// off the queue never changes _allCommPortLedDisplayDic, which is also passed to the bit
        /// error form. If the master is null or empty, it returns and the queue stays as
        /// StartPointDetect left it.
        /// </summary>
        private void GetAllCommPortLedDisplayDic()
        {
            if (_allCommPortLedDisplayDic == null)
            {
                return;
            }
            if (!(_allCommPortLedDisplayDic.Count > 0))
            {
                return;
            }
            this._allLedDisplayDic.Clear();
            foreach (string key in this._allCommPortLedDisplayDic.Keys)
            {
                List<ILEDDisplayInfo> list = new List<ILEDDisplayInfo>();
                for (int i = 0; i < this._allCommPortLedDisplayDic[key].Count; i++)
                {
                    // Only the three known display types are copied; any other entry is skipped.
                    if (this._allCommPortLedDisplayDic[key][i] is StandardLEDDisplayInfo)
                    {
                        StandardLEDDisplayInfo info = (StandardLEDDisplayInfo)_allCommPortLedDisplayDic[key][i];
                        list.Add((StandardLEDDisplayInfo)info.Clone());
                    }
                    else if (_allCommPortLedDisplayDic[key][i] is ComplexLEDDisplayInfo)
                    {
                        ComplexLEDDisplayInfo info = (ComplexLEDDisplayInfo)_allCommPortLedDisplayDic[key][i];
                        list.Add((ComplexLEDDisplayInfo)info.Clone());
                    }
                    else if (_allCommPortLedDisplayDic[key][i] is SimpleLEDDisplayInfo)
                    {
                        SimpleLEDDisplayInfo info = (SimpleLEDDisplayInfo)_allCommPortLedDisplayDic[key][i];
                        list.Add((SimpleLEDDisplayInfo)info.Clone());
                    }
                }
                // Ports with no copied screens are left out, so ReadNextReadChipType can always
                // index [0] of any list it finds.
                if (list.Count > 0)
                {
                    this._allLedDisplayDic.Add(key, list);
                }
            }
        }

        private void GetPointDetectConfig()
        {
            // The stored config key uses a zero-based screen number, so the 1-based _screenIndex
            // is reduced by one. If no entry matches, _pointDetectConfig is left as it was.
            string key = PointDetectConfig.GetKey(this._portName, this._screenIndex - 1, this._curScreenChipType);
            if ((_programConfig.PointDetectConfigDict != null) && _programConfig.PointDetectConfigDict.ContainsKey(key))
            {
                _pointDetectConfig = _programConfig.PointDetectConfigDict[key];
            }
        }

        private void PointCheckOneScreen()
        {
            // Any missing piece skips this screen and moves to the next one, so one bad screen
            // does not stop the run.
            if ((_proxy == null) || !_proxy.IsRegisted || (_pointDetectConfig == null) || (_oneLedDisplayInfo == null))
            {
                ReadNextReadChipType();
                return;
            }
            // The performer is pointed at this port and proxy on every call because it is shared
            // by all screens. Its results come back through the OnCompletedDetect events.
            this._detectPerformer.ServerProxy = _proxy;
            this._detectPerformer.SelectedPortName = this._portName;
            this._detectPerformer.DetectPoint(_oneLedDisplayInfo, GetDetectConfigParams(_oneLedDisplayInfo
                                                            , _pointDetectConfig, this._curScreenChipType));
        }

        private void CheckChipIsSuport()
        {
            ChipInfo _chipInfo = null;
            // 0xff is excluded before the lookup, and the dictionary is read only for chip types
            // that ChipInherentProperty reports as supported.
            if ((_curScreenChipType != (ChipType)0xff) &&
                ChipInherentProperty.IsSupport(_curScreenChipType))
            {
                _chipInfo = _chipInherentPropertyDict[this._curScreenChipType];
            }
            if (_chipInfo == null)
            {
                ReadNextReadChipType();
                return;
            }
            // Chips that cannot do point detection are skipped without any detection request.
            if (!_chipInfo.IsSupportPointDetect)
            {
                ReadNextReadChipType();
                return;
            }
            GetPointDetectConfig();
            PointCheckOneScreen();
        }

        /// <summary>
        /// Reads the chip type of the screen's first scan board and treats it as the chip type of
        /// the whole screen. The "ReadDriverType" tag is what the completion handler matches. If
        /// the proxy is not registered or no scan board is found, it returns without sending and
        /// without calling ReadNextReadChipType.
        /// </summary>
        private void ReadChipType(ILEDDisplayInfo ledDisplayInfo, string selectedPortName)
        {
            if ((_proxy == null) || !_proxy.IsRegisted)
            {
                return;
            }
            ScanBoardRegionInfo scanBoardRegionInfo;
            ledDisplayInfo.GetFirstScanBoardInList(out scanBoardRegionInfo);
            if (scanBoardRegionInfo == null)
            {
                return;
            }
            PackageRequestReadData request;
            request = TGProtocolParser.ReadDriverType(selectedPortName
                                                , scanBoardRegionInfo.SenderIndex
                                                , scanBoardRegionInfo.PortIndex
                                                , scanBoardRegionInfo.ConnectIndex
                                                , CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT
                                                , "ReadDriverType", null
                                                , ReadChipCompleteRequestDealing);
            _proxy.SendRequestReadData(request);
        }

        private void ReadChipCompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            string tag = e.Request.Tag;
            // A non-zero ack, a comm result other than OK or a non-zero pack result skips this
            // screen, but only for requests tagged "ReadDriverType".
            if ((e.Request.AckCode != 0) ||
                (e.Request.CommResult != CommResults.OK) ||
                (uint)e.Request.PackResult != 0)
            {
                if (tag == "ReadDriverType")
                {
                    ReadNextReadChipType();
                }
                return;
            }
            if (tag == "ReadDriverType")
            {
                PackageRequestReadData request = (PackageRequestReadData)e.Request;
                int deviceType;
                bool pasOk = TGProtocolParser.ParsDeviceType(request, out deviceType);
                // The parsed number is turned into ChipType through its decimal text. Enum.Parse
                // accepts a numeric string even when no named member has that value.
                object enumType = Enum.Parse(typeof(ChipType)
                                          , deviceType.ToString());
                _curScreenChipType = (ChipType)enumType;
                CheckChipIsSuport();
            }
        }

        private EMailNotifyConfig LoadEMailSettingConfigFile(string fileName)
        {
            // A thin pass-through to EmailNotifyConfigFile, kept so callers here need no other
            // type.
            return EmailNotifyConfigFile.LoadEMailSettingConfigFile(fileName);
        }

        /// <summary>
        /// The caller passes the mail subject as title and the body as msg. The state is set to
        /// Sended before the mail goes out.
        /// </summary>
        private NotifyContent GetEmailNotifyContent(EMailNotifyConfig config, string title
                                   , string msg, string displayName, DateTime time)
        {
            NotifyContent content = new NotifyContent();
            Guid guid = Guid.NewGuid();
            content.MsgContent = msg;
            content.MsgDate = time.ToString();
            content.MsgID = guid.ToString();
            content.MsgTitle = title;
            content.NotifyState = NotifyState.Sended;
            string receiverList="";
            // Each receiver adds a "Name:EmailAddr" line; with no receivers the Receiver text is
            // empty.
            for (int i = 0; i < config.ReceiveInfoList.Count; i++)
            {
                receiverList += config.ReceiveInfoList[i].Name + ":" + config.ReceiveInfoList[i].EmailAddr + "\r\n";
            }
            content.Receiver = receiverList;
            content.ScreenName = displayName;
            return content;
        }

        /// <summary>
        /// Appends one timestamped line, followed by the window title, to a daily text file under
        /// MainText. The lock on _obj serializes writers, and any IO error is only written to the
        /// debug output.
        /// </summary>
        private void WriteText(string msg)
        {
            try
            {
                lock (_obj)
                {
                    msg = msg + "----" + Text;
                    string logPath = ConstValue.MYDOCUMENT_PATH + "MainText\\";
                    if (!Directory.Exists(logPath))
                    {
                        Directory.CreateDirectory(logPath);
                    }
                    logPath = logPath + DateTime.Now.ToString("yyyy-MM-dd")
                                  + ".txt";
                    // The file is created and closed first, so the append below always opens an
                    // existing file.
                    if (!File.Exists(logPath))
                    {
                        FileStream f = File.Create(logPath);
                        f.Close();
                    }
                    msg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "   " + msg;
                    using (StreamWriter sw = File.AppendText(logPath))
                    {
                        sw.WriteLine(msg);
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        private void MonitorClientOpenRegisterCallBack(int code, bool result, string msg)
        {
            // Callbacks from another thread are re-run on the UI thread through Invoke, which
            // blocks the caller until the handler finishes.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    MonitorClientOpenRegisterCallBack(code, result, msg);
                }));
            }
            else
            {
                if (!result)
                {
                    if (!CustomTransform.GetLanguageString("OpenRegisterFuncFailed", _hsLangTable, out msg))
                    {
                        msg = "打开注册失败,可能进程未关闭或者其他原因，请重试...";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                }
                // The process form is closed whatever the result was, after any failure message
                // has been shown.
                CloseProcessForm();
            }
        }

        private void ToolStripMenuItem_ERB_Click(object sender, EventArgs e)
        {
            // _stripBtLockState is a re-entry guard that this handler shares with the module ID
            // handler. The body runs only when the flag was 0, and the flag goes back to 0 at the
            // end.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                // The form is created once and reused until it has been disposed, so it keeps its
                // state between openings.
                if (_bitErrorFrm == null || _bitErrorFrm.IsDisposed)
                {
                    _bitErrorFrm = new Form_BitErrorRateMain(_proxy, _allCommPortLedDisplayDic,this._bitErrorRateDetectionLangFile);
                }
                bool Opened = HideOtherModules(CurDisplayModule.ErrorBitTest);
                if (Opened)
                {
                    SetChildFrmShowCenter(this, _bitErrorFrm);
                }
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Creates and shows the form when none exists, shows it again when it is hidden, and
            // restores and raises it when it is already visible.
            if (_softSpaceTestFrm == null || _softSpaceTestFrm.IsDisposed)
            {
                _softSpaceTestFrm = new SoftSpaceTest(_proxy);
                _softSpaceTestFrm.StartPosition = FormStartPosition.CenterScreen;
                _softSpaceTestFrm.Show(this);
            }
            else if (!_softSpaceTestFrm.IsDisposed && !_softSpaceTestFrm.Visible)
            {
                _softSpaceTestFrm.StartPosition = FormStartPosition.CenterScreen;
                _softSpaceTestFrm.Show(this);
            }
            else if (!_softSpaceTestFrm.IsDisposed && _softSpaceTestFrm.Visible)
            {
                if (_softSpaceTestFrm.WindowState == FormWindowState.Minimized)
                {
                    _softSpaceTestFrm.WindowState = FormWindowState.Normal;
                }
                _softSpaceTestFrm.BringToFront();
            }
        }

        private void ToolStripMenuItem_MouduelId_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same guard as the bit error menu, so only one of these module openings
                // runs at a time.
                if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
                {
                    if (this._frm_DisplayModuleId == null || _frm_DisplayModuleId.IsDisposed)
                    {
                        this._frm_DisplayModuleId = new Frm_DisplayModuleID();
                        _frm_DisplayModuleId.ServerProxy = this._proxy;
                        this._frm_DisplayModuleId.UpdateLanguage(this._frmMainLangFile, this._protocalLangFile);//窗体语言
                        this._frm_DisplayModuleId.PhyDisplayInfoList = this._phyDisplayInfoList;
                        _frm_DisplayModuleId.StartPosition = FormStartPosition.CenterParent;
                        this._frm_DisplayModuleId.UpdateFont(_softwareFont);
                    }
                    bool Opened = HideOtherModules(CurDisplayModule.ModelId);
                    // When _isColseDisplayAdjustment is false, the click only flips it to true,
                    // releases the guard and returns without centering the form; a later click
                    // goes on to show it.
                    if (!_isColseDisplayAdjustment)
                    {
                        _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }

                    if (Opened)
                    {
                        this.SetChildFrmShowCenter(this, _frm_DisplayModuleId);
                    }
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.ShowCustomMessageBox(this, "Error:" + ex.Message);
            }
        }

        private void timer_heartbitWithMonitor_Tick(object sender, EventArgs e)
        {
            // 向监控客户端发送心跳命令
            MonitorClient.Instance().SendCommand(44, "", null);
        }

        private void ToolStripMenuItem_LoginAsynDevice_Click(object sender, EventArgs e)
        {
            // The dialog is modal and is disposed when the using block ends. The device state is
            // read from it before that.
            using (Frm_AsyncDeviceList frm = new Frm_AsyncDeviceList())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.DeviceProxy = (ILCTServerMessageProxyAsyncDevice)_proxy;
                frm.UpdateLanguage(this._frmAsyncLoginLangFile, this._protocalLangFile);//窗体语言
                _fontAdjust.Attach(frm);
                // Only a confirmed choice switches the login type to device mode and hides the
                // Care items through ChangeNovaiCareStatus.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    _userLoginInfo.UserLoginType = UserLoginType.LogonConnecDevice;
                    SelectDeviceInfo = frm.SelectDeviceInfo;
                    ChangeNovaiCareStatus();
                    if (_displayAdjustment != null)
                    {
                        _displayAdjustment.HideCustomGamma(true);
                    }
                }
            }
        }

        private void ChangeNovaiCareStatus()
        {
            // The Care button, its separator and its menu item are hidden only in device login
            // mode and shown in every other mode.
            if (_userLoginInfo.UserLoginType == UserLoginType.LogonConnecDevice)
            {
                this.toolStripButton_CareRegistration.Visible = false;
                this.toolStripSeparator_CareRegistration.Visible = false;
                this.ToolStripMenuItem_NovaiCare.Visible = false;
            }
            else
            {
                toolStripButton_CareRegistration.Visible = true;
                toolStripSeparator_CareRegistration.Visible = true;
                ToolStripMenuItem_NovaiCare.Visible = true;
            }
        }

        private void FormMain_OnAsyncDeviceLoginStateChange(object sender, AsyncDeviceLoginStateChangeEventArgs e)
        {
            // Calls from other threads are queued to the UI thread with BeginInvoke, which does
            // not wait; the UI-thread branch then handles each of the three login states.
            if (!this.InvokeRequired)
            {
                if (e.State == LoginState.Logined)
                {
                    _userLoginInfo.UserLoginType = UserLoginType.LogonConnecDevice;
                    ChangeToolStripStatus(_userLoginInfo.UserLoginType);
                    if (((ILCTServerMessageProxyAsyncDevice)Proxy).IsAllAsyncDevice())
                    {
                        // The hardware profile is loaded only when every connected device is an
                        // async device.
                        this.GetHardwareInfoFormFile(e.ChangeDeviceInfo.ModelID);//获取配置文件
                    }
                    if (HardwareInfoList.IsAsynchronous(e.ChangeDeviceInfo.ModelID))
                    {
                        ToolStripMenuItem_combineManager.Visible = false;
                    }
                    ChangeSoftwareMode(false);
                    // Monitor client commands are wrapped in try/catch, so a failed send never
                    // stops the toolbar and mode update that has already happened.
                    try
                    {
                        MonitorClient.Instance().SendCommand(45, "", null);
                    }
                    catch (System.Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine(ex.ToString());
                    }
                }
                else if (e.State == LoginState.Logout)
                {
                    _userLoginInfo.UserLoginType = UserLoginType.Normal;
                    ChangeToolStripStatus(_userLoginInfo.UserLoginType);
                    ToolStripMenuItem_combineManager.Visible = true;
                    EnableFunction();
                    try
                    {
                        MonitorClient.Instance().SendCommand(46, "", null);
                    }
                    catch (System.Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine(ex.ToString());
                    }
                }
                else
                {
                    // Any state other than logged in or logged out is handled as a dropped
                    // connection: the form leaves device mode and shows a disconnect message.
                    _userLoginInfo.UserLoginType = UserLoginType.Normal;
                    ChangeToolStripStatus(_userLoginInfo.UserLoginType);
                    EnableFunction();
                    try
                    {
                        MonitorClient.Instance().SendCommand(46, "", null);
                    }
                    catch (System.Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine(ex.ToString());
                    }
                    string msg = string.Empty;
                    if (!CustomTransform.GetLanguageString("AsyncDisConnect", _hsLangTable, out msg))
                    {
                        msg = "连接已断开，退出登陆状态!";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this, msg);
                }
            }
            else
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    FormMain_OnAsyncDeviceLoginStateChange(sender, e);
                }));
            }
        }

        private void GetHardwareInfoFormFile(int nModuleID)
        {
            // The functions are disabled only when a hardware profile exists for this model;
            // otherwise the controls are left unchanged.
            this._hardwareInfo = HardwareInfoList.GetHardwareInfo(nModuleID);
            if (_hardwareInfo != null)
            {
                DisableFunctionsFormHardwareInfo(_hardwareInfo);
            }
        }
    }
}
