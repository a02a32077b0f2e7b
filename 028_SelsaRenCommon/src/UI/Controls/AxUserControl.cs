using System;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
	/// <summary>
	/// Base of the option editors: raises OptionsChanged when an editor marks itself dirty and
	/// applies the UI texts once the control loads.
	/// </summary>
	public class AxUserControl : UserControl
	{
		public event OptionsChangedEvent OptionsChanged;

		protected virtual void SetDirty()
		{
			if (OptionsChanged != null)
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
