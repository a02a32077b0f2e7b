namespace SelsaRen.Defrag.UI.Controls.PolicyTabs
{
    partial class ThresholdControl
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
            DevExpress.Utils.SuperToolTip superToolTipScanMode = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItemScanMode = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.Repository.TrackBarLabel rebuildLabel10 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel rebuildLabel20 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel rebuildLabel30 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel rebuildLabel40 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel rebuildLabel50 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel rebuildLabel60 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel rebuildLabel70 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel rebuildLabel80 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel rebuildLabel90 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.Utils.SuperToolTip superToolTipReorganize = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItemReorganize = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTipRebuild = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItemRebuild = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.Repository.TrackBarLabel reorganizeLabel10 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel reorganizeLabel20 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel reorganizeLabel30 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel reorganizeLabel40 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel reorganizeLabel50 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel reorganizeLabel60 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel reorganizeLabel70 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel reorganizeLabel80 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            DevExpress.XtraEditors.Repository.TrackBarLabel reorganizeLabel90 = new DevExpress.XtraEditors.Repository.TrackBarLabel();
            this.chkRebuild = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.chkReorganize = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.trackBarRebuild = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.trackBarReorganize = new DevExpress.XtraEditors.RangeTrackBarControl();
            this.cmbScanDensity = new DevExpress.XtraEditors.RadioGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lblReorganizeFragmentation = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblRebuildFragmentation = new DevExpress.XtraLayout.SimpleLabelItem();
            ((System.ComponentModel.ISupportInitialize)(this.chkRebuild.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReorganize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRebuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRebuild.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarReorganize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarReorganize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbScanDensity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblReorganizeFragmentation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRebuildFragmentation)).BeginInit();
            this.SuspendLayout();
            // 
            // chkRebuild
            // 
            this.chkRebuild.EditValue = true;
            this.chkRebuild.Location = new System.Drawing.Point(2, 67);
            this.chkRebuild.Name = "chkRebuild";
            this.chkRebuild.Properties.Caption = "Rebuild when greater than:";
            this.chkRebuild.Size = new System.Drawing.Size(154, 19);
            this.chkRebuild.StyleController = this.layoutControl1;
            this.chkRebuild.TabIndex = 13;
            this.chkRebuild.CheckedChanged += new System.EventHandler(this.chkRebuild_CheckedChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.chkReorganize);
            this.layoutControl1.Controls.Add(this.labelControl5);
            this.layoutControl1.Controls.Add(this.trackBarRebuild);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.trackBarReorganize);
            this.layoutControl1.Controls.Add(this.chkRebuild);
            this.layoutControl1.Controls.Add(this.cmbScanDensity);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(728, 279, 650, 400);
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup2;
            this.layoutControl1.Size = new System.Drawing.Size(421, 161);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // chkReorganize
            // 
            this.chkReorganize.EditValue = true;
            this.chkReorganize.Location = new System.Drawing.Point(2, 2);
            this.chkReorganize.Name = "chkReorganize";
            this.chkReorganize.Properties.Caption = "Reorganize when greater than:";
            this.chkReorganize.Size = new System.Drawing.Size(173, 19);
            this.chkReorganize.StyleController = this.layoutControl1;
            this.chkReorganize.TabIndex = 12;
            this.chkReorganize.CheckedChanged += new System.EventHandler(this.chkReorganize_CheckedChanged);
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelControl5.Appearance.Options.UseImage = true;
            this.labelControl5.Appearance.Options.UseImageAlign = true;
            this.labelControl5.Location = new System.Drawing.Point(380, 146);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(18, 13);
            this.labelControl5.StyleController = this.layoutControl1;
            toolTipItemScanMode.Text = "Policy will use selected scan mode when analyzing index fragmentation";
            superToolTipScanMode.Items.Add(toolTipItemScanMode);
            this.labelControl5.SuperTip = superToolTipScanMode;
            this.labelControl5.TabIndex = 10;
            // 
            // trackBarRebuild
            // 
            this.trackBarRebuild.EditValue = 2;
            this.trackBarRebuild.Location = new System.Drawing.Point(2, 90);
            this.trackBarRebuild.MinimumSize = new System.Drawing.Size(0, 42);
            this.trackBarRebuild.Name = "trackBarRebuild";
            this.trackBarRebuild.Properties.AutoSize = false;
            this.trackBarRebuild.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.trackBarRebuild.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            rebuildLabel10.Label = "10";
            rebuildLabel10.Value = 10;
            rebuildLabel20.Label = "20";
            rebuildLabel20.Value = 20;
            rebuildLabel30.Label = "30";
            rebuildLabel30.Value = 30;
            rebuildLabel40.Label = "40";
            rebuildLabel40.Value = 40;
            rebuildLabel50.Label = "50";
            rebuildLabel50.Value = 50;
            rebuildLabel60.Label = "60";
            rebuildLabel60.Value = 60;
            rebuildLabel70.Label = "70";
            rebuildLabel70.Value = 70;
            rebuildLabel80.Label = "80";
            rebuildLabel80.Value = 80;
            rebuildLabel90.Label = "90";
            rebuildLabel90.Value = 90;
            this.trackBarRebuild.Properties.Labels.AddRange(new DevExpress.XtraEditors.Repository.TrackBarLabel[] {
            rebuildLabel10,
            rebuildLabel20,
            rebuildLabel30,
            rebuildLabel40,
            rebuildLabel50,
            rebuildLabel60,
            rebuildLabel70,
            rebuildLabel80,
            rebuildLabel90});
            this.trackBarRebuild.Properties.Maximum = 100;
            this.trackBarRebuild.Properties.Minimum = 2;
            this.trackBarRebuild.Properties.ShowLabels = true;
            this.trackBarRebuild.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarRebuild.Size = new System.Drawing.Size(417, 42);
            this.trackBarRebuild.StyleController = this.layoutControl1;
            this.trackBarRebuild.TabIndex = 9;
            this.trackBarRebuild.Value = 2;
            this.trackBarRebuild.EditValueChanged += new System.EventHandler(this.trackBarRebuild_EditValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelControl1.Appearance.Options.UseImage = true;
            this.labelControl1.Appearance.Options.UseImageAlign = true;
            this.labelControl1.Location = new System.Drawing.Point(212, 2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(22, 13);
            this.labelControl1.StyleController = this.layoutControl1;
            toolTipItemReorganize.Text = "Reorganize all indexes in fragmentation range between specified reorganize and rebuild value";
            superToolTipReorganize.Items.Add(toolTipItemReorganize);
            this.labelControl1.SuperTip = superToolTipReorganize;
            this.labelControl1.TabIndex = 4;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelControl3.Appearance.Options.UseImage = true;
            this.labelControl3.Appearance.Options.UseImageAlign = true;
            this.labelControl3.Location = new System.Drawing.Point(193, 67);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(28, 13);
            this.labelControl3.StyleController = this.layoutControl1;
            toolTipItemRebuild.Text = "Rebuild all indexes with fragmentation levels equal or greater than specified rebuild value";
            superToolTipRebuild.Items.Add(toolTipItemRebuild);
            this.labelControl3.SuperTip = superToolTipRebuild;
            this.labelControl3.TabIndex = 7;
            // 
            // trackBarReorganize
            // 
            this.trackBarReorganize.EditValue = new DevExpress.XtraEditors.Repository.TrackBarRange(1, 1);
            this.trackBarReorganize.Location = new System.Drawing.Point(2, 25);
            this.trackBarReorganize.MinimumSize = new System.Drawing.Size(0, 38);
            this.trackBarReorganize.Name = "trackBarReorganize";
            this.trackBarReorganize.Properties.AutoSize = false;
            this.trackBarReorganize.Properties.LabelAppearance.Options.UseTextOptions = true;
            this.trackBarReorganize.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            reorganizeLabel10.Label = "10";
            reorganizeLabel10.Value = 10;
            reorganizeLabel20.Label = "20";
            reorganizeLabel20.Value = 20;
            reorganizeLabel30.Label = "30";
            reorganizeLabel30.Value = 30;
            reorganizeLabel40.Label = "40";
            reorganizeLabel40.Value = 40;
            reorganizeLabel50.Label = "50";
            reorganizeLabel50.Value = 50;
            reorganizeLabel60.Label = "60";
            reorganizeLabel60.Value = 60;
            reorganizeLabel70.Label = "70";
            reorganizeLabel70.Value = 70;
            reorganizeLabel80.Label = "80";
            reorganizeLabel80.Value = 80;
            reorganizeLabel90.Label = "90";
            reorganizeLabel90.Value = 90;
            this.trackBarReorganize.Properties.Labels.AddRange(new DevExpress.XtraEditors.Repository.TrackBarLabel[] {
            reorganizeLabel10,
            reorganizeLabel20,
            reorganizeLabel30,
            reorganizeLabel40,
            reorganizeLabel50,
            reorganizeLabel60,
            reorganizeLabel70,
            reorganizeLabel80,
            reorganizeLabel90});
            this.trackBarReorganize.Properties.Maximum = 99;
            this.trackBarReorganize.Properties.Minimum = 1;
            this.trackBarReorganize.Properties.ShowLabels = true;
            this.trackBarReorganize.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarReorganize.Size = new System.Drawing.Size(417, 38);
            this.trackBarReorganize.StyleController = this.layoutControl1;
            this.trackBarReorganize.TabIndex = 6;
            this.trackBarReorganize.Value = new DevExpress.XtraEditors.Repository.TrackBarRange(1, 1);
            this.trackBarReorganize.EditValueChanged += new System.EventHandler(this.trackBarReorganize_EditValueChanged);
            // 
            // cmbScanDensity
            // 
            this.cmbScanDensity.EditValue = "Limited";
            this.cmbScanDensity.Location = new System.Drawing.Point(133, 146);
            this.cmbScanDensity.Name = "cmbScanDensity";
            this.cmbScanDensity.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.cmbScanDensity.Properties.Appearance.Options.UseBackColor = true;
            this.cmbScanDensity.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cmbScanDensity.Properties.NullText = "[EditValue is null]";
            this.cmbScanDensity.Size = new System.Drawing.Size(243, 13);
            this.cmbScanDensity.StyleController = this.layoutControl1;
            this.cmbScanDensity.TabIndex = 11;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9,
            this.emptySpaceItem6,
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem10,
            this.emptySpaceItem7,
            this.layoutControlItem4,
            this.layoutControlItem6,
            this.layoutControlItem8,
            this.emptySpaceItem1,
            this.layoutControlItem7,
            this.emptySpaceItem2,
            this.lblReorganizeFragmentation,
            this.lblRebuildFragmentation});
            this.layoutControlGroup2.Name = "Root";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(421, 161);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.chkReorganize;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(177, 23);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(236, 0);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(185, 23);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.labelControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(210, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(26, 23);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.trackBarReorganize;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 23);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(421, 42);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.chkRebuild;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 65);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(158, 23);
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(223, 65);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(198, 23);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.labelControl3;
            this.layoutControlItem4.Location = new System.Drawing.Point(191, 65);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(32, 23);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.trackBarRebuild;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 88);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(421, 46);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.cmbScanDensity;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 144);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(378, 17);
            this.layoutControlItem8.Text = "Fragmentation scan mode:";
            this.layoutControlItem8.TextSize = new System.Drawing.Size(128, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(400, 144);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(21, 17);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.labelControl5;
            this.layoutControlItem7.Location = new System.Drawing.Point(378, 144);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(22, 17);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 134);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(421, 10);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblReorganizeFragmentation
            // 
            this.lblReorganizeFragmentation.AllowHotTrack = false;
            this.lblReorganizeFragmentation.Location = new System.Drawing.Point(177, 0);
            this.lblReorganizeFragmentation.Name = "lblReorganizeFragmentation";
            this.lblReorganizeFragmentation.Size = new System.Drawing.Size(33, 23);
            this.lblReorganizeFragmentation.Text = "100%";
            this.lblReorganizeFragmentation.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lblReorganizeFragmentation.TextSize = new System.Drawing.Size(29, 13);
            // 
            // lblRebuildFragmentation
            // 
            this.lblRebuildFragmentation.AllowHotTrack = false;
            this.lblRebuildFragmentation.Location = new System.Drawing.Point(158, 65);
            this.lblRebuildFragmentation.Name = "lblRebuildFragmentation";
            this.lblRebuildFragmentation.Size = new System.Drawing.Size(33, 23);
            this.lblRebuildFragmentation.Text = "100%";
            this.lblRebuildFragmentation.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lblRebuildFragmentation.TextSize = new System.Drawing.Size(29, 13);
            // 
            // ThresholdControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.MinimumSize = new System.Drawing.Size(421, 161);
            this.Name = "ThresholdControl";
            this.Size = new System.Drawing.Size(421, 161);
            this.Load += new System.EventHandler(this.ThresholdControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chkRebuild.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkReorganize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRebuild.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRebuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarReorganize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarReorganize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbScanDensity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblReorganizeFragmentation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRebuildFragmentation)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.RangeTrackBarControl trackBarReorganize;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TrackBarControl trackBarRebuild;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckEdit chkRebuild;
        private DevExpress.XtraEditors.CheckEdit chkReorganize;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.SimpleLabelItem lblReorganizeFragmentation;
        private DevExpress.XtraLayout.SimpleLabelItem lblRebuildFragmentation;
        private DevExpress.XtraEditors.RadioGroup cmbScanDensity;
    }
}
