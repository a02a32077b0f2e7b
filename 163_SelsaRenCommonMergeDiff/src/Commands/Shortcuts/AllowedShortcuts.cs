/*
 * Static table mapping key codes to display names for shortcut keys, with conversion between Keys
 * values and strings such as "Ctrl+Shift+F5". The static constructor fills the table once.
 * GetKeyFromString parses the modifiers by pattern and looks up the key name, and GetStringFromKey
 * builds the reverse string. Key codes missing from the table count as unavailable, and
 * GetKeyFromString turns them into Keys.None.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.Commands;

namespace SelsaRen.Common.MergeDiff.Commands.Shortcuts
{
    public static class AllowedShortcuts
    {
        #region Public static methods

        /// <summary>
        /// By default a key's name is its Keys.ToString() text. Digits use the bare digit, numpad
        /// keys a "Numpad_" prefix, and OEM keys their printed character.
        /// </summary>
        static AllowedShortcuts()
        {
            availableShortcuts = new Dictionary<int, string>();

            AddKey(Keys.Return);
            AddKey(Keys.Escape);
            AddKey(Keys.Space);
            AddKey(Keys.PageUp, Keys.PageUp.ToString());
            AddKey(Keys.PageDown, Keys.PageDown.ToString());
            AddKey(Keys.End);
            AddKey(Keys.Home);
            AddKey(Keys.Left);
            AddKey(Keys.Right);
            AddKey(Keys.Up);
            AddKey(Keys.Down);
            AddKey(Keys.Insert);
            AddKey(Keys.Delete);
            AddKey(Keys.Back);

            for (int i = 0; i < 10; i++)
            {
                // Example: i = 3 adds D3 as "3" and NumPad3 as "Numpad_3".
                AddKey((Keys)(Keys.D0 + i), i.ToString());
                AddKey((Keys)(Keys.NumPad0 + i),"Numpad_"+ i.ToString());
            }
                        
            AddKey(Keys.Add, "Numpad_" + Keys.Add.ToString());
            AddKey(Keys.Subtract, "Numpad_" + Keys.Subtract.ToString());
            AddKey(Keys.Decimal, "Numpad_" + Keys.Decimal.ToString());
            AddKey(Keys.Divide, "Numpad_" + Keys.Divide.ToString());
            AddKey(Keys.Multiply, "Numpad_" + Keys.Multiply.ToString());
            for (int i = 0; i < 26; i++)
            {
                // Letter codes are contiguous, so this adds A through Z.
                AddKey(Keys.A + i);
            }
            for (int i = 0; i < 23; i++)
            {
                // Adds F1 through F23.
                AddKey(Keys.F1 + i);
            }
            AddKey(Keys.OemBackslash, "\\");
            AddKey(Keys.OemCloseBrackets, "]");
            AddKey(Keys.OemOpenBrackets, "[");
            AddKey(Keys.Oemcomma, ",");
            AddKey(Keys.OemMinus, "-");

            AddKey(Keys.Oemplus, "+");
            AddKey(Keys.OemQuestion, "?");
            AddKey(Keys.OemQuotes, "\"");
            
            AddKey(Keys.OemSemicolon, ";");
            AddKey(Keys.Oemtilde, "~");
            AddKey(Keys.OemPeriod, ".");
        }
        
        public static Keys GetKeyFromString(string value)
        {
            // Modifiers must appear in the order Ctrl, Alt, Shift. The pattern always matches, so
            // an unknown key name gives Keys.None.
            Match match = Regex.Match(value, @"(Ctrl\+)?(Alt\+)?(Shift\+)?(.*)?");
            Keys key = Keys.None;
            if (match.Success)
            {
                if (match.Groups[1].Success)
                {
                    key |= Keys.Control;
                }
                if (match.Groups[2].Success)
                {
                    key |= Keys.Alt;
                }
                if (match.Groups[3].Success)
                {
                    key |= Keys.Shift;
                }
                if (match.Groups[4].Success)
                {
                    // The name must match exactly, including case. An unknown name yields the
                    // default pair whose Key is 0, which adds nothing. Example: "Ctrl+Numpad_5"
                    // gives Control | NumPad5.
                    key |= (Keys)availableShortcuts.FirstOrDefault((p) => { return p.Value.Equals(match.Groups[4].Value); }).Key;
                }
            }
            // Modifier bits are masked off before the check. So "Ctrl+" or an unknown name leaves
            // 0, which is not in the table, and the result is Keys.None.
            if (!IsAvailable((int)(key & ~Keys.Control & ~Keys.Alt & ~Keys.Shift)))
            {
                return Keys.None;
            }
            return key;
        }
        
        /// <summary>
        /// Modifiers are written in the order Ctrl, Alt, Shift, which GetKeyFromString can parse
        /// back. Example: Control | S gives "Ctrl+S". A base key missing from the table throws
        /// KeyNotFoundException.
        /// </summary>
        public static string GetStringFromKey(Keys key)
        {
            string result = string.Empty;
            if (key == Keys.None) { return result; }
            if ((key & Keys.Control) == Keys.Control)
            {
                result += "Ctrl+";
            }
            if ((key & Keys.Alt) == Keys.Alt)
            {
                result += "Alt+";
            }
            if ((key & Keys.Shift) == Keys.Shift)
            {
                result += "Shift+";
            }
            result += availableShortcuts[(int)(key & ~Keys.Control & ~Keys.Alt & ~Keys.Shift)];
            return result;
        }

        public static string GetValue(int keyValue)
        {
            // Unknown codes give an empty string instead of throwing.
            if (IsAvailable(keyValue)) { return availableShortcuts[keyValue]; }
            return string.Empty;
        }

        public static bool IsAvailable (int keyValue)
        {
            return availableShortcuts.ContainsKey(keyValue);
        }

        #endregion

        #region Private properties

        private static Dictionary<int, string> availableShortcuts;

        #endregion

        #region Private static methods

        /// <summary>
        /// Dictionary.Add throws on a repeated key code. In the static constructor that failure
        /// makes the whole type unusable.
        /// </summary>
        private static void AddKey(Keys key, string notation)
        {
            availableShortcuts.Add((int)key, notation);
        }

        private static void AddKey(Keys key)
        {
            AddKey(key, key.ToString());
        }

        #endregion
    }
}
