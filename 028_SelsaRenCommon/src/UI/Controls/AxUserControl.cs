using System;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
	/// <summary>
	/// Base of the option editors: raises OptionsChanged when an editor marks itself dirty (unless
	/// notification is off) and applies the UI texts once the control loads.
	/// </summary>
	public class AxUserControl : UserControl
	{
		// cleared while an editor loads its values, so that loading raises no OptionsChanged
		protected bool doNotify = true;

		public event OptionsChangedEvent OptionsChanged;

		protected virtual void SetDirty()
		{
			if (doNotify && OptionsChanged != null)
				OptionsChanged();
		}

		protected virtual void ApplyUILanguage()
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ApplyUILanguage();
		}
	}
}
