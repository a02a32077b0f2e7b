/*
 * Shows a titled group with one check box whose checked state is bound, through a binding source,
 * to the ShowRenewalNotifications property of a view model wrapping the assigned updater options.
 * Assigning options builds a fresh view model and makes it the binding source's data, so the check
 * box reads from it and writes back to it.
 */
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.Controls
{
    public class UpdateOptions : DevExpress.XtraEditors.XtraUserControl
    {
        private UpdateOptionsVM m_viewModel;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private GroupTitle gtUpdater;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lcTheme;
        private BindingSource generalBindingSource;
        private DevExpress.XtraEditors.CheckEdit chkRenewal;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

        public UpdateOptions()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Gets or sets the <see cref="IUpdaterOptions"/> 
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public IUpdaterOptions UpdaterOptions
        {
            get => m_viewModel?.UpdaterOptions;
            set
            {
                if (value != null)
                {
                    // A null value is ignored, so the previously bound view model and options stay
                    // in place. The getter returns null until a non-null value has been set.
                    m_viewModel = new UpdateOptionsVM(value);
                    generalBindingSource.DataSource = m_viewModel;
                }
            }
        }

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
            components = new System.ComponentModel.Container();
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            chkRenewal = new DevExpress.XtraEditors.CheckEdit();
            lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            generalBindingSource = new BindingSource(components);
            gtUpdater = new GroupTitle();
            lcTheme = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkRenewal.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)generalBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcTheme).BeginInit();
            SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(chkRenewal);
            layoutControl.Controls.Add(gtUpdater);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(757, 160, 250, 350);
            layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl.Root = lcgMain;
            layoutControl.Size = new System.Drawing.Size(242, 57);
            layoutControl.TabIndex = 1;
            layoutControl.Text = "layoutControl1";
            // 
            // chkRenewal
            // 
            chkRenewal.AutoSizeInLayoutControl = true;
            chkRenewal.DataBindings.Add(new Binding("EditValue", generalBindingSource, "ShowRenewalNotifications", true));
            chkRenewal.Location = new System.Drawing.Point(22, 30);
            chkRenewal.Name = "chkRenewal";
            chkRenewal.Properties.Caption = "Show Renewal notifications";
            chkRenewal.Size = new System.Drawing.Size(154, 20);
            chkRenewal.StyleController = layoutControl;
            chkRenewal.TabIndex = 19;
            // 
            // lcgMain
            // 
            lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            lcgMain.GroupBordersVisible = false;
            lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                lcTheme,
                layoutControlItem3});
            lcgMain.Name = "lcgMain";
            lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lcgMain.Size = new System.Drawing.Size(242, 57);
            lcgMain.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = chkRenewal;
            layoutControlItem3.Location = new System.Drawing.Point(0, 28);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            layoutControlItem3.Size = new System.Drawing.Size(242, 29);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // generalBindingSource
            // 
            generalBindingSource.DataSource = typeof(UpdateOptionsVM);
            // 
            // gtUpdater
            // 
            gtUpdater.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            gtUpdater.BottomSpacing = false;
            gtUpdater.Image = null;
            gtUpdater.Location = new System.Drawing.Point(2, 2);
            gtUpdater.Name = "gtUpdater";
            gtUpdater.Size = new System.Drawing.Size(238, 24);
            gtUpdater.TabIndex = 16;
            gtUpdater.Title = "Renewal";
            gtUpdater.TopSpacing = false;
            // 
            // lcTheme
            // 
            lcTheme.Control = gtUpdater;
            lcTheme.Location = new System.Drawing.Point(0, 0);
            lcTheme.MaxSize = new System.Drawing.Size(0, 28);
            lcTheme.MinSize = new System.Drawing.Size(55, 28);
            lcTheme.Name = "lcTheme";
            lcTheme.Size = new System.Drawing.Size(242, 28);
            lcTheme.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lcTheme.TextSize = new System.Drawing.Size(0, 0);
            lcTheme.TextVisible = false;
            // 
            // UpdateOptions
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(layoutControl);
            Name = "UpdateOptions";
            Size = new System.Drawing.Size(242, 57);
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)chkRenewal.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcgMain).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)generalBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)lcTheme).EndInit();
            ResumeLayout(false);
        }
    }
}
