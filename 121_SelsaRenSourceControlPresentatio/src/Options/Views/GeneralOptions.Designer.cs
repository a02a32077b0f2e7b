using SelsaRen.SourceControl.Presentation.Properties;

namespace SelsaRen.SourceControl.Presentation.Options.Views
{
    partial class GeneralOptions
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.LabelControl lblBehavior;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SpinEdit seHistoryListMaxCount;
        private DevExpress.XtraEditors.SpinEdit seTickInterval;
        private DevExpress.XtraLayout.LayoutControlItem lciCheckInterval;
        private DevExpress.XtraLayout.LayoutControlItem lciNumberOfChangesets;
        private DevExpress.XtraEditors.SpinEdit seLabelListMaxCount;
        private DevExpress.XtraLayout.LayoutControlItem lciNumberOfLabels;
        private DevExpress.XtraLayout.LayoutControlItem lciPendingChanges;
        private DevExpress.XtraLayout.LayoutControlItem lciShowWarning;
        public static DevExpress.XtraEditors.ComboBoxEdit cbWarnAdminTab;
        private DevExpress.XtraEditors.ComboBoxEdit cbWarnPendingChanges;
        private DevExpress.XtraEditors.ButtonEdit txtWorkingRepo;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private SelsaRen.Common.UI.Controls.TelemetryOptions telemetryOptions;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private SelsaRen.Common.UI.Controls.InfoTipControl infoTipObjectStatus;
        private SelsaRen.Common.UI.Controls.InfoTipControl infoTipNumberOfChangesets;
        private SelsaRen.Common.UI.Controls.InfoTipControl infoTipChangingPolicies;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private SelsaRen.Common.UI.Controls.InfoTipControl infoTipWorkingCopy;
        private SelsaRen.Common.UI.Controls.InfoTipControl infoTipPendingChanges;
        private SelsaRen.Common.UI.Controls.InfoTipControl infoTipNumberOfLabels;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private ServerAndDatabaseControl serverAndDatabaseControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraEditors.CheckEdit checkEditApplyPolicy;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private SelsaRen.Common.UI.Controls.InfoTipControl infoTipApplyPolicy;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;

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
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            infoTipApplyPolicy = new SelsaRen.Common.UI.Controls.InfoTipControl();
            checkEditApplyPolicy = new DevExpress.XtraEditors.CheckEdit();
            serverAndDatabaseControl1 = new ServerAndDatabaseControl();
            infoTipWorkingCopy = new SelsaRen.Common.UI.Controls.InfoTipControl();
            infoTipPendingChanges = new SelsaRen.Common.UI.Controls.InfoTipControl();
            infoTipNumberOfLabels = new SelsaRen.Common.UI.Controls.InfoTipControl();
            infoTipObjectStatus = new SelsaRen.Common.UI.Controls.InfoTipControl();
            infoTipNumberOfChangesets = new SelsaRen.Common.UI.Controls.InfoTipControl();
            infoTipChangingPolicies = new SelsaRen.Common.UI.Controls.InfoTipControl();
            telemetryOptions = new SelsaRen.Common.UI.Controls.TelemetryOptions();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            txtWorkingRepo = new DevExpress.XtraEditors.ButtonEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            seHistoryListMaxCount = new DevExpress.XtraEditors.SpinEdit();
            seTickInterval = new DevExpress.XtraEditors.SpinEdit();
            lblBehavior = new DevExpress.XtraEditors.LabelControl();
            seLabelListMaxCount = new DevExpress.XtraEditors.SpinEdit();
            cbWarnAdminTab = new DevExpress.XtraEditors.ComboBoxEdit();
            cbWarnPendingChanges = new DevExpress.XtraEditors.ComboBoxEdit();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            lciCheckInterval = new DevExpress.XtraLayout.LayoutControlItem();
            lciNumberOfChangesets = new DevExpress.XtraLayout.LayoutControlItem();
            lciNumberOfLabels = new DevExpress.XtraLayout.LayoutControlItem();
            lciShowWarning = new DevExpress.XtraLayout.LayoutControlItem();
            lciPendingChanges = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(checkEditApplyPolicy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtWorkingRepo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(seHistoryListMaxCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(seTickInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(seLabelListMaxCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbWarnAdminTab.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbWarnPendingChanges.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciCheckInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciNumberOfChangesets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciNumberOfLabels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciShowWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciPendingChanges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(infoTipApplyPolicy);
            layoutControl1.Controls.Add(checkEditApplyPolicy);
            layoutControl1.Controls.Add(serverAndDatabaseControl1);
            layoutControl1.Controls.Add(infoTipWorkingCopy);
            layoutControl1.Controls.Add(infoTipPendingChanges);
            layoutControl1.Controls.Add(infoTipNumberOfLabels);
            layoutControl1.Controls.Add(infoTipObjectStatus);
            layoutControl1.Controls.Add(infoTipNumberOfChangesets);
            layoutControl1.Controls.Add(infoTipChangingPolicies);
            layoutControl1.Controls.Add(telemetryOptions);
            layoutControl1.Controls.Add(labelControl2);
            layoutControl1.Controls.Add(txtWorkingRepo);
            layoutControl1.Controls.Add(labelControl1);
            layoutControl1.Controls.Add(seHistoryListMaxCount);
            layoutControl1.Controls.Add(seTickInterval);
            layoutControl1.Controls.Add(lblBehavior);
            layoutControl1.Controls.Add(seLabelListMaxCount);
            layoutControl1.Controls.Add(cbWarnAdminTab);
            layoutControl1.Controls.Add(cbWarnPendingChanges);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(410, 434);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // infoTipApplyPolicy
            // 
            infoTipApplyPolicy.Appearance.BackColor = System.Drawing.Color.Transparent;
            infoTipApplyPolicy.Appearance.Options.UseBackColor = true;
            infoTipApplyPolicy.Location = new System.Drawing.Point(187, 291);
            infoTipApplyPolicy.Name = "infoTipApplyPolicy";
            infoTipApplyPolicy.Size = new System.Drawing.Size(188, 20);
            infoTipApplyPolicy.TabIndex = 22;
            // 
            // checkEditApplyPolicy
            // 
            checkEditApplyPolicy.Location = new System.Drawing.Point(103, 291);
            checkEditApplyPolicy.Margin = new System.Windows.Forms.Padding(2);
            checkEditApplyPolicy.Name = "checkEditApplyPolicy";
            checkEditApplyPolicy.Properties.Caption = GUIStrings.APPLY_POLICY;
            checkEditApplyPolicy.Size = new System.Drawing.Size(80, 20);
            checkEditApplyPolicy.StyleController = layoutControl1;
            checkEditApplyPolicy.TabIndex = 21;
            checkEditApplyPolicy.CheckedChanged += new System.EventHandler(CheckEditApplyPolicy_CheckedChange);
            // 
            // serverAndDatabaseControl1
            // 
            serverAndDatabaseControl1.Location = new System.Drawing.Point(22, 227);
            serverAndDatabaseControl1.Margin = new System.Windows.Forms.Padding(0);
            serverAndDatabaseControl1.Name = "serverAndDatabaseControl1";
            serverAndDatabaseControl1.ShowOnlyShared = false;
            serverAndDatabaseControl1.ShowOnlyTFS = true;
            serverAndDatabaseControl1.Size = new System.Drawing.Size(353, 60);
            serverAndDatabaseControl1.TabIndex = 20;
            // 
            // infoTipWorkingCopy
            // 
            infoTipWorkingCopy.Appearance.BackColor = System.Drawing.Color.Transparent;
            infoTipWorkingCopy.Appearance.Options.UseBackColor = true;
            infoTipWorkingCopy.Location = new System.Drawing.Point(379, 151);
            infoTipWorkingCopy.Name = "infoTipWorkingCopy";
            infoTipWorkingCopy.Size = new System.Drawing.Size(19, 50);
            infoTipWorkingCopy.TabIndex = 19;
            // 
            // infoTipPendingChanges
            // 
            infoTipPendingChanges.Appearance.BackColor = System.Drawing.Color.Transparent;
            infoTipPendingChanges.Appearance.Options.UseBackColor = true;
            infoTipPendingChanges.Location = new System.Drawing.Point(379, 107);
            infoTipPendingChanges.Name = "infoTipPendingChanges";
            infoTipPendingChanges.Size = new System.Drawing.Size(19, 18);
            infoTipPendingChanges.TabIndex = 18;
            // 
            // infoTipNumberOfLabels
            // 
            infoTipNumberOfLabels.Appearance.BackColor = System.Drawing.Color.Transparent;
            infoTipNumberOfLabels.Appearance.Options.UseBackColor = true;
            infoTipNumberOfLabels.Location = new System.Drawing.Point(379, 83);
            infoTipNumberOfLabels.Name = "infoTipNumberOfLabels";
            infoTipNumberOfLabels.Size = new System.Drawing.Size(19, 20);
            infoTipNumberOfLabels.TabIndex = 17;
            // 
            // infoTipObjectStatus
            // 
            infoTipObjectStatus.Appearance.BackColor = System.Drawing.Color.Transparent;
            infoTipObjectStatus.Appearance.Options.UseBackColor = true;
            infoTipObjectStatus.Location = new System.Drawing.Point(379, 36);
            infoTipObjectStatus.Name = "infoTipObjectStatus";
            infoTipObjectStatus.Size = new System.Drawing.Size(19, 21);
            infoTipObjectStatus.TabIndex = 16;
            // 
            // infoTipNumberOfChangesets
            // 
            infoTipNumberOfChangesets.Appearance.BackColor = System.Drawing.Color.Transparent;
            infoTipNumberOfChangesets.Appearance.Options.UseBackColor = true;
            infoTipNumberOfChangesets.Location = new System.Drawing.Point(379, 61);
            infoTipNumberOfChangesets.Name = "infoTipNumberOfChangesets";
            infoTipNumberOfChangesets.Size = new System.Drawing.Size(19, 18);
            infoTipNumberOfChangesets.TabIndex = 15;
            // 
            // infoTipChangingPolicies
            // 
            infoTipChangingPolicies.Appearance.BackColor = System.Drawing.Color.Transparent;
            infoTipChangingPolicies.Appearance.Options.UseBackColor = true;
            infoTipChangingPolicies.Location = new System.Drawing.Point(379, 129);
            infoTipChangingPolicies.Name = "infoTipChangingPolicies";
            infoTipChangingPolicies.Size = new System.Drawing.Size(19, 18);
            infoTipChangingPolicies.TabIndex = 14;
            // 
            // telemetryOptions
            // 
            telemetryOptions.Location = new System.Drawing.Point(12, 315);
            telemetryOptions.Margin = new System.Windows.Forms.Padding(4);
            telemetryOptions.Name = "telemetryOptions";
            telemetryOptions.Size = new System.Drawing.Size(363, 52);
            telemetryOptions.TabIndex = 5;
            telemetryOptions.TelemetryOption = null;
            // 
            // labelControl2
            // 
            labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            labelControl2.Appearance.Options.UseFont = true;
            labelControl2.Location = new System.Drawing.Point(12, 205);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(123, 18);
            labelControl2.StyleController = layoutControl1;
            labelControl2.TabIndex = 11;
            labelControl2.Text = "TFS check-in policy";
            // 
            // txtWorkingRepo
            // 
            txtWorkingRepo.Location = new System.Drawing.Point(42, 171);
            txtWorkingRepo.Name = "txtWorkingRepo";
            txtWorkingRepo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            txtWorkingRepo.Size = new System.Drawing.Size(333, 20);
            txtWorkingRepo.StyleController = layoutControl1;
            txtWorkingRepo.TabIndex = 10;
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(22, 154);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(134, 13);
            labelControl1.StyleController = layoutControl1;
            labelControl1.TabIndex = 9;
            labelControl1.Text = "Working copy of repository:";
            // 
            // seHistoryListMaxCount
            // 
            seHistoryListMaxCount.EditValue = new decimal(new int[] { 20, 0, 0, 0 });
            seHistoryListMaxCount.Location = new System.Drawing.Point(325, 58);
            seHistoryListMaxCount.Name = "seHistoryListMaxCount";
            seHistoryListMaxCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            seHistoryListMaxCount.Properties.IsFloatValue = false;
            seHistoryListMaxCount.Properties.Mask.EditMask = "N00";
            seHistoryListMaxCount.Properties.MaxValue = new decimal(new int[] { -1, -1, -1, 0 });
            seHistoryListMaxCount.Properties.MinValue = new decimal(new int[] { 20, 0, 0, 0 });
            seHistoryListMaxCount.Size = new System.Drawing.Size(50, 20);
            seHistoryListMaxCount.StyleController = layoutControl1;
            seHistoryListMaxCount.TabIndex = 6;
            // 
            // seTickInterval
            // 
            seTickInterval.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            seTickInterval.Location = new System.Drawing.Point(325, 34);
            seTickInterval.Name = "seTickInterval";
            seTickInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            seTickInterval.Properties.IsFloatValue = false;
            seTickInterval.Properties.Mask.EditMask = "N00";
            seTickInterval.Properties.MaxValue = new decimal(new int[] { 3600, 0, 0, 0 });
            seTickInterval.Size = new System.Drawing.Size(50, 20);
            seTickInterval.StyleController = layoutControl1;
            seTickInterval.TabIndex = 5;
            // 
            // lblBehavior
            // 
            lblBehavior.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            lblBehavior.Appearance.Options.UseFont = true;
            lblBehavior.Location = new System.Drawing.Point(12, 12);
            lblBehavior.Name = "lblBehavior";
            lblBehavior.Size = new System.Drawing.Size(56, 18);
            lblBehavior.StyleController = layoutControl1;
            lblBehavior.TabIndex = 4;
            lblBehavior.Text = "Behavior";
            // 
            // seLabelListMaxCount
            // 
            seLabelListMaxCount.EditValue = new decimal(new int[] { 20, 0, 0, 0 });
            seLabelListMaxCount.Location = new System.Drawing.Point(325, 82);
            seLabelListMaxCount.Name = "seLabelListMaxCount";
            seLabelListMaxCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            seLabelListMaxCount.Properties.IsFloatValue = false;
            seLabelListMaxCount.Properties.Mask.EditMask = "N00";
            seLabelListMaxCount.Properties.MaxValue = new decimal(new int[] { -1, -1, -1, 0 });
            seLabelListMaxCount.Properties.MinValue = new decimal(new int[] { 20, 0, 0, 0 });
            seLabelListMaxCount.Size = new System.Drawing.Size(50, 20);
            seLabelListMaxCount.StyleController = layoutControl1;
            seLabelListMaxCount.TabIndex = 6;
            // 
            // cbWarnAdminTab
            // 
            cbWarnAdminTab.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            cbWarnAdminTab.Location = new System.Drawing.Point(325, 130);
            cbWarnAdminTab.Name = "cbWarnAdminTab";
            cbWarnAdminTab.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbWarnAdminTab.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            cbWarnAdminTab.Properties.Items.AddRange(new object[] {
                "Yes",
                "No"});
            cbWarnAdminTab.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbWarnAdminTab.Size = new System.Drawing.Size(50, 20);
            cbWarnAdminTab.StyleController = layoutControl1;
            cbWarnAdminTab.TabIndex = 7;
            // 
            // cbWarnPendingChanges
            // 
            cbWarnPendingChanges.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            cbWarnPendingChanges.Location = new System.Drawing.Point(325, 106);
            cbWarnPendingChanges.Name = "cbWarnPendingChanges";
            cbWarnPendingChanges.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbWarnPendingChanges.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            cbWarnPendingChanges.Properties.Items.AddRange(new object[] {
                "Yes",
                "No"});
            cbWarnPendingChanges.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbWarnPendingChanges.Size = new System.Drawing.Size(50, 20);
            cbWarnPendingChanges.StyleController = layoutControl1;
            cbWarnPendingChanges.TabIndex = 8;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                lciCheckInterval,
                lciNumberOfChangesets,
                lciNumberOfLabels,
                lciShowWarning,
                lciPendingChanges,
                layoutControlItem2,
                layoutControlItem3,
                emptySpaceItem3,
                emptySpaceItem4,
                emptySpaceItem2,
                layoutControlItem1,
                emptySpaceItem5,
                emptySpaceItem1,
                layoutControlItem4,
                emptySpaceItem6,
                layoutControlItem7,
                layoutControlItem8,
                layoutControlItem9,
                layoutControlItem10,
                emptySpaceItem7,
                layoutControlItem11,
                layoutControlItem12,
                layoutControlItem13,
                layoutControlItem14,
                layoutControlItem5,
                emptySpaceItem8,
                layoutControlItem6});
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(410, 434);
            Root.TextVisible = false;
            // 
            // lciCheckInterval
            // 
            lciCheckInterval.Control = seTickInterval;
            lciCheckInterval.Location = new System.Drawing.Point(10, 22);
            lciCheckInterval.Name = "lciCheckInterval";
            lciCheckInterval.Size = new System.Drawing.Size(357, 24);
            lciCheckInterval.Text = GUIStrings.OBJECT_STATUS_CHECK_INTERVAL;
            lciCheckInterval.TextSize = new System.Drawing.Size(300, 13);
            // 
            // lciNumberOfChangesets
            // 
            lciNumberOfChangesets.Control = seHistoryListMaxCount;
            lciNumberOfChangesets.Location = new System.Drawing.Point(10, 46);
            lciNumberOfChangesets.Name = "lciNumberOfChangesets";
            lciNumberOfChangesets.Size = new System.Drawing.Size(357, 24);
            lciNumberOfChangesets.Text = GUIStrings.NUMBER_OF_CHANGESETS_IN_HISTORY;
            lciNumberOfChangesets.TextSize = new System.Drawing.Size(300, 13);
            // 
            // lciNumberOfLabels
            // 
            lciNumberOfLabels.Control = seLabelListMaxCount;
            lciNumberOfLabels.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            lciNumberOfLabels.CustomizationFormText = "layoutControlItem3";
            lciNumberOfLabels.Location = new System.Drawing.Point(10, 70);
            lciNumberOfLabels.Name = "lciNumberOfLabels";
            lciNumberOfLabels.Size = new System.Drawing.Size(357, 24);
            lciNumberOfLabels.Text = GUIStrings.NUMBER_OF_LABELS;
            lciNumberOfLabels.TextSize = new System.Drawing.Size(300, 13);
            // 
            // lciShowWarning
            // 
            lciShowWarning.Control = cbWarnPendingChanges;
            lciShowWarning.Location = new System.Drawing.Point(10, 94);
            lciShowWarning.Name = "lciShowWarning";
            lciShowWarning.Size = new System.Drawing.Size(357, 24);
            lciShowWarning.Text = GUIStrings.WARN_ABOUT_PENDING_CHANGES;
            lciShowWarning.TextSize = new System.Drawing.Size(300, 13);
            // 
            // lciPendingChanges
            // 
            lciPendingChanges.Control = cbWarnAdminTab;
            lciPendingChanges.Location = new System.Drawing.Point(10, 118);
            lciPendingChanges.Name = "lciPendingChanges";
            lciPendingChanges.Size = new System.Drawing.Size(357, 24);
            lciPendingChanges.Text = GUIStrings.WARNING_FOR_POLICIES_IN_ADMIN_TAB;
            lciPendingChanges.TextSize = new System.Drawing.Size(300, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = labelControl1;
            layoutControlItem2.Location = new System.Drawing.Point(10, 142);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(357, 17);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = txtWorkingRepo;
            layoutControlItem3.Location = new System.Drawing.Point(30, 159);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(337, 24);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(10, 159);
            emptySpaceItem3.MaxSize = new System.Drawing.Size(20, 24);
            emptySpaceItem3.MinSize = new System.Drawing.Size(20, 24);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(20, 24);
            emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new System.Drawing.Point(0, 183);
            emptySpaceItem4.MaxSize = new System.Drawing.Size(367, 10);
            emptySpaceItem4.MinSize = new System.Drawing.Size(367, 10);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new System.Drawing.Size(367, 10);
            emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 22);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(10, 161);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = lblBehavior;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(367, 22);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new System.Drawing.Point(0, 359);
            emptySpaceItem5.MinSize = new System.Drawing.Size(104, 24);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(367, 55);
            emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 215);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(10, 88);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            emptySpaceItem1.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = labelControl2;
            layoutControlItem4.Location = new System.Drawing.Point(0, 193);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(367, 22);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            layoutControlItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new System.Drawing.Point(367, 193);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new System.Drawing.Size(23, 221);
            emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = telemetryOptions;
            layoutControlItem7.Location = new System.Drawing.Point(0, 303);
            layoutControlItem7.MaxSize = new System.Drawing.Size(0, 56);
            layoutControlItem7.MinSize = new System.Drawing.Size(215, 56);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(367, 56);
            layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = infoTipChangingPolicies;
            layoutControlItem8.Location = new System.Drawing.Point(367, 117);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(23, 22);
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = infoTipNumberOfChangesets;
            layoutControlItem9.Location = new System.Drawing.Point(367, 49);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new System.Drawing.Size(23, 22);
            layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = infoTipObjectStatus;
            layoutControlItem10.Location = new System.Drawing.Point(367, 24);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new System.Drawing.Size(23, 25);
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            emptySpaceItem7.AllowHotTrack = false;
            emptySpaceItem7.CustomizationFormText = "emptySpaceItem5";
            emptySpaceItem7.Location = new System.Drawing.Point(367, 0);
            emptySpaceItem7.MinSize = new System.Drawing.Size(1, 8);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new System.Drawing.Size(23, 24);
            emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem7.Text = "emptySpaceItem5";
            emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = infoTipNumberOfLabels;
            layoutControlItem11.Location = new System.Drawing.Point(367, 71);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new System.Drawing.Size(23, 24);
            layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = infoTipPendingChanges;
            layoutControlItem12.Location = new System.Drawing.Point(367, 95);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Size = new System.Drawing.Size(23, 22);
            layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = infoTipWorkingCopy;
            layoutControlItem13.Location = new System.Drawing.Point(367, 139);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Size = new System.Drawing.Size(23, 54);
            layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = serverAndDatabaseControl1;
            layoutControlItem14.Location = new System.Drawing.Point(10, 215);
            layoutControlItem14.MaxSize = new System.Drawing.Size(0, 64);
            layoutControlItem14.MinSize = new System.Drawing.Size(5, 64);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Size = new System.Drawing.Size(357, 64);
            layoutControlItem14.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem14.TextVisible = false;
            layoutControlItem14.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = checkEditApplyPolicy;
            layoutControlItem5.Location = new System.Drawing.Point(91, 279);
            layoutControlItem5.MaxSize = new System.Drawing.Size(84, 24);
            layoutControlItem5.MinSize = new System.Drawing.Size(84, 24);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(84, 24);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            layoutControlItem5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem8
            // 
            emptySpaceItem8.AllowHotTrack = false;
            emptySpaceItem8.CustomizationFormText = "emptySpaceItem5";
            emptySpaceItem8.Location = new System.Drawing.Point(10, 279);
            emptySpaceItem8.MaxSize = new System.Drawing.Size(81, 24);
            emptySpaceItem8.MinSize = new System.Drawing.Size(81, 24);
            emptySpaceItem8.Name = "emptySpaceItem8";
            emptySpaceItem8.Size = new System.Drawing.Size(81, 24);
            emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem8.Text = "emptySpaceItem5";
            emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            emptySpaceItem8.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = infoTipApplyPolicy;
            layoutControlItem6.Location = new System.Drawing.Point(175, 279);
            layoutControlItem6.MaxSize = new System.Drawing.Size(0, 24);
            layoutControlItem6.MinSize = new System.Drawing.Size(5, 24);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(192, 24);
            layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // GeneralOptions
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(layoutControl1);
            Name = "GeneralOptions";
            Size = new System.Drawing.Size(410, 434);
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(checkEditApplyPolicy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtWorkingRepo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(seHistoryListMaxCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(seTickInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(seLabelListMaxCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbWarnAdminTab.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbWarnPendingChanges.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciCheckInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciNumberOfChangesets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciNumberOfLabels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciShowWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciPendingChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ResumeLayout(false);
        }
    }
}
