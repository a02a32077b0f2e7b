using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.UI;

namespace SelsaRen.SourceControlUI.UI.Controls
{
    /// <summary>
    /// Compare view of two scripts: a caption over each side, buttons to the next and previous difference, a
    /// separator line, and the merge session that shows the two scripts with their differences marked.
    /// </summary>
    public class MergeDiffTool : DevExpress.XtraEditors.XtraUserControl
    {
        private Panel pnlHeader;
        private DevExpress.XtraEditors.LabelControl lblLeftCaption;
        private DevExpress.XtraEditors.LabelControl lblRightCaption;
        private DevExpress.XtraEditors.SimpleButton btnPrevDiff;
        private DevExpress.XtraEditors.SimpleButton btnNextDiff;
        private Panel pnlSeparator;
        private MergedSessionUI mergedSessionUI;
        private string m_leftScript;
        private string m_rightScript;
        private bool m_scriptsAreFiles;

        public MergeDiffTool()
        {
            InitializeComponent();
        }

        /// <summary>
        /// File of the compare options; null keeps the viewer's own settings.
        /// </summary>
        public string OptionsFilePath { get; set; }

        /// <summary>
        /// Raised with the path of an external merge tool found for the options file.
        /// </summary>
        public event Action<string> BeyondCompareDefaultPath;
        public event Action<string> ExamDiffProDefaultPath;
        public event Action<string> KDiffProDefaultPath;

        /// <summary>
        /// The merge session that shows the two scripts.
        /// </summary>
        public MergedSessionUI MergedSessionUI1 => mergedSessionUI;

        /// <summary>
        /// Captions over the left and the right script.
        /// </summary>
        public void SetCaption(string leftCaption, string rightCaption)
        {
            lblLeftCaption.Text = leftCaption;
            lblRightCaption.Text = rightCaption;
        }

        /// <summary>
        /// Compares the two scripts, given as text or, with <paramref name="scriptsAreFiles"/>, as the paths of their
        /// files; with <paramref name="diffOnly"/> only the different lines are shown.
        /// </summary>
        public void CompareScripts(string leftScript, string rightScript, bool diffOnly = false, bool scriptsAreFiles = false)
        {
            Common.MergeDiff.Configuration.Configuration.INSTANCE.ShowDiffsOnly = diffOnly;
            m_leftScript = leftScript;
            m_rightScript = rightScript;
            m_scriptsAreFiles = scriptsAreFiles;

            if (scriptsAreFiles)
            {
                mergedSessionUI.CompareFiles(leftScript, rightScript);
            }
            else
            {
                mergedSessionUI.CompareStrings(leftScript, rightScript);
            }
        }

        /// <summary>
        /// Merges the two compared scripts in the named external tool (KDiff3, Beyond Compare or ExamDiff Pro, at the
        /// paths of <see cref="MergeToolSettings"/>) and gives the merged text; null when the tool wrote none.
        /// </summary>
        public string MergeScripts(string tool)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string left = Path.Combine(folder, "local.sql");
            string right = Path.Combine(folder, "remote.sql");
            string output = Path.Combine(folder, "merged.sql");
            File.WriteAllText(left, m_scriptsAreFiles ? File.ReadAllText(m_leftScript) : m_leftScript);
            File.WriteAllText(right, m_scriptsAreFiles ? File.ReadAllText(m_rightScript) : m_rightScript);

            string toolPath;
            string arguments;
            switch (tool.Replace(" ", string.Empty))
            {
                case "KDiff3":
                    toolPath = MergeToolSettings.KDiffPath;
                    arguments = $"\"{left}\" \"{right}\" -o \"{output}\"";
                    KDiffProDefaultPath?.Invoke(toolPath);
                    break;
                case "BeyondCompare":
                    toolPath = MergeToolSettings.BeyCompPath;
                    arguments = $"\"{left}\" \"{right}\" /mergeoutput=\"{output}\"";
                    BeyondCompareDefaultPath?.Invoke(toolPath);
                    break;
                default:
                    toolPath = MergeToolSettings.ExamDiffPath;
                    arguments = $"\"{left}\" \"{right}\" /o:\"{output}\"";
                    ExamDiffProDefaultPath?.Invoke(toolPath);
                    break;
            }

            using (Process process = Process.Start(toolPath, arguments))
            {
                process.WaitForExit();
            }

            return File.Exists(output) ? File.ReadAllText(output) : null;
        }

        /// <summary>
        /// The next and previous buttons lose their borders.
        /// </summary>
        public void RemoveBordersFromNextPrev()
        {
            foreach (Button button in new Button[] { btnPrevDiff, btnNextDiff })
            {
                button.FlatStyle = FlatStyle.Flat;
                button.FlatAppearance.BorderSize = 0;
            }
        }

        /// <summary>
        /// Shows or hides the line under the captions.
        /// </summary>
        public void ShowSeparator(bool show)
        {
            pnlSeparator.Visible = show;
        }

        private void btnPrevDiff_Click(object sender, EventArgs e)
        {
            mergedSessionUI.FindPrevDiffCommand.Execute();
        }

        private void btnNextDiff_Click(object sender, EventArgs e)
        {
            mergedSessionUI.FindNextDiffCommand.Execute();
        }

        private void pnlHeader_Resize(object sender, EventArgs e)
        {
            lblRightCaption.Left = pnlHeader.Width / 2;
        }

        private void InitializeComponent()
        {
            this.pnlHeader = new Panel();
            this.lblLeftCaption = new DevExpress.XtraEditors.LabelControl();
            this.lblRightCaption = new DevExpress.XtraEditors.LabelControl();
            this.btnPrevDiff = new DevExpress.XtraEditors.SimpleButton();
            this.btnNextDiff = new DevExpress.XtraEditors.SimpleButton();
            this.pnlSeparator = new Panel();
            this.mergedSessionUI = new MergedSessionUI();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblLeftCaption);
            this.pnlHeader.Controls.Add(this.lblRightCaption);
            this.pnlHeader.Controls.Add(this.btnPrevDiff);
            this.pnlHeader.Controls.Add(this.btnNextDiff);
            this.pnlHeader.Dock = DockStyle.Top;
            this.pnlHeader.Height = 28;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Resize += new EventHandler(this.pnlHeader_Resize);
            // 
            // lblLeftCaption
            // 
            this.lblLeftCaption.AutoSize = true;
            this.lblLeftCaption.Location = new Point(4, 7);
            this.lblLeftCaption.Name = "lblLeftCaption";
            // 
            // lblRightCaption
            // 
            this.lblRightCaption.AutoSize = true;
            this.lblRightCaption.Location = new Point(400, 7);
            this.lblRightCaption.Name = "lblRightCaption";
            // 
            // btnPrevDiff
            // 
            this.btnPrevDiff.Dock = DockStyle.Right;
            this.btnPrevDiff.Name = "btnPrevDiff";
            this.btnPrevDiff.Text = "Previous";
            this.btnPrevDiff.Width = 70;
            this.btnPrevDiff.Click += new EventHandler(this.btnPrevDiff_Click);
            // 
            // btnNextDiff
            // 
            this.btnNextDiff.Dock = DockStyle.Right;
            this.btnNextDiff.Name = "btnNextDiff";
            this.btnNextDiff.Text = "Next";
            this.btnNextDiff.Width = 70;
            this.btnNextDiff.Click += new EventHandler(this.btnNextDiff_Click);
            // 
            // pnlSeparator
            // 
            this.pnlSeparator.BackColor = SystemColors.ControlDark;
            this.pnlSeparator.Dock = DockStyle.Top;
            this.pnlSeparator.Height = 1;
            this.pnlSeparator.Name = "pnlSeparator";
            // 
            // mergedSessionUI
            // 
            this.mergedSessionUI.Dock = DockStyle.Fill;
            this.mergedSessionUI.Name = "mergedSessionUI";
            // 
            // MergeDiffTool
            // 
            this.Controls.Add(this.mergedSessionUI);
            this.Controls.Add(this.pnlSeparator);
            this.Controls.Add(this.pnlHeader);
            this.Name = "MergeDiffTool";
            this.Size = new Size(919, 597);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
