// Stand-ins for the maker's WinForms control kit (Nova.Control, Nova.Drawing): plain WinForms
// controls with the members the project's designers and forms use.
using System.Drawing;
using System.Windows.Forms;

namespace Nova.Control
{
    /// <summary>The maker's styled button; a plain Button here.</summary>
    public class CrystalButton : Button
    {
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
    /// <summary>A panel drawn with a separator line.</summary>
    public class SeperatePanel : System.Windows.Forms.Panel
    {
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
