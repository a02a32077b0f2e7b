using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Metro;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Controls.Refactor
{
    public class RefactorGeneratedScript : UserControl
    {
        private IContainer components;
        private SyntaxEditor edtGeneratedScript;
        private ContextMenuStrip cmsCopyAll;
        private AxMetroPanel pnlRefactorGeneratedScript;
        private ToolStripMenuItem tsmiCopyAll;

        public RefactorGeneratedScript()
        {
            InitializeComponent();

            edtGeneratedScript.Document.LoadLanguageFromXml(BackwardCompatibilityHelper.StringToStream(CommonIcons.SQLEditor), 0);
            tsmiCopyAll.Image = CommonIcons.Copy_16;
            SetShortcutState(false);

            edtGeneratedScript.GotFocus += EdtGeneratedScriptGotFocus;
            edtGeneratedScript.LostFocus += EdtGeneratedScriptLostFocus;
        }

        public void SetShortcutState(bool shortcutState)
        {
            if (shortcutState)
            {
                tsmiCopyAll.ShortcutKeys = Keys.Control | Keys.C;
            }
            else
            {
                tsmiCopyAll.ShortcutKeys = Keys.None;
            }

        }
        public void InitGeneratedScriptControl(string generatedScriptText)
        {
            edtGeneratedScript.Text = string.Empty;
            if (!string.IsNullOrEmpty(generatedScriptText))
            {
                edtGeneratedScript.Text = generatedScriptText;
            }
        }

        private void EdtGeneratedScriptLostFocus(object sender, System.EventArgs e)
        {
            SetShortcutState(false);
        }

        private void EdtGeneratedScriptGotFocus(object sender, System.EventArgs e)
        {
            SetShortcutState(true);
        }

        private void CmsCopyAllItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(edtGeneratedScript.Text))
                {
                   Clipboard.SetText(edtGeneratedScript.Text);
                }
            }
            catch (System.Exception ex)
            {
                RefactorLogger.Instance.Info(GuiStrings.GUI_ALL_REFACTORS_CONTEXT_COMMAND_ERROR_GENERAL, ex.Message);
                RefactorLogger.Instance.Exception(ex);
                throw;
            }
        }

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
            ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer visualStudio2005SyntaxEditorRenderer1 = new ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer();
            this.edtGeneratedScript = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.cmsCopyAll = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiCopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlRefactorGeneratedScript = new SelsaRen.Common.Metro.AxMetroPanel();
            this.cmsCopyAll.SuspendLayout();
            this.pnlRefactorGeneratedScript.SuspendLayout();
            this.SuspendLayout();
            // 
            // edtGeneratedScript
            // 
            this.edtGeneratedScript.AcceptsTab = false;
            this.edtGeneratedScript.ContextMenuStrip = this.cmsCopyAll;
            this.edtGeneratedScript.Dock = System.Windows.Forms.DockStyle.Fill;
            document1.ReadOnly = true;
            this.edtGeneratedScript.Document = document1;
            this.edtGeneratedScript.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.edtGeneratedScript.IndicatorMarginVisible = false;
            this.edtGeneratedScript.LineNumberMarginFont = new System.Drawing.Font("Courier New", 8.25F);
            this.edtGeneratedScript.LineNumberMarginVisible = true;
            this.edtGeneratedScript.LineNumberMarginWidth = 26;
            this.edtGeneratedScript.Location = new System.Drawing.Point(0, 0);
            this.edtGeneratedScript.Margin = new System.Windows.Forms.Padding(0);
            this.edtGeneratedScript.Name = "edtGeneratedScript";
            visualStudio2005SyntaxEditorRenderer1.LineNumberMarginBackgroundFill = new ActiproSoftware.Drawing.SolidColorBackgroundFill(System.Drawing.SystemColors.Control);
            visualStudio2005SyntaxEditorRenderer1.ResetAllPropertiesOnSystemColorChange = false;
            this.edtGeneratedScript.Renderer = visualStudio2005SyntaxEditorRenderer1;
            this.edtGeneratedScript.ScrollBarType = ActiproSoftware.SyntaxEditor.ScrollBarType.Both;
            this.edtGeneratedScript.Size = new System.Drawing.Size(542, 249);
            this.edtGeneratedScript.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
            this.edtGeneratedScript.TabIndex = 6;
            this.edtGeneratedScript.WordWrap = ActiproSoftware.SyntaxEditor.WordWrapType.Word;
            // 
            // cmsCopyAll
            // 
            this.cmsCopyAll.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCopyAll});
            this.cmsCopyAll.Name = "contextMenuStrip1";
            this.cmsCopyAll.Size = new System.Drawing.Size(118, 26);
            this.cmsCopyAll.ItemClicked += new ToolStripItemClickedEventHandler(CmsCopyAllItemClicked);
            // 
            // tsmiCopyAll
            // 
            this.tsmiCopyAll.Name = "tsmiCopyAll";
            this.tsmiCopyAll.Size = new System.Drawing.Size(117, 22);
            this.tsmiCopyAll.Text = "Copy all";
            // 
            // pnlRefactorGeneratedScript
            // 
            this.pnlRefactorGeneratedScript.Controls.Add(this.edtGeneratedScript);
            this.pnlRefactorGeneratedScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRefactorGeneratedScript.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlRefactorGeneratedScript.Location = new System.Drawing.Point(0, 0);
            this.pnlRefactorGeneratedScript.Name = "pnlRefactorGeneratedScript";
            this.pnlRefactorGeneratedScript.Size = new System.Drawing.Size(542, 249);
            this.pnlRefactorGeneratedScript.TabIndex = 7;
            // 
            // RefactorGeneratedScript
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.pnlRefactorGeneratedScript);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RefactorGeneratedScript";
            this.Size = new System.Drawing.Size(542, 249);
            this.cmsCopyAll.ResumeLayout(false);
            this.pnlRefactorGeneratedScript.ResumeLayout(false);
            this.ResumeLayout(false);

        }



    }
}
