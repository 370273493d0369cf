// Stand-ins for the maker's correction UI pieces the lightspot correction tool uses: the progress
// dialog (Nova.LCT.GigabitSystem.UI.Form_Processing), the online correction upload parameters
// (UC_OnLineCorrection), the picture shown on the LED screen (Frm_CorrectionDisplay), the
// confirm bar under a frame selection (UC_SelectAffirm) and the third-party ColorSlider (not served
// by any registry; a TrackBar here).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.LCT.CorrectionProtocol;
using Nova.LCT.GigabitSystem.Common;
using Nova.Resource.Language;

namespace Nova.LCT.GigabitSystem.UI
{
    /// <summary>The progress dialog shown modally while the owner's work runs; closed by the owner.</summary>
    public class Form_Processing : Form_ProcessingEx
    {
        public DialogResult ShowProcessTextDialog(IWin32Window owner, string processText)
        {
            ProcessText = processText;
            return ShowDialog(owner);
        }

        public void RefreshText(IWin32Window owner, string processText)
        {
            ProcessText = processText;
        }
    }

    public partial class UC_OnLineCorrection : UserControl
    {
        public enum UploadCoefsMode
        {
            /// <summary>The coefficients of every point of the area.</summary>
            Data2CoefsAllPoints,
            /// <summary>Only the points that changed.</summary>
            Data2CoefsChangedPoints
        }

        public class UploadCoefsParamsters
        {
            public UploadCoefsMode UploadCoefsModeType { get; set; }
            public List<UpdateCoefLedInfo> WriteCoefsInfos { get; set; }
        }
    }
}

namespace Nova.LCT.GigabitSystem.Correction.Control
{
    /// <summary>
    /// The picture shown on the LED screen while correcting: one pixel of Bmp per LED, over a
    /// coloured background, with the frame being selected drawn on top.
    /// </summary>
    public class Frm_CorrectionDisplay : Form
    {
        private readonly PictureBox _picture = new PictureBox { SizeMode = PictureBoxSizeMode.Normal };
        private Rectangle _selectRect = Rectangle.Empty;
        private int _selectType;

        /// <summary>Where the screen's picture starts on the desktop.</summary>
        public Point StartPoint { get; set; }

        public Bitmap Bmp
        {
            get { return (Bitmap)_picture.Image; }
            set { _picture.Image = value; }
        }

        public Frm_CorrectionDisplay()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.Black;
            Controls.Add(_picture);
            _picture.Paint += Picture_Paint;
        }

        public bool UpdateLanguage(string langFileName)
        {
            return MultiLanguageUtils.UpdateLanguage(langFileName, this);
        }

        /// <summary>The form covers the whole screen (size) in one colour.</summary>
        public void setFormBackImage(Color backColor, Size size)
        {
            BackColor = backColor;
            ClientSize = size;
        }

        /// <summary>The picture covers size at location (screen pixels), over a background of backColor.</summary>
        public void setPictureBackImage(Color backColor, Point location, Size size)
        {
            _picture.BackColor = backColor;
            _picture.Location = location;
            _picture.Size = size;
        }

        /// <summary>Draws the frame being selected (in LEDs); selectType 2 is a rectangle, 3 an ellipse.</summary>
        public void DrawPicture(Rectangle lightRect, int selectType)
        {
            _selectRect = lightRect;
            _selectType = selectType;
            _picture.Invalidate();
        }

        public void removeRect()
        {
            _selectRect = Rectangle.Empty;
            _picture.Invalidate();
        }

        private void Picture_Paint(object sender, PaintEventArgs e)
        {
            if (_selectRect.Width <= 0 || _selectRect.Height <= 0)
            {
                return;
            }
            using (var pen = new Pen(Color.White, 1))
            {
                if (_selectType == 3)
                    e.Graphics.DrawEllipse(pen, _selectRect);
                else
                    e.Graphics.DrawRectangle(pen, _selectRect);
            }
        }
    }
}

namespace Nova.LCT.GigabitSystem.Common.Controls
{
    /// <summary>The bar shown under a frame selection: select its points, deselect them, or cancel.</summary>
    public class UC_SelectAffirm : UserControl
    {
        private readonly Button _select = new Button { Name = "button_Select", Text = "选中", Width = 60 };
        private readonly Button _unselect = new Button { Name = "button_Unselect", Text = "取消选中", Width = 70 };
        private readonly Button _cancel = new Button { Name = "button_Cancel", Text = "取消", Width = 60 };

        public event EventHandler SelectClick;
        public event EventHandler UnselectClick;
        public event EventHandler CancelClick;

        public UC_SelectAffirm()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, WrapContents = false };
            panel.Controls.Add(_cancel);
            panel.Controls.Add(_unselect);
            panel.Controls.Add(_select);
            Controls.Add(panel);
            Size = new Size(210, 32);
            BorderStyle = BorderStyle.FixedSingle;
            _select.Click += (s, e) => SelectClick?.Invoke(this, e);
            _unselect.Click += (s, e) => UnselectClick?.Invoke(this, e);
            _cancel.Click += (s, e) => CancelClick?.Invoke(this, e);
        }
    }
}

namespace ColorSlider
{
    /// <summary>The slider of the ColorSlider library: Value between Minimum and Maximum, ValueChanged.</summary>
    public class ColorSlider : TrackBar
    {
        public ColorSlider()
        {
            TickStyle = TickStyle.None;
        }
    }
}
