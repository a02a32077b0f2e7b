namespace SelsaRen.Audit.UI.Shared.Reports
{
  partial class ReportsTree
  {
    /// <summary>
    ///   Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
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
    ///   Required method for Designer support - do not modify
    ///   the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.tlReports = new DevExpress.XtraTreeList.TreeList();
            this.colText = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDelete = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnDelete = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ilReportsIcons = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tlReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).BeginInit();
            this.SuspendLayout();
            // 
            // tlReports
            // 
            this.tlReports.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tlReports.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colText,
            this.colDelete});
            this.tlReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlReports.Location = new System.Drawing.Point(0, 0);
            this.tlReports.Name = "tlReports";
            this.tlReports.OptionsBehavior.SmartMouseHover = false;
            this.tlReports.OptionsLayout.AddNewColumns = false;
            this.tlReports.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tlReports.OptionsSelection.UseIndicatorForSelection = true;
            this.tlReports.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.tlReports.OptionsView.ShowColumns = false;
            this.tlReports.OptionsView.ShowHorzLines = false;
            this.tlReports.OptionsView.ShowIndentAsRowStyle = true;
            this.tlReports.OptionsView.ShowIndicator = false;
            this.tlReports.OptionsView.ShowVertLines = false;
            this.tlReports.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.btnDelete});
            this.tlReports.Size = new System.Drawing.Size(260, 362);
            this.tlReports.StateImageList = this.ilReportsIcons;
            this.tlReports.TabIndex = 8;
            this.tlReports.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.tlReports_GetStateImage);
            this.tlReports.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.tlReports_CustomNodeCellEdit);
            this.tlReports.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.tlReports_BeforeFocusNode);
            // 
            // colText
            // 
            this.colText.Caption = "Text";
            this.colText.FieldName = "Text";
            this.colText.MinWidth = 34;
            this.colText.Name = "colText";
            this.colText.OptionsColumn.AllowEdit = false;
            this.colText.Visible = true;
            this.colText.VisibleIndex = 0;
            // 
            // colDelete
            // 
            this.colDelete.Caption = "Delete";
            this.colDelete.ColumnEdit = this.btnDelete;
            this.colDelete.FieldName = "Delete";
            this.colDelete.MinWidth = 24;
            this.colDelete.Name = "colDelete";
            this.colDelete.OptionsColumn.AllowMove = false;
            this.colDelete.OptionsColumn.AllowSize = false;
            this.colDelete.OptionsColumn.FixedWidth = true;
            this.colDelete.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.colDelete.Visible = true;
            this.colDelete.VisibleIndex = 1;
            this.colDelete.Width = 24;
            // 
            // btnDelete
            // 
            this.btnDelete.AutoHeight = false;
            serializableAppearanceObject1.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.BorderColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject1.Options.UseBorderColor = true;
            serializableAppearanceObject2.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.BorderColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject2.Options.UseBorderColor = true;
            serializableAppearanceObject3.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.BorderColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject3.Options.UseBorderColor = true;
            serializableAppearanceObject4.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.BackColor2 = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.BorderColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.Options.UseBackColor = true;
            serializableAppearanceObject4.Options.UseBorderColor = true;
            this.btnDelete.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::SelsaRen.Audit.UI.Shared.Properties.Resources.Report_delete_16, "", new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Delete", null, null, true)});
            this.btnDelete.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // ilReportsIcons
            // 
            this.ilReportsIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilReportsIcons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilReportsIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ReportsTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlReports);
            this.Name = "ReportsTree";
            this.Size = new System.Drawing.Size(260, 362);
            ((System.ComponentModel.ISupportInitialize)(this.tlReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDelete)).EndInit();
            this.ResumeLayout(false);

    }

    #endregion

    private DevExpress.XtraTreeList.TreeList tlReports;
    private DevExpress.XtraTreeList.Columns.TreeListColumn colText;
    private DevExpress.XtraTreeList.Columns.TreeListColumn colDelete;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnDelete;
    private System.Windows.Forms.ImageList ilReportsIcons;
  }
}
