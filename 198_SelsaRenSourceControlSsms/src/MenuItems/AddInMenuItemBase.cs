/*
 * Base for add-in menu commands: subclasses supply names, text, tooltip, bindings, placement and
 * an icon. AddCommand turns these into a DTE named command and a command bar button. It removes
 * any earlier command of the same full name, registers the command again and applies key bindings.
 * It then places the button either in the given popup, when MenuName is the source control menu,
 * or at the command bar named by MenuName. The icon helpers flatten an image onto white and derive
 * a black-and-white mask, both converted to picture objects for the button.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using stdole;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    /// <summary>
    /// <para>
    /// This is a base class for all add-in command classes. It allows you to specify what a command
    /// looks like (e.g., where it should be placed in the IDE, its icon, etc.), what its key bindings are,
    /// and what the code to execute actually is.
    /// </para>
    /// <para>
    /// Eventually, the function <code>Exec</code> will be called when the command is clicked.
    /// </para>
    /// <para>
    /// Each subclass must provide the following methods:
    /// <list type="bullet">
    /// <item><c>ButtonText</c> - should return the text you'll want displayed for a button.</item>
    /// <item><c>ToolTip</c> - should return the tooltip you'll want displayed for a button and menu item.</item>
    /// <item><c>Bitmap</c> - should return the bitmap resource number for the command.</item>
    /// <item><c>Bindings</c> - return an array of object with the bindings</item>
    /// <item><c>Exec</c> - called when the command is actually executed.</item>
    /// </list>
    /// </para>
    /// </summary>
    public abstract class AddInMenuItemBase
    {
        #region Properties

        public abstract string ShortName { get; }
        public abstract string ButtonText { get; }
        public abstract string ToolTip { get; }
        public abstract Int32 Bitmap { get; }
        public abstract Object[] Bindings { get; }

        #endregion

        #region Constants
        /// <summary>
        /// ID argument passed to Commands.Item in every lookup by full name.
        /// </summary>
        const int UNKNOWN_CMD_ID = -1;
        #endregion

        #region Fields
        /// <summary>
        /// Stored by AddCommand and used by DeleteCommand; stays null until AddCommand assigns it.
        /// </summary>
        Command m_pluginCmd;
        readonly DTE2 m_appObj;
        readonly AddIn m_addIn;

        bool m_popupMenu;

        bool m_separatorMenu;

        System.Drawing.Image m_customIcon;

        AddInMenuItemBase m_parentPopup;
        #endregion

        #region Constructors

        protected AddInMenuItemBase(DTE2 appObject, AddIn addInInstance)
        {
            m_appObj = appObject;
            m_addIn = addInInstance;
        }
        /// <summary>
        /// Leaves the application object and add-in instance null.
        /// </summary>
        protected AddInMenuItemBase()
        {
            // Only done so the additional context menus can use much of the existing code base and inherit from this class
        }

        #endregion

        #region Methods

        public abstract void Exec();

        public abstract bool DisplayCommand(UIHierarchyItem item);

        /// <summary>
        /// Built from ShortName by SsmsCommandTarget.AddNamespaceToName; every lookup of an
        /// existing command uses this name.
        /// </summary>
        public string FullName { get { return SsmsCommandTarget.AddNamespaceToName(ShortName); } }

        public DTE2 ApplicationObject { get { return m_appObj; } }
        public AddIn AddInInstance { get { return m_addIn; } }

        internal bool PopupMenu { get { return m_popupMenu; } set { m_popupMenu = value; } }
        internal bool SeparatorMenu { get { return m_separatorMenu; } set { m_separatorMenu = value; } }
        internal Image CustomIcon { get { return m_customIcon; } set { m_customIcon = value; } }
        internal AddInMenuItemBase ParentPopup { get { return m_parentPopup; } set { m_parentPopup = value; } }

        /// <summary>
        /// Adds the command bars that this add-in command will appear on if it should.
        /// </summary>
        public void AddCommand(CommandBarPopup addInMenu)
        {
            try
            {
                try
                {
                    // An item with no menu name is neither registered nor placed.
                    if (string.IsNullOrEmpty(MenuName))
                        return;

                    Command retCmd = null;

                    // delete if it previously exists
                    try
                    {
                        // Commands.Item throws when no command of that name exists, and the empty
                        // catch turns that case into a plain registration below.
                        retCmd = m_appObj.Commands.Item(FullName, UNKNOWN_CMD_ID);

                        retCmd.Delete();
                    }
                    catch { }

                    object[] contextGUIDS = new object[] { };
                    try
                    {
                        // Popup items are not registered here.
                        if (!m_popupMenu)
                        {
                            // The style argument differs only by whether CustomIcon is set.
                            var buttonStyle = (CustomIcon != null) ? 3 : 2;
                            retCmd = ((Commands2)m_appObj.Commands).AddNamedCommand2(m_addIn, ShortName, ButtonText,
                                                                                    ToolTip, true, 0, ref contextGUIDS,
                                                                                    3, /*vsCommandStatusSupported+vsCommandStatusEnabled*/
                                                                                    buttonStyle, vsCommandControlType.vsCommandControlTypeButton);
                        }
                    }
                    catch (Exception)
                    {
                        // command already exists so nothing to do ..
                        retCmd = m_appObj.Commands.Item(FullName, UNKNOWN_CMD_ID);
                    }

                    m_pluginCmd = retCmd;

                    // Bindings are applied only when the subclass returns some; each read runs the
                    // subclass getter again.
                    if (m_pluginCmd != null && Bindings != null)
                    {
                        m_pluginCmd.Bindings = Bindings;
                    }

                    // This exact name selects placement in the popup passed in; any other name is
                    // looked up as a command bar.
                    if (MenuName == "SelsaRen Source Control")
                    {
                        CommandBarButton button = null;
                        if (!ShouldPositionAtEnd)
                        {
                            // Position 1 puts the button at the top of the popup.
                            if (m_pluginCmd != null)
                                button = m_pluginCmd.AddControl(addInMenu.CommandBar, 1) as CommandBarButton;
                        }
                        else
                        {
                            if (m_pluginCmd != null)
                            {
                                // Position Count+1 appends after the last control: 3 existing
                                // controls give position 4. An empty popup uses 1.
                                if (addInMenu.CommandBar.Controls.Count > 0)
                                {
                                    button = m_pluginCmd.AddControl(addInMenu.CommandBar,
                                        addInMenu.CommandBar.Controls.Count + 1) as CommandBarButton;
                                }
                                else
                                {
                                    button = m_pluginCmd.AddControl(addInMenu.CommandBar, 1)
                                        as CommandBarButton;
                                }
                            }
                        }

                        // BeginGroup draws a separator line above the button.
                        if (button != null && m_separatorMenu)
                            button.BeginGroup = true;

                        if (button != null && m_customIcon != null)
                        {
                            // Shows both icon and caption, then applies the masked picture.
                            button.Style = MsoButtonStyle.msoButtonIconAndCaption;
                            SetButtonIconWithMask(button, CustomIcon);
                        }
                    }
                    else
                    {
                        var commandBars = (CommandBars)m_appObj.CommandBars;
                        // CommandBars is indexed by the bar's name, here MenuName.
                        var sourceControlToolbar = commandBars[MenuName];

                        if (sourceControlToolbar != null)
                        {
                            AddCommandToMenu(sourceControlToolbar, 1);
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                // The inner catch only rethrows, so every failure lands here and is logged.
                LogHelper.LogException("Error in AddCommand {0}", ex);
                // A duplicate-name error in the inner exception calls DeleteCommand, which does
                // nothing when no command was stored. Other errors are logged again with the full
                // command name.
                if (ex.InnerException != null && ex.InnerException.Message == "A Command with that name already exists.")
                {
                    DeleteCommand();
                }
                else
                {
                    LogHelper.LogException(StringUtility.Format("MenuItems: Problem registering {0} command: {1}", FullName, ex.Message), ex);
                }
            }
        }
        /// <summary>
        /// Places the stored command on barToAddTo at the given position unless ShouldPositionAtEnd
        /// is true. Otherwise it uses Count-1: 5 controls give position 4, one slot before the last
        /// control. Only the icon is set here, with no separator or button style.
        /// </summary>
        private void AddCommandToMenu(CommandBar barToAddTo, int position)
        {
            CommandBarButton button = null;
            if (!ShouldPositionAtEnd)
            {
                if (m_pluginCmd != null)
                    button = m_pluginCmd.AddControl(barToAddTo, position) as CommandBarButton;
            }
            else
            {
                if (m_pluginCmd != null)
                    button = m_pluginCmd.AddControl(barToAddTo, barToAddTo.Controls.Count - 1) as CommandBarButton;
            }

            if (button != null && m_customIcon != null)
            {
                SetButtonIconWithMask(button, CustomIcon);
            }

        }

        public void DeleteCommand()
        {
            try
            {
                if (m_pluginCmd != null)
                {
                    // Only the command stored by AddCommand is deleted; errors are logged, not
                    // thrown.
                    m_pluginCmd.Delete();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in DeleteCommand.", ex);
            }
        }

        #region Popups

        /// <summary>
        /// False keeps the first or given position; subclasses return true to append after existing
        /// controls.
        /// </summary>
        public virtual bool ShouldPositionAtEnd
        {
            get { return false; }
        }

        /// <summary>
        /// The default name is non-empty, so AddCommand proceeds and treats it as a command bar
        /// name.
        /// </summary>
        public virtual string MenuName
        {
            get { return "Item"; }
        }

        public virtual bool Checked
        {
            get { return false; }
        }



        #endregion

        /// <summary>
        /// Flattens the icon onto white and sets both Picture and Mask from that one bitmap, so the
        /// mask lines up pixel for pixel with the picture.
        /// </summary>
        private static void SetButtonIconWithMask(_CommandBarButton button, Image icon)
        {
            if (button == null)
            {
                throw new ArgumentNullException("button");
            }

            // Context menu icon background color needs to be white. Else the icon will be displayed as if there is a gray rectangle around it.
            var iconBitmap = ConvertImage(icon);
            button.Picture = CreatePictureDisp(iconBitmap);
            button.Mask = CreatePictureDisp(CreateMaskForIcon(iconBitmap));
        }
        private static readonly System.Drawing.Color s_vsMenucolor = System.Drawing.Color.FromArgb(236, 233, 216);

        /// <summary>
        /// Builds a mask the size of the icon: pixels that are exactly opaque white become white,
        /// and every other pixel becomes black. The white background added by ConvertImage and any
        /// pure-white pixels inside the icon therefore end up alike in the mask.
        /// </summary>
        private static Image CreateMaskForIcon(Bitmap iconBitmap)
        {
            Bitmap maskBitmap = new Bitmap(iconBitmap.Width, iconBitmap.Height);

            for (int x = 0; x < maskBitmap.Width; x++)
            {
                for (int y = 0; y < maskBitmap.Height; y++)
                {
                    var pixel = iconBitmap.GetPixel(x, y);
                    var maskPixel = pixel.ToArgb() == System.Drawing.Color.White.ToArgb() ? System.Drawing.Color.White : System.Drawing.Color.Black;
                    maskBitmap.SetPixel(x, y, maskPixel);
                }
            }

            return maskBitmap;
        }
        private static StdPicture CreatePictureDisp(Image image)
        {
            // Goes through ImageConverter.GetIPictureDispFromImage and casts the result to
            // StdPicture, the COM picture type assigned to the button's Picture and Mask.
            return (StdPicture)ImageConverter.GetIPictureDispFromImage(image);
        }

        /// <summary>
        /// Draws the image unscaled onto a same-sized bitmap that was first filled white, so
        /// transparent pixels come out white and semi-transparent ones are blended with white.
        /// </summary>
        private static Bitmap ConvertImage(Image image)
        {
            Bitmap converted = new Bitmap(image.Width, image.Height);

            using (Graphics g = Graphics.FromImage(converted))
            {
                g.FillRectangle(Brushes.White, 0, 0, converted.Width, converted.Height);
                g.DrawImageUnscaled(image, 0, 0);
            }

            return converted;
        }

        private static void SetControlPicture(_CommandBarButton button, System.Drawing.Image image)
        {
            // Pixels matching the guessed background are recoloured to this color, which is then
            // made transparent.
            System.Drawing.Color bkColor = System.Drawing.Color.FromArgb(236, 233, 216);
            var bitmap = PrepareImage(image, bkColor);
            bitmap.MakeTransparent(bkColor);
            button.Picture = CreatePictureDisp(bitmap);
        }

        private static System.Drawing.Bitmap PrepareImage(System.Drawing.Image image, System.Drawing.Color transparentColor)
        {
            var original = new Bitmap(image);
            // The output is always 16 by 16. A smaller image is padded with the guessed background
            // color, and a larger one is cut to its top-left 16 by 16 pixels. For example, a 12 by
            // 12 image gets a 4-pixel strip on the right and bottom that becomes transparentColor,
            // like any pixel equal to the guess.
            var bitmap = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
            var guessedTransparentColor = GuessTransparentColor(original);
            for (int width = 0; width < bitmap.Width; width++)
            {
                for (int height = 0; height < bitmap.Height; height++)
                {
                    var color = guessedTransparentColor;

                    if (width < original.Width && height < original.Height)
                        color = original.GetPixel(width, height);

                    var result = color == guessedTransparentColor ? transparentColor : color;

                    bitmap.SetPixel(width, height, result);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Takes the background as a color shared by two corners. It tests top-left with top-right,
        /// then top-right with bottom-left, then the two bottom corners, and falls back to the
        /// bottom-right corner when none match.
        /// </summary>
        private static System.Drawing.Color GuessTransparentColor(System.Drawing.Bitmap bitmap)
        {
            var c1 = bitmap.GetPixel(0, 0);
            var c2 = bitmap.GetPixel(bitmap.Width - 1, 0);
            var c3 = bitmap.GetPixel(0, bitmap.Height - 1);
            var c4 = bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1);

            if (c1 == c2)
                return c1;
            if (c2 == c3)
                return c2;
            if (c3 == c4)
                return c3;

            return c4;
        }

        public static void SetControlPictureWithMask(_CommandBarButton button, System.Drawing.Image image)
        {
            if (button == null)
            {
                throw new ArgumentNullException("button");
            }

            var bitmap = ConvertImage(image);
            // Picture comes from a second conversion of the same image and the mask from the
            // first, so both have the same size and pixels.
            button.Picture = CreatePictureDisp(ConvertImage(image));
            button.Mask = CreatePictureDisp(CreateMaskForIcon(bitmap));
        }

        #endregion
    }
}
