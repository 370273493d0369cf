/*
 * Shows a dialog that lists the communication ports from the server proxy's equipment table, lets
 * the user tick ports and choose functions, and writes the chosen register values to every ticked
 * port. On load, GetDeviceInfoList builds one DeviceInfo row per port and binds the list to the
 * grid. The Set button turns the ticked functions into address/data writes through GetFunction. A
 * worker task then sends each write to each ticked port with the blocking SendPackRequestSyn,
 * while a modal processing dialog keeps the UI busy. Prompt and header texts come from
 * _hsLangTable, which stays null until UpdateLanguage is called, so before that call every text
 * falls back to its built-in default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.UI;
using Nova.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;

namespace Nova.GigabitController.StateSetting
{
    /// <summary>
    /// 发送卡状态设置窗体
    /// </summary>
    public partial class SenderStateForm : Form
    {
        #region 字段

        /// <summary>
        /// 转发消息代理
        /// </summary>
        private ILCTServerBaseProxy _serverProxy;

        /// <summary>
        /// 语言表
        /// </summary>
        private Hashtable _hsLangTable = null;

        /// <summary>
        /// 字体配置类
        /// </summary>
        public static Nova.Drawing.FontAdjuster FontAdjuster = null;


        /// <summary>
        /// 恢复校正地址1
        /// </summary>
        private readonly uint RecoveryCorrection_Addr1 = 0x020001E9;

        /// <summary>
        /// 恢复校正地址2
        /// </summary>
        private readonly uint RecoveryCorrection_Addr2 = 0x0200009C;

        /// <summary>
        /// 恢复校正地址3
        /// </summary>
        private readonly uint RecoveryCorrection_Addr3 = 0x02000051;

        /// <summary>
        /// 是否取消处理
        /// </summary>
        private bool _isCancelChecking = false;

        /// <summary>
        /// 程序等待框
        /// </summary>
        public Form_ProcessingEx _processForm = null;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="proxy">服务代理</param>
        public SenderStateForm(ILCTServerBaseProxy proxy)
        {
            // Builds the controls and wires their event handlers, so it must run before any
            // handler or field access touches a control.
            InitializeComponent();

            // With a null proxy, GetDeviceInfoList returns null and the grid stays empty, so no
            // port can be ticked and the Set handler returns before any write.
            _serverProxy = proxy;
        }
        #endregion

        #region 函数
        /// <summary>
        /// Ticks or unticks every bound port row to match the select-all box.
        /// </summary>
        private void CheckBoxSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            var dataList = dataGridViewDeviceList.DataSource as List<DeviceInfo>;
            // With no bound list, or an empty one, there are no rows to change.
            if (dataList == null || dataList.Count == 0)
            {
                return;
            }

            //点击全选 ，改变数据的勾选，刷新
            foreach (var item in dataList)
            {
                item.IsChecked = checkBoxSelectAll.Checked;
            }
            // The refresh is queued with BeginInvoke, so it runs after this handler returns and
            // the grid repaints with the new IsChecked values.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                dataGridViewDeviceList.Refresh();
            }));
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_AllFunction_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the function select-all state onto both function boxes; each assignment
            // raises that box's own CheckedChanged handler.
            try
            {
                checkBox_RefreshCorrection.Checked = checkBox_AllFunction.Checked;
                // This assignment raises CheckBox_Opreation_CheckedChanged, which enables or
                // disables the correction radio panel to match.
                checkBox_Opreation.Checked = checkBox_AllFunction.Checked;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Checks that at least one function and one port are chosen, then runs every write on a
        /// worker thread while the modal processing dialog is shown.
        /// </summary>
        private void CrystalButton_Set_Click(object sender, EventArgs e)
        {
            // The list keeps GetFunction's order: the two restore writes first, then the switch
            // write.
            var dataList = GetFunction();
            if (dataList == null || dataList.Count == 0)
            {
                string str = GetLanguageInfo("SetFunctionStr", "没有选择功能");
                CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                return;
            }

            // If the grid has no data source, the null-conditional yields null, and the next check
            // catches it like an empty selection.
            var deviceinfoList = (dataGridViewDeviceList.DataSource as List<DeviceInfo>)?.FindAll(c => c.IsChecked);//勾选的信息
            if (deviceinfoList == null || deviceinfoList.Count == 0)
            {
                string str = GetLanguageInfo("SetPartTipStr", "没有选择通信口");
                CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                return;
            }

            // The work runs off the UI thread because each SendPackRequestSyn blocks for up to its
            // timeout plus one second. The task starts before ShowProcessForm because that call
            // stays inside ShowDialog until CloseProcessForm closes the dialog.
            Task.Factory.StartNew(() =>
             {
                 bool isAll = true;
                 foreach (var deviceItem in deviceinfoList)
                 {
                     bool isSuccess = true;
                     // Example: two ticked ports with both functions ticked give three writes per
                     // port. If write 2 on the first port fails, writes stop there, the second
                     // port is never written, and the failure message is shown.
                     for (int i = 0; i < dataList?.Count; i++)
                     {
                         // Each write uses an empty tag and a 1000 ms timeout.
                         if (!SendPackRequestSyn(deviceItem.Comport, dataList[i].EquipmentType, dataList[i].SendAddr, dataList[i].SendData, "", 1000))
                         {
                             isSuccess = false;
                             isAll = false; //有不成功的立即中断退出了
                             break;
                         }
                     }
                     if (!isSuccess) //有失败的端口，直接中断掉
                     {
                         break;
                     }
                 }

                 // isAll stays true only if every write on every ticked port succeeded.
                 if (isAll)
                 {
                     string msg = GetLanguageInfo("SetSucStr", "成功");
                     // Invoke runs the message box on the UI thread and blocks the worker until
                     // the user closes it, so the processing dialog closes only afterwards.
                     this.Invoke(new MethodInvoker(() =>
                     {
                         CustomMessageBox.ShowCustomMessageBox(this, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                     }));

                 }
                 else
                 {
                     string msg = GetLanguageInfo("SetFailStr", "失败");
                     this.Invoke(new MethodInvoker(() =>
                     {
                         CustomMessageBox.ShowCustomMessageBox(this, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                     }));

                 }
                 // CloseProcessForm marshals itself to the UI thread; closing the dialog lets the
                 // ShowDialog call made in ShowProcessForm return.
                 CloseProcessForm();
             });

            // Passing false hides the cancel button, so CancelProcess_ExitEvent is not reachable
            // through it here.
            ShowProcessForm(GetLanguageInfo("SetTipStr", "设置中……"), false);

        }

        /// <summary>
        /// 更改窗体字体
        /// </summary>
        /// <param name="font">字体</param>
        /// <returns>是否成功</returns>
        public bool UpdateFont(System.Drawing.Font font)
        {
            // A new adjuster is made on every call. Because the field is static, it is shared by
            // all instances, and the last call's adjuster is the one kept.
            FontAdjuster = new Drawing.FontAdjuster();
            FontAdjuster.Attach(this);
            FontAdjuster.UpdateFont(font);

            // Returns true on every path.
            return true;
        }

        /// <summary>
        /// 更改窗体语言
        /// </summary>
        /// <param name="langFileName">语言文件名</param>
        /// <param name="proxyLangName">代理语言字段名称</param>
        /// <returns></returns>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            //更改窗体的语言
            Nova.Resource.Language.MultiLanguageUtils.UpdateLanguage(langFileName, this);
            //获取私有窗体语言字段
            Nova.Resource.Language.MultiLanguageUtils.ReadLanguageResource(langFileName, "SenderStateForm_String", out _hsLangTable);

            // Headers are set after the resource read because GetLanguageInfo looks them up in the
            // table just loaded.
            ColumnIsCheck.HeaderText = GetLanguageInfo("ColumnIsCheck", "选中");
            ColumnComportName.HeaderText = GetLanguageInfo("ColumnComportName", "通信口");
            ColumnDeviceName.HeaderText = GetLanguageInfo("ColumnDeviceName", "设备");
            ColumnDeviceNumber.HeaderText = GetLanguageInfo("ColumnDeviceNumber", "设备个数");

            return true;
        }

        /// <summary>
        /// 获取提示信息文本
        /// </summary>
        /// <param name="tag">提示标签</param>
        /// <param name="defaultValue">系统默认</param>
        private string GetLanguageInfo(string tag, string defaultValue)
        {
            // Keys are looked up in lower case: "SetSucStr" is found as "setsucstr". A null table
            // or a missing key returns the default text.
            if (_hsLangTable != null && _hsLangTable.Contains(tag.ToLower()))
            {
                // The as cast gives null when the stored value is not a string.
                return _hsLangTable[tag.ToLower()] as System.String;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void SenderStateForm_Load(object sender, EventArgs e)
        {
            //绑定数据到网格
            var dataList = GetDeviceInfoList();
            // A null list, for example with no proxy, leaves the grid without rows.
            dataGridViewDeviceList.DataSource = dataList;
        }

        private List<DeviceInfo> GetDeviceInfoList()
        {
            // Returns null when there is no proxy, no equipment table, or an empty table; callers
            // treat null like an empty list.
            if (_serverProxy == null || _serverProxy.EquipmentTable == null || _serverProxy.EquipmentTable.Count == 0)
            {
                return null;
            }
            else
            {
                var deviceDataList = new List<DeviceInfo>();
                // One unticked row per table key. The key is the port name, the count comes from
                // EquipTypeCount, and ModuleID is converted to a card type and then to a display
                // name.
                foreach (var item in _serverProxy.EquipmentTable.Keys)
                {
                    deviceDataList.Add(new DeviceInfo()
                    {
                        Comport = item,
                        DeviceNumber = _serverProxy.EquipmentTable[item].EquipTypeCount,
                        IsChecked = false,
                        DeviceName = GetDeviceTypeLanguage(CustomTransform.ModelIdToNSCarType((int)_serverProxy.EquipmentTable[item].ModuleID)),
                    });
                }
                return deviceDataList;
            }
          
        }

        /// <summary>
        /// 获取设备类型的描述
        /// </summary>
        /// <param name="deviceType"></param>
        /// <returns></returns>
        private string GetDeviceTypeLanguage(NSCardType deviceType)
        {
            // Stays empty only for types the switch does not handle; those types take the enum
            // name below.
            string device = String.Empty;
            switch (deviceType)
            {
                case NSCardType.MCTRL500:
                    device = "MCTRL500";
                    break;
                case NSCardType.MCTRL300:
                    device = "MCTRL300";
                    break;
                case NSCardType.MCTRL700:
                    device = "MCTRL700";
                    break;
                case NSCardType.MCTRL600_660:
                    device = "MCTRL600/660";
                    break;
                case NSCardType.J6:
                    device = "J6";
                    break;
                case NSCardType.MCTRL660Pro:
                    device = "MCTRL660 PRO";
                    break;
                case NSCardType.MCTRL660Roe:
                    device = "MCTRL660 ROE";
                    break;
                // Three card types share the one display name "E8000".
                case NSCardType.NCP_E8000:
                case NSCardType.ZX40s:
                case NSCardType.MCTRL4K_E8000:
                    device = "E8000";
                    break;
                case NSCardType.NC_4K:
                    device = "4K-Prime";
                    break;
                case NSCardType.NCP_C7:
                    device = "NovaPro UHD";
                    break;
                case NSCardType.C8:
                    device = "NovaPro UHD Jr";
                    break;
                case NSCardType.H30:
                case NSCardType.H20:
                    device = "H series";
                    break;
                default:
                    break;
            }


            // This list holds exactly the types the switch handles, so every handled type returns
            // its display text.
            if (deviceType == NSCardType.MCTRL300 ||
                deviceType == NSCardType.MCTRL500 ||
                deviceType == NSCardType.MCTRL600_660 ||
                deviceType == NSCardType.MCTRL700 ||
                deviceType == NSCardType.J6 ||
                deviceType == NSCardType.NCP_C7 ||
                deviceType == NSCardType.C8 ||
                deviceType == NSCardType.MCTRL660Pro ||
                deviceType == NSCardType.MCTRL660Roe ||
                deviceType == NSCardType.NC_4K ||
                deviceType == NSCardType.H30 ||
                deviceType == NSCardType.H20 ||
                deviceType ==NSCardType.NCP_E8000 ||
                deviceType ==NSCardType.ZX40s ||
                deviceType ==NSCardType.MCTRL4K_E8000
                )
            {
                return device;
            }
            else
            {
                // Any other card type is shown by its enum member name.
                device = deviceType.ToString();
                return device;
            }
        }

        /// <summary>
        /// 同步发送写请求数据包
        /// </summary>
        /// <param name="comport">通信口</param>
        /// <param name="EqType">设备类型</param>
        /// <param name="addr">写数据起始地址</param>
        /// <param name="data">需要写入的数据</param>
        /// <param name="tag">自定义数据</param>
        /// <param name="timeOut">超时时间</param>
        /// <returns>是否成功</returns>
        private bool SendPackRequestSyn(string comport, byte EqType, uint addr, byte[] data, string tag, int timeOut)
        {
            // Captured by the completion callback, which sets it before signalling locker, so this
            // thread reads it only after the wait.
            bool isSendSuccess = false; //用于记录写数据包是否发送成功
            // Starts unsignalled; the completion callback sets it once the write finishes.
            AutoResetEvent locker = new AutoResetEvent(false);
            // The 32-bit address is split into halves: 0x020001E9 gives addrH 0x0200 and addrL
            // 0x01E9.
            ushort addrH = (ushort)((addr >> 16) & 0x0000ffff);
            ushort addrL = (ushort)(addr & 0x0000ffff);
            // EqType 0 selects 0x0000 for the sixth argument, and any other type selects 0xFFFF;
            // the address halves, the timeout, the tag and the payload with its length follow.
            var sendData = new Nova.Message.Common.PackageRequestWriteData(comport,
                0xfe,
                0xff,
                EqType,
                0xff,
                EqType == 0 ? (ushort)0x0000 : (ushort)0xFFFF,
                addrH,
                addrL,
                0x00,
                timeOut,
                tag,
                false, data, data.Length,
                null,
                delegate (object s, Nova.Message.Common.CompletePackageRequestEventArgs r)
                {
                    // The result counts as success only when the packet result, the communication
                    // result and an ack code of 0x00 all agree.
                    isSendSuccess = false;
                    Nova.Message.Common.PackageRequestWriteData req = r.Request as Nova.Message.Common.PackageRequestWriteData;
                    if (req.PackResult == Nova.Message.Common.PackageResults.Success && req.CommResult == Nova.IO.Port.CommResults.Succeed && req.AckCode == 0x00)
                    {
                        isSendSuccess = true;
                    }
                    locker.Set();
                });

            // If the proxy does not accept the request, no completion is awaited and the method
            // fails at once.
            if (!_serverProxy.SendRequestWriteData(sendData))
            {
                locker.Set();
                return false;
            }

            // Waits for the request's own timeout plus one second: 1000 ms gives 2000 ms. If the
            // event is not signalled in time, the write counts as failed, whatever the callback
            // reports later.
            if (!locker.WaitOne(timeOut + 1000)) //阻塞等待写数据完成的异步信号
            {
                locker.Set();
                return false;
            }
            return isSendSuccess;
        }

        /// <summary>
        /// 获取开关校正的值
        /// </summary>
        /// <returns></returns>
        private byte[] GetCorrSwitch()
        {
            // One payload byte for the correction switch: brightness gives 3, colour gives 1, and
            // any other choice gives 0. Off is the designer default.
            byte[] data = new byte[1];
            if (radioButton_br.Checked)
            {
                data[0] = 3;
            }
            else if (radioButton_color.Checked)
            {
                data[0] = 1;
            }
            else
            {
                data[0] = 0;
            }
            return data;
        }

        /// <summary>
        /// 获取选中的功能
        /// </summary>
        /// <returns></returns>
        private List<DateInfo> GetFunction()
        {
            // An empty list, when neither function is ticked, makes the Set handler show its "no
            // function" error.
            List<DateInfo> dataList = new List<DateInfo>();
            if (checkBox_RefreshCorrection.Checked)
            {
                // Restoring correction mode is two writes of a single 0x00 byte with EquipmentType
                // 0, first to address 1 and then to address 2.
                DateInfo refreshCorrA1 = new DateInfo() { EquipmentType = 0, SendAddr = RecoveryCorrection_Addr1, SendData = new byte[] { 0x00 } };
                dataList.Add(refreshCorrA1);

                DateInfo refreshCorrA2 = new DateInfo() { EquipmentType = 0, SendAddr = RecoveryCorrection_Addr2, SendData = new byte[] { 0x00 } };
                dataList.Add(refreshCorrA2);
            }

            if (checkBox_Opreation.Checked)
            {
                // The switch write uses EquipmentType 1 and sends address 3 the byte chosen in
                // GetCorrSwitch.
                DateInfo refreshCorrA3 = new DateInfo() { EquipmentType = 1, SendAddr = RecoveryCorrection_Addr3, SendData = GetCorrSwitch() };
                dataList.Add(refreshCorrA3);
            }

            return dataList;
        }

        /// <summary>
        /// Handles the processing dialog's ExitEvent: it sets the cancel flag and closes the
        /// dialog.
        /// </summary>
        private void CancelProcess_ExitEvent(object sender, EventArgs e)
        {
            _isCancelChecking = true;

            CloseProcessForm();
        }

        /// <summary>
        /// 显示处理中界面
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="isShowCancelButton">是否显示取消按钮</param>
        protected virtual void ShowProcessForm(string msg, bool isShowCancelButton)
        {
            // On a worker thread, the method calls itself again on the UI thread through a
            // blocking Invoke.
            if (!this.InvokeRequired)
            {
                // While this form is hidden, no dialog is shown and the call returns at once.
                if (this.Visible)
                {
                    // A dialog still alive from an earlier call is disposed, and both branches end
                    // with a fresh dialog below, so each call gets a new instance with one
                    // ExitEvent subscription.
                    if (_processForm == null || _processForm.IsDisposed)
                    {
                        _processForm = new Form_ProcessingEx();
                    }
                    else
                    {
                        _processForm.Dispose();
                    }

                    _processForm = new Form_ProcessingEx();
                    _processForm.ExitEvent += new EventHandler(CancelProcess_ExitEvent);
                    _processForm.StartPosition = FormStartPosition.CenterParent;
                    _processForm.IsShowCancelButton = isShowCancelButton;
                    _processForm.ProcessText = msg;

                    // ShowDialog runs a modal loop and does not return until the dialog is closed,
                    // normally by CloseProcessForm.
                    _processForm.ShowDialog(this.FindForm());
                }
            }
            else
            {
                ShowProcessFormDele ShowProcessFormHandle = new ShowProcessFormDele(ShowProcessForm);
                this.Invoke(ShowProcessFormHandle, new object[] { msg, isShowCancelButton });
            }
        }

        /// <summary>
        /// 显示关闭界面
        /// </summary>
        protected virtual void CloseProcessForm()
        {
            // On a worker thread, the method calls itself again on the UI thread through a
            // blocking Invoke.
            if (!this.InvokeRequired)
            {
                if (_processForm != null && !_processForm.IsDisposed)
                {
                    // Closing ends the modal ShowDialog loop. Dispose then sets IsDisposed, so
                    // later close or text calls skip the dialog.
                    _processForm.Close();
                    _processForm.Dispose();
                }
            }
            else
            {
                CloseProcessFormDele closeProcessFormHandle = new CloseProcessFormDele(CloseProcessForm);
                this.Invoke(closeProcessFormHandle);
            }
        }

        /// <summary>
        /// Changes the text of the open processing dialog, marshalling to the UI thread when
        /// needed; with no live dialog it does nothing.
        /// </summary>
        protected virtual void ResetProcessFormText(string msg)
        {
            if (!this.InvokeRequired)
            {
                if (_processForm != null && !_processForm.IsDisposed)
                {
                    _processForm.ProcessText = msg;
                }
            }
            else
            {
                ResetProcessFormTextDele resetProcessFormTextHandle = new ResetProcessFormTextDele(ResetProcessFormText);
                this.Invoke(resetProcessFormTextHandle, new object[] { msg });
            }
        }

        /// <summary>
        /// Delegate types that let the three dialog methods call themselves again through
        /// Control.Invoke.
        /// </summary>
        private delegate void CloseProcessFormDele();
        private delegate void ResetProcessFormTextDele(string msg);
        private delegate void ShowProcessFormDele(string msg, bool isShowCancelButton);

        private void CheckBox_Opreation_CheckedChanged(object sender, EventArgs e)
        {
            // The correction radio buttons sit in panel2, so they can only be changed while the
            // switch function is ticked.
            if (checkBox_Opreation.Checked)
            {
                panel2.Enabled = true;
            }
            else {
                panel2.Enabled = false;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the grid's binding source, so disposing it here releases the
            // designer-created components when the form is disposed explicitly.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelAll = new System.Windows.Forms.Panel();
            this.crystalButton_Set = new Nova.Control.CrystalButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox_AllFunction = new System.Windows.Forms.CheckBox();
            this.groupBox_Func = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioButton_br = new System.Windows.Forms.RadioButton();
            this.radioButton_color = new System.Windows.Forms.RadioButton();
            this.radioButton_Close = new System.Windows.Forms.RadioButton();
            this.checkBox_Opreation = new System.Windows.Forms.CheckBox();
            this.checkBox_RefreshCorrection = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.checkBoxSelectAll = new System.Windows.Forms.CheckBox();
            this.dataGridViewDeviceList = new System.Windows.Forms.DataGridView();
            this.ColumnIsCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnComportName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeviceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeviceNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSourceDeviceList = new System.Windows.Forms.BindingSource(this.components);
            this.panelAll.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox_Func.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDeviceList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDeviceList)).BeginInit();
            this.SuspendLayout();
            // 
            // panelAll
            // 
            this.panelAll.Controls.Add(this.crystalButton_Set);
            this.panelAll.Controls.Add(this.panel1);
            this.panelAll.Controls.Add(this.panel4);
            this.panelAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAll.Location = new System.Drawing.Point(0, 0);
            this.panelAll.Name = "panelAll";
            this.panelAll.Size = new System.Drawing.Size(809, 399);
            this.panelAll.TabIndex = 0;
            // 
            // crystalButton_Set
            // 
            this.crystalButton_Set.AutoEllipsis = true;
            this.crystalButton_Set.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_Set.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_Set.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Set.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_Set.ButtonCornorRadius = 3;
            this.crystalButton_Set.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_Set.ButtonSelectedColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_Set.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_Set.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_Set.IsButtonFoucs = false;
            this.crystalButton_Set.Location = new System.Drawing.Point(676, 354);
            this.crystalButton_Set.Name = "crystalButton_Set";
            this.crystalButton_Set.Size = new System.Drawing.Size(99, 33);
            this.crystalButton_Set.TabIndex = 121;
            this.crystalButton_Set.Text = "设置";
            this.crystalButton_Set.Transparency = 50;
            this.crystalButton_Set.UseVisualStyleBackColor = false;
            this.crystalButton_Set.Click += new System.EventHandler(this.CrystalButton_Set_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox_Func);
            this.panel1.Location = new System.Drawing.Point(11, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(216, 323);
            this.panel1.TabIndex = 39;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBox_AllFunction);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(0, 287);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(216, 36);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // checkBox_AllFunction
            // 
            this.checkBox_AllFunction.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_AllFunction.Location = new System.Drawing.Point(10, 14);
            this.checkBox_AllFunction.Name = "checkBox_AllFunction";
            this.checkBox_AllFunction.Size = new System.Drawing.Size(129, 16);
            this.checkBox_AllFunction.TabIndex = 122;
            this.checkBox_AllFunction.Text = "全选";
            this.checkBox_AllFunction.UseVisualStyleBackColor = true;
            this.checkBox_AllFunction.CheckedChanged += new System.EventHandler(this.CheckBox_AllFunction_CheckedChanged);
            // 
            // groupBox_Func
            // 
            this.groupBox_Func.Controls.Add(this.panel2);
            this.groupBox_Func.Controls.Add(this.checkBox_Opreation);
            this.groupBox_Func.Controls.Add(this.checkBox_RefreshCorrection);
            this.groupBox_Func.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_Func.Location = new System.Drawing.Point(0, 0);
            this.groupBox_Func.Name = "groupBox_Func";
            this.groupBox_Func.Size = new System.Drawing.Size(216, 283);
            this.groupBox_Func.TabIndex = 0;
            this.groupBox_Func.TabStop = false;
            this.groupBox_Func.Text = "功能选择";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioButton_br);
            this.panel2.Controls.Add(this.radioButton_color);
            this.panel2.Controls.Add(this.radioButton_Close);
            this.panel2.Enabled = false;
            this.panel2.Location = new System.Drawing.Point(32, 90);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(171, 82);
            this.panel2.TabIndex = 41;
            // 
            // radioButton_br
            // 
            this.radioButton_br.AutoEllipsis = true;
            this.radioButton_br.Location = new System.Drawing.Point(3, 34);
            this.radioButton_br.Name = "radioButton_br";
            this.radioButton_br.Size = new System.Drawing.Size(137, 16);
            this.radioButton_br.TabIndex = 2;
            this.radioButton_br.Text = "亮度校正";
            this.radioButton_br.UseVisualStyleBackColor = true;
            // 
            // radioButton_color
            // 
            this.radioButton_color.AutoEllipsis = true;
            this.radioButton_color.Location = new System.Drawing.Point(3, 61);
            this.radioButton_color.Name = "radioButton_color";
            this.radioButton_color.Size = new System.Drawing.Size(137, 16);
            this.radioButton_color.TabIndex = 1;
            this.radioButton_color.Text = "色度校正";
            this.radioButton_color.UseVisualStyleBackColor = true;
            // 
            // radioButton_Close
            // 
            this.radioButton_Close.AutoEllipsis = true;
            this.radioButton_Close.Checked = true;
            this.radioButton_Close.Location = new System.Drawing.Point(3, 6);
            this.radioButton_Close.Name = "radioButton_Close";
            this.radioButton_Close.Size = new System.Drawing.Size(137, 16);
            this.radioButton_Close.TabIndex = 0;
            this.radioButton_Close.TabStop = true;
            this.radioButton_Close.Text = "关闭校正";
            this.radioButton_Close.UseVisualStyleBackColor = true;
            // 
            // checkBox_Opreation
            // 
            this.checkBox_Opreation.AutoEllipsis = true;
            this.checkBox_Opreation.Location = new System.Drawing.Point(10, 62);
            this.checkBox_Opreation.Name = "checkBox_Opreation";
            this.checkBox_Opreation.Size = new System.Drawing.Size(182, 24);
            this.checkBox_Opreation.TabIndex = 40;
            this.checkBox_Opreation.Text = "校正开关操作";
            this.checkBox_Opreation.UseVisualStyleBackColor = true;
            this.checkBox_Opreation.CheckedChanged += new System.EventHandler(this.CheckBox_Opreation_CheckedChanged);
            // 
            // checkBox_RefreshCorrection
            // 
            this.checkBox_RefreshCorrection.AutoEllipsis = true;
            this.checkBox_RefreshCorrection.Location = new System.Drawing.Point(10, 31);
            this.checkBox_RefreshCorrection.Name = "checkBox_RefreshCorrection";
            this.checkBox_RefreshCorrection.Size = new System.Drawing.Size(182, 25);
            this.checkBox_RefreshCorrection.TabIndex = 39;
            this.checkBox_RefreshCorrection.Text = "恢复校正模式";
            this.checkBox_RefreshCorrection.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.checkBoxSelectAll);
            this.panel4.Controls.Add(this.dataGridViewDeviceList);
            this.panel4.Location = new System.Drawing.Point(233, 9);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(565, 326);
            this.panel4.TabIndex = 38;
            // 
            // checkBoxSelectAll
            // 
            this.checkBoxSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxSelectAll.Location = new System.Drawing.Point(7, 303);
            this.checkBoxSelectAll.Name = "checkBoxSelectAll";
            this.checkBoxSelectAll.Size = new System.Drawing.Size(129, 16);
            this.checkBoxSelectAll.TabIndex = 38;
            this.checkBoxSelectAll.Text = "全选";
            this.checkBoxSelectAll.UseVisualStyleBackColor = true;
            this.checkBoxSelectAll.CheckedChanged += new System.EventHandler(this.CheckBoxSelectAll_CheckedChanged);
            // 
            // dataGridViewDeviceList
            // 
            this.dataGridViewDeviceList.AllowUserToAddRows = false;
            this.dataGridViewDeviceList.AllowUserToDeleteRows = false;
            this.dataGridViewDeviceList.AllowUserToResizeRows = false;
            this.dataGridViewDeviceList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewDeviceList.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewDeviceList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewDeviceList.ColumnHeadersHeight = 30;
            this.dataGridViewDeviceList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnIsCheck,
            this.ColumnComportName,
            this.ColumnDeviceName,
            this.ColumnDeviceNumber});
            this.dataGridViewDeviceList.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewDeviceList.Name = "dataGridViewDeviceList";
            this.dataGridViewDeviceList.RowHeadersVisible = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewDeviceList.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewDeviceList.RowTemplate.Height = 23;
            this.dataGridViewDeviceList.Size = new System.Drawing.Size(557, 282);
            this.dataGridViewDeviceList.TabIndex = 37;
            // 
            // ColumnIsCheck
            // 
            this.ColumnIsCheck.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnIsCheck.DataPropertyName = "Ischecked";
            this.ColumnIsCheck.FillWeight = 10.69374F;
            this.ColumnIsCheck.HeaderText = "选中";
            this.ColumnIsCheck.Name = "ColumnIsCheck";
            // 
            // ColumnComportName
            // 
            this.ColumnComportName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnComportName.DataPropertyName = "Comport";
            this.ColumnComportName.FillWeight = 32.08122F;
            this.ColumnComportName.HeaderText = "通信口";
            this.ColumnComportName.Name = "ColumnComportName";
            this.ColumnComportName.ReadOnly = true;
            // 
            // ColumnDeviceName
            // 
            this.ColumnDeviceName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDeviceName.DataPropertyName = "DeviceName";
            this.ColumnDeviceName.FillWeight = 21.38748F;
            this.ColumnDeviceName.HeaderText = "设备";
            this.ColumnDeviceName.Name = "ColumnDeviceName";
            this.ColumnDeviceName.ReadOnly = true;
            // 
            // ColumnDeviceNumber
            // 
            this.ColumnDeviceNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDeviceNumber.DataPropertyName = "DeviceNumber";
            this.ColumnDeviceNumber.FillWeight = 15.83756F;
            this.ColumnDeviceNumber.HeaderText = "设备个数";
            this.ColumnDeviceNumber.Name = "ColumnDeviceNumber";
            this.ColumnDeviceNumber.ReadOnly = true;
            // 
            // SenderStateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(809, 399);
            this.Controls.Add(this.panelAll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SenderStateForm";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SenderStateForm_Load);
            this.panelAll.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox_Func.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDeviceList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDeviceList)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 所有窗体
        /// </summary>
        private System.Windows.Forms.Panel panelAll;
        /// <summary>
        /// 设备列表
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridViewDeviceList;
        /// <summary>
        /// 右侧设备列表面板
        /// </summary>
        private System.Windows.Forms.Panel panel4;
        /// <summary>
        /// 设备列表绑定对象
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSourceDeviceList;
        /// <summary>
        /// 选中状态
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnIsCheck;
        /// <summary>
        /// 通讯口
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnComportName;
        /// <summary>
        /// 设备类别
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeviceName;
        /// <summary>
        /// 设备个数
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeviceNumber;
        /// <summary>
        /// 左侧面板
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// 恢复校正
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox_RefreshCorrection;
        /// <summary>
        /// 功能区域
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox_Func;
        /// <summary>
        /// 校正开关操作
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox_Opreation;
        /// <summary>
        /// 校正范围容器
        /// </summary>
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// 关闭校正
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_Close;
        /// <summary>
        /// 色度校正
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_color;

        /// <summary>
        /// 全选设备
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxSelectAll;
        /// <summary>
        /// 设置按钮
        /// </summary>
        private Nova.Control.CrystalButton crystalButton_Set;
        /// <summary>
        /// 全选功能区域
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox2;

        /// <summary>
        /// 全选
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox_AllFunction;
        /// <summary>
        /// 亮度校正
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_br;
        #endregion
        #endregion
    }
}
