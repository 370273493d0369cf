/*
 * Manages the master/slave redundancy table for the sender cards on one serial port and sends it
 * to the hardware through the server proxy. The table shows 1-based sender and port numbers, while
 * the accessors, the owner-facing list and the change event use 0-based numbers; ReduInfoRaise and
 * ReduInfoReduce convert between the two. New or edited pairs are checked against the other rows,
 * the connected sender count and the screen configuration. Deleting a pair on connected hardware
 * clears its slave flag through a chain of single requests. Every hardware reply goes through
 * CompleteRequestDealing onto the UI thread, and RequestComplete then chooses the next step of the
 * read/copy/write, master-flag/save or delete chain from the request's tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.CommonInfoAccessor;
using Nova.Windows.Forms;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.LCT.GigabitSystem.HWConfigAccessor;
using Nova.LCT.GigabitSystem.UI;
using Nova.LCT.Message.Client;

namespace Nova.GigabitController
{
    /// <summary>
    /// 主从设置冗余窗体
    /// </summary>
    public class Form_SetMasterOrSlaveState : Form
    {
        #region 变量定义

        /// <summary>
        /// 语言栏表格
        /// </summary>
        private Hashtable _hsLangTable = null;

        /// <summary>
        /// 冗余信息绑定
        /// </summary>
        private BindingSource _reduInfoBinding = new BindingSource();

        /// <summary>
        /// 与服务器通讯代理
        /// </summary>
        private ILCTServerBaseProxy _serverProxy;

        /// <summary>
        /// 被删除的冗余信息
        /// </summary>
        private List<SenderRedundancyInfo> _deleReduInfoList = new List<SenderRedundancyInfo>();

        /// <summary>
        /// 更改了的冗余信息
        /// </summary>
        private List<SenderRedundancyInfo> _senderReduInfoList = new List<SenderRedundancyInfo>();

        /// <summary>
        /// 选中的串口
        /// </summary>
        private string _selectedPortName;

        /// <summary>
        /// 主发送卡额外信息
        /// </summary>
        private Dictionary<Byte, SenderHWInfo> _masterSenderInfoDict = new Dictionary<byte, SenderHWInfo>();

        /// <summary>
        /// 从发送卡信息
        /// </summary>
        private Dictionary<Byte, SenderHWInfo> _slaveSenderInfoDict = new Dictionary<byte, SenderHWInfo>();

        /// <summary>
        /// 发送卡列表
        /// </summary>
        private List<Byte> _senderList = new List<byte>();

        /// <summary>
        /// 进度窗体
        /// </summary>
        private Form_ProcessingEx _processForm = null;

        /// <summary>
        /// 硬件卡类型
        /// </summary>
        private NSCardType _hwCardType;

        /// <summary>
        /// 读取主备状态标记
        /// </summary>
        private readonly string ReadMasterOrBackUpSateFromSenderTag="ReadMasterOrBackUpSateFromSenderTag";

        /// <summary>
        /// 提示信息框结果
        /// </summary>
        private DialogResult MsgBoxResult = DialogResult.OK;

        #region 协议常量定义

        /// <summary>
        /// 清除主从标志
        /// </summary>
        private const string _resetReduFlag = "ResetReduFlag";

        /// <summary>
        /// 清除主从标志完成
        /// </summary>
        private const string _resetReduFlagComplete = "ResetReduFlagComplete";

        /// <summary>
        /// 读取发送卡标记
        /// </summary>
        private const string _readParamsTag = "ReadSenderParameters";

        /// <summary>
        /// 读取发送卡加载信息
        /// </summary>
        private const string _readLoadedTag = "ReadSenderLoadedInfo";

        /// <summary>
        /// 读取扫描板位置标记
        /// </summary>
        private const string _readPositionTag = "ReadScannerPositionInfo";

        /// <summary>
        /// 写发送卡标志
        /// </summary>
        private const string _writeParamsTag = "WriteSenderParameters";

        /// <summary>
        /// 写发送卡加载信息
        /// </summary>
        private const string _writeLoadedTag = "WriteSenderLoadedInfo";

        /// <summary>
        /// 写扫描板位置标记
        /// </summary>
        private const string _writePositionTag = "WriteScannerPositionInfo";

        /// <summary>
        /// 写冗余完成
        /// </summary>
        private const string _writeReduComplete = "WriteReduComplete";

        /// <summary>
        /// 写主卡标记
        /// </summary>
        private const string _writeMasterFlag = "WriteMasterFlag";

        /// <summary>
        /// 写主卡标记完成
        /// </summary>
        private const string _writeMasterFlagComplete = "WriteMasterFlagComplete";

        /// <summary>
        /// Serdes
        /// </summary>
        private const string _strSerdes = "Serdes";

        /// <summary>
        /// 端口
        /// </summary>
        private const string _strPorts = "Ports";

        /// <summary>
        /// 电脑地址
        /// </summary>
        private const byte COMPUTER_ADDR = 0xfe;

        /// <summary>
        /// 冗余位参数基地址
        /// </summary>
        private const uint PARAMETER_BASE_ADDR = 0x02000000;

        /// <summary>
        /// 冗余位参数长度
        /// </summary>
        private const Int32 PARAMETER_LENGHT = 0x100;

        /// <summary>
        /// 发送卡加载信息基地址
        /// </summary>
        private const uint LOADED_CARDNUM_BASE_ADDR = 0x03100000;

        /// <summary>
        /// 发送卡加载信息长度
        /// </summary>
        private const Int32 LOADED_CARDNUM_LENGHT = 0x101;

        /// <summary>
        /// 扫描板位置信息基地址
        /// </summary>
        private const uint POSITION_BASE_ADDR = 0x03000000;

        /// <summary>
        /// 扫描板位置信息长度
        /// </summary>
        private const Int32 POSITION_DATA_LEN = 0x4000;

        /// <summary>
        /// 发送卡类型枚举
        /// </summary>
        public NSCardType HWCardType
        {
            // Used to get the port or serdes count in the edit dialog, the send button, the
            // master-flag methods and RequestComplete, so the owner should set it before those
            // run; unset, it holds the enum's default value.
            get { return _hwCardType; }
            set { _hwCardType = value; }
        }

        #endregion

        /// <summary>
        /// 冗余信息列表
        /// </summary>
        public List<SenderRedundancyInfo> SenderReduInfoList
        {
            get
            {
                // Returns the live 0-based list. Successful sends and deletes refill this instance
                // in place, but a failed refresh replaces it with a new empty list.
                return _senderReduInfoList;
            }
            set
            {
                // The given list is kept as the outward list, while the table receives a clone of
                // each entry raised to 1-based numbering. For example, a 0-based entry with sender
                // 1, port 0 appears as 2, 1. A null value becomes an empty list.
                _senderReduInfoList = value;
                if (_senderReduInfoList == null)
                {
                    _senderReduInfoList = new List<SenderRedundancyInfo>();
                }
                // The table is cleared first so that rows from an earlier assignment do not
                // remain.
                _reduInfoBinding.Clear();
                for (int i=0;i<_senderReduInfoList.Count;i++)
                {
                    SenderRedundancyInfo info = (SenderRedundancyInfo)_senderReduInfoList[i].Clone();
                    ReduInfoRaise(ref info);
                    _reduInfoBinding.Add(info);
                }
                // The binding is reset and the row headers are renumbered to fit the new rows.
                ResetReduInfoBinding(false);
            }
        }

        /// <summary>
        /// Setter-only. It is used only when add and modify results are checked for screen
        /// conflicts, and while it is null that check finds no conflict.
        /// </summary>
        private List<ILEDDisplayInfo> _ledDisplayInfoList = null;
        public List<ILEDDisplayInfo> LedDisplayInfoList
        {
            set
            {
                _ledDisplayInfoList = value;
            }
        }

        /// <summary>
        /// 冗余信息设置标记
        /// </summary>
        private bool _isSentReduInfo = false;
        /// <summary>
        /// 冗余信息设置标记
        /// </summary>
        public bool IsSentReduInfo
        {
            // This form sets the flag to true after a send or delete succeeds and never resets it,
            // so an owner that needs a new reading clears it through the setter.
            get { return _isSentReduInfo; }
            set { _isSentReduInfo = value; }
        }

        #region 冗余信息改变事件

        /// <summary>
        /// 通知主控程序冗余信息改变事件
        /// </summary>
        public event EventHandler ReduInformationChangeEvent;

        /// <summary>
        /// 冗余信息改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnReduInformationChange(object sender, EventArgs e)
        {
            // Raised after each rebuild of _senderReduInfoList. The null test avoids a call when
            // no handler is attached.
            if (ReduInformationChangeEvent != null)
            {
                ReduInformationChangeEvent(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// 演示模式标记
        /// </summary>
        private bool _isDemoMode = false;
        /// <summary>
        /// 演示模式标记
        /// </summary>
        public bool IsDemoMode
        {
            set 
            {
                // Read only by the send button, which shows the demo message and sends nothing
                // while demo mode is on.
                if (_isDemoMode != value)
                {
                    _isDemoMode = value;
                }
            }
        }

        #endregion

        #region 构造函数

        public Form_SetMasterOrSlaveState()
        {
            // InitializeComponent must run first because InitiaData fills the port combo that the
            // designer code creates.
            InitializeComponent();
            InitiaData();
        }

        #endregion

        #region 按钮事件

        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_addRedu_Click(object sender, EventArgs e)
        {
            // A null info with row -1 marks an add. The -1 means no table row is excluded from the
            // conflict checks in CheckReduInfoValid.
            ShowReduEditDialog(null, Frm_ReduInfoSetting.ReduEditType.AddRedu, -1);
        }


        /// <summary>
        /// 显示编辑冗余信息对话框
        /// </summary>
        /// <param name="reduInfo"></param>
        /// <param name="reduEditType"></param>
        /// <param name="rowIndex"></param>
        private void ShowReduEditDialog(SenderRedundancyInfo reduInfo, Frm_ReduInfoSetting.ReduEditType reduEditType, int rowIndex)
        {
            // The using block disposes the dialog when the modal loop ends.
            using (Frm_ReduInfoSetting frm = new Frm_ReduInfoSetting(reduInfo, reduEditType, rowIndex))
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                // Cards that use serdes redundancy offer serdes numbers in the dialog, and other
                // cards offer net port numbers. Port numbers of 4 and above later select the
                // second block of offsets in CopyPortInfo.
                if (CustomTransform.IsNeedSerdesRedu(_hwCardType))
                {
                    frm.MaxPortCount = CustomTransform.GetSerdesNumber(_hwCardType);
                }
                else
                {
                    frm.MaxPortCount = CustomTransform.GetPortNumber(_hwCardType);
                }

                // 设置改变
                frm.SettingReduCompleteEvent += new Frm_ReduInfoSetting.SettingReduCompleteEventHandler(SettingReduCompleteEvent);
                // The result handler is attached only while the dialog is shown. Each result the
                // dialog raises is validated separately in SettingReduCompleteEvent.
                frm.ShowDialog(this);
                frm.SettingReduCompleteEvent -= new Frm_ReduInfoSetting.SettingReduCompleteEventHandler(SettingReduCompleteEvent);
            }
        }

        private void InitiaData()
        {
            // Without a proxy, the combo stays empty. Otherwise it gets the equipment table keys,
            // and the first key is selected when any exist.
            if (_serverProxy != null)
            {
                string[] _selectedPortName = new string[_serverProxy.EquipmentTable.Keys.Count];
                _serverProxy.EquipmentTable.Keys.CopyTo(_selectedPortName, 0);
                comboBox_SerilPort.Items.Clear();
                for (int v = 0; v < _selectedPortName.Length; v++)
                {
                    comboBox_SerilPort.Items.Add(_selectedPortName[v]);
                }
                if (_selectedPortName.Length > 0)
                {
                    comboBox_SerilPort.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// 设置冗余信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void SettingReduCompleteEvent(object sender, Frm_ReduInfoSetting.SettingReduCompleteEventArgs args)
        {
            // Each branch first validates the 1-based result against the table, then converts a
            // clone to 0-based numbers for the screen check. A failure shows a warning and leaves
            // the table alone; the hardware is not touched until Send or Delete.
            if (args.ReduEditType == Frm_ReduInfoSetting.ReduEditType.AddRedu)
            {
                string errMsg = "";
                // 检查主从端口冲突
                bool bCheckRes = CheckReduInfoValid(args.SettingRowIndex, (SenderRedundancyInfo)args.SenderReduInfo
                    .Clone(), out errMsg);
                if (!bCheckRes)
                {
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, errMsg, "", MessageBoxButtons.OK,
                        MessageBoxIconType.Warning);
                    return;
                }


                //检查是否和显示屏配置有冲突
                SenderRedundancyInfo newInfo = (SenderRedundancyInfo)args.SenderReduInfo.Clone();
                ReduInfoReduce(ref newInfo);
                // This check returns true on a conflict, the opposite sense of CheckReduInfoValid,
                // so its result is tested without negation.
                bCheckRes = CheckScrReduInfoConflict(newInfo, _ledDisplayInfoList, out errMsg);
                if (bCheckRes)
                {
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, errMsg, "", MessageBoxButtons.OK,
                        MessageBoxIconType.Warning);
                    return;
                }


                // The table gains a 1-based clone. _senderReduInfoList is only rebuilt later by a
                // send or delete.
                this._reduInfoBinding.Add(args.SenderReduInfo.Clone());
            }
            else if (args.ReduEditType == Frm_ReduInfoSetting.ReduEditType.ModifyRedu)
            {
                string errMsg = "";
                // 检查主从端口冲突
                bool bCheckRes = CheckReduInfoValid(args.SettingRowIndex, (SenderRedundancyInfo)args.SenderReduInfo.Clone(), out errMsg);
                if (!bCheckRes)
                {
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, errMsg, "", MessageBoxButtons.OK,
                        MessageBoxIconType.Warning);
                    return;
                }

                SenderRedundancyInfo bindingObj = (SenderRedundancyInfo)args.SenderReduInfo.Clone();
                // The table keeps the 1-based result, and only this reduced clone goes to the
                // screen check.
                ReduInfoReduce(ref bindingObj);
                //检查是否和显示屏配置有冲突
                bCheckRes = CheckScrReduInfoConflict(bindingObj, _ledDisplayInfoList, out errMsg);
                if (bCheckRes)
                {
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, errMsg, "", MessageBoxButtons.OK,
                        MessageBoxIconType.Warning);
                    return;
                }

                ((SenderRedundancyInfo)args.SenderReduInfo.Clone()).CopyTo(this._reduInfoBinding[args.SettingRowIndex]);
                // CopyTo has already written the new values into the existing row object, so the
                // reset only makes the grid show them and renumbers the headers.
                ResetReduInfoBinding(false);
            }
        }

        /// <summary>
        /// 编辑冗余按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_editRedu_Click(object sender, EventArgs e)
        {
            // Only the first selected row is opened for editing.
            if (dataGridView_reduInfo.SelectedRows.Count == 0)
            {
                String strText = String.Empty;
                if (!CustomTransform.GetLanguageString("SelectEditRow", _hsLangTable, out strText))
                {
                    strText = "请选择要编辑的冗余信息行！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strText, "", MessageBoxButtons.OK,
                    MessageBoxIconType.Warning);
                return;
            }
            int selectIndex = dataGridView_reduInfo.SelectedRows[0].Index;
            // The row object itself goes to the dialog, and an accepted edit is written back into
            // it through CopyTo.
            SenderRedundancyInfo info = (SenderRedundancyInfo)this._reduInfoBinding[selectIndex];

            ShowReduEditDialog(info, Frm_ReduInfoSetting.ReduEditType.ModifyRedu, selectIndex);
        }

        /// <summary>
        /// 删除冗余按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_deleteRedu_Click(object sender, EventArgs e)
        {
            string str = string.Empty;
            if (dataGridView_reduInfo.SelectedRows.Count == 0)
            {
                if (!CustomTransform.GetLanguageString("SelectDeleteRow", _hsLangTable, out str))
                {
                    str = "请选择要删除的冗余信息行";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, str, "", MessageBoxButtons.OK,
                    MessageBoxIconType.Warning);
                return;
            }

            if (!CustomTransform.GetLanguageString("IsDeleteSelectedRow", _hsLangTable, out str))
            {
                str = "删除选中行会同时更改硬件的冗余状态，是否要删除选中的行？";
            }

            if (CustomMessageBox.ShowCustomMessageBox(this.ParentForm, str, "", MessageBoxButtons.YesNo,
                MessageBoxIconType.Question) != DialogResult.Yes)
            {
                return;
            }

            int senderCount = 0;
            // The equipment table is read while holding EquimentObject. If the selected port is
            // absent, the count is 0, so every selected row is treated as unconnected.
            lock (_serverProxy.EquimentObject)
            {
                if (_serverProxy.EquipmentTable.ContainsKey(_selectedPortName))
                {
                    senderCount = _serverProxy.EquipmentTable[_selectedPortName].EquipTypeCount;
                }
            }
            _deleReduInfoList.Clear();
            // Rows whose 1-based slave sender number is above the connected count are removed from
            // the table immediately, and the others are queued for a hardware reset. With 3
            // senders connected, a row with slave sender 4 is removed at once and one with slave
            // sender 2 is queued.
            foreach (DataGridViewRow row in dataGridView_reduInfo.SelectedRows)
            {
                SenderRedundancyInfo info = (SenderRedundancyInfo)_reduInfoBinding[row.Index];
                _deleReduInfoList.Add(info);
                if (info.SlaveSenderIndex > senderCount)
                {
                    _deleReduInfoList.Remove(info);
                    _reduInfoBinding.RemoveAt(row.Index);
                }
            }

            //删除的信息都是未连接的设备的信息，直接从表里移除即可
            if (_deleReduInfoList.Count == 0)
            {
                // Nothing is queued, so the delete completes locally: the 0-based list is rebuilt,
                // the owner is notified and success is reported without any hardware traffic.
                _senderReduInfoList.Clear();
                for (int i = 0; i < _reduInfoBinding.Count; i++)
                {
                    SenderRedundancyInfo info = (SenderRedundancyInfo)((SenderRedundancyInfo)_reduInfoBinding[i]).Clone();
                    ReduInfoReduce(ref info);
                    _senderReduInfoList.Add(info);
                }
                OnReduInformationChange(this, EventArgs.Empty);
                _isSentReduInfo = true;
                crystalButton_deleteRedu.Enabled = true;

                if (!CustomTransform.GetLanguageString("DelReduInfoSuccessful", _hsLangTable, out str))
                {
                    str = "删除冗余信息成功！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, str, "", MessageBoxButtons.OK,
                    MessageBoxIconType.Information);
                return;
            }

            //删除已连接的设备的信息，需要发送清除冗余标记至硬件
            crystalButton_deleteRedu.Enabled = false;
            // The delete button stays disabled until the chain finishes or fails. If only one row
            // is queued, it is sent with the Complete tag. Otherwise ResetReduFlag is used, so
            // each reply sends the next row until the last one, which uses the Complete tag.
            string strTag = string.Empty;
            if (_deleReduInfoList.Count == 1)
            {
                strTag = _resetReduFlagComplete;
            }
            else
            {
                strTag = _resetReduFlag;
            }

            // The 1-based slave numbers of the first queued row become 0-based bytes for the
            // protocol.
            byte senderIndex = (byte)(_deleReduInfoList[0].SlaveSenderIndex - 1);
            byte portIndex = (byte)(_deleReduInfoList[0].SlavePortIndex - 1);
            ResetPortFlag(senderIndex, portIndex, strTag);
        }

        private void ResetReduInfoBinding(bool metadataChange)
        {
            // Bound controls re-read the list, and the header cells are then numbered 1, 2, 3 and
            // so on, because the grid does not number rows itself.
            this._reduInfoBinding.ResetBindings(metadataChange);

            foreach(DataGridViewRow row in this.dataGridView_reduInfo.Rows)
            {
                row.HeaderCell.Value = (row.Index + 1).ToString();
            }
        }


        /// <summary>
        /// 清除标记
        /// </summary>
        /// <param name="senderIndex">发送卡序号</param>
        /// <param name="portIndex">网口序号</param>
        /// <param name="tag">标记</param>
        private void ResetPortFlag(byte senderIndex, byte portIndex, string tag)
        {
            // 设置主从状态
            PackageRequestWriteData reqSet = TGProtocolParser.SetMasterOrSlave(_selectedPortName
                , senderIndex, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, tag, false,
                portIndex, true, null, CompleteRequestDealing);
            // One SetMasterOrSlave request goes to a single sender and port. Its tag comes back to
            // RequestComplete, which decides whether the delete chain continues or ends.
            _serverProxy.SendRequestWriteData(reqSet);
        }

        private void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            // Replies can arrive on a worker thread. Invoke runs this method again on the UI
            // thread, so RequestComplete can update controls directly. A reply whose Request is
            // null is ignored.
            if (!this.InvokeRequired)
            {
                if (e.Request != null)
                {
                    string tag = e.Request.Tag;
                    RequestComplete(e.Request.PackResult, e.Request.CommResult, (AckResults)e.Request.AckCode, tag, e.Request);
                }
            }
            else
            {
                CompletePackageRequestEventHandler dele = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                this.Invoke(dele, new Object[] { sender, e });
            }
        }

        private bool CheckScrReduInfoConflict(SenderRedundancyInfo reduInfo, List<ILEDDisplayInfo> ledDisplayInfoList, out string errorMsg)
        {
            errorMsg = "";
            // With a null screen list, nothing is compared and the pair is accepted.
            if (ledDisplayInfoList == null)
            {
                return false;
            }
            int portIndexInScreen;
            // Any result other than NOERROR is a conflict, and portIndexInScreen identifies the
            // screen. The message shows 1-based numbers, so 0-based slave sender 2, port 1 on
            // screen 1 appears as 3, 2 and 2.
            if (CommonCaculator.CheckNetPortForReduCfg(reduInfo, ledDisplayInfoList , out portIndexInScreen) != ResultCode.NOERROR)
            {
                string strSlaveDevUsedAsScr = "";
                if (!CustomTransform.GetLanguageString("SlaveDevUsedAsScr", _hsLangTable, out strSlaveDevUsedAsScr))
                {
                    strSlaveDevUsedAsScr = "从设备已经被配置作为显示屏！";
                }
                string strScreenText = "";
                if (!CustomTransform.GetLanguageString("ScreenText", _hsLangTable, out strScreenText))
                {
                    strScreenText = "显示屏";
                }

                string strSlaveSenderIndex = "";
                if (!CustomTransform.GetLanguageString("SlaveSenderIndex", _hsLangTable, out strSlaveSenderIndex))
                {
                    strSlaveSenderIndex = "从发送卡序号";
                }
                string strSlavePortIndex = "";
                if (!CustomTransform.GetLanguageString("SlavePortIndex", _hsLangTable, out strSlavePortIndex))
                {
                    strSlavePortIndex = "从网口序号";
                }
                errorMsg = strSlaveDevUsedAsScr + "(" + strSlaveSenderIndex + ":" + (reduInfo.SlaveSenderIndex+1).ToString() + "," +
                     strSlavePortIndex + ":" + (reduInfo.SlavePortIndex+1).ToString() + "," + strScreenText + ":" + (portIndexInScreen+1).ToString() + ")";
                return true;
            }
            return false;
        }

        /// <summary>
        /// 刷新按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_refresh_Click(object sender, EventArgs e)
        {
            // The refresh runs only while MsgBoxResult is OK. It is set to None when a load starts
            // and gets a value back from the result message box, so extra clicks before that box
            // closes are ignored.
            if (MsgBoxResult == DialogResult.OK)
            {
                RedundancyInfoAccessor accessor = new RedundancyInfoAccessor(_serverProxy, _hwCardType, _selectedPortName);
                // The load is asynchronous, and OnReadReduInfoComplete receives the outcome.
                accessor.LoadReduInfoFromHW(OnReadReduInfoComplete);
                this.MsgBoxResult=DialogResult.None;
            }
        }

        /// <summary>
        /// 减少索引数字
        /// </summary>
        /// <param name="reduInfo"></param>
        private void ReduInfoReduce(ref SenderRedundancyInfo reduInfo)
        {
            // Converts the table's 1-based numbers to 0-based hardware numbers. For example, 1/4
            // becomes 0/3. It is applied to clones before data leaves the table.
            reduInfo.MasterPortIndex -= 1;
            reduInfo.MasterSenderIndex -= 1;
            reduInfo.SlavePortIndex -= 1;
            reduInfo.SlaveSenderIndex -= 1;
        }

        private void ReduInfoRaise(ref SenderRedundancyInfo reduInfo)
        {
            // Converts 0-based hardware numbers to the table's 1-based form. For example, sender
            // 2, port 0 becomes 3, 1.
            reduInfo.SlaveSenderIndex += 1;
            reduInfo.SlavePortIndex += 1;
            reduInfo.MasterSenderIndex += 1;
            reduInfo.MasterPortIndex += 1;
        }

        private void OnReadReduInfoComplete(object sender, CommonInfoCompeleteArgs args)
        {
            // Like CompleteRequestDealing, this method re-invokes itself on the UI thread when
            // called from another thread.
            if (!this.InvokeRequired)
            {
                // The grid is cleared first so a failed load leaves it empty. The outward list is
                // then replaced by a new empty one, and listeners are told.
                this._reduInfoBinding.Clear();
                string strDes = "";
                // The load counts as failed when the accessor reports an error or returns
                // something other than a RedundancyInfoObject.
                if (args.Result != CommonInfoCompeleteResult.NoError
                    || (!(args.SoftwareSpaceObj is RedundancyInfoObject)))
                {
                    if (!CustomTransform.GetLanguageString("RefreshReduInfoError", _hsLangTable, out strDes))
                    {
                        strDes = "冗余信息不存在，请重新配置冗余信息！";
                    }
                    // The value stored here lets the refresh button start a new load once the user
                    // has closed this box.
                    this.MsgBoxResult=CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strDes, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                    _senderReduInfoList = new List<SenderRedundancyInfo>();
                    OnReduInformationChange(this, EventArgs.Empty);
                    return;
                }
                this._reduInfoBinding.Clear();
                // Each returned entry is raised and added to the table directly; no Clone call is
                // made here.
                List<SenderRedundancyInfo> senderInfoList = ((RedundancyInfoObject)args.SoftwareSpaceObj).SenderReduInfoList;

                for (int i = 0; i < senderInfoList.Count; i++)
                {
                    SenderRedundancyInfo senderinfo = senderInfoList[i];
                    ReduInfoRaise(ref senderinfo);
                    this._reduInfoBinding.Add(senderinfo);
                }
                this._reduInfoBinding.ResetBindings(false);

                strDes = "";
                // An empty result still takes the success path, shows the "no redundancy info"
                // text and leaves both the table and the outward list empty.
                if (senderInfoList == null || senderInfoList.Count == 0)
                {
                    if (!CustomTransform.GetLanguageString("RefreshReduInfoError", _hsLangTable, out strDes))
                    {
                        strDes = "冗余信息不存在，请重新配置冗余信息！";
                    }
                }
                else
                {
                    if (!CustomTransform.GetLanguageString("RefreshReduInfoSuccessful", _hsLangTable, out strDes))
                    {
                        strDes = "刷新冗余信息成功！";
                    }
                }
                this.MsgBoxResult=CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strDes, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                // The outward list is emptied in place and refilled with 0-based clones of the new
                // table rows.
                _senderReduInfoList.Clear();
                
                for (int i = 0; i < _reduInfoBinding.Count; i++)
                {
                    SenderRedundancyInfo info = (SenderRedundancyInfo)
                        ((SenderRedundancyInfo)_reduInfoBinding[i]).Clone();
                    ReduInfoReduce(ref info);
                    _senderReduInfoList.Add(info);
                }

                OnReduInformationChange(this, EventArgs.Empty);
            }
            else
            {
                ReadSoftwareInfoCompeleteDele dele = new ReadSoftwareInfoCompeleteDele(OnReadReduInfoComplete);
                this.Invoke(dele, new object[] { sender, args });
            }
        }


        /// <summary>
        /// 检查冗余信息配置的有效性
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="reduInfo"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        private bool CheckReduInfoValid(int rowIndex, SenderRedundancyInfo reduInfo, out string errorMessage)
        {
            // The checks run in order and stop at the first failure: identical master and slave
            // port, duplicate row, a port used by another row, a sender used in the opposite role,
            // then master and slave connection. All numbers here are the table's 1-based values.
            errorMessage = String.Empty;
            if ((reduInfo.MasterSenderIndex == reduInfo.SlaveSenderIndex)
                 && (reduInfo.MasterPortIndex == reduInfo.SlavePortIndex))
            {
                if (!CustomTransform.GetLanguageString("DeviceMustNotSame", _hsLangTable, out errorMessage))
                {
                    errorMessage = "主设备不能与从设备设置相同（发送卡及网口不能相同)！";
                }
                return false;
            }
            // The duplicate test uses the list's equality through IndexOf. A match at the row
            // being edited is not a duplicate, so saving an unchanged row passes.
            int index = _reduInfoBinding.IndexOf(reduInfo);
            if (index != -1 && index != rowIndex)
            {
                if (!CustomTransform.GetLanguageString("ReduInfoExist", _hsLangTable, out errorMessage))
                {
                    errorMessage = "已经存在相同的冗余信息，请重新填写冗余信息！";
                }
                return false;
            }
            bool isMasterSelfReduConfig = false;
            int senderCount = 0;
            // The row being edited is skipped. An add passes -1, so every row is checked.
            for (int i = 0; i < _reduInfoBinding.Count; i++)
            {
                if (i == rowIndex)
                {
                    continue;
                }

                SenderRedundancyInfo info = (SenderRedundancyInfo)_reduInfoBinding[i];
                // A port is taken if any other row uses it as master or slave. With an existing
                // pair 1/2 to 1/3, a new pair whose slave is 1/2 fails with ReduSlaveInTable.
                bool bIsMasterInTable = false;
                bool bIsSlaveInTable=false;
                //端口重复冲突
                if ((reduInfo.MasterSenderIndex == info.MasterSenderIndex
                    && reduInfo.MasterPortIndex == info.MasterPortIndex)
                    || (reduInfo.MasterSenderIndex == info.SlaveSenderIndex
                    && reduInfo.MasterPortIndex == info.SlavePortIndex))
                {
                    bIsMasterInTable = true;
                }

                if ((reduInfo.SlaveSenderIndex == info.MasterSenderIndex
                    && reduInfo.SlavePortIndex == info.MasterPortIndex)
                    || (reduInfo.SlaveSenderIndex == info.SlaveSenderIndex
                    && reduInfo.SlavePortIndex == info.SlavePortIndex))
                {
                    bIsSlaveInTable = true;
                }

                if(bIsMasterInTable)
                {
                    if (!CustomTransform.GetLanguageString("ReduMasterInTable", _hsLangTable, out errorMessage))
                    {
                        errorMessage = "要设置的主设备已经在列表中！";
                    }
                    return false;
                }

                if (bIsSlaveInTable)
                {
                    if (!CustomTransform.GetLanguageString("ReduSlaveInTable", _hsLangTable, out errorMessage))
                    {
                        errorMessage = "要设置的从设备已经在列表中！";
                    }
                    return false;
                }

                // 主从设备本身重复
                if (reduInfo.MasterSenderIndex != reduInfo.SlaveSenderIndex)
                {
                    // For a pair spanning two senders, a sender may not be master in one row and
                    // slave in another. With an existing row 1/1 to 2/1, a new pair 3/1 to 1/2
                    // fails because its slave sender 1 is a master there. The break ends the scan
                    // before the ReduOnlySelf note is appended.
                    if (reduInfo.MasterSenderIndex == info.SlaveSenderIndex)
                    {
                        isMasterSelfReduConfig = true;
                        if (!CustomTransform.GetLanguageString("ReduMasterInSlave", _hsLangTable, out errorMessage))
                        {
                            errorMessage = "要设置的主发送卡已经作为从发送卡存在列表中！";
                        }
                        break;
                    }
                    if (reduInfo.SlaveSenderIndex == info.MasterSenderIndex)
                    {
                        isMasterSelfReduConfig = true;
                        if (!CustomTransform.GetLanguageString("ReduSlaveInMaster", _hsLangTable, out errorMessage))
                        {
                            errorMessage = "要设置的从发送卡已经作为主发送卡存在列表中！";
                        }
                        break;
                    }
                }
            }
            // A blank line separates the role-clash text from the note that a sender may pair its
            // own ports.
            if (isMasterSelfReduConfig)
            {
                string strText = string.Empty;
                if (!CustomTransform.GetLanguageString("ReduOnlySelf", _hsLangTable, out strText))
                {
                    strText = "（发送卡只能作为主卡或从卡，除非发送卡自身网口间设置冗余)";
                }
                errorMessage = errorMessage + "\r\n\r\n" + strText;
                return false;
            }
            senderCount = 0;
            // The connected count is read under the same lock used by the delete button. If the
            // port is missing, the count is 0 and every pair fails the connection checks below.
            lock (_serverProxy.EquimentObject)
            {
                if (_serverProxy.EquipmentTable.ContainsKey(_selectedPortName))
                {
                    senderCount = _serverProxy.EquipmentTable[_selectedPortName].EquipTypeCount;
                }
            }

            // Both numbers are 1-based. With 2 senders connected, sender numbers 1 and 2 pass and
            // 3 is rejected.
            if (reduInfo.MasterSenderIndex > senderCount)
            {
                if (!CustomTransform.GetLanguageString("MasterSenderUnconnected", _hsLangTable, out errorMessage))
                {
                    errorMessage = "要设置的主发送卡硬件设备没有连接，请首先连接硬件设备！";
                }
                return false;
            }

            if (reduInfo.SlaveSenderIndex > senderCount)
            {
                if (!CustomTransform.GetLanguageString("SlaveSenderUnconnected", _hsLangTable, out errorMessage))
                {
                    errorMessage = "要设置的从发送卡硬件设备没有连接，请首先连接硬件设备！";
                }
                return false;
            }
            return true;
        }

        #region 关闭对话框
        /// <summary>
        /// 关闭对话框
        /// </summary>
        private delegate void CloseProcessFormDele();
        /// <summary>
        /// Closes the progress form from the UI thread. Nothing happens while _processForm is null
        /// or disposed.
        /// </summary>
        private void CloseProcessForm()
        {
            if (!this.InvokeRequired)
            {
                if ((_processForm != null) && !_processForm.IsDisposed)
                {
                    _processForm.Close();
                }
            }
            else
            {
                CloseProcessFormDele dele = new CloseProcessFormDele(CloseProcessForm);
                this.Invoke(dele);
            }
        }
        #endregion

        /// <summary>
        /// 发送保存参数
        /// </summary>
        private void SendSaveParams()
        {
            // The caller's thread sleeps here for one second. Calls that come through
            // RequestComplete run on the UI thread, so the window stops responding during the
            // pause.
            System.Threading.Thread.Sleep(1000);
            if (_serverProxy != null)
            {
                // The save is broadcast, so each sender on the port stores its parameters. The
                // reply comes back tagged SetSaveSendCardsParameters_SetRude within 7000 ms. If
                // there is no proxy, nothing is sent.
                PackageRequestWriteData request = TGProtocolParser.SetSaveSendCardsParameters(_selectedPortName, SystemAddress.SENDER_BROADCAST_ADDRESS,
                    7000, "SetSaveSendCardsParameters_SetRude", false, 0, null, CompleteRequestDealing);
                // 保存标志
                request.Reserved2 = SpecialPackID.SAVE_PARAMS_ID;
                _serverProxy.SendRequestWriteData(request);
            }
        }

        /// <summary>
        /// 读取扫描板位置
        /// </summary>
        /// <param name="senderIndex"></param>
        private void ReadScannerPositionInfo(byte senderIndex)
        {
            // Reads one sender's 0x4000 position bytes. The reply continues the per-sender chain
            // in RequestComplete.
            PackageRequestReadData reqRead = new PackageRequestReadData(_selectedPortName, COMPUTER_ADDR, senderIndex,
               0, 0, 0, (ushort)UdpProtocolItemIndex.SENDER_SCANNERPOSITION_INDEX, 0, 0, CommandTimeOut.SENDER_SIMPLYFILE_TIMEOUT,
               _readPositionTag, POSITION_DATA_LEN, null, CompleteRequestDealing);
            _serverProxy.SendRequestReadData(reqRead);
        }

        #region 读取特定从机信息
        private void ReadSpecifySenderInfo(byte senderIndex)
        {
            // Two reads are queued: 0x100 parameter bytes with a 3000 ms timeout, then 0x101
            // loaded-info bytes. RequestComplete stores both under _senderList[0], so that sender
            // must stay first in the list and have a dictionary entry until its position reply
            // arrives.
            PackageRequestReadData reqRead = new PackageRequestReadData(_selectedPortName, COMPUTER_ADDR, senderIndex,
                0, 0, 0, (ushort)UdpProtocolItemIndex.SENDER_PARAMETERS_INDEX, 0, 0, 3000,
                _readParamsTag, (Int32)PARAMETER_LENGHT, null, CompleteRequestDealing);
            _serverProxy.SendRequestReadData(reqRead);
            reqRead = new PackageRequestReadData(_selectedPortName, COMPUTER_ADDR, senderIndex,
                0, 0, 0, (ushort)UdpProtocolItemIndex.SENDER_LOADEDCARDNUM_INFO_INDEX, 0, 0, CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT,
                _readLoadedTag, (Int32)LOADED_CARDNUM_LENGHT, null, CompleteRequestDealing);
            _serverProxy.SendRequestReadData(reqRead);
        }
        #endregion

        #region 发送特定从机信息
        private bool SendSpecfySenderInfo(byte senderIndex, Dictionary<Byte, SenderHWInfo> slaveInfo, bool isLast)
        {
            // Without an entry, or without parameter or loaded data, the method returns false
            // before sending anything.
            if (!slaveInfo.ContainsKey(senderIndex))
            {
                return false;
            }

            byte[] paraInfo = slaveInfo[senderIndex].ParametsInfo;
            byte[] loadedInfo = slaveInfo[senderIndex].LoadedInfo;
            byte[] positionInfo = slaveInfo[senderIndex].PositionInfo;
            if (paraInfo == null || loadedInfo == null)
            {
                return false;
            }
            // The parameter, position and loaded-info blocks are written in that order, each under
            // its own tag so that failures can be matched.
            PackageRequestWriteData reqWrite = new PackageRequestWriteData(_selectedPortName, COMPUTER_ADDR, senderIndex,
               0, 0, 0, (ushort)UdpProtocolItemIndex.SENDER_PARAMETERS_INDEX, 0, 0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
               _writeParamsTag, false, paraInfo, paraInfo.Length, null, CompleteRequestDealing);
            _serverProxy.SendRequestWriteData(reqWrite);
            reqWrite = new PackageRequestWriteData(_selectedPortName, COMPUTER_ADDR, senderIndex,
                0, 0, 0, (ushort)UdpProtocolItemIndex.SENDER_SCANNERPOSITION_INDEX, 0, 0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                _writePositionTag, false, positionInfo, positionInfo.Length, null, CompleteRequestDealing);
            _serverProxy.SendRequestWriteData(reqWrite);
            string writeTag = _writeLoadedTag;
            // The last slave's loaded-info write carries WriteReduComplete, so one success message
            // ends the chain.
            if (isLast)
            {
                writeTag = _writeReduComplete;
            }
            reqWrite = new PackageRequestWriteData(_selectedPortName, COMPUTER_ADDR, senderIndex,
               0, 0, 0, (ushort)UdpProtocolItemIndex.SENDER_LOADEDCARDNUM_INFO_INDEX, 0, 0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
               writeTag, false, loadedInfo, loadedInfo.Length, null, CompleteRequestDealing);
            _serverProxy.SendRequestWriteData(reqWrite);
            return true;
        }
        #endregion

        /// <summary>
        /// 请求完成
        /// </summary>
        /// <param name="packageRes"></param>
        /// <param name="comRes"></param>
        /// <param name="ackType"></param>
        /// <param name="strTag"></param>
        /// <param name="request"></param>
        private void RequestComplete(PackageResults packageRes, CommResults comRes, AckResults ackType, string strTag, PackageBase request)
        {
            // The failure branch chooses its text by tag. Send-chain failures close the progress
            // form. Reset failures name the queued row, drop it and re-enable delete without
            // sending another reset. Unlisted tags such as WriteScannerPositionInfo and
            // writeMorePortMasterFlag show nothing.
            if (!(ackType == AckResults.OK && comRes == CommResults.OK && packageRes == PackageResults.OK))
            {
                string strReadInfo = "";
                // The plain SetSaveSendCardsParameters tag is tested here. The save sent by
                // SendSaveParams carries the _SetRude tag, which is handled by the group below.
                if (strTag == "SetSaveSendCardsParameters")
                {
                    if (!CustomTransform.GetLanguageString("SaveSenderParasError", _hsLangTable, out strReadInfo))
                    {
                        strReadInfo = "保存发送卡参数失败！";
                    }
                }
                if (strTag == _readLoadedTag || strTag == _readParamsTag || strTag == _readPositionTag || strTag == _writeLoadedTag
                    || strTag == _writeParamsTag || strTag == _writeReduComplete || strTag == _writeMasterFlag || strTag == _writeMasterFlagComplete
                    || strTag == "SetSaveSendCardsParameters_SetRude")
                {
                    if (!CustomTransform.GetLanguageString("SendReduParasError", _hsLangTable, out strReadInfo))
                    {
                        strReadInfo = "发送冗余信息失败！";
                    }
                    CloseProcessForm();
                }
                if (strTag == _resetReduFlag || strTag == _resetReduFlagComplete)
                {
                    SenderRedundancyInfo info = _deleReduInfoList[0];
                    if (!CustomTransform.GetLanguageString("DelReduInfoError", _hsLangTable, out strReadInfo))
                    {
                        strReadInfo = "删除冗余信息失败！";
                    }
                    string strMasterSenderIndex = "";
                    string strMasterPortIndex = "";
                    string strSlaveSenderIndex = "";
                    string strSlavePortIndex = "";
                    if (!CustomTransform.GetLanguageString("MasterSenderIndex", _hsLangTable, out strMasterSenderIndex))
                    {
                        strMasterSenderIndex = "主发送卡序号";
                    }
                    if (!CustomTransform.GetLanguageString("MasterPortIndex", _hsLangTable, out strMasterPortIndex))
                    {
                        strMasterPortIndex = "主网口序号";
                    }
                    if (!CustomTransform.GetLanguageString("SlaveSenderIndex", _hsLangTable, out strSlaveSenderIndex))
                    {
                        strSlaveSenderIndex = "从发送卡序号";
                    }
                    if (!CustomTransform.GetLanguageString("SlavePortIndex", _hsLangTable, out strSlavePortIndex))
                    {
                        strSlavePortIndex = "从网口序号";
                    }
                    // These are the row's 1-based table values, because the queue holds the
                    // table's own objects.
                    strReadInfo = strReadInfo + "(" + strMasterSenderIndex + ":" + info.MasterSenderIndex.ToString() + "," +
                        strMasterPortIndex + ":" + info.MasterPortIndex.ToString() + "," +
                        strSlaveSenderIndex + ":" + info.SlaveSenderIndex.ToString() + "," +
                        strSlavePortIndex + ":" + info.SlavePortIndex.ToString() + ")";
                    _deleReduInfoList.RemoveAt(0);
                    crystalButton_deleteRedu.Enabled = true;
                }
                if (strReadInfo != string.Empty)
                {
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strReadInfo, "", MessageBoxButtons.OK,
                    MessageBoxIconType.Warning);
                }
                return;
            }
            // The successful-reply branches below each handle one tag and return.
            if (strTag == "SetSaveSendCardsParameters")
            {
                string strRes = string.Empty;
                if (!CustomTransform.GetLanguageString("SaveSenderParasSuccessful", _hsLangTable, out strRes))
                {
                    strRes = "保存发送卡参数成功！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strRes, "", MessageBoxButtons.OK,
                    MessageBoxIconType.Information);
                return;
            }
            if (strTag == _writeMasterFlagComplete)
            {
                // For 5 to 8 ports, the 4-byte token from SendMasterPortFlag(bool, bool) is sent
                // with SetMasterOrSlaveNext under the same tag and a null token, so the next reply
                // goes to SendSaveParams. With 8 ports, all four token bytes are filled.
                if (CustomTransform.GetPortNumber(HWCardType) > 4 && CustomTransform.GetPortNumber(HWCardType) < 9)
                {
                    if (request != null && request.UserToken != null)
                    {
                        byte[] data = request.UserToken as byte[];
                        if (data != null && data.Length == 4)
                        {
                            PackageRequestWriteData reqWrite = TGProtocolParser.SetMasterOrSlaveNext(_selectedPortName, 0xff,
                            CommandTimeOut.SENDER_COMMONCOMMAND_TIMEOUT, strTag, false, data, null, CompleteRequestDealing);
                            reqWrite.UserToken = null;
                            _serverProxy.SendRequestWriteData(reqWrite);
                            return;
                        }
                    }
                }
                else if (CustomTransform.GetPortNumber(HWCardType) > 8)
                {
                    if (request != null && request.UserToken != null)
                    {
                        byte[] data = request.UserToken as byte[];
                        if (data != null && data.Length > 4)
                        {
                            // For more than 8 ports, the token is split: 4 bytes go out now under
                            // writeMorePortMasterFlag, and the rest become the next token. With 10
                            // ports, the 6-byte token becomes 4 bytes sent now and 2 kept.
                            byte[] self = new byte[4];
                            byte[] rest = new byte[data.Length - 4];
                            Array.Copy(data,self,4);
                            Array.Copy(data, 4, rest, 0, data.Length - 4);
                            PackageRequestWriteData reqWrite = TGProtocolParser.SetMasterOrSlaveNext(_selectedPortName, 0xff,
                            CommandTimeOut.SENDER_COMMONCOMMAND_TIMEOUT, "writeMorePortMasterFlag", false, self, null, CompleteRequestDealing);
                            reqWrite.UserToken = rest;
                            _serverProxy.SendRequestWriteData(reqWrite);
                            return;
                        }
                    }
                }
                // Reached when the card has 4 or fewer ports or the token is used up.
                // SendMasterPortFlag(int) uses this tag too, but it registers no callback, so none
                // of its replies get here.
                SendSaveParams();
                return;
            }

            // The final flag stage sends everything left with SetMasterOrSlaveNew16Addr and a null
            // token, so the next reply triggers the save. With 16 ports, the 8 bytes for ports 9
            // to 16 go out here.
            if (strTag == "writeMorePortMasterFlag")
            {
                if (request != null && request.UserToken != null)
                {
                    byte[] data = request.UserToken as byte[];
                    if (data != null && data.Length > 0)
                    {
                        PackageRequestWriteData reqWrite = TGProtocolParser.SetMasterOrSlaveNew16Addr(_selectedPortName, 0xff,
                           CommandTimeOut.SENDER_COMMONCOMMAND_TIMEOUT, "writeMorePortMasterFlag", false, data, null, CompleteRequestDealing);
                        reqWrite.UserToken = null;
                        _serverProxy.SendRequestWriteData(reqWrite);
                        return;
                    }
                }
                SendSaveParams();
                return;
            }

            if (strTag == "SetSaveSendCardsParameters_SetRude")
            {
                string strMsg = "";
                if (!CustomTransform.GetLanguageString("SetReduInfoSuccessful", _hsLangTable, out strMsg))
                {
                    strMsg = "设置冗余信息成功!";
                }
                // The save reply ends the flag chain: _senderReduInfoList is emptied without being
                // refilled here, the change event is raised and the progress form is closed before
                // the success box appears.
                _senderReduInfoList.Clear();
                OnReduInformationChange(this, EventArgs.Empty);
                CloseProcessForm();
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strMsg, "", MessageBoxButtons.OK,
                    MessageBoxIconType.Information);
                return;
            }
            if (strTag == _readParamsTag)
            {
                // The parameter reply is copied into a new buffer of DataLength bytes for the head
                // sender. The head stays in place until its position reply arrives.
                PackageRequestReadData req = (PackageRequestReadData)request;
                byte[] paraInfo = new byte[req.DataLength];
                Array.Copy(req.Data, paraInfo, req.DataLength);
                _masterSenderInfoDict[_senderList[0]].ParametsInfo = paraInfo;
                return;
            }
            if (strTag == _readLoadedTag)
            {
                PackageRequestReadData req = (PackageRequestReadData)request;
                byte[] loadedInfo = new byte[req.DataLength];
                Array.Copy(req.Data, loadedInfo, req.DataLength);
                // With the loaded info stored, the same sender's position read is sent next.
                _masterSenderInfoDict[_senderList[0]].LoadedInfo = loadedInfo;
                ReadScannerPositionInfo(_senderList[0]);
                return;
            }
            if (strTag == _readPositionTag)
            {
                PackageRequestReadData req = (PackageRequestReadData)request;
                byte[] positionInfo = new byte[req.DataLength];
                Array.Copy(req.Data, positionInfo, req.DataLength);
                _masterSenderInfoDict[_senderList[0]].PositionInfo = positionInfo;
                // The head sender is finished. Either the next sender's reads start, or, if none
                // remain, the slave buffers are built and written.
                _senderList.RemoveAt(0);
                if (_senderList.Count > 0)
                {
                    ReadSpecifySenderInfo(_senderList[0]);
                }
                else
                {
                    // The slave dictionary is filled from the master buffers. The last key in
                    // enumeration order gets isLast, so only its final write reports completion.
                    // An empty dictionary sends nothing and produces no message.
                    SetSlaveInfo(_masterSenderInfoDict, ref _slaveSenderInfoDict);
                    int index = 0;
                    foreach(byte senderIndex in _slaveSenderInfoDict.Keys)
                    {
                        bool isLast = false;
                        if (index == _slaveSenderInfoDict.Count - 1)
                        {
                            isLast = true;
                        }

                        SendSpecfySenderInfo(senderIndex, _slaveSenderInfoDict, isLast);
                        index++;
                    }
                }
                return;
            }
            if (strTag == _writeReduComplete)
            {
                string strRes = string.Empty;
                if (!CustomTransform.GetLanguageString("SetReduInfoSuccessful", _hsLangTable, out strRes))
                {
                    strRes = "设置冗余信息成功!";
                }
                // The outward list is rebuilt from the table before the owner is notified.
                _senderReduInfoList.Clear();
                for (int i = 0; i < _reduInfoBinding.Count; i++)
                {
                    SenderRedundancyInfo info = (SenderRedundancyInfo)
                        ((SenderRedundancyInfo)_reduInfoBinding[i]).Clone();
                    // Each clone is lowered to 0-based numbers inline, in the same way as
                    // ReduInfoReduce, before it is added to the outward list.
                    info.MasterSenderIndex -= 1;
                    info.MasterPortIndex -= 1;
                    info.SlaveSenderIndex -= 1;
                    info.SlavePortIndex -= 1;
                    _senderReduInfoList.Add(info);
                }

                OnReduInformationChange(this, EventArgs.Empty);
                _isSentReduInfo = true;
                CloseProcessForm();
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strRes, "", MessageBoxButtons.OK,
                    MessageBoxIconType.Information);
                return;
            }
            if (strTag == _resetReduFlag || strTag == _resetReduFlagComplete)
            {
                // The first queued row is a table object, so removing it as an object takes it out
                // of the grid.
                SenderRedundancyInfo info = (SenderRedundancyInfo)_deleReduInfoList[0];
                _reduInfoBinding.Remove(info);

                _deleReduInfoList.RemoveAt(0);

                if (strTag == _resetReduFlag)
                {
                    // The next queued row becomes the head. If it is the only row left (Count - 1
                    // == 0), it is sent with the Complete tag so that its reply ends the chain.
                    info = (SenderRedundancyInfo)_deleReduInfoList[0];
                    
                    if ((_deleReduInfoList.Count - 1) == 0)
                    {
                        ResetPortFlag((byte)(info.SlaveSenderIndex - 1),
                            (byte)(info.SlavePortIndex - 1), _resetReduFlagComplete);
                    }
                    else
                    {
                        ResetPortFlag((byte)(info.SlaveSenderIndex - 1),
                            (byte)(info.SlavePortIndex - 1), _resetReduFlag);
                    }
                }
                else
                {

                    string strText = string.Empty;
                    // At the end of the delete chain, the 0-based list is rebuilt and the owner is
                    // notified. The list is then passed to SendHareWareBackupInfo, followed by a
                    // short Delay, and delete is enabled again.
                    _senderReduInfoList.Clear();


                    for (int i = 0; i < _reduInfoBinding.Count; i++)
                    {
                        SenderRedundancyInfo reduInfo = (SenderRedundancyInfo)
                            ((SenderRedundancyInfo)_reduInfoBinding[i]).Clone();
                        ReduInfoReduce(ref reduInfo);
                        _senderReduInfoList.Add(reduInfo);
                    }

                    OnReduInformationChange(this, EventArgs.Empty);

                    ReduCofigAccessor accessor = new ReduCofigAccessor(_serverProxy, _selectedPortName);
                    accessor.SendHareWareBackupInfo(this._senderReduInfoList);
                    CustomTransform.Delay(10, 1);
                    
                    _isSentReduInfo = true;
                    if (!CustomTransform.GetLanguageString("DelReduInfoSuccessful", _hsLangTable, out strText))
                    {
                        strText = "删除冗余信息成功！";
                    }
                    crystalButton_deleteRedu.Enabled = true;
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strText, "", MessageBoxButtons.OK,
                    MessageBoxIconType.Information);
                }
            }
        }

        /// <summary>
        /// 设置冗余从机信息
        /// </summary>
        /// <param name="master"></param>
        /// <param name="slave"></param>
        private bool SetSlaveInfo(Dictionary<Byte, SenderHWInfo> master, ref Dictionary<Byte, SenderHWInfo> slave)
        {
            // 获取第一个被冗余的网口的参数信息

            for (int i = 0; i < _reduInfoBinding.Count; i++)
            {
                // Each table row is cloned and lowered to 0-based numbers inline before its
                // buffers are looked up.
                SenderRedundancyInfo reduInfo = (SenderRedundancyInfo)
                    ((SenderRedundancyInfo)_reduInfoBinding[i]).Clone();

                reduInfo.MasterSenderIndex -= 1;
                reduInfo.MasterPortIndex -= 1;
                reduInfo.SlaveSenderIndex -= 1;
                reduInfo.SlavePortIndex -= 1;
                // A row is skipped unless both its master and its slave sender have dictionary
                // entries.
                if (!master.ContainsKey(reduInfo.MasterSenderIndex) || !slave.ContainsKey(reduInfo.SlaveSenderIndex))
                {
                    continue;
                }
                byte[] masterParas = master[reduInfo.MasterSenderIndex].ParametsInfo;
                byte[] masterLoadedInfo = master[reduInfo.MasterSenderIndex].LoadedInfo;
                byte[] masterPositionInfo = master[reduInfo.MasterSenderIndex].PositionInfo;

                // 从信息列表中获取发送卡已有信息，没有则创建关联
                byte[] slaveParas = null;
                byte[] slaveLoadedInfo = null;
                byte[] slavePositionInfo = null;
                // The first row for a slave sender creates its buffers as full copies of the
                // master's, so bytes that are not patched keep the master's values. Later rows for
                // the same slave patch the same buffers. For example, 0/0 to 2/0 and 1/0 to 2/1
                // both write into sender 2's buffers.
                if (slave[reduInfo.SlaveSenderIndex].LoadedInfo == null)
                {
                    slaveParas = new byte[masterParas.Length];
                    slaveLoadedInfo = new byte[masterLoadedInfo.Length];
                    slavePositionInfo = new byte[masterPositionInfo.Length];

                    slave[reduInfo.SlaveSenderIndex].ParametsInfo = slaveParas;
                    slave[reduInfo.SlaveSenderIndex].LoadedInfo = slaveLoadedInfo;
                    slave[reduInfo.SlaveSenderIndex].PositionInfo = slavePositionInfo;
                    Array.Copy(masterParas, slaveParas, masterParas.Length);
                    Array.Copy(masterLoadedInfo, slaveLoadedInfo, masterLoadedInfo.Length);
                    Array.Copy(masterPositionInfo, slavePositionInfo, masterPositionInfo.Length);
                }
                else
                {
                    slaveParas = slave[reduInfo.SlaveSenderIndex].ParametsInfo;
                    slaveLoadedInfo =slave[reduInfo.SlaveSenderIndex].LoadedInfo;
                    slavePositionInfo = slave[reduInfo.SlaveSenderIndex].PositionInfo;
                }
                
                // A row that uses one port as both master and slave ends the loop with false, and
                // the rows after it are left uncopied.
                if ((reduInfo.MasterSenderIndex == reduInfo.SlaveSenderIndex)
                    && (reduInfo.MasterPortIndex == reduInfo.SlavePortIndex))
                {
                    return false;
                }
                CopyPortInfo(reduInfo, masterParas, slaveParas, masterLoadedInfo, slaveLoadedInfo,
                    masterPositionInfo, slavePositionInfo);
            }

            return true;
        }

        /// <summary>
        /// 拷贝端口信息
        /// </summary>
        /// <param name="info"></param>
        /// <param name="masterParas"></param>
        /// <param name="slaveParas"></param>
        /// <param name="masterLoadedInfo"></param>
        /// <param name="slaveLoadedInfo"></param>
        /// <param name="masterPositionInfo"></param>
        /// <param name="slavePositionInfo"></param>
        /// <returns></returns>
        private bool CopyPortInfo(SenderRedundancyInfo info, byte[] masterParas, byte[] slaveParas,
            byte[] masterLoadedInfo, byte[] slaveLoadedInfo, byte[] masterPositionInfo, byte[] slavePositionInfo)
        {
            // 获取主网口相关的基础
            int paraLength = 1;
            // These are the per-port field sizes: 1 redundancy byte, 9 net-parameter bytes, 32
            // loaded-info bytes and 4096 position bytes.
            int netParaLength = 9;
            int loadLength = 32;
            int positionLength = 4096;
            int reduBaseAddr = 0x18;
            int netParaBaseAddr = 0x50;
            // Both offsets start at 0 and are overwritten below from the master port number.
            int netLoadBaseAddr = 0;
            int netPositionBaseAddr = 0;

            // 获取主网口信息
            int masterPortIndex = info.MasterPortIndex;
            int slavePortIndex = info.SlavePortIndex;

            int serdesIndex = 4;
            
            // Port numbers 0 to 3 use the first block (0x18 and 0x50). Port numbers 4 and up use
            // the second block (0x98 and 0xb0) with 4 subtracted, and the shifted value also sets
            // the loaded-info and position offsets.
            if (masterPortIndex >= serdesIndex)
            {
                masterPortIndex -= serdesIndex;
                reduBaseAddr = 0x98;
                netParaBaseAddr = 0xb0;
            }
            // Example: master port 2 gives a redundancy byte at 0x1a, net parameters at 0x62,
            // loaded info at 64 and position data at 8192. Slave port 6 shifts to 2 in the second
            // block, giving 0x9a, 0xc2, 64 and 8192.
            int masterParaAddr = reduBaseAddr + (masterPortIndex * paraLength);
            int masterNetParaAddr = netParaBaseAddr + (masterPortIndex * netParaLength);
            netLoadBaseAddr = masterPortIndex * loadLength;
            netPositionBaseAddr = masterPortIndex * positionLength;

            // 获取从网口信息
            reduBaseAddr = 0x18;
            netParaBaseAddr = 0x50;

            if (slavePortIndex >= serdesIndex)
            {
                slavePortIndex -= serdesIndex;
                reduBaseAddr = 0x98;
                netParaBaseAddr = 0xb0;
            }

            int slaveParaAddr = reduBaseAddr + (slavePortIndex * paraLength);
            int slaveNetParaAddr = netParaBaseAddr + (slavePortIndex * netParaLength);
            int slaveNetLoadAddr = slavePortIndex * loadLength;
            int slaveNetPositionAddr = slavePortIndex * positionLength;

            // Writes ReduType.Slave (128) into the slave port's redundancy byte.
            slaveParas[slaveParaAddr] = (byte)ReduType.Slave;
            // Copies the master port's net parameters, loaded info and position data into the
            // slave port's slots. With the 0x4000-byte position read, four 4096-byte blocks cover
            // port values 0 to 3 after the shift.
            Array.Copy(masterParas, masterNetParaAddr, slaveParas, slaveNetParaAddr, netParaLength);
            Array.Copy(masterLoadedInfo, netLoadBaseAddr, slaveLoadedInfo, slaveNetLoadAddr, loadLength);
            Array.Copy(masterPositionInfo, netPositionBaseAddr, slavePositionInfo, slaveNetPositionAddr, positionLength);
            slaveParas[slaveParaAddr] = (byte)ReduType.Slave;
            return true;
        }

        #endregion

        #region 工具栏按钮

        private void crystalButton_sendToHW_Click(object sender, EventArgs e)
        {
            // Demo mode stops the send before any request is created.
            if (_isDemoMode)
            {
                Form_LEDScreenConfig.ShowDemoModeMsg();
                return;
            }
            string strText = string.Empty;
            if (_reduInfoBinding.Count == 0)
            {
                if (!CustomTransform.GetLanguageString("NoReduRowsInfo", _hsLangTable, out strText))
                {
                    strText = "冗余信息设置表中没有行！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strText, "", MessageBoxButtons.OK,
                    MessageBoxIconType.Warning);
                return;
            }

            // Sends a master-flag request for each port of the card type, with a Delay between
            // them. None of these requests has a completion callback.
            int count = (byte)CustomTransform.GetPortNumber(_hwCardType);
            for (int i = 0; i < count; i++)
            {
                SendMasterPortFlag(i);
            }

            // The accessor receives 0-based clones, so the table rows stay 1-based. The result
            // arrives in SendReduInfoCompletedCallBack.
            ReduCofigAccessor accessor = new ReduCofigAccessor(_serverProxy, _selectedPortName);
            List<SenderRedundancyInfo> list = new List<SenderRedundancyInfo>();
            for (int i = 0; i < _reduInfoBinding.Count; i++)
            {
                SenderRedundancyInfo info = (SenderRedundancyInfo)((SenderRedundancyInfo)_reduInfoBinding[i]).Clone();
                ReduInfoReduce(ref info);
                list.Add(info);
            }
            accessor.SendReduInfo(list , SendReduInfoCompletedCallBack);
            
            // 发送配置中
            strText = string.Empty;
            if (!CustomTransform.GetLanguageString("OnSettingRedu", _hsLangTable, out strText))
            {
                strText = "正在设置冗余信息，请稍后...";
            }
            // This progress message appears after the send has already started, with this form as
            // its owner.
            CustomMessageBox.ShowCustomMessageBox(this, strText);
        }

        /// <summary>
        /// 发送冗余信息回调
        /// </summary>
        /// <param name="res"></param>
        private void SendReduInfoCompletedCallBack(WriteConfigRes res)
        {
            string strMsg = string.Empty;
            // A failure leaves the table and outward list unchanged. Success rebuilds the outward
            // list from the table, notifies the owner and sets the sent flag.
            if (res != WriteConfigRes.NoError)
            {
                if (!CustomTransform.GetLanguageString("SendReduParasError", _hsLangTable, out strMsg))
                {
                    strMsg = "发送冗余信息失败！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strMsg, "", MessageBoxButtons.OK,
                    MessageBoxIconType.Warning);
                CloseProcessForm();
            }
            else
            {
                if (!CustomTransform.GetLanguageString("SetReduInfoSuccessful", _hsLangTable, out strMsg))
                {
                    strMsg = "设置冗余信息成功!";
                }
                _senderReduInfoList.Clear();
                for (int i = 0; i < _reduInfoBinding.Count; i++)
                {
                    SenderRedundancyInfo info = (SenderRedundancyInfo)
                        ((SenderRedundancyInfo)_reduInfoBinding[i]).Clone();
                    ReduInfoReduce(ref info);
                    _senderReduInfoList.Add(info);
                }

                OnReduInformationChange(this, EventArgs.Empty);
                _isSentReduInfo = true;
                CloseProcessForm();

                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, strMsg, "", MessageBoxButtons.OK,
                   MessageBoxIconType.Information);
            }
        }

        /// <summary>
        /// Sends one SetMasterOrSlave request to address 0xff for a single port. No callback is
        /// given, so RequestComplete does not receive this reply despite the
        /// WriteMasterFlagComplete tag.
        /// </summary>
        private void SendMasterPortFlag(int portIndex)
        {
            // 设置主从状态
            PackageRequestWriteData reqSet = TGProtocolParser.SetMasterOrSlave(_selectedPortName
                , 0xff, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, _writeMasterFlagComplete, false,
                portIndex, true, null, null);
            _serverProxy.SendRequestWriteData(reqSet);
            CustomTransform.Delay(10, 1);
        }

        /// <summary>
        /// Every flag byte is Slave when isMaster is false and isSetConfig is true, and Master
        /// otherwise. This request covers the first four ports; the rest travel in UserToken for
        /// later stages in RequestComplete.
        /// </summary>
        private void SendMasterPortFlag(bool isMaster, bool isSetConfig)
        {
            // 获取端口数目
            int cout = CustomTransform.GetPortNumber(HWCardType);

            // 设置主从状态
            string strTag = _writeMasterFlagComplete;
            byte[] data = new byte[4];
            for (int i = 0; i < data.Length; i++)
            {
                if (!isMaster && (isSetConfig == true))
                {
                    data[i] = (byte)(ReduType.Slave);
                }
                else
                {
                    data[i] = (byte)(ReduType.Master);
                }
            }
            PackageRequestWriteData reqRead = TGProtocolParser.SetMasterOrSlave(_selectedPortName
                , 0xff, 5000, strTag, false, data, null, CompleteRequestDealing);
            // 4~8口额外进行设置
            if (cout > 4 && cout < 9)
            {
                // For 5 to 8 ports, the token has 4 bytes, but only cout - 4 of them are filled;
                // the rest stay 0, the Master value. With 5 ports, only byte 0 is set.
                byte[] restData = new byte[4];
                for (int i = 0; i < (cout - 4); i++)
                {
                    if (!isMaster && (isSetConfig == true))
                    {
                        restData[i] = (byte)(ReduType.Slave);
                    }
                    else
                    {
                        restData[i] = (byte)(ReduType.Master);
                    }
                }
                reqRead.UserToken = restData;
            }
            else if (cout > 8)  //9~16口，需要剩余端口的配置信息
            {
                // For more than 8 ports, the token holds one byte for each port beyond the fourth.
                // RequestComplete sends the first 4 of them, then the remainder.
                byte[] restData = new byte[cout - 4];
                for (int i = 0; i < (cout - 4); i++)
                {
                    if (!isMaster && (isSetConfig == true))
                    {
                        restData[i] = (byte)(ReduType.Slave);
                    }
                    else
                    {
                        restData[i] = (byte)(ReduType.Master);
                    }
                }
                reqRead.UserToken = restData;
            }
            _serverProxy.SendRequestWriteData(reqRead);
        }
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Holds the designer components that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label_CurrentSerilPort;
        private Nova.Control.ComboBoxWithTooltip comboBox_SerilPort;
        private System.Windows.Forms.Panel panel_SetRudCfg;
        private Nova.Control.CrystalButton crystalButton_sendToHW;
        private Nova.Control.CrystalButton crystalButton_addRedu;
        private Nova.Control.CrystalButton crystalButton_editRedu;
        private Nova.Control.CrystalButton crystalButton_refresh;
        private Nova.Control.CrystalButton crystalButton_deleteRedu;
        private System.Windows.Forms.CheckBox checkBox_BackUp;
        private System.Windows.Forms.CheckBox checkBox_Master;
        private System.Windows.Forms.Label label_ProRud;
        /// <summary>
        /// Handlers read _reduInfoBinding at row.Index, so the grid rows and the binding items must
        /// stay in the same order.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView_reduInfo;
        private System.Windows.Forms.Panel panel_header;
        private System.Windows.Forms.Label label_slaveDevice;
        private System.Windows.Forms.Label label_master;
        /// <summary>
        /// A designer BindingSource that is a separate instance from _reduInfoBinding.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid is read-only with whole-row selection, and users cannot add or
        /// delete rows, so changes come only from the buttons. The check boxes get no event
        /// handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_CurrentSerilPort = new System.Windows.Forms.Label();
            this.comboBox_SerilPort = new Nova.Control.ComboBoxWithTooltip();
            this.panel_SetRudCfg = new System.Windows.Forms.Panel();
            this.crystalButton_sendToHW = new Nova.Control.CrystalButton();
            this.crystalButton_addRedu = new Nova.Control.CrystalButton();
            this.crystalButton_editRedu = new Nova.Control.CrystalButton();
            this.crystalButton_refresh = new Nova.Control.CrystalButton();
            this.crystalButton_deleteRedu = new Nova.Control.CrystalButton();
            this.checkBox_BackUp = new System.Windows.Forms.CheckBox();
            this.checkBox_Master = new System.Windows.Forms.CheckBox();
            this.label_ProRud = new System.Windows.Forms.Label();
            this.dataGridView_reduInfo = new System.Windows.Forms.DataGridView();
            this.panel_header = new System.Windows.Forms.Panel();
            this.label_slaveDevice = new System.Windows.Forms.Label();
            this.label_master = new System.Windows.Forms.Label();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel_SetRudCfg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_reduInfo)).BeginInit();
            this.panel_header.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // label_CurrentSerilPort
            // 
            this.label_CurrentSerilPort.AutoEllipsis = true;
            this.label_CurrentSerilPort.Location = new System.Drawing.Point(23, 24);
            this.label_CurrentSerilPort.Name = "label_CurrentSerilPort";
            this.label_CurrentSerilPort.Size = new System.Drawing.Size(155, 20);
            this.label_CurrentSerilPort.TabIndex = 30;
            this.label_CurrentSerilPort.Text = "当前操作串口：";
            // 
            // comboBox_SerilPort
            // 
            this.comboBox_SerilPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SerilPort.FormattingEnabled = true;
            this.comboBox_SerilPort.Location = new System.Drawing.Point(22, 47);
            this.comboBox_SerilPort.Name = "comboBox_SerilPort";
            this.comboBox_SerilPort.Size = new System.Drawing.Size(258, 20);
            this.comboBox_SerilPort.TabIndex = 29;
            // 
            // panel_SetRudCfg
            // 
            this.panel_SetRudCfg.Controls.Add(this.crystalButton_sendToHW);
            this.panel_SetRudCfg.Controls.Add(this.crystalButton_addRedu);
            this.panel_SetRudCfg.Controls.Add(this.crystalButton_editRedu);
            this.panel_SetRudCfg.Controls.Add(this.crystalButton_refresh);
            this.panel_SetRudCfg.Controls.Add(this.crystalButton_deleteRedu);
            this.panel_SetRudCfg.Location = new System.Drawing.Point(25, 379);
            this.panel_SetRudCfg.Name = "panel_SetRudCfg";
            this.panel_SetRudCfg.Size = new System.Drawing.Size(628, 36);
            this.panel_SetRudCfg.TabIndex = 4;
            // 
            // crystalButton_sendToHW
            // 
            this.crystalButton_sendToHW.AutoEllipsis = true;
            this.crystalButton_sendToHW.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_sendToHW.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_sendToHW.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_sendToHW.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_sendToHW.ButtonCornorRadius = 5;
            this.crystalButton_sendToHW.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_sendToHW.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_sendToHW.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_sendToHW.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_sendToHW.IsButtonFoucs = false;
            this.crystalButton_sendToHW.Location = new System.Drawing.Point(109, 3);
            this.crystalButton_sendToHW.Name = "crystalButton_sendToHW";
            this.crystalButton_sendToHW.Size = new System.Drawing.Size(90, 28);
            this.crystalButton_sendToHW.TabIndex = 8;
            this.crystalButton_sendToHW.Text = "发送";
            this.crystalButton_sendToHW.Transparency = 50;
            this.crystalButton_sendToHW.UseVisualStyleBackColor = false;
            this.crystalButton_sendToHW.Click += new System.EventHandler(this.crystalButton_sendToHW_Click);
            // 
            // crystalButton_addRedu
            // 
            this.crystalButton_addRedu.AutoEllipsis = true;
            this.crystalButton_addRedu.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_addRedu.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_addRedu.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_addRedu.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_addRedu.ButtonCornorRadius = 5;
            this.crystalButton_addRedu.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_addRedu.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_addRedu.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_addRedu.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_addRedu.IsButtonFoucs = false;
            this.crystalButton_addRedu.Location = new System.Drawing.Point(394, 3);
            this.crystalButton_addRedu.Name = "crystalButton_addRedu";
            this.crystalButton_addRedu.Size = new System.Drawing.Size(65, 28);
            this.crystalButton_addRedu.TabIndex = 9;
            this.crystalButton_addRedu.Text = "新增";
            this.crystalButton_addRedu.Transparency = 50;
            this.crystalButton_addRedu.UseVisualStyleBackColor = false;
            this.crystalButton_addRedu.Click += new System.EventHandler(this.crystalButton_addRedu_Click);
            // 
            // crystalButton_editRedu
            // 
            this.crystalButton_editRedu.AutoEllipsis = true;
            this.crystalButton_editRedu.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_editRedu.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_editRedu.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_editRedu.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_editRedu.ButtonCornorRadius = 5;
            this.crystalButton_editRedu.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_editRedu.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_editRedu.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_editRedu.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_editRedu.IsButtonFoucs = false;
            this.crystalButton_editRedu.Location = new System.Drawing.Point(471, 3);
            this.crystalButton_editRedu.Name = "crystalButton_editRedu";
            this.crystalButton_editRedu.Size = new System.Drawing.Size(65, 28);
            this.crystalButton_editRedu.TabIndex = 10;
            this.crystalButton_editRedu.Text = "编辑";
            this.crystalButton_editRedu.Transparency = 50;
            this.crystalButton_editRedu.UseVisualStyleBackColor = false;
            this.crystalButton_editRedu.Click += new System.EventHandler(this.crystalButton_editRedu_Click);
            // 
            // crystalButton_refresh
            // 
            this.crystalButton_refresh.AutoEllipsis = true;
            this.crystalButton_refresh.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_refresh.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_refresh.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_refresh.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_refresh.ButtonCornorRadius = 5;
            this.crystalButton_refresh.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_refresh.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_refresh.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_refresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_refresh.IsButtonFoucs = false;
            this.crystalButton_refresh.Location = new System.Drawing.Point(9, 3);
            this.crystalButton_refresh.Name = "crystalButton_refresh";
            this.crystalButton_refresh.Size = new System.Drawing.Size(90, 28);
            this.crystalButton_refresh.TabIndex = 7;
            this.crystalButton_refresh.Text = "刷新";
            this.crystalButton_refresh.Transparency = 50;
            this.crystalButton_refresh.UseVisualStyleBackColor = false;
            this.crystalButton_refresh.Click += new System.EventHandler(this.crystalButton_refresh_Click);
            // 
            // crystalButton_deleteRedu
            // 
            this.crystalButton_deleteRedu.AutoEllipsis = true;
            this.crystalButton_deleteRedu.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_deleteRedu.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_deleteRedu.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_deleteRedu.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_deleteRedu.ButtonCornorRadius = 5;
            this.crystalButton_deleteRedu.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_deleteRedu.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_deleteRedu.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_deleteRedu.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_deleteRedu.IsButtonFoucs = false;
            this.crystalButton_deleteRedu.Location = new System.Drawing.Point(548, 3);
            this.crystalButton_deleteRedu.Name = "crystalButton_deleteRedu";
            this.crystalButton_deleteRedu.Size = new System.Drawing.Size(65, 28);
            this.crystalButton_deleteRedu.TabIndex = 11;
            this.crystalButton_deleteRedu.Text = "删除";
            this.crystalButton_deleteRedu.Transparency = 50;
            this.crystalButton_deleteRedu.UseVisualStyleBackColor = false;
            this.crystalButton_deleteRedu.Click += new System.EventHandler(this.crystalButton_deleteRedu_Click);
            // 
            // checkBox_BackUp
            // 
            this.checkBox_BackUp.AutoEllipsis = true;
            this.checkBox_BackUp.Location = new System.Drawing.Point(347, 92);
            this.checkBox_BackUp.Name = "checkBox_BackUp";
            this.checkBox_BackUp.Size = new System.Drawing.Size(125, 20);
            this.checkBox_BackUp.TabIndex = 14;
            this.checkBox_BackUp.Text = "设置为从设备";
            this.checkBox_BackUp.UseVisualStyleBackColor = true;
            // 
            // checkBox_Master
            // 
            this.checkBox_Master.AutoEllipsis = true;
            this.checkBox_Master.Location = new System.Drawing.Point(169, 92);
            this.checkBox_Master.Name = "checkBox_Master";
            this.checkBox_Master.Size = new System.Drawing.Size(125, 20);
            this.checkBox_Master.TabIndex = 13;
            this.checkBox_Master.Tag = "";
            this.checkBox_Master.Text = "设置为主设备";
            this.checkBox_Master.UseVisualStyleBackColor = true;
            // 
            // label_ProRud
            // 
            this.label_ProRud.AutoEllipsis = true;
            this.label_ProRud.Location = new System.Drawing.Point(36, 92);
            this.label_ProRud.Name = "label_ProRud";
            this.label_ProRud.Size = new System.Drawing.Size(127, 22);
            this.label_ProRud.TabIndex = 12;
            this.label_ProRud.Text = "设置当前设备:";
            this.label_ProRud.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dataGridView_reduInfo
            // 
            this.dataGridView_reduInfo.AllowUserToAddRows = false;
            this.dataGridView_reduInfo.AllowUserToDeleteRows = false;
            this.dataGridView_reduInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_reduInfo.Location = new System.Drawing.Point(24, 154);
            this.dataGridView_reduInfo.Name = "dataGridView_reduInfo";
            this.dataGridView_reduInfo.ReadOnly = true;
            this.dataGridView_reduInfo.RowTemplate.Height = 23;
            this.dataGridView_reduInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_reduInfo.Size = new System.Drawing.Size(629, 219);
            this.dataGridView_reduInfo.TabIndex = 1;
            this.dataGridView_reduInfo.TabStop = false;
            // 
            // panel_header
            // 
            this.panel_header.Controls.Add(this.label_slaveDevice);
            this.panel_header.Controls.Add(this.label_master);
            this.panel_header.Location = new System.Drawing.Point(24, 122);
            this.panel_header.Name = "panel_header";
            this.panel_header.Size = new System.Drawing.Size(629, 32);
            this.panel_header.TabIndex = 2;
            // 
            // label_slaveDevice
            // 
            this.label_slaveDevice.AutoEllipsis = true;
            this.label_slaveDevice.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_slaveDevice.Location = new System.Drawing.Point(319, 3);
            this.label_slaveDevice.Name = "label_slaveDevice";
            this.label_slaveDevice.Size = new System.Drawing.Size(248, 26);
            this.label_slaveDevice.TabIndex = 1;
            this.label_slaveDevice.Text = "从设备";
            this.label_slaveDevice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_master
            // 
            this.label_master.AutoEllipsis = true;
            this.label_master.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_master.Location = new System.Drawing.Point(28, 3);
            this.label_master.Name = "label_master";
            this.label_master.Size = new System.Drawing.Size(254, 26);
            this.label_master.TabIndex = 0;
            this.label_master.Text = "主设备";
            this.label_master.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Form_SetMasterOrSlaveState
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(677, 430);
            this.Controls.Add(this.panel_SetRudCfg);
            this.Controls.Add(this.label_CurrentSerilPort);
            this.Controls.Add(this.checkBox_BackUp);
            this.Controls.Add(this.comboBox_SerilPort);
            this.Controls.Add(this.checkBox_Master);
            this.Controls.Add(this.label_ProRud);
            this.Controls.Add(this.panel_header);
            this.Controls.Add(this.dataGridView_reduInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_SetMasterOrSlaveState";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "冗余设置";
            this.panel_SetRudCfg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_reduInfo)).EndInit();
            this.panel_header.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region 发送从机参数结构

        /// <summary>
        /// 发送卡参数结构
        /// </summary>
        private class SenderHWInfo
        {
            /// <summary>
            /// A sender's 0x100-byte parameter block, in which CopyPortInfo sets the per-port
            /// redundancy and net-parameter bytes.
            /// </summary>
            public byte[] ParametsInfo;
            /// <summary>
            /// A sender's 0x101-byte loaded-info block with 32 bytes per port. SetSlaveInfo treats
            /// null as "slave buffers not created yet".
            /// </summary>
            public byte[] LoadedInfo;
            /// <summary>
            /// A sender's 0x4000-byte position block with 4096 bytes per port.
            /// </summary>
            public byte[] PositionInfo;
        }
        #endregion

        #region 类型声明

        /// <summary>
        /// 读取硬件信息结果回调委托
        /// </summary>
        private delegate void ReadSoftwareInfoCompeleteDele(object sender, CommonInfoCompeleteArgs args);

        /// <summary>
        /// 冗余类型
        /// </summary>
        private enum ReduType : int
        {
            /// <summary>
            /// Value 0 marks a master port. A freshly allocated flag byte already holds it, so
            /// unfilled token bytes read as Master.
            /// </summary>
            Master = 0,
            /// <summary>
            /// Value 128 marks a slave port and fits in a byte, so the casts used when building
            /// flag data keep it intact.
            /// </summary>
            Slave = 128,
        }
        #endregion
    }
}
