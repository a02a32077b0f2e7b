using System;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.UI.Classes;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Asks for a line number and shows that line in the selected viewer (the left one when none is selected).
    /// </summary>
    public class GotoLineForm : DevExpress.XtraEditors.XtraForm
    {
        private NumericUpDown numLine;
        private Button btnOk;
        private Button btnCancel;

        public GotoLineForm()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            TextViewerUI viewer = Viewer;
            if (viewer != null)
            {
                numLine.Maximum = Math.Max(1, viewer.ScintillaCtrl.Lines.Count);
                numLine.Value = Math.Min(numLine.Maximum, viewer.CurrentLine + 1);
            }
            numLine.Select(0, numLine.Text.Length);
        }

        private static TextViewerUI Viewer => Elements.IsInitialized ? Elements.TextDifferencesUI.SelectedTextViewer ?? Elements.LeftTextViewerUI : null;

        private void btnOk_Click(object sender, EventArgs e)
        {
            TextViewerUI viewer = Viewer;
            if (viewer != null)
            {
                int line = (int)numLine.Value - 1;
                viewer.ShowLines(line, line);
                viewer.ScintillaCtrl.Focus();
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.numLine = new NumericUpDown();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // numLine
            // 
            this.numLine.Location = new System.Drawing.Point(12, 12);
            this.numLine.Minimum = 1;
            this.numLine.Name = "numLine";
            this.numLine.Size = new System.Drawing.Size(200, 20);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(56, 44);
            this.btnOk.Name = "btnOk";
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(137, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            // 
            // GotoLineForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(224, 79);
            this.Controls.Add(this.numLine);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GotoLineForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Go to line";
            this.ResumeLayout(false);
        }
    }
}
