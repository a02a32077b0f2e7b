/*
 * Shows a titled check box that turns web messaging notifications on or off. Assigning
 * WebMessagingerOptions wraps the given options in a view model and makes it the BindingSource's
 * data. The check box's ShowWebMessagingNotifications binding then reads and writes the options'
 * ShowWebMessaging flag.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
	public class WebMessagingOptions : XtraUserControl
	{
		private WebMessagingVM m_model;
		private IContainer components;
		private LayoutControl layoutControl;
		private CheckEdit chkWebMessaging;
		private LayoutControlGroup lcgMain;
		private LayoutControlItem lcShowNotification;
		private GroupTitle gtWebMessaging;
		private LayoutControlItem lciTitle;
		private BindingSource generalBindingSource;

		public WebMessagingOptions() { InitializeComponent(); }

		#region --- Properties --------------------

		[Browsable(false)]
		public IWebMessagingOptions WebMessagingerOptions
		{
			get => m_model?.WebMessaging;
			set
			{
				// A null value is ignored, so the earlier binding and options stay in place.
				if (value != null)
				{
					m_model = new WebMessagingVM(value);
					generalBindingSource.DataSource = m_model;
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
			chkWebMessaging = new CheckEdit();
			generalBindingSource = new BindingSource(components);
			gtWebMessaging = new GroupTitle();
			lcgMain = new LayoutControlGroup();
			lcShowNotification = new LayoutControlItem();
			lciTitle = new LayoutControlItem();
			((ISupportInitialize)layoutControl).BeginInit();
			layoutControl.SuspendLayout();
			((ISupportInitialize)chkWebMessaging.Properties).BeginInit();
			((ISupportInitialize)generalBindingSource).BeginInit();
			((ISupportInitialize)lcgMain).BeginInit();
			((ISupportInitialize)lcShowNotification).BeginInit();
			((ISupportInitialize)lciTitle).BeginInit();
			SuspendLayout();
			// 
			// layoutControl
			// 
			layoutControl.AllowCustomization = false;
			layoutControl.Controls.Add(chkWebMessaging);
			layoutControl.Controls.Add(gtWebMessaging);
			layoutControl.Dock = DockStyle.Fill;
			layoutControl.Location = new Point(0, 0);
			layoutControl.Name = "layoutControl";
			layoutControl.OptionsView.UseParentAutoScaleFactor = true;
			layoutControl.Root = lcgMain;
			layoutControl.Size = new Size(453, 62);
			layoutControl.TabIndex = 0;
			layoutControl.Text = "layoutControl1";
			// 
			// chkWebMessaging
			// 
			chkWebMessaging.DataBindings.Add(new Binding("EditValue", generalBindingSource, "ShowWebMessagingNotifications", true));
			chkWebMessaging.Location = new Point(16, 30);
			chkWebMessaging.Margin = new Padding(1);
			chkWebMessaging.Name = "chkWebMessaging";
			chkWebMessaging.Properties.Caption = "Show Web messaging notifications";
			chkWebMessaging.Size = new Size(435, 19);
			chkWebMessaging.StyleController = layoutControl;
			chkWebMessaging.TabIndex = 5;
			// 
			// generalBindingSource
			// 
			generalBindingSource.DataSource = typeof(WebMessagingVM);
			// 
			// gtWebMessaging
			// 
			gtWebMessaging.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			gtWebMessaging.BottomSpacing = false;
			gtWebMessaging.Image = null;
			gtWebMessaging.Location = new Point(2, 2);
			gtWebMessaging.Name = "gtWebMessaging";
			gtWebMessaging.Size = new Size(449, 24);
			gtWebMessaging.TabIndex = 6;
			gtWebMessaging.Title = "Web messaging options";
			gtWebMessaging.TopSpacing = false;
			// 
			// lcgMain
			// 
			lcgMain.EnableIndentsWithoutBorders = DefaultBoolean.True;
			lcgMain.GroupBordersVisible = false;
			lcgMain.Items.AddRange(new BaseLayoutItem[] { lcShowNotification, lciTitle });
			lcgMain.Name = "lcgMain";
			lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			lcgMain.Size = new Size(453, 62);
			lcgMain.TextVisible = false;
			// 
			// lcShowNotification
			// 
			lcShowNotification.Control = chkWebMessaging;
			lcShowNotification.Location = new Point(0, 28);
			lcShowNotification.Name = "lcShowNotification";
			lcShowNotification.Padding = new DevExpress.XtraLayout.Utils.Padding(16, 2, 2, 2);
			lcShowNotification.Size = new Size(453, 34);
			lcShowNotification.TextSize = new Size(0, 0);
			lcShowNotification.TextVisible = false;
			// 
			// lciTitle
			// 
			lciTitle.Control = gtWebMessaging;
			lciTitle.Location = new Point(0, 0);
			lciTitle.MaxSize = new Size(0, 28);
			lciTitle.MinSize = new Size(163, 28);
			lciTitle.Name = "lciTitle";
			lciTitle.Size = new Size(453, 28);
			lciTitle.SizeConstraintsType = SizeConstraintsType.Custom;
			lciTitle.TextSize = new Size(0, 0);
			lciTitle.TextVisible = false;
			// 
			// WebMessagingOptions
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(layoutControl);
			Margin = new Padding(2);
			Name = "WebMessagingOptions";
			Size = new Size(453, 62);
			((ISupportInitialize)layoutControl).EndInit();
			layoutControl.ResumeLayout(false);
			((ISupportInitialize)chkWebMessaging.Properties).EndInit();
			((ISupportInitialize)generalBindingSource).EndInit();
			((ISupportInitialize)lcgMain).EndInit();
			((ISupportInitialize)lcShowNotification).EndInit();
			((ISupportInitialize)lciTitle).EndInit();
			ResumeLayout(false);
		}
	}

	internal class WebMessagingVM
	{
		public WebMessagingVM(IWebMessagingOptions options)
		{
			WebMessaging = options;
		}

		public bool ShowWebMessagingNotifications
		{
			get => WebMessaging.ShowWebMessaging;
			// Every change is passed straight through to the wrapped options, and the view model
			// stores no value of its own.
			set => WebMessaging.ShowWebMessaging = value;
		}

		public IWebMessagingOptions WebMessaging { get; }
	}
}
