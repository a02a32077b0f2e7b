/*
 * Stores a hot key as three modifier flags plus a Keys value and renders it as text such as
 * "Ctrl+Shift+F".
 */
using System.Windows.Forms;


namespace SelsaRen.Search
{
    public class HotKey
    {
        public bool Ctrl
        {
            get; set;
        }

        public bool Shift
        {
            get; set;
        }
        public bool Alt
        {
            get; set;
        }
        public Keys Key
        {
            get; set;
        }

        public override string ToString()
        {
            if (Key.ToString() != "ControlKey" && Key.ToString() != "ShiftKey" && Key.ToString() != "Menu")
            {
                // Only A–Z (65–90) and D0–D9 (48–57) produce text. Ctrl and Alt with Keys.D5 give
                // "Ctrl+Alt+D5". Any other key, including one with modifier bits set, gives an
                // empty string.
                if (((int) Key >= 65 && (int) Key <= 90) ||
                    ((int) Key >= 48 && (int) Key <= 57))
                    return (Ctrl ? "Ctrl+" : "") + (Shift ? "Shift+" : "") + (Alt ? "Alt+" : "") + Key.ToString();
                else return string.Empty;
            }
            else return string.Empty;
        }
    }
}
