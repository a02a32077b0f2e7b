using System.Web.UI;

namespace SelsaRen.Comply.WebForms
{
    /// <summary>
    /// Represents a base web page
    /// </summary>
    public class BasePage : Page
    {
        public const string PAGE_TITLE_BASE = "SelsaRen Comply";
                
        /// <summary>
        /// Gets or sets the page's title
        /// </summary>
	    public string PageTitle
	    {
		    set 
            {
                if (string.IsNullOrEmpty(value))
                {
                    Title = PAGE_TITLE_BASE;
                    return;
                }
                // Produces "SelsaRen Comply - value"; a null or empty value leaves just the base
                // title, never a trailing " - ".
                Title = string.Format ("{0} - {1}", PAGE_TITLE_BASE, value); 
            }
	    }

        /// <summary>
        /// Registers a startup helper script for the page
        /// </summary>
        /// <param name="key"></param>
        /// <param name="script"></param>
        /// <remarks>Use this version of RegisterStartupScript 
        /// so that we can safely reference methods and objects
        /// that have already been defined in the HTML.</remarks>
        public void RegisterStartupScriptHelper(string key, string script)
        {
            // Wrapping in $(function(){...}) defers the script until the DOM is ready, so it can
            // reference elements rendered later in the page. Braces are doubled because
            // string.Format treats single braces as placeholders.
            ScriptManager.RegisterStartupScript(this, GetType(), key, 
                string.Format("$(function() {{\n {0}\n }});", script), true);
        }
    }
}
