using System.Windows.Forms;

namespace SelsaRen.Common.Metro
{
    /// <summary>
    /// Base of the Metro forms: a form in the Metro colours. SetTheme gives any control, and the
    /// controls inside it, the same colours.
    /// </summary>
    public class MetroBase : Form
    {
        public MetroBase()
        {
            BackColor = MetroColorScheme.Back;
            ForeColor = MetroColorScheme.Fore;
        }

        /// <summary>
        /// The help topic of the form.
        /// </summary>
        public string HelpTopicLink { get; set; }

        /// <summary>
        /// Shows the product help when the help button of the form is pressed; a form with its
        /// own topic overrides this.
        /// </summary>
        protected virtual void ShowHelpTopic()
        {
            ProductHelp.ShowHelp(string.Empty, GetFullHelpUrl());
        }

        /// <summary>
        /// The address of the form's help page; a form with its own page overrides this.
        /// </summary>
        protected virtual string GetFullHelpUrl()
        {
            return string.Empty;
        }

        public static void SetTheme(Control control)
        {
            if (control == null)
            {
                return;
            }

            control.BackColor = MetroColorScheme.Back;
            control.ForeColor = MetroColorScheme.Fore;
            foreach (Control child in control.Controls)
            {
                SetTheme(child);
            }
        }
    }
}
