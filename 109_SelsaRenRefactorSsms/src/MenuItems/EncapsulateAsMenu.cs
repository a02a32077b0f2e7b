/*
 * Builds the popup for encapsulating selected code as a view, table inline function, scalar inline
 * function or stored procedure. UpdateChildrenCommands deletes the children from a previous call
 * and creates the four child items with shortcut flags and texts read from the stored shortcut
 * options. It adds each to the hosting command bar and registers it in the shared menus
 * dictionary. ChildrenCommands exposes the live list, so callers see the current children.
 */
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SelsaRen.Refactor.Helpers;
using SelsaRen.Refactor.Profile;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    /// <summary>
    /// Popup menu for encapsulating code as view, function or procedure.
    /// </summary>
    public class EncapsulateAsMenu : AddInMenuItemBase
    {
        /// <summary>
        /// Rebuilt on every UpdateChildrenCommands call; the list object itself is kept and only
        /// cleared.
        /// </summary>
        private List<AddInMenuItemBase> childrenCommands = new List<AddInMenuItemBase>();

        public EncapsulateAsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {
            PopupMenu = true;
        }

        public override string ShortName
        {
            get { return "EncapsulateCodeAs"; }
        }

        public override string ButtonText
        {
            get { return "Encapsulate code as"; }
        }

        public override string ToolTip
        {
            get { return "Encapsulate code as"; }
        }

        public override int Bitmap
        {
            get { return 0; }
        }

        public override object[] Bindings
        {
            get { return null; }
        }

        public override void Exec()
        {

        }

        /// <returns>Bool indicating if button should be displayed</returns>
        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get { return "SelsaRen Refactor"; }
        }

        /// <summary>
        /// Gets Children commands
        /// </summary>
        public List<AddInMenuItemBase> ChildrenCommands
        {
            get { return childrenCommands; }
        }

        /// <summary>
        /// Checks whether the shortcut is free; clears it otherwise
        /// </summary>
        /// <param name="text">Variable keeping shortcut being validated</param>
        /// <returns>True if the shortcut is free</returns>
        private bool ReturnShortcuts(ref string text)
        {
            // A non-empty result from InvokeOptions for the text counts as the shortcut being
            // taken. The ref argument is then set to string.Empty, which the child items treat as
            // having no binding.
            if (RefactorManager.Instance.InvokeOptions(text).Length == 0)
                return true;
            text = string.Empty;
            return false;
        }


        /// <summary>
        /// Updates encapsulate commands in the menu.
        /// </summary>
        /// <param name="menus">Collection of menu items</param>
        /// <param name="progId">Programm Id</param>
        /// <param name="pluginCmdBar">Hosting command bar</param>
        public void UpdateChildrenCommands(Dictionary<string, AddInMenuItemBase> menus, string progId,
                                           CommandBar pluginCmdBar)
        {
            // Old children are deleted from the command bar before the list is cleared, so
            // repeated calls do not leave duplicate commands.
            foreach (AddInMenuItemBase menuItemBase in childrenCommands)
            {
                menuItemBase.DeleteCommand();
            }

            childrenCommands.Clear();

            // Default key combinations, each checked by ReturnShortcuts below.
            var proc = "Ctrl+Shift+Alt+Y";
            var scalar = "Ctrl+Shift+Alt+L";
            var table = "Ctrl+Shift+Alt+X";
            var view = "Ctrl+Shift+Alt+V";

            var sp = ReturnShortcuts(ref proc);
            var sc = ReturnShortcuts(ref scalar);
            var ta = ReturnShortcuts(ref table);
            var vi = ReturnShortcuts(ref view);

            // The flags and texts handed to the children are the ones read from
            // ApplicationOptions' public shortcut options, replacing the results of the checks
            // above.
            sp = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckStoredProcedure;
            sc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckScalarInline;
            ta = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckTableInline;
            vi = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckEncapsulateView;

            proc = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.StoredProcedure;
            scalar = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ScalarInline;
            table = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TableInline;
            view = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EncapsulateView;

            // Children are created in the order view, table inline, scalar inline, stored
            // procedure, and each is given this popup as its ParentPopup.
            EncapsulateAsViewMenu EncapsulateAsViewMenu = new EncapsulateAsViewMenu(ApplicationObject, AddInInstance, vi, view);
            EncapsulateAsViewMenu.ParentPopup = this;
            childrenCommands.Add(EncapsulateAsViewMenu);

            EncapsulateAsTableInlineFunctionMenu EncapsulateAsTableInlineFunctionMenu = new EncapsulateAsTableInlineFunctionMenu(ApplicationObject, AddInInstance, ta, table);
            EncapsulateAsTableInlineFunctionMenu.ParentPopup = this;
            childrenCommands.Add(EncapsulateAsTableInlineFunctionMenu);

            EncapsulateAsScalarInlineFunctionMenu EncapsulateAsScalarInlineFunctionMenu = new EncapsulateAsScalarInlineFunctionMenu(ApplicationObject, AddInInstance, sc, scalar);
            EncapsulateAsScalarInlineFunctionMenu.ParentPopup = this;
            childrenCommands.Add(EncapsulateAsScalarInlineFunctionMenu);

            // Each child's Bindings yields Global:: and SQL Query Editor:: entries only when its
            // flag is true and its text is non-empty.
            EncapsulateAsSPMenu EncapsulateAsSPMenu = new EncapsulateAsSPMenu(ApplicationObject, AddInInstance, sp, proc);
            EncapsulateAsSPMenu.ParentPopup = this;
            childrenCommands.Add(EncapsulateAsSPMenu);

            // Add menus and register commands
            foreach (AddInMenuItemBase menuItem in childrenCommands)
            {
                menuItem.AddCommand(pluginCmdBar, 1);
                // Dictionary.Add throws ArgumentException if a key for this progId-qualified name
                // is already present, so menus must not already hold any of the four names.
                menus.Add(StringUtility.Format("{0}.{1}", progId, menuItem.ShortName), menuItem);
            }

        }
    }
}
