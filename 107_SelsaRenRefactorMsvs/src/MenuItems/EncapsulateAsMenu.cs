using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Refactor.Options;
using EnvDTE;
using EnvDTE80;
using Debug = System.Diagnostics.Debug;


namespace SelsaRen.Refactor.Msvs.MenuItems
{
    /// <summary>
    /// Encapsulate As menu class
    /// </summary>
    public class EncapsulateAsMenu : AddInMenuItemBase
    {
        /// <summary>
        /// This list holds the popup's children. UpdateChildrenCommands deletes and rebuilds it
        /// each time it runs.
        /// </summary>
        private List<AddInMenuItemBase> childrenCommands = new List<AddInMenuItemBase>();

        /// <summary>
        /// Constructor.
        /// Setting the image of the menu and setting subsequent popup menu.
        /// </summary>
        /// <param name="appObject">Current instance of Visual Studio</param>
        public EncapsulateAsMenu(DTE2 appObject, AddIn addinInstance)
            : base(appObject, addinInstance)
        {            
            CustomIcon = SelsaRen.Refactor.Properties.Graphics.Encapsulate;
            PopupMenu = true;
            m_addIn = addinInstance;
        }


        /// <summary>
        /// Gets the menu short name
        /// </summary>
        public override string ShortName
        {
            get { return "EncapsulateAs"; }
        }

        /// <summary>
        /// Gets the menu text
        /// </summary>
        public override string ButtonText
        {
            get { return "Encapsulate As"; }
        }

        /// <summary>
        /// Gets the menu status tool tip text
        /// </summary>
        public override string ToolTip
        {
            get { return "Encapsulate As TODO this better"; }
        }

        /// <summary>
        /// Gets the menu icon
        /// </summary>
        public override int Bitmap
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the menu item bindings
        /// </summary>
        public override object[] Bindings
        {
            get { return null; }
        }

        /// <summary>
        /// The popup itself performs no action; only its children do.
        /// </summary>
        public override void Exec()
        {
            
        }

        /// <summary>
        /// Gets the child commands of this popup menu
        /// </summary>
        public List<AddInMenuItemBase> ChildrenCommands
        {
            get { return childrenCommands; }
        }

        /// <summary>
        /// Sets the availability of shortcut command
        /// </summary>
        /// <param name="text">Shortcut command to be set available or none</param>
        /// <returns>Command available or not</returns>
        bool ReturnShortcuts(ref string text)
        {
            // An empty result from InvokeOptions means the shortcut text is not taken, so it is
            // kept. Otherwise the text is cleared and false is returned.
            if (RefactorManager.Instance.InvokeOptions(text).Length == 0) return true;
            text = string.Empty;
            return false;
        }

        public override bool DisplayCommand(UIHierarchyItem item)
        {
            return true;
        }

        public override string MenuName
        {
            get{ return "SelsaRen Refactor"; }
        }

        private EnvDTE.AddIn m_addIn;
        /// <summary>
        /// Updates childrens of this popup menu accourding to the user choices
        /// </summary>
        public void UpdateChildrenCommands(Dictionary<string, AddInMenuItemBase> menus, Microsoft.VisualStudio.CommandBars.CommandBar pluginCmdBar)
        {
            // Remove Popup childrens
            foreach (AddInMenuItemBase item in childrenCommands)
            {
                // Old commands are deleted before new ones are created, so rebuilding does not
                // leave duplicate command registrations behind.
                item.DeleteCommand();
            }
            childrenCommands.Clear();

            // Set availability initially
            string textSp = "Ctrl+Shift+Alt+Y";
            string textSi = "Ctrl+Shift+Alt+L";
            string textTi = "Ctrl+Shift+Alt+X";
            string textV = "Ctrl+Shift+Alt+V";

            // These results and texts are overwritten by the stored options just below, so the
            // values used come from the options alone.
            bool checkSp =  ReturnShortcuts(ref textSp);
            bool checkSi = ReturnShortcuts(ref textSi);
            bool checkTi = ReturnShortcuts(ref textTi);
            bool checkViews = ReturnShortcuts(ref textV);

            // Get user choices for the shortcut key availability
            // and shortcut key assignment
            checkSp = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckStoredProcedure;
            checkSi = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckScalarInline;
            checkTi = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckTableInline;
            checkViews = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.CheckEncapsulateView;

            textSp = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.StoredProcedure;
            textSi = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ScalarInline;
            textTi = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TableInline;
            textV = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EncapsulateView;

            // Children are added in this order: view, table inline function, scalar inline
            // function, stored procedure. AddCommand follows the same order.
            EncapsulateAsViewMenu encapsulateViews = new EncapsulateAsViewMenu(ApplicationObject, AddInInstance, checkViews, textV);
            encapsulateViews.ParentPopup = this;
            childrenCommands.Add(encapsulateViews);


            EncapsulateAsTableInlineFunctionMenu encapsulateTi = new EncapsulateAsTableInlineFunctionMenu(ApplicationObject, AddInInstance, checkTi, textTi);
            encapsulateTi.ParentPopup = this;
            childrenCommands.Add(encapsulateTi);

            EncapsulateAsScalarInlineFunctionMenu encapsulateSi = new EncapsulateAsScalarInlineFunctionMenu(ApplicationObject, AddInInstance, checkSi, textSi);
            encapsulateSi.ParentPopup = this;
            childrenCommands.Add(encapsulateSi);

            EncapsulateAsSPMenu encapsulateSp = new EncapsulateAsSPMenu(ApplicationObject, AddInInstance, checkSp, textSp);
            encapsulateSp.ParentPopup = this;
            childrenCommands.Add(encapsulateSp);

            // Add commands to the Popup Childrens for the MenuItem
            foreach (AddInMenuItemBase item in childrenCommands)
            {
                item.AddCommand(pluginCmdBar);
                // The key is ProgID plus ShortName. Dictionary.Add throws if the key is already
                // present, so entries from a previous rebuild must be removed from menus before
                // this runs.
                menus.Add(String.Format("{0}.{1}", m_addIn.ProgID, item.ShortName), item);
            }
                       
        }
    }
}
