/*
 * A base user control that exposes its page as BasePage, or null when the page is of another type,
 * and registers startup scripts wrapped to run once the DOM is ready.
 */
using System.Web.UI;

namespace SelsaRen.Comply.WebForms
{
	public class BaseUserControl : System.Web.UI.UserControl
	{
		public const string STARTUP_SCRIPT_CONTAINER = "$(function() {{\n {0}\n }});";

		public BasePage BasePage
		{
			get { return this.Page as BasePage; }
		}

		/// <summary>
		/// The script is registered under this control's type and the given key, with script tags
		/// added; ScriptManager keeps only the first script for a given type and key.
		/// </summary>
		public void RegisterStartupScript(string key, string script)
		{
			ScriptManager.RegisterStartupScript(this, this.GetType(), key, string.Format(STARTUP_SCRIPT_CONTAINER, script), true);
		}
	}
}
