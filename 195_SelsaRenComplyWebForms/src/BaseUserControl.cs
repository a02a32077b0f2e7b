using System.Web.UI;

namespace SelsaRen.Comply.WebForms
{
    /// <summary>
    /// Represents a base user control
    /// </summary>
    public class BaseUserControl : UserControl
    {
        /// <summary>
        /// Gets the container for a startup script
        /// </summary>
        public const string STARTUP_SCRIPT_CONTAINER = "$(function() {{\n {0}\n }});";

        /// <summary>
        /// Gets the page that contains this user control
        /// </summary>
        public BasePage BasePage
        {
            get { return Page as BasePage; }
        }

        /// <summary>
        /// Registers a startup script from within a user control
        /// </summary>
        /// <param name="key">The unique key that identifies this script</param>
        /// <param name="script">The script contents</param>
        public void RegisterStartupScript(string key, string script)
        {
            // Registering against this control and its type scopes the key per control type, so
            // two different control types can reuse the same key without one replacing the other.
            ScriptManager.RegisterStartupScript(this, GetType(), key, 
                string.Format(STARTUP_SCRIPT_CONTAINER, script), true);
        }
    }
}
