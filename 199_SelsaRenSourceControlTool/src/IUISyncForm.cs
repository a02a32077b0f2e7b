/*
 * Declares a modal sync dialog with a status bar, an icon and title, and an optional open-script
 * button that raises OpenScript with the script text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.SourceControlTool
{
    public delegate void OpenScriptHandler(string script);

    public interface IUISyncForm
    {
        bool ShowOpenScriptButton { get; set; }

        Icon Icon { get; set; }

        bool ShowIcon { get; set; }

        string Text { get; set; }
        
        void SetStatusBar(string database, string label = null);

        DialogResult ShowDialog(IWin32Window parent);

        event OpenScriptHandler OpenScript;
    }
}
