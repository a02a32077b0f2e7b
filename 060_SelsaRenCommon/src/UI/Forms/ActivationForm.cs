/*
 * Runs a product-activation dialog on top of an ActivationManager: the user enters a key, then
 * either the online path (Activate.Automatically) or the manual path runs. The manual path shows a
 * generated URL to open on another machine, then sends the pasted result code to
 * Activate.Manually. Every key edit rebuilds that URL into m_manualActivationLink and the link
 * label, and the copy button reuses the stored value. The Online/Manual radio pair shows or hides
 * the manual panel, and a successful activation on either path sets DialogResult.OK and closes the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.UI.Classes;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using st = SelsaRen.Common.UI.Properties.GuiStrings;

namespace SelsaRen.Common.UI.Forms
{
	internal sealed partial class ActivationForm : XtraForm
	{

		#region Private Fields

		/// <summary>
		/// Supplies the hardware ID, activation state and tamper flag, and is passed to every
		/// Activate call.
		/// </summary>
		private readonly ActivationManager m_activationManager;
		/// <summary>
		/// Empty whenever the current key fails ActivationKeyValid or URL generation throws;
		/// otherwise it is the URL shown in edtGeneratedLink.
		/// </summary>
		private string m_manualActivationLink;

		#endregion //Private Fields

		#region Constructor

		/// <summary>
		/// manualActivation preselects the Manual radio, so the manual panel is visible when the
		/// form opens.
		/// </summary>
		public ActivationForm(ActivationManager manager, bool manualActivation = false)
		{
			InitializeComponent();
			Theming.EnableTextEditContextMenuTheme(this);

			//Add icons to buttons/edits
			SetIcons();

			// Must be set before the lines below, which read HardwareId and build the manual URL
			// from this manager.
			m_activationManager = manager;

			//Setting hardware id
			edtHardwareID.Text = m_activationManager.HardwareId;

			//Making link visible
			edtActivationKey_TextChanged(this, null);

			//Setting default link caption 
			edtGeneratedLink.Text = "<href=></href>Enter valid activation key";

			//Direct link
			lblLink.Text = "<href=https://www.vendor.example/Activate.aspx>Direct link</href>";

			rbtManual.Checked = manualActivation;
			rbtManual.ToolTip = st.ManualActivationToolTip;
		}

		#endregion  //Constructor

		#region Overriden Methods

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			//Changing stuff according to activation state
			Text = st.Activate;

			// The title starts as the plain activate caption; an already enabled state swaps the
			// title and OK button to reactivation wording.
			if (m_activationManager.State == ActivationState.Enabled)
			{
				Text = st.Activated;
				btnActivate.Text = st.Reactivate;
			}

			// Re-applies panel visibility for whatever radio state the constructor chose.
			rbtManual_CheckedChanged(this, EventArgs.Empty);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			if (m_activationManager.LicenseTampered)
			{
				MetroMessage.Warning(this, st.ReactivatePrompt, MessageBoxButtons.OK);
			}
		}

		#endregion //Overriden Methods

		#region Properties

		/// <summary>
		/// Performing manual activation (offline,result code)
		/// </summary>
		internal bool PerformManualActivation { get; }

		#endregion //Properties

		#region Private Methods

		/// <summary>
		/// Accepts a trimmed key of length 32, 12 or 20, or either extension word in any case; the
		/// characters are not checked, so "abcdefghijkl" (12 chars) passes.
		/// </summary>
		private static bool ActivationKeyValid(string activationKey)
		{
			return activationKey.Length == 32 || activationKey.Length == 12 || activationKey.Length == 20 ||
				string.Compare(activationKey, "EXTENSION", StringComparison.OrdinalIgnoreCase) == 0 ||
				string.Compare(activationKey, "SelsaRen-EXTENSION", StringComparison.OrdinalIgnoreCase) == 0;
		}

		/// <summary>
		/// Three outcomes: true closes with OK; ActivationErrorException shows the error form and
		/// keeps the dialog open; false shows either a network prompt or the server's rejection
		/// reason.
		/// </summary>
		private void AutomaticActivation(string activationKey)
		{
			try
			{
				if (SelsaRen.Activation.Activate.Automatically(m_activationManager, activationKey))
				{
					DialogResult = DialogResult.OK;
					Close();
					return;
				}
			}
			catch (ActivationErrorException ex)
			{
				using (var errForm = new ActivationErrorForm(ex))
				{
					errForm.ShowDialog(this);
				}
				return;
			}

			//False returned which can mean that some particular types of web errors occured.
			if (SelsaRen.Activation.Activate.WebErrorOccured)
			{
				//Connection failure
				var offer = MetroMessage.Question(this, st.NetworkErrorActivateManually, MessageBoxButtons.YesNo);

				// Checking Manual reveals the manual panel through its CheckedChanged handler; the
				// user must still enter a code and press OK again.
				if (offer == DialogResult.Yes)
					rbtManual.Checked = true;
			}
			else
			{
				//Connection established but activation key invalid
				MetroMessage.Warning(this, SelsaRen.Activation.Activate.LastActivationReason, MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// The key is validated once here, so both paths receive the same trimmed, length-checked
		/// key.
		/// </summary>
		private void btnActivate_Click(object sender, EventArgs e)
		{
			//Validate activation key
			var activationKey = GetActivationKey();
			if (!ActivationKeyValid(activationKey))
			{
				MetroMessage.Warning(this, st.EnterValidActivationKey, MessageBoxButtons.OK);
				edtActivationKey.Select();
				return;
			}

			//Validate ok, automatic/manual activation is selected
			if (rbtOnline.Checked)
			{
				AutomaticActivation(activationKey);
			}
			else
			{
				ManualActivation(activationKey);
			}
		}

		private void btnCopyUrl_Click(object sender, EventArgs e)
		{
			try
			{
				// The link is empty while the key is invalid, so nothing is copied then.
				if (!string.IsNullOrWhiteSpace(m_manualActivationLink))
				{
					Clipboard.SetDataObject(m_manualActivationLink);
				}
			}
			catch (SystemException ex)
			{
				MetroMessage.Exception(this, ex);
			}
		}

		/// <summary>
		/// Assigning Text fires edtActivationKey_TextChanged, which rebuilds the manual link for
		/// the pasted key.
		/// </summary>
		private void edtActivationKey_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			//Text not checked
			try
			{
				var dt = Clipboard.GetDataObject();
				if (dt.GetDataPresent(DataFormats.Text))
				{
					edtActivationKey.Text = (string) dt.GetData(DataFormats.Text);
				}
			}
			catch
			{
				// ignored
			}
		}

		/// <summary>
		/// The link is cleared first so that an invalid key or a throw from URL generation falls
		/// through to the reset label and hidden copy button.
		/// </summary>
		private void edtActivationKey_TextChanged(object sender, EventArgs e)
		{

			m_manualActivationLink = "";
			try
			{
				if (ActivationKeyValid(GetActivationKey()))
				{
					m_manualActivationLink = SelsaRen.Activation.Activate.GenerateManualActivationUrl(m_activationManager, GetActivationKey());

					edtGeneratedLink.Text = "<href=" + m_manualActivationLink + ">" + m_manualActivationLink + "</href>";
					btnCopyUrl.Visible = true;
					return;
				}
			}
			catch
			{
				m_manualActivationLink = "";
			}

			edtGeneratedLink.Text = "<href=></href>Enter valid activation key";
			btnCopyUrl.Visible = false;
		}

		/// <summary>
		/// With an invalid key the label's href is empty, so the click is ignored instead of
		/// opening the browser.
		/// </summary>
		private void edtGeneratedLink_LinkClicked(object sender, HyperlinkClickEventArgs e)
		{
			if (!ActivationKeyValid(GetActivationKey()))
			{
				//It is not open-able
				return;
			}

			WebUtils.OpenBrowser(e.Link);
		}

		private void edtHardwareID_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			try
			{
				Clipboard.SetDataObject(edtHardwareID.Text);
			}
			catch (SystemException ex)
			{
				MetroMessage.Exception(this, ex);
			}
		}

		/// <summary>
		/// The pasted code is only read later, when ManualActivation trims it.
		/// </summary>
		private void edtResultingCode_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			//Text not checked
			try
			{
				var dt = Clipboard.GetDataObject();
				if (dt.GetDataPresent(DataFormats.Text))
				{
					edtResultingCode.Text = (string) dt.GetData(DataFormats.Text);
				}
			}
			catch
			{
				// ignored
			}
		}

		private string GetActivationKey()
		{
			return edtActivationKey.Text.Trim();
		}

		private void lblHelp_LinkClicked(object sender, HyperlinkClickEventArgs e)
		{
			WebUtils.AddMailtoPrefixAndSend(
				"service@vendor.example",
				String.Format(st.DefaultMailClientErrorContactMail, "service@vendor.example"));
		}

		/// <summary>
		/// Ignores the label's own href and opens a URL built from the current key, even if that
		/// key fails ActivationKeyValid.
		/// </summary>
		private void lblLink_LinkClicked(object sender, HyperlinkClickEventArgs e)
		{
			WebUtils.OpenBrowser(
				SelsaRen.Activation.Activate.GenerateManualActivationUrl(m_activationManager, GetActivationKey()));
		}

		/// <summary>
		/// An empty or whitespace code warns without calling Activate.Manually; any exception is
		/// shown in a message rather than propagated.
		/// </summary>
		private void ManualActivation(string activationKey)
		{
			try
			{
				if (edtResultingCode.Text.Trim().Length == 0)
				{
					MetroMessage.Warning(this, st.NoCodeEntered, MessageBoxButtons.OK);
					return;
				}

				var resultingCode = edtResultingCode.Text.Trim();

				if (SelsaRen.Activation.Activate.Manually(m_activationManager, activationKey, resultingCode))
				{
					DialogResult = DialogResult.OK;
					Close();
				}
				else
				{
					MetroMessage.Warning(this, st.InvalidActivationCode, MessageBoxButtons.OK);
				}
			}
			catch (Exception ex)
			{
				MetroMessage.Exception(this, ex);
			}
		}

		private void rbtManual_CheckedChanged(object sender, EventArgs e)
		{
			tlpManual.Visible = rbtManual.Checked;
		}

		/// <summary>
		/// Each ButtonEdit gets exactly one glyph button in InitializeComponent, so index 0 is that
		/// button.
		/// </summary>
		private void SetIcons()
		{
			edtHardwareID.Properties.Buttons[0].ImageOptions.Image = Icons.Copy.Button();
			edtResultingCode.Properties.Buttons[0].ImageOptions.Image = Icons.Paste.Grid();
			edtActivationKey.Properties.Buttons[0].ImageOptions.Image = Icons.Paste.Grid();
		}
		#endregion


	}
}
