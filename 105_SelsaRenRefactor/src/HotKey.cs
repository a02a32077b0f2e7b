using System.Windows.Forms;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// The class representing the HotKey
    /// </summary>
    public class HotKey
    {
        #region EVENT HANDLERS
        /// <summary>
        /// Overriding of the ToString() function
        ///  Function that returns the combination of the HotKey as string
        /// (i.e. SHIFT+ALT+F ....)
        /// </summary>
        /// <returns>String representing the HotKey</returns>
        public override string ToString()
        {
            // A bare modifier key (Ctrl, Shift or Alt pressed alone, named ControlKey, ShiftKey
            // and Menu) is not a complete shortcut, so it gives an empty string.
            if (Key.ToString() != "ControlKey" && Key.ToString() != "ShiftKey" && Key.ToString() != "Menu")
            {
                // Only letters A-Z and digits 0-9 form a shortcut; F-keys and other keys give an
                // empty string. Example: Ctrl, Shift and Keys.F give "Ctrl+Shift+F"; Keys.D1 gives
                // "Ctrl+D1".
                if ((Key >= Keys.A && Key <= Keys.Z) || (Key >= Keys.D0 && Key <= Keys.D9))
                {
                    return (Ctrl ? "Ctrl+" : "") + (Shift ? "Shift+" : "") + (Alt ? "Alt+" : "") + Key.ToString();
                }
                return string.Empty;
            }
            return string.Empty;
        }
        #endregion EVENT HANDLERS

        #region FIELDS AND PROPERTIES
        /// <summary>
        /// Get/Set is the CTRL key pressed in the key combination
        /// </summary>
        public bool Ctrl { get; set; }

        /// <summary>
        /// Get/Set is the SHIFT key pressed in the key combination
        /// </summary>
        public bool Shift { get; set; }

        /// <summary>
        /// Get/Set is the ALT key pressed in the key combination
        /// </summary>
        public bool Alt { get; set; }

        /// <summary>
        /// Get/Set the key that is pressed in combination with 
        ///  the above keys (CTRL/SHIFT/ALT)
        /// </summary>
        public Keys Key { get; set; }
        #endregion FIELDS AND PROPERTIES
    }
}
