/*
 * Shows a titled check box that turns usage statistics on or off, with an info tip beside it whose
 * text the constructor loads from resources. The check box is bound through a BindingSource to a
 * small view model. That view model reads and writes the TelemetryOn flag of the ITelemetryOptions
 * object assigned to TelemetryOption.
 */
using SelsaRen.Common.ReactiveTelemetry;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
	public class TelemetryOptions : XtraUserControl
	{
		private TelemetryOptionsVM m_viewModel;
		private IContainer components;
		private LayoutControl layoutControl;
		private GroupTitle gtTelemetry;
		private LayoutControlGroup lcgMain;
		private LayoutControlItem lcTheme;
		private BindingSource generalBindingSource;
		private CheckEdit chkTelemetry;
		private LayoutControlItem lciTelemetry;
		private InfoTipControl toolTip;
		private LayoutControlItem lciTooltip;

		public TelemetryOptions()
		{
			InitializeComponent();
			toolTip.SetTooltip(Properties.GuiStrings.TelemetryTooltip, null);
		}

		#region --- Properties --------------------

		[Browsable(false)]
		public ITelemetryOptions TelemetryOption
		{
			get => m_viewModel?.TelemetryOptions;
			set
			{
				// A null value is ignored, so the getter keeps returning the options set earlier,
				// or null if none were ever set.
				if (value != null)
				{
					m_viewModel = new TelemetryOptionsVM(value);
					// Swapping the data source rebinds the check box, which then shows the new
					// options' current flag.
					generalBindingSource.DataSource = m_viewModel;
				}
			}
		}

		#endregion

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
			components = new Container();
			layoutControl = new LayoutControl();
			chkTelemetry = new CheckEdit();
			lcgMain = new LayoutControlGroup();
			lciTelemetry = new LayoutControlItem();
			toolTip = new InfoTipControl();
			generalBindingSource = new BindingSource(components);
			gtTelemetry = new GroupTitle();
			lcTheme = new LayoutControlItem();
			lciTooltip = new LayoutControlItem();
			((ISupportInitialize)layoutControl).BeginInit();
			layoutControl.SuspendLayout();
			((ISupportInitialize)chkTelemetry.Properties).BeginInit();
			((ISupportInitialize)lcgMain).BeginInit();
			((ISupportInitialize)lciTelemetry).BeginInit();
			((ISupportInitialize)generalBindingSource).BeginInit();
			((ISupportInitialize)lcTheme).BeginInit();
			((ISupportInitialize)lciTooltip).BeginInit();
			SuspendLayout();
			// 
			// layoutControl
			// 
			layoutControl.AllowCustomization = false;
			layoutControl.Controls.Add(toolTip);
			layoutControl.Controls.Add(chkTelemetry);
			layoutControl.Controls.Add(gtTelemetry);
			layoutControl.Dock = DockStyle.Fill;
			layoutControl.Location = new Point(0, 0);
			layoutControl.Name = "layoutControl";
			layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(757, 160, 250, 350);
			layoutControl.OptionsView.UseParentAutoScaleFactor = true;
			layoutControl.Root = lcgMain;
			layoutControl.Size = new Size(283, 71);
			layoutControl.TabIndex = 1;
			layoutControl.Text = "layoutControl1";
			// 
			// chkTelemetry
			// 
			chkTelemetry.AutoSizeInLayoutControl = true;
			chkTelemetry.DataBindings.Add(new Binding("EditValue", generalBindingSource, "TelemetryOn", true));
			chkTelemetry.Location = new Point(22, 30);
			chkTelemetry.Name = "chkTelemetry";
			chkTelemetry.Properties.Caption = "Send anonymous usage statistics";
			chkTelemetry.Size = new Size(182, 20);
			chkTelemetry.StyleController = layoutControl;
			chkTelemetry.TabIndex = 19;
			// 
			// lcgMain
			// 
			lcgMain.EnableIndentsWithoutBorders = DefaultBoolean.True;
			lcgMain.GroupBordersVisible = false;
			lcgMain.Items.AddRange(new BaseLayoutItem[] { lcTheme, lciTelemetry, lciTooltip });
			lcgMain.Name = "lcgMain";
			lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			lcgMain.Size = new Size(283, 71);
			lcgMain.TextVisible = false;
			// 
			// lciTelemetry
			// 
			lciTelemetry.Control = chkTelemetry;
			lciTelemetry.Location = new Point(0, 28);
			lciTelemetry.Name = "lciTelemetry";
			lciTelemetry.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
			lciTelemetry.Size = new Size(206, 43);
			lciTelemetry.TextSize = new Size(0, 0);
			lciTelemetry.TextVisible = false;
			// 
			// toolTip
			// 
			toolTip.Appearance.BackColor = Color.Transparent;
			toolTip.Appearance.BackColor2 = Color.Transparent;
			toolTip.Appearance.BorderColor = Color.Transparent;
			toolTip.Appearance.Options.UseBackColor = true;
			toolTip.Appearance.Options.UseBorderColor = true;
			toolTip.Location = new Point(208, 30);
			toolTip.Name = "toolTip";
			toolTip.Size = new Size(73, 20);
			toolTip.TabIndex = 20;
			// 
			// generalBindingSource
			// 
			generalBindingSource.DataSource = typeof(TelemetryOptionsVM);
			// 
			// gtTelemetry
			// 
			gtTelemetry.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			gtTelemetry.BottomSpacing = false;
			gtTelemetry.Image = null;
			gtTelemetry.Location = new Point(2, 2);
			gtTelemetry.Name = "gtTelemetry";
			gtTelemetry.Size = new Size(279, 24);
			gtTelemetry.TabIndex = 16;
			gtTelemetry.Title = "Usage statistics";
			gtTelemetry.TopSpacing = false;
			// 
			// lcTheme
			// 
			lcTheme.Control = gtTelemetry;
			lcTheme.Location = new Point(0, 0);
			lcTheme.MaxSize = new Size(0, 28);
			lcTheme.MinSize = new Size(55, 28);
			lcTheme.Name = "lcTheme";
			lcTheme.Size = new Size(283, 28);
			lcTheme.SizeConstraintsType = SizeConstraintsType.Custom;
			lcTheme.TextSize = new Size(0, 0);
			lcTheme.TextVisible = false;
			// 
			// lciTooltip
			// 
			lciTooltip.Control = toolTip;
			lciTooltip.Location = new Point(206, 28);
			lciTooltip.MaxSize = new Size(0, 24);
			lciTooltip.MinSize = new Size(5, 24);
			lciTooltip.Name = "lciTooltip";
			lciTooltip.Size = new Size(77, 43);
			lciTooltip.SizeConstraintsType = SizeConstraintsType.Custom;
			lciTooltip.TextSize = new Size(0, 0);
			lciTooltip.TextVisible = false;
			// 
			// TelemetryOptions
			// 
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(layoutControl);
			Name = "TelemetryOptions";
			Size = new Size(283, 71);
			((ISupportInitialize)layoutControl).EndInit();
			layoutControl.ResumeLayout(false);
			((ISupportInitialize)chkTelemetry.Properties).EndInit();
			((ISupportInitialize)lcgMain).EndInit();
			((ISupportInitialize)lciTelemetry).EndInit();
			((ISupportInitialize)generalBindingSource).EndInit();
			((ISupportInitialize)lcTheme).EndInit();
			((ISupportInitialize)lciTooltip).EndInit();
			ResumeLayout(false);
		}
	}

	internal class TelemetryOptionsVM
	{
		public TelemetryOptionsVM(ITelemetryOptions options)
		{
			TelemetryOptions = options;
		}

		public bool TelemetryOn
		{
			// The view model only wraps the caller's options, so toggling the check box changes
			// that object directly.
			get => TelemetryOptions.TelemetryOn;
			set => TelemetryOptions.TelemetryOn = value;
		}

		public ITelemetryOptions TelemetryOptions { get; }
	}
}
