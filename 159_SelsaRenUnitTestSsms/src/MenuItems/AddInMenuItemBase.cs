/*
 * Base for every add-in menu entry. Subclasses supply the names, caption, tooltip, key bindings
 * and target menu, and this class turns them into a DTE named command plus a command-bar button.
 * AddCommand and UpdateShortcut both lead into AddCommandWithIndex. That method deletes any
 * existing command of the same full name, registers a new one, applies Bindings, and places a
 * button either on the add-in's own menu (MENU_ID) or on the command bar named by MenuName. The
 * command, the button and the last target menu are kept in fields, so a later shortcut change can
 * rebuild the button at its old index and restore its enabled state. Icons are redrawn onto a
 * 16x16 bitmap with a fixed transparency key before they are handed to the button as an OLE
 * picture.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.UI;
using SelsaRen.UnitTest.Utility;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using stdole;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public abstract class AddInMenuItemBase
    {
        #region Fields

        /// <summary>
        /// Command registered by the last AddCommandWithIndex call; DeleteCommand removes it from
        /// the environment.
        /// </summary>
        private Command m_pluginCmd;
        private readonly DTE2 m_appObj;
        private readonly Object m_addIn;
        private bool m_popupMenu;
        private bool m_separatorMenu;
        private Image m_customIcon;
        /// <summary>
        /// Bar passed to the last AddCommandWithIndex; UpdateShortcut only rebuilds the button when
        /// this is set, that is, after the item has been added once.
        /// </summary>
        protected CommandBar m_lastMenu;
        /// <summary>
        /// Button created for the command; it stays null until the command is placed, or when
        /// AddControl returns something that is not a CommandBarButton.
        /// </summary>
        private CommandBarButton m_button;
        /// <summary>
        /// Text form of the current shortcut; subclasses can build their Bindings from it through
        /// Shortcut.
        /// </summary>
        private string m_shortcutText;

        #endregion

        #region Constants

        /// <summary>
        /// Passed as the ID argument of Commands.Item, and returned by ButtonIndex when no button
        /// exists.
        /// </summary>
        private const int UNKNOWN_CMD_ID = -1;
        /// <summary>
        /// Name of the add-in's own menu. When MenuName equals it, AddCommandWithIndex places the
        /// button on the bar it was given instead of looking up a bar by name.
        /// </summary>
        internal const string MENU_ID = "SelsaRen Unit Test";

        #endregion

        #region Abstract members

        public abstract string ShortName { get; }
        public abstract string ButtonText { get; }
        public abstract string ToolTip { get; }
        public abstract int Bitmap { get; }
        public abstract object[] Bindings { get; }
        public abstract void Exec();
        public abstract bool DisplayCommand(UIHierarchyItem item);

        #endregion

        #region Class properties

        /// <summary>
        /// Position of the button on its bar, or -1 before a button exists; UpdateShortcut uses it
        /// to put the rebuilt button back in place.
        /// </summary>
        protected int ButtonIndex
        {
            get
            {
                if (m_button == null)
                    return UNKNOWN_CMD_ID;
                return m_button.Index;
            }
        }

        /// <summary>
        /// Reports true and ignores writes when there is no button, so UpdateShortcut can save and
        /// restore the state even when placement failed.
        /// </summary>
        protected bool ButtonEnabled
        {
            get
            {
                if (m_button == null)
                    return true;
                return m_button.Enabled;
            }
            set
            {
                if (m_button == null)
                    return;
                m_button.Enabled = value;
            }
        }

        public string Shortcut
        {
            get
            {
                return m_shortcutText;
            }
            protected set
            {
                m_shortcutText = value;
            }
        }

        #endregion

        #region Constructor

        protected AddInMenuItemBase(DTE2 appObject, object addInInstance)
        {
            m_appObj = appObject;
            m_addIn = addInInstance;
        }

        protected AddInMenuItemBase()
        {
        }

        #endregion

        #region Public members

        /// <summary>
        /// Fully qualified command name built from ShortName; AddCommandWithIndex uses it to find
        /// and delete an earlier registration of the same command.
        /// </summary>
        public string FullName
        {
            get
            {
                return SsmsCommandTarget.AddNamespaceToName(ShortName);
            }
        }

        /// <summary>
        /// When true, AddCommandWithIndex does not call AddNamedCommand2 for this item.
        /// </summary>
        internal bool PopupMenu
        {
            get
            {
                return m_popupMenu;
            }
            set
            {
                m_popupMenu = value;
            }
        }

        /// <summary>
        /// Only the main-menu branch of AddCommandWithIndex reads this; there it sets BeginGroup on
        /// the button, so the button starts a new group.
        /// </summary>
        internal bool SeparatorMenu
        {
            get
            {
                return m_separatorMenu;
            }
            set
            {
                m_separatorMenu = value;
            }
        }

        internal Image CustomIcon
        {
            get
            {
                return m_customIcon;
            }
            set
            {
                m_customIcon = value;
            }
        }

        internal AddInMenuItemBase ParentPopup { get; set; }

        /// <summary>
        /// The default position of 0 is raised to 1 inside AddCommandWithIndex; isContext only
        /// matters for items placed at the end of the main menu.
        /// </summary>
        public void AddCommand(CommandBar addInMenu, int position = 0, bool isContext = false)
        {
            AddCommandWithIndex(addInMenu, position, isContext);
        }

        /// <summary>
        /// Failures from the environment are logged instead of thrown, so the caller carries on.
        /// </summary>
        public void DeleteCommand()
        {
            try
            {
                if (m_pluginCmd != null)
                    m_pluginCmd.Delete();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in DeleteCommand.", ex);
            }
        }

        /// <summary>
        /// Rebuilds the command so new Bindings take effect. It stores the shortcut text and then,
        /// if the item was added before, records the button's index and enabled state, deletes the
        /// command, re-adds it at that index and restores the enabled state. Example: a disabled
        /// button at index 4 comes back at index 4, still disabled. An unknown index of -1 is
        /// raised to 1. Before any AddCommand call, only the text changes.
        /// </summary>
        public void UpdateShortcut(ShortcutDefinition shortcut)
        {
            // Concatenating with an empty string turns a null shortcut into an empty string
            // instead of null.
            m_shortcutText = string.Empty + shortcut;
            if (m_lastMenu != null)
            {
                int index = ButtonIndex;
                bool enabled = ButtonEnabled;
                DeleteCommand();
                AddCommandWithIndex(m_lastMenu, index);
                ButtonEnabled = enabled;
            }
        }

        /// <summary>
        /// Used for bars other than the main add-in menu. With ShouldPositionAtEnd the control goes
        /// at Controls.Count - 1, for example index 5 on a bar with 6 controls; otherwise it goes
        /// at the given position. Only the picture is applied here.
        /// </summary>
        private void AddCommandToMenu(CommandBar barToAddTo, int position)
        {
            m_button = null;
            if (!ShouldPositionAtEnd)
            {
                if (m_pluginCmd != null) m_button = m_pluginCmd.AddControl(barToAddTo, position) as CommandBarButton;
            }
            else
            {
                if (m_pluginCmd != null)
                    m_button = m_pluginCmd.AddControl(barToAddTo, barToAddTo.Controls.Count - 1) as CommandBarButton;
            }

            if (m_button != null)
            {
                if (m_customIcon != null)
                {
                    SetControlPicture(m_button, m_customIcon);
                }
            }
        }

        /// <summary>
        /// Order matters here. An existing command with the same FullName is deleted first, then
        /// AddNamedCommand2 creates a new one, and Bindings are applied before the button is added.
        /// When MenuName is null or empty nothing is registered, but the menu is still remembered
        /// for UpdateShortcut.
        /// </summary>
        protected void AddCommandWithIndex(CommandBar addInMenu, int position, bool isContext = false)
        {
            m_lastMenu = addInMenu;
            // Positions below 1 become 1; for example, both 0 and -1 map to 1.
            int pos = (position < 1) ? 1 : position;

            try
            {
                if (string.IsNullOrEmpty(MenuName))
                {
                    return;
                }
                Command command = null;
                try
                {
                    // When the command is not registered, Item throws; the empty catch treats that
                    // as nothing to delete.
                    command = m_appObj.Commands.Item(FullName, UNKNOWN_CMD_ID);
                    command.Delete();
                }
                catch
                {
                }

                var contexts = new object[0];

                try
                {
                    if (!m_popupMenu)
                        command = ((Commands2)m_appObj.Commands).AddNamedCommand2((AddIn)m_addIn, ShortName, ButtonText,
                            ToolTip, true, 0, ref contexts,
                            3,
                            CustomIcon != null ? 3 : 2, vsCommandControlType.vsCommandControlTypeButton);
                }
                catch (Exception)
                {
                    // If creation throws, the code falls back to whatever command is registered
                    // under FullName. This lookup has no guard of its own, so its failure reaches
                    // the outer catch.
                    command = m_appObj.Commands.Item(FullName, UNKNOWN_CMD_ID);
                }
                m_pluginCmd = command;

                if (m_pluginCmd != null && Bindings != null)
                {
                    m_pluginCmd.Bindings = Bindings;
                }

                // Add the command to the main menu?
                if (MENU_ID.Equals(MenuName))
                {
                    m_button = null;
                    if (!ShouldPositionAtEnd)
                    {
                        // Without at-end placement, the button goes to index 1 whatever position
                        // was asked for.
                        if (m_pluginCmd != null)
                            m_button = m_pluginCmd.AddControl(addInMenu, 1) as CommandBarButton;
                    }
                    else
                    {
                        if (m_pluginCmd != null)
                        {
                            // At-end placement on the main menu. When the bar has controls and pos
                            // is below their count, a normal item goes after the last control
                            // (Count + 1) and a context item goes at pos; otherwise the button
                            // goes first. Example: with 5 controls and pos 2 the index is 6, or 2
                            // when isContext; with 0 controls, or pos 5 of 5, the index is 1.
                            if (addInMenu.Controls.Count > 0 && pos < addInMenu.Controls.Count)
                            {
                                int index = addInMenu.Controls.Count + 1;
                                if (isContext)
                                    index = pos;
                                m_button = m_pluginCmd.AddControl(addInMenu, index) as CommandBarButton;
                            }
                            else
                                m_button = m_pluginCmd.AddControl(addInMenu, 1) as CommandBarButton;
                        }
                    }
                    if (m_button != null)
                    {
                        if (m_separatorMenu)
                            m_button.BeginGroup = true;
                        if (m_customIcon != null)
                        {
                            // The icon-and-caption style is set only when a custom icon exists, so
                            // the picture shows next to the text.
                            m_button.Style = MsoButtonStyle.msoButtonIconAndCaption;
                            SetControlPicture(m_button, m_customIcon);
                        }
                    }
                }
                else
                {
                    // Other menus are found by name among the environment's command bars; if none
                    // is returned, the item is not placed.
                    var commandBar = ((CommandBars)m_appObj.CommandBars)[MenuName];
                    if (commandBar != null) AddCommandToMenu(commandBar, pos);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown. When the inner error says the name already
                // exists, the command held in m_pluginCmd is deleted; otherwise a second log entry
                // naming the command is written.
                LogHelper.LogException("Error in AddCommand {0}", ex);
                // "A Command with that name already exists.", then delete command
                if (ex.InnerException != null && ex.InnerException.Message == "A Command with that name already exists.")
                {
                    DeleteCommand();
                }
                else
                {
                    LogHelper.LogException(StringUtility.Format("MenuItems: Problem registering {0} command: {1}",
                        FullName, ex.Message), ex);
                }
            }
        }

        /// <summary>
        /// Changes only the visible caption of an existing button and has no effect before the
        /// button is created.
        /// </summary>
        protected void SetButtonText(string buttonText)
        {
            if (m_button != null)
                m_button.Caption = buttonText;
        }

        /// <summary>
        /// Calls a public instance method named GetCommand on the add-in object through reflection,
        /// and returns null if that method is absent or does not return a Command.
        /// </summary>
        private Command GetCommand(string cmdName)
        {
            Command command = null;
            var adInType = m_addIn.GetType();
            MethodInfo getCommandInfo = adInType.GetMethod("GetCommand", BindingFlags.Public | BindingFlags.Instance);
            if (getCommandInfo != null)
                command = getCommandInfo.Invoke(m_addIn, new object[] { cmdName }) as Command;
            return command;
        }

        /// <summary>
        /// Sets the command's bindings to an empty array when it currently has any.
        /// </summary>
        private void ClearShortcutsFromCmd(Command cmd)
        {
            // Remove any shortcuts                                     
            var currentCmdBindings = cmd.Bindings as Object[];
            for (int j = 0; j < currentCmdBindings.Length; j++)
                cmd.Bindings = new object[] { };
        }

        #endregion

        #region Virtual members

        /// <summary>
        /// When true, buttons go after the existing controls instead of at the given position; see
        /// AddCommandWithIndex and AddCommandToMenu.
        /// </summary>
        public virtual bool ShouldPositionAtEnd
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// By default the target is the bar named "Item"; an empty value stops registration.
        /// </summary>
        public virtual string MenuName
        {
            get
            {
                return "Item";
            }
        }

        public virtual bool Checked
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Image helper functions

        private static StdPicture CreatePictureDisp(Image image)
        {
            return (StdPicture)ImageConverter.GetIPictureDispFromImage(image);
        }

        /// <summary>
        /// Redraws the image onto a 16x16 canvas where the guessed background becomes a fixed key
        /// color, then makes that key transparent before converting the result to an OLE picture.
        /// </summary>
        private static void SetControlPicture(_CommandBarButton button, Image image)
        {
            Color transparentColor = Color.FromArgb(236, 233, 216);
            var bitmap = PrepareImage(image, transparentColor);
            bitmap.MakeTransparent(transparentColor);
            button.Picture = CreatePictureDisp(bitmap);
        }

        /// <summary>
        /// Sources smaller than 16x16 are padded with the background color, and larger ones are
        /// cropped, not scaled. Example: a 12x12 icon leaves columns and rows 12 to 15 transparent.
        /// </summary>
        private static Bitmap PrepareImage(Image image, Color transparentColor)
        {
            var originalBitmap = new Bitmap(image);
            var scaledBitmap = new Bitmap(16, 16, PixelFormat.Format32bppArgb);

            var oldTransparentColor = GuessTransparentColor(originalBitmap);

            for (var x = 0; x < scaledBitmap.Width; x++)
            {
                for (var y = 0; y < scaledBitmap.Height; y++)
                {
                    var oldColor = oldTransparentColor;
                    if (x < originalBitmap.Width && y < originalBitmap.Height)
                        oldColor = originalBitmap.GetPixel(x, y);

                    var newColor = oldColor == oldTransparentColor
                       ? transparentColor
                       : oldColor;

                    scaledBitmap.SetPixel(x, y, newColor);
                }
            }

            return scaledBitmap;
        }

        /// <summary>
        /// Compares the corners in pairs (top-left with top-right, top-right with bottom-left,
        /// bottom-left with bottom-right) and returns the color of the first matching pair; with no
        /// match, the bottom-right color is used.
        /// </summary>
        private static Color GuessTransparentColor(Bitmap bitmap)
        {
            Color color1 = bitmap.GetPixel(0, 0);
            Color color2 = bitmap.GetPixel(bitmap.Width - 1, 0);
            Color color3 = bitmap.GetPixel(0, bitmap.Height - 1);
            Color color4 = bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1);
            if (color1 == color2)
                return color1;
            if (color2 == color3)
                return color2;
            if (color3 == color4)
                return color3;
            return color4;
        }

        /// <summary>
        /// Unlike SetControlPicture, this converts the image as it is, without resizing or a
        /// transparency key; a null button throws ArgumentNullException.
        /// </summary>
        public static void SetControlPictureWithMask(_CommandBarButton button, Image image)
        {
            if (button == null)
            {
                throw new ArgumentNullException("button");
            }
            button.Picture = CreatePictureDisp(image);
        }

        #endregion
    }
}
