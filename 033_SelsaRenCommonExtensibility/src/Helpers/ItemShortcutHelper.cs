/*
 * Parses shortcut text into key values and assigns keyboard shortcuts to IDE commands.
 * SetShorcutForCommand chooses between a dynamic shortcut on the parent item and direct EnvDTE
 * command bindings. When the shortcut is empty it calls ClearShortcutsFromCmd instead. ConvertKey
 * is a separate parser and shares no state with them.
 */
#region usings
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Shared;
#endregion

namespace SelsaRen.Common.Extensibility.Helpers
{
    public static class ItemShortcutHelper
    {
        #region Methods
        internal static object ConvertKey(string shortcut)
        {
            var key = shortcut;
            var convert = new System.Windows.Forms.KeysConverter();
            object retVal = null;

            // Three spellings are tried in order, each only if the previous gave null. Conversion
            // exceptions are swallowed, so text that fails all three yields null rather than an
            // error.
            try
            {
                retVal = convert.ConvertFrom(key);
            }
            catch
            { }

            if (null == retVal)
            {
                try
                {
                    // Upper-casing lets text such as "ctrl+k" be retried as "CTRL+K".
                    retVal = convert.ConvertFrom(key.ToUpper());
                }
                catch
                { }
                if (null == retVal)
                {
                    // The replacement works on the original text, not the upper-cased one, so only
                    // an exact "Ctrl" is rewritten to "Strg".
                    try { retVal = convert.ConvertFrom(key.Replace("Ctrl", "Strg")); }
                    catch { }
                }
            }
            return retVal;
        }
        internal static void ClearShortcutsFromCmd(EnvDTE.Command cmd)
        {
            object[] bindings = cmd.Bindings as object[];
            for (int i = 0; i < bindings.Length; i++)
            {
                cmd.Bindings = new object[] { };
            }
        }
        internal static void SetShorcutForCommand(bool isDynamicSubitem, Wrapper wrapper, Item item)
        {
            // Dynamic subitems in Visual Studio, or in any IDE whose Version is above 2014, get
            // their shortcut through the parent item. Every other case binds the item's command
            // directly.
            if (isDynamicSubitem && (wrapper.IDE == IDE.VS || wrapper.Version > 2014))
            {
                item.ParentItem.SetDynamicShortcut(item.Shortcut, item);
            }
            else
            {
                if (null != item.Command)
                {
                    if (string.IsNullOrEmpty(item.Shortcut))
                    {
                        ClearShortcutsFromCmd(item.Command);
                    }
                    else
                    {
                        try
                        {
                            // Bindings are "scope::keys" strings, and SSMS adds a second scope.
                            // For example, "Ctrl+Shift+K" becomes {"Global::Ctrl+Shift+K", "SQL
                            // Query Editor::Ctrl+Shift+K"}. Any exception from the assignment is
                            // swallowed.
                            if (wrapper.IDE == IDE.SSMS)
                            {
                                item.Command.Bindings = new object[] { "Global::" + item.Shortcut, "SQL Query Editor::" + item.Shortcut };
                            }
                            else
                            {
                                item.Command.Bindings = new object[] { "Global::" + item.Shortcut };
                            }
                        }
                        catch
                        { }
                    }
                }
            }
        }
        #endregion
    }
}
