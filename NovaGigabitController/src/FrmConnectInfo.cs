/*
 * Shows a borderless, semi-transparent popup that lists connected devices per port in a
 * four-column grid, with a caption giving the total row count. The constructor sets paint styles,
 * creates the designer controls, then rebuilds the grid columns from _listHeadNames.
 * UpdateLanguage loads a static language table. UpdateDataGridViewLanguage uses it to replace
 * header strings, and UpdateConnectInfo uses it for the caption prefix. UpdateConnectInfo clears
 * and refills the rows from a dictionary keyed by port. The form hides itself rather than closing,
 * and it draws its border along the same rounded path that SetFrmRegion uses for its window shape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Nova.Control.DoubleBufferControl;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.Message.Client;
using Nova.Resource.Language;

namespace Nova.GigabitController
{
    /// <summary>
    /// 连接信息窗体
    /// </summary>
    public class FrmConnectInfo : Form, ILCTFunctionForm//Form
    {
        //终端服务器代理类
        private ILCTServerBaseProxy _serverProxy;
        /// <summary>
        /// Grid whose column positions 0 to 3 (Port, Type, Count, SN) are written by index in
        /// UpdateConnectInfo, so their order must match the order InitializationDataGridView adds
        /// them.
        /// </summary>
        private Nova.Control.DoubleBufferControl.DoublebufferDataGridView dataGridView_ConnectInfo;
        private Nova.Control.CrystalButton crystalButton_Close;
        private Nova.Control.Panel.SeperatePanel seperatePanel_ConnectInfo;
        //列表标题字符串数组
        private string[] _listHeadNames = new string[] { "Serial Port", "Type", "Count", "SN" };
        private System.ComponentModel.IContainer components = null;
        //语言表
        static private Hashtable _hsLangTable = null;
        static private uint nameAddress = 61;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmConnectInfo()
        {
            // Styles are set on the form before InitializeComponent creates and adds the child
            // controls.
            SetStyles();
            InitializeComponent();    
            // Must run after InitializeComponent, because the grid field is only created there and
            // would still be null before it.
            InitializationDataGridView();
            _serverProxy = new LCTServerMessageProxy();
        }

        /// <summary>
        /// 初始化数据列表
        /// </summary>
        public void InitializationDataGridView()
        {
            //清空原有内容
            dataGridView_ConnectInfo.Columns.Clear();
            //设置数据列内容居中
            dataGridView_ConnectInfo.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Columns are rebuilt from scratch, and each header copies its text from
            // _listHeadNames at this moment. Later changes to that array reach the headers only
            // when this method runs again.
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn.DataPropertyName = "Port";
            dataGridViewTextBoxColumn.Name = "Port";
            dataGridViewTextBoxColumn.HeaderText = _listHeadNames[0];
            dataGridViewTextBoxColumn.Width = 100;
            dataGridView_ConnectInfo.Columns.Add(dataGridViewTextBoxColumn);
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2.DataPropertyName = "EquipType";
            dataGridViewTextBoxColumn2.Name = "EquipType";
            dataGridViewTextBoxColumn2.HeaderText = _listHeadNames[1];
            dataGridViewTextBoxColumn2.Width = 100;
            dataGridView_ConnectInfo.Columns.Add(dataGridViewTextBoxColumn2);
            DataGridViewTextBoxColumn dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn3.DataPropertyName = "ConnectCount";
            dataGridViewTextBoxColumn3.Name = "ConnectCount";
            dataGridViewTextBoxColumn3.HeaderText = _listHeadNames[2];
            dataGridViewTextBoxColumn3.Width = 40;
            // Port and Type keep a fixed 100 px, while Count and SN share whatever width is left.
            dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;//根据窗体宽度占一定比例
            dataGridView_ConnectInfo.Columns.Add(dataGridViewTextBoxColumn3);
            DataGridViewTextBoxColumn dataGridViewTextBoxColumnSN = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumnSN.DataPropertyName = "SN";
            dataGridViewTextBoxColumnSN.Name = "SN";
            dataGridViewTextBoxColumnSN.HeaderText = _listHeadNames[3];
            dataGridViewTextBoxColumnSN.Width = 40;
            dataGridViewTextBoxColumnSN.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;//根据窗体宽度占一定比例
            dataGridView_ConnectInfo.Columns.Add(dataGridViewTextBoxColumnSN);

            dataGridView_ConnectInfo.ReadOnly = true;    //数据列只读
            dataGridView_ConnectInfo.ColumnHeadersDefaultCellStyle.Font = this.Font; //设置列标题体
            dataGridView_ConnectInfo.DefaultCellStyle.Font = this.Font; //设置单元格字体
            // Replaces the AutoSize mode set in InitializeComponent, so the header height is
            // computed once by the AutoResizeColumnHeadersHeight call below and then stays fixed.
            dataGridView_ConnectInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;//禁止用户重新调整列标题的高度出现错误
            dataGridView_ConnectInfo.AutoGenerateColumns = false;
            dataGridView_ConnectInfo.AllowUserToAddRows = false;
            dataGridView_ConnectInfo.AllowUserToResizeRows = false;
            dataGridView_ConnectInfo.AllowUserToResizeColumns = false;
            dataGridView_ConnectInfo.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

            // 执行列标题高度根据内容自动调整
            dataGridView_ConnectInfo.AutoResizeColumnHeadersHeight();          
        }

        /// <summary>
        /// 更新语言文字
        /// </summary>
        /// <param name="langFileName">语言文件路径名</param>
        /// <param name="proxyLangName">引用语言表名称</param>
        /// <returns></returns>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            // Applies the language file to the form's controls, then reads the "FormMain_String"
            // section into the static table. Every instance shares that table, and
            // UpdateConnectInfo also reads it. The method always returns true.
            MultiLanguageUtils.UpdateLanguage(langFileName, this);          
            MultiLanguageUtils.ReadLanguageResource(langFileName, "FormMain_String", out _hsLangTable);
            this.UpdateDataGridViewLanguage(_hsLangTable);            
            return true;
        }

        /// <summary>
        /// 更新字体
        /// </summary>
        /// <param name="font">字体对象</param>
        /// <returns></returns>
        public bool UpdateFont(Font font)
        {

            return true;
        }

        /// <summary>
        /// 更新数据列表标题使用的语言文字
        /// </summary>
        /// <returns></returns>
        private void UpdateDataGridViewLanguage(Hashtable _hsTable)
        {
            // Each header is overwritten only when its key is found; a missing key keeps the
            // previous text, which starts as the English defaults. The SN header is never
            // translated here.
            string langTmp = string.Empty;     
            //连接情况标题字符串
            if (CustomTransform.GetLanguageString("DevicePort", _hsTable, out langTmp))
            {
                _listHeadNames[0] = langTmp;
            }

            //设备类型
            if (CustomTransform.GetLanguageString("DeviceType", _hsTable, out langTmp))
            {
                _listHeadNames[1] = langTmp;
            }

            //数量
            if (CustomTransform.GetLanguageString("DeviceCount", _hsTable, out langTmp))
            {
                _listHeadNames[2] = langTmp;
            }
        }

        /// <summary>
        /// 获取语言框架中NSCardType语言
        /// </summary>
        private string GetDeviceTypeLanguage(NSCardType deviceType)
        {
            // Maps a card type to a fixed display name without any table lookup. Several members
            // share one name: three E8000 variants give "E8000", and R and R_ROE give "H series".
            // Any type not listed falls back to its enum name through ToString.
            string langTmp = string.Empty;
            switch (deviceType)
            {
                case NSCardType.MCTRL500:
                    langTmp = "MCTRL500";
                    break;
                case NSCardType.MCTRL600_START:
                    langTmp = "MCTRL600/660";
                    break;
                case NSCardType.MCTRL300:
                    langTmp = "MCTRL300";
                    break;
                case NSCardType.MCTRL700:
                    langTmp = "MCTRL700";
                    break;
                case NSCardType.V3U:
                    langTmp = "V3U";
                    break;
                case NSCardType.MJ:
                    langTmp = "J6";
                    break;
                case NSCardType.MCTRL660_PRO:
                    langTmp = "MCTRL660 PRO";
                    break;
                case NSCardType.MCTRL660_ROE:
                    langTmp = "MCTRL660 ROE";
                    break;
                case NSCardType.E8000:
                case NSCardType.E8000_ROE:
                case NSCardType.E8000_P28S:
                    langTmp = "E8000";
                    break;
                case NSCardType.MRV500:
                    langTmp = "4K-Prime";
                    break;
                case NSCardType.MRV330:
                    langTmp = "NovaPro UHD";
                    break;
                case NSCardType.MRV320:
                    langTmp = "NovaPro UHD Jr";
                    break;
                case NSCardType.R:
                case NSCardType.R_ROE:
                    langTmp = "H series";
                    break;
                case NSCardType.K4S_N:
                    langTmp = "K4S-N";
                    break;
                case NSCardType.VX4S_N:
                    langTmp = "VX4S-N";
                    break;
                case NSCardType.NS_INSIDE_4K_1_2:
                    langTmp = "DP 4K 1-3";
                    break;
                default:
                    langTmp = deviceType.ToString();
                    break;
            }
            return langTmp;
        }

        /// <summary>
        /// 更新连接信息列表
        /// </summary>
        /// <param name="equipmentTable">设备信息表</param>
        public void UpdateConnectInfo(Dictionary<string, EquipmentInfo> equipmentTable)
        {
            //先刷新,清空已有列表
            this.ClearConnectInfo();
            // A null table leaves the grid empty and the caption text unchanged.
            if (equipmentTable == null) 
            {
                return;
            }
            int rowIndex = 0;
            // The keys are copied into an array so that rows can be produced by a plain index loop
            // over the ports.
            string[] portKey = new string[equipmentTable.Keys.Count];
            equipmentTable.Keys.CopyTo(portKey, 0);
            string langTmp = "";
            // If the "DeviceTotalCount" lookup fails, a built-in Chinese prefix is used for the
            // caption.
            if (!CustomTransform.GetLanguageString("DeviceTotalCount", _hsLangTable, out langTmp))
            {
                langTmp = "设备类型总个数:";
            }
            for (int i = 0; i < portKey.Length; i++)
            {
                // A row is added for every port before its count is checked, so a port with
                // EquipTypeCount of 0 leaves a blank row that still counts. For example, three
                // ports with one zero count give one blank row and a caption ending in "3".
                this.dataGridView_ConnectInfo.Rows.Add();
                rowIndex = this.dataGridView_ConnectInfo.RowCount - 1;
                // Moving the current cell to the new row makes the grid bring that row into view.
                this.dataGridView_ConnectInfo.CurrentCell = dataGridView_ConnectInfo.Rows[rowIndex].Cells[0];
                if (equipmentTable.ContainsKey(portKey[i]))
                {
                    if (equipmentTable[portKey[i]].EquipTypeCount > 0)
                    {
                        //更新
                        dataGridView_ConnectInfo[0, rowIndex].Value = portKey[i];
                        dataGridView_ConnectInfo[2, rowIndex].Value = equipmentTable[portKey[i]].EquipTypeCount;
                        // 如果单机设备
                        if (string.IsNullOrEmpty(equipmentTable[portKey[i]].SenderName))
                        {
                            // When there is no sender name, only the device type is shown.
                            // Otherwise the type and name are joined with a colon, for example
                            // "E8000:Main".
                            dataGridView_ConnectInfo[1, rowIndex].Value = this.GetDeviceTypeLanguage(CustomTransform.ModelIdToNSCarType((int)equipmentTable[portKey[i]].ModuleID));
                        }
                        else
                        {
                            string strType = string.Format("{0}:{1}", this.GetDeviceTypeLanguage(CustomTransform.ModelIdToNSCarType((int)equipmentTable[portKey[i]].ModuleID)), equipmentTable[portKey[i]].SenderName);
                            dataGridView_ConnectInfo[1, rowIndex].Value = strType;
                        }

                        // With two or more instances, their first sender SNs are joined with
                        // commas and the trailing comma is removed. For example, SNs A and B
                        // become "A,B". Because the list holds at least two entries, the builder
                        // is never empty when its last character is removed.
                        if (equipmentTable[portKey[i]].EquipmentInfoList.Count > 1)//多实例
                        {
                            System.Text.StringBuilder snString = new System.Text.StringBuilder();
                            equipmentTable[portKey[i]].EquipmentInfoList.ForEach(x =>
                            {
                                snString.Append(x.FirstSenderSN);
                                snString.Append(",");
                            });
                            dataGridView_ConnectInfo[3, rowIndex].Value = snString.Remove(snString.Length - 1, 1);
                        }
                        else
                        {
                            dataGridView_ConnectInfo[3, rowIndex].Value = equipmentTable[portKey[i]].FirstSenderSN;
                        }
                    }
                }
            }
            // The caption is the prefix followed by the grid's row count, blank rows included.
            langTmp += this.dataGridView_ConnectInfo.RowCount.ToString();
            this.seperatePanel_ConnectInfo.Text = langTmp;
            dataGridView_ConnectInfo.Font = this.Font;
        }

        /// <summary>
        /// 删除无效的连接信息
        /// </summary>
        /// <param name="equipmentTable">设备信息表</param>
        private void RemoveInvalidInfo(Dictionary<string, EquipmentInfo> equipmentTable)
        {
            // Collects the indices of rows whose port cell is not a key in the table, then deletes
            // those rows.
            List<int> removeRowIndex = new List<int>();
            for (int i = 0; i < this.dataGridView_ConnectInfo.RowCount; i++)
            {
                if (this.dataGridView_ConnectInfo.Columns.Count <= 0)
                {
                    break;
                }
                // A null table flags no rows, so nothing is removed.
                if (equipmentTable != null && 
                   !equipmentTable.ContainsKey(dataGridView_ConnectInfo[0, i].Value.ToString()))
                {
                    removeRowIndex.Add(i);
                }
            }
            for (int j = 0; j < removeRowIndex.Count; j++)
            {
                if (this.dataGridView_ConnectInfo.RowCount <= j)
                {
                    return;
                }
                // Indices were collected in ascending order, and each earlier removal shifts later
                // rows up by one, so j is subtracted. For example, flagged rows 1 and 3 are
                // removed as row 1 and then row 2.
                dataGridView_ConnectInfo.Rows.RemoveAt(removeRowIndex[j] - j);
            }
        }

        /// <summary>
        /// 清空连接信息
        /// </summary>
        public void ClearConnectInfo()
        {
            // Removes every row but keeps the columns and the caption text.
            dataGridView_ConnectInfo.Rows.Clear();
        }

        /// <summary>
        /// 设置窗体绘制样式
        /// </summary>
        private void SetStyles()
        {
            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer together make all painting
            // happen off-screen in one WM_PAINT pass. ResizeRedraw repaints the whole form on
            // resize, so the rounded border is redrawn.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// 设置圆角窗体区域
        /// </summary>
        public void SetFrmRegion()
        {
            // Builds the path from the current Width and Height, so this should be called after
            // the form is sized. The region is not recomputed by itself when the form is resized
            // later.
            GraphicsPath path = this.CreatePath();
            this.Region = new Region(path);
        }

        /// <summary>
        /// 创建圆角区域路径
        /// </summary>
        /// <returns></returns>
        private GraphicsPath CreatePath()
        {
            GraphicsPath path = new GraphicsPath();
            Rectangle rect = new Rectangle();
            rect.X = 0;
            rect.Y = 0;
            rect.Width = this.Width;
            rect.Height = this.Height;
            // The value is used as the arc's bounding-box width and height, so it is a diameter:
            // 10 gives corners with a 5 px radius. With derivation set to 0, the right and bottom
            // arcs sit flush with the edges.
            int cornorRadius = 10;//角落半径
            int derivation = 0;//区域误差
            // The four arcs go clockwise starting at the left side of the top-left corner, 90°
            // each. CloseFigure then joins the last arc back to the first.
            path.AddArc(rect.X, rect.Y, cornorRadius, cornorRadius, 180, 90); //左上角
            path.AddArc(rect.Right - cornorRadius - derivation, rect.Y, cornorRadius, cornorRadius, 270, 90);//右上角
            path.AddArc(rect.Right - cornorRadius - derivation, rect.Bottom - cornorRadius - derivation, cornorRadius, cornorRadius, 0, 90); //右下角
            path.AddArc(rect.X, rect.Bottom - cornorRadius - derivation, cornorRadius, cornorRadius, 90, 90); //左下角
            path.CloseFigure();
            return path;
        }

        private void label_Close_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void label_Close_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Losing focus hides the form instead of closing it, so the instance and its grid contents
        /// remain for the next Show.
        /// </summary>
        private void FrmConnectInfo_Deactivate(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void FrmConnectInfo_Paint(object sender, PaintEventArgs e)
        {
            // The 4 px pen is centred on the path, so the outer half of the stroke lies outside
            // the rounded region and is clipped once SetFrmRegion has been applied.
            GraphicsPath path = this.CreatePath();
            using (Pen pen = new Pen(Color.FromArgb(150, 199, 250), 4))
            {
                e.Graphics.DrawPath(pen, path);
            }
        }

        private void crystalButton_Close_Click(object sender, EventArgs e)
        {
            // Like deactivation, the close button only hides the form.
            this.Hide();
        } 

        /// <summary>
        /// 消息相应函数
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // 屏蔽擦除背景消息
            if (m.Msg == 0x0014)
            {
            }
            else base.WndProc(ref m);
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base form release its
        /// controls.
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
        /// Designer layout: a grid anchored to all four sides, a 23 px close button in the
        /// top-right corner, and a gradient caption panel on a borderless 450×172 form at 0.9
        /// opacity that is hidden from the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView_ConnectInfo = new Nova.Control.DoubleBufferControl.DoublebufferDataGridView();
            this.crystalButton_Close = new Nova.Control.CrystalButton();
            this.seperatePanel_ConnectInfo = new Nova.Control.Panel.SeperatePanel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ConnectInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView_ConnectInfo
            // 
            this.dataGridView_ConnectInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView_ConnectInfo.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.dataGridView_ConnectInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView_ConnectInfo.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.PowderBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_ConnectInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_ConnectInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_ConnectInfo.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView_ConnectInfo.EnableHeadersVisualStyles = false;
            this.dataGridView_ConnectInfo.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(240)))), ((int)(((byte)(255)))));
            this.dataGridView_ConnectInfo.Location = new System.Drawing.Point(15, 34);
            this.dataGridView_ConnectInfo.Name = "dataGridView_ConnectInfo";
            this.dataGridView_ConnectInfo.RowHeadersVisible = false;
            this.dataGridView_ConnectInfo.RowTemplate.Height = 23;
            this.dataGridView_ConnectInfo.Size = new System.Drawing.Size(408, 126);
            this.dataGridView_ConnectInfo.TabIndex = 2;
            // 
            // crystalButton_Close
            // 
            this.crystalButton_Close.BackColor = System.Drawing.Color.PaleVioletRed;
            this.crystalButton_Close.BottonActivatedColor = System.Drawing.Color.Crimson;
            this.crystalButton_Close.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_Close.ButtonClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.crystalButton_Close.ButtonCornorRadius = 3;
            this.crystalButton_Close.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_Close.ButtonSelectedColor = System.Drawing.Color.Red;
            this.crystalButton_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.crystalButton_Close.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.crystalButton_Close.ForeColor = System.Drawing.Color.White;
            this.crystalButton_Close.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_Close.IsButtonFoucs = false;
            this.crystalButton_Close.Location = new System.Drawing.Point(426, 3);
            this.crystalButton_Close.Name = "crystalButton_Close";
            this.crystalButton_Close.Size = new System.Drawing.Size(23, 23);
            this.crystalButton_Close.TabIndex = 4;
            this.crystalButton_Close.Text = "×";
            this.crystalButton_Close.Transparency = 50;
            this.crystalButton_Close.UseVisualStyleBackColor = false;
            this.crystalButton_Close.Click += new System.EventHandler(this.crystalButton_Close_Click);
            // 
            // seperatePanel_ConnectInfo
            // 
            this.seperatePanel_ConnectInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.seperatePanel_ConnectInfo.ColorGradualType = Nova.Control.Panel.GradualColorPanel.GradualType.HORIZONTAL;
            this.seperatePanel_ConnectInfo.GradualStartColor = System.Drawing.Color.Blue;
            this.seperatePanel_ConnectInfo.GradualStopColor = System.Drawing.Color.LightBlue;
            this.seperatePanel_ConnectInfo.Location = new System.Drawing.Point(12, 3);
            this.seperatePanel_ConnectInfo.Name = "seperatePanel_ConnectInfo";
            this.seperatePanel_ConnectInfo.SeperateLineHeight = 2;
            this.seperatePanel_ConnectInfo.Size = new System.Drawing.Size(408, 19);
            this.seperatePanel_ConnectInfo.TabIndex = 5;
            this.seperatePanel_ConnectInfo.Text = "设备总个数:";
            // 
            // FrmConnectInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(450, 172);
            this.Controls.Add(this.seperatePanel_ConnectInfo);
            this.Controls.Add(this.crystalButton_Close);
            this.Controls.Add(this.dataGridView_ConnectInfo);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConnectInfo";
            this.Opacity = 0.9D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "LCT Service Provider";
            this.Deactivate += new System.EventHandler(this.FrmConnectInfo_Deactivate);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmConnectInfo_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_ConnectInfo)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
