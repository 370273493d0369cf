/*
 * Reads and clears the recorded run time of each display on a chosen serial port, and falls back
 * to the redundant backup sender when the main one gives no usable answer. Showing the window
 * fills the port list. Choosing a port fills the display list. Choosing a display empties the time
 * box, starts a background read and shows a modal progress window until that read closes it. Read
 * and clear replies arrive through one callback, which moves to the UI thread, writes the time box
 * and its Tag, and signals the AutoResetEvent the background read waits on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;

using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.Log;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.Assistant;
using Nova.LCT.GigabitSystem.UI;
using Nova.Resource.Language;
using Nova.Windows.Forms;
using Nova.Net.Udp;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.Equipment.Protocol.TGProtocol;

namespace Nova.GigabitController
{
    /// <summary>
    /// 液晶运行时间清零
    /// </summary>
    public partial class Form_option : Form
    {
        /// <summary>
        /// Static, so one progress window is shared by every instance of this form; SetProcCtrlText
        /// replaces it and CloseProcessForm closes it.
        /// </summary>
        protected static Nova.LCT.GigabitSystem.UI.Form_ProcessingEx _frmProc = null;

        /// <summary>
        /// 进度窗口
        /// </summary>
        private Nova.LCT.GigabitSystem.UI.Form_ProcessingEx _ProcessingEx;

        /// <summary>
        /// 代理语言名称
        /// </summary>
        private string proxyLanguageName;

        /// <summary>
        /// 语言文件的文件名称
        /// </summary>
        string languageFile = string.Empty;


        /// <summary>
        /// 服务器消息代理对象
        /// </summary>
        private Nova.LCT.Message.Client.ILCTServerBaseProxy _serverProxy;

        /// <summary>
        /// 通信串口名称，用于调用发送数据
        /// </summary>
        private string _selectedPortName;

        /// <summary>
        /// 显示屏列表
        /// </summary>
        private List<Nova.LCT.GigabitSystem.Common.ILEDDisplayInfo> LEDDisplayInfoList { get; set; }

        /// <summary>
        /// 当前串口所带的控制卡或显示屏信息
        /// </summary>
        private Dictionary<string, List<Nova.LCT.GigabitSystem.Common.ILEDDisplayInfo>> _allCommPortLedDisplayDic = null;
        /// <summary>
        /// 当前串口所带的控制卡或显示屏信息
        /// </summary>
        public Dictionary<string, List<Nova.LCT.GigabitSystem.Common.ILEDDisplayInfo>> AllCommPortLedDisplayDic
        {
            get { return _allCommPortLedDisplayDic; }
            set { _allCommPortLedDisplayDic = value; }
        }
        /// <summary>
        /// 软件界面对应显示屏字符串
        /// </summary>
        private string ScreenText = "显示屏";

        /// <summary>
        /// 软件界面对应当前语言Hashtable
        /// </summary>
        private System.Collections.Hashtable HsLangTable = new System.Collections.Hashtable();

        /// <summary>
        /// 异步操作锁
        /// </summary>
        private System.Threading.AutoResetEvent locker = new System.Threading.AutoResetEvent(false);

        /// <summary>
        /// 上次对话框返回结果
        /// </summary>
        private DialogResult _lastDialogRes = DialogResult.Cancel;
        /// <summary>
        /// 所有发送卡等效屏冗余信息
        /// </summary>
        private Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic = new Dictionary<string, List<SenderRedundancyInfo>>();
        #region  构建及资源释放
        public Form_option(ILCTServerBaseProxy serverProxy, string selectedPortName, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic, string langFileName, string proxyLangName, Font font)
        {
            InitializeComponent();

            // Must follow InitializeComponent, because it rewrites the texts of the controls
            // created there.
            UpdateLanguage(langFileName, proxyLangName);
            UpdateFont(font);
            this._serverProxy = serverProxy;
            this._selectedPortName = selectedPortName;
            this._allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            // The dictionaries are stored as references, not copied, so later changes the caller
            // makes to them are seen here.
            this._senderRedundancyDic = senderRedundancyDic;

            // Selecting index 0 raises SelectedIndexChanged, which reads ScreenText,
            // AllCommPortLedDisplayDic and _senderRedundancyDic, so the language and the fields
            // must be set before this call. It runs once the window is shown: the read it starts
            // closes its progress window through Invoke, which needs this window's handle (under
            // Mono, Load runs while the handle is being made, and InvokeRequired is false there).
            this.Shown += (s, e) => InitiaData();
            _ProcessingEx = new Form_ProcessingEx();
        }

        #region 更新多语言

        /// <summary>
        /// Takes the font but changes no control, so the designer fonts stay; always returns true.
        /// </summary>
        public bool UpdateFont(Font font)
        {
           return true;
        }
        private bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            proxyLanguageName = proxyLangName;

            // Applies translated texts to this form's controls.
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            // Loads the "Form_option_String" table into HsLangTable, which every later lookup here
            // (screen prefix, time units, reading message, unknown text) reads.
            MultiLanguageUtils.ReadLanguageResource(langFileName, "Form_option_String", out HsLangTable);

            // The "Screen" entry becomes the prefix of each display list item; when it is missing
            // "屏" is used instead.
            if (!CustomTransform.GetLanguageString("Screen", HsLangTable, out ScreenText))
            {
                ScreenText = "屏";
            }
            return true;
        }
        #endregion
        #endregion
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitiaData()
        {
            // With no proxy the port box stays empty, nothing is selected and no read starts.
            if (this._serverProxy != null)
            {
                // Port names are the keys of EquipmentTable, copied in the table's own enumeration
                // order, which becomes the order of the combo box.
                string[] allPortNames = new string[this._serverProxy.EquipmentTable.Keys.Count];
                this._serverProxy.EquipmentTable.Keys.CopyTo(allPortNames, 0);

                this.comboBox_SerilPort.Items.Clear();
                //获得所有串口名称
                for (int i = 0; i < allPortNames.Length; i++)
                {
                    this.comboBox_SerilPort.Items.Add(allPortNames[i]);
                }

                if (allPortNames.Length != 0)
                {
                    // Raises comboBox1_SelectedIndexChanged, which fills the display list and,
                    // through its own selection, starts the first read.
                    this.comboBox_SerilPort.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// 读取运行时间
        /// </summary>
        /// <param name="portAddrList">显示屏的端口地址列表</param>
        private void ReadScannerRecord(List<ScreenPortAddrInfo> portAddrList)
        {
            // Only the first port address of the display is read; the caller returns earlier when
            // the list is empty, so index 0 exists.
            ScreenPortAddrInfo info = portAddrList[0];
            byte sendindex = info.SenderIndex;
            byte portindex = info.PortIndex;

            // Drops a signal left by an earlier completion, such as a clear reply, so that
            // leftover does not end the wait below at once.
            locker.Reset();
            // The tag "ReadScannerRecordTime" is what sends the reply to the read branch of
            // ReadReadHwDisplayFlagCompleteRequest.
            PackageRequestReadData packReadData = TGProtocolParser.ReadScannerRecordTime(_selectedPortName, sendindex, portindex,
                                                                                           0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadScannerRecordTime",
                                                                                   null, CompleteRequestDealing);
            // A failed send is only logged; the method goes on to the wait below either way.
            if (!_serverProxy.SendRequestReadData(packReadData))
            {
                SystemLogCtrl.Error(string.Format("#SLL >> {0} >> {1} >> SendRequestWriteData False","Form_option", "ReadScannerRecord"));
            }
            // Blocks this background task, not the UI: the callback Invokes onto the UI thread,
            // kept pumping by the progress dialog, and calls Set there. After twice the command
            // timeout the method continues with Tag still null.
            locker.WaitOne(CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT * 2, false);

            // Backup pairs are looked up by the current port name; a port with no entry gives null
            // and the backup read is skipped.
            var ssi = _senderRedundancyDic.Where(a => a.Key == _selectedPortName).Select(a => a.Value).FirstOrDefault();
          
            // Tag is cleared before the read and set only when it succeeds. Otherwise the backup
            // sender paired with this master sender and port is read instead.
            if (textBox_ScreenTime.Tag == null && ssi != null)
            {
                // Example: with an entry pairing master sender 0 port 1 to slave sender 1 port 1,
                // a failed read of 0/1 is repeated at 1/1, and that reply overwrites the time box.
                SenderRedundancyInfo sshh = ssi.FirstOrDefault(a => a.MasterSenderIndex == sendindex && a.MasterPortIndex == portindex);
                if (sshh != null)
                {
                    sendindex = sshh.SlaveSenderIndex;
                    portindex = sshh.SlavePortIndex;
                   
                    PackageRequestReadData packReadData1 = TGProtocolParser.ReadScannerRecordTime(_selectedPortName, sendindex, portindex,
                                                                           0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadScannerRecordTime",
                                                                   null, CompleteRequestDealing);
                    if (!_serverProxy.SendRequestReadData(packReadData1))
                    {
                        SystemLogCtrl.Error(string.Format("#SLL >> {0} >> {1} >> SendRequestWriteData False", "Form_option", "ReadScannerRecord"));
                    }
                    locker.WaitOne(CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT * 2, false);
                }
            }
            // Runs after every path (success, failure or timeout) and ends the progress window
            // that listBox_screenlist_SelectedIndexChanged showed.
            CloseProcessForm(DialogResult.OK);
        }
        #region 异步请求事件
        /// <summary>
        /// 请求事件完成的回调
        /// </summary>
        /// <param name="sender">请求发送者</param>
        /// <param name="e">请求已完成的数据事件参数</param>
        private void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            // Replies may arrive on another thread; the method then re-enters itself on the UI
            // thread through a blocking Invoke, so the box updates and the Set below run on the UI
            // thread.
            if (!this.InvokeRequired)
            {
                string strTag = e.Request.Tag;
                ReadReadHwDisplayFlagCompleteRequest(e.Request.PackResult, e.Request.CommResult, (AckResults)e.Request.AckCode, strTag, e.Request);
            }
            else
            {
                CompletePackageRequestEventHandler de = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                this.Invoke(de, new object[] { sender, e });
            }
        }
      
      /// <summary>
        /// 读取或清零运行时间完成异步请求
        /// </summary>
        /// <param name="packageRes">包解析结果</param>
        /// <param name="comRes">通信结果</param>
        /// <param name="ackType">Frame帧的应答类型</param>
        /// <param name="strTag">标签</param>
        /// <param name="pack">请求返回后需要更新的数据包</param>
        private void ReadReadHwDisplayFlagCompleteRequest(PackageResults packageRes, CommResults comRes, AckResults ackType, string strTag, PackageBase pack)
        {
            string message = string.Empty;

            string lbMessage = string.Empty;

            // Failure means any of three: ack not OK, communication not OK, or package not
            // Success.
            if ((!(ackType == AckResults.OK && comRes == CommResults.OK)) || 
                packageRes != PackageResults.Success)
            {
                //读取运行时间失败
                if (strTag == "ReadScannerRecordTime")
                {
                    //读取失败，将时间置为未知
                    if (!CustomTransform.GetLanguageString("RecordTimeUnkonw", HsLangTable, out lbMessage))
                    {
                        lbMessage = "未知";
                    }
                    textBox_ScreenTime.Text = lbMessage;
                    // A null Tag tells ReadScannerRecord that this read failed.
                    textBox_ScreenTime.Tag = null;
                }
            }
            else
            {
                if (strTag == "ReadScannerRecordTime")
                {
                    int setscantime;
                    // When parsing fails, nothing here changes, so the box stays empty and Tag
                    // null as set before the read, and the backup is tried.
                    bool isRparse =
                        TGProtocolParser.ParseScannerRecordTime((PackageRequestReadData)pack, out setscantime);
                    // A negative count is shown as zero.
                    if (setscantime < 0) setscantime = 0;
                    //读取成功

                    if (isRparse)
                    {
                        //成功
                        string text = string.Empty;

                        // Example: 1500 minutes is 1 day, 1 hour, 0 minutes, and with the fallback
                        // units the text becomes "1 天   1 小时   0 分钟".
                        TimeSpan ts = TimeSpan.FromMinutes(setscantime);
                        text =  ts.Days.ToString();
                        if (!CustomTransform.GetLanguageString("RecordTimeDays", HsLangTable, out message))
                        {
                            message = "天  ";
                        }
                        text = text + " " + message;

                        if (!CustomTransform.GetLanguageString("RecordTimeHours", HsLangTable, out message))
                        {
                            message = "小时  ";
                        }
                        text = text + " " + ts.Hours.ToString() + " " + message;
                        if (!CustomTransform.GetLanguageString("RecordTimeMinutes", HsLangTable, out message))
                        {
                            message = "分钟";
                        }
                        text = text + " " + ts.Minutes.ToString() + " " + message;
                        textBox_ScreenTime.Text = text;
                        // A non-null Tag marks a good master read, so ReadScannerRecord skips the
                        // backup.
                        textBox_ScreenTime.Tag = text;
                    }
                }
                else if (strTag == "SetScannerRecordTime")
                {
                    //清零成功
                    string full = string.Empty, text = string.Empty;
                    if (!CustomTransform.GetLanguageString("RecordTimeDays", HsLangTable, out full))
                    {
                        full = "天  ";
                    }
                    // With the fallback units the text ends as " 0 天   0 小时   0 分钟", starting with
                    // a space, unlike the read text.
                    text = text + " 0 " + full;

                    if (!CustomTransform.GetLanguageString("RecordTimeHours", HsLangTable, out full))
                    {
                        full = "小时  ";
                    }
                    text = text + " 0 " + full;
                    if (!CustomTransform.GetLanguageString("RecordTimeMinutes", HsLangTable, out full))
                    {
                        full = "分钟";
                    }
                    text = text + " 0 " + full;
                    // Every successful clear reply, master or backup, writes the same text; Tag is
                    // left as it was.
                    textBox_ScreenTime.Text = text;
                }
            }
            // Runs for every completion whatever its tag, including clear replies nobody waits
            // for; the Reset in ReadScannerRecord discards such a signal before the next read.
            locker.Set();
        }
        #endregion


        #region 消息响应
        /// <summary>
        /// 切换串口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty text, such as when no item is selected, ends here.
            if (string.IsNullOrEmpty(this.comboBox_SerilPort.Text))
            {
                return;
            }

            // Every later read and clear is sent to this port.
            _selectedPortName = this.comboBox_SerilPort.Text;
            // A null dictionary or a port missing from it leaves the display list and
            // LEDDisplayInfoList as they were.
            if (AllCommPortLedDisplayDic != null && AllCommPortLedDisplayDic.ContainsKey(_selectedPortName))
            {
                LEDDisplayInfoList = AllCommPortLedDisplayDic[_selectedPortName];

                // List indexes match LEDDisplayInfoList one to one, which both the click and
                // selection handlers rely on.
                listBox_screenlist.Items.Clear();
                
                if (LEDDisplayInfoList != null && LEDDisplayInfoList.Count > 0)
                {
                    for (int i = 0; i < LEDDisplayInfoList.Count; i++)
                    {
                        // Items are numbered from 1: with ScreenText "屏" and three displays the
                        // list shows 屏1, 屏2, 屏3.
                        string listText = ScreenText + (i + 1).ToString();

                        this.listBox_screenlist.Items.Add(listText);
                    }

                    // Starts the read for the first display; an empty list leaves nothing selected
                    // and nothing read.
                    listBox_screenlist.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// 立即清零
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_settime_Click(object sender, EventArgs e)
        {
            if (listBox_screenlist.SelectedIndex < 0)
            {
                return;
            }

            LCT.GigabitSystem.Common.ILEDDisplayInfo display = LEDDisplayInfoList[listBox_screenlist.SelectedIndex];

            List<ScreenPortAddrInfo> portAddrList;
            display.GetScreenPortAddrInfo(out portAddrList);

            // Every port address of the display is cleared, unlike the read, which uses only the
            // first.
            if (portAddrList.Count != 0)
            {
                //发送时间设置包
                foreach (var addrinfo in portAddrList)
                {
                    // Sent to the scan board broadcast address, not one board; the tag
                    // "SetScannerRecordTime" routes the reply to the clear branch.
                    PackageRequestWriteData packWriteData = TGProtocolParser.SetScannerRecordTime(_selectedPortName, addrinfo.SenderIndex, addrinfo.PortIndex,
                                                          SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "SetScannerRecordTime",
                                                                   false, null, CompleteRequestDealing);


                    // Sent without waiting and its result is not checked; the reply comes later
                    // through CompleteRequestDealing.
                    _serverProxy.SendRequestWriteData(packWriteData);

                    var ssi = _senderRedundancyDic.Where(a => a.Key == _selectedPortName).Select(a => a.Value).FirstOrDefault();

                    if (ssi != null)
                    {
                        // The backup paired with this master sender and port is cleared too,
                        // always, while a read goes to the backup only after a failed master read.
                        SenderRedundancyInfo sshh = ssi.FirstOrDefault(a => a.MasterSenderIndex == addrinfo.SenderIndex && a.MasterPortIndex == addrinfo.PortIndex);
                        if (sshh != null)
                        {
                            PackageRequestWriteData packWriteData1 = TGProtocolParser.SetScannerRecordTime(_selectedPortName, sshh.SlaveSenderIndex, sshh.SlavePortIndex,
                                                              SystemAddress.SCANBOARD_BROADCAST_ADDRESS, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "SetScannerRecordTime",
                                                                       false, null, CompleteRequestDealing);
                            if (!_serverProxy.SendRequestWriteData(packWriteData1))
                            {
                                SystemLogCtrl.Error(string.Format("#SLL >> {0} >> {1} >> SendRequestWriteData False", "Form_option", "crystalButton_settime_Click"));
                            }
                        }
                    }
                }
            }
        }

        private void listBox_screenlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1, as when the list is emptied, is ignored.
            if (listBox_screenlist.SelectedIndex < 0)
            {
                return;
            }
            //读取和刷新运行时间
            LCT.GigabitSystem.Common.ILEDDisplayInfo display = LEDDisplayInfoList[listBox_screenlist.SelectedIndex];

            List<ScreenPortAddrInfo> portAddrList;
            display.GetScreenPortAddrInfo(out portAddrList);

            // A display without port addresses keeps the old text and shows no progress window.
            if (portAddrList.Count == 0)
            {
                return;
            }

            string message = Nova.LCT.GigabitSystem.Assistant.Assistant.GetLanguagesString(HsLangTable, "Reading", "读取中……");
            // A read that gets no answer or does not parse leaves neither the previous screen's
            // time shown nor its success mark.
            textBox_ScreenTime.Text = string.Empty;
            textBox_ScreenTime.Tag = null;

            // Runs on a thread-pool task, so the waits in ReadScannerRecord never block the UI
            // thread that must handle the reply Invokes.
            Task.Factory.StartNew(() => 
            {
                ReadScannerRecord(portAddrList);
            });

            // Blocks in ShowDialog until ReadScannerRecord calls CloseProcessForm; the modal loop
            // keeps handling the callbacks' Invokes meanwhile.
            SetProcCtrlText(message, false);
        }
        #endregion
        #region 设置进度窗口
        public delegate DialogResult SetProcCtrlTextDele(string text, bool showCancelButton);
        /// <summary>
        /// 设置进度窗口提示信息
        /// </summary>
        protected virtual DialogResult SetProcCtrlText(string text,bool showCancelButton)
        {
            if (!this.InvokeRequired)
            {
                // A previous window still open is closed with OK and disposed before the new one
                // replaces it.
                if (_frmProc != null && !_frmProc.IsDisposed)
                {
                    _frmProc.DialogResult = DialogResult.OK;
                    _frmProc.Close();
                    _frmProc.Dispose();
                }
                _frmProc = new Form_ProcessingEx();
                _frmProc.IsShowCancelButton = showCancelButton;
                _frmProc.ProcessText = text;
                _frmProc.TopMost = true;
                _frmProc.StartPosition = FormStartPosition.CenterParent;
                // The returned result is whatever CloseProcessForm or the window set when it
                // closed.
                DialogResult dlgRes = _frmProc.ShowDialog(this.ParentForm);
                return dlgRes;
            }
            else
            {
                SetProcCtrlTextDele dele = new SetProcCtrlTextDele(SetProcCtrlText);
                // From another thread the call is marshaled by a blocking Invoke and its
                // DialogResult handed back.
                return (DialogResult)this.Invoke(dele, new object[] { text, showCancelButton });
            }
        }

        protected delegate void CloseProcessFormDele(DialogResult dlgRes);
        /// <summary>
        /// 关闭进度窗口
        /// </summary>
        /// <param name="dlgRes">返回对话框结果</param>
        protected void CloseProcessForm(DialogResult dlgRes)
        {
            try
            {
                if (!this.InvokeRequired)
                {
                    if (_frmProc != null && !_frmProc.IsDisposed)
                    {
                        // Closing ends the modal loop in SetProcCtrlText; the window is not
                        // disposed here but by the next SetProcCtrlText.
                        _lastDialogRes = _frmProc.DialogResult = dlgRes;
                        _frmProc.Close();
                    }
                    else
                    {
                        // With no open window the result is still recorded in _lastDialogRes.
                        _lastDialogRes = dlgRes;
                    }
                }
                else
                {
                    CloseProcessFormDele dele = new CloseProcessFormDele(CloseProcessForm);
                    // Blocking Invoke from the background read; any exception, such as one from
                    // Invoke once this form is gone, is swallowed by the empty catch, so the task
                    // ends quietly.
                    this.Invoke(dele, new object[] { dlgRes });
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

    }
    #region 除湿开关
    /// <summary>
    /// 除湿开关信息
    /// </summary>
    public class DehumidStruct
    {
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool isEnable;
        /// <summary>
        /// 等级
        /// </summary>
        public int Level;
        /// <summary>
        /// 时间
        /// </summary>
        public int TimeTotalSecond;
    }
    #endregion
}
