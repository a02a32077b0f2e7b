/*
 * Holds the user in a modal wait dialog until an IAsyncResult reports completion. The static
 * ShowDialog builds the form only for a pending operation. OnLoad then starts a timer whose ticks
 * poll IsCompleted and close the form once the work is done. Meanwhile OnClosing turns down close
 * requests for as long as the operation is still running.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Metro;

namespace SelsaRen.Common.UpdaterService.UI
{
    internal sealed class CancelForm : MetroForm
    {
        private readonly IAsyncResult asyncResult;
        /// <summary>
        /// Counts close requests made while the operation is still running; only the fifth such
        /// request is let through.
        /// </summary>
        private int attemptToClose;

        private IContainer components;
        private Label lblMessage;
        private Timer timer;

        private CancelForm(IAsyncResult r)
        {
            InitializeComponent();
            asyncResult = r;
        }

        public static void ShowDialog(IWin32Window owner, IAsyncResult r)
        {
            // A null or already completed result returns at once without showing anything.
            if (r != null && !r.IsCompleted)
            {
                using (var cf = new CancelForm(r))
                {
                    var form = owner as Form;
                    if (form != null)
                    {
                        cf.Icon = form.Icon;
                        cf.Text = form.Text;
                    }
                    cf.ShowDialog(owner);
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            timer.Tick += timer_Tick;
            timer.Enabled = true;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (asyncResult != null && !asyncResult.IsCompleted)
            {
                attemptToClose++;
                // Requests one to four are cancelled; on the fifth the count reaches 5 and the
                // form closes even though the work is unfinished.
                if (attemptToClose < 5)
                {
                    e.Cancel = true;
                    return;
                }
            }

            base.OnClosing(e);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (asyncResult == null || asyncResult.IsCompleted)
                Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblMessage = new Label();
            this.timer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Location = new Point(1, 49);
            this.usrBottomBar.Size = new Size(524, 41);
            this.usrBottomBar.UseWaitCursor = true;
            this.usrBottomBar.Visible = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new Point(1, 48);
            this.lblMessage.Margin = new Padding(10, 3, 3, 3);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(524, 1);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Cancelling pending operations...";
            this.lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            this.lblMessage.UseWaitCursor = true;
            // 
            // CancelForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(526, 91);
            this.Controls.Add(this.lblMessage);
            this.Name = "CancelForm";
            this.Text = "Cancel";
            this.UseWaitCursor = true;
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
