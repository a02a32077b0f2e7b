namespace SelsaRen.Audit.UI.Shared.Controls.Options
{
    partial class General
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
            this.lcGeneral = new DevExpress.XtraLayout.LayoutControl();
            this.updateOptions = new SelsaRen.Common.Controls.UpdateOptions();
            this.themeChooser = new SelsaRen.Common.UI.Controls.ThemeChooser();
            this.lcgGeneral = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciThemeChooser = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUpdateOptions = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lblAppDestinationPath = new DevExpress.XtraLayout.SimpleLabelItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcGeneral)).BeginInit();
            this.lcGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgGeneral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciThemeChooser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUpdateOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAppDestinationPath)).BeginInit();
            this.SuspendLayout();
            // 
            // lcGeneral
            // 
            this.lcGeneral.AllowCustomization = false;
            this.lcGeneral.Controls.Add(this.updateOptions);
            this.lcGeneral.Controls.Add(this.themeChooser);
            this.lcGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcGeneral.Location = new System.Drawing.Point(0, 0);
            this.lcGeneral.Margin = new System.Windows.Forms.Padding(2);
            this.lcGeneral.Name = "lcGeneral";
            this.lcGeneral.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1387, 228, 250, 350);
            this.lcGeneral.Root = this.lcgGeneral;
            this.lcGeneral.Size = new System.Drawing.Size(567, 497);
            this.lcGeneral.TabIndex = 0;
            // 
            // updateOptions
            // 
            this.updateOptions.Location = new System.Drawing.Point(17, 96);
            this.updateOptions.Name = "updateOptions";
            this.updateOptions.Size = new System.Drawing.Size(538, 93);
            this.updateOptions.TabIndex = 16;
            this.updateOptions.UpdaterOptions = null;
            // 
            // themeChooser
            // 
            this.themeChooser.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.themeChooser.Location = new System.Drawing.Point(17, 2);
            this.themeChooser.Name = "themeChooser";
            this.themeChooser.Size = new System.Drawing.Size(538, 90);
            this.themeChooser.TabIndex = 15;
            this.themeChooser.ThemeOptions = null;
            // 
            // lcgGeneral
            // 
            this.lcgGeneral.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgGeneral.GroupBordersVisible = false;
            this.lcgGeneral.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciThemeChooser,
            this.lciUpdateOptions,
            this.emptySpaceItem});
            this.lcgGeneral.Location = new System.Drawing.Point(0, 0);
            this.lcgGeneral.Name = "Root";
            this.lcgGeneral.Padding = new DevExpress.XtraLayout.Utils.Padding(15, 10, 0, 10);
            this.lcgGeneral.Size = new System.Drawing.Size(567, 497);
            this.lcgGeneral.TextVisible = false;
            // 
            // lciThemeChooser
            // 
            this.lciThemeChooser.Control = this.themeChooser;
            this.lciThemeChooser.Location = new System.Drawing.Point(0, 0);
            this.lciThemeChooser.MaxSize = new System.Drawing.Size(0, 94);
            this.lciThemeChooser.MinSize = new System.Drawing.Size(376, 94);
            this.lciThemeChooser.Name = "lciThemeChooser";
            this.lciThemeChooser.Size = new System.Drawing.Size(542, 94);
            this.lciThemeChooser.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciThemeChooser.TextSize = new System.Drawing.Size(0, 0);
            this.lciThemeChooser.TextVisible = false;
            // 
            // lciUpdateOptions
            // 
            this.lciUpdateOptions.Control = this.updateOptions;
            this.lciUpdateOptions.Location = new System.Drawing.Point(0, 94);
            this.lciUpdateOptions.MaxSize = new System.Drawing.Size(0, 97);
            this.lciUpdateOptions.MinSize = new System.Drawing.Size(189, 97);
            this.lciUpdateOptions.Name = "lciUpdateOptions";
            this.lciUpdateOptions.Size = new System.Drawing.Size(542, 97);
            this.lciUpdateOptions.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUpdateOptions.TextSize = new System.Drawing.Size(0, 0);
            this.lciUpdateOptions.TextVisible = false;
            // 
            // emptySpaceItem
            // 
            this.emptySpaceItem.AllowHotTrack = false;
            this.emptySpaceItem.Location = new System.Drawing.Point(0, 191);
            this.emptySpaceItem.Name = "emptySpaceItem";
            this.emptySpaceItem.Size = new System.Drawing.Size(542, 296);
            this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblAppDestinationPath
            // 
            this.lblAppDestinationPath.AllowHotTrack = false;
            this.lblAppDestinationPath.Location = new System.Drawing.Point(216, 0);
            this.lblAppDestinationPath.Name = "lblAppDestinationPath";
            this.lblAppDestinationPath.Size = new System.Drawing.Size(297, 17);
            this.lblAppDestinationPath.Text = "C:\\ProgramData\\SelsaRen\\SelsaRen Audit";
            this.lblAppDestinationPath.TextSize = new System.Drawing.Size(202, 13);
            // 
            // General
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcGeneral);
            this.Name = "General";
            this.Size = new System.Drawing.Size(567, 497);
            ((System.ComponentModel.ISupportInitialize)(this.lcGeneral)).EndInit();
            this.lcGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgGeneral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciThemeChooser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUpdateOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAppDestinationPath)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.SimpleLabelItem lblAppDestinationPath;
        private DevExpress.XtraLayout.LayoutControl lcGeneral;
        private DevExpress.XtraLayout.LayoutControlGroup lcgGeneral;
        private SelsaRen.Common.UI.Controls.ThemeChooser themeChooser;
        private DevExpress.XtraLayout.LayoutControlItem lciThemeChooser;
        private SelsaRen.Common.Controls.UpdateOptions updateOptions;
        private DevExpress.XtraLayout.LayoutControlItem lciUpdateOptions;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
    }
}
