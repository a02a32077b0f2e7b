using System;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Properties;

namespace SelsaRen.Common.UI.Classes
{
	/// <summary> Entry points of the licence screens: about, activation, trial notice. </summary>
	public static class ActivationUI
	{
		/// <summary> Shows the about form. A negative <paramref name="activeLicenses"/> hides the licences in use. </summary>
		public static void ShowAbout(IWin32Window owner, ActivationManager manager, int activeLicenses = -1)
		{
			using (var form = new AboutForm(manager, activeLicenses))
				form.ShowDialog(owner);
		}

		/// <summary> Shows the about form of a free product: its name and version, no licence. </summary>
		public static void ShowAboutFree(IWin32Window owner, IProductInfo info)
		{
			using (var form = new AboutForm(null, -1) { FreeProduct = info })
				form.ShowDialog(owner);
		}

		/// <summary> Shows the activation form; tells whether the product is activated afterwards. </summary>
		public static bool ShowActivation(IWin32Window owner, ActivationManager manager, bool manualActivation = false)
		{
			using (var form = new ActivationForm(manager, manualActivation))
				form.ShowDialog(owner);

			return manager.State == ActivationState.Activated;
		}

		/// <summary>
		/// An activated product runs without a notice. Otherwise the days left, or the end of the evaluation, are
		/// shown with the offer to activate; tells whether the product may run afterwards.
		/// </summary>
		public static bool ShowTrialNotice(IWin32Window owner, ActivationManager manager)
		{
			if (manager.State == ActivationState.Activated)
				return true;

			string text = manager.IsRunnable
				? string.Format(GuiStrings.TrialDaysLeftActivate, manager.TrialDaysLeft, manager.TrialDaysLeft > 1 ? "s" : "")
				: GuiStrings.TrialExpiredActivate;

			if (MetroMessage.Question(owner, text, MessageBoxButtons.YesNo) == DialogResult.Yes)
				ShowActivation(owner, manager);

			return manager.IsRunnable;
		}

		/// <summary> The date the licence's support (subscription) ends. </summary>
		public static DateTime GetSupportExpireDate(ActivationManager manager)
		{
			return manager.LicenseSubscriptionExpiration;
		}
	}
}
