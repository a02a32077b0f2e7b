namespace SelsaRen.Manage.UI.Controls
{
    partial class NotificationControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.gcEmails = new DevExpress.XtraGrid.GridControl();
            this.gvEmails = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lcSendEmailNots = new DevExpress.XtraEditors.LabelControl();
            this.ceTypeDependent2 = new DevExpress.XtraEditors.CheckEdit();
            this.seEventCount = new DevExpress.XtraEditors.SpinEdit();
            this.ceTypeDependent = new DevExpress.XtraEditors.CheckEdit();
            this.ceSkipped = new DevExpress.XtraEditors.CheckEdit();
            this.ceFailure = new DevExpress.XtraEditors.CheckEdit();
            this.ceSuccess = new DevExpress.XtraEditors.CheckEdit();
            this.lblNotifyEvents = new DevExpress.XtraEditors.LabelControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.esiType2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCeSuccess = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCeFinished = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCeSkipped = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCeTypeDependent = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEventCount = new DevExpress.XtraLayout.LayoutControlItem();
            this.lceTypeDependent2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciBtnAdd = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciBtnEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciBtnRemove = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcEmails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEmails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTypeDependent2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seEventCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTypeDependent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSkipped.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFailure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSuccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.esiType2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCeSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCeFinished)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCeSkipped)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCeTypeDependent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEventCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lceTypeDependent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.btnRemove);
            this.layoutControl1.Controls.Add(this.btnEdit);
            this.layoutControl1.Controls.Add(this.btnAdd);
            this.layoutControl1.Controls.Add(this.gcEmails);
            this.layoutControl1.Controls.Add(this.lcSendEmailNots);
            this.layoutControl1.Controls.Add(this.ceTypeDependent2);
            this.layoutControl1.Controls.Add(this.seEventCount);
            this.layoutControl1.Controls.Add(this.ceTypeDependent);
            this.layoutControl1.Controls.Add(this.ceSkipped);
            this.layoutControl1.Controls.Add(this.ceFailure);
            this.layoutControl1.Controls.Add(this.ceSuccess);
            this.layoutControl1.Controls.Add(this.lblNotifyEvents);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(450, 450);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(374, 416);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(74, 22);
            this.btnRemove.StyleController = this.layoutControl1;
            this.btnRemove.TabIndex = 15;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(286, 416);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(74, 22);
            this.btnEdit.StyleController = this.layoutControl1;
            this.btnEdit.TabIndex = 14;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(198, 416);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(74, 22);
            this.btnAdd.StyleController = this.layoutControl1;
            this.btnAdd.TabIndex = 13;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // gcEmails
            // 
            this.gcEmails.Location = new System.Drawing.Point(2, 114);
            this.gcEmails.MainView = this.gvEmails;
            this.gcEmails.Name = "gcEmails";
            this.gcEmails.Size = new System.Drawing.Size(446, 288);
            this.gcEmails.TabIndex = 12;
            this.gcEmails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvEmails});
            // 
            // gvEmails
            // 
            this.gvEmails.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcName});
            this.gvEmails.GridControl = this.gcEmails;
            this.gvEmails.Name = "gvEmails";
            // 
            // gcName
            // 
            this.gcName.Caption = "gcName";
            this.gcName.FieldName = "Email";
            this.gcName.Name = "gcName";
            this.gcName.OptionsColumn.AllowEdit = false;
            this.gcName.OptionsColumn.ReadOnly = true;
            this.gcName.Visible = true;
            this.gcName.VisibleIndex = 0;
            // 
            // lcSendEmailNots
            // 
            this.lcSendEmailNots.Location = new System.Drawing.Point(2, 87);
            this.lcSendEmailNots.Name = "lcSendEmailNots";
            this.lcSendEmailNots.Size = new System.Drawing.Size(129, 13);
            this.lcSendEmailNots.StyleController = this.layoutControl1;
            this.lcSendEmailNots.TabIndex = 11;
            this.lcSendEmailNots.Text = "Send email notifications to:";
            // 
            // ceTypeDependent2
            // 
            this.ceTypeDependent2.Enabled = false;
            this.ceTypeDependent2.Location = new System.Drawing.Point(22, 53);
            this.ceTypeDependent2.Name = "ceTypeDependent2";
            this.ceTypeDependent2.Properties.Caption = "Attach report on finish";
            this.ceTypeDependent2.Size = new System.Drawing.Size(187, 20);
            this.ceTypeDependent2.StyleController = this.layoutControl1;
            this.ceTypeDependent2.TabIndex = 10;
            this.ceTypeDependent2.CheckedChanged += new System.EventHandler(this.chkNotifyEvents_CheckedChanged);
            // 
            // seEventCount
            // 
            this.seEventCount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seEventCount.Location = new System.Drawing.Point(366, 29);
            this.seEventCount.Name = "seEventCount";
            this.seEventCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seEventCount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.seEventCount.Properties.IsFloatValue = false;
            this.seEventCount.Properties.Mask.EditMask = "N00";
            this.seEventCount.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.seEventCount.Size = new System.Drawing.Size(59, 20);
            this.seEventCount.StyleController = this.layoutControl1;
            this.seEventCount.TabIndex = 9;
            this.seEventCount.EditValueChanged += new System.EventHandler(this.seEventCount_EditValueChanged);
            // 
            // ceTypeDependent
            // 
            this.ceTypeDependent.Location = new System.Drawing.Point(223, 29);
            this.ceTypeDependent.Name = "ceTypeDependent";
            this.ceTypeDependent.Properties.Caption = "Number of failed rules >";
            this.ceTypeDependent.Size = new System.Drawing.Size(139, 20);
            this.ceTypeDependent.StyleController = this.layoutControl1;
            this.ceTypeDependent.TabIndex = 8;
            this.ceTypeDependent.CheckedChanged += new System.EventHandler(this.chkNotifyEvents_CheckedChanged);
            // 
            // ceSkipped
            // 
            this.ceSkipped.Location = new System.Drawing.Point(154, 29);
            this.ceSkipped.Name = "ceSkipped";
            this.ceSkipped.Properties.Caption = "Skipped";
            this.ceSkipped.Size = new System.Drawing.Size(65, 20);
            this.ceSkipped.StyleController = this.layoutControl1;
            this.ceSkipped.TabIndex = 7;
            this.ceSkipped.CheckedChanged += new System.EventHandler(this.chkNotifyEvents_CheckedChanged);
            // 
            // ceFailure
            // 
            this.ceFailure.Location = new System.Drawing.Point(91, 29);
            this.ceFailure.Name = "ceFailure";
            this.ceFailure.Properties.Caption = "Failure";
            this.ceFailure.Size = new System.Drawing.Size(59, 20);
            this.ceFailure.StyleController = this.layoutControl1;
            this.ceFailure.TabIndex = 6;
            this.ceFailure.CheckedChanged += new System.EventHandler(this.chkNotifyEvents_CheckedChanged);
            // 
            // ceSuccess
            // 
            this.ceSuccess.Location = new System.Drawing.Point(22, 29);
            this.ceSuccess.Name = "ceSuccess";
            this.ceSuccess.Properties.Caption = "Success";
            this.ceSuccess.Size = new System.Drawing.Size(65, 20);
            this.ceSuccess.StyleController = this.layoutControl1;
            this.ceSuccess.TabIndex = 5;
            this.ceSuccess.CheckedChanged += new System.EventHandler(this.chkNotifyEvents_CheckedChanged);
            // 
            // lblNotifyEvents
            // 
            this.lblNotifyEvents.Location = new System.Drawing.Point(2, 2);
            this.lblNotifyEvents.Name = "lblNotifyEvents";
            this.lblNotifyEvents.Size = new System.Drawing.Size(109, 13);
            this.lblNotifyEvents.StyleController = this.layoutControl1;
            this.lblNotifyEvents.TabIndex = 4;
            this.lblNotifyEvents.Text = "<type> notify events:";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem1,
            this.esiType2,
            this.emptySpaceItem3,
            this.lciCeSuccess,
            this.lciCeFinished,
            this.lciCeSkipped,
            this.lciCeTypeDependent,
            this.lciEventCount,
            this.lceTypeDependent2,
            this.emptySpaceItem4,
            this.emptySpaceItem5,
            this.emptySpaceItem6,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.emptySpaceItem7,
            this.lciBtnAdd,
            this.lciBtnEdit,
            this.lciBtnRemove,
            this.emptySpaceItem8});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(450, 450);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lblNotifyEvents;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(450, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 440);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(450, 10);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // esiType2
            // 
            this.esiType2.AllowHotTrack = false;
            this.esiType2.Location = new System.Drawing.Point(0, 75);
            this.esiType2.Name = "esiType2";
            this.esiType2.Size = new System.Drawing.Size(450, 10);
            this.esiType2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 17);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(450, 10);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCeSuccess
            // 
            this.lciCeSuccess.Control = this.ceSuccess;
            this.lciCeSuccess.Location = new System.Drawing.Point(0, 27);
            this.lciCeSuccess.Name = "lciCeSuccess";
            this.lciCeSuccess.Size = new System.Drawing.Size(89, 24);
            this.lciCeSuccess.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciCeSuccess.TextSize = new System.Drawing.Size(0, 0);
            this.lciCeSuccess.TextVisible = false;
            // 
            // lciCeFinished
            // 
            this.lciCeFinished.Control = this.ceFailure;
            this.lciCeFinished.Location = new System.Drawing.Point(89, 27);
            this.lciCeFinished.Name = "lciCeFinished";
            this.lciCeFinished.Size = new System.Drawing.Size(63, 24);
            this.lciCeFinished.TextSize = new System.Drawing.Size(0, 0);
            this.lciCeFinished.TextVisible = false;
            // 
            // lciCeSkipped
            // 
            this.lciCeSkipped.Control = this.ceSkipped;
            this.lciCeSkipped.Location = new System.Drawing.Point(152, 27);
            this.lciCeSkipped.Name = "lciCeSkipped";
            this.lciCeSkipped.Size = new System.Drawing.Size(69, 24);
            this.lciCeSkipped.TextSize = new System.Drawing.Size(0, 0);
            this.lciCeSkipped.TextVisible = false;
            // 
            // lciCeTypeDependent
            // 
            this.lciCeTypeDependent.Control = this.ceTypeDependent;
            this.lciCeTypeDependent.Location = new System.Drawing.Point(221, 27);
            this.lciCeTypeDependent.Name = "lciCeTypeDependent";
            this.lciCeTypeDependent.Size = new System.Drawing.Size(143, 24);
            this.lciCeTypeDependent.TextSize = new System.Drawing.Size(0, 0);
            this.lciCeTypeDependent.TextVisible = false;
            // 
            // lciEventCount
            // 
            this.lciEventCount.Control = this.seEventCount;
            this.lciEventCount.Location = new System.Drawing.Point(364, 27);
            this.lciEventCount.Name = "lciEventCount";
            this.lciEventCount.Size = new System.Drawing.Size(63, 24);
            this.lciEventCount.TextSize = new System.Drawing.Size(0, 0);
            this.lciEventCount.TextVisible = false;
            // 
            // lceTypeDependent2
            // 
            this.lceTypeDependent2.Control = this.ceTypeDependent2;
            this.lceTypeDependent2.Location = new System.Drawing.Point(0, 51);
            this.lceTypeDependent2.Name = "lceTypeDependent2";
            this.lceTypeDependent2.Size = new System.Drawing.Size(211, 24);
            this.lceTypeDependent2.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lceTypeDependent2.TextSize = new System.Drawing.Size(0, 0);
            this.lceTypeDependent2.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(211, 51);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(239, 24);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(427, 27);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(23, 24);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 102);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(450, 10);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.lcSendEmailNots;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 85);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(450, 17);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.gcEmails;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 112);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(450, 292);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 404);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(450, 10);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciBtnAdd
            // 
            this.lciBtnAdd.Control = this.btnAdd;
            this.lciBtnAdd.Location = new System.Drawing.Point(196, 414);
            this.lciBtnAdd.Name = "lciBtnAdd";
            this.lciBtnAdd.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 12, 2, 2);
            this.lciBtnAdd.Size = new System.Drawing.Size(88, 26);
            this.lciBtnAdd.TextSize = new System.Drawing.Size(0, 0);
            this.lciBtnAdd.TextVisible = false;
            // 
            // lciBtnEdit
            // 
            this.lciBtnEdit.Control = this.btnEdit;
            this.lciBtnEdit.Location = new System.Drawing.Point(284, 414);
            this.lciBtnEdit.Name = "lciBtnEdit";
            this.lciBtnEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 12, 2, 2);
            this.lciBtnEdit.Size = new System.Drawing.Size(88, 26);
            this.lciBtnEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciBtnEdit.TextVisible = false;
            // 
            // lciBtnRemove
            // 
            this.lciBtnRemove.Control = this.btnRemove;
            this.lciBtnRemove.Location = new System.Drawing.Point(372, 414);
            this.lciBtnRemove.Name = "lciBtnRemove";
            this.lciBtnRemove.Size = new System.Drawing.Size(78, 26);
            this.lciBtnRemove.TextSize = new System.Drawing.Size(0, 0);
            this.lciBtnRemove.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(0, 414);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(196, 26);
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // NotificationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "NotificationControl";
            this.Size = new System.Drawing.Size(450, 450);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcEmails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEmails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTypeDependent2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seEventCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTypeDependent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSkipped.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceFailure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceSuccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.esiType2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCeSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCeFinished)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCeSkipped)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCeTypeDependent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEventCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lceTypeDependent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBtnRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraGrid.GridControl gcEmails;
        private DevExpress.XtraGrid.Views.Grid.GridView gvEmails;
        private DevExpress.XtraEditors.LabelControl lcSendEmailNots;
        private DevExpress.XtraEditors.CheckEdit ceTypeDependent2;
        private DevExpress.XtraEditors.SpinEdit seEventCount;
        private DevExpress.XtraEditors.CheckEdit ceTypeDependent;
        private DevExpress.XtraEditors.CheckEdit ceSkipped;
        private DevExpress.XtraEditors.CheckEdit ceFailure;
        private DevExpress.XtraEditors.CheckEdit ceSuccess;
        private DevExpress.XtraEditors.LabelControl lblNotifyEvents;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem esiType2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciCeSuccess;
        private DevExpress.XtraLayout.LayoutControlItem lciCeFinished;
        private DevExpress.XtraLayout.LayoutControlItem lciCeSkipped;
        private DevExpress.XtraLayout.LayoutControlItem lciCeTypeDependent;
        private DevExpress.XtraLayout.LayoutControlItem lciEventCount;
        private DevExpress.XtraLayout.LayoutControlItem lceTypeDependent2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem lciBtnAdd;
        private DevExpress.XtraLayout.LayoutControlItem lciBtnEdit;
        private DevExpress.XtraLayout.LayoutControlItem lciBtnRemove;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraGrid.Columns.GridColumn gcName;
    }
}
