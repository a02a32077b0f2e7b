/*
 * Shows a fixed-size modal dialog with Yes and No buttons, a question-mark icon painted at the
 * top-left, and a prompt whose first link opens a web page. Show builds the form, titles it with
 * the product name, borrows the owner's icon and returns the button the user chose; a successful
 * link click closes it with Cancel instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UI.Forms
{
	public class AutomaticActivationFailedForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private readonly Size szQuestionMarkIconDefaultSize = new Size(32, 32);
		private readonly Icon questionMarkIcon = SystemIcons.Question;

		private const int PADDING = 12;

		private Button buttonNo;
		private Button buttonYes;
		private LinkLabel lblPrompt;

		private AutomaticActivationFailedForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// owner must not be null, because its Icon is read before the dialog opens; the using
		/// block disposes the form once ShowDialog returns.
		/// </summary>
		public static DialogResult Show(Form owner)
		{
			using(AutomaticActivationFailedForm form = new AutomaticActivationFailedForm())
			{
				form.Text = ProductInfo.Instance.ProductName;
				form.Icon = owner.Icon;

				return form.ShowDialog(owner);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			int nHorizontalOffset;
			// When the system icon is wider than 32 pixels, the form widens by the excess and both
			// buttons shift right by half of it; a 48-pixel icon widens the form by 16 and moves
			// each button 8.
			if(questionMarkIcon.Size.Width > szQuestionMarkIconDefaultSize.Width)
			{
				nHorizontalOffset = questionMarkIcon.Size.Width - szQuestionMarkIconDefaultSize.Width;
				Width += nHorizontalOffset;

				buttonYes.Left += nHorizontalOffset/2;
				buttonNo.Left += nHorizontalOffset/2;
			}

			if(0 < lblPrompt.Links.Count)
			{
				lblPrompt.Links[0].LinkData = "http://www.vendor.example/activation";
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			if(questionMarkIcon != null)
			{
				e.Graphics.DrawIcon(questionMarkIcon, PADDING, PADDING);
			}
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string strTarget = (e.Link.LinkData as string);
			if(strTarget != null)
			{
				try
				{
					Process.Start(strTarget);
					// Setting Cancel before Close makes Show return Cancel rather than Yes or No;
					// if Process.Start throws, the dialog stays open.
					DialogResult = DialogResult.Cancel;
					Close();
				}
				catch (SystemException){
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutomaticActivationFailedForm));
			this.buttonNo = new System.Windows.Forms.Button();
			this.buttonYes = new System.Windows.Forms.Button();
			this.lblPrompt = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			//
			// buttonNo
			//
			this.buttonNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buttonNo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonNo.Location = new System.Drawing.Point(220, 92);
			this.buttonNo.Name = "btnNo";
			this.buttonNo.Size = new System.Drawing.Size(72, 23);
			this.buttonNo.TabIndex = 2;
			this.buttonNo.Text = "&No";
			//
			// buttonYes
			//
			this.buttonYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonYes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonYes.Location = new System.Drawing.Point(140, 92);
			this.buttonYes.Name = "btnYes";
			this.buttonYes.Size = new System.Drawing.Size(72, 23);
			this.buttonYes.TabIndex = 1;
			this.buttonYes.Text = "&Yes";
			//
			// lblPrompt
			//
			this.lblPrompt.LinkArea = new LinkArea(199, 33);
			this.lblPrompt.Location = new System.Drawing.Point(64, 8);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(360, 72);
			this.lblPrompt.TabIndex = 0;
			this.lblPrompt.TabStop = true;
			this.lblPrompt.Text = resources.GetString("lblPrompt.Text");
			this.lblPrompt.UseCompatibleTextRendering = true;
			this.lblPrompt.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnLinkClicked);
			//
			// AutomaticActivationFailedForm
			//
			this.AcceptButton = this.buttonYes;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonNo;
			this.ClientSize = new System.Drawing.Size(433, 126);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.buttonNo);
			this.Controls.Add(this.buttonYes);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AutomaticActivationFailedForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "AutomaticActivationFailed";
			this.ResumeLayout(false);
		}
	}
}
