/*
 * Base class for the add-in's menu entries: a subclass supplies the name, caption, tooltip,
 * bindings and target menu through abstract and virtual members, and AddCommandWithIndex turns
 * them into an EnvDTE Command plus a CommandBarButton. Registration first deletes any command
 * already stored under FullName, then creates it again with AddNamedCommand2, and looks the
 * existing one up if creation throws. The command is kept in m_pluginCmd and its control in
 * m_button, which DeleteCommand, SetButtonText, ButtonIndex and ButtonEnabled use, so those only
 * take effect after registration. Icons are redrawn into a 16 by 16 bitmap whose guessed
 * background is made transparent before they are set on the button.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Utility;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using stdole;

namespace SelsaRen.UnitTest.Ssms.MenuItems
{
    public abstract class AddInMenuItemBase
    {
        /// <summary>
        /// Name of the add-in's own menu. Entries whose MenuName equals it go through the dedicated
        /// placement branch in AddCommandWithIndex, and any other menu name is looked up in the DTE
        /// CommandBars collection.
        /// </summary>
        internal const string MENU_ID = "SelsaRen Unit Test";
        /// <summary>
        /// Returned by ButtonIndex while no button exists, so callers can tell an unplaced entry
        /// from a real index.
        /// </summary>
        private const int UNKNOWN_CMD_ID = -1;

        /// <summary>
        /// Command created or found by AddCommandWithIndex; null before registration, and
        /// DeleteCommand does nothing while it is null.
        /// </summary>
        private Command m_pluginCmd;
        private readonly DTE2 m_appObj;
        private readonly object m_addIn;
        private bool m_popupMenu;
        private bool m_separatorMenu;
        private Image m_customIcon;

        /// <summary>
        /// Menu passed to the latest AddCommandWithIndex call, recorded even when registration
        /// returns early.
        /// </summary>
        protected CommandBar m_lastMenu;
        /// <summary>
        /// Control placed for m_pluginCmd; null until a placement succeeds, which ButtonIndex,
        /// ButtonEnabled and SetButtonText all check for.
        /// </summary>
        private CommandBarButton m_button;
        private string m_shortcutText;

        public abstract string ShortName { get; }
        public abstract string ButtonText { get; }
        public abstract string ToolTip { get; }
        public abstract int Bitmap { get; }
        public abstract object[] Bindings { get; }
        public abstract void Exec();
        public abstract bool DisplayCommand(UIHierarchyItem item);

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
        /// Reads as true when no button exists and ignores writes in that case, so a subclass can
        /// set it before registration without a null check.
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

        /// <summary>
        /// Display text of the shortcut last passed to UpdateShortcut.
        /// </summary>
        public string Shortcut
        {
            get { return m_shortcutText; }
            protected set { m_shortcutText = value; }
        }

        protected AddInMenuItemBase(DTE2 appObject, object addInInstance)
        {
            m_appObj = appObject;
            m_addIn = addInInstance;
        }

        /// <summary>
        /// Leaves m_appObj and m_addIn unset; only the two-argument constructor supplies the
        /// objects that registration and GetCommand use.
        /// </summary>
        protected AddInMenuItemBase()
        {
        }

        /// <summary>
        /// Qualified name built by SsmsCommandTarget from ShortName; used for the DTE lookup and
        /// delete that run before each registration.
        /// </summary>
        public string FullName => SsmsCommandTarget.AddNamespaceToName(ShortName);

        /// <summary>
        /// When true, AddCommandWithIndex skips AddNamedCommand2 and keeps whatever the earlier
        /// lookup of FullName returned.
        /// </summary>
        internal bool PopupMenu
        {
            get { return m_popupMenu; }
            set { m_popupMenu = value; }
        }

        /// <summary>
        /// When true, the placed button gets BeginGroup so a separator is drawn above it. This is
        /// only applied on the MENU_ID branch.
        /// </summary>
        internal bool SeparatorMenu
        {
            get { return m_separatorMenu; }
            set { m_separatorMenu = value; }
        }

        /// <summary>
        /// Image drawn on the button after placement; when null, the command is created in
        /// text-only style.
        /// </summary>
        internal Image CustomIcon
        {
            get { return m_customIcon; }
            set { m_customIcon = value; }
        }

        internal AddInMenuItemBase ParentPopup { get; set; }

        /// <summary>
        /// Public entry point. A position below 1 is raised to 1 by AddCommandWithIndex.
        /// </summary>
        public void AddCommand(CommandBar addInMenu, int position = 0, bool isContext = false)
        {
            AddCommandWithIndex(addInMenu, position, isContext);
        }

        /// <summary>
        /// Errors from the DTE delete are logged rather than thrown.
        /// </summary>
        public void DeleteCommand()
        {
            try
            {
                if (m_pluginCmd != null)
                {
                    m_pluginCmd.Delete();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in DeleteCommand.", ex);
            }
        }

        /// <summary>
        /// Looks the command up through the add-in object's GetCommand method by the shortcut's Id,
        /// then either clears that command's bindings or assigns this entry's Bindings.
        /// </summary>
        public void UpdateShortcut(ShortcutDefinition shortcut)
        {
            m_shortcutText = shortcut?.ToString() ?? string.Empty;
            var cmd = GetCommand(shortcut.Id);

            if (shortcut.IsEmpty)
            {
                ClearShortcutsFromCmd(cmd);
            }
            else
            {
                cmd.Bindings = Bindings;
            }
        }

        /// <summary>
        /// Places the command on a menu other than MENU_ID: at the requested position for front
        /// placement, or at Controls.Count - 1 when ShouldPositionAtEnd is set (a menu with 5
        /// controls gives index 4). The icon is applied only if both a button and an image exist.
        /// </summary>
        private void AddCommandToMenu(CommandBar barToAddTo, int position)
        {
            m_button = null;
            if (!ShouldPositionAtEnd)
            {
                if (m_pluginCmd != null)
                    m_button = m_pluginCmd.AddControl(barToAddTo, position) as CommandBarButton;
            }
            else
            {
                if (m_pluginCmd != null)
                    m_button = m_pluginCmd.AddControl(barToAddTo, barToAddTo.Controls.Count - 1) as CommandBarButton;
            }

            if (m_button != null && m_customIcon != null)
            {
                SetControlPicture(m_button, m_customIcon);
            }
        }

        /// <summary>
        /// Exceptions that escape the steps below are logged. If the inner message reports a
        /// duplicate command name, the stored command is deleted instead of a second log entry
        /// being written.
        /// </summary>
        protected void AddCommandWithIndex(CommandBar addInMenu, int position, bool isContext = false)
        {
            m_lastMenu = addInMenu;
            // Clamps the position to at least 1; for example 0 or -3 both become 1.
            int pos = position < 1 ? 1 : position;

            try
            {
                // An entry with no menu name is not registered at all.
                if (string.IsNullOrEmpty(MenuName))
                {
                    return;
                }

                Command cmd = null;
                // Removes a command left under FullName so that AddNamedCommand2 can create it
                // again. A missing command throws here, and that exception is ignored.
                try
                {
                    cmd = m_appObj.Commands.Item(FullName);
                    cmd.Delete();
                }
                catch
                {
                }

                // AddNamedCommand2 takes the context GUIDs by ref, so an empty array variable is
                // passed.
                object[] contextGuids = new object[] {};
                try
                {
                    if (!m_popupMenu)
                    {
                        // Uses picture-and-text style when an icon exists and text-only style
                        // otherwise.
                        var style = CustomIcon != null
                                        ? (int)(vsCommandStyle.vsCommandStylePictAndText | vsCommandStyle.vsCommandStylePict)
                                        : (int)vsCommandStyle.vsCommandStyleText;
                        // The status flags Supported plus Enabled make the new command usable at
                        // once.
                        cmd = ((Commands2)m_appObj.Commands).AddNamedCommand2((AddIn)m_addIn, ShortName, ButtonText, ToolTip, true, 0,
                                                                 ref contextGuids, (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled,
                                                                 style,
                                                                 vsCommandControlType.vsCommandControlTypeButton);
                    }
                }
                catch (Exception)
                {
                    // If creation throws, the command DTE already holds under FullName is reused.
                    // If that lookup also throws, the outer handler logs it.
                    cmd = m_appObj.Commands.Item(FullName);
                }

                m_pluginCmd = cmd;

                // Bindings are only assigned when the subclass supplies some; null leaves the
                // command's bindings as they are.
                if (m_pluginCmd != null && Bindings != null)
                    m_pluginCmd.Bindings = Bindings;

                if (MENU_ID.Equals(MenuName))
                {
                    m_button = null;
                    if (!ShouldPositionAtEnd)
                    {
                        if (m_pluginCmd != null)
                            m_button =
                                m_pluginCmd.AddControl(addInMenu, 1) as CommandBarButton;
                    }
                    else
                    {
                        if (m_pluginCmd != null)
                        {
                            // End placement, worked through: a menu with 4 controls and pos 2 gets
                            // index 5 (after the last control), or index 2 for a context menu.
                            // With pos 4 or more, or an empty menu, the control goes to index 1.
                            if (addInMenu.Controls.Count > 0 && pos < addInMenu.Controls.Count)
                            {
                                var endPos = addInMenu.Controls.Count + 1;
                                if (isContext)
                                {
                                    endPos = pos;
                                }
                                m_button = m_pluginCmd.AddControl(addInMenu, endPos)
                                           as CommandBarButton;
                            }
                            else
                            {
                                m_button =
                                    m_pluginCmd.AddControl(addInMenu, 1) as CommandBarButton;
                            }
                        }
                    }

                    if (m_button != null)
                    {
                        if (m_separatorMenu)
                        {
                            // BeginGroup draws a separator line above the button.
                            m_button.BeginGroup = true;
                        }

                        if (m_customIcon != null)
                        {
                            // Icon-and-caption style is set so the picture shows beside the text.
                            m_button.Style = MsoButtonStyle.msoButtonIconAndCaption;
                            SetControlPicture(m_button, m_customIcon);
                        }
                    }
                }
                else
                {
                    // Other menus are found by name among the DTE command bars; a null result
                    // skips placement.
                    var targetMenu = ((CommandBars)m_appObj.CommandBars)[MenuName];
                    if (targetMenu != null)
                    {
                        AddCommandToMenu(targetMenu, pos);
                    }
                }
            }
            catch (Exception x)
            {
                LogHelper.LogException("Error in AddCommand {0}", x);
                // A duplicate name is detected by matching the inner exception's message text.
                if (x.InnerException?.Message == "A Command with that name already exists.")
                {
                    DeleteCommand();
                }
                else
                {
                    LogHelper.LogException(StringUtility.Format("MenuItems: Problem registering {0} command: {1}", new object[] {FullName, x.Message}), x);
                }
            }
        }

        protected void SetButtonText(string buttonText)
        {
            if (m_button != null)
                m_button.Caption = buttonText;
        }

        /// <summary>
        /// Calls a public instance method named GetCommand on the add-in object through reflection.
        /// Returns null when there is no such method or when the result is not a Command.
        /// </summary>
        private Command GetCommand(string cmdName)
        {
            Command cmd = null;

            MethodInfo mi = m_addIn.GetType().GetMethod("GetCommand", BindingFlags.Instance | BindingFlags.Public);
            if (mi != null)
            {
                cmd = mi.Invoke(m_addIn, new object[] {cmdName}) as Command;
            }
            return cmd;
        }

        /// <summary>
        /// Replaces the command's bindings with an empty array when it has any.
        /// </summary>
        private void ClearShortcutsFromCmd(Command cmd)
        {
            var binds = cmd.Bindings as object[];
            for (int i = 0; i < binds.Length; i++)
            {
                cmd.Bindings = new object[0];
            }
        }

        #region Virtuals

        /// <summary>
        /// The defaults are front placement, a target menu named Item, and unchecked; subclasses
        /// override them to target MENU_ID or to place the entry at the end.
        /// </summary>
        public virtual bool ShouldPositionAtEnd
        {
            get { return false; }
        }

        public virtual string MenuName
        {
            get { return "Item"; }
        }

        public virtual bool Checked
        {
            get { return false; }
        }

        #endregion Virtuals

        /// <summary>
        /// Converts a GDI+ image to an OLE picture through ImageConverter so it can be assigned to
        /// CommandBarButton.Picture.
        /// </summary>
        private static StdPicture CreatePictureDisp(Image image)
        {
            return (StdPicture)(object)ImageConverter.GetIPictureDispFromImage(image);
        }

        private static void SetControlPicture(_CommandBarButton button, Image image)
        {
            // Fixed RGB transparency key. PrepareImage maps the source's guessed background to
            // this color, then MakeTransparent clears it.
            var transparentColor = Color.FromArgb(236, 233, 216);
            Bitmap preparedImage = PrepareImage(image, transparentColor);
            preparedImage.MakeTransparent(transparentColor);
            button.Picture = CreatePictureDisp(preparedImage);
        }

        /// <summary>
        /// Copies the image into a 16 by 16 ARGB bitmap: larger sources are cropped, and any area
        /// beyond a smaller source is filled with the background color. Each pixel equal to the
        /// guessed background becomes transparentColor; for example, a 10 by 10 icon leaves rows
        /// and columns 10 to 15 as background.
        /// </summary>
        private static Bitmap PrepareImage(Image image, Color transparentColor)
        {
            var source = new Bitmap(image);
            var target = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
            var sourceTransparentColor = GuessTransparentColor(source);
            for (int x = 0; x < target.Width; x++)
            {
                for (int y = 0; y < target.Height; y++)
                {
                    Color sourceColor = sourceTransparentColor;
                    if (x < source.Width && y < source.Height)
                    {
                        sourceColor = source.GetPixel(x, y);
                    }
                    Color targetColor = (sourceColor == sourceTransparentColor)
                                            ? transparentColor
                                            : sourceColor;
                    target.SetPixel(x, y, targetColor);
                }
            }
            return target;
        }

        /// <summary>
        /// Compares corner pairs in order (top-left with top-right, top-right with bottom-left,
        /// bottom-left with bottom-right) and returns the first shared color, or bottom-right if no
        /// pair matches. For example, top-left white, top-right red and bottom-left red gives red.
        /// </summary>
        private static Color GuessTransparentColor(Bitmap bitmap)
        {
            Color topLeft = bitmap.GetPixel(0, 0);
            Color topRight = bitmap.GetPixel(bitmap.Width - 1, 0);
            Color bottomLeft = bitmap.GetPixel(0, bitmap.Height - 1);
            Color bottomRight = bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1);
            if (topLeft == topRight)
            {
                return topLeft;
            }
            if (topRight == bottomLeft)
            {
                return topRight;
            }
            if (bottomLeft == bottomRight)
            {
                return bottomLeft;
            }
            return bottomRight;
        }

        /// <summary>
        /// Assigns the image unchanged, with no resizing or transparency handling, unlike
        /// SetControlPicture. A null button throws ArgumentNullException.
        /// </summary>
        public static void SetControlPictureWithMask(_CommandBarButton button, Image image)
        {
            if (button == null)
            {
                throw new ArgumentNullException("button");
            }
            button.Picture = CreatePictureDisp(image);
        }
    }
}
