namespace SelsaRen.Refactor.Controls.Refactor
{
    partial class RefactorPreviewWarningsSequencesDependenciesControlDX
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Navigation.TabPane uiTab1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabSignature;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabScript;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabWarnings;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabSequence;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabDependencies;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.CheckEdit chkIncludeSummary;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private RefactorWarningsDX refWarnings;
        private DevExpress.XtraEditors.LabelControl lblNoWarningsDetected;
        private RefactorSequencesDX refSequences;
        private RefactorObjectsDX refObjects;
        private System.Windows.Forms.BindingSource bsSummaries;
        private System.Windows.Forms.BindingSource bsRefactorMessages;
        private System.Windows.Forms.BindingSource bsReferencedObjects;
        private DevExpress.XtraEditors.LabelControl lblSequence;
        private DevExpress.XtraEditors.LabelControl lblDependencies;
        private RefactorGeneratedScriptDX refSignature;
        private RefactorGeneratedScriptDX refGeneratedScript;
        private DevExpress.XtraEditors.LabelControl lblGeneratedScript;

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
            this.components = new System.ComponentModel.Container();
            this.uiTab1 = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabSignature = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.refSignature = new RefactorGeneratedScriptDX();
            this.tabScript = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.lblGeneratedScript = new DevExpress.XtraEditors.LabelControl();
            this.refGeneratedScript = new RefactorGeneratedScriptDX();
            this.tabWarnings = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.lblNoWarningsDetected = new DevExpress.XtraEditors.LabelControl();
            this.refWarnings = new RefactorWarningsDX();
            this.tabSequence = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.lblSequence = new DevExpress.XtraEditors.LabelControl();
            this.refSequences = new RefactorSequencesDX();
            this.tabDependencies = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.lblDependencies = new DevExpress.XtraEditors.LabelControl();
            this.refObjects = new RefactorObjectsDX();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.chkIncludeSummary = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.bsSummaries = new System.Windows.Forms.BindingSource(this.components);
            this.bsRefactorMessages = new System.Windows.Forms.BindingSource(this.components);
            this.bsReferencedObjects = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uiTab1)).BeginInit();
            this.uiTab1.SuspendLayout();
            this.tabSignature.SuspendLayout();
            this.tabScript.SuspendLayout();
            this.tabWarnings.SuspendLayout();
            this.tabSequence.SuspendLayout();
            this.tabDependencies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSummaries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsRefactorMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsReferencedObjects)).BeginInit();
            this.SuspendLayout();
            // 
            // uiTab1
            // 
            this.uiTab1.Controls.Add(this.tabSignature);
            this.uiTab1.Controls.Add(this.tabScript);
            this.uiTab1.Controls.Add(this.tabWarnings);
            this.uiTab1.Controls.Add(this.tabSequence);
            this.uiTab1.Controls.Add(this.tabDependencies);
            this.uiTab1.Location = new System.Drawing.Point(0, 0);
            this.uiTab1.Name = "uiTab1";
            this.uiTab1.PageProperties.ShowMode = DevExpress.XtraBars.Navigation.ItemShowMode.ImageAndText;
            this.uiTab1.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabSignature,
            this.tabScript,
            this.tabWarnings,
            this.tabSequence,
            this.tabDependencies});
            this.uiTab1.RegularSize = new System.Drawing.Size(596, 360);
            this.uiTab1.SelectedPage = this.tabSignature;
            this.uiTab1.Size = new System.Drawing.Size(596, 360);
            this.uiTab1.TabIndex = 0;
            this.uiTab1.Text = "tabPane1";
            // 
            // tabSignature
            // 
            this.tabSignature.BackgroundPadding = new System.Windows.Forms.Padding(0);
            this.tabSignature.Caption = "Signature";
            this.tabSignature.Controls.Add(this.refSignature);
            this.tabSignature.Name = "tabSignature";
            this.tabSignature.Size = new System.Drawing.Size(594, 331);
            // 
            // refSignature
            // 
            this.refSignature.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refSignature.Location = new System.Drawing.Point(0, 0);
            this.refSignature.Margin = new System.Windows.Forms.Padding(0);
            this.refSignature.Name = "refSignature";
            this.refSignature.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.refSignature.Size = new System.Drawing.Size(594, 331);
            this.refSignature.TabIndex = 0;
            // 
            // tabScript
            // 
            this.tabScript.BackgroundPadding = new System.Windows.Forms.Padding(0);
            this.tabScript.Caption = "Generated script";
            this.tabScript.Controls.Add(this.lblGeneratedScript);
            this.tabScript.Controls.Add(this.refGeneratedScript);
            this.tabScript.Name = "tabScript";
            this.tabScript.Size = new System.Drawing.Size(590, 325);
            // 
            // lblGeneratedScript
            // 
            this.lblGeneratedScript.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblGeneratedScript.Location = new System.Drawing.Point(214, 154);
            this.lblGeneratedScript.Name = "lblGeneratedScript";
            this.lblGeneratedScript.Size = new System.Drawing.Size(160, 13);
            this.lblGeneratedScript.TabIndex = 1;
            this.lblGeneratedScript.Text = "No generated script detected yet";
            // 
            // refGeneratedScript
            // 
            this.refGeneratedScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refGeneratedScript.Location = new System.Drawing.Point(0, 0);
            this.refGeneratedScript.Margin = new System.Windows.Forms.Padding(0);
            this.refGeneratedScript.Name = "refGeneratedScript";
            this.refGeneratedScript.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.refGeneratedScript.Size = new System.Drawing.Size(590, 325);
            this.refGeneratedScript.TabIndex = 0;
            // 
            // tabWarnings
            // 
            this.tabWarnings.BackgroundPadding = new System.Windows.Forms.Padding(0);
            this.tabWarnings.Caption = "Warnings";
            this.tabWarnings.Controls.Add(this.lblNoWarningsDetected);
            this.tabWarnings.Controls.Add(this.refWarnings);
            this.tabWarnings.Name = "tabWarnings";
            this.tabWarnings.Size = new System.Drawing.Size(590, 335);
            // 
            // lblNoWarningsDetected
            // 
            this.lblNoWarningsDetected.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblNoWarningsDetected.Location = new System.Drawing.Point(244, 159);
            this.lblNoWarningsDetected.Name = "lblNoWarningsDetected";
            this.lblNoWarningsDetected.Size = new System.Drawing.Size(105, 13);
            this.lblNoWarningsDetected.TabIndex = 5;
            this.lblNoWarningsDetected.Text = "No warnings detected";
            // 
            // refWarnings
            // 
            this.refWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refWarnings.Location = new System.Drawing.Point(0, 0);
            this.refWarnings.Name = "refWarnings";
            this.refWarnings.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.refWarnings.Size = new System.Drawing.Size(590, 335);
            this.refWarnings.TabIndex = 0;
            // 
            // tabSequence
            // 
            this.tabSequence.BackgroundPadding = new System.Windows.Forms.Padding(0);
            this.tabSequence.Caption = "Sequence";
            this.tabSequence.Controls.Add(this.lblSequence);
            this.tabSequence.Controls.Add(this.refSequences);
            this.tabSequence.Name = "tabSequence";
            this.tabSequence.Size = new System.Drawing.Size(590, 335);
            // 
            // lblSequence
            // 
            this.lblSequence.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblSequence.Location = new System.Drawing.Point(233, 159);
            this.lblSequence.Name = "lblSequence";
            this.lblSequence.Size = new System.Drawing.Size(127, 13);
            this.lblSequence.TabIndex = 1;
            this.lblSequence.Text = "No sequence detected yet";
            // 
            // refSequences
            // 
            this.refSequences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refSequences.Location = new System.Drawing.Point(0, 0);
            this.refSequences.Name = "refSequences";
            this.refSequences.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.refSequences.Size = new System.Drawing.Size(590, 335);
            this.refSequences.TabIndex = 0;
            // 
            // tabDependencies
            // 
            this.tabDependencies.BackgroundPadding = new System.Windows.Forms.Padding(0);
            this.tabDependencies.Caption = "Dependencies";
            this.tabDependencies.Controls.Add(this.lblDependencies);
            this.tabDependencies.Controls.Add(this.refObjects);
            this.tabDependencies.Name = "tabDependencies";
            this.tabDependencies.Size = new System.Drawing.Size(590, 335);
            // 
            // lblDependencies
            // 
            this.lblDependencies.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblDependencies.Location = new System.Drawing.Point(223, 159);
            this.lblDependencies.Name = "lblDependencies";
            this.lblDependencies.Size = new System.Drawing.Size(147, 13);
            this.lblDependencies.TabIndex = 1;
            this.lblDependencies.Text = "No dependencies detected yet";
            // 
            // refObjects
            // 
            this.refObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refObjects.Location = new System.Drawing.Point(0, 0);
            this.refObjects.Name = "refObjects";
            this.refObjects.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.refObjects.Size = new System.Drawing.Size(590, 335);
            this.refObjects.TabIndex = 0;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.chkIncludeSummary);
            this.layoutControl1.Controls.Add(this.uiTab1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(596, 386);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // chkIncludeSummary
            // 
            this.chkIncludeSummary.EditValue = true;
            this.chkIncludeSummary.Location = new System.Drawing.Point(1, 365);
            this.chkIncludeSummary.Name = "chkIncludeSummary";
            this.chkIncludeSummary.Properties.Caption = "Summary description";
            this.chkIncludeSummary.Size = new System.Drawing.Size(593, 19);
            this.chkIncludeSummary.StyleController = this.layoutControl1;
            this.chkIncludeSummary.TabIndex = 4;
            this.chkIncludeSummary.CheckedChanged += new System.EventHandler(this.ChkIncludeSummaryCheckedChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(596, 386);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.uiTab1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(596, 360);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chkIncludeSummary;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 360);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 2, 5, 2);
            this.layoutControlItem2.Size = new System.Drawing.Size(596, 26);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // RefactorPreviewWarningsSequencesDependenciesControlDX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Name = "RefactorPreviewWarningsSequencesDependenciesControlDX";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.Size = new System.Drawing.Size(596, 391);
            ((System.ComponentModel.ISupportInitialize)(this.uiTab1)).EndInit();
            this.uiTab1.ResumeLayout(false);
            this.tabSignature.ResumeLayout(false);
            this.tabScript.ResumeLayout(false);
            this.tabScript.PerformLayout();
            this.tabWarnings.ResumeLayout(false);
            this.tabWarnings.PerformLayout();
            this.tabSequence.ResumeLayout(false);
            this.tabSequence.PerformLayout();
            this.tabDependencies.ResumeLayout(false);
            this.tabDependencies.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSummaries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsRefactorMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsReferencedObjects)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
