// Stand-ins for the maker's WinForms control kit (Nova.Control, Nova.Drawing): plain WinForms
// controls with the members the project's designers and forms use.
using System.Drawing;
using System.Windows.Forms;

namespace Nova.Control
{
    /// <summary>The maker's styled button; a plain Button that keeps the look its designers set.</summary>
    public partial class CrystalButton : Button
    {
        public Color BottonActivatedColor { get; set; }
        public Color ButtonBusyBorderColor { get; set; }
        public Color ButtonClickColor { get; set; }
        public int ButtonCornorRadius { get; set; }
        public Color ButtonFreeBorderColor { get; set; }
        public Color ButtonSelectedColor { get; set; }
        public bool IsButtonFoucs { get; set; }
        public int Transparency { get; set; }
    }

    /// <summary>A combo box that shows the selected item's text as a tooltip.</summary>
    public class ComboBoxWithTooltip : ComboBox
    {
    }

    public class TrackBar : System.Windows.Forms.TrackBar
    {
    }
}

namespace Nova.Control.Panel
{
    /// <summary>A panel filled with a colour gradient from GradualStartColor to GradualStopColor.</summary>
    public partial class GradualColorPanel : System.Windows.Forms.Panel
    {
        public enum GradualType
        {
            HORIZONTAL,
            VERTICAL,
            Gradual_Horizontal = HORIZONTAL,
            Gradual_Vertical = VERTICAL
        }

        public GradualType ColorGradualType { get; set; }
        public Color GradualStartColor { get; set; }
        public Color GradualStopColor { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Rectangle area = GradientArea();
            if (area.Width <= 0 || area.Height <= 0)
            {
                return;
            }
            float angle = ColorGradualType == GradualType.HORIZONTAL ? 0f : 90f;
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(area, GradualStartColor, GradualStopColor, angle))
            {
                e.Graphics.FillRectangle(brush, area);
            }
        }

        /// <summary>The part of the panel the gradient fills.</summary>
        protected virtual Rectangle GradientArea()
        {
            return ClientRectangle;
        }
    }

    /// <summary>A panel whose bottom separator line, SeperateLineHeight high, carries the gradient.</summary>
    public partial class SeperatePanel : GradualColorPanel
    {
        public int SeperateLineHeight { get; set; }

        protected override Rectangle GradientArea()
        {
            return new Rectangle(0, ClientSize.Height - SeperateLineHeight, ClientSize.Width, SeperateLineHeight);
        }
    }
}

namespace Nova.Control.DoubleBufferControl
{
    public class DoublebufferDataGridView : DataGridView
    {
        public DoublebufferDataGridView()
        {
            DoubleBuffered = true;
        }
    }
}

namespace Nova.Drawing
{
    /// <summary>Applies one font to every control of the forms attached to it.</summary>
    public class FontAdjuster
    {
        private readonly System.Collections.Generic.List<System.Windows.Forms.Control> _attached = new System.Collections.Generic.List<System.Windows.Forms.Control>();

        public void Attach(System.Windows.Forms.Control control)
        {
            if (!_attached.Contains(control))
                _attached.Add(control);
        }

        public void UpdateFont(Font font)
        {
            if (font == null)
                return;
            foreach (System.Windows.Forms.Control control in _attached)
                control.Font = font;
        }
    }
}
