/*
 * Opens a help topic by name, using DefaultHelpUrl when no help location or an empty one is
 * passed, with no owner window.
 */
using System.Windows.Forms;

namespace SelsaRen.Common.Metro
{
    public static class ProductHelp
    {
        public static string DefaultHelpUrl { get; set; }

        public static void ShowHelp(string topicName = "", string helpUrl = "")
        {
            if (string.IsNullOrEmpty(helpUrl))
            {
                helpUrl = DefaultHelpUrl;
            }

            Help.ShowHelp(null, helpUrl, HelpNavigator.Topic, topicName);
        }
    }
}
