namespace SelsaRen.Refactor.Controls.Refactor
{
    partial class RefactorPreviewWarningsSequencesDependenciesControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.EditControls.UIGroupBox grpMain;
        private Janus.Windows.UI.Tab.UITab uiTab1;
        private Janus.Windows.UI.Tab.UITabPage tabScript;
        private Janus.Windows.UI.Tab.UITabPage tabWarnings;
        private RefactorWarnings refWarnings;
        private Janus.Windows.UI.Tab.UITabPage tabSequence;
        private RefSequences refSequences;
        private Janus.Windows.UI.Tab.UITabPage tabDependencies;
        private RefactorObjects refObjects;
        private Janus.Windows.EditControls.UICheckBox chkIncludeSummary;
        private System.Windows.Forms.BindingSource bsSummaries;
        private System.Windows.Forms.BindingSource bsRefactorMessages;
        private System.Windows.Forms.BindingSource bsReferencedObjects;
        private Janus.Windows.UI.Tab.UITabPage tabSignature;
        private RefactorGeneratedScript refSignature;
        private RefactorGeneratedScript refGeneratedScript;
        private SelsaRen.Common.Metro.AxMetroPanel pnlRefactorPreviewWarning;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpMain = new Janus.Windows.EditControls.UIGroupBox();
            this.chkIncludeSummary = new Janus.Windows.EditControls.UICheckBox();
            this.uiTab1 = new Janus.Windows.UI.Tab.UITab();
            this.tabSignature = new Janus.Windows.UI.Tab.UITabPage();
            this.refSignature = new RefactorGeneratedScript();
            this.tabScript = new Janus.Windows.UI.Tab.UITabPage();
            this.refGeneratedScript = new RefactorGeneratedScript();
            this.tabWarnings = new Janus.Windows.UI.Tab.UITabPage();
            this.refWarnings = new RefactorWarnings();
            this.tabSequence = new Janus.Windows.UI.Tab.UITabPage();
            this.refSequences = new SelsaRen.Refactor.Controls.Refactor.RefSequences();
            this.tabDependencies = new Janus.Windows.UI.Tab.UITabPage();
            this.refObjects = new RefactorObjects();
            this.pnlRefactorPreviewWarning = new SelsaRen.Common.Metro.AxMetroPanel();
            this.bsSummaries = new System.Windows.Forms.BindingSource(this.components);
            this.bsRefactorMessages = new System.Windows.Forms.BindingSource(this.components);
            this.bsReferencedObjects = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grpMain)).BeginInit();
            this.grpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiTab1)).BeginInit();
            this.uiTab1.SuspendLayout();
            this.tabSignature.SuspendLayout();
            this.tabScript.SuspendLayout();
            this.tabWarnings.SuspendLayout();
            this.tabSequence.SuspendLayout();
            this.tabDependencies.SuspendLayout();
            this.pnlRefactorPreviewWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsSummaries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsRefactorMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsReferencedObjects)).BeginInit();
            this.SuspendLayout();
            // 
            // grpMain
            // 
            this.grpMain.BackColor = System.Drawing.Color.White;
            this.grpMain.Controls.Add(this.chkIncludeSummary);
            this.grpMain.Controls.Add(this.uiTab1);
            this.grpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpMain.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.grpMain.Location = new System.Drawing.Point(0, 0);
            this.grpMain.Margin = new System.Windows.Forms.Padding(0);
            this.grpMain.Name = "grpMain";
            this.grpMain.Size = new System.Drawing.Size(463, 268);
            this.grpMain.TabIndex = 0;
            // 
            // chkIncludeSummary
            // 
            this.chkIncludeSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkIncludeSummary.Checked = true;
            this.chkIncludeSummary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeSummary.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkIncludeSummary.ForeColor = System.Drawing.Color.Navy;
            this.chkIncludeSummary.Location = new System.Drawing.Point(1, 249);
            this.chkIncludeSummary.Name = "chkIncludeSummary";
            this.chkIncludeSummary.Size = new System.Drawing.Size(187, 18);
            this.chkIncludeSummary.TabIndex = 1;
            this.chkIncludeSummary.Text = "Include Summary description";
            this.chkIncludeSummary.CheckedChanged += new System.EventHandler(this.ChkIncludeSummaryCheckedChanged);
            // 
            // uiTab1
            // 
            this.uiTab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.uiTab1.BackColor = System.Drawing.Color.White;
            this.uiTab1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiTab1.Location = new System.Drawing.Point(1, 1);
            this.uiTab1.Name = "uiTab1";
            this.uiTab1.Size = new System.Drawing.Size(462, 242);
            this.uiTab1.TabIndex = 0;
            this.uiTab1.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabSignature,
            this.tabScript,
            this.tabWarnings,
            this.tabSequence,
            this.tabDependencies});
            this.uiTab1.TabStop = false;
            // 
            // tabSignature
            // 
            this.tabSignature.Controls.Add(this.refSignature);
            this.tabSignature.Location = new System.Drawing.Point(1, 21);
            this.tabSignature.Name = "tabSignature";
            this.tabSignature.Size = new System.Drawing.Size(458, 218);
            this.tabSignature.TabStop = true;
            this.tabSignature.Text = "Signature";
            // 
            // refSignature
            // 
            this.refSignature.AutoSize = true;
            this.refSignature.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.refSignature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refSignature.Location = new System.Drawing.Point(0, 0);
            this.refSignature.Margin = new System.Windows.Forms.Padding(0);
            this.refSignature.Name = "refSignature";
            this.refSignature.Size = new System.Drawing.Size(458, 218);
            this.refSignature.TabIndex = 0;
            // 
            // tabScript
            // 
            this.tabScript.Controls.Add(this.refGeneratedScript);
            this.tabScript.Location = new System.Drawing.Point(1, 21);
            this.tabScript.Margin = new System.Windows.Forms.Padding(0);
            this.tabScript.Name = "tabScript";
            this.tabScript.Size = new System.Drawing.Size(458, 218);
            this.tabScript.TabStop = true;
            this.tabScript.Text = "Generated script";
            // 
            // refGeneratedScript
            // 
            this.refGeneratedScript.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.refGeneratedScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refGeneratedScript.Location = new System.Drawing.Point(0, 0);
            this.refGeneratedScript.Margin = new System.Windows.Forms.Padding(0);
            this.refGeneratedScript.Name = "refGeneratedScript";
            this.refGeneratedScript.Size = new System.Drawing.Size(458, 218);
            this.refGeneratedScript.TabIndex = 0;
            // 
            // tabWarnings
            // 
            this.tabWarnings.Controls.Add(this.refWarnings);
            this.tabWarnings.Location = new System.Drawing.Point(1, 21);
            this.tabWarnings.Name = "tabWarnings";
            this.tabWarnings.Size = new System.Drawing.Size(458, 218);
            this.tabWarnings.TabStop = true;
            this.tabWarnings.Text = "Warnings";
            // 
            // refWarnings
            // 
            this.refWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refWarnings.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refWarnings.Location = new System.Drawing.Point(0, 0);
            this.refWarnings.Margin = new System.Windows.Forms.Padding(0);
            this.refWarnings.Name = "refWarnings";
            this.refWarnings.Size = new System.Drawing.Size(458, 218);
            this.refWarnings.TabIndex = 0;
            // 
            // tabSequence
            // 
            this.tabSequence.Controls.Add(this.refSequences);
            this.tabSequence.Location = new System.Drawing.Point(1, 21);
            this.tabSequence.Name = "tabSequence";
            this.tabSequence.Size = new System.Drawing.Size(458, 218);
            this.tabSequence.TabStop = true;
            this.tabSequence.Text = "Sequence";
            // 
            // refSequences
            // 
            this.refSequences.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.refSequences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refSequences.Location = new System.Drawing.Point(0, 0);
            this.refSequences.Margin = new System.Windows.Forms.Padding(0);
            this.refSequences.Name = "refSequences";
            this.refSequences.Size = new System.Drawing.Size(458, 218);
            this.refSequences.TabIndex = 0;
            // 
            // tabDependencies
            // 
            this.tabDependencies.Controls.Add(this.refObjects);
            this.tabDependencies.Location = new System.Drawing.Point(1, 21);
            this.tabDependencies.Name = "tabDependencies";
            this.tabDependencies.Size = new System.Drawing.Size(458, 218);
            this.tabDependencies.TabStop = true;
            this.tabDependencies.Text = "Dependencies";
            // 
            // refObjects
            // 
            this.refObjects.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.refObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refObjects.Location = new System.Drawing.Point(0, 0);
            this.refObjects.Margin = new System.Windows.Forms.Padding(0);
            this.refObjects.Name = "refObjects";
            this.refObjects.Size = new System.Drawing.Size(458, 218);
            this.refObjects.TabIndex = 7;
            // 
            // pnlRefactorPreviewWarning
            // 
            this.pnlRefactorPreviewWarning.Controls.Add(this.grpMain);
            this.pnlRefactorPreviewWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRefactorPreviewWarning.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlRefactorPreviewWarning.Location = new System.Drawing.Point(0, 0);
            this.pnlRefactorPreviewWarning.Name = "pnlRefactorPreviewWarning";
            this.pnlRefactorPreviewWarning.Size = new System.Drawing.Size(463, 268);
            this.pnlRefactorPreviewWarning.TabIndex = 1;
            // 
            // bsSummaries
            // 
            this.bsSummaries.AllowNew = false;
            // 
            // bsRefactorMessages
            // 
            this.bsRefactorMessages.DataSource = typeof(SelsaRen.Common.Refactoring.Types.Warning);
            // 
            // bsReferencedObjects
            // 
            this.bsReferencedObjects.AllowNew = false;
            this.bsReferencedObjects.DataSource = typeof(SelsaRen.Common.Scripting.ISqlObject);
            // 
            // RefactorPreviewWarningsSequencesDependenciesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlRefactorPreviewWarning);
            this.Name = "RefactorPreviewWarningsSequencesDependenciesControl";
            this.Size = new System.Drawing.Size(463, 268);
            ((System.ComponentModel.ISupportInitialize)(this.grpMain)).EndInit();
            this.grpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiTab1)).EndInit();
            this.uiTab1.ResumeLayout(false);
            this.tabSignature.ResumeLayout(false);
            this.tabSignature.PerformLayout();
            this.tabScript.ResumeLayout(false);
            this.tabWarnings.ResumeLayout(false);
            this.tabSequence.ResumeLayout(false);
            this.tabDependencies.ResumeLayout(false);
            this.pnlRefactorPreviewWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsSummaries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsRefactorMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsReferencedObjects)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
