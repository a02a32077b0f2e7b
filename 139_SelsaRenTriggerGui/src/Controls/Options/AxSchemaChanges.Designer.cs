using SelsaRen.Trigger.Properties;

namespace SelsaRen.Trigger.Gui.Controls.Options
{
    partial class AxSchemaChanges
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpCheckSchemaChangesBehavior = new DevExpress.XtraEditors.GroupControl();
            this.txtDeltaStructureDays = new DevExpress.XtraEditors.TextEdit();
            this.chkReportNotAudited = new DevExpress.XtraEditors.CheckEdit();
            this.chkAutomaticallyReportSchemaChanges = new DevExpress.XtraEditors.CheckEdit();
            this.lblCheckSchemaChangesBehavior = new DevExpress.XtraEditors.LabelControl();
            this.cmbCounter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.grpSchemaChangesNewObject = new DevExpress.XtraEditors.GroupControl();
            this.chkCheckNewFields = new DevExpress.XtraEditors.CheckEdit();
            this.chkCheckNewTables = new DevExpress.XtraEditors.CheckEdit();
            this.lblSchemaChangesNewObject = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.grpCheckSchemaChangesBehavior)).BeginInit();
            this.grpCheckSchemaChangesBehavior.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDeltaStructureDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReportNotAudited.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticallyReportSchemaChanges.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCounter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSchemaChangesNewObject)).BeginInit();
            this.grpSchemaChangesNewObject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckNewFields.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckNewTables.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpCheckSchemaChangesBehavior
            // 
            this.grpCheckSchemaChangesBehavior.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.grpCheckSchemaChangesBehavior.Controls.Add(this.txtDeltaStructureDays);
            this.grpCheckSchemaChangesBehavior.Controls.Add(this.chkReportNotAudited);
            this.grpCheckSchemaChangesBehavior.Controls.Add(this.chkAutomaticallyReportSchemaChanges);
            this.grpCheckSchemaChangesBehavior.Controls.Add(this.lblCheckSchemaChangesBehavior);
            this.grpCheckSchemaChangesBehavior.Controls.Add(this.cmbCounter);
            this.grpCheckSchemaChangesBehavior.Location = new System.Drawing.Point(3, 6);
            this.grpCheckSchemaChangesBehavior.Name = "grpCheckSchemaChangesBehavior";
            this.grpCheckSchemaChangesBehavior.ShowCaption = false;
            this.grpCheckSchemaChangesBehavior.Size = new System.Drawing.Size(706, 83);
            this.grpCheckSchemaChangesBehavior.TabIndex = 0;
            this.grpCheckSchemaChangesBehavior.Text = "Check Schema Changes Behavior";
            // 
            // txtDeltaStructureDays
            // 
            this.txtDeltaStructureDays.Location = new System.Drawing.Point(194, 31);
            this.txtDeltaStructureDays.Name = "txtDeltaStructureDays";
            this.txtDeltaStructureDays.Properties.Mask.EditMask = "\\d+";
            this.txtDeltaStructureDays.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtDeltaStructureDays.Size = new System.Drawing.Size(61, 20);
            this.txtDeltaStructureDays.TabIndex = 4;
            // 
            // chkReportNotAudited
            // 
            this.chkReportNotAudited.Location = new System.Drawing.Point(28, 56);
            this.chkReportNotAudited.Name = "chkReportNotAudited";
            this.chkReportNotAudited.Properties.Caption = "Report schema changes for non audited tables ";
            this.chkReportNotAudited.Size = new System.Drawing.Size(252, 19);
            this.chkReportNotAudited.TabIndex = 2;
            this.chkReportNotAudited.ToolTip = "Enable or disable schema changes reporting for the tables that don\'t have install" +
    "ed triggers ";
            // 
            // chkAutomaticallyReportSchemaChanges
            // 
            this.chkAutomaticallyReportSchemaChanges.Location = new System.Drawing.Point(28, 31);
            this.chkAutomaticallyReportSchemaChanges.Name = "chkAutomaticallyReportSchemaChanges";
            this.chkAutomaticallyReportSchemaChanges.Properties.Caption = "Automatically report schema changes every";
            this.chkAutomaticallyReportSchemaChanges.Size = new System.Drawing.Size(238, 19);
            this.chkAutomaticallyReportSchemaChanges.TabIndex = 1;
            this.chkAutomaticallyReportSchemaChanges.ToolTip = "Enable or disable automatic reporting of schema changes";
            // 
            // lblCheckSchemaChangesBehavior
            // 
            this.lblCheckSchemaChangesBehavior.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheckSchemaChangesBehavior.Location = new System.Drawing.Point(5, 5);
            this.lblCheckSchemaChangesBehavior.Name = "lblCheckSchemaChangesBehavior";
            this.lblCheckSchemaChangesBehavior.Size = new System.Drawing.Size(253, 19);
            this.lblCheckSchemaChangesBehavior.TabIndex = 0;
            this.lblCheckSchemaChangesBehavior.Text = "Check for schema changes behavior";
            // 
            // cmbCounter
            // 
            this.cmbCounter.Location = new System.Drawing.Point(267, 31);
            this.cmbCounter.Name = "cmbCounter";
            this.cmbCounter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbCounter.Properties.DropDownRows = 4;
            this.cmbCounter.Size = new System.Drawing.Size(65, 20);
            this.cmbCounter.TabIndex = 5;
            this.cmbCounterProperties = this.cmbCounter.Properties;
            this.cmbCounterProperties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // groupControl1
            // 
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(443, 101);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "groupControl1";
            // 
            // grpSchemaChangesNewObject
            // 
            this.grpSchemaChangesNewObject.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.grpSchemaChangesNewObject.Controls.Add(this.chkCheckNewFields);
            this.grpSchemaChangesNewObject.Controls.Add(this.chkCheckNewTables);
            this.grpSchemaChangesNewObject.Controls.Add(this.lblSchemaChangesNewObject);
            this.grpSchemaChangesNewObject.Location = new System.Drawing.Point(3, 95);
            this.grpSchemaChangesNewObject.Name = "grpSchemaChangesNewObject";
            this.grpSchemaChangesNewObject.ShowCaption = false;
            this.grpSchemaChangesNewObject.Size = new System.Drawing.Size(706, 83);
            this.grpSchemaChangesNewObject.TabIndex = 1;
            this.grpSchemaChangesNewObject.Text = "New object behaviour";
            // 
            // chkCheckNewFields
            // 
            this.chkCheckNewFields.Location = new System.Drawing.Point(28, 56);
            this.chkCheckNewFields.Name = "chkCheckNewFields";
            this.chkCheckNewFields.Properties.Caption = "Check all new columns";
            this.chkCheckNewFields.Size = new System.Drawing.Size(194, 19);
            this.chkCheckNewFields.TabIndex = 4;
            this.chkCheckNewFields.ToolTip = "In the \'Schema changes\' dialog check all new columns";
            // 
            // chkCheckNewTables
            // 
            this.chkCheckNewTables.Location = new System.Drawing.Point(28, 31);
            this.chkCheckNewTables.Name = "chkCheckNewTables";
            this.chkCheckNewTables.Properties.Caption = "Check all new tables";
            this.chkCheckNewTables.Size = new System.Drawing.Size(194, 19);
            this.chkCheckNewTables.TabIndex = 3;
            this.chkCheckNewTables.ToolTip = "In the \'Schema changes\' dialog check all new tables";
            // 
            // lblSchemaChangesNewObject
            // 
            this.lblSchemaChangesNewObject.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSchemaChangesNewObject.Location = new System.Drawing.Point(5, 5);
            this.lblSchemaChangesNewObject.Name = "lblSchemaChangesNewObject";
            this.lblSchemaChangesNewObject.Size = new System.Drawing.Size(152, 19);
            this.lblSchemaChangesNewObject.TabIndex = 1;
            this.lblSchemaChangesNewObject.Text = "New objects behavior";
            // 
            // AxSchemaChanges
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpSchemaChangesNewObject);
            this.Controls.Add(this.grpCheckSchemaChangesBehavior);
            this.Name = "AxSchemaChanges";
            this.Size = new System.Drawing.Size(714, 351);
            ((System.ComponentModel.ISupportInitialize)(this.grpCheckSchemaChangesBehavior)).EndInit();
            this.grpCheckSchemaChangesBehavior.ResumeLayout(false);
            this.grpCheckSchemaChangesBehavior.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDeltaStructureDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReportNotAudited.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticallyReportSchemaChanges.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCounter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSchemaChangesNewObject)).EndInit();
            this.grpSchemaChangesNewObject.ResumeLayout(false);
            this.grpSchemaChangesNewObject.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckNewFields.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckNewTables.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private DevExpress.XtraEditors.GroupControl grpCheckSchemaChangesBehavior;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl grpSchemaChangesNewObject;
        private DevExpress.XtraEditors.LabelControl lblCheckSchemaChangesBehavior;
        private DevExpress.XtraEditors.LabelControl lblSchemaChangesNewObject;
        private DevExpress.XtraEditors.CheckEdit chkAutomaticallyReportSchemaChanges;
        private DevExpress.XtraEditors.CheckEdit chkReportNotAudited;
        private DevExpress.XtraEditors.CheckEdit chkCheckNewFields;
        private DevExpress.XtraEditors.CheckEdit chkCheckNewTables;
        private DevExpress.XtraEditors.TextEdit txtDeltaStructureDays;
        private DevExpress.XtraEditors.ComboBoxEdit cmbCounter;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbCounterProperties;
    }
}
