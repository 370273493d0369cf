using System.Drawing;
using System.Windows.Forms;

namespace Nova.GigabitController
{
    /// <summary>
    /// Start-up window shown while FormMain_Load prepares the program; SetStatus shows the current
    /// step at once, even though the UI thread is busy loading.
    /// </summary>
    public class FrmInitial : Form
    {
        private readonly Label label_status = new Label { Name = "label_status", Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleLeft, BackColor = Color.Transparent };

        public FrmInitial()
        {
            this.Name = "FrmInitial";
            this.FormBorderStyle = FormBorderStyle.None;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(480, 300);
            this.Controls.Add(label_status);
        }

        public void SetStatus(string status)
        {
            label_status.Text = status;
            label_status.Refresh();
        }
    }
}
