// The picture and shortcut text of an Object Explorer menu item. The items are named as the add-in's commands (as the
// menu file SsmsMenuConfig.xml names them); the shortcuts are the ones set in the search options.
using System.Drawing;
using SelsaRen.Search.Ssms.MenuItems;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    public static partial class SsmsManager
    {
        /// <summary>
        /// Commands not listed here get no image.
        /// </summary>
        private static Image GetImageForContextCommand(string commandName)
        {
            if (commandName == DatabaseObjectSearchMenu.COMMAND_NAME)
                return ResourcesHelper.ObjectSearchIcon;
            if (commandName == DatabaseTextSearchMenu.COMMAND_NAME)
                return ResourcesHelper.TextSearchIcon;
            return null;
        }

        /// <summary>
        /// The shortcut shown beside the item: the one set in the options while it is switched on, else none.
        /// </summary>
        private static string GetShortcutForContextCommandWithSP(string commandName)
        {
            var shortcuts = ApplicationOptions.Instance.Public.ShortcutOptionsPublic;
            if (commandName == DatabaseObjectSearchMenu.COMMAND_NAME)
                return shortcuts.ObjectSearchCheck ? shortcuts.ObjectSearchLetter : string.Empty;
            if (commandName == DatabaseTextSearchMenu.COMMAND_NAME)
                return shortcuts.TextSearchCheck ? shortcuts.TextSearchLetter : string.Empty;
            if (commandName == SmartRenameMenu.COMMAND_NAME)
                return shortcuts.SmartRenameCheck ? shortcuts.SmartRenameLetter : string.Empty;
            if (commandName == ViewDependenciesMenu.COMMAND_NAME)
                return shortcuts.VisualDepCheck ? shortcuts.VisualDepLetter : string.Empty;
            if (commandName == ExtendedPropertyEditorMenu.COMMAND_NAME)
                return shortcuts.EditExtendedCheck ? shortcuts.EditExtendedLetter : string.Empty;
            return string.Empty;
        }
    }
}
