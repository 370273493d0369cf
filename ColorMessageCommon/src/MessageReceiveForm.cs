/*
 * An invisible form (zero opacity, not shown in the taskbar) whose window procedure hands message
 * number 74 to subscribers of ReceiveMessage and sends all other messages to the base default
 * handling. The first subscriber-facing step is DefWndProc, which wraps the message in
 * ReceiveMessageEventArgs; the integer the handler returns becomes the message's result.
 */
using System;
using System.Windows.Forms;

namespace ColorMessageCommon
{
    public class ReceiveMessageEventArgs
    {
        private Message _m;

        public Message M
        {
            get { return _m; }
        }

        public ReceiveMessageEventArgs(ref Message m)
        {
            _m = m;
        }
    }

    public class MessageReceiveForm : Form
    {
        public event ReceiveMessageDelegate ReceiveMessage = null;

        /// <summary>
        /// Yields 0 when nothing is subscribed, so message 74 is still answered with a zero result
        /// rather than being passed to the base class.
        /// </summary>
        private int OnReceiveMessage(object sender, ReceiveMessageEventArgs e)
        {
            if (ReceiveMessage != null)
            {
                return ReceiveMessage(sender, e);
            }

            return 0;
        }

        #region private method

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 设计器生成的代码

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MessageReceiveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(138, 25);
            this.Name = "MessageReceiveForm";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.Text = "MessageReceiveForm";
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region private object

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        public MessageReceiveForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exceptions from handlers or base processing are caught here, so they never leave the
        /// window procedure.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            try
            {
                switch (m.Msg)
                {
                    case 74:
                        {
                            // The handler's int return is widened to IntPtr and stored as the
                            // reply to the sender.
                            m.Result = (IntPtr)OnReceiveMessage(this, new ReceiveMessageEventArgs(ref m));
                            break;
                        }
                    default:
                        {
                            // Every message other than 74 gets the form's normal default
                            // processing.
                            base.DefWndProc(ref m);
                            break;
                        }
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
