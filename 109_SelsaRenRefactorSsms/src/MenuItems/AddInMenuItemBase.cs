using System;
using System.Drawing;
using System.Windows.Forms;
using stdole;
using Microsoft.VisualStudio.CommandBars;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Common.Misc;

namespace SelsaRen.Refactor.Ssms.MenuItems
{
    /// <summary>
    /// Class represents single menu item for SSMS. Like the SSMS search add-in's copy (114), for this add-in's
    /// menus: the Refactor menu, its command names, and the position given.
    /// The Visual Studio Refactor add-in (107) compiles it too, with its own CommandTargetName.
    /// </summary>
    public abstract partial class AddInMenuItemBase
    {
        #region Constants

        /// <summary>
        /// This value is passed as the ID argument of every Commands.Item lookup, so the lookups
        /// are keyed on the command name.
        /// </summary>
        private const int UNKNOWN_CMD_ID = -1;
        /// <summary>
        /// These are host commands whose first existing binding reveals the scope name the host
        /// uses. The scope is the text before "::".
        /// </summary>
        private const string SHORTCUT_GLOBAL_EXAMPLE = "Edit.Copy";
        private const string SHORTCUT_EDITOR_EXAMPLE = "Query.Execute";

        #endregion

        #region Private fields

        private Command pluginCmd;
        private CommandBarPopup pluginCmdPopup;
        private DTE2 appObj;
        private AddIn addIn;
        private bool popupMenu = false;
        private bool separatorMenu = false;
        private Image customIcon;
        private AddInMenuItemBase parentPopup;

        #endregion
     
        #region Abstract properties
        /// <summary>
        /// Gets the short name
        /// </summary>
        /// <value>The short name</value>
        public abstract string ShortName { get; }

        /// <summary>
        /// Gets the button text
        /// </summary>
        /// <value>The button text</value>
        public abstract string ButtonText { get; }

        /// <summary>
        /// Gets the tooltip
        /// </summary>
        /// <value>The tooltip</value>
        public abstract string ToolTip { get; }

        /// <summary>
        /// Gets the bitmap
        /// </summary>
        /// <value>The bitmap.</value>
        public abstract int Bitmap { get; }

        /// <summary>
        /// Gets the bindings
        /// </summary>
        /// <value>The bindings</value>
        public abstract object[] Bindings { get; }
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Executes the actual menu item
        /// </summary>
        public abstract void Exec();

        /// <summary>
        /// Determines whether this instance can display the specified item
        /// </summary>
        public abstract bool DisplayCommand(UIHierarchyItem item);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddInMenuItemBase"/> class.
        /// </summary>
        /// <param name="appObject">The app object</param>
        /// <param name="addinInstance">The addin instance</param>
        protected AddInMenuItemBase(DTE2 appObject, AddIn addinInstance)
            : base()
        {
            appObj = appObject;
            addIn = addinInstance;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AddInMenuItemBase"/> class.
        /// </summary>
        protected AddInMenuItemBase()
        {
        }

        # endregion

        #region Properties

        /// <summary>
        /// Define if menu is popup menu
        /// </summary>
        internal bool PopupMenu
        {
            set { popupMenu = value; }
        }

        /// <summary>
        /// Define if menu is separator menu
        /// </summary>
        internal bool SeparatorMenu
        {
            get { return separatorMenu; }
            set { separatorMenu = value; }
        }

        /// <summary>
        /// Custom icon for popup menus
        /// </summary>
        internal Image CustomIcon
        {
            set { customIcon = value; }
        }

        /// <summary>
        /// Parent popup menu
        /// </summary>
        internal AddInMenuItemBase ParentPopup
        {
            set { parentPopup = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds the Command to the Visual Studio ide
        /// </summary>
        /// <param name="pluginCmdBar">The plugin cmd bar</param>
        public void AddCommand(CommandBar pluginCmdBar, int position = 1)
        {
            #region Register command to DTE
            try
            {
                // Skip command add for electives
                if (string.IsNullOrEmpty(MenuName))
                    return;

                //  NOTE: exception is thrown when command is already registered
                //  so before registering command should check if command already exists
                //  Funny thing about DTE.Commands.Item(), it doesn't return null if command
                //  not found, throw exception instead.

                // Workaround is to use try/catch blocks 
                Command command = null;
                try
                {
                    // Commands.Item throws rather than returning null when the name is unknown, so
                    // each lookup is wrapped. If both lookups succeed, the second result wins and
                    // only that command is deleted.
                    command = appObj.Commands.Item(FullName, UNKNOWN_CMD_ID);
                    // Delete previous command version
                }
                catch { }
                try
                {
                    // This looks up the same full name with all dots removed.
                    command = appObj.Commands.Item(FullName.Replace(".", ""), UNKNOWN_CMD_ID);
                    // Delete previous command version
                }
                catch { }            

                try
                {
                    // The old command is deleted before AddNamedCommand2, so that call does not
                    // meet an existing name.
                    if (command != null)
                        command.Delete();
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(StringUtility.Format("AddInMenuItemBase: Error deleting old command versions for command {0};", FullName), ex);
                }

                object[] contextGUIDS = new object[] { };
                
                try
                {
                    // Popup menus register no named command. They only get a CommandBarPopup
                    // further down.
                    if (!popupMenu)
                    {
                        // vsCommandStyle 2 is text only and 3 is picture and text. The picture
                        // style is used only when a custom icon is set.
                        int vsCommandStyleText = 2;

                        if (customIcon != null)
                        {
                            vsCommandStyleText = 3;
                        }

                        command = ((Commands2)appObj.Commands).AddNamedCommand2(addIn, ShortName, ButtonText,
                            ToolTip, true, 59, ref contextGUIDS,
                            (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled,
                            vsCommandStyleText, vsCommandControlType.vsCommandControlTypeButton);
                    }
                }
                catch (Exception)
                {
                    // If the add fails, the existing command with this name is reused. If that
                    // lookup also throws, the outer catch handles it.
                    command = appObj.Commands.Item(FullName, UNKNOWN_CMD_ID);
                }

                if (pluginCmdBar == null)
                {
                    MessageBox.Show(StringUtility.Format("Cannot get the {0} menubar", MenuName));
                }
                else
                {
                    pluginCmd = command;
                    // Set custom keyboard shortcut
                    if ((pluginCmd != null) && (Bindings != null))
                    {
                        // The bindings are first tried exactly as given. Only when the host
                        // rejects them are they retried with scope names read from the host's own
                        // commands.
                        if (!SetCommandBindings())
                        {
                            string globalScope = "";
                            string sqlEditorScope = "";
                            if (GetLocalizedScope(out globalScope, out sqlEditorScope))
                                SetBindingForLocalized(globalScope, sqlEditorScope);
                        }
                    }

                    // Controls are placed only for the "SelsaRen Search" menu. Other menu names
                    // register just the command and its bindings.
                    if (MenuName == "SelsaRen Refactor")
                    {
                        CommandBar commandBar = pluginCmdBar;

                        if (popupMenu)
                        {
                            // The popup is inserted at the given position as a temporary control.
                            pluginCmdPopup = (CommandBarPopup)commandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, position, true);

                            pluginCmdPopup.CommandBar.Name = FullName;
                            pluginCmdPopup.Caption = ButtonText;
                            if (separatorMenu == true)
                            {
                                pluginCmdPopup.BeginGroup = true;
                            }
                        }
                        else if (parentPopup != null && parentPopup.pluginCmdPopup != null)
                        {
                            CommandBarButton btn = null;
                            btn = pluginCmd.AddControl(parentPopup.pluginCmdPopup.CommandBar, position) as CommandBarButton;
                            if (btn != null)
                            {
                                if (separatorMenu == true)
                                {
                                    btn.BeginGroup = true;
                                }
                                if (customIcon != null)
                                {
                                    btn.Style = MsoButtonStyle.msoButtonIconAndCaption;
                                    SetControlPictureWithMask(btn, customIcon);
                                }
                            }

                        }
                        else if (pluginCmd != null && commandBar != null)
                        {
                            CommandBarButton btn = null;

                            if (!ShouldPositionAtEnd)
                            {
                                // Items inserted at the same position appear above items added
                                // earlier.
                                btn = pluginCmd.AddControl(pluginCmdBar, position) as CommandBarButton;
                            }
                            else
                            {
                                // Count - 1 places the button just before the last existing
                                // control. For example, with 5 controls it goes at position 4.
                                btn = pluginCmd.AddControl(pluginCmdBar, pluginCmdBar.Controls.Count - 1) as CommandBarButton;
                            }

                            if (btn != null)
                            {
                                if (separatorMenu == true)
                                {
                                    btn.BeginGroup = true;
                                }
                                if (customIcon != null)
                                {
                                    btn.Style = MsoButtonStyle.msoButtonIconAndCaption;
                                    SetControlPictureWithMask(btn, customIcon);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // This is matched on the exact message text. Any other message is shown to the
                // user and logged.
                if (ex.Message == "A Command with that name already exists.")
                {
                    DeleteCommand();
                }
                else
                {
                    MessageBox.Show(StringUtility.Format("Problem registering {0} command: {1}", FullName, ex.Message));
                    LogHelper.LogException(StringUtility.Format("MenuItems: Problem registering {0} command;", FullName), ex);
                }
            }
            #endregion
        }

        /// <summary>
        /// Sets the localized bindings with correct scopes for localized SSMS
        /// </summary>
        private bool SetBindingForLocalized(string globalScope, string sqlEditorScope)
        {
            bool res = false;
            try
            {
                // Bindings[0] must be the global binding and Bindings[1] the editor binding. If
                // there are fewer entries, the exception is caught and false is returned.
                string startGlobal = (Bindings[0]).ToString();
                string startEditor = (Bindings[1]).ToString();

                string modifiedGlobal = (Bindings[0]).ToString();
                string modifiedEditor = (Bindings[1]).ToString();
                if (modifiedGlobal.Contains("Global::"))
                {
                    // For example, with a scope "X", "Global::Ctrl+Alt+F" becomes "X::Ctrl+Alt+F".
                    // Only these two prefixes are rewritten.
                    modifiedGlobal = modifiedGlobal.Replace("Global::", globalScope.Trim() + "::");
                }

                if (modifiedEditor.Contains("SQL Query Editor::"))
                {
                    modifiedEditor = modifiedEditor.Replace("SQL Query Editor::", sqlEditorScope.Trim() + "::");
                }

                // The bindings are reassigned only when a prefix was actually replaced.
                if ((modifiedGlobal != startGlobal) || (modifiedEditor != startEditor))
                {
                    LogHelper.LogInformation("Start bindings :" + startGlobal + "   " + startEditor);
                    LogHelper.LogInformation("Modified bindings :" + modifiedGlobal + "   " + modifiedEditor);

                    Bindings[0] = modifiedGlobal;
                    Bindings[1] = modifiedEditor;
                    pluginCmd.Bindings = Bindings;
                    res = true;
                }
            }
            catch
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Gets the localized scope keywords
        /// </summary>
        private bool GetLocalizedScope(out string globalScope, out string sqlEditorScope)
        {
            globalScope = "";
            sqlEditorScope = "";

            try
            {
                Command cmd = appObj.Commands.Item(SHORTCUT_GLOBAL_EXAMPLE, UNKNOWN_CMD_ID);

                object[] bindings = (object[])cmd.Bindings;
                string currentBinding = (string)bindings[0];
                // Any failure, such as a missing command or no bindings, ends in the catch and
                // returns false.
                globalScope = currentBinding.Substring(0, StringUtility.IndexOf(currentBinding, "::"));

                cmd = appObj.Commands.Item(SHORTCUT_EDITOR_EXAMPLE, UNKNOWN_CMD_ID);

                bindings = (object[])cmd.Bindings;
                currentBinding = (string)bindings[0];
                sqlEditorScope = currentBinding.Substring(0, StringUtility.IndexOf(currentBinding, "::"));

                // An empty scope counts as not found, so the localized retry is skipped.
                if (string.IsNullOrEmpty(globalScope) || string.IsNullOrEmpty(sqlEditorScope))
                {
                    LogHelper.LogInformation("Localized scopes not found");

                    return false;
                }
                else
                {
                    LogHelper.LogInformation("Localized scopes found - Global scope: " + globalScope + " , Editor scope: " + sqlEditorScope);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the Visual studio bindings for this menu item
        /// </summary>
        /// <returns>True if successfully binded, otherwise false</returns>
        private bool SetCommandBindings()
        {
            bool res = true;
            try
            {
                // The host throws when it rejects a binding, and that is reported here as false.
                pluginCmd.Bindings = Bindings;
            }
            catch
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Deletes plugin command from controls
        /// </summary>
        public void DeleteCommand()
        {
            try
            {
                if (this.pluginCmd != null)
                {
                    // The command takes precedence. The popup is deleted only when there is no
                    // command, and any errors are swallowed.
                    pluginCmd.Delete();
                }
                else if (pluginCmdPopup != null)
                {
                    pluginCmdPopup.Delete(null);
                };
            }
            catch
            { }
        }
        #endregion
        /// <summary>
        /// Gets the unique name of the Command.
        /// </summary>
        /// <value>The full name</value>
        public string FullName
        {
            get
            {
                // This name is the key for the lookups in AddCommand and also names the popup's
                // command bar.
                return CommandTargetName + "." + ShortName;
            }
        }

        /// <summary>
        /// Gets the application object.
        /// </summary>
        /// <value>The application object</value>
        public DTE2 ApplicationObject
        {
            get { return appObj; }
        }

        /// <summary>
        /// Gets the add in instance.
        /// </summary>
        /// <value>The add in instance.</value>
        public AddIn AddInInstance
        {
            get { return addIn; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance should position at end.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance should position at end; otherwise, <c>false</c>.
        /// </value>
        public virtual bool ShouldPositionAtEnd
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the name of the menu.
        /// </summary>
        /// <value>The name of the menu.</value>
        public virtual string MenuName
        {
            get { return "Item"; }
        }

        #region Common Dialog-Based helper methods

        /// <summary>
        /// Retrieves an alpha-based image mask from the image
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="smooth">if set to <c>true</c> [smooth].</param>
        /// <returns></returns>
        public static System.Drawing.Image GetAlphaMask(System.Drawing.Image image, bool smooth)
        {
            // The colors are read from one copy and written to the other.
            Bitmap bitmap = new Bitmap(image);
            Bitmap mask = new Bitmap(image);

            for (int y = 0; (y < mask.Height); y++)
            {
                for (int x = 0; (x < mask.Width); x++)
                {
                    if (smooth == false)
                    {
                        // Convert to pure black/white mask
                        if ((mask.GetPixel(x, y) == Color.Transparent)
                            || (mask.GetPixel(x, y).Name == "0"))
                        {
                            // Transparent pixel - set white background
                            bitmap.SetPixel(x, y, Color.White);
                        }
                        else
                        {
                            // Non-transparent pixel - set black background
                            bitmap.SetPixel(x, y, Color.Black);
                        }
                    }
                    else
                    {
                        // Convert to grayscale mask with smoothing
                        int value = (255 - mask.GetPixel(x, y).A);

                        // For example, alpha 255 gives 0 (black), alpha 0 gives 255 (white) and
                        // alpha 128 gives 127. The mask pixel itself is always opaque.
                        bitmap.SetPixel(x, y, Color.FromArgb(255, value, value, value));
                    }
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Sets an image as the current button's picture, and creates a
        /// mask for it so it appears as a button on the control bar properly.
        /// SSMS buttons are slightly different than Visual Studio's. This
        /// version removes the grey background so it appears seamless.
        /// </summary>
        /// <param name="button">The button.</param>
        /// <param name="image">The image.</param>
        public static void SetControlPictureWithMask(_CommandBarButton button,
            System.Drawing.Image image)
        {
            button.Picture = CreatePictureDisp(ConvertImage(image));
            // The mask is always built with smoothing, from the source image's alpha rather than
            // from the white-backed picture.
            button.Mask = CreatePictureDisp(GetAlphaMask(image, true));
        }

        /// <summary>
        /// Converts any images to have white (255, 255, 255) backgrounds.
        /// </summary>
        /// <param name="src">The source image.</param>
        /// <returns></returns>
        private static Bitmap ConvertImage(System.Drawing.Image src)
        {
            // The white fill makes transparent areas of the source white, and the image is drawn
            // without scaling. The caller owns the returned bitmap.
            Bitmap img2 = new Bitmap(src.Width, src.Height);
            using (Graphics g = Graphics.FromImage(img2))
            {
                g.FillRectangle(Brushes.White, 0, 0, img2.Width, img2.Height);
                g.DrawImageUnscaled(src, 0, 0);
            }
            return img2;
        }

        /// <summary>
        /// Create a COM IPictureDisp object to be used by the CommandBarButton's
        /// .Picture and .Mask properties.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns></returns>
        protected static StdPicture CreatePictureDisp(System.Drawing.Image image)
        {
            return (stdole.StdPicture)
                ImageConverter.GetIPictureDispFromImage(image);
        }

        #endregion
    }
}
