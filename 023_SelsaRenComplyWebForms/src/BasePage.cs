/*
 * A base page that sets titles with a fixed prefix and registers startup scripts wrapped in a
 * jQuery document-ready function.
 */
using System.Web.UI;

namespace SelsaRen.Comply.WebForms
{
	public class BasePage : System.Web.UI.Page
	{
		public const string PAGE_TITLE_BASE = "SelsaRen Audit";

		/// <summary>
		/// A null or empty value gives just the base title; "Reports" gives "SelsaRen Audit -
		/// Reports".
		/// </summary>
		public string PageTitle
		{
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					this.Title = BasePage.PAGE_TITLE_BASE;
					return;
				}

				this.Title = string.Format("{0} - {1}", PAGE_TITLE_BASE, value);
			}
		}

		public void RegisterStartupScriptHelper(string key, string script)
		{
			ScriptManager.RegisterStartupScript(this, this.GetType(), key, string.Format("$(function() {{\n {0}\n }});", script), true);
		}
	}
}
