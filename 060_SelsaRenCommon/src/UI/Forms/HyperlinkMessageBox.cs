/*
 * Shows a modal dialog that works like the standard message box, but its text can contain HTML
 * hyperlinks that open through the shell when clicked. The static Show method moves the call to
 * the owner's UI thread when needed and builds the form. The form's constructor creates the
 * layout, picks the icon image and sets which of three reused buttons appear and what result each
 * returns. The chosen result is logged together with the message text. When the form is first
 * shown, a short message gets its icon centred vertically beside the text.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Classes;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Forms
{
	public class HyperlinkMessageBox : XtraForm
	{
		private IContainer components;

		private DevExpress.XtraLayout.LayoutControl lcMain;

		private DevExpress.XtraLayout.LayoutControlGroup lcgMain;

		private LabelControl hlLabel;

		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

		private SimpleButton btnCancel;

		private SimpleButton btnNo;

		private SimpleButton btnOk;

		private DevExpress.XtraLayout.LayoutControlGroup lcgButtons;

		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;

		private DevExpress.XtraLayout.LayoutControlItem lcOk;

		private DevExpress.XtraLayout.LayoutControlItem lcNo;

		private DevExpress.XtraLayout.LayoutControlItem lcCancel;

		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

		/// <summary>
		/// InitializeComponent has to run first, because SetIcon and SetButtons change controls it
		/// creates. The caption and text then replace the designer's placeholder values.
		/// </summary>
		public HyperlinkMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			InitializeComponent();
			SetIcon(icon);
			SetButtons(buttons);
			Text = caption;
			hlLabel.Text = text;
		}

		public static System.Windows.Forms.DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// When called from another thread, Show calls itself again on the owner's thread
			// through a blocking Invoke and unboxes the result it gets back. A null owner, or one
			// that is not ISynchronizeInvoke, skips this step.
			if (owner is ISynchronizeInvoke synchronizeInvoke && synchronizeInvoke.InvokeRequired)
			{
				return (System.Windows.Forms.DialogResult)synchronizeInvoke.Invoke((Delegate)(Func<System.Windows.Forms.DialogResult>)delegate
				{
					return Show(owner, text, caption, buttons, icon);
				}, null);
			}
			// The using block disposes the form once ShowDialog returns, because closing a modal
			// form does not dispose it.
			using (HyperlinkMessageBox hyperlinkMessageBox = new HyperlinkMessageBox(text, caption, buttons, icon))
			{
				System.Windows.Forms.DialogResult dialogResult = hyperlinkMessageBox.ShowDialog(owner);
				// The result is logged by its enum name, for example "Yes".
				Logger.UiMessage(text, dialogResult.ToString());
				return dialogResult;
			}
		}

		/// <summary>
		/// Runs when a link in the label is clicked and starts the link target with Process.Start.
		/// Any failure is logged instead of thrown, so the dialog stays open.
		/// </summary>
		private void hlLink_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
		{
			try
			{
				Process.Start(e.Link);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		private void HyperlinkMessageBox_Shown(object sender, EventArgs e)
		{
			// A label shorter than the DPI-scaled 50 pixels holds roughly one line of text. In
			// that case the icon is moved from top-left to middle-left so it lines up with the
			// text.
			if (hlLabel.Size.Height < HighDpi.GetSizeDpiScaled(50))
			{
				hlLabel.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
				hlLabel.ImageAlignToText = ImageAlignToText.LeftCenter;
			}
		}

		/// <summary>
		/// The three buttons fill three slots in order (btnOk, btnNo, btnCancel), and an unused
		/// slot is hidden through its layout item. Any enum value not listed here keeps the
		/// designer defaults: OK, No and Cancel, all visible.
		/// </summary>
		private void SetButtons(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
			case MessageBoxButtons.OK:
				btnOk.Text = SelsaRen.Common.UI.Properties.GuiStrings.OK;
				btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
				lcNo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				lcCancel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				// With only one button, pressing Esc also returns OK.
				CancelButton = btnOk;
				break;
			case MessageBoxButtons.OKCancel:
				btnOk.Text = SelsaRen.Common.UI.Properties.GuiStrings.OK;
				btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
				lcNo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				btnCancel.Text = SelsaRen.Common.UI.Properties.GuiStrings.Cancel;
				break;
			case MessageBoxButtons.AbortRetryIgnore:
				btnOk.DialogResult = System.Windows.Forms.DialogResult.Abort;
				btnOk.Text = SelsaRen.Common.UI.Properties.GuiStrings.Abort;
				btnNo.DialogResult = System.Windows.Forms.DialogResult.Retry;
				btnNo.Text = SelsaRen.Common.UI.Properties.GuiStrings.Retry;
				btnCancel.DialogResult = System.Windows.Forms.DialogResult.Ignore;
				btnCancel.Text = SelsaRen.Common.UI.Properties.GuiStrings.Ignore;
				break;
			case MessageBoxButtons.YesNoCancel:
				btnOk.DialogResult = System.Windows.Forms.DialogResult.Yes;
				btnOk.Text = SelsaRen.Common.UI.Properties.GuiStrings.Yes;
				btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
				btnNo.Text = SelsaRen.Common.UI.Properties.GuiStrings.No;
				btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				btnCancel.Text = SelsaRen.Common.UI.Properties.GuiStrings.Cancel;
				break;
			case MessageBoxButtons.YesNo:
				btnOk.DialogResult = System.Windows.Forms.DialogResult.Yes;
				btnOk.Text = SelsaRen.Common.UI.Properties.GuiStrings.Yes;
				btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
				btnNo.Text = SelsaRen.Common.UI.Properties.GuiStrings.No;
				lcCancel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				break;
			case MessageBoxButtons.RetryCancel:
				btnOk.DialogResult = System.Windows.Forms.DialogResult.Retry;
				btnOk.Text = SelsaRen.Common.UI.Properties.GuiStrings.Retry;
				lcNo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				btnCancel.Text = SelsaRen.Common.UI.Properties.GuiStrings.Cancel;
				break;
			}
		}

		/// <summary>
		/// Only four enum values are mapped; Error and Stop share Hand's value, Warning shares
		/// Exclamation's, and Information shares Asterisk's. None, or an exception while loading
		/// the image, leaves the label without an icon.
		/// </summary>
		private void SetIcon(MessageBoxIcon icon)
		{
			try
			{
				switch (icon)
				{
				case MessageBoxIcon.Hand:
					hlLabel.Appearance.Image = Icons.Error.Large(BackColorType.Control);
					break;
				case MessageBoxIcon.Question:
					hlLabel.Appearance.Image = Icons.Help.Large(BackColorType.Control);
					break;
				case MessageBoxIcon.Exclamation:
					hlLabel.Appearance.Image = Icons.Warning.Large(BackColorType.Control);
					break;
				case MessageBoxIcon.Asterisk:
					hlLabel.Appearance.Image = Icons.Information.Large(BackColorType.Control);
					break;
				}
			}
			catch
			{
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

		/// <summary>
		/// The button group is a table whose two outer 50% columns surround three auto-size button
		/// columns. This keeps the visible buttons centred, and the GrowAndShrink auto-size makes
		/// the form fit the label.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HyperlinkMessageBox));
			DevExpress.XtraLayout.ColumnDefinition columnDefinition = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition3 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition4 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.ColumnDefinition columnDefinition5 = new DevExpress.XtraLayout.ColumnDefinition();
			DevExpress.XtraLayout.RowDefinition rowDefinition = new DevExpress.XtraLayout.RowDefinition();
			lcMain = new DevExpress.XtraLayout.LayoutControl();
			btnCancel = new SimpleButton();
			btnNo = new SimpleButton();
			btnOk = new SimpleButton();
			hlLabel = new LabelControl();
			lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			lcgButtons = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			lcOk = new DevExpress.XtraLayout.LayoutControlItem();
			lcNo = new DevExpress.XtraLayout.LayoutControlItem();
			lcCancel = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)lcMain).BeginInit();
			lcMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)lcgMain).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcgButtons).BeginInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcOk).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcNo).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcCancel).BeginInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
			SuspendLayout();
			lcMain.AllowCustomization = false;
			lcMain.AutoSize = true;
			lcMain.Controls.Add(btnCancel);
			lcMain.Controls.Add(btnNo);
			lcMain.Controls.Add(btnOk);
			lcMain.Controls.Add(hlLabel);
			lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
			lcMain.Location = new System.Drawing.Point(0, 0);
			lcMain.Margin = new System.Windows.Forms.Padding(0);
			lcMain.Name = "lcMain";
			lcMain.OptionsView.UseParentAutoScaleFactor = true;
			lcMain.Root = lcgMain;
			lcMain.Size = new System.Drawing.Size(410, 125);
			lcMain.TabIndex = 0;
			lcMain.Text = "layoutControl1";
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(247, 96);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 22);
			btnCancel.StyleController = lcMain;
			btnCancel.TabIndex = 7;
			btnCancel.Text = "Cancel";
			btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			btnNo.Location = new System.Drawing.Point(166, 96);
			btnNo.Name = "btnNo";
			btnNo.Size = new System.Drawing.Size(77, 22);
			btnNo.StyleController = lcMain;
			btnNo.TabIndex = 6;
			btnNo.Text = "No";
			btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOk.Location = new System.Drawing.Point(87, 96);
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(75, 22);
			btnOk.StyleController = lcMain;
			btnOk.TabIndex = 5;
			btnOk.Text = "OK";
			hlLabel.AllowHtmlString = true;
			hlLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			hlLabel.Appearance.Options.UseImage = true;
			hlLabel.Appearance.Options.UseImageAlign = true;
			hlLabel.Appearance.Options.UseTextOptions = true;
			hlLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			hlLabel.Cursor = System.Windows.Forms.Cursors.Default;
			hlLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftTop;
			hlLabel.IndentBetweenImageAndText = 20;
			hlLabel.Location = new System.Drawing.Point(7, 7);
			hlLabel.MinimumSize = new System.Drawing.Size(0, 50);
			hlLabel.Name = "hlLabel";
			hlLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
			hlLabel.Size = new System.Drawing.Size(396, 85);
			hlLabel.StyleController = lcMain;
			hlLabel.TabIndex = 4;
			hlLabel.Text = resources.GetString("hlLabel.Text");
			hlLabel.HyperlinkClick += new HyperlinkClickEventHandler(hlLink_HyperlinkClick);
			lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			lcgMain.GroupBordersVisible = false;
			lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[2]
			{
				layoutControlItem1,
				lcgButtons
			});
			lcgMain.Name = "lcgMain";
			lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
			lcgMain.Size = new System.Drawing.Size(410, 125);
			lcgMain.TextVisible = false;
			layoutControlItem1.Control = hlLabel;
			layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new System.Drawing.Size(400, 89);
			layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem1.TextVisible = false;
			lcgButtons.GroupBordersVisible = false;
			lcgButtons.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[5]
			{
				emptySpaceItem3,
				lcOk,
				lcNo,
				lcCancel,
				emptySpaceItem2
			});
			lcgButtons.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
			lcgButtons.Location = new System.Drawing.Point(0, 89);
			lcgButtons.Name = "lcgButtons";
			columnDefinition.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition.Width = 50.0;
			columnDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition2.Width = 79.0;
			columnDefinition3.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition3.Width = 81.0;
			columnDefinition4.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition4.Width = 79.0;
			columnDefinition5.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition5.Width = 50.0;
			lcgButtons.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[5]
			{
				columnDefinition,
				columnDefinition2,
				columnDefinition3,
				columnDefinition4,
				columnDefinition5
			});
			rowDefinition.Height = 26.0;
			rowDefinition.SizeType = System.Windows.Forms.SizeType.AutoSize;
			lcgButtons.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[1]
			{
				rowDefinition
			});
			lcgButtons.Size = new System.Drawing.Size(400, 26);
			lcgButtons.TextVisible = false;
			emptySpaceItem3.AllowHotTrack = false;
			emptySpaceItem3.Location = new System.Drawing.Point(319, 0);
			emptySpaceItem3.Name = "emptySpaceItem3";
			emptySpaceItem3.OptionsTableLayoutItem.ColumnIndex = 4;
			emptySpaceItem3.Size = new System.Drawing.Size(81, 26);
			emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			lcOk.Control = btnOk;
			lcOk.Location = new System.Drawing.Point(80, 0);
			lcOk.MaxSize = new System.Drawing.Size(79, 26);
			lcOk.MinSize = new System.Drawing.Size(79, 26);
			lcOk.Name = "lcOk";
			lcOk.OptionsTableLayoutItem.ColumnIndex = 1;
			lcOk.Size = new System.Drawing.Size(79, 26);
			lcOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lcOk.TextSize = new System.Drawing.Size(0, 0);
			lcOk.TextVisible = false;
			lcNo.Control = btnNo;
			lcNo.Location = new System.Drawing.Point(159, 0);
			lcNo.MaxSize = new System.Drawing.Size(81, 26);
			lcNo.MinSize = new System.Drawing.Size(81, 26);
			lcNo.Name = "lcNo";
			lcNo.OptionsTableLayoutItem.ColumnIndex = 2;
			lcNo.Size = new System.Drawing.Size(81, 26);
			lcNo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lcNo.TextSize = new System.Drawing.Size(0, 0);
			lcNo.TextVisible = false;
			lcCancel.Control = btnCancel;
			lcCancel.Location = new System.Drawing.Point(240, 0);
			lcCancel.MaxSize = new System.Drawing.Size(79, 26);
			lcCancel.MinSize = new System.Drawing.Size(79, 26);
			lcCancel.Name = "lcCancel";
			lcCancel.OptionsTableLayoutItem.ColumnIndex = 3;
			lcCancel.Size = new System.Drawing.Size(79, 26);
			lcCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lcCancel.TextSize = new System.Drawing.Size(0, 0);
			lcCancel.TextVisible = false;
			emptySpaceItem2.AllowHotTrack = false;
			emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new System.Drawing.Size(80, 26);
			emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			AutoSize = true;
			AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			ClientSize = new System.Drawing.Size(421, 140);
			base.Controls.Add(lcMain);
			base.MaximizeBox = false;
			base.Name = "HyperlinkMessageBox";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "SelsaRen";
			base.Shown += new System.EventHandler(HyperlinkMessageBox_Shown);
			((System.ComponentModel.ISupportInitialize)lcMain).EndInit();
			lcMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)lcgMain).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
			((System.ComponentModel.ISupportInitialize)lcgButtons).EndInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
			((System.ComponentModel.ISupportInitialize)lcOk).EndInit();
			((System.ComponentModel.ISupportInitialize)lcNo).EndInit();
			((System.ComponentModel.ISupportInitialize)lcCancel).EndInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
