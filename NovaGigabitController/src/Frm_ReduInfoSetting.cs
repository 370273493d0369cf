/*
 * Load fills four spinners from a working redundancy record, and the OK click writes their values
 * back into that same record and raises SettingReduCompleteEvent with the edit mode and the row
 * index. The dialog edits its own record: a new default one, or the Clone() of the caller's
 * record, and never the caller's object directly. Spinner limits come from InitializeComponent
 * (sender 1 to 20, port 1 to 8), and MaxPortCount can narrow the port limits before Load runs. The
 * edit mode decides whether the dialog stays open after OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nova.Control;
using Nova.LCT.GigabitSystem.Common;
using Nova.Resource.Language;
using Nova.Windows.Forms;

namespace Nova.GigabitController
{
    /// <summary>
    /// Dialog for one redundancy pair: master sender and port, slave sender and port. Edited values
    /// leave only through SettingReduCompleteEvent.
    /// </summary>
    public class Frm_ReduInfoSetting : Form
    {
        /// <summary>
        /// Passed unchanged into every event so the subscriber knows which row to update. The
        /// parameterless constructor leaves it at 0.
        /// </summary>
        private int _settingRowIndex = 0;
        /// <summary>
        /// After any OK click this holds the last spinner values, even when no subscriber was
        /// attached.
        /// </summary>
        public SenderRedundancyInfo SenderReduInfo
        {
            get
            {
                return this._senderReduInfo;
            }
        }
        private SenderRedundancyInfo _senderReduInfo = null;
        /// <summary>
        /// The parameterless constructor keeps this default, so that dialog stays open after each
        /// OK.
        /// </summary>
        private ReduEditType _reduEditType = ReduEditType.AddRedu;
        private Label label_masterSenderIndex;
        private Label label_masterPortIndex;
        private Label label_slavePortIndex;
        private Label label_slaveSenderIndex;
        private GroupBox groupBox1;
        private CrystalButton crystalButton_OK;
        private CrystalButton crystalButton_close;
        private NumericUpDown nU_slaveSenderIndex;
        private NumericUpDown nU_slavePortIndex;
        private NumericUpDown nU_masterPortIndex;
        private NumericUpDown nU_masterSenderIndex;
        private IContainer components = null;
        /// <summary>
        /// Caps both port spinners. Set it before the form loads so the out-of-range handling in
        /// Load uses this limit. A maximum below a spinner's current value pulls that value down to
        /// it.
        /// </summary>
        public int MaxPortCount
        {
            set
            {
                this.nU_masterPortIndex.Maximum = value;
                this.nU_slavePortIndex.Maximum = value;
            }
        }
        /// <summary>
        /// Raised only from the OK click, once per click.
        /// </summary>
        internal event SettingReduCompleteEventHandler SettingReduCompleteEvent;


        public Frm_ReduInfoSetting()
        {
            this.InitializeComponent();
            // This is the same default record the other constructor uses for a null argument.
            this._senderReduInfo = new SenderRedundancyInfo(1, 1, 1, 2);
        }

        public Frm_ReduInfoSetting(SenderRedundancyInfo senderReduInfo, ReduEditType reduEditType, int settingRowIndex)
        {
            this.InitializeComponent();
            this._reduEditType = reduEditType;
            this._settingRowIndex = settingRowIndex;
            // A null record is replaced by a new one, so Load and OK always have a record to read.
            // Otherwise the dialog edits the Clone() result.
            if (senderReduInfo == null)
            {
                this._senderReduInfo = new SenderRedundancyInfo(1, 1, 1, 2);
            }
            else
            {
                this._senderReduInfo = (SenderRedundancyInfo)senderReduInfo.Clone();
            }
        }

        private void Frm_ReduInfoSetting_Load(object sender, EventArgs e)
        {
            // Sender indices are assigned unchecked. Outside the spinner range of 1 to 20 the
            // Value setter throws.
            this.nU_masterSenderIndex.Value = this._senderReduInfo.MasterSenderIndex;
            // A stored port above the current maximum falls back to port 1.
            if (this._senderReduInfo.MasterPortIndex > this.nU_masterPortIndex.Maximum)
            {
                // A stored port of 0 would also throw here, because the Value setter rejects
                // anything below the spinner's Minimum of 1.
                this.nU_masterPortIndex.Value = 1M;
            }
            else
            {
                this.nU_masterPortIndex.Value = this._senderReduInfo.MasterPortIndex;
            }
            // Like the master sender, this is assigned without a range check.
            this.nU_slaveSenderIndex.Value = this._senderReduInfo.SlaveSenderIndex;
            if (this._senderReduInfo.SlavePortIndex > this.nU_slavePortIndex.Maximum)
            {
                // This tests the spinner's present value, not the record. The value starts at 2
                // and drops below 2 only when the maximum is below 2. With maximum 4 and a stored
                // slave port 6 the spinner shows 2; with maximum 1 it shows 1.
                if (this.nU_slavePortIndex.Value < 2M)
                {
                    this.nU_slavePortIndex.Value = 1;
                }
                else
                {
                    this.nU_slavePortIndex.Value = 2;
                }
            }
            else
            {
                // Reached only when the stored port is within the maximum. A stored port below 1
                // still throws.
                this.nU_slavePortIndex.Value = this._senderReduInfo.SlavePortIndex;
            }
        }

        private void crystalButton_OK_Click(object sender, EventArgs e)
        {
            // The byte casts hold while the spinner maxima stay at 255 or below. A larger value
            // makes the cast throw.
            this._senderReduInfo.MasterSenderIndex = (byte)this.nU_masterSenderIndex.Value;
            // Each field is read from its spinner at click time, so edits made after Load are what
            // get stored.
            this._senderReduInfo.MasterPortIndex = (byte)this.nU_masterPortIndex.Value;
            this._senderReduInfo.SlaveSenderIndex = (byte)this.nU_slaveSenderIndex.Value;
            this._senderReduInfo.SlavePortIndex = (byte)this.nU_slavePortIndex.Value;
            // Add mode clears the button's OK result so the form stays open for more entries.
            // Modify mode lets it close after the event. Every add event carries the same record
            // object, which the next OK overwrites.
            if (this._reduEditType == ReduEditType.AddRedu)
            {
                base.DialogResult = DialogResult.None;
                // The mode in the event arguments is a constant matching the branch taken, which
                // always equals _reduEditType.
                this.OnSettingCompleteEvent(this, new SettingReduCompleteEventArgs(ReduEditType.AddRedu, this._senderReduInfo, this._settingRowIndex));
            }
            else
            {
                this.OnSettingCompleteEvent(this, new SettingReduCompleteEventArgs(ReduEditType.ModifyRedu, this._senderReduInfo, this._settingRowIndex));
            }
        }

        /// <summary>
        /// Subscribers run synchronously inside the OK click, before any close triggered by the
        /// button's DialogResult.
        /// </summary>
        private void OnSettingCompleteEvent(object sender, SettingReduCompleteEventArgs args)
        {
            // With no subscriber the delegate is null, so the event is raised only when something
            // listens.
            if (this.SettingReduCompleteEvent != null)
            {
                this.SettingReduCompleteEvent(sender, args);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The spinner defaults set here are overwritten in Load. When the form is shown with
        /// ShowDialog, the close button ends the dialog through its Cancel result without raising
        /// the event, because it has no Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_masterSenderIndex = new Label();
            this.label_masterPortIndex = new Label();
            this.label_slavePortIndex = new Label();
            this.label_slaveSenderIndex = new Label();
            this.groupBox1 = new GroupBox();
            this.nU_slaveSenderIndex = new NumericUpDown();
            this.nU_slavePortIndex = new NumericUpDown();
            this.nU_masterPortIndex = new NumericUpDown();
            this.nU_masterSenderIndex = new NumericUpDown();
            this.crystalButton_OK = new CrystalButton();
            this.crystalButton_close = new CrystalButton();
            this.groupBox1.SuspendLayout();
            this.nU_slaveSenderIndex.BeginInit();
            this.nU_slavePortIndex.BeginInit();
            this.nU_masterPortIndex.BeginInit();
            this.nU_masterSenderIndex.BeginInit();
            base.SuspendLayout();
            this.label_masterSenderIndex.AutoEllipsis = true;
            this.label_masterSenderIndex.Location = new Point(0x10, 0x11);
            this.label_masterSenderIndex.Name = "label_masterSenderIndex";
            this.label_masterSenderIndex.Size = new Size(0x98, 0x1a);
            this.label_masterSenderIndex.TabIndex = 0;
            this.label_masterSenderIndex.Text = "主发送卡序号：";
            this.label_masterSenderIndex.TextAlign = ContentAlignment.TopRight;
            this.label_masterPortIndex.AutoEllipsis = true;
            this.label_masterPortIndex.Location = new Point(0x10, 0x2e);
            this.label_masterPortIndex.Name = "label_masterPortIndex";
            this.label_masterPortIndex.Size = new Size(0x98, 0x1a);
            this.label_masterPortIndex.TabIndex = 1;
            this.label_masterPortIndex.Text = "主网口序号：";
            this.label_masterPortIndex.TextAlign = ContentAlignment.TopRight;
            this.label_slavePortIndex.AutoEllipsis = true;
            this.label_slavePortIndex.Location = new Point(0x13a, 0x2e);
            this.label_slavePortIndex.Name = "label_slavePortIndex";
            this.label_slavePortIndex.Size = new Size(0x98, 0x1a);
            this.label_slavePortIndex.TabIndex = 3;
            this.label_slavePortIndex.Text = "从网口序号：";
            this.label_slavePortIndex.TextAlign = ContentAlignment.TopRight;
            this.label_slaveSenderIndex.AutoEllipsis = true;
            this.label_slaveSenderIndex.Location = new Point(0x13a, 0x11);
            this.label_slaveSenderIndex.Name = "label_slaveSenderIndex";
            this.label_slaveSenderIndex.Size = new Size(0x98, 0x1a);
            this.label_slaveSenderIndex.TabIndex = 2;
            this.label_slaveSenderIndex.Text = "从发送卡序号：";
            this.label_slaveSenderIndex.TextAlign = ContentAlignment.TopRight;
            this.groupBox1.Controls.Add(this.nU_slaveSenderIndex);
            this.groupBox1.Controls.Add(this.nU_slavePortIndex);
            this.groupBox1.Controls.Add(this.nU_masterPortIndex);
            this.groupBox1.Controls.Add(this.nU_masterSenderIndex);
            this.groupBox1.Controls.Add(this.label_masterSenderIndex);
            this.groupBox1.Controls.Add(this.label_slavePortIndex);
            this.groupBox1.Controls.Add(this.label_masterPortIndex);
            this.groupBox1.Controls.Add(this.label_slaveSenderIndex);
            this.groupBox1.Location = new Point(6, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x24a, 0x51);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.nU_slaveSenderIndex.Location = new Point(0x1e6, 15);
            this.nU_slaveSenderIndex.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nU_slaveSenderIndex.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nU_slaveSenderIndex.Name = "nU_slaveSenderIndex";
            this.nU_slaveSenderIndex.Size = new Size(0x3d, 0x15);
            this.nU_slaveSenderIndex.TabIndex = 1;
            this.nU_slaveSenderIndex.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nU_slavePortIndex.Location = new Point(0x1e6, 0x2c);
            this.nU_slavePortIndex.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            this.nU_slavePortIndex.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nU_slavePortIndex.Name = "nU_slavePortIndex";
            this.nU_slavePortIndex.Size = new Size(0x3d, 0x15);
            this.nU_slavePortIndex.TabIndex = 3;
            this.nU_slavePortIndex.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.nU_masterPortIndex.Location = new Point(0xb6, 0x2f);
            this.nU_masterPortIndex.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
            this.nU_masterPortIndex.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nU_masterPortIndex.Name = "nU_masterPortIndex";
            this.nU_masterPortIndex.Size = new Size(0x3d, 0x15);
            this.nU_masterPortIndex.TabIndex = 2;
            this.nU_masterPortIndex.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nU_masterSenderIndex.Location = new Point(0xb6, 0x10);
            this.nU_masterSenderIndex.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nU_masterSenderIndex.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nU_masterSenderIndex.Name = "nU_masterSenderIndex";
            this.nU_masterSenderIndex.Size = new Size(0x3d, 0x15);
            this.nU_masterSenderIndex.TabIndex = 0;
            this.nU_masterSenderIndex.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.crystalButton_OK.AutoEllipsis = true;
            this.crystalButton_OK.BackColor = Color.DodgerBlue;
            this.crystalButton_OK.BottonActivatedColor = Color.LimeGreen;
            this.crystalButton_OK.ButtonBusyBorderColor = Color.DimGray;
            this.crystalButton_OK.ButtonClickColor = Color.Green;
            this.crystalButton_OK.ButtonCornorRadius = 5;
            this.crystalButton_OK.ButtonFreeBorderColor = Color.DimGray;
            this.crystalButton_OK.ButtonSelectedColor = Color.LimeGreen;
            this.crystalButton_OK.DialogResult = DialogResult.OK;
            this.crystalButton_OK.ForeColor = Color.Black;
            this.crystalButton_OK.ImageAlign = ContentAlignment.MiddleLeft;
            this.crystalButton_OK.IsButtonFoucs = false;
            this.crystalButton_OK.Location = new Point(0x5e, 90);
            this.crystalButton_OK.Name = "crystalButton_OK";
            this.crystalButton_OK.Size = new Size(80, 30);
            this.crystalButton_OK.TabIndex = 4;
            this.crystalButton_OK.Text = "确定";
            this.crystalButton_OK.Transparency = 50;
            this.crystalButton_OK.UseVisualStyleBackColor = false;
            this.crystalButton_OK.Click += new EventHandler(this.crystalButton_OK_Click);
            this.crystalButton_close.AutoEllipsis = true;
            this.crystalButton_close.BackColor = Color.DodgerBlue;
            this.crystalButton_close.BottonActivatedColor = Color.LimeGreen;
            this.crystalButton_close.ButtonBusyBorderColor = Color.DimGray;
            this.crystalButton_close.ButtonClickColor = Color.Green;
            this.crystalButton_close.ButtonCornorRadius = 5;
            this.crystalButton_close.ButtonFreeBorderColor = Color.DimGray;
            this.crystalButton_close.ButtonSelectedColor = Color.LimeGreen;
            this.crystalButton_close.DialogResult = DialogResult.Cancel;
            this.crystalButton_close.ForeColor = Color.Black;
            this.crystalButton_close.ImageAlign = ContentAlignment.MiddleLeft;
            this.crystalButton_close.IsButtonFoucs = false;
            this.crystalButton_close.Location = new Point(0x18e, 0x59);
            this.crystalButton_close.Name = "crystalButton_close";
            this.crystalButton_close.Size = new Size(80, 30);
            this.crystalButton_close.TabIndex = 5;
            this.crystalButton_close.Text = "关闭";
            this.crystalButton_close.Transparency = 50;
            this.crystalButton_close.UseVisualStyleBackColor = false;
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.AliceBlue;
            base.ClientSize = new Size(0x25c, 0x84);
            base.Controls.Add(this.crystalButton_close);
            base.Controls.Add(this.crystalButton_OK);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Frm_ReduInfoSetting";
            base.ShowInTaskbar = false;
            this.Text = "冗余信息设置";
            base.Load += new EventHandler(this.Frm_ReduInfoSetting_Load);
            this.groupBox1.ResumeLayout(false);
            this.nU_slaveSenderIndex.EndInit();
            this.nU_slavePortIndex.EndInit();
            this.nU_masterPortIndex.EndInit();
            this.nU_masterSenderIndex.EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// AddRedu clears the OK result so the dialog can take several entries, while ModifyRedu
        /// lets the dialog close after one.
        /// </summary>
        public enum ReduEditType
        {
            AddRedu,
            ModifyRedu
        }

        internal delegate void SettingReduCompleteEventHandler(object sender, SettingReduCompleteEventArgs args);

        /// <summary>
        /// Carries the edit mode, the edited record and the row index given to the dialog's
        /// constructor.
        /// </summary>
        internal class SettingReduCompleteEventArgs : EventArgs
        {
            /// <summary>
            /// These are public fields set once by the constructor. SenderReduInfo refers to the
            /// dialog's working record, which the next OK click overwrites.
            /// </summary>
            public ReduEditType ReduEditType;
            public SenderRedundancyInfo SenderReduInfo;
            public int SettingRowIndex;
            public SettingReduCompleteEventArgs(ReduEditType reduEditType, SenderRedundancyInfo senderReduInfo, int settingRowIndex)
            {
                this.ReduEditType = reduEditType;
                this.SenderReduInfo = senderReduInfo;
                this.SettingRowIndex = settingRowIndex;
            }
        }
    }
}
