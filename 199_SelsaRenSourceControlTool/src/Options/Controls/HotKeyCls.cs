using System.Windows.Forms;

namespace SelsaRen.SourceControlTool.Options.Controls
{
    /// <summary>
    /// A key combination as the shortcut boxes show it, e.g. "Ctrl+Shift+K".
    /// </summary>
    public class HotKeyCls
    {
        public bool Ctrl { get; set; }
        public bool Alt { get; set; }
        public bool Shift { get; set; }
        public Keys Key { get; set; }

        public override string ToString()
        {
            string text = string.Empty;
            if (Ctrl)
                text += "Ctrl+";
            if (Shift)
                text += "Shift+";
            if (Alt)
                text += "Alt+";
            return text + Key;
        }
    }
}
