/*
 * A DevExpress form that hosts a MainReportControl above a Close button in a layout control. After
 * construction, ControlInitialize must be called. It passes the model to the embedded control,
 * picks the title from resources by report type, and fixes the minimum size at the resulting size.
 * ScaleControl keeps a running product of the scale factors WinForms applies, so ScaledSizeHeight
 * and ScaledSizeWidth can convert design-time pixel sizes to current ones.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Trigger.TriggerReports.Properties;
using DevExpress.XtraEditors;

namespace SelsaRen.Trigger.TriggerReports
{
	public class MainReportForm : XtraForm
	{
		readonly bool m_result;

		/// <summary>
		/// Starts at 1×1 and is multiplied by every factor passed to ScaleControl; for example,
		/// factors 1.25 and then 1.2 leave 1.5.
		/// </summary>
		private SizeF currentScaleFactor = new SizeF(1, 1);

		public MainReportForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The flag is set once here and only read through Result.
		/// </summary>
		public MainReportForm(bool result)
			: this()
		{
			m_result = result;
		}

		#region Public Properties

		public ReportViewModel Model
		{
			get
			{
				return m_model;
			}
		}

		public bool Result
		{
			get
			{
				return m_result;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Aggregate reports keep the designer size; Standard and every other type are resized to
		/// 837×614.
		/// </summary>
		public void ControlInitialize(ReportViewModel model)
		{
			m_model = model;
			mainReportControl1.ControlInitialize(model);

			if (model.ReportType == ReportType.Aggregate)
			{
				this.Text = Resources.ReportForm_AggregateReport;
			}
			else if (model.ReportType == ReportType.Standard)
			{
				this.Text = Resources.ReportForm_StandardReport;
				Width = 837;
				Height = 614;
			}
			else
			{
				this.Text = Resources.ReportForm_DdlReport;
				Width = 837;
				Height = 614;
			}

			// Assigned after the size changes, so the user cannot shrink the form below the size
			// chosen above; this replaces the designer's minimum of 0×574.
			this.MinimumSize = this.Size;

		}

		public Int32 ScaledSizeHeight(Int32 Size)
		{
			// Convert.ToInt32 rounds half to even, so 10 at a factor of 1.25 gives 12.5, which
			// becomes 12.
			return Convert.ToInt32(Size * currentScaleFactor.Height);
		}

		public Int32 ScaledSizeWidth(Int32 Size)
		{
			return Convert.ToInt32(Size * currentScaleFactor.Width);
		}
		#endregion

		#region Protected Methods

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			// Multiplied, not replaced, because scaling can happen more than once and each factor
			// is relative to the previous size.
			currentScaleFactor = new SizeF(currentScaleFactor.Width * factor.Width, currentScaleFactor.Height * factor.Height);
		}

		#endregion

		#region Event Handlers

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#endregion #region Event Handlers

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.mainReportControl1 = new MainReportControl();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.btnClose);
			this.layoutControl1.Controls.Add(this.mainReportControl1);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(487, 16, 486, 448);
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(947, 525);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(864, 501);
			this.btnClose.MaximumSize = new System.Drawing.Size(76, 22);
			this.btnClose.MinimumSize = new System.Drawing.Size(76, 22);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(76, 22);
			this.btnClose.StyleController = this.layoutControl1;
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.emptySpaceItem1});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(947, 525);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.btnClose;
			this.layoutControlItem2.Location = new System.Drawing.Point(862, 499);
			this.layoutControlItem2.MaxSize = new System.Drawing.Size(85, 26);
			this.layoutControlItem2.MinSize = new System.Drawing.Size(85, 26);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(85, 26);
			this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 499);
			this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(862, 26);
			this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// mainReportControl1
			// 
			this.mainReportControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.mainReportControl1.Location = new System.Drawing.Point(2, 2);
			this.mainReportControl1.Name = "mainReportControl1";
			this.mainReportControl1.Size = new System.Drawing.Size(943, 495);
			this.mainReportControl1.TabIndex = 4;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.mainReportControl1;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(947, 499);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// MainReportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(947, 535);
			this.Controls.Add(this.layoutControl1);
			this.MinimumSize = new System.Drawing.Size(0, 574);
			this.Name = "MainReportForm";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
			this.ShowIcon = false;
			this.Text = "Report ";
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Data Members

		/// <summary>
		/// Stays null until ControlInitialize runs, so Model returns null before that.
		/// </summary>
		ReportViewModel m_model;

		#endregion

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private MainReportControl mainReportControl1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
	}
}
