namespace SelsaRen.Manage.UI.Controls.Options
{
    partial class HealthOptionsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.chkShowSummary = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cbViolationsAbort = new DevExpress.XtraEditors.ComboBoxEdit();
            this.gtImpactScore = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtOther = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtShowResults = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.gtAbort = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lblViolations = new DevExpress.XtraEditors.LabelControl();
            this.lblImpactScore = new DevExpress.XtraEditors.LabelControl();
            this.gtFailure = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.rbCsharp = new DevExpress.XtraEditors.CheckEdit();
            this.gtScriptingLanguage = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.rbVb = new DevExpress.XtraEditors.CheckEdit();
            this.txtImpactScoreFailure = new DevExpress.XtraEditors.TextEdit();
            this.ceOrNoMoreThan = new DevExpress.XtraEditors.CheckEdit();
            this.cbViolationsSeverity = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ceViolations = new DevExpress.XtraEditors.CheckEdit();
            this.txtViolationsAbort = new DevExpress.XtraEditors.TextEdit();
            this.ceImpactScore = new DevExpress.XtraEditors.CheckEdit();
            this.txtImpactScoreAbort = new DevExpress.XtraEditors.TextEdit();
            this.ceError = new DevExpress.XtraEditors.CheckEdit();
            this.ceFail = new DevExpress.XtraEditors.CheckEdit();
            this.ceIgnore = new DevExpress.XtraEditors.CheckEdit();
            this.cePass = new DevExpress.XtraEditors.CheckEdit();
            this.ceIncludeTransactionHandling = new DevExpress.XtraEditors.CheckEdit();
            this.ceShowSummary = new DevExpress.XtraEditors.CheckEdit();
            this.cePromptForReason = new DevExpress.XtraEditors.CheckEdit();
            this.txtHigh = new DevExpress.XtraEditors.SpinEdit();
            this.txtMedium = new DevExpress.XtraEditors.SpinEdit();
            this.txtLow = new DevExpress.XtraEditors.SpinEdit();
            this.cblNoMoreThanSeverity = new DevExpress.XtraEditors.SpinEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciGt1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCsharp = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciFailure = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciImpactScoreLbl = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciImpactScoreTxt = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciOrNoMoreThan = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciNoMoreThanSeverity = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciViolationsSeverityCb = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciVilationsLbl = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciAbortGt = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciViolationsCe = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciVilationsValue = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciImpactScoreCE = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciVilationsValue1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem13 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem15 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciShowResultsGt = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciErrorCe = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFail = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciIgnore = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPassCe = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciOtherGt = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciIncludeTransactionHandling = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciShowSummary = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPromptForReason = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem18 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciImpactScoreGt = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem19 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciLow = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem21 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciMedium = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciHigh = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciVb = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem14 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem20 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.textEdit4 = new DevExpress.XtraEditors.TextEdit();
            this.lciLow1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbViolationsAbort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCsharp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbVb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpactScoreFailure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOrNoMoreThan.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbViolationsSeverity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceViolations.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtViolationsAbort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceImpactScore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpactScoreAbort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIgnore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeTransactionHandling.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePromptForReason.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHigh.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMedium.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cblNoMoreThanSeverity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGt1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCsharp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFailure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImpactScoreLbl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImpactScoreTxt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOrNoMoreThan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNoMoreThanSeverity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciViolationsSeverityCb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciVilationsLbl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAbortGt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciViolationsCe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciVilationsValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImpactScoreCE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciVilationsValue1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciShowResultsGt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciErrorCe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIgnore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPassCe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherGt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIncludeTransactionHandling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciShowSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPromptForReason)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImpactScoreGt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMedium)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciVb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLow1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.chkShowSummary);
            this.lcRoot.Controls.Add(this.labelControl1);
            this.lcRoot.Controls.Add(this.cbViolationsAbort);
            this.lcRoot.Controls.Add(this.gtImpactScore);
            this.lcRoot.Controls.Add(this.gtOther);
            this.lcRoot.Controls.Add(this.gtShowResults);
            this.lcRoot.Controls.Add(this.gtAbort);
            this.lcRoot.Controls.Add(this.lblViolations);
            this.lcRoot.Controls.Add(this.lblImpactScore);
            this.lcRoot.Controls.Add(this.gtFailure);
            this.lcRoot.Controls.Add(this.rbCsharp);
            this.lcRoot.Controls.Add(this.gtScriptingLanguage);
            this.lcRoot.Controls.Add(this.rbVb);
            this.lcRoot.Controls.Add(this.txtImpactScoreFailure);
            this.lcRoot.Controls.Add(this.ceOrNoMoreThan);
            this.lcRoot.Controls.Add(this.cbViolationsSeverity);
            this.lcRoot.Controls.Add(this.ceViolations);
            this.lcRoot.Controls.Add(this.txtViolationsAbort);
            this.lcRoot.Controls.Add(this.ceImpactScore);
            this.lcRoot.Controls.Add(this.txtImpactScoreAbort);
            this.lcRoot.Controls.Add(this.ceError);
            this.lcRoot.Controls.Add(this.ceFail);
            this.lcRoot.Controls.Add(this.ceIgnore);
            this.lcRoot.Controls.Add(this.cePass);
            this.lcRoot.Controls.Add(this.ceIncludeTransactionHandling);
            this.lcRoot.Controls.Add(this.ceShowSummary);
            this.lcRoot.Controls.Add(this.cePromptForReason);
            this.lcRoot.Controls.Add(this.txtHigh);
            this.lcRoot.Controls.Add(this.txtMedium);
            this.lcRoot.Controls.Add(this.txtLow);
            this.lcRoot.Controls.Add(this.cblNoMoreThanSeverity);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(616, 544);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // chkShowSummary
            // 
            this.chkShowSummary.Location = new System.Drawing.Point(346, 270);
            this.chkShowSummary.Name = "chkShowSummary";
            this.chkShowSummary.Properties.Caption = "Show summary";
            this.chkShowSummary.Size = new System.Drawing.Size(159, 20);
            this.chkShowSummary.StyleController = this.lcRoot;
            this.chkShowSummary.TabIndex = 33;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(261, 185);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(45, 20);
            this.labelControl1.StyleController = this.lcRoot;
            this.labelControl1.TabIndex = 32;
            this.labelControl1.Text = "violations";
            // 
            // cbViolationsAbort
            // 
            this.cbViolationsAbort.Enabled = false;
            this.cbViolationsAbort.Location = new System.Drawing.Point(189, 185);
            this.cbViolationsAbort.Name = "cbViolationsAbort";
            this.cbViolationsAbort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbViolationsAbort.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbViolationsAbort.Size = new System.Drawing.Size(63, 20);
            this.cbViolationsAbort.StyleController = this.lcRoot;
            this.cbViolationsAbort.TabIndex = 31;
            // 
            // gtImpactScore
            // 
            this.gtImpactScore.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtImpactScore.BottomSpacing = true;
            this.gtImpactScore.Image = null;
            this.gtImpactScore.Location = new System.Drawing.Point(2, 403);
            this.gtImpactScore.Name = "gtImpactScore";
            this.gtImpactScore.Size = new System.Drawing.Size(168, 33);
            this.gtImpactScore.TabIndex = 29;
            this.gtImpactScore.Title = "Impact score by severity";
            this.gtImpactScore.TopSpacing = false;
            // 
            // gtOther
            // 
            this.gtOther.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtOther.BottomSpacing = true;
            this.gtOther.Image = null;
            this.gtOther.Location = new System.Drawing.Point(2, 294);
            this.gtOther.Name = "gtOther";
            this.gtOther.Size = new System.Drawing.Size(95, 33);
            this.gtOther.TabIndex = 25;
            this.gtOther.Title = "Other";
            this.gtOther.TopSpacing = false;
            // 
            // gtShowResults
            // 
            this.gtShowResults.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtShowResults.BottomSpacing = true;
            this.gtShowResults.Image = null;
            this.gtShowResults.Location = new System.Drawing.Point(2, 233);
            this.gtShowResults.Name = "gtShowResults";
            this.gtShowResults.Size = new System.Drawing.Size(95, 33);
            this.gtShowResults.TabIndex = 20;
            this.gtShowResults.Title = "Show results";
            this.gtShowResults.TopSpacing = false;
            // 
            // gtAbort
            // 
            this.gtAbort.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtAbort.BottomSpacing = true;
            this.gtAbort.Image = null;
            this.gtAbort.Location = new System.Drawing.Point(2, 148);
            this.gtAbort.Name = "gtAbort";
            this.gtAbort.Size = new System.Drawing.Size(119, 33);
            this.gtAbort.TabIndex = 17;
            this.gtAbort.Title = "Abort";
            this.gtAbort.TopSpacing = false;
            // 
            // lblViolations
            // 
            this.lblViolations.Location = new System.Drawing.Point(261, 124);
            this.lblViolations.Name = "lblViolations";
            this.lblViolations.Size = new System.Drawing.Size(45, 20);
            this.lblViolations.StyleController = this.lcRoot;
            this.lblViolations.TabIndex = 16;
            this.lblViolations.Text = "violations";
            // 
            // lblImpactScore
            // 
            this.lblImpactScore.Location = new System.Drawing.Point(24, 100);
            this.lblImpactScore.Name = "lblImpactScore";
            this.lblImpactScore.Size = new System.Drawing.Size(66, 20);
            this.lblImpactScore.StyleController = this.lcRoot;
            this.lblImpactScore.TabIndex = 11;
            this.lblImpactScore.Text = "Impact score >";
            // 
            // gtFailure
            // 
            this.gtFailure.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtFailure.BottomSpacing = true;
            this.gtFailure.Image = null;
            this.gtFailure.Location = new System.Drawing.Point(2, 63);
            this.gtFailure.Name = "gtFailure";
            this.gtFailure.Size = new System.Drawing.Size(58, 33);
            this.gtFailure.TabIndex = 10;
            this.gtFailure.Title = "Failure";
            this.gtFailure.TopSpacing = false;
            // 
            // rbCsharp
            // 
            this.rbCsharp.EditValue = true;
            this.rbCsharp.Location = new System.Drawing.Point(22, 39);
            this.rbCsharp.Name = "rbCsharp";
            this.rbCsharp.Properties.Caption = "C#";
            this.rbCsharp.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.rbCsharp.Properties.RadioGroupIndex = 1;
            this.rbCsharp.Size = new System.Drawing.Size(70, 20);
            this.rbCsharp.StyleController = this.lcRoot;
            this.rbCsharp.TabIndex = 9;
            // 
            // gtScriptingLanguage
            // 
            this.gtScriptingLanguage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtScriptingLanguage.BottomSpacing = true;
            this.gtScriptingLanguage.Image = null;
            this.gtScriptingLanguage.Location = new System.Drawing.Point(2, 2);
            this.gtScriptingLanguage.Name = "gtScriptingLanguage";
            this.gtScriptingLanguage.Size = new System.Drawing.Size(120, 33);
            this.gtScriptingLanguage.TabIndex = 4;
            this.gtScriptingLanguage.Title = "Scripting language";
            this.gtScriptingLanguage.TopSpacing = false;
            // 
            // rbVb
            // 
            this.rbVb.Location = new System.Drawing.Point(116, 39);
            this.rbVb.Name = "rbVb";
            this.rbVb.Properties.Caption = "VB.NET";
            this.rbVb.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.rbVb.Properties.RadioGroupIndex = 1;
            this.rbVb.Size = new System.Drawing.Size(102, 20);
            this.rbVb.StyleController = this.lcRoot;
            this.rbVb.TabIndex = 9;
            this.rbVb.TabStop = false;
            // 
            // txtImpactScoreFailure
            // 
            this.txtImpactScoreFailure.Location = new System.Drawing.Point(135, 100);
            this.txtImpactScoreFailure.Name = "txtImpactScoreFailure";
            this.txtImpactScoreFailure.Properties.Mask.EditMask = "\\d+";
            this.txtImpactScoreFailure.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtImpactScoreFailure.Size = new System.Drawing.Size(50, 20);
            this.txtImpactScoreFailure.StyleController = this.lcRoot;
            this.txtImpactScoreFailure.TabIndex = 12;
            // 
            // ceOrNoMoreThan
            // 
            this.ceOrNoMoreThan.Location = new System.Drawing.Point(22, 124);
            this.ceOrNoMoreThan.Name = "ceOrNoMoreThan";
            this.ceOrNoMoreThan.Properties.Caption = "or more than";
            this.ceOrNoMoreThan.Size = new System.Drawing.Size(99, 20);
            this.ceOrNoMoreThan.StyleController = this.lcRoot;
            this.ceOrNoMoreThan.TabIndex = 13;
            this.ceOrNoMoreThan.CheckedChanged += new System.EventHandler(this.ceOrNoMoreThan_CheckedChanged);
            // 
            // cbViolationsSeverity
            // 
            this.cbViolationsSeverity.Enabled = false;
            this.cbViolationsSeverity.Location = new System.Drawing.Point(189, 124);
            this.cbViolationsSeverity.Name = "cbViolationsSeverity";
            this.cbViolationsSeverity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbViolationsSeverity.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbViolationsSeverity.Size = new System.Drawing.Size(63, 20);
            this.cbViolationsSeverity.StyleController = this.lcRoot;
            this.cbViolationsSeverity.TabIndex = 15;
            // 
            // ceViolations
            // 
            this.ceViolations.Location = new System.Drawing.Point(22, 185);
            this.ceViolations.Name = "ceViolations";
            this.ceViolations.Properties.Caption = "Violations >";
            this.ceViolations.Size = new System.Drawing.Size(68, 20);
            this.ceViolations.StyleController = this.lcRoot;
            this.ceViolations.TabIndex = 18;
            this.ceViolations.CheckedChanged += new System.EventHandler(this.ceViolations_CheckedChanged);
            // 
            // txtViolationsAbort
            // 
            this.txtViolationsAbort.Enabled = false;
            this.txtViolationsAbort.Location = new System.Drawing.Point(135, 185);
            this.txtViolationsAbort.Name = "txtViolationsAbort";
            this.txtViolationsAbort.Properties.Mask.EditMask = "\\d+";
            this.txtViolationsAbort.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtViolationsAbort.Size = new System.Drawing.Size(50, 20);
            this.txtViolationsAbort.StyleController = this.lcRoot;
            this.txtViolationsAbort.TabIndex = 19;
            // 
            // ceImpactScore
            // 
            this.ceImpactScore.Location = new System.Drawing.Point(22, 209);
            this.ceImpactScore.Name = "ceImpactScore";
            this.ceImpactScore.Properties.Caption = "Impact score >";
            this.ceImpactScore.Size = new System.Drawing.Size(99, 20);
            this.ceImpactScore.StyleController = this.lcRoot;
            this.ceImpactScore.TabIndex = 18;
            this.ceImpactScore.CheckedChanged += new System.EventHandler(this.ceImpactScore_CheckedChanged);
            // 
            // txtImpactScoreAbort
            // 
            this.txtImpactScoreAbort.Enabled = false;
            this.txtImpactScoreAbort.Location = new System.Drawing.Point(135, 209);
            this.txtImpactScoreAbort.Name = "txtImpactScoreAbort";
            this.txtImpactScoreAbort.Properties.Mask.EditMask = "\\d+";
            this.txtImpactScoreAbort.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtImpactScoreAbort.Size = new System.Drawing.Size(50, 20);
            this.txtImpactScoreAbort.StyleController = this.lcRoot;
            this.txtImpactScoreAbort.TabIndex = 19;
            // 
            // ceError
            // 
            this.ceError.Location = new System.Drawing.Point(22, 270);
            this.ceError.Name = "ceError";
            this.ceError.Properties.Caption = "Error";
            this.ceError.Size = new System.Drawing.Size(84, 20);
            this.ceError.StyleController = this.lcRoot;
            this.ceError.TabIndex = 21;
            // 
            // ceFail
            // 
            this.ceFail.Location = new System.Drawing.Point(110, 270);
            this.ceFail.Name = "ceFail";
            this.ceFail.Properties.Caption = "Fail";
            this.ceFail.Size = new System.Drawing.Size(62, 20);
            this.ceFail.StyleController = this.lcRoot;
            this.ceFail.TabIndex = 22;
            // 
            // ceIgnore
            // 
            this.ceIgnore.Location = new System.Drawing.Point(176, 270);
            this.ceIgnore.Name = "ceIgnore";
            this.ceIgnore.Properties.Caption = "Ignore";
            this.ceIgnore.Size = new System.Drawing.Size(87, 20);
            this.ceIgnore.StyleController = this.lcRoot;
            this.ceIgnore.TabIndex = 23;
            // 
            // cePass
            // 
            this.cePass.Location = new System.Drawing.Point(267, 270);
            this.cePass.Name = "cePass";
            this.cePass.Properties.Caption = "Pass";
            this.cePass.Size = new System.Drawing.Size(75, 20);
            this.cePass.StyleController = this.lcRoot;
            this.cePass.TabIndex = 24;
            // 
            // ceIncludeTransactionHandling
            // 
            this.ceIncludeTransactionHandling.Location = new System.Drawing.Point(22, 331);
            this.ceIncludeTransactionHandling.Name = "ceIncludeTransactionHandling";
            this.ceIncludeTransactionHandling.Properties.Caption = "Include transaction handling code";
            this.ceIncludeTransactionHandling.Size = new System.Drawing.Size(185, 20);
            this.ceIncludeTransactionHandling.StyleController = this.lcRoot;
            this.ceIncludeTransactionHandling.TabIndex = 26;
            // 
            // ceShowSummary
            // 
            this.ceShowSummary.Location = new System.Drawing.Point(22, 355);
            this.ceShowSummary.Name = "ceShowSummary";
            this.ceShowSummary.Properties.Caption = "Show summary report dialog";
            this.ceShowSummary.Size = new System.Drawing.Size(159, 20);
            this.ceShowSummary.StyleController = this.lcRoot;
            this.ceShowSummary.TabIndex = 27;
            // 
            // cePromptForReason
            // 
            this.cePromptForReason.Location = new System.Drawing.Point(22, 379);
            this.cePromptForReason.Name = "cePromptForReason";
            this.cePromptForReason.Properties.Caption = "Prompt for reason when ignoring a result";
            this.cePromptForReason.Size = new System.Drawing.Size(219, 20);
            this.cePromptForReason.StyleController = this.lcRoot;
            this.cePromptForReason.TabIndex = 28;
            // 
            // txtHigh
            // 
            this.txtHigh.EditValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.txtHigh.Location = new System.Drawing.Point(137, 488);
            this.txtHigh.Name = "txtHigh";
            this.txtHigh.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtHigh.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.txtHigh.Properties.Mask.EditMask = "n0";
            this.txtHigh.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.txtHigh.Properties.MinValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.txtHigh.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.txtHigh.Properties.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.txtHigh_Properties_Spin);
            this.txtHigh.Size = new System.Drawing.Size(50, 20);
            this.txtHigh.StyleController = this.lcRoot;
            this.txtHigh.TabIndex = 30;
            // 
            // txtMedium
            // 
            this.txtMedium.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.txtMedium.Location = new System.Drawing.Point(137, 464);
            this.txtMedium.Name = "txtMedium";
            this.txtMedium.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtMedium.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.txtMedium.Properties.Mask.EditMask = "n0";
            this.txtMedium.Properties.MaxValue = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.txtMedium.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.txtMedium.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.txtMedium.Properties.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.txtMedium_Properties_Spin);
            this.txtMedium.Size = new System.Drawing.Size(50, 20);
            this.txtMedium.StyleController = this.lcRoot;
            this.txtMedium.TabIndex = 30;
            // 
            // txtLow
            // 
            this.txtLow.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtLow.Location = new System.Drawing.Point(137, 440);
            this.txtLow.Name = "txtLow";
            this.txtLow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtLow.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.txtLow.Properties.Mask.EditMask = "n0";
            this.txtLow.Properties.MaxValue = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.txtLow.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtLow.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.txtLow.Properties.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.txtLow_Properties_Spin);
            this.txtLow.Size = new System.Drawing.Size(50, 20);
            this.txtLow.StyleController = this.lcRoot;
            this.txtLow.TabIndex = 30;
            // 
            // cblNoMoreThanSeverity
            // 
            this.cblNoMoreThanSeverity.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cblNoMoreThanSeverity.Enabled = false;
            this.cblNoMoreThanSeverity.Location = new System.Drawing.Point(135, 124);
            this.cblNoMoreThanSeverity.Name = "cblNoMoreThanSeverity";
            this.cblNoMoreThanSeverity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cblNoMoreThanSeverity.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.cblNoMoreThanSeverity.Properties.Mask.EditMask = "n0";
            this.cblNoMoreThanSeverity.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.cblNoMoreThanSeverity.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cblNoMoreThanSeverity.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cblNoMoreThanSeverity.Size = new System.Drawing.Size(50, 20);
            this.cblNoMoreThanSeverity.StyleController = this.lcRoot;
            this.cblNoMoreThanSeverity.TabIndex = 14;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciGt1,
            this.lciCsharp,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.lciFailure,
            this.emptySpaceItem8,
            this.lciImpactScoreLbl,
            this.emptySpaceItem7,
            this.lciImpactScoreTxt,
            this.lciOrNoMoreThan,
            this.lciNoMoreThanSeverity,
            this.emptySpaceItem10,
            this.lciViolationsSeverityCb,
            this.lciVilationsLbl,
            this.emptySpaceItem11,
            this.lciAbortGt,
            this.lciViolationsCe,
            this.emptySpaceItem12,
            this.lciVilationsValue,
            this.lciImpactScoreCE,
            this.lciVilationsValue1,
            this.emptySpaceItem13,
            this.emptySpaceItem15,
            this.lciShowResultsGt,
            this.emptySpaceItem5,
            this.lciErrorCe,
            this.lciFail,
            this.lciIgnore,
            this.lciPassCe,
            this.emptySpaceItem16,
            this.lciOtherGt,
            this.emptySpaceItem17,
            this.lciIncludeTransactionHandling,
            this.lciShowSummary,
            this.lciPromptForReason,
            this.emptySpaceItem18,
            this.lciImpactScoreGt,
            this.emptySpaceItem19,
            this.lciLow,
            this.emptySpaceItem21,
            this.lciMedium,
            this.lciHigh,
            this.lciVb,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.emptySpaceItem4,
            this.emptySpaceItem6,
            this.emptySpaceItem9,
            this.emptySpaceItem14});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(616, 544);
            this.Root.TextVisible = false;
            // 
            // lciGt1
            // 
            this.lciGt1.Control = this.gtScriptingLanguage;
            this.lciGt1.Location = new System.Drawing.Point(0, 0);
            this.lciGt1.MaxSize = new System.Drawing.Size(124, 37);
            this.lciGt1.MinSize = new System.Drawing.Size(124, 37);
            this.lciGt1.Name = "lciGt1";
            this.lciGt1.Size = new System.Drawing.Size(124, 37);
            this.lciGt1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciGt1.TextSize = new System.Drawing.Size(0, 0);
            this.lciGt1.TextVisible = false;
            // 
            // lciCsharp
            // 
            this.lciCsharp.Control = this.rbCsharp;
            this.lciCsharp.Location = new System.Drawing.Point(0, 37);
            this.lciCsharp.Name = "lciCsharp";
            this.lciCsharp.Size = new System.Drawing.Size(94, 24);
            this.lciCsharp.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciCsharp.TextSize = new System.Drawing.Size(0, 0);
            this.lciCsharp.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(124, 0);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(492, 37);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(220, 37);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(396, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciFailure
            // 
            this.lciFailure.Control = this.gtFailure;
            this.lciFailure.Location = new System.Drawing.Point(0, 61);
            this.lciFailure.MaxSize = new System.Drawing.Size(62, 37);
            this.lciFailure.MinSize = new System.Drawing.Size(62, 37);
            this.lciFailure.Name = "lciFailure";
            this.lciFailure.Size = new System.Drawing.Size(62, 37);
            this.lciFailure.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciFailure.TextSize = new System.Drawing.Size(0, 0);
            this.lciFailure.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(308, 98);
            this.emptySpaceItem8.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(308, 133);
            this.emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciImpactScoreLbl
            // 
            this.lciImpactScoreLbl.Control = this.lblImpactScore;
            this.lciImpactScoreLbl.Location = new System.Drawing.Point(0, 98);
            this.lciImpactScoreLbl.MaxSize = new System.Drawing.Size(0, 24);
            this.lciImpactScoreLbl.MinSize = new System.Drawing.Size(67, 24);
            this.lciImpactScoreLbl.Name = "lciImpactScoreLbl";
            this.lciImpactScoreLbl.Size = new System.Drawing.Size(92, 24);
            this.lciImpactScoreLbl.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciImpactScoreLbl.Spacing = new DevExpress.XtraLayout.Utils.Padding(22, 0, 0, 0);
            this.lciImpactScoreLbl.TextSize = new System.Drawing.Size(0, 0);
            this.lciImpactScoreLbl.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(123, 98);
            this.emptySpaceItem7.MaxSize = new System.Drawing.Size(10, 157);
            this.emptySpaceItem7.MinSize = new System.Drawing.Size(10, 133);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(10, 133);
            this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciImpactScoreTxt
            // 
            this.lciImpactScoreTxt.Control = this.txtImpactScoreFailure;
            this.lciImpactScoreTxt.Location = new System.Drawing.Point(133, 98);
            this.lciImpactScoreTxt.Name = "lciImpactScoreTxt";
            this.lciImpactScoreTxt.Size = new System.Drawing.Size(54, 24);
            this.lciImpactScoreTxt.TextSize = new System.Drawing.Size(0, 0);
            this.lciImpactScoreTxt.TextVisible = false;
            // 
            // lciOrNoMoreThan
            // 
            this.lciOrNoMoreThan.Control = this.ceOrNoMoreThan;
            this.lciOrNoMoreThan.Location = new System.Drawing.Point(0, 122);
            this.lciOrNoMoreThan.Name = "lciOrNoMoreThan";
            this.lciOrNoMoreThan.Size = new System.Drawing.Size(123, 24);
            this.lciOrNoMoreThan.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciOrNoMoreThan.TextSize = new System.Drawing.Size(0, 0);
            this.lciOrNoMoreThan.TextVisible = false;
            // 
            // lciNoMoreThanSeverity
            // 
            this.lciNoMoreThanSeverity.Control = this.cblNoMoreThanSeverity;
            this.lciNoMoreThanSeverity.Location = new System.Drawing.Point(133, 122);
            this.lciNoMoreThanSeverity.Name = "lciNoMoreThanSeverity";
            this.lciNoMoreThanSeverity.Size = new System.Drawing.Size(54, 24);
            this.lciNoMoreThanSeverity.TextSize = new System.Drawing.Size(0, 0);
            this.lciNoMoreThanSeverity.TextVisible = false;
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(187, 98);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(121, 24);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciViolationsSeverityCb
            // 
            this.lciViolationsSeverityCb.Control = this.cbViolationsSeverity;
            this.lciViolationsSeverityCb.Location = new System.Drawing.Point(187, 122);
            this.lciViolationsSeverityCb.MinSize = new System.Drawing.Size(54, 24);
            this.lciViolationsSeverityCb.Name = "lciViolationsSeverityCb";
            this.lciViolationsSeverityCb.Size = new System.Drawing.Size(67, 24);
            this.lciViolationsSeverityCb.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciViolationsSeverityCb.TextSize = new System.Drawing.Size(0, 0);
            this.lciViolationsSeverityCb.TextVisible = false;
            // 
            // lciVilationsLbl
            // 
            this.lciVilationsLbl.Control = this.lblViolations;
            this.lciVilationsLbl.Location = new System.Drawing.Point(254, 122);
            this.lciVilationsLbl.MinSize = new System.Drawing.Size(54, 17);
            this.lciVilationsLbl.Name = "lciVilationsLbl";
            this.lciVilationsLbl.Size = new System.Drawing.Size(54, 24);
            this.lciVilationsLbl.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciVilationsLbl.Spacing = new DevExpress.XtraLayout.Utils.Padding(5, 0, 0, 0);
            this.lciVilationsLbl.TextSize = new System.Drawing.Size(0, 0);
            this.lciVilationsLbl.TextVisible = false;
            // 
            // emptySpaceItem11
            // 
            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(62, 61);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(554, 37);
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciAbortGt
            // 
            this.lciAbortGt.Control = this.gtAbort;
            this.lciAbortGt.Location = new System.Drawing.Point(0, 146);
            this.lciAbortGt.MaxSize = new System.Drawing.Size(123, 37);
            this.lciAbortGt.MinSize = new System.Drawing.Size(123, 37);
            this.lciAbortGt.Name = "lciAbortGt";
            this.lciAbortGt.Size = new System.Drawing.Size(123, 37);
            this.lciAbortGt.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAbortGt.TextSize = new System.Drawing.Size(0, 0);
            this.lciAbortGt.TextVisible = false;
            // 
            // lciViolationsCe
            // 
            this.lciViolationsCe.Control = this.ceViolations;
            this.lciViolationsCe.Location = new System.Drawing.Point(0, 183);
            this.lciViolationsCe.MaxSize = new System.Drawing.Size(0, 24);
            this.lciViolationsCe.MinSize = new System.Drawing.Size(1, 24);
            this.lciViolationsCe.Name = "lciViolationsCe";
            this.lciViolationsCe.Size = new System.Drawing.Size(92, 24);
            this.lciViolationsCe.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciViolationsCe.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciViolationsCe.TextSize = new System.Drawing.Size(0, 0);
            this.lciViolationsCe.TextVisible = false;
            // 
            // emptySpaceItem12
            // 
            this.emptySpaceItem12.AllowHotTrack = false;
            this.emptySpaceItem12.Location = new System.Drawing.Point(133, 146);
            this.emptySpaceItem12.MaxSize = new System.Drawing.Size(175, 37);
            this.emptySpaceItem12.MinSize = new System.Drawing.Size(175, 37);
            this.emptySpaceItem12.Name = "emptySpaceItem12";
            this.emptySpaceItem12.Size = new System.Drawing.Size(175, 37);
            this.emptySpaceItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciVilationsValue
            // 
            this.lciVilationsValue.Control = this.txtViolationsAbort;
            this.lciVilationsValue.Location = new System.Drawing.Point(133, 183);
            this.lciVilationsValue.MaxSize = new System.Drawing.Size(54, 24);
            this.lciVilationsValue.MinSize = new System.Drawing.Size(54, 24);
            this.lciVilationsValue.Name = "lciVilationsValue";
            this.lciVilationsValue.Size = new System.Drawing.Size(54, 24);
            this.lciVilationsValue.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciVilationsValue.TextSize = new System.Drawing.Size(0, 0);
            this.lciVilationsValue.TextVisible = false;
            // 
            // lciImpactScoreCE
            // 
            this.lciImpactScoreCE.Control = this.ceImpactScore;
            this.lciImpactScoreCE.CustomizationFormText = "lciViolationsCe";
            this.lciImpactScoreCE.Location = new System.Drawing.Point(0, 207);
            this.lciImpactScoreCE.MaxSize = new System.Drawing.Size(0, 24);
            this.lciImpactScoreCE.MinSize = new System.Drawing.Size(1, 24);
            this.lciImpactScoreCE.Name = "lciImpactScoreCE";
            this.lciImpactScoreCE.Size = new System.Drawing.Size(123, 24);
            this.lciImpactScoreCE.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciImpactScoreCE.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciImpactScoreCE.Text = "lciViolationsCe";
            this.lciImpactScoreCE.TextSize = new System.Drawing.Size(0, 0);
            this.lciImpactScoreCE.TextVisible = false;
            // 
            // lciVilationsValue1
            // 
            this.lciVilationsValue1.Control = this.txtImpactScoreAbort;
            this.lciVilationsValue1.CustomizationFormText = "lciVilationsValue";
            this.lciVilationsValue1.Location = new System.Drawing.Point(133, 207);
            this.lciVilationsValue1.Name = "lciVilationsValue1";
            this.lciVilationsValue1.Size = new System.Drawing.Size(54, 24);
            this.lciVilationsValue1.Text = "lciVilationsValue";
            this.lciVilationsValue1.TextSize = new System.Drawing.Size(0, 0);
            this.lciVilationsValue1.TextVisible = false;
            // 
            // emptySpaceItem13
            // 
            this.emptySpaceItem13.AllowHotTrack = false;
            this.emptySpaceItem13.Location = new System.Drawing.Point(187, 207);
            this.emptySpaceItem13.Name = "emptySpaceItem13";
            this.emptySpaceItem13.Size = new System.Drawing.Size(121, 24);
            this.emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem15
            // 
            this.emptySpaceItem15.AllowHotTrack = false;
            this.emptySpaceItem15.Location = new System.Drawing.Point(0, 510);
            this.emptySpaceItem15.Name = "emptySpaceItem15";
            this.emptySpaceItem15.Size = new System.Drawing.Size(616, 34);
            this.emptySpaceItem15.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciShowResultsGt
            // 
            this.lciShowResultsGt.Control = this.gtShowResults;
            this.lciShowResultsGt.Location = new System.Drawing.Point(0, 231);
            this.lciShowResultsGt.MaxSize = new System.Drawing.Size(99, 37);
            this.lciShowResultsGt.MinSize = new System.Drawing.Size(99, 37);
            this.lciShowResultsGt.Name = "lciShowResultsGt";
            this.lciShowResultsGt.Size = new System.Drawing.Size(99, 37);
            this.lciShowResultsGt.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciShowResultsGt.TextSize = new System.Drawing.Size(0, 0);
            this.lciShowResultsGt.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(99, 231);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(517, 37);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciErrorCe
            // 
            this.lciErrorCe.Control = this.ceError;
            this.lciErrorCe.Location = new System.Drawing.Point(0, 268);
            this.lciErrorCe.Name = "lciErrorCe";
            this.lciErrorCe.Size = new System.Drawing.Size(108, 24);
            this.lciErrorCe.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciErrorCe.TextSize = new System.Drawing.Size(0, 0);
            this.lciErrorCe.TextVisible = false;
            // 
            // lciFail
            // 
            this.lciFail.Control = this.ceFail;
            this.lciFail.Location = new System.Drawing.Point(108, 268);
            this.lciFail.Name = "lciFail";
            this.lciFail.Size = new System.Drawing.Size(66, 24);
            this.lciFail.TextSize = new System.Drawing.Size(0, 0);
            this.lciFail.TextVisible = false;
            // 
            // lciIgnore
            // 
            this.lciIgnore.Control = this.ceIgnore;
            this.lciIgnore.Location = new System.Drawing.Point(174, 268);
            this.lciIgnore.Name = "lciIgnore";
            this.lciIgnore.Size = new System.Drawing.Size(91, 24);
            this.lciIgnore.TextSize = new System.Drawing.Size(0, 0);
            this.lciIgnore.TextVisible = false;
            // 
            // lciPassCe
            // 
            this.lciPassCe.Control = this.cePass;
            this.lciPassCe.Location = new System.Drawing.Point(265, 268);
            this.lciPassCe.Name = "lciPassCe";
            this.lciPassCe.Size = new System.Drawing.Size(79, 24);
            this.lciPassCe.TextSize = new System.Drawing.Size(0, 0);
            this.lciPassCe.TextVisible = false;
            // 
            // emptySpaceItem16
            // 
            this.emptySpaceItem16.AllowHotTrack = false;
            this.emptySpaceItem16.Location = new System.Drawing.Point(507, 268);
            this.emptySpaceItem16.Name = "emptySpaceItem16";
            this.emptySpaceItem16.Size = new System.Drawing.Size(109, 24);
            this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciOtherGt
            // 
            this.lciOtherGt.Control = this.gtOther;
            this.lciOtherGt.Location = new System.Drawing.Point(0, 292);
            this.lciOtherGt.MaxSize = new System.Drawing.Size(99, 37);
            this.lciOtherGt.MinSize = new System.Drawing.Size(99, 37);
            this.lciOtherGt.Name = "lciOtherGt";
            this.lciOtherGt.Size = new System.Drawing.Size(99, 37);
            this.lciOtherGt.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciOtherGt.TextSize = new System.Drawing.Size(0, 0);
            this.lciOtherGt.TextVisible = false;
            // 
            // emptySpaceItem17
            // 
            this.emptySpaceItem17.AllowHotTrack = false;
            this.emptySpaceItem17.Location = new System.Drawing.Point(99, 292);
            this.emptySpaceItem17.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem17.Name = "emptySpaceItem17";
            this.emptySpaceItem17.Size = new System.Drawing.Size(517, 37);
            this.emptySpaceItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciIncludeTransactionHandling
            // 
            this.lciIncludeTransactionHandling.Control = this.ceIncludeTransactionHandling;
            this.lciIncludeTransactionHandling.Location = new System.Drawing.Point(0, 329);
            this.lciIncludeTransactionHandling.Name = "lciIncludeTransactionHandling";
            this.lciIncludeTransactionHandling.Size = new System.Drawing.Size(209, 24);
            this.lciIncludeTransactionHandling.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciIncludeTransactionHandling.TextSize = new System.Drawing.Size(0, 0);
            this.lciIncludeTransactionHandling.TextVisible = false;
            // 
            // lciShowSummary
            // 
            this.lciShowSummary.Control = this.ceShowSummary;
            this.lciShowSummary.Location = new System.Drawing.Point(0, 353);
            this.lciShowSummary.Name = "lciShowSummary";
            this.lciShowSummary.Size = new System.Drawing.Size(183, 24);
            this.lciShowSummary.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciShowSummary.TextSize = new System.Drawing.Size(0, 0);
            this.lciShowSummary.TextVisible = false;
            // 
            // lciPromptForReason
            // 
            this.lciPromptForReason.Control = this.cePromptForReason;
            this.lciPromptForReason.Location = new System.Drawing.Point(0, 377);
            this.lciPromptForReason.Name = "lciPromptForReason";
            this.lciPromptForReason.Size = new System.Drawing.Size(243, 24);
            this.lciPromptForReason.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciPromptForReason.TextSize = new System.Drawing.Size(0, 0);
            this.lciPromptForReason.TextVisible = false;
            // 
            // emptySpaceItem18
            // 
            this.emptySpaceItem18.AllowHotTrack = false;
            this.emptySpaceItem18.Location = new System.Drawing.Point(399, 329);
            this.emptySpaceItem18.Name = "emptySpaceItem18";
            this.emptySpaceItem18.Size = new System.Drawing.Size(217, 72);
            this.emptySpaceItem18.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciImpactScoreGt
            // 
            this.lciImpactScoreGt.Control = this.gtImpactScore;
            this.lciImpactScoreGt.Location = new System.Drawing.Point(0, 401);
            this.lciImpactScoreGt.MaxSize = new System.Drawing.Size(172, 37);
            this.lciImpactScoreGt.MinSize = new System.Drawing.Size(172, 37);
            this.lciImpactScoreGt.Name = "lciImpactScoreGt";
            this.lciImpactScoreGt.Size = new System.Drawing.Size(172, 37);
            this.lciImpactScoreGt.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciImpactScoreGt.TextSize = new System.Drawing.Size(0, 0);
            this.lciImpactScoreGt.TextVisible = false;
            // 
            // emptySpaceItem19
            // 
            this.emptySpaceItem19.AllowHotTrack = false;
            this.emptySpaceItem19.Location = new System.Drawing.Point(172, 401);
            this.emptySpaceItem19.Name = "emptySpaceItem19";
            this.emptySpaceItem19.Size = new System.Drawing.Size(444, 37);
            this.emptySpaceItem19.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciLow
            // 
            this.lciLow.Control = this.txtLow;
            this.lciLow.Location = new System.Drawing.Point(0, 438);
            this.lciLow.MaxSize = new System.Drawing.Size(189, 24);
            this.lciLow.MinSize = new System.Drawing.Size(189, 24);
            this.lciLow.Name = "lciLow";
            this.lciLow.Size = new System.Drawing.Size(189, 24);
            this.lciLow.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciLow.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciLow.Text = "Low:";
            this.lciLow.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciLow.TextSize = new System.Drawing.Size(50, 20);
            this.lciLow.TextToControlDistance = 65;
            // 
            // emptySpaceItem21
            // 
            this.emptySpaceItem21.AllowHotTrack = false;
            this.emptySpaceItem21.Location = new System.Drawing.Point(189, 438);
            this.emptySpaceItem21.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem21.Name = "emptySpaceItem21";
            this.emptySpaceItem21.Size = new System.Drawing.Size(427, 72);
            this.emptySpaceItem21.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem21.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciMedium
            // 
            this.lciMedium.Control = this.txtMedium;
            this.lciMedium.CustomizationFormText = "Low:";
            this.lciMedium.Location = new System.Drawing.Point(0, 462);
            this.lciMedium.MaxSize = new System.Drawing.Size(189, 24);
            this.lciMedium.MinSize = new System.Drawing.Size(189, 24);
            this.lciMedium.Name = "lciMedium";
            this.lciMedium.Size = new System.Drawing.Size(189, 24);
            this.lciMedium.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciMedium.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciMedium.Text = "Medium:";
            this.lciMedium.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciMedium.TextSize = new System.Drawing.Size(50, 20);
            this.lciMedium.TextToControlDistance = 65;
            // 
            // lciHigh
            // 
            this.lciHigh.Control = this.txtHigh;
            this.lciHigh.CustomizationFormText = "Low:";
            this.lciHigh.Location = new System.Drawing.Point(0, 486);
            this.lciHigh.MaxSize = new System.Drawing.Size(189, 24);
            this.lciHigh.MinSize = new System.Drawing.Size(189, 24);
            this.lciHigh.Name = "lciHigh";
            this.lciHigh.Size = new System.Drawing.Size(189, 24);
            this.lciHigh.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciHigh.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciHigh.Text = "High:";
            this.lciHigh.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciHigh.TextSize = new System.Drawing.Size(50, 20);
            this.lciHigh.TextToControlDistance = 65;
            // 
            // lciVb
            // 
            this.lciVb.Control = this.rbVb;
            this.lciVb.CustomizationFormText = "lciCsharp";
            this.lciVb.Location = new System.Drawing.Point(94, 37);
            this.lciVb.Name = "lciVb";
            this.lciVb.Size = new System.Drawing.Size(126, 24);
            this.lciVb.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciVb.Text = "lciCsharp";
            this.lciVb.TextSize = new System.Drawing.Size(0, 0);
            this.lciVb.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.cbViolationsAbort;
            this.layoutControlItem1.Location = new System.Drawing.Point(187, 183);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(54, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(67, 24);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControl1;
            this.layoutControlItem2.Location = new System.Drawing.Point(254, 183);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(54, 17);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(54, 24);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(5, 0, 0, 0);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.chkShowSummary;
            this.layoutControlItem3.Location = new System.Drawing.Point(344, 268);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(163, 24);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(209, 329);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(190, 24);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(183, 353);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(216, 24);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(243, 377);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(156, 24);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(92, 98);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(31, 24);
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem14
            // 
            this.emptySpaceItem14.AllowHotTrack = false;
            this.emptySpaceItem14.Location = new System.Drawing.Point(92, 183);
            this.emptySpaceItem14.Name = "emptySpaceItem14";
            this.emptySpaceItem14.Size = new System.Drawing.Size(31, 24);
            this.emptySpaceItem14.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem20
            // 
            this.emptySpaceItem20.AllowHotTrack = false;
            this.emptySpaceItem20.Location = new System.Drawing.Point(378, 541);
            this.emptySpaceItem20.Name = "emptySpaceItem20";
            this.emptySpaceItem20.Size = new System.Drawing.Size(10, 24);
            this.emptySpaceItem20.TextSize = new System.Drawing.Size(0, 0);
            // 
            // textEdit4
            // 
            this.textEdit4.Location = new System.Drawing.Point(326, 615);
            this.textEdit4.Name = "textEdit4";
            this.textEdit4.Size = new System.Drawing.Size(60, 20);
            this.textEdit4.TabIndex = 30;
            // 
            // lciLow1
            // 
            this.lciLow1.Control = this.textEdit4;
            this.lciLow1.CustomizationFormText = "Low:";
            this.lciLow1.Location = new System.Drawing.Point(194, 613);
            this.lciLow1.Name = "lciLow1";
            this.lciLow1.Size = new System.Drawing.Size(194, 24);
            this.lciLow1.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciLow1.Text = "Low:";
            this.lciLow1.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciLow1.TextSize = new System.Drawing.Size(50, 20);
            this.lciLow1.TextToControlDistance = 60;
            // 
            // HealthOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Name = "HealthOptionsControl";
            this.Size = new System.Drawing.Size(616, 544);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkShowSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbViolationsAbort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbCsharp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbVb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpactScoreFailure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOrNoMoreThan.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbViolationsSeverity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceViolations.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtViolationsAbort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceImpactScore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpactScoreAbort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIgnore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceIncludeTransactionHandling.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceShowSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cePromptForReason.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHigh.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMedium.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cblNoMoreThanSeverity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGt1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCsharp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFailure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImpactScoreLbl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImpactScoreTxt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOrNoMoreThan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNoMoreThanSeverity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciViolationsSeverityCb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciVilationsLbl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAbortGt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciViolationsCe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciVilationsValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImpactScoreCE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciVilationsValue1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciShowResultsGt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciErrorCe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIgnore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPassCe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOtherGt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciIncludeTransactionHandling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciShowSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPromptForReason)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciImpactScoreGt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMedium)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciVb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLow1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private SelsaRen.Common.UI.Controls.GroupTitle gtScriptingLanguage;
        private DevExpress.XtraLayout.LayoutControlItem lciGt1;
        private DevExpress.XtraEditors.CheckEdit rbCsharp;
        private DevExpress.XtraLayout.LayoutControlItem lciCsharp;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.LabelControl lblImpactScore;
        private SelsaRen.Common.UI.Controls.GroupTitle gtFailure;
        private DevExpress.XtraEditors.CheckEdit rbVb;
        private DevExpress.XtraEditors.TextEdit txtImpactScoreFailure;
        private DevExpress.XtraLayout.LayoutControlItem lciVb;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciFailure;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.LayoutControlItem lciImpactScoreTxt;
        private DevExpress.XtraLayout.LayoutControlItem lciImpactScoreLbl;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraEditors.CheckEdit ceOrNoMoreThan;
        private DevExpress.XtraLayout.LayoutControlItem lciOrNoMoreThan;
        private DevExpress.XtraLayout.LayoutControlItem lciNoMoreThanSeverity;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraEditors.ComboBoxEdit cbViolationsSeverity;
        private DevExpress.XtraLayout.LayoutControlItem lciViolationsSeverityCb;
        private SelsaRen.Common.UI.Controls.GroupTitle gtAbort;
        private DevExpress.XtraEditors.LabelControl lblViolations;
        private DevExpress.XtraLayout.LayoutControlItem lciVilationsLbl;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.LayoutControlItem lciAbortGt;
        private DevExpress.XtraEditors.CheckEdit ceViolations;
        private DevExpress.XtraEditors.TextEdit txtViolationsAbort;
        private DevExpress.XtraLayout.LayoutControlItem lciViolationsCe;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.LayoutControlItem lciVilationsValue;
        private DevExpress.XtraEditors.CheckEdit ceImpactScore;
        private DevExpress.XtraLayout.LayoutControlItem lciImpactScoreCE;
        private DevExpress.XtraEditors.TextEdit txtImpactScoreAbort;
        private DevExpress.XtraLayout.LayoutControlItem lciVilationsValue1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
        private SelsaRen.Common.UI.Controls.GroupTitle gtShowResults;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
        private DevExpress.XtraLayout.LayoutControlItem lciShowResultsGt;
        private DevExpress.XtraEditors.CheckEdit ceError;
        private DevExpress.XtraLayout.LayoutControlItem lciErrorCe;
        private DevExpress.XtraEditors.CheckEdit ceFail;
        private DevExpress.XtraEditors.CheckEdit ceIgnore;
        private DevExpress.XtraEditors.CheckEdit cePass;
        private DevExpress.XtraLayout.LayoutControlItem lciFail;
        private DevExpress.XtraLayout.LayoutControlItem lciIgnore;
        private DevExpress.XtraLayout.LayoutControlItem lciPassCe;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private SelsaRen.Common.UI.Controls.GroupTitle gtOther;
        private DevExpress.XtraLayout.LayoutControlItem lciOtherGt;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        private DevExpress.XtraEditors.CheckEdit ceIncludeTransactionHandling;
        private DevExpress.XtraEditors.CheckEdit ceShowSummary;
        private DevExpress.XtraEditors.CheckEdit cePromptForReason;
        private DevExpress.XtraLayout.LayoutControlItem lciIncludeTransactionHandling;
        private DevExpress.XtraLayout.LayoutControlItem lciShowSummary;
        private DevExpress.XtraLayout.LayoutControlItem lciPromptForReason;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;
        private SelsaRen.Common.UI.Controls.GroupTitle gtImpactScore;
        private DevExpress.XtraLayout.LayoutControlItem lciImpactScoreGt;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem19;
        private DevExpress.XtraLayout.LayoutControlItem lciLow;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem20;
        private DevExpress.XtraEditors.TextEdit textEdit4;
        private DevExpress.XtraLayout.LayoutControlItem lciLow1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
        private DevExpress.XtraLayout.LayoutControlItem lciMedium;
        private DevExpress.XtraLayout.LayoutControlItem lciHigh;
        private DevExpress.XtraEditors.SpinEdit txtHigh;
        private DevExpress.XtraEditors.SpinEdit txtMedium;
        private DevExpress.XtraEditors.SpinEdit txtLow;
        private DevExpress.XtraEditors.SpinEdit cblNoMoreThanSeverity;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cbViolationsAbort;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.CheckEdit chkShowSummary;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;
    }
}
