/*
 * Shows a DevExpress dialog that asks for a SQL Server user name and password, can test them
 * against a given connection string, and keeps the pair accepted with OK. The owner-handle
 * constructor puts the form inside the control that owns that handle when there is one; otherwise
 * the form stays a top-level window. PromptForUserCredentials shows the form modally when it has
 * no parent form, and modelessly when it has one. Callers then read the stored pair through
 * NewCredentialsEntered. Closing a modeless instance only hides it and clears the text boxes, so
 * the same instance can be shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Autocomplete;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using LayoutControl = DevExpress.XtraLayout.LayoutControl;
using TextEdit = DevExpress.XtraEditors.TextEdit;
using DevExpress.Utils;

using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Properties;

namespace SelsaRen.Complete.Forms
{
	public class LinkedSrvUserCredentialsPromptForm : XtraForm
	{
		// The parent window's handle.
		private readonly IntPtr m_parentHandle;
		private Autocomplete m_autocomplete;
		/// <summary>
		/// Only BtnOkClick writes these two fields. They start empty, so NewCredentialsEntered
		/// reports false until OK is pressed.
		/// </summary>
		private string m_user = string.Empty;
		private string m_password = string.Empty;
		/// <summary>
		/// Base connection string for Test connection. It is set by PromptForUserCredentials, so
		/// testing before that call starts from null.
		/// </summary>
		private string m_connection;

		private IContainer components;
		private LayoutControl layoutControl1;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControl LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout;
		private LayoutControlGroup layoutControlGroup2;
		private LayoutControlItem layoutControlItem1;
		private TextEdit tbUserName;
		private SimpleLabelItem simpleLabelItem2;
		private LayoutControlItem layoutControlItem2;
		private TextEdit tbPassword;
		private SimpleLabelItem simpleLabelItem3;
		private LayoutControlItem layoutControlItem3;
		private SimpleButton btnTestConnection;
		private SimpleButton btnOk;
		private SimpleButton btnCancel;
		private LayoutControlItem layoutControlItem4;
		private LayoutControlItem layoutControlItem5;
		private LayoutControlItem layoutControlItem6;
		private EmptySpaceItem emptySpaceItem2;
		private SimpleLabelItem simpleLabelItem1;
		private SimpleLabelItem lbDescription;

		public LinkedSrvUserCredentialsPromptForm(IntPtr ownerHandle)
		{
			// WinForms rejects a top-level form as a child control, so TopLevel is cleared before
			// the parent's Controls.Add.
			TopLevel = false;

			m_parentHandle = ownerHandle;

			//to set the same font that is uset on parent element => SSMS, VS
			Control parent = Control.FromHandle(ownerHandle);
			if (parent != null) parent.Controls.Add(this);
			else TopLevel = true;

			InitializeComponent();

			Text = GuiStrings.LINKED_SRV_CRED;
			lbDescription.Text = GuiStrings.WRONG_CREDENTIALS;
		}

		public sealed override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		public LinkedSrvUserCredentialsPromptForm()
		{
			InitializeComponent();
		}

		internal bool PromptForUserCredentials(Autocomplete autocomplete, string connection)
		{
			m_connection = connection;
			// The modal branch returns false only on Cancel. The modeless branch returns true as
			// soon as the form is shown, without waiting for input.
			if (ParentForm == null)
			{
				BringToFront();
				StartPosition = FormStartPosition.CenterScreen;
				m_autocomplete = autocomplete;
				ShowDialog();

				if (DialogResult == DialogResult.Cancel)
				{
					return false;
				}
			}
			else
			{
				if (InvokeRequired)
				{
					// Showing and changing the form must run on the thread that owns its handle,
					// so calls from other threads are marshalled with Invoke.
					Invoke((MethodInvoker)
						(() =>
						{
							BringToFront();
							StartPosition = FormStartPosition.CenterParent;
							m_autocomplete = autocomplete;
							Show();
						}));
				}
				else
				{

					BringToFront();
					StartPosition = FormStartPosition.CenterParent;
					m_autocomplete = autocomplete;
					Show();
				}
			}
			return true;
		}

		internal bool NewCredentialsEntered(out Dictionary<string, string> credentials)
		{
			// The dictionary holds a single entry mapping user name to password. The method
			// returns false only when both are empty, so a user name with an empty password counts
			// as entered.
			credentials = new Dictionary<string, string> {{ m_user, m_password }};
			if (string.IsNullOrEmpty(m_user) && string.IsNullOrEmpty(m_password))
			{
				return false;
			}
			return true;
		}

		internal void ClearCredentials()
		{
			if (InvokeRequired)
			{
				Invoke((MethodInvoker) (
					() =>
					{
						tbUserName.Text = string.Empty;
						tbPassword.Text = string.Empty;
					}
					));
				return;
			}

			tbUserName.Text = string.Empty;
			tbPassword.Text = string.Empty;
		}


		protected override void OnClosing(CancelEventArgs e)
		{
			// A modeless close is cancelled so the instance survives for reuse. Base.OnClosing is
			// not called, so Closing handlers are not raised.
			if (!Modal) e.Cancel = true;
			Hide();
			tbUserName.Text = string.Empty;
			tbPassword.Text = string.Empty;
		}

		protected override void OnShown(EventArgs e)
		{
			Focus();
			base.OnShown(e);
		}

		private void BtnOkClick(object sender, EventArgs e)
		{
			m_user = tbUserName.Text;
			m_password = tbPassword.Text;
			DialogResult = DialogResult.OK;
			Hide();
		}

		private void BtnTestConnectionClick(object sender, EventArgs e)
		{
			SqlConnectionStringBuilder builder;
			builder = new SqlConnectionStringBuilder(m_connection);
			builder.UserID = tbUserName.Text;
			builder.Password = tbPassword.Text;
			// Turning off integrated security makes the test use the typed SQL login, even if the
			// base string uses Windows authentication.
			builder.IntegratedSecurity = false;
			using (SqlConnection conn = new SqlConnection(builder.ConnectionString))
			{
				try
				{
					conn.Open();
					lbDescription.Text = GuiStrings.CONNECTION_SUCCESS;
				}
				catch (SqlException exception)
				{
					// Only SqlException is shown in the label; other exceptions from opening the
					// connection propagate.
					lbDescription.Text = exception.Message;
				}
			}
		}

		protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter()
		{
			return new FormPainterIconHelper(this, this.LookAndFeel);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			// Close runs OnClosing, which also hides the form and empties both boxes.
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// An outer docked layout holds layoutControl1, which holds the prompt, both text boxes and
		/// the three buttons.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LinkedSrvUserCredentialsPromptForm));
			layoutControl1 = new LayoutControl();
			tbUserName = new TextEdit();
			tbPassword = new TextEdit();
			btnTestConnection = new SimpleButton();
			btnOk = new SimpleButton();
			btnCancel = new SimpleButton();
			layoutControlGroup1 = new LayoutControlGroup();
			simpleLabelItem2 = new SimpleLabelItem();
			layoutControlItem2 = new LayoutControlItem();
			simpleLabelItem3 = new SimpleLabelItem();
			layoutControlItem3 = new LayoutControlItem();
			layoutControlItem4 = new LayoutControlItem();
			layoutControlItem5 = new LayoutControlItem();
			layoutControlItem6 = new LayoutControlItem();
			emptySpaceItem2 = new EmptySpaceItem();
			simpleLabelItem1 = new SimpleLabelItem();
			lbDescription = new SimpleLabelItem();
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout = new LayoutControl();
			layoutControlGroup2 = new LayoutControlGroup();
			layoutControlItem1 = new LayoutControlItem();
			((ISupportInitialize)layoutControl1).BeginInit();
			layoutControl1.SuspendLayout();
			((ISupportInitialize)tbUserName.Properties).BeginInit();
			((ISupportInitialize)tbPassword.Properties).BeginInit();
			((ISupportInitialize)layoutControlGroup1).BeginInit();
			((ISupportInitialize)simpleLabelItem2).BeginInit();
			((ISupportInitialize)layoutControlItem2).BeginInit();
			((ISupportInitialize)simpleLabelItem3).BeginInit();
			((ISupportInitialize)layoutControlItem3).BeginInit();
			((ISupportInitialize)layoutControlItem4).BeginInit();
			((ISupportInitialize)layoutControlItem5).BeginInit();
			((ISupportInitialize)layoutControlItem6).BeginInit();
			((ISupportInitialize)emptySpaceItem2).BeginInit();
			((ISupportInitialize)simpleLabelItem1).BeginInit();
			((ISupportInitialize)lbDescription).BeginInit();
			((ISupportInitialize)LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout).BeginInit();
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout.SuspendLayout();
			((ISupportInitialize)layoutControlGroup2).BeginInit();
			((ISupportInitialize)layoutControlItem1).BeginInit();
			SuspendLayout();
			// 
			// layoutControl1
			// 
			layoutControl1.AllowCustomization = false;
			layoutControl1.Controls.Add(tbUserName);
			layoutControl1.Controls.Add(tbPassword);
			layoutControl1.Controls.Add(btnTestConnection);
			layoutControl1.Controls.Add(btnOk);
			layoutControl1.Controls.Add(btnCancel);
			layoutControl1.Location = new System.Drawing.Point(12, 12);
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			layoutControl1.Root = layoutControlGroup1;
			layoutControl1.Size = new System.Drawing.Size(253, 199);
			layoutControl1.TabIndex = 0;
			layoutControl1.Text = "layoutControl1";
			// 
			// tbUserName
			// 
			tbUserName.Location = new System.Drawing.Point(2, 53);
			tbUserName.Name = "tbUserName";
			tbUserName.Size = new System.Drawing.Size(249, 20);
			tbUserName.StyleController = layoutControl1;
			tbUserName.TabIndex = 4;
			// 
			// tbPassword
			// 
			tbPassword.Location = new System.Drawing.Point(2, 94);
			tbPassword.Name = "tbPassword";
			tbPassword.Properties.PasswordChar = '*';
			tbPassword.Properties.UseSystemPasswordChar = true;
			tbPassword.Size = new System.Drawing.Size(249, 20);
			tbPassword.StyleController = layoutControl1;
			tbPassword.TabIndex = 5;
			// 
			// btnTestConnection
			// 
			btnTestConnection.Location = new System.Drawing.Point(2, 152);
			btnTestConnection.Name = "btnTestConnection";
			btnTestConnection.Size = new System.Drawing.Size(100, 22);
			btnTestConnection.StyleController = layoutControl1;
			btnTestConnection.TabIndex = 6;
			btnTestConnection.Text = "Test connection";
			btnTestConnection.Click += new EventHandler(BtnTestConnectionClick);
			// 
			// btnOk
			// 
			btnOk.Location = new System.Drawing.Point(156, 152);
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(42, 22);
			btnOk.StyleController = layoutControl1;
			btnOk.TabIndex = 7;
			btnOk.Text = "OK";
			btnOk.Click += new EventHandler(BtnOkClick);
			// 
			// btnCancel
			// 
			btnCancel.Location = new System.Drawing.Point(202, 152);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(49, 22);
			btnCancel.StyleController = layoutControl1;
			btnCancel.TabIndex = 8;
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.AllowCustomizeChildren = false;
			layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
				simpleLabelItem2,
				layoutControlItem2,
				simpleLabelItem3,
				layoutControlItem3,
				layoutControlItem4,
				layoutControlItem5,
				layoutControlItem6,
				emptySpaceItem2,
				simpleLabelItem1,
				lbDescription});
			layoutControlGroup1.Name = "layoutControlGroup1";
			layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			layoutControlGroup1.Size = new System.Drawing.Size(253, 199);
			layoutControlGroup1.TextVisible = false;
			// 
			// simpleLabelItem2
			// 
			simpleLabelItem2.AllowHotTrack = false;
			simpleLabelItem2.Location = new System.Drawing.Point(0, 34);
			simpleLabelItem2.Name = "simpleLabelItem2";
			simpleLabelItem2.Size = new System.Drawing.Size(253, 17);
			simpleLabelItem2.Text = "User:";
			simpleLabelItem2.TextSize = new System.Drawing.Size(50, 13);
			// 
			// layoutControlItem2
			// 
			layoutControlItem2.Control = tbUserName;
			layoutControlItem2.Location = new System.Drawing.Point(0, 51);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new System.Drawing.Size(253, 24);
			layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem2.TextVisible = false;
			// 
			// simpleLabelItem3
			// 
			simpleLabelItem3.AllowHotTrack = false;
			simpleLabelItem3.Location = new System.Drawing.Point(0, 75);
			simpleLabelItem3.Name = "simpleLabelItem3";
			simpleLabelItem3.Size = new System.Drawing.Size(253, 17);
			simpleLabelItem3.Text = "Password:";
			simpleLabelItem3.TextSize = new System.Drawing.Size(50, 13);
			// 
			// layoutControlItem3
			// 
			layoutControlItem3.Control = tbPassword;
			layoutControlItem3.Location = new System.Drawing.Point(0, 92);
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Size = new System.Drawing.Size(253, 24);
			layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			layoutControlItem4.Control = btnTestConnection;
			layoutControlItem4.Location = new System.Drawing.Point(0, 150);
			layoutControlItem4.Name = "layoutControlItem4";
			layoutControlItem4.Size = new System.Drawing.Size(104, 49);
			layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			layoutControlItem5.Control = btnOk;
			layoutControlItem5.Location = new System.Drawing.Point(154, 150);
			layoutControlItem5.Name = "layoutControlItem5";
			layoutControlItem5.Size = new System.Drawing.Size(46, 49);
			layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			layoutControlItem6.Control = btnCancel;
			layoutControlItem6.Location = new System.Drawing.Point(200, 150);
			layoutControlItem6.Name = "layoutControlItem6";
			layoutControlItem6.Size = new System.Drawing.Size(53, 49);
			layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem6.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			emptySpaceItem2.AllowHotTrack = false;
			emptySpaceItem2.Location = new System.Drawing.Point(104, 150);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new System.Drawing.Size(50, 49);
			emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// simpleLabelItem1
			// 
			simpleLabelItem1.AllowHotTrack = false;
			simpleLabelItem1.AppearanceItemCaption.Options.UseTextOptions = true;
			simpleLabelItem1.AppearanceItemCaption.TextOptions.WordWrap = WordWrap.NoWrap;
			simpleLabelItem1.Location = new System.Drawing.Point(0, 0);
			simpleLabelItem1.Name = "simpleLabelItem1";
			simpleLabelItem1.Size = new System.Drawing.Size(253, 34);
			simpleLabelItem1.Text = "Please provide the correct credentials for SQL Server authentication:";
			simpleLabelItem1.TextAlignMode = TextAlignModeItem.CustomSize;
			simpleLabelItem1.TextSize = new System.Drawing.Size(50, 30);
			// 
			// lbDescription
			// 
			lbDescription.AllowHotTrack = false;
			lbDescription.AppearanceItemCaption.Options.UseTextOptions = true;
			lbDescription.AppearanceItemCaption.TextOptions.WordWrap = WordWrap.NoWrap;
			lbDescription.Location = new System.Drawing.Point(0, 116);
			lbDescription.Name = "lbDescription";
			lbDescription.Size = new System.Drawing.Size(253, 34);
			lbDescription.Text = " ";
			lbDescription.TextAlignMode = TextAlignModeItem.CustomSize;
			lbDescription.TextSize = new System.Drawing.Size(50, 30);
			// 
			// LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout
			// 
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout.AllowCustomization = false;
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout.Controls.Add(layoutControl1);
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout.Dock = DockStyle.Fill;
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout.Location = new System.Drawing.Point(0, 0);
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout.Name = "LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout";
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout.Root = layoutControlGroup2;
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout.Size = new System.Drawing.Size(277, 223);
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout.TabIndex = 1;
			// 
			// layoutControlGroup2
			// 
			layoutControlGroup2.AllowCustomizeChildren = false;
			layoutControlGroup2.EnableIndentsWithoutBorders = DefaultBoolean.True;
			layoutControlGroup2.GroupBordersVisible = false;
			layoutControlGroup2.Items.AddRange(new BaseLayoutItem[] {
				layoutControlItem1});
			layoutControlGroup2.Name = "layoutControlGroup2";
			layoutControlGroup2.Size = new System.Drawing.Size(277, 223);
			layoutControlGroup2.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = layoutControl1;
			layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			layoutControlItem1.Name = "layoutControl1item";
			layoutControlItem1.Size = new System.Drawing.Size(257, 203);
			layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem1.TextVisible = false;
			// 
			// LinkedSrvUserCredentialsPromptForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new System.Drawing.Size(277, 223);
			Controls.Add(LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout);
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MaximumSize = new System.Drawing.Size(293, 262);
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(293, 262);
			Name = "LinkedSrvUserCredentialsPromptForm";
			Text = "Linked";
			((ISupportInitialize)layoutControl1).EndInit();
			layoutControl1.ResumeLayout(false);
			((ISupportInitialize)tbUserName.Properties).EndInit();
			((ISupportInitialize)tbPassword.Properties).EndInit();
			((ISupportInitialize)layoutControlGroup1).EndInit();
			((ISupportInitialize)simpleLabelItem2).EndInit();
			((ISupportInitialize)layoutControlItem2).EndInit();
			((ISupportInitialize)simpleLabelItem3).EndInit();
			((ISupportInitialize)layoutControlItem3).EndInit();
			((ISupportInitialize)layoutControlItem4).EndInit();
			((ISupportInitialize)layoutControlItem5).EndInit();
			((ISupportInitialize)layoutControlItem6).EndInit();
			((ISupportInitialize)emptySpaceItem2).EndInit();
			((ISupportInitialize)simpleLabelItem1).EndInit();
			((ISupportInitialize)lbDescription).EndInit();
			((ISupportInitialize)LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout).EndInit();
			LinkedSrvUserCredentialsPromptForm2layoutControl2ConvertedLayout.ResumeLayout(false);
			((ISupportInitialize)layoutControlGroup2).EndInit();
			((ISupportInitialize)layoutControlItem1).EndInit();
			ResumeLayout(false);
		}
	}
}
