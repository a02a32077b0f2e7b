/*
 * Converts shortcut text into Windows Forms key values and writes key bindings onto EnvDTE
 * commands. ConvertKey stands alone, while SetShorcutForCommand either hands a dynamic subitem's
 * shortcut to its parent item or, for an item with a command, clears the bindings or replaces them
 * with scoped binding strings.
 */
using EnvDTE;
using System;

namespace SelsaRen.Common.Extensibility.Helpers
{
    public static class ItemShortcutHelper
    {
        /// <summary>
        /// Tries up to three spellings of the text: as given, upper-cased, then with "Ctrl"
        /// replaced by "Strg". Each conversion failure is swallowed, so the result is a boxed Keys
        /// value from the first spelling that converts, or null if none do.
        /// </summary>
        internal static Object ConvertKey(string shortcut)
        {
            string shortcutString = shortcut;
            System.Windows.Forms.KeysConverter keysCon = new System.Windows.Forms.KeysConverter();
            object key = null;
            try
            {
                key = (System.Windows.Forms.Keys)keysCon.ConvertFrom(shortcutString);
            }
            catch
            {
            }
            if (key == null)
            {
                try
                {
                    key = (System.Windows.Forms.Keys)keysCon.ConvertFrom(shortcutString.ToUpper());
                }
                catch
                {
                }
                if (key == null)
                {
                    try
                    {
                        key = (System.Windows.Forms.Keys)keysCon.ConvertFrom(shortcutString.Replace("Ctrl", "Strg"));
                    }
                    catch
                    {
                    }
                }
            }
            return key;
        }

        internal static void ClearShortcutsFromCmd(Command cmd)
        {
            object[] cmdBindings = cmd.Bindings as object[];
            for (int i = 0; i < cmdBindings.Length; i++)
            {
                cmd.Bindings = new object[0];
            }
        }

        /// <summary>
        /// For a dynamic subitem under VS, or when the wrapper's version is above 2014, the
        /// shortcut goes to the parent item and the command bindings are left untouched. In every
        /// other case a null or empty shortcut clears the command's bindings, and any exception
        /// from assigning bindings is swallowed.
        /// </summary>
        internal static void SetShorcutForCommand(bool isDynamicSubitem, Wrapper wrapper, Item item)
        {
            if (isDynamicSubitem)
            {
                if (wrapper.IDE == Enums.IDE.VS || wrapper.Version > 2014)
                {
                    item.ParentItem.SetDynamicShortcut(item.Shortcut, item);
                    return;
                }
            }

            if (item.Command != null)
            {
                if (String.IsNullOrEmpty(item.Shortcut))
                {
                    ClearShortcutsFromCmd(item.Command);
                    return;
                }
                try
                {
                    switch (wrapper.IDE)
                    {
                        case Enums.IDE.SSMS:
                            // SSMS gets two entries for the same keys, one in the global scope and
                            // one in the "SQL Query Editor" scope, so the shortcut is bound in
                            // both scopes. For example, "Ctrl+K" becomes "Global::Ctrl+K" and "SQL
                            // Query Editor::Ctrl+K".
                            item.Command.Bindings = new object[] { "Global::" + item.Shortcut, "SQL Query Editor::" + item.Shortcut };
                            break;
                        default:
                            item.Command.Bindings = new object[] { "Global::" + item.Shortcut };
                            break;
                    }
                }
                catch { }
            }
        }
    }
}
