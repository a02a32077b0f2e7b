/*
 * Opens the main help address from the shared link settings, with the given control as its parent.
 */
namespace SelsaRen.Audit.UI.Shared.Classes
{
    using System.Windows.Forms;
    using Properties;

    public static class HelpHandling
    {
        #region Methods

        public static void ShowHelpTopic(Control parent)
        {
            Help.ShowHelp(parent, HelpLinks.MainHelpURL);
        }

        #endregion //Methods. 
    }
}
