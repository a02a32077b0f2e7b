using System;
using System.Diagnostics;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Classes
{
	/// <summary> Opens links and mail addresses with the shell's handlers. </summary>
	public static class WebUtils
	{
		public static void OpenBrowser(string link)
		{
			Process.Start(link);
		}

		/// <summary> Opens a new mail to <paramref name="address"/>; shows <paramref name="errorMessage"/> when no mail client opens. </summary>
		public static void AddMailtoPrefixAndSend(string address, string errorMessage)
		{
			try
			{
				Process.Start("mailto:" + address);
			}
			catch (Exception)
			{
				MetroMessage.Warning(null, errorMessage);
			}
		}
	}
}
