/*
 * Lets a user set twelve bytes bit by bit with 0/1 spinners, arranged as two groups of red, green
 * and blue high/low pairs, see each byte in hex, and send either group as an 11-byte
 * SetConfigRegister packet through an ILCTServerBaseProxy. Setting AllCommPortLedDisplayDic fills
 * the port combo from the proxy's equipment table and, when any controller matches, selects the
 * first entry, which sets _selectedPortName. The send handlers read that name, the address choice
 * and _scanBDProp. A send returns at once, and the completion handler passed with the packet goes
 * through CompleteRequestDealing, which moves to the UI thread and hands the result to
 * RequestComplete to show a message. A working send needs the three-argument constructor and a
 * registered proxy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Nova.IO.Port;
using Nova.Monitoring.Common;
using Nova.LCT.Message.Client;
using Nova.LCT.GigabitSystem.Common;
using Nova.Message.Common;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Message.Common;
using Nova.Control;
using TrackBar = Nova.Control.TrackBar;
using Nova.Windows.Forms;

namespace Nova.GigabitController
{
    /// <summary>
    /// Holds the connection, port name and receiving-card properties that the two send handlers
    /// read; every other piece of state lives in the designer controls themselves.
    /// </summary>
    public class FrmDebuger : Form
    {
        #region 构造函数

        /// <summary>
        /// Only builds the controls; _selectedPortName stays string.Empty until a combo selection
        /// sets it.
        /// </summary>
        public FrmDebuger()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The send handlers need a registered serverProxy and then dereference scanBoardProp. With
        /// the parameterless constructor both stay null, so a send stops at the connection check.
        /// </summary>
        public FrmDebuger(ILCTServerBaseProxy serverProxy, string selectedPortName, ScanBoardProperty scanBoardProp)
        {
            // InitializeComponent runs first so every control exists; the three assignments below
            // touch no control.
            InitializeComponent();

            // This value holds only until a port is selected in the combo box, which then
            // overwrites it.
            _selectedPortName = selectedPortName;
            // The proxy is kept as given; Dispose below neither disposes nor unregisters it.
            _serverProxy = serverProxy;
            // Only DriverChipType is read from this object, and only at send time, so the value
            // used is whatever it holds when a button is clicked.
            _scanBDProp = scanBoardProp;
        }

        #endregion 构造函数

        #region 公有属性
        /// <summary>
        /// 设置屏体列表
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic
        {
            // Returns whatever was last set, including null; nothing else in this form reads the
            // dictionary.
            get { return _allCommPortLedDisplayDic; }
            set
            {
                // Each time this is set, the combo list is rebuilt from the proxy's equipment
                // table rather than from this value. With no proxy, the list is left as it was.
                _allCommPortLedDisplayDic = value;

                if (_serverProxy != null)
                {
                    string[] keys = new string[_serverProxy.EquipmentTable.Keys.Count];
                    // Clearing before refilling makes each set replace the list rather than append
                    // to it, so repeated sets never duplicate a port.
                    comboBox_SerilPort.Items.Clear();
                    // The equipment table is read under the proxy's lock object, which is held
                    // until every key has been checked.
                    lock (_serverProxy.EquimentObject)
                    {
                        // Copying the keys into an array lets the loop walk them by index while
                        // each entry is read back by key below.
                        _serverProxy.EquipmentTable.Keys.CopyTo(keys, 0);
                        for (int i = 0; i < keys.Length; i++)
                        {
                            // The entry is looked up by its key to reach ModuleID, which decides
                            // whether the key is listed.
                            EquipmentInfo equInfo = _serverProxy.EquipmentTable[keys[i]];
                            // Only system controllers are offered; all other equipment stays off
                            // the list.
                            if (CustomTransform.IsSystemController((int)equInfo.ModuleID))
                            {
                                // The key itself becomes the item text, so the combo's Text, and
                                // later _selectedPortName, is exactly a key of the equipment
                                // table.
                                comboBox_SerilPort.Items.Add(keys[i]);
                            }
                        }
                    }
                    // With no matching controller the box stays empty, and _selectedPortName keeps
                    // its earlier value.
                    if (comboBox_SerilPort.Items.Count > 0)
                    {
                        // Selecting index 0 raises SelectedIndexChanged, so the first listed
                        // controller replaces any port name passed to the constructor.
                        comboBox_SerilPort.SelectedIndex = 0;
                    }
                }
            }
        }
        #endregion 公有属性

        #region 私有成员变量
        /// <summary>
        /// 当前连接客户端
        /// </summary>
        private ILCTServerBaseProxy _serverProxy = null;

        /// <summary>
        /// 当前所选接口
        /// </summary>
        private string _selectedPortName = string.Empty;

        /// <summary>
        /// 根据接收卡型号获取接收卡信息
        /// </summary>
        private ScanBoardProperty _scanBDProp = null;
  
        /// <summary>
        /// 所有端口对应的屏体信息(已经匹配)<PortName, <ILEDDisplayInfo>>
        /// </summary>
        private Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic = null;
        #endregion

        #region 公共方法
        #endregion 公共方法

        #region 事件处理、回调
        //其他用户请求
        private void BeginRequestDealing(object sender, BeginPackageRequestEventArgs e)
        {
            //收到包请求,监测客户端确认包不在这里处理
        }

        /// <summary>
        ///  在回调中的任何线程中将控制传回UI线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            // 将控制返回到创建控件的线程。
            if (this.InvokeRequired)
            {
                // Invoke is synchronous. The calling thread waits until RequestComplete has
                // returned on the UI thread, including any modal message box it opens.
                CompletePackageRequestEventHandler tempCallback = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                // The same sender and e are forwarded, so on the UI thread the else branch sees
                // the original request object.
                this.Invoke(tempCallback, new object[] { sender, e });
            }
            else
            {
                // e must be a RecvedPackageRequestEventArgs; any other subtype throws
                // InvalidCastException here.
                string strTag = ((RecvedPackageRequestEventArgs)e).Request.Tag;
                // AckCode is cast to AckResults so RequestComplete can compare it with
                // AckResults.ACK alongside the other two results.
                RequestComplete(((RecvedPackageRequestEventArgs)e).Request.PackResult, ((RecvedPackageRequestEventArgs)e).Request.CommResult, (AckResults)((RecvedPackageRequestEventArgs)e).Request.AckCode, strTag, ((RecvedPackageRequestEventArgs)e).Request);
            }
        }

        /// <summary>
        /// 响应包请求的完成
        /// </summary>
        /// <param name="packageRes">包结果</param>
        /// <param name="comRes">通讯码结果</param>
        /// <param name="ackType">Ack</param>
        /// <param name="strTag">请求的唯一标识</param>
        private void RequestComplete(PackageResults packageRes, CommResults comRes, AckResults ackType, string strTag, PackageBase pack)
        {
            // str is set only inside the tag checks; a result whose tag is not "SetConfigRegister"
            // shows nothing in either branch.
            string str = string.Empty;
           
            // Success needs all three of ACK, communication OK and package OK. Any other
            // combination shows the failure message.
            if (ackType == AckResults.ACK && comRes == CommResults.OK && packageRes == PackageResults.OK)
            {
                //设置配置寄存器
                if (strTag == "SetConfigRegister")
                {
                    // Both send buttons use this tag, so the same success box appears whichever
                    // colour group was sent.
                    str = "发送成功！";
                    CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.OK, MessageBoxIconType.Correct);
                }
         
            }
            //错误返回
            else
            {
                //设置配置寄存器
                if (strTag == "SetConfigRegister")
                {
                    
                    str = "发送失败！";
                    CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                }

            }

        }

        /// <summary>
        /// 根据物理地址按钮改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton_sendScanBDSelect_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so it runs twice per switch. It reads the
            // checked state rather than the sender, which keeps the outcome the same. The address
            // box starts hidden to match the default "send to all" choice.
            if (radioButton_sendScanBDAll.Checked)
            {
                // Hiding the box keeps the spinner values; they are simply ignored, because the
                // send handlers test radioButton_sendToSpecial rather than visibility.
                groupBox_address.Visible = false;
            }
            else
            {
                groupBox_address.Visible = true;
            }
        }

        /// <summary>
        /// 发送芯片配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_SendChipCfg_Click(object sender, EventArgs e)
        {
            // This stops before the packet is built when there is no proxy or it is not
            // registered, and shows an error box instead.
            if (_serverProxy == null || !_serverProxy.IsRegisted)//与服务的连接没有
            {
                string str = "服务没有连接!";
                CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                // Returning here means no packet is built and no completion handler is registered,
                // so RequestComplete will not run for this click.
                return;
            } 

            // These all-ones address values are what goes out when "send to all" is checked.
            byte senderIndex = 0xff;
            byte port = 0xff;
            // scanBd is 16 bits wide, so its all-ones value is 0xffff rather than 0xff.
            ushort scanBd = 0xffff;
            if (radioButton_sendToSpecial.Checked)// 如果选择发送到指定地址，则需按照所选地址赋值
            {
                // These casts do not truncate, because the designer limits sender and port to
                // 0–255 and the receiving card to 0–65535.
                senderIndex = (byte)numericUpDown_sender.Value;
                // Example: sender 1, port 2, card 300 go out as byte 1, byte 2 and ushort 300;
                // with "send to all" the spinners are not read at all.
                port = (byte)numericUpDown_port.Value;
                scanBd = (ushort)numericUpDown_scanBD.Value;
            }

            // Packet layout: [0] driver chip type, [1] 0, [2] 0xff, [3]/[4] red low/high, [5]/[6]
            // green low/high, [7]/[8] blue low/high, [9]/[10] red low/high again.
            byte[] cfgBuffer = new byte[11];

            // This is dereferenced without a check, so _scanBDProp must come from the
            // three-argument constructor.
            cfgBuffer[0] = (byte)_scanBDProp.StandardLedModuleProp.DriverChipType;
            // Bytes 1 and 2 are fixed at 0 and 0xff whatever the spinners hold.
            cfgBuffer[1] = 0;
            cfgBuffer[2] = 0xff;
            // In each colour pair the low byte is placed before the high byte: red low at 3, red
            // high at 4.
            cfgBuffer[3] = GetRedLow();
            cfgBuffer[4] = GetRedHigh();
            cfgBuffer[5] = GetGreenLow();
            cfgBuffer[6] = GetGreenHigh();
            cfgBuffer[7] = GetBlueLow();
            cfgBuffer[8] = GetBlueHigh();
            // Bytes 9 and 10 repeat the red pair, so they always equal bytes 3 and 4.
            cfgBuffer[9] = cfgBuffer[3];
            cfgBuffer[10] = cfgBuffer[4];

            // The tag must stay "SetConfigRegister", because RequestComplete matches on it to show
            // the result.
            PackageRequestWriteData readCardStatus = TGProtocolParser.SetConfigRegister(_selectedPortName, senderIndex, port, scanBd, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "SetConfigRegister", false, cfgBuffer, new BeginPackageRequestEventHandler(BeginRequestDealing), new CompletePackageRequestEventHandler(CompleteRequestDealing));
            // This returns without waiting; the outcome arrives later through
            // CompleteRequestDealing, possibly on another thread.
            _serverProxy.SendRequestWriteData(readCardStatus);

        }

        /// <summary>
        /// This builds the same packet layout as the first button, from the RS/GS/BS spinners, and
        /// sends it through SetConfigRegisterWrite3 with the same tag.
        /// </summary>
        private void crystalButton_SendChipCfgSecond_Click(object sender, EventArgs e)
        {
            // The second-group handler repeats the connection check, so either button can be used
            // first or on its own.
            if (_serverProxy == null || !_serverProxy.IsRegisted)//与服务的连接没有
            {
                string str = "服务没有连接!";
                CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                return;
            }

            // The same broadcast defaults apply as for the first button, replaced only when
            // radioButton_sendToSpecial is checked.
            byte senderIndex = 0xff;
            byte port = 0xff;
            ushort scanBd = 0xffff;
            if (radioButton_sendToSpecial.Checked)// 如果选择发送到指定地址，则需按照所选地址赋值
            {
                senderIndex = (byte)numericUpDown_sender.Value;
                port = (byte)numericUpDown_port.Value;
                scanBd = (ushort)numericUpDown_scanBD.Value;
            }

            byte[] cfgBuffer = new byte[11];

            // Byte 0 is the same driver chip type as in the first packet; only the colour bytes
            // and the protocol call differ.
            cfgBuffer[0] = (byte)_scanBDProp.StandardLedModuleProp.DriverChipType;
            cfgBuffer[1] = 0;
            cfgBuffer[2] = 0xff;
            // Bytes 3 to 8 come from the RS, GS and BS spinners instead of the R, G and B ones,
            // keeping the low-then-high order.
            cfgBuffer[3] = GetRedSLow();
            cfgBuffer[4] = GetRedSHigh();
            cfgBuffer[5] = GetGreenSLow();
            cfgBuffer[6] = GetGreenSHigh();
            cfgBuffer[7] = GetBlueSLow();
            cfgBuffer[8] = GetBlueSHigh();
            // Bytes 9 and 10 mirror this packet's own red pair, so they match the RS values, not
            // the first group's.
            cfgBuffer[9] = cfgBuffer[3];
            cfgBuffer[10] = cfgBuffer[4];

            // With the tag equal to the first button's, RequestComplete cannot tell which group a
            // result belongs to; both show the same message.
            PackageRequestWriteData readCardStatus = TGProtocolParser.SetConfigRegisterWrite3(_selectedPortName, senderIndex, port, scanBd, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "SetConfigRegister", false, cfgBuffer, new BeginPackageRequestEventHandler(BeginRequestDealing), new CompletePackageRequestEventHandler(CompleteRequestDealing));
            // Returns at once; the result later reaches RequestComplete through
            // CompleteRequestDealing.
            _serverProxy.SendRequestWriteData(readCardStatus);

        }

        /// <summary>
        /// Each spinner has Maximum 1 and Minimum 0, so it supplies one bit, shifted to the index
        /// in its name. Example: low7=1, low2=1 and low0=1 give 128+4+1 = 133 = 0x85. The sum tops
        /// out at 255, so the byte cast never wraps. The other eleven getters follow the same rule.
        /// </summary>
        private Byte GetRedLow()
        {
            // Each Value is a decimal cast to byte, giving 0 or 1; shifting promotes it to int, so
            // the whole sum is an int before the final byte cast.
            return (byte)(((byte)numericUpDownR_low7.Value << 7) + ((byte)numericUpDownR_low6.Value << 6) + ((byte)numericUpDownR_low5.Value << 5) + ((byte)numericUpDownR_low4.Value << 4) +
                ((byte)numericUpDownR_low3.Value << 3) + ((byte)numericUpDownR_low2.Value << 2) + ((byte)numericUpDownR_low1.Value << 1) + (byte)numericUpDownR_low0.Value);

        }

        /// <summary>
        /// This is the high byte of the red pair. It goes to cfgBuffer[4] and, repeated, to
        /// cfgBuffer[10].
        /// </summary>
        private Byte GetRedHigh()
        {
            // Example: high7=1 and high0=1 give 128+1 = 129, which the label handler shows as "=
            // 0x81".
            return (byte)(((byte)numericUpDownR_high7.Value << 7) + ((byte)numericUpDownR_high6.Value << 6) + ((byte)numericUpDownR_high5.Value << 5) + ((byte)numericUpDownR_high4.Value << 4) +
                 ((byte)numericUpDownR_high3.Value << 3) + ((byte)numericUpDownR_high2.Value << 2) + ((byte)numericUpDownR_high1.Value << 1) + (byte)numericUpDownR_high0.Value);

        }

        /// <summary>
        /// Built from the G_low spinners; the result fills cfgBuffer[5] of the first packet.
        /// </summary>
        private Byte GetGreenLow()
        {
            return (byte)(((byte)numericUpDownG_low7.Value << 7) + ((byte)numericUpDownG_low6.Value << 6) + ((byte)numericUpDownG_low5.Value << 5) + ((byte)numericUpDownG_low4.Value << 4) +
                 ((byte)numericUpDownG_low3.Value << 3) + ((byte)numericUpDownG_low2.Value << 2) + ((byte)numericUpDownG_low1.Value << 1) + (byte)numericUpDownG_low0.Value);

        }

        /// <summary>
        /// Built from the G_high spinners; the result fills cfgBuffer[6] of the first packet.
        /// </summary>
        private Byte GetGreenHigh()
        {
            return (byte)(((byte)numericUpDownG_high7.Value << 7) + ((byte)numericUpDownG_high6.Value << 6) + ((byte)numericUpDownG_high5.Value << 5) + ((byte)numericUpDownG_high4.Value << 4) +
                 ((byte)numericUpDownG_high3.Value << 3) + ((byte)numericUpDownG_high2.Value << 2) + ((byte)numericUpDownG_high1.Value << 1) + (byte)numericUpDownG_high0.Value);

        }

        /// <summary>
        /// Built from the B_low spinners; the result fills cfgBuffer[7] of the first packet.
        /// </summary>
        private Byte GetBlueLow()
        {
            return (byte)(((byte)numericUpDownB_low7.Value << 7) + ((byte)numericUpDownB_low6.Value << 6) + ((byte)numericUpDownB_low5.Value << 5) + ((byte)numericUpDownB_low4.Value << 4) +
                 ((byte)numericUpDownB_low3.Value << 3) + ((byte)numericUpDownB_low2.Value << 2) + ((byte)numericUpDownB_low1.Value << 1) + (byte)numericUpDownB_low0.Value);

        }

        /// <summary>
        /// Built from the B_high spinners; the result fills cfgBuffer[8] of the first packet.
        /// </summary>
        private Byte GetBlueHigh()
        {
            return (byte)(((byte)numericUpDownB_high7.Value << 7) + ((byte)numericUpDownB_high6.Value << 6) + ((byte)numericUpDownB_high5.Value << 5) + ((byte)numericUpDownB_high4.Value << 4) +
                 ((byte)numericUpDownB_high3.Value << 3) + ((byte)numericUpDownB_high2.Value << 2) + ((byte)numericUpDownB_high1.Value << 1) + (byte)numericUpDownB_high0.Value);

        }

        /// <summary>
        /// This is the second-group counterpart. Its result goes to cfgBuffer[3] and is repeated in
        /// cfgBuffer[9].
        /// </summary>
        private Byte GetRedSLow()
        {
            return (byte)(((byte)numericUpDownRS_low7.Value << 7) + ((byte)numericUpDownRS_low6.Value << 6) + ((byte)numericUpDownRS_low5.Value << 5) + ((byte)numericUpDownRS_low4.Value << 4) +
                ((byte)numericUpDownRS_low3.Value << 3) + ((byte)numericUpDownRS_low2.Value << 2) + ((byte)numericUpDownRS_low1.Value << 1) + (byte)numericUpDownRS_low0.Value);

        }

        /// <summary>
        /// High byte of the second red pair; it fills cfgBuffer[4] and, repeated, cfgBuffer[10] of
        /// the second packet.
        /// </summary>
        private Byte GetRedSHigh()
        {
            return (byte)(((byte)numericUpDownRS_high7.Value << 7) + ((byte)numericUpDownRS_high6.Value << 6) + ((byte)numericUpDownRS_high5.Value << 5) + ((byte)numericUpDownRS_high4.Value << 4) +
                 ((byte)numericUpDownRS_high3.Value << 3) + ((byte)numericUpDownRS_high2.Value << 2) + ((byte)numericUpDownRS_high1.Value << 1) + (byte)numericUpDownRS_high0.Value);

        }

        /// <summary>
        /// Built from the GS_low spinners; the result fills cfgBuffer[5] of the second packet.
        /// </summary>
        private Byte GetGreenSLow()
        {
            return (byte)(((byte)numericUpDownGS_low7.Value << 7) + ((byte)numericUpDownGS_low6.Value << 6) + ((byte)numericUpDownGS_low5.Value << 5) + ((byte)numericUpDownGS_low4.Value << 4) +
                 ((byte)numericUpDownGS_low3.Value << 3) + ((byte)numericUpDownGS_low2.Value << 2) + ((byte)numericUpDownGS_low1.Value << 1) + (byte)numericUpDownGS_low0.Value);

        }

        /// <summary>
        /// Built from the GS_high spinners; the result fills cfgBuffer[6] of the second packet.
        /// </summary>
        private Byte GetGreenSHigh()
        {
            return (byte)(((byte)numericUpDownGS_high7.Value << 7) + ((byte)numericUpDownGS_high6.Value << 6) + ((byte)numericUpDownGS_high5.Value << 5) + ((byte)numericUpDownGS_high4.Value << 4) +
                 ((byte)numericUpDownGS_high3.Value << 3) + ((byte)numericUpDownGS_high2.Value << 2) + ((byte)numericUpDownGS_high1.Value << 1) + (byte)numericUpDownGS_high0.Value);

        }

        /// <summary>
        /// Built from the BS_low spinners; the result fills cfgBuffer[7] of the second packet.
        /// </summary>
        private Byte GetBlueSLow()
        {
            return (byte)(((byte)numericUpDownBS_low7.Value << 7) + ((byte)numericUpDownBS_low6.Value << 6) + ((byte)numericUpDownBS_low5.Value << 5) + ((byte)numericUpDownBS_low4.Value << 4) +
                 ((byte)numericUpDownBS_low3.Value << 3) + ((byte)numericUpDownBS_low2.Value << 2) + ((byte)numericUpDownBS_low1.Value << 1) + (byte)numericUpDownBS_low0.Value);

        }

        /// <summary>
        /// Built from the BS_high spinners; the result fills cfgBuffer[8] of the second packet.
        /// </summary>
        private Byte GetBlueSHigh()
        {
            return (byte)(((byte)numericUpDownBS_high7.Value << 7) + ((byte)numericUpDownBS_high6.Value << 6) + ((byte)numericUpDownBS_high5.Value << 5) + ((byte)numericUpDownBS_high4.Value << 4) +
                 ((byte)numericUpDownBS_high3.Value << 3) + ((byte)numericUpDownBS_high2.Value << 2) + ((byte)numericUpDownBS_high1.Value << 1) + (byte)numericUpDownBS_high0.Value);

        }

        /// <summary>
        /// Despite the name, every first-group R, G and B spinner is wired here, and all six labels
        /// are recomputed on any change. The labels start at "= 0x00", which matches the spinners'
        /// starting value of 0.
        /// </summary>
        private void numericUpDownR_high_ValueChanged(object sender, EventArgs e)
        {
            // "x2" gives two lower-case hex digits, so 10 shows as "= 0x0a".
            label_redLowValue.Text ="= 0x" + GetRedLow().ToString("x2");
            // The labels show the same getters the send handler uses, so what is displayed is what
            // the next first-group send puts in bytes 3 to 8.
            label_redHighValue.Text = "= 0x" + GetRedHigh().ToString("x2");
            label_greenLowValue.Text = "= 0x" + GetGreenLow().ToString("x2");
            label_greenHighValue.Text = "= 0x" + GetGreenHigh().ToString("x2");
            label_blueLowValue.Text = "= 0x" + GetBlueLow().ToString("x2");
            label_blueHighValue.Text = "= 0x" + GetBlueHigh().ToString("x2");
        }

        /// <summary>
        /// This is wired to every RS, GS and BS spinner; the first group's labels are never touched
        /// here.
        /// </summary>
        private void numericUpDownSecond_ValueChanged(object sender, EventArgs e)
        {
            // Example: setting only RS_low3 gives 8, so label_redSLowValue reads "= 0x08" while
            // the other five labels are rewritten unchanged.
            label_redSLowValue.Text = "= 0x" + GetRedSLow().ToString("x2");
            label_redSHighValue.Text = "= 0x" + GetRedSHigh().ToString("x2");
            label_greenSLowValue.Text = "= 0x" + GetGreenSLow().ToString("x2");
            label_greenSHighValue.Text = "= 0x" + GetGreenSHigh().ToString("x2");
            label_blueSLowValue.Text = "= 0x" + GetBlueSLow().ToString("x2");
            label_blueSHighValue.Text = "= 0x" + GetBlueSHigh().ToString("x2");
        }
        #endregion

        #region 私有方法
        private void FrmDebuger_Load(object sender, EventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// The combo box is a DropDownList, so Text is always one of the listed keys, and the next
        /// send uses it as the port name.
        /// </summary>
        private void comboBox_SerilPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            _selectedPortName=comboBox_SerilPort.Text;
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container only when disposing is true; base.Dispose then disposes the
        /// form's child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The getters and send handlers rely on the ValueChanged wiring, the Maximum of 1 on each
        /// bit spinner and the address limits set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl_debuger = new System.Windows.Forms.TabControl();
            this.tabPage_chipConfig = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label_blueSHighValue = new System.Windows.Forms.Label();
            this.label_blueSLowValue = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownBS_high7 = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownBS_high6 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_high5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_low0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_high4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_low1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_high3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_low2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_high2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_low3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_high1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_low4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_high0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_low5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_low7 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBS_low6 = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label_greenSHighValue = new System.Windows.Forms.Label();
            this.label_greenSLowValue = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.numericUpDownGS_high7 = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.numericUpDownGS_high6 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_high5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_low0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_high4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_low1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_high3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_low2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_high2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_low3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_high1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_low4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_high0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_low5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_low7 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownGS_low6 = new System.Windows.Forms.NumericUpDown();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label_redSHighValue = new System.Windows.Forms.Label();
            this.label_redSLowValue = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.numericUpDownRS_high7 = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.numericUpDownRS_high6 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_high5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_low0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_high4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_low1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_high3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_low2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_high2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_low3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_high1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_low4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_high0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_low5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_low7 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownRS_low6 = new System.Windows.Forms.NumericUpDown();
            this.crystalButton_SendChipCfgSecond = new Nova.Control.CrystalButton();
            this.groupBox_blue = new System.Windows.Forms.GroupBox();
            this.label_blueHighValue = new System.Windows.Forms.Label();
            this.label_blueLowValue = new System.Windows.Forms.Label();
            this.label_highB = new System.Windows.Forms.Label();
            this.numericUpDownB_high7 = new System.Windows.Forms.NumericUpDown();
            this.label_lowB = new System.Windows.Forms.Label();
            this.numericUpDownB_high6 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_high5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_low0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_high4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_low1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_high3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_low2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_high2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_low3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_high1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_low4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_high0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_low5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_low7 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownB_low6 = new System.Windows.Forms.NumericUpDown();
            this.groupBox_green = new System.Windows.Forms.GroupBox();
            this.label_greenHighValue = new System.Windows.Forms.Label();
            this.label_greenLowValue = new System.Windows.Forms.Label();
            this.label_highG = new System.Windows.Forms.Label();
            this.numericUpDownG_high7 = new System.Windows.Forms.NumericUpDown();
            this.label_lowG = new System.Windows.Forms.Label();
            this.numericUpDownG_high6 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_high5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_low0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_high4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_low1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_high3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_low2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_high2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_low3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_high1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_low4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_high0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_low5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_low7 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownG_low6 = new System.Windows.Forms.NumericUpDown();
            this.groupBox_red = new System.Windows.Forms.GroupBox();
            this.label_redHighValue = new System.Windows.Forms.Label();
            this.label_redLowValue = new System.Windows.Forms.Label();
            this.label_highR = new System.Windows.Forms.Label();
            this.numericUpDownR_high7 = new System.Windows.Forms.NumericUpDown();
            this.label_lowR = new System.Windows.Forms.Label();
            this.numericUpDownR_high6 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_high5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_low0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_high4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_low1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_high3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_low2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_high2 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_low3 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_high1 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_low4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_high0 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_low5 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_low7 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownR_low6 = new System.Windows.Forms.NumericUpDown();
            this.crystalButton_SendChipCfg = new Nova.Control.CrystalButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_SerilPort = new Nova.Control.ComboBoxWithTooltip();
            this.tabControl_boardSelect = new System.Windows.Forms.TabControl();
            this.tabPage_scanBDDebug = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox_address = new System.Windows.Forms.GroupBox();
            this.numericUpDown_scanBD = new System.Windows.Forms.NumericUpDown();
            this.label_scanBd = new System.Windows.Forms.Label();
            this.numericUpDown_port = new System.Windows.Forms.NumericUpDown();
            this.label_port = new System.Windows.Forms.Label();
            this.numericUpDown_sender = new System.Windows.Forms.NumericUpDown();
            this.label_sender = new System.Windows.Forms.Label();
            this.radioButton_sendToSpecial = new System.Windows.Forms.RadioButton();
            this.radioButton_sendScanBDAll = new System.Windows.Forms.RadioButton();
            this.tabControl_debuger.SuspendLayout();
            this.tabPage_chipConfig.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low6)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low6)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low6)).BeginInit();
            this.groupBox_blue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low6)).BeginInit();
            this.groupBox_green.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low6)).BeginInit();
            this.groupBox_red.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low6)).BeginInit();
            this.tabControl_boardSelect.SuspendLayout();
            this.tabPage_scanBDDebug.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox_address.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_scanBD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_port)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sender)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl_debuger
            // 
            this.tabControl_debuger.Controls.Add(this.tabPage_chipConfig);
            this.tabControl_debuger.Location = new System.Drawing.Point(18, 96);
            this.tabControl_debuger.Name = "tabControl_debuger";
            this.tabControl_debuger.SelectedIndex = 0;
            this.tabControl_debuger.Size = new System.Drawing.Size(664, 529);
            this.tabControl_debuger.TabIndex = 4;
            // 
            // tabPage_chipConfig
            // 
            this.tabPage_chipConfig.Controls.Add(this.groupBox1);
            this.tabPage_chipConfig.Controls.Add(this.groupBox2);
            this.tabPage_chipConfig.Controls.Add(this.groupBox3);
            this.tabPage_chipConfig.Controls.Add(this.crystalButton_SendChipCfgSecond);
            this.tabPage_chipConfig.Controls.Add(this.groupBox_blue);
            this.tabPage_chipConfig.Controls.Add(this.groupBox_green);
            this.tabPage_chipConfig.Controls.Add(this.groupBox_red);
            this.tabPage_chipConfig.Controls.Add(this.crystalButton_SendChipCfg);
            this.tabPage_chipConfig.Location = new System.Drawing.Point(4, 22);
            this.tabPage_chipConfig.Name = "tabPage_chipConfig";
            this.tabPage_chipConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_chipConfig.Size = new System.Drawing.Size(656, 503);
            this.tabPage_chipConfig.TabIndex = 0;
            this.tabPage_chipConfig.Text = "芯片配置";
            this.tabPage_chipConfig.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label_blueSHighValue);
            this.groupBox1.Controls.Add(this.label_blueSLowValue);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.numericUpDownBS_high7);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.numericUpDownBS_high6);
            this.groupBox1.Controls.Add(this.numericUpDownBS_high5);
            this.groupBox1.Controls.Add(this.numericUpDownBS_low0);
            this.groupBox1.Controls.Add(this.numericUpDownBS_high4);
            this.groupBox1.Controls.Add(this.numericUpDownBS_low1);
            this.groupBox1.Controls.Add(this.numericUpDownBS_high3);
            this.groupBox1.Controls.Add(this.numericUpDownBS_low2);
            this.groupBox1.Controls.Add(this.numericUpDownBS_high2);
            this.groupBox1.Controls.Add(this.numericUpDownBS_low3);
            this.groupBox1.Controls.Add(this.numericUpDownBS_high1);
            this.groupBox1.Controls.Add(this.numericUpDownBS_low4);
            this.groupBox1.Controls.Add(this.numericUpDownBS_high0);
            this.groupBox1.Controls.Add(this.numericUpDownBS_low5);
            this.groupBox1.Controls.Add(this.numericUpDownBS_low7);
            this.groupBox1.Controls.Add(this.numericUpDownBS_low6);
            this.groupBox1.Location = new System.Drawing.Point(17, 403);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(503, 63);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "蓝";
            // 
            // label_blueSHighValue
            // 
            this.label_blueSHighValue.AutoSize = true;
            this.label_blueSHighValue.Location = new System.Drawing.Point(451, 17);
            this.label_blueSHighValue.Name = "label_blueSHighValue";
            this.label_blueSHighValue.Size = new System.Drawing.Size(41, 12);
            this.label_blueSHighValue.TabIndex = 23;
            this.label_blueSHighValue.Text = "= 0x00";
            // 
            // label_blueSLowValue
            // 
            this.label_blueSLowValue.AutoSize = true;
            this.label_blueSLowValue.Location = new System.Drawing.Point(451, 42);
            this.label_blueSLowValue.Name = "label_blueSLowValue";
            this.label_blueSLowValue.Size = new System.Drawing.Size(41, 12);
            this.label_blueSLowValue.TabIndex = 22;
            this.label_blueSLowValue.Text = "= 0x00";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(28, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 12);
            this.label4.TabIndex = 16;
            this.label4.Text = "高字节:";
            // 
            // numericUpDownBS_high7
            // 
            this.numericUpDownBS_high7.Location = new System.Drawing.Point(93, 14);
            this.numericUpDownBS_high7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_high7.Name = "numericUpDownBS_high7";
            this.numericUpDownBS_high7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_high7.TabIndex = 0;
            this.numericUpDownBS_high7.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(28, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 12);
            this.label5.TabIndex = 17;
            this.label5.Text = "低字节:";
            // 
            // numericUpDownBS_high6
            // 
            this.numericUpDownBS_high6.Location = new System.Drawing.Point(134, 14);
            this.numericUpDownBS_high6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_high6.Name = "numericUpDownBS_high6";
            this.numericUpDownBS_high6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_high6.TabIndex = 1;
            this.numericUpDownBS_high6.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_high5
            // 
            this.numericUpDownBS_high5.Location = new System.Drawing.Point(175, 14);
            this.numericUpDownBS_high5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_high5.Name = "numericUpDownBS_high5";
            this.numericUpDownBS_high5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_high5.TabIndex = 2;
            this.numericUpDownBS_high5.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_low0
            // 
            this.numericUpDownBS_low0.Location = new System.Drawing.Point(404, 36);
            this.numericUpDownBS_low0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_low0.Name = "numericUpDownBS_low0";
            this.numericUpDownBS_low0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_low0.TabIndex = 15;
            this.numericUpDownBS_low0.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_high4
            // 
            this.numericUpDownBS_high4.Location = new System.Drawing.Point(216, 14);
            this.numericUpDownBS_high4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_high4.Name = "numericUpDownBS_high4";
            this.numericUpDownBS_high4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_high4.TabIndex = 3;
            this.numericUpDownBS_high4.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_low1
            // 
            this.numericUpDownBS_low1.Location = new System.Drawing.Point(363, 36);
            this.numericUpDownBS_low1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_low1.Name = "numericUpDownBS_low1";
            this.numericUpDownBS_low1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_low1.TabIndex = 14;
            this.numericUpDownBS_low1.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_high3
            // 
            this.numericUpDownBS_high3.Location = new System.Drawing.Point(281, 13);
            this.numericUpDownBS_high3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_high3.Name = "numericUpDownBS_high3";
            this.numericUpDownBS_high3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_high3.TabIndex = 4;
            this.numericUpDownBS_high3.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_low2
            // 
            this.numericUpDownBS_low2.Location = new System.Drawing.Point(322, 36);
            this.numericUpDownBS_low2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_low2.Name = "numericUpDownBS_low2";
            this.numericUpDownBS_low2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_low2.TabIndex = 13;
            this.numericUpDownBS_low2.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_high2
            // 
            this.numericUpDownBS_high2.Location = new System.Drawing.Point(322, 13);
            this.numericUpDownBS_high2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_high2.Name = "numericUpDownBS_high2";
            this.numericUpDownBS_high2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_high2.TabIndex = 5;
            this.numericUpDownBS_high2.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_low3
            // 
            this.numericUpDownBS_low3.Location = new System.Drawing.Point(281, 36);
            this.numericUpDownBS_low3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_low3.Name = "numericUpDownBS_low3";
            this.numericUpDownBS_low3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_low3.TabIndex = 12;
            this.numericUpDownBS_low3.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_high1
            // 
            this.numericUpDownBS_high1.Location = new System.Drawing.Point(363, 13);
            this.numericUpDownBS_high1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_high1.Name = "numericUpDownBS_high1";
            this.numericUpDownBS_high1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_high1.TabIndex = 6;
            this.numericUpDownBS_high1.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_low4
            // 
            this.numericUpDownBS_low4.Location = new System.Drawing.Point(216, 37);
            this.numericUpDownBS_low4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_low4.Name = "numericUpDownBS_low4";
            this.numericUpDownBS_low4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_low4.TabIndex = 11;
            this.numericUpDownBS_low4.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_high0
            // 
            this.numericUpDownBS_high0.Location = new System.Drawing.Point(404, 13);
            this.numericUpDownBS_high0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_high0.Name = "numericUpDownBS_high0";
            this.numericUpDownBS_high0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_high0.TabIndex = 7;
            this.numericUpDownBS_high0.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_low5
            // 
            this.numericUpDownBS_low5.Location = new System.Drawing.Point(175, 37);
            this.numericUpDownBS_low5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_low5.Name = "numericUpDownBS_low5";
            this.numericUpDownBS_low5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_low5.TabIndex = 10;
            this.numericUpDownBS_low5.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_low7
            // 
            this.numericUpDownBS_low7.Location = new System.Drawing.Point(93, 37);
            this.numericUpDownBS_low7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_low7.Name = "numericUpDownBS_low7";
            this.numericUpDownBS_low7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_low7.TabIndex = 8;
            this.numericUpDownBS_low7.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownBS_low6
            // 
            this.numericUpDownBS_low6.Location = new System.Drawing.Point(134, 37);
            this.numericUpDownBS_low6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownBS_low6.Name = "numericUpDownBS_low6";
            this.numericUpDownBS_low6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownBS_low6.TabIndex = 9;
            this.numericUpDownBS_low6.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label_greenSHighValue);
            this.groupBox2.Controls.Add(this.label_greenSLowValue);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.numericUpDownGS_high7);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.numericUpDownGS_high6);
            this.groupBox2.Controls.Add(this.numericUpDownGS_high5);
            this.groupBox2.Controls.Add(this.numericUpDownGS_low0);
            this.groupBox2.Controls.Add(this.numericUpDownGS_high4);
            this.groupBox2.Controls.Add(this.numericUpDownGS_low1);
            this.groupBox2.Controls.Add(this.numericUpDownGS_high3);
            this.groupBox2.Controls.Add(this.numericUpDownGS_low2);
            this.groupBox2.Controls.Add(this.numericUpDownGS_high2);
            this.groupBox2.Controls.Add(this.numericUpDownGS_low3);
            this.groupBox2.Controls.Add(this.numericUpDownGS_high1);
            this.groupBox2.Controls.Add(this.numericUpDownGS_low4);
            this.groupBox2.Controls.Add(this.numericUpDownGS_high0);
            this.groupBox2.Controls.Add(this.numericUpDownGS_low5);
            this.groupBox2.Controls.Add(this.numericUpDownGS_low7);
            this.groupBox2.Controls.Add(this.numericUpDownGS_low6);
            this.groupBox2.Location = new System.Drawing.Point(17, 332);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(503, 68);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "绿";
            // 
            // label_greenSHighValue
            // 
            this.label_greenSHighValue.AutoSize = true;
            this.label_greenSHighValue.Location = new System.Drawing.Point(451, 17);
            this.label_greenSHighValue.Name = "label_greenSHighValue";
            this.label_greenSHighValue.Size = new System.Drawing.Size(41, 12);
            this.label_greenSHighValue.TabIndex = 21;
            this.label_greenSHighValue.Text = "= 0x00";
            // 
            // label_greenSLowValue
            // 
            this.label_greenSLowValue.AutoSize = true;
            this.label_greenSLowValue.Location = new System.Drawing.Point(451, 44);
            this.label_greenSLowValue.Name = "label_greenSLowValue";
            this.label_greenSLowValue.Size = new System.Drawing.Size(41, 12);
            this.label_greenSLowValue.TabIndex = 20;
            this.label_greenSLowValue.Text = "= 0x00";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(28, 17);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(47, 12);
            this.label8.TabIndex = 16;
            this.label8.Text = "高字节:";
            // 
            // numericUpDownGS_high7
            // 
            this.numericUpDownGS_high7.Location = new System.Drawing.Point(93, 14);
            this.numericUpDownGS_high7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_high7.Name = "numericUpDownGS_high7";
            this.numericUpDownGS_high7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_high7.TabIndex = 0;
            this.numericUpDownGS_high7.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(28, 44);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(47, 12);
            this.label9.TabIndex = 17;
            this.label9.Text = "低字节:";
            // 
            // numericUpDownGS_high6
            // 
            this.numericUpDownGS_high6.Location = new System.Drawing.Point(134, 14);
            this.numericUpDownGS_high6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_high6.Name = "numericUpDownGS_high6";
            this.numericUpDownGS_high6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_high6.TabIndex = 1;
            this.numericUpDownGS_high6.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_high5
            // 
            this.numericUpDownGS_high5.Location = new System.Drawing.Point(175, 14);
            this.numericUpDownGS_high5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_high5.Name = "numericUpDownGS_high5";
            this.numericUpDownGS_high5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_high5.TabIndex = 2;
            this.numericUpDownGS_high5.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_low0
            // 
            this.numericUpDownGS_low0.Location = new System.Drawing.Point(404, 38);
            this.numericUpDownGS_low0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_low0.Name = "numericUpDownGS_low0";
            this.numericUpDownGS_low0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_low0.TabIndex = 15;
            this.numericUpDownGS_low0.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_high4
            // 
            this.numericUpDownGS_high4.Location = new System.Drawing.Point(216, 14);
            this.numericUpDownGS_high4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_high4.Name = "numericUpDownGS_high4";
            this.numericUpDownGS_high4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_high4.TabIndex = 3;
            this.numericUpDownGS_high4.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_low1
            // 
            this.numericUpDownGS_low1.Location = new System.Drawing.Point(363, 38);
            this.numericUpDownGS_low1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_low1.Name = "numericUpDownGS_low1";
            this.numericUpDownGS_low1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_low1.TabIndex = 14;
            this.numericUpDownGS_low1.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_high3
            // 
            this.numericUpDownGS_high3.Location = new System.Drawing.Point(281, 13);
            this.numericUpDownGS_high3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_high3.Name = "numericUpDownGS_high3";
            this.numericUpDownGS_high3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_high3.TabIndex = 4;
            this.numericUpDownGS_high3.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_low2
            // 
            this.numericUpDownGS_low2.Location = new System.Drawing.Point(322, 38);
            this.numericUpDownGS_low2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_low2.Name = "numericUpDownGS_low2";
            this.numericUpDownGS_low2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_low2.TabIndex = 13;
            this.numericUpDownGS_low2.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_high2
            // 
            this.numericUpDownGS_high2.Location = new System.Drawing.Point(322, 13);
            this.numericUpDownGS_high2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_high2.Name = "numericUpDownGS_high2";
            this.numericUpDownGS_high2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_high2.TabIndex = 5;
            this.numericUpDownGS_high2.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_low3
            // 
            this.numericUpDownGS_low3.Location = new System.Drawing.Point(281, 38);
            this.numericUpDownGS_low3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_low3.Name = "numericUpDownGS_low3";
            this.numericUpDownGS_low3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_low3.TabIndex = 12;
            this.numericUpDownGS_low3.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_high1
            // 
            this.numericUpDownGS_high1.Location = new System.Drawing.Point(363, 13);
            this.numericUpDownGS_high1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_high1.Name = "numericUpDownGS_high1";
            this.numericUpDownGS_high1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_high1.TabIndex = 6;
            this.numericUpDownGS_high1.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_low4
            // 
            this.numericUpDownGS_low4.Location = new System.Drawing.Point(216, 39);
            this.numericUpDownGS_low4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_low4.Name = "numericUpDownGS_low4";
            this.numericUpDownGS_low4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_low4.TabIndex = 11;
            this.numericUpDownGS_low4.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_high0
            // 
            this.numericUpDownGS_high0.Location = new System.Drawing.Point(404, 13);
            this.numericUpDownGS_high0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_high0.Name = "numericUpDownGS_high0";
            this.numericUpDownGS_high0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_high0.TabIndex = 7;
            this.numericUpDownGS_high0.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_low5
            // 
            this.numericUpDownGS_low5.Location = new System.Drawing.Point(175, 39);
            this.numericUpDownGS_low5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_low5.Name = "numericUpDownGS_low5";
            this.numericUpDownGS_low5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_low5.TabIndex = 10;
            this.numericUpDownGS_low5.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_low7
            // 
            this.numericUpDownGS_low7.Location = new System.Drawing.Point(93, 39);
            this.numericUpDownGS_low7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_low7.Name = "numericUpDownGS_low7";
            this.numericUpDownGS_low7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_low7.TabIndex = 8;
            this.numericUpDownGS_low7.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownGS_low6
            // 
            this.numericUpDownGS_low6.Location = new System.Drawing.Point(134, 39);
            this.numericUpDownGS_low6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownGS_low6.Name = "numericUpDownGS_low6";
            this.numericUpDownGS_low6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownGS_low6.TabIndex = 9;
            this.numericUpDownGS_low6.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label_redSHighValue);
            this.groupBox3.Controls.Add(this.label_redSLowValue);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.numericUpDownRS_high7);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.numericUpDownRS_high6);
            this.groupBox3.Controls.Add(this.numericUpDownRS_high5);
            this.groupBox3.Controls.Add(this.numericUpDownRS_low0);
            this.groupBox3.Controls.Add(this.numericUpDownRS_high4);
            this.groupBox3.Controls.Add(this.numericUpDownRS_low1);
            this.groupBox3.Controls.Add(this.numericUpDownRS_high3);
            this.groupBox3.Controls.Add(this.numericUpDownRS_low2);
            this.groupBox3.Controls.Add(this.numericUpDownRS_high2);
            this.groupBox3.Controls.Add(this.numericUpDownRS_low3);
            this.groupBox3.Controls.Add(this.numericUpDownRS_high1);
            this.groupBox3.Controls.Add(this.numericUpDownRS_low4);
            this.groupBox3.Controls.Add(this.numericUpDownRS_high0);
            this.groupBox3.Controls.Add(this.numericUpDownRS_low5);
            this.groupBox3.Controls.Add(this.numericUpDownRS_low7);
            this.groupBox3.Controls.Add(this.numericUpDownRS_low6);
            this.groupBox3.Location = new System.Drawing.Point(17, 264);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(503, 64);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "红";
            // 
            // label_redSHighValue
            // 
            this.label_redSHighValue.AutoSize = true;
            this.label_redSHighValue.Location = new System.Drawing.Point(451, 17);
            this.label_redSHighValue.Name = "label_redSHighValue";
            this.label_redSHighValue.Size = new System.Drawing.Size(41, 12);
            this.label_redSHighValue.TabIndex = 19;
            this.label_redSHighValue.Text = "= 0x00";
            // 
            // label_redSLowValue
            // 
            this.label_redSLowValue.AutoSize = true;
            this.label_redSLowValue.Location = new System.Drawing.Point(451, 43);
            this.label_redSLowValue.Name = "label_redSLowValue";
            this.label_redSLowValue.Size = new System.Drawing.Size(41, 12);
            this.label_redSLowValue.TabIndex = 18;
            this.label_redSLowValue.Text = "= 0x00";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(28, 17);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(47, 12);
            this.label12.TabIndex = 16;
            this.label12.Text = "高字节:";
            // 
            // numericUpDownRS_high7
            // 
            this.numericUpDownRS_high7.Location = new System.Drawing.Point(93, 14);
            this.numericUpDownRS_high7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_high7.Name = "numericUpDownRS_high7";
            this.numericUpDownRS_high7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_high7.TabIndex = 0;
            this.numericUpDownRS_high7.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(28, 43);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(47, 12);
            this.label13.TabIndex = 17;
            this.label13.Text = "低字节:";
            // 
            // numericUpDownRS_high6
            // 
            this.numericUpDownRS_high6.Location = new System.Drawing.Point(134, 14);
            this.numericUpDownRS_high6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_high6.Name = "numericUpDownRS_high6";
            this.numericUpDownRS_high6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_high6.TabIndex = 1;
            this.numericUpDownRS_high6.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_high5
            // 
            this.numericUpDownRS_high5.Location = new System.Drawing.Point(175, 14);
            this.numericUpDownRS_high5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_high5.Name = "numericUpDownRS_high5";
            this.numericUpDownRS_high5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_high5.TabIndex = 2;
            this.numericUpDownRS_high5.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_low0
            // 
            this.numericUpDownRS_low0.Location = new System.Drawing.Point(404, 37);
            this.numericUpDownRS_low0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_low0.Name = "numericUpDownRS_low0";
            this.numericUpDownRS_low0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_low0.TabIndex = 15;
            this.numericUpDownRS_low0.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_high4
            // 
            this.numericUpDownRS_high4.Location = new System.Drawing.Point(216, 14);
            this.numericUpDownRS_high4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_high4.Name = "numericUpDownRS_high4";
            this.numericUpDownRS_high4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_high4.TabIndex = 3;
            this.numericUpDownRS_high4.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_low1
            // 
            this.numericUpDownRS_low1.Location = new System.Drawing.Point(363, 37);
            this.numericUpDownRS_low1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_low1.Name = "numericUpDownRS_low1";
            this.numericUpDownRS_low1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_low1.TabIndex = 14;
            this.numericUpDownRS_low1.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_high3
            // 
            this.numericUpDownRS_high3.Location = new System.Drawing.Point(281, 13);
            this.numericUpDownRS_high3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_high3.Name = "numericUpDownRS_high3";
            this.numericUpDownRS_high3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_high3.TabIndex = 4;
            this.numericUpDownRS_high3.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_low2
            // 
            this.numericUpDownRS_low2.Location = new System.Drawing.Point(322, 37);
            this.numericUpDownRS_low2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_low2.Name = "numericUpDownRS_low2";
            this.numericUpDownRS_low2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_low2.TabIndex = 13;
            this.numericUpDownRS_low2.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_high2
            // 
            this.numericUpDownRS_high2.Location = new System.Drawing.Point(322, 13);
            this.numericUpDownRS_high2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_high2.Name = "numericUpDownRS_high2";
            this.numericUpDownRS_high2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_high2.TabIndex = 5;
            this.numericUpDownRS_high2.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_low3
            // 
            this.numericUpDownRS_low3.Location = new System.Drawing.Point(281, 37);
            this.numericUpDownRS_low3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_low3.Name = "numericUpDownRS_low3";
            this.numericUpDownRS_low3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_low3.TabIndex = 12;
            this.numericUpDownRS_low3.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_high1
            // 
            this.numericUpDownRS_high1.Location = new System.Drawing.Point(363, 13);
            this.numericUpDownRS_high1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_high1.Name = "numericUpDownRS_high1";
            this.numericUpDownRS_high1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_high1.TabIndex = 6;
            this.numericUpDownRS_high1.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_low4
            // 
            this.numericUpDownRS_low4.Location = new System.Drawing.Point(216, 38);
            this.numericUpDownRS_low4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_low4.Name = "numericUpDownRS_low4";
            this.numericUpDownRS_low4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_low4.TabIndex = 11;
            this.numericUpDownRS_low4.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_high0
            // 
            this.numericUpDownRS_high0.Location = new System.Drawing.Point(404, 13);
            this.numericUpDownRS_high0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_high0.Name = "numericUpDownRS_high0";
            this.numericUpDownRS_high0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_high0.TabIndex = 7;
            this.numericUpDownRS_high0.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_low5
            // 
            this.numericUpDownRS_low5.Location = new System.Drawing.Point(175, 38);
            this.numericUpDownRS_low5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_low5.Name = "numericUpDownRS_low5";
            this.numericUpDownRS_low5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_low5.TabIndex = 10;
            this.numericUpDownRS_low5.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_low7
            // 
            this.numericUpDownRS_low7.Location = new System.Drawing.Point(93, 38);
            this.numericUpDownRS_low7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_low7.Name = "numericUpDownRS_low7";
            this.numericUpDownRS_low7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_low7.TabIndex = 8;
            this.numericUpDownRS_low7.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // numericUpDownRS_low6
            // 
            this.numericUpDownRS_low6.Location = new System.Drawing.Point(134, 38);
            this.numericUpDownRS_low6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRS_low6.Name = "numericUpDownRS_low6";
            this.numericUpDownRS_low6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownRS_low6.TabIndex = 9;
            this.numericUpDownRS_low6.ValueChanged += new System.EventHandler(this.numericUpDownSecond_ValueChanged);
            // 
            // crystalButton_SendChipCfgSecond
            // 
            this.crystalButton_SendChipCfgSecond.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_SendChipCfgSecond.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SendChipCfgSecond.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SendChipCfgSecond.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_SendChipCfgSecond.ButtonCornorRadius = 5;
            this.crystalButton_SendChipCfgSecond.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SendChipCfgSecond.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SendChipCfgSecond.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_SendChipCfgSecond.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_SendChipCfgSecond.IsButtonFoucs = false;
            this.crystalButton_SendChipCfgSecond.Location = new System.Drawing.Point(526, 437);
            this.crystalButton_SendChipCfgSecond.Name = "crystalButton_SendChipCfgSecond";
            this.crystalButton_SendChipCfgSecond.Size = new System.Drawing.Size(87, 28);
            this.crystalButton_SendChipCfgSecond.TabIndex = 7;
            this.crystalButton_SendChipCfgSecond.Text = "发送第二组配置";
            this.crystalButton_SendChipCfgSecond.Transparency = 50;
            this.crystalButton_SendChipCfgSecond.UseVisualStyleBackColor = false;
            this.crystalButton_SendChipCfgSecond.Click += new System.EventHandler(this.crystalButton_SendChipCfgSecond_Click);
            // 
            // groupBox_blue
            // 
            this.groupBox_blue.Controls.Add(this.label_blueHighValue);
            this.groupBox_blue.Controls.Add(this.label_blueLowValue);
            this.groupBox_blue.Controls.Add(this.label_highB);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_high7);
            this.groupBox_blue.Controls.Add(this.label_lowB);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_high6);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_high5);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_low0);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_high4);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_low1);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_high3);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_low2);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_high2);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_low3);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_high1);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_low4);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_high0);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_low5);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_low7);
            this.groupBox_blue.Controls.Add(this.numericUpDownB_low6);
            this.groupBox_blue.Location = new System.Drawing.Point(17, 145);
            this.groupBox_blue.Name = "groupBox_blue";
            this.groupBox_blue.Size = new System.Drawing.Size(503, 64);
            this.groupBox_blue.TabIndex = 2;
            this.groupBox_blue.TabStop = false;
            this.groupBox_blue.Text = "蓝";
            // 
            // label_blueHighValue
            // 
            this.label_blueHighValue.AutoSize = true;
            this.label_blueHighValue.Location = new System.Drawing.Point(451, 17);
            this.label_blueHighValue.Name = "label_blueHighValue";
            this.label_blueHighValue.Size = new System.Drawing.Size(41, 12);
            this.label_blueHighValue.TabIndex = 23;
            this.label_blueHighValue.Text = "= 0x00";
            // 
            // label_blueLowValue
            // 
            this.label_blueLowValue.AutoSize = true;
            this.label_blueLowValue.Location = new System.Drawing.Point(451, 42);
            this.label_blueLowValue.Name = "label_blueLowValue";
            this.label_blueLowValue.Size = new System.Drawing.Size(41, 12);
            this.label_blueLowValue.TabIndex = 22;
            this.label_blueLowValue.Text = "= 0x00";
            // 
            // label_highB
            // 
            this.label_highB.AutoSize = true;
            this.label_highB.Location = new System.Drawing.Point(28, 17);
            this.label_highB.Name = "label_highB";
            this.label_highB.Size = new System.Drawing.Size(47, 12);
            this.label_highB.TabIndex = 16;
            this.label_highB.Text = "高字节:";
            // 
            // numericUpDownB_high7
            // 
            this.numericUpDownB_high7.Location = new System.Drawing.Point(93, 14);
            this.numericUpDownB_high7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_high7.Name = "numericUpDownB_high7";
            this.numericUpDownB_high7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_high7.TabIndex = 0;
            this.numericUpDownB_high7.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // label_lowB
            // 
            this.label_lowB.AutoSize = true;
            this.label_lowB.Location = new System.Drawing.Point(28, 42);
            this.label_lowB.Name = "label_lowB";
            this.label_lowB.Size = new System.Drawing.Size(47, 12);
            this.label_lowB.TabIndex = 17;
            this.label_lowB.Text = "低字节:";
            // 
            // numericUpDownB_high6
            // 
            this.numericUpDownB_high6.Location = new System.Drawing.Point(134, 14);
            this.numericUpDownB_high6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_high6.Name = "numericUpDownB_high6";
            this.numericUpDownB_high6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_high6.TabIndex = 1;
            this.numericUpDownB_high6.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_high5
            // 
            this.numericUpDownB_high5.Location = new System.Drawing.Point(175, 14);
            this.numericUpDownB_high5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_high5.Name = "numericUpDownB_high5";
            this.numericUpDownB_high5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_high5.TabIndex = 2;
            this.numericUpDownB_high5.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_low0
            // 
            this.numericUpDownB_low0.Location = new System.Drawing.Point(404, 36);
            this.numericUpDownB_low0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_low0.Name = "numericUpDownB_low0";
            this.numericUpDownB_low0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_low0.TabIndex = 15;
            this.numericUpDownB_low0.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_high4
            // 
            this.numericUpDownB_high4.Location = new System.Drawing.Point(216, 14);
            this.numericUpDownB_high4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_high4.Name = "numericUpDownB_high4";
            this.numericUpDownB_high4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_high4.TabIndex = 3;
            this.numericUpDownB_high4.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_low1
            // 
            this.numericUpDownB_low1.Location = new System.Drawing.Point(363, 36);
            this.numericUpDownB_low1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_low1.Name = "numericUpDownB_low1";
            this.numericUpDownB_low1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_low1.TabIndex = 14;
            this.numericUpDownB_low1.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_high3
            // 
            this.numericUpDownB_high3.Location = new System.Drawing.Point(281, 13);
            this.numericUpDownB_high3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_high3.Name = "numericUpDownB_high3";
            this.numericUpDownB_high3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_high3.TabIndex = 4;
            this.numericUpDownB_high3.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_low2
            // 
            this.numericUpDownB_low2.Location = new System.Drawing.Point(322, 36);
            this.numericUpDownB_low2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_low2.Name = "numericUpDownB_low2";
            this.numericUpDownB_low2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_low2.TabIndex = 13;
            this.numericUpDownB_low2.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_high2
            // 
            this.numericUpDownB_high2.Location = new System.Drawing.Point(322, 13);
            this.numericUpDownB_high2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_high2.Name = "numericUpDownB_high2";
            this.numericUpDownB_high2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_high2.TabIndex = 5;
            this.numericUpDownB_high2.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_low3
            // 
            this.numericUpDownB_low3.Location = new System.Drawing.Point(281, 36);
            this.numericUpDownB_low3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_low3.Name = "numericUpDownB_low3";
            this.numericUpDownB_low3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_low3.TabIndex = 12;
            this.numericUpDownB_low3.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_high1
            // 
            this.numericUpDownB_high1.Location = new System.Drawing.Point(363, 13);
            this.numericUpDownB_high1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_high1.Name = "numericUpDownB_high1";
            this.numericUpDownB_high1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_high1.TabIndex = 6;
            this.numericUpDownB_high1.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_low4
            // 
            this.numericUpDownB_low4.Location = new System.Drawing.Point(216, 37);
            this.numericUpDownB_low4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_low4.Name = "numericUpDownB_low4";
            this.numericUpDownB_low4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_low4.TabIndex = 11;
            this.numericUpDownB_low4.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_high0
            // 
            this.numericUpDownB_high0.Location = new System.Drawing.Point(404, 13);
            this.numericUpDownB_high0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_high0.Name = "numericUpDownB_high0";
            this.numericUpDownB_high0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_high0.TabIndex = 7;
            this.numericUpDownB_high0.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_low5
            // 
            this.numericUpDownB_low5.Location = new System.Drawing.Point(175, 37);
            this.numericUpDownB_low5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_low5.Name = "numericUpDownB_low5";
            this.numericUpDownB_low5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_low5.TabIndex = 10;
            this.numericUpDownB_low5.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_low7
            // 
            this.numericUpDownB_low7.Location = new System.Drawing.Point(93, 37);
            this.numericUpDownB_low7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_low7.Name = "numericUpDownB_low7";
            this.numericUpDownB_low7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_low7.TabIndex = 8;
            this.numericUpDownB_low7.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownB_low6
            // 
            this.numericUpDownB_low6.Location = new System.Drawing.Point(134, 37);
            this.numericUpDownB_low6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownB_low6.Name = "numericUpDownB_low6";
            this.numericUpDownB_low6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownB_low6.TabIndex = 9;
            this.numericUpDownB_low6.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // groupBox_green
            // 
            this.groupBox_green.Controls.Add(this.label_greenHighValue);
            this.groupBox_green.Controls.Add(this.label_greenLowValue);
            this.groupBox_green.Controls.Add(this.label_highG);
            this.groupBox_green.Controls.Add(this.numericUpDownG_high7);
            this.groupBox_green.Controls.Add(this.label_lowG);
            this.groupBox_green.Controls.Add(this.numericUpDownG_high6);
            this.groupBox_green.Controls.Add(this.numericUpDownG_high5);
            this.groupBox_green.Controls.Add(this.numericUpDownG_low0);
            this.groupBox_green.Controls.Add(this.numericUpDownG_high4);
            this.groupBox_green.Controls.Add(this.numericUpDownG_low1);
            this.groupBox_green.Controls.Add(this.numericUpDownG_high3);
            this.groupBox_green.Controls.Add(this.numericUpDownG_low2);
            this.groupBox_green.Controls.Add(this.numericUpDownG_high2);
            this.groupBox_green.Controls.Add(this.numericUpDownG_low3);
            this.groupBox_green.Controls.Add(this.numericUpDownG_high1);
            this.groupBox_green.Controls.Add(this.numericUpDownG_low4);
            this.groupBox_green.Controls.Add(this.numericUpDownG_high0);
            this.groupBox_green.Controls.Add(this.numericUpDownG_low5);
            this.groupBox_green.Controls.Add(this.numericUpDownG_low7);
            this.groupBox_green.Controls.Add(this.numericUpDownG_low6);
            this.groupBox_green.Location = new System.Drawing.Point(17, 74);
            this.groupBox_green.Name = "groupBox_green";
            this.groupBox_green.Size = new System.Drawing.Size(503, 68);
            this.groupBox_green.TabIndex = 1;
            this.groupBox_green.TabStop = false;
            this.groupBox_green.Text = "绿";
            // 
            // label_greenHighValue
            // 
            this.label_greenHighValue.AutoSize = true;
            this.label_greenHighValue.Location = new System.Drawing.Point(451, 17);
            this.label_greenHighValue.Name = "label_greenHighValue";
            this.label_greenHighValue.Size = new System.Drawing.Size(41, 12);
            this.label_greenHighValue.TabIndex = 21;
            this.label_greenHighValue.Text = "= 0x00";
            // 
            // label_greenLowValue
            // 
            this.label_greenLowValue.AutoSize = true;
            this.label_greenLowValue.Location = new System.Drawing.Point(451, 44);
            this.label_greenLowValue.Name = "label_greenLowValue";
            this.label_greenLowValue.Size = new System.Drawing.Size(41, 12);
            this.label_greenLowValue.TabIndex = 20;
            this.label_greenLowValue.Text = "= 0x00";
            // 
            // label_highG
            // 
            this.label_highG.AutoSize = true;
            this.label_highG.Location = new System.Drawing.Point(28, 17);
            this.label_highG.Name = "label_highG";
            this.label_highG.Size = new System.Drawing.Size(47, 12);
            this.label_highG.TabIndex = 16;
            this.label_highG.Text = "高字节:";
            // 
            // numericUpDownG_high7
            // 
            this.numericUpDownG_high7.Location = new System.Drawing.Point(93, 14);
            this.numericUpDownG_high7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_high7.Name = "numericUpDownG_high7";
            this.numericUpDownG_high7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_high7.TabIndex = 0;
            this.numericUpDownG_high7.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // label_lowG
            // 
            this.label_lowG.AutoSize = true;
            this.label_lowG.Location = new System.Drawing.Point(28, 44);
            this.label_lowG.Name = "label_lowG";
            this.label_lowG.Size = new System.Drawing.Size(47, 12);
            this.label_lowG.TabIndex = 17;
            this.label_lowG.Text = "低字节:";
            // 
            // numericUpDownG_high6
            // 
            this.numericUpDownG_high6.Location = new System.Drawing.Point(134, 14);
            this.numericUpDownG_high6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_high6.Name = "numericUpDownG_high6";
            this.numericUpDownG_high6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_high6.TabIndex = 1;
            this.numericUpDownG_high6.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_high5
            // 
            this.numericUpDownG_high5.Location = new System.Drawing.Point(175, 14);
            this.numericUpDownG_high5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_high5.Name = "numericUpDownG_high5";
            this.numericUpDownG_high5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_high5.TabIndex = 2;
            this.numericUpDownG_high5.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_low0
            // 
            this.numericUpDownG_low0.Location = new System.Drawing.Point(404, 38);
            this.numericUpDownG_low0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_low0.Name = "numericUpDownG_low0";
            this.numericUpDownG_low0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_low0.TabIndex = 15;
            this.numericUpDownG_low0.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_high4
            // 
            this.numericUpDownG_high4.Location = new System.Drawing.Point(216, 14);
            this.numericUpDownG_high4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_high4.Name = "numericUpDownG_high4";
            this.numericUpDownG_high4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_high4.TabIndex = 3;
            this.numericUpDownG_high4.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_low1
            // 
            this.numericUpDownG_low1.Location = new System.Drawing.Point(363, 38);
            this.numericUpDownG_low1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_low1.Name = "numericUpDownG_low1";
            this.numericUpDownG_low1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_low1.TabIndex = 14;
            this.numericUpDownG_low1.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_high3
            // 
            this.numericUpDownG_high3.Location = new System.Drawing.Point(281, 13);
            this.numericUpDownG_high3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_high3.Name = "numericUpDownG_high3";
            this.numericUpDownG_high3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_high3.TabIndex = 4;
            this.numericUpDownG_high3.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_low2
            // 
            this.numericUpDownG_low2.Location = new System.Drawing.Point(322, 38);
            this.numericUpDownG_low2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_low2.Name = "numericUpDownG_low2";
            this.numericUpDownG_low2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_low2.TabIndex = 13;
            this.numericUpDownG_low2.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_high2
            // 
            this.numericUpDownG_high2.Location = new System.Drawing.Point(322, 13);
            this.numericUpDownG_high2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_high2.Name = "numericUpDownG_high2";
            this.numericUpDownG_high2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_high2.TabIndex = 5;
            this.numericUpDownG_high2.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_low3
            // 
            this.numericUpDownG_low3.Location = new System.Drawing.Point(281, 38);
            this.numericUpDownG_low3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_low3.Name = "numericUpDownG_low3";
            this.numericUpDownG_low3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_low3.TabIndex = 12;
            this.numericUpDownG_low3.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_high1
            // 
            this.numericUpDownG_high1.Location = new System.Drawing.Point(363, 13);
            this.numericUpDownG_high1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_high1.Name = "numericUpDownG_high1";
            this.numericUpDownG_high1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_high1.TabIndex = 6;
            this.numericUpDownG_high1.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_low4
            // 
            this.numericUpDownG_low4.Location = new System.Drawing.Point(216, 39);
            this.numericUpDownG_low4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_low4.Name = "numericUpDownG_low4";
            this.numericUpDownG_low4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_low4.TabIndex = 11;
            this.numericUpDownG_low4.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_high0
            // 
            this.numericUpDownG_high0.Location = new System.Drawing.Point(404, 13);
            this.numericUpDownG_high0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_high0.Name = "numericUpDownG_high0";
            this.numericUpDownG_high0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_high0.TabIndex = 7;
            this.numericUpDownG_high0.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_low5
            // 
            this.numericUpDownG_low5.Location = new System.Drawing.Point(175, 39);
            this.numericUpDownG_low5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_low5.Name = "numericUpDownG_low5";
            this.numericUpDownG_low5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_low5.TabIndex = 10;
            this.numericUpDownG_low5.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_low7
            // 
            this.numericUpDownG_low7.Location = new System.Drawing.Point(93, 39);
            this.numericUpDownG_low7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_low7.Name = "numericUpDownG_low7";
            this.numericUpDownG_low7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_low7.TabIndex = 8;
            this.numericUpDownG_low7.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownG_low6
            // 
            this.numericUpDownG_low6.Location = new System.Drawing.Point(134, 39);
            this.numericUpDownG_low6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownG_low6.Name = "numericUpDownG_low6";
            this.numericUpDownG_low6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownG_low6.TabIndex = 9;
            this.numericUpDownG_low6.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // groupBox_red
            // 
            this.groupBox_red.Controls.Add(this.label_redHighValue);
            this.groupBox_red.Controls.Add(this.label_redLowValue);
            this.groupBox_red.Controls.Add(this.label_highR);
            this.groupBox_red.Controls.Add(this.numericUpDownR_high7);
            this.groupBox_red.Controls.Add(this.label_lowR);
            this.groupBox_red.Controls.Add(this.numericUpDownR_high6);
            this.groupBox_red.Controls.Add(this.numericUpDownR_high5);
            this.groupBox_red.Controls.Add(this.numericUpDownR_low0);
            this.groupBox_red.Controls.Add(this.numericUpDownR_high4);
            this.groupBox_red.Controls.Add(this.numericUpDownR_low1);
            this.groupBox_red.Controls.Add(this.numericUpDownR_high3);
            this.groupBox_red.Controls.Add(this.numericUpDownR_low2);
            this.groupBox_red.Controls.Add(this.numericUpDownR_high2);
            this.groupBox_red.Controls.Add(this.numericUpDownR_low3);
            this.groupBox_red.Controls.Add(this.numericUpDownR_high1);
            this.groupBox_red.Controls.Add(this.numericUpDownR_low4);
            this.groupBox_red.Controls.Add(this.numericUpDownR_high0);
            this.groupBox_red.Controls.Add(this.numericUpDownR_low5);
            this.groupBox_red.Controls.Add(this.numericUpDownR_low7);
            this.groupBox_red.Controls.Add(this.numericUpDownR_low6);
            this.groupBox_red.Location = new System.Drawing.Point(17, 6);
            this.groupBox_red.Name = "groupBox_red";
            this.groupBox_red.Size = new System.Drawing.Size(503, 64);
            this.groupBox_red.TabIndex = 0;
            this.groupBox_red.TabStop = false;
            this.groupBox_red.Text = "红";
            // 
            // label_redHighValue
            // 
            this.label_redHighValue.AutoSize = true;
            this.label_redHighValue.Location = new System.Drawing.Point(451, 17);
            this.label_redHighValue.Name = "label_redHighValue";
            this.label_redHighValue.Size = new System.Drawing.Size(41, 12);
            this.label_redHighValue.TabIndex = 19;
            this.label_redHighValue.Text = "= 0x00";
            // 
            // label_redLowValue
            // 
            this.label_redLowValue.AutoSize = true;
            this.label_redLowValue.Location = new System.Drawing.Point(451, 43);
            this.label_redLowValue.Name = "label_redLowValue";
            this.label_redLowValue.Size = new System.Drawing.Size(41, 12);
            this.label_redLowValue.TabIndex = 18;
            this.label_redLowValue.Text = "= 0x00";
            // 
            // label_highR
            // 
            this.label_highR.AutoSize = true;
            this.label_highR.Location = new System.Drawing.Point(28, 17);
            this.label_highR.Name = "label_highR";
            this.label_highR.Size = new System.Drawing.Size(47, 12);
            this.label_highR.TabIndex = 16;
            this.label_highR.Text = "高字节:";
            // 
            // numericUpDownR_high7
            // 
            this.numericUpDownR_high7.Location = new System.Drawing.Point(93, 14);
            this.numericUpDownR_high7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_high7.Name = "numericUpDownR_high7";
            this.numericUpDownR_high7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_high7.TabIndex = 0;
            this.numericUpDownR_high7.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // label_lowR
            // 
            this.label_lowR.AutoSize = true;
            this.label_lowR.Location = new System.Drawing.Point(28, 43);
            this.label_lowR.Name = "label_lowR";
            this.label_lowR.Size = new System.Drawing.Size(47, 12);
            this.label_lowR.TabIndex = 17;
            this.label_lowR.Text = "低字节:";
            // 
            // numericUpDownR_high6
            // 
            this.numericUpDownR_high6.Location = new System.Drawing.Point(134, 14);
            this.numericUpDownR_high6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_high6.Name = "numericUpDownR_high6";
            this.numericUpDownR_high6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_high6.TabIndex = 1;
            this.numericUpDownR_high6.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_high5
            // 
            this.numericUpDownR_high5.Location = new System.Drawing.Point(175, 14);
            this.numericUpDownR_high5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_high5.Name = "numericUpDownR_high5";
            this.numericUpDownR_high5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_high5.TabIndex = 2;
            this.numericUpDownR_high5.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_low0
            // 
            this.numericUpDownR_low0.Location = new System.Drawing.Point(404, 37);
            this.numericUpDownR_low0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_low0.Name = "numericUpDownR_low0";
            this.numericUpDownR_low0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_low0.TabIndex = 15;
            this.numericUpDownR_low0.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_high4
            // 
            this.numericUpDownR_high4.Location = new System.Drawing.Point(216, 14);
            this.numericUpDownR_high4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_high4.Name = "numericUpDownR_high4";
            this.numericUpDownR_high4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_high4.TabIndex = 3;
            this.numericUpDownR_high4.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_low1
            // 
            this.numericUpDownR_low1.Location = new System.Drawing.Point(363, 37);
            this.numericUpDownR_low1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_low1.Name = "numericUpDownR_low1";
            this.numericUpDownR_low1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_low1.TabIndex = 14;
            this.numericUpDownR_low1.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_high3
            // 
            this.numericUpDownR_high3.Location = new System.Drawing.Point(281, 13);
            this.numericUpDownR_high3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_high3.Name = "numericUpDownR_high3";
            this.numericUpDownR_high3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_high3.TabIndex = 4;
            this.numericUpDownR_high3.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_low2
            // 
            this.numericUpDownR_low2.Location = new System.Drawing.Point(322, 37);
            this.numericUpDownR_low2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_low2.Name = "numericUpDownR_low2";
            this.numericUpDownR_low2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_low2.TabIndex = 13;
            this.numericUpDownR_low2.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_high2
            // 
            this.numericUpDownR_high2.Location = new System.Drawing.Point(322, 13);
            this.numericUpDownR_high2.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_high2.Name = "numericUpDownR_high2";
            this.numericUpDownR_high2.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_high2.TabIndex = 5;
            this.numericUpDownR_high2.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_low3
            // 
            this.numericUpDownR_low3.Location = new System.Drawing.Point(281, 37);
            this.numericUpDownR_low3.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_low3.Name = "numericUpDownR_low3";
            this.numericUpDownR_low3.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_low3.TabIndex = 12;
            this.numericUpDownR_low3.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_high1
            // 
            this.numericUpDownR_high1.Location = new System.Drawing.Point(363, 13);
            this.numericUpDownR_high1.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_high1.Name = "numericUpDownR_high1";
            this.numericUpDownR_high1.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_high1.TabIndex = 6;
            this.numericUpDownR_high1.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_low4
            // 
            this.numericUpDownR_low4.Location = new System.Drawing.Point(216, 38);
            this.numericUpDownR_low4.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_low4.Name = "numericUpDownR_low4";
            this.numericUpDownR_low4.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_low4.TabIndex = 11;
            this.numericUpDownR_low4.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_high0
            // 
            this.numericUpDownR_high0.Location = new System.Drawing.Point(404, 13);
            this.numericUpDownR_high0.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_high0.Name = "numericUpDownR_high0";
            this.numericUpDownR_high0.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_high0.TabIndex = 7;
            this.numericUpDownR_high0.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_low5
            // 
            this.numericUpDownR_low5.Location = new System.Drawing.Point(175, 38);
            this.numericUpDownR_low5.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_low5.Name = "numericUpDownR_low5";
            this.numericUpDownR_low5.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_low5.TabIndex = 10;
            this.numericUpDownR_low5.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_low7
            // 
            this.numericUpDownR_low7.Location = new System.Drawing.Point(93, 38);
            this.numericUpDownR_low7.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_low7.Name = "numericUpDownR_low7";
            this.numericUpDownR_low7.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_low7.TabIndex = 8;
            this.numericUpDownR_low7.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // numericUpDownR_low6
            // 
            this.numericUpDownR_low6.Location = new System.Drawing.Point(134, 38);
            this.numericUpDownR_low6.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownR_low6.Name = "numericUpDownR_low6";
            this.numericUpDownR_low6.Size = new System.Drawing.Size(30, 21);
            this.numericUpDownR_low6.TabIndex = 9;
            this.numericUpDownR_low6.ValueChanged += new System.EventHandler(this.numericUpDownR_high_ValueChanged);
            // 
            // crystalButton_SendChipCfg
            // 
            this.crystalButton_SendChipCfg.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_SendChipCfg.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SendChipCfg.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SendChipCfg.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_SendChipCfg.ButtonCornorRadius = 5;
            this.crystalButton_SendChipCfg.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_SendChipCfg.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_SendChipCfg.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_SendChipCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_SendChipCfg.IsButtonFoucs = false;
            this.crystalButton_SendChipCfg.Location = new System.Drawing.Point(526, 182);
            this.crystalButton_SendChipCfg.Name = "crystalButton_SendChipCfg";
            this.crystalButton_SendChipCfg.Size = new System.Drawing.Size(87, 28);
            this.crystalButton_SendChipCfg.TabIndex = 3;
            this.crystalButton_SendChipCfg.Text = "发送芯片配置";
            this.crystalButton_SendChipCfg.Transparency = 50;
            this.crystalButton_SendChipCfg.UseVisualStyleBackColor = false;
            this.crystalButton_SendChipCfg.Click += new System.EventHandler(this.crystalButton_SendChipCfg_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 24;
            this.label1.Text = "串口选择:";
            // 
            // comboBox_SerilPort
            // 
            this.comboBox_SerilPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SerilPort.FormattingEnabled = true;
            this.comboBox_SerilPort.Location = new System.Drawing.Point(117, 71);
            this.comboBox_SerilPort.Name = "comboBox_SerilPort";
            this.comboBox_SerilPort.Size = new System.Drawing.Size(94, 20);
            this.comboBox_SerilPort.TabIndex = 3;
            this.comboBox_SerilPort.SelectedIndexChanged += new System.EventHandler(this.comboBox_SerilPort_SelectedIndexChanged);
            // 
            // tabControl_boardSelect
            // 
            this.tabControl_boardSelect.Controls.Add(this.tabPage_scanBDDebug);
            this.tabControl_boardSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_boardSelect.Location = new System.Drawing.Point(0, 0);
            this.tabControl_boardSelect.Name = "tabControl_boardSelect";
            this.tabControl_boardSelect.SelectedIndex = 0;
            this.tabControl_boardSelect.Size = new System.Drawing.Size(714, 666);
            this.tabControl_boardSelect.TabIndex = 0;
            // 
            // tabPage_scanBDDebug
            // 
            this.tabPage_scanBDDebug.Controls.Add(this.panel1);
            this.tabPage_scanBDDebug.Location = new System.Drawing.Point(4, 22);
            this.tabPage_scanBDDebug.Name = "tabPage_scanBDDebug";
            this.tabPage_scanBDDebug.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_scanBDDebug.Size = new System.Drawing.Size(706, 640);
            this.tabPage_scanBDDebug.TabIndex = 0;
            this.tabPage_scanBDDebug.Text = "接收卡调试";
            this.tabPage_scanBDDebug.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.comboBox_SerilPort);
            this.panel1.Controls.Add(this.tabControl_debuger);
            this.panel1.Controls.Add(this.groupBox_address);
            this.panel1.Controls.Add(this.radioButton_sendToSpecial);
            this.panel1.Controls.Add(this.radioButton_sendScanBDAll);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(700, 630);
            this.panel1.TabIndex = 1;
            // 
            // groupBox_address
            // 
            this.groupBox_address.Controls.Add(this.numericUpDown_scanBD);
            this.groupBox_address.Controls.Add(this.label_scanBd);
            this.groupBox_address.Controls.Add(this.numericUpDown_port);
            this.groupBox_address.Controls.Add(this.label_port);
            this.groupBox_address.Controls.Add(this.numericUpDown_sender);
            this.groupBox_address.Controls.Add(this.label_sender);
            this.groupBox_address.Location = new System.Drawing.Point(121, 17);
            this.groupBox_address.Name = "groupBox_address";
            this.groupBox_address.Size = new System.Drawing.Size(480, 49);
            this.groupBox_address.TabIndex = 2;
            this.groupBox_address.TabStop = false;
            this.groupBox_address.Text = "物理地址";
            this.groupBox_address.Visible = false;
            // 
            // numericUpDown_scanBD
            // 
            this.numericUpDown_scanBD.Location = new System.Drawing.Point(353, 15);
            this.numericUpDown_scanBD.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDown_scanBD.Name = "numericUpDown_scanBD";
            this.numericUpDown_scanBD.Size = new System.Drawing.Size(86, 21);
            this.numericUpDown_scanBD.TabIndex = 2;
            // 
            // label_scanBd
            // 
            this.label_scanBd.AutoSize = true;
            this.label_scanBd.Location = new System.Drawing.Point(300, 19);
            this.label_scanBd.Name = "label_scanBd";
            this.label_scanBd.Size = new System.Drawing.Size(47, 12);
            this.label_scanBd.TabIndex = 12;
            this.label_scanBd.Text = "接收卡:";
            // 
            // numericUpDown_port
            // 
            this.numericUpDown_port.Location = new System.Drawing.Point(215, 15);
            this.numericUpDown_port.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDown_port.Name = "numericUpDown_port";
            this.numericUpDown_port.Size = new System.Drawing.Size(51, 21);
            this.numericUpDown_port.TabIndex = 1;
            // 
            // label_port
            // 
            this.label_port.AutoSize = true;
            this.label_port.Location = new System.Drawing.Point(162, 19);
            this.label_port.Name = "label_port";
            this.label_port.Size = new System.Drawing.Size(35, 12);
            this.label_port.TabIndex = 10;
            this.label_port.Text = "网口:";
            // 
            // numericUpDown_sender
            // 
            this.numericUpDown_sender.Location = new System.Drawing.Point(70, 15);
            this.numericUpDown_sender.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDown_sender.Name = "numericUpDown_sender";
            this.numericUpDown_sender.Size = new System.Drawing.Size(51, 21);
            this.numericUpDown_sender.TabIndex = 0;
            // 
            // label_sender
            // 
            this.label_sender.AutoSize = true;
            this.label_sender.Location = new System.Drawing.Point(17, 19);
            this.label_sender.Name = "label_sender";
            this.label_sender.Size = new System.Drawing.Size(47, 12);
            this.label_sender.TabIndex = 8;
            this.label_sender.Text = "发送卡:";
            // 
            // radioButton_sendToSpecial
            // 
            this.radioButton_sendToSpecial.AutoSize = true;
            this.radioButton_sendToSpecial.Location = new System.Drawing.Point(18, 36);
            this.radioButton_sendToSpecial.Name = "radioButton_sendToSpecial";
            this.radioButton_sendToSpecial.Size = new System.Drawing.Size(83, 16);
            this.radioButton_sendToSpecial.TabIndex = 1;
            this.radioButton_sendToSpecial.TabStop = true;
            this.radioButton_sendToSpecial.Text = "发送给指定";
            this.radioButton_sendToSpecial.UseVisualStyleBackColor = true;
            this.radioButton_sendToSpecial.CheckedChanged += new System.EventHandler(this.radioButton_sendScanBDSelect_CheckedChanged);
            // 
            // radioButton_sendScanBDAll
            // 
            this.radioButton_sendScanBDAll.AutoSize = true;
            this.radioButton_sendScanBDAll.Checked = true;
            this.radioButton_sendScanBDAll.Location = new System.Drawing.Point(18, 6);
            this.radioButton_sendScanBDAll.Name = "radioButton_sendScanBDAll";
            this.radioButton_sendScanBDAll.Size = new System.Drawing.Size(83, 16);
            this.radioButton_sendScanBDAll.TabIndex = 0;
            this.radioButton_sendScanBDAll.TabStop = true;
            this.radioButton_sendScanBDAll.Text = "发送给所有";
            this.radioButton_sendScanBDAll.UseVisualStyleBackColor = true;
            this.radioButton_sendScanBDAll.CheckedChanged += new System.EventHandler(this.radioButton_sendScanBDSelect_CheckedChanged);
            // 
            // FrmDebuger
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(714, 666);
            this.Controls.Add(this.tabControl_boardSelect);
            this.Name = "FrmDebuger";
            this.ShowIcon = false;
            this.Text = "FrmDebuger";
            this.Load += new System.EventHandler(this.FrmDebuger_Load);
            this.tabControl_debuger.ResumeLayout(false);
            this.tabPage_chipConfig.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_high0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBS_low6)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_high0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGS_low6)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_high0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRS_low6)).EndInit();
            this.groupBox_blue.ResumeLayout(false);
            this.groupBox_blue.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_high0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownB_low6)).EndInit();
            this.groupBox_green.ResumeLayout(false);
            this.groupBox_green.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_high0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownG_low6)).EndInit();
            this.groupBox_red.ResumeLayout(false);
            this.groupBox_red.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_high0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownR_low6)).EndInit();
            this.tabControl_boardSelect.ResumeLayout(false);
            this.tabPage_scanBDDebug.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox_address.ResumeLayout(false);
            this.groupBox_address.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_scanBD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_port)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_sender)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sits inside panel1 and holds only the chip-configuration page with both colour groups
        /// and both send buttons.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl_debuger;
        private System.Windows.Forms.TabPage tabPage_chipConfig;
        /// <summary>
        /// Docked to fill the form; it is the only control added to the form directly.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl_boardSelect;
        private System.Windows.Forms.TabPage tabPage_scanBDDebug;
        /// <summary>
        /// Holds the port combo, the address group, both radio buttons and tabControl_debuger.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Its Checked state alone decides, at send time, whether the three address spinners are
        /// read.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_sendToSpecial;
        /// <summary>
        /// Starts checked, which is why groupBox_address starts hidden.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_sendScanBDAll;
        private System.Windows.Forms.GroupBox groupBox_address;
        /// <summary>
        /// Maximum 65535 matches the ushort cast in both send handlers.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDown_scanBD;
        private System.Windows.Forms.Label label_scanBd;
        /// <summary>
        /// Maximum 255 matches the byte cast in both send handlers.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDown_port;
        private System.Windows.Forms.Label label_port;
        /// <summary>
        /// Maximum 255 matches the byte cast in both send handlers.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDown_sender;
        private System.Windows.Forms.Label label_sender;
        /// <summary>
        /// Each R, G and B spinner has Maximum 1, feeds one bit of a getter and raises
        /// numericUpDownR_high_ValueChanged.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownR_high0;
        private System.Windows.Forms.NumericUpDown numericUpDownR_high1;
        private System.Windows.Forms.NumericUpDown numericUpDownR_high2;
        private System.Windows.Forms.NumericUpDown numericUpDownR_high3;
        private System.Windows.Forms.NumericUpDown numericUpDownR_high4;
        private System.Windows.Forms.NumericUpDown numericUpDownR_high5;
        private System.Windows.Forms.NumericUpDown numericUpDownR_high6;
        private System.Windows.Forms.NumericUpDown numericUpDownR_high7;
        private System.Windows.Forms.Label label_lowR;
        private System.Windows.Forms.Label label_highR;
        /// <summary>
        /// Bit 7 is the leftmost spinner on screen and bit 0 the rightmost, so each row reads as a
        /// binary number.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownR_low0;
        private System.Windows.Forms.NumericUpDown numericUpDownR_low1;
        private System.Windows.Forms.NumericUpDown numericUpDownR_low2;
        private System.Windows.Forms.NumericUpDown numericUpDownR_low3;
        private System.Windows.Forms.NumericUpDown numericUpDownR_low4;
        private System.Windows.Forms.NumericUpDown numericUpDownR_low5;
        private System.Windows.Forms.NumericUpDown numericUpDownR_low6;
        private System.Windows.Forms.NumericUpDown numericUpDownR_low7;
        /// <summary>
        /// Its Click runs crystalButton_SendChipCfg_Click, which sends the first group.
        /// </summary>
        private Nova.Control.CrystalButton crystalButton_SendChipCfg;
        private System.Windows.Forms.GroupBox groupBox_red;
        private System.Windows.Forms.GroupBox groupBox_blue;
        private System.Windows.Forms.Label label_highB;
        private System.Windows.Forms.NumericUpDown numericUpDownB_high7;
        private System.Windows.Forms.Label label_lowB;
        private System.Windows.Forms.NumericUpDown numericUpDownB_high6;
        private System.Windows.Forms.NumericUpDown numericUpDownB_high5;
        private System.Windows.Forms.NumericUpDown numericUpDownB_low0;
        private System.Windows.Forms.NumericUpDown numericUpDownB_high4;
        private System.Windows.Forms.NumericUpDown numericUpDownB_low1;
        private System.Windows.Forms.NumericUpDown numericUpDownB_high3;
        private System.Windows.Forms.NumericUpDown numericUpDownB_low2;
        private System.Windows.Forms.NumericUpDown numericUpDownB_high2;
        private System.Windows.Forms.NumericUpDown numericUpDownB_low3;
        private System.Windows.Forms.NumericUpDown numericUpDownB_high1;
        private System.Windows.Forms.NumericUpDown numericUpDownB_low4;
        private System.Windows.Forms.NumericUpDown numericUpDownB_high0;
        private System.Windows.Forms.NumericUpDown numericUpDownB_low5;
        private System.Windows.Forms.NumericUpDown numericUpDownB_low7;
        private System.Windows.Forms.NumericUpDown numericUpDownB_low6;
        private System.Windows.Forms.GroupBox groupBox_green;
        private System.Windows.Forms.Label label_highG;
        private System.Windows.Forms.NumericUpDown numericUpDownG_high7;
        private System.Windows.Forms.Label label_lowG;
        private System.Windows.Forms.NumericUpDown numericUpDownG_high6;
        private System.Windows.Forms.NumericUpDown numericUpDownG_high5;
        private System.Windows.Forms.NumericUpDown numericUpDownG_low0;
        private System.Windows.Forms.NumericUpDown numericUpDownG_high4;
        private System.Windows.Forms.NumericUpDown numericUpDownG_low1;
        private System.Windows.Forms.NumericUpDown numericUpDownG_high3;
        private System.Windows.Forms.NumericUpDown numericUpDownG_low2;
        private System.Windows.Forms.NumericUpDown numericUpDownG_high2;
        private System.Windows.Forms.NumericUpDown numericUpDownG_low3;
        private System.Windows.Forms.NumericUpDown numericUpDownG_high1;
        private System.Windows.Forms.NumericUpDown numericUpDownG_low4;
        private System.Windows.Forms.NumericUpDown numericUpDownG_high0;
        private System.Windows.Forms.NumericUpDown numericUpDownG_low5;
        private System.Windows.Forms.NumericUpDown numericUpDownG_low7;
        private System.Windows.Forms.NumericUpDown numericUpDownG_low6;
        /// <summary>
        /// These six first-group labels each show one byte as "= 0x" followed by two hex digits.
        /// </summary>
        private System.Windows.Forms.Label label_greenHighValue;
        private System.Windows.Forms.Label label_greenLowValue;
        private System.Windows.Forms.Label label_redHighValue;
        private System.Windows.Forms.Label label_redLowValue;
        private System.Windows.Forms.Label label_blueHighValue;
        private System.Windows.Forms.Label label_blueLowValue;
        /// <summary>
        /// Filled only by the AllCommPortLedDisplayDic setter; its items are equipment-table keys.
        /// </summary>
        private Nova.Control.ComboBoxWithTooltip comboBox_SerilPort;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// groupBox1, groupBox2 and groupBox3 hold the second group's blue, green and red spinners,
        /// titled with the same colour names as the first group.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label_blueSHighValue;
        private System.Windows.Forms.Label label_blueSLowValue;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// The second-group spinners raise numericUpDownSecond_ValueChanged instead of the first
        /// group's handler.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownBS_high7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_high6;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_high5;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_low0;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_high4;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_low1;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_high3;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_low2;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_high2;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_low3;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_high1;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_low4;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_high0;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_low5;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_low7;
        private System.Windows.Forms.NumericUpDown numericUpDownBS_low6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label_greenSHighValue;
        private System.Windows.Forms.Label label_greenSLowValue;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_high7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_high6;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_high5;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_low0;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_high4;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_low1;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_high3;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_low2;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_high2;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_low3;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_high1;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_low4;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_high0;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_low5;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_low7;
        private System.Windows.Forms.NumericUpDown numericUpDownGS_low6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label_redSHighValue;
        private System.Windows.Forms.Label label_redSLowValue;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_high7;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_high6;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_high5;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_low0;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_high4;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_low1;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_high3;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_low2;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_high2;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_low3;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_high1;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_low4;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_high0;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_low5;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_low7;
        private System.Windows.Forms.NumericUpDown numericUpDownRS_low6;
        /// <summary>
        /// Its Click runs crystalButton_SendChipCfgSecond_Click, which sends the second group.
        /// </summary>
        private Nova.Control.CrystalButton crystalButton_SendChipCfgSecond;

        #endregion

    }
}
