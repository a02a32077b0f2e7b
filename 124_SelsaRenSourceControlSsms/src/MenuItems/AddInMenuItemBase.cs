/*
 * Base for one add-in menu entry in the host's DTE command system. Each subclass supplies its
 * names, text, tooltip, bindings and placement. AddCommand uses them to remove any earlier command
 * with the same full name, create a new named command, and put a button for it either into the
 * passed popup's command bar or into a command bar found by MenuName. m_pluginCmd keeps the
 * created command so that DeleteCommand can remove it later. The image helpers turn a CustomIcon
 * into a 16x16 picture whose background colour is made transparent before it is set on the button.
 */
using System.Drawing;
using System;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Utility;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using Document = EnvDTE.Document;
using ImageConverter = SelsaRen.SourceControl.Ssms.MenuItems.ImageConverter;

namespace SelsaRen.SourceControl.Ssms.MenuItems
{
    public abstract class AddInMenuItemBase
    {
        #region Private constants

        /// <summary>
        /// Menu name that sends AddCommand into the supplied popup's command bar instead of a
        /// command bar looked up by name; a subclass must return exactly this string from MenuName
        /// to take that branch.
        /// </summary>
        private const string SELSAREN_SOURCE_CONTROL = "SelsaRen Source Control";
        /// <summary>
        /// Passed as the command ID to Commands.Item so the lookup goes by FullName alone.
        /// </summary>
        private const int UNKNOWN_CMD_ID = -1;

        #endregion

        #region Private fields

        /// <summary>
        /// Command created or found by AddCommand; null before AddCommand runs, and the only
        /// command DeleteCommand acts on.
        /// </summary>
        private Command m_pluginCmd;
        private readonly DTE2 m_appObj;
        private readonly AddIn m_addIn;
        /// <summary>
        /// When set, AddCommand skips AddNamedCommand2, so no new command is created for this item.
        /// </summary>
        private bool m_popupMenu;
        /// <summary>
        /// When set, the button placed in the SelsaRen popup branch gets BeginGroup, which draws a
        /// separator above it.
        /// </summary>
        private bool m_separatorMenu;
        /// <summary>
        /// Besides supplying the button picture, a non-null icon switches AddCommand to the
        /// picture-and-text command style.
        /// </summary>
        private System.Drawing.Image m_customIcon;
        private AddInMenuItemBase m_parentPopup;

        #endregion

        #region Constructors

        protected AddInMenuItemBase(DTE2 appObject, AddIn addInInstance)
        {
            m_appObj = appObject;
            m_addIn = addInInstance;
        }

        /// <summary>
        /// Leaves m_appObj and m_addIn null; AddCommand and AddCommandOnly dereference m_appObj, so
        /// items built this way cannot register commands.
        /// </summary>
        protected AddInMenuItemBase()
        {
        }

        #endregion

        #region Abstract members

        public abstract string ShortName { get; }

        public abstract string ButtonText { get; }

        public abstract string ToolTip { get; }

        public abstract Int32 Bitmap { get; }

        public abstract object[] Bindings { get; }

        public abstract void Exec();

        public abstract bool DisplayCommand(UIHierarchyItem item);

        #endregion

        #region Public properties

        /// <summary>
        /// Fully qualified command name used for lookup and deletion, built from ShortName by
        /// SsmsCommandTarget.AddNamespaceToName.
        /// </summary>
        public string FullName
        {
            get
            {
                return SsmsCommandTarget.AddNamespaceToName(ShortName);
            }
        }

        public DTE2 ApplicationObject
        {
            get { return m_appObj; }
        }

        public AddIn AddInInstance
        {
            get { return m_addIn; }
        }

        internal bool PopupMenu
        {
            get { return m_popupMenu; }
            set { m_popupMenu = value; }
        }

        internal bool SeparatorMenu
        {
            get { return m_separatorMenu; }
            set { m_separatorMenu = value; }
        }

        internal System.Drawing.Image CustomIcon
        {
            get { return m_customIcon; }
            set { m_customIcon = value; }
        }

        internal AddInMenuItemBase ParentPopup
        {
            get { return m_parentPopup; }
            set { m_parentPopup = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Add command to the tools
        /// </summary>
        public void AddCommandOnly(CommandBarPopup addInMenu)
        {
            // An empty MenuName means the item is not registered at all.
            if (string.IsNullOrEmpty(MenuName))
            {
                return;
            }

            Command cmd;

            //delete command if exist
            try
            {
                // Removes an earlier registration with the same name; a failed lookup throws and
                // is swallowed, so a missing command is not an error.
                cmd = m_appObj.Commands.Item(FullName, UNKNOWN_CMD_ID);
                cmd.Delete();
            }
            catch (Exception)
            {
            }
            object[] contextGuids = new object[] { };

            // Always uses the text-only style. Unlike AddCommand, it places no control and does
            // not keep the command in m_pluginCmd, so DeleteCommand will not remove it.
            cmd = ((Commands2)m_appObj.Commands).AddNamedCommand2(m_addIn, ShortName, ButtonText, ToolTip, true, 0, ref contextGuids,
            (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled,
            (int)vsCommandStyle.vsCommandStyleText,
            vsCommandControlType.vsCommandControlTypeButton);

            //set bindings for the command
            if ((cmd != null) && (Bindings != null))
            {
                cmd.Bindings = Bindings;
            }
        }

        /// <summary>
        /// Registers and places the item: deletes any command named FullName, creates a new one
        /// unless PopupMenu is set, applies Bindings, then adds a button to addInMenu's command bar
        /// or to the bar named MenuName. Errors are logged and not thrown.
        /// </summary>
        public void AddCommand(CommandBarPopup addInMenu)
        {
            try
            {
                try
                {
                    if (string.IsNullOrEmpty(MenuName))
                    {
                        return;
                    }

                    Command cmd = null;

                    //delete command if exist
                    try
                    {
                        cmd = m_appObj.Commands.Item(FullName, UNKNOWN_CMD_ID);
                        cmd.Delete();
                    }
                    catch (Exception)
                    {
                    }

                    object[] contextGuids = new object[] { };

                    try
                    {
                        if (!m_popupMenu)
                        {
                            // With a CustomIcon the command is created with the picture-and-text
                            // style, otherwise with text only.
                            var icon = CustomIcon != null ? (int)vsCommandStyle.vsCommandStylePictAndText : (int)vsCommandStyle.vsCommandStyleText;
                            cmd = ((Commands2)m_appObj.Commands).AddNamedCommand2(m_addIn, ShortName, ButtonText, ToolTip, true, 0,
                                ref contextGuids,
                                (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled,
                                icon, vsCommandControlType.vsCommandControlTypeButton);
                        }
                    }
                    catch(Exception e)
                    {
                        // If creation fails, fall back to the command already registered under the
                        // same full name; this lookup can itself throw, which reaches the outer
                        // handler.
                        cmd = m_appObj.Commands.Item(FullName, UNKNOWN_CMD_ID);
                    }

                    m_pluginCmd = cmd;

                    //Set command for the buttons in main menu
                    if ((m_pluginCmd != null) && (Bindings != null))
                    {
                        m_pluginCmd.Bindings = Bindings;
                    }

                    // Items of the SelsaRen popup go into addInMenu.CommandBar; any other MenuName
                    // is resolved through the host's CommandBars collection.
                    if (MenuName == SELSAREN_SOURCE_CONTROL)
                    {
                        CommandBarButton ssmsCmdBarButton = null;

                        // Position 1 puts the button first. With ShouldPositionAtEnd the button is
                        // appended: with 3 controls already present it goes to position 4, and on
                        // an empty bar to position 1.
                        if (ShouldPositionAtEnd == false)
                        {
                            if (m_pluginCmd != null)
                            {
                                ssmsCmdBarButton = m_pluginCmd.AddControl(addInMenu.CommandBar, 1) as CommandBarButton;
                            }
                        }
                        else
                        {
                            if (m_pluginCmd != null)
                            {
                                if (addInMenu.CommandBar.Controls.Count > 0)
                                {
                                    ssmsCmdBarButton = m_pluginCmd.AddControl(addInMenu.CommandBar, addInMenu.CommandBar.Controls.Count + 1) as CommandBarButton;
                                }
                                else
                                {
                                    ssmsCmdBarButton = m_pluginCmd.AddControl(addInMenu.CommandBar, 1) as CommandBarButton;
                                }
                            }
                        }

                        if (ssmsCmdBarButton != null)
                        {
                            if (m_separatorMenu)
                            {
                                ssmsCmdBarButton.BeginGroup = true;
                            }

                            if (m_customIcon != null)
                            {
                                // Icon-and-caption style makes the picture set next show beside
                                // the text.
                                ssmsCmdBarButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                                SetControlPicture(ssmsCmdBarButton, m_customIcon);
                            }
                        }
                    }
                    else
                    {
                        CommandBar popup = ((CommandBars)m_appObj.CommandBars)[MenuName];

                        if (popup != null)
                        {
                            // The button goes at position 1 of that bar, or near its end when
                            // ShouldPositionAtEnd is set.
                            AddCommandToMenu(popup, 1);
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogException("Error in AddCommand {0}", exc);
                // A duplicate-name failure shows up as this inner message, and the command held in
                // m_pluginCmd is then deleted; for any other failure a second, more detailed log
                // entry is written.
                if (exc.InnerException != null && exc.InnerException.Message == "A Command with that name already exists.")
                    DeleteCommand();
                else
                    LogHelper.LogException(StringUtility.Format("MenuItems: Problem registering {0} command: {1}", FullName, exc.Message), exc);
            }
        }

        /// <summary>
        /// Places m_pluginCmd on barToAddTo at position, or at Controls.Count - 1 when
        /// ShouldPositionAtEnd is set; for example, a bar with 6 controls gets the button at
        /// position 5. Does nothing when no command is held.
        /// </summary>
        private void AddCommandToMenu(CommandBar barToAddTo, int position)
        {
            CommandBarButton ssmsCmdBarButton = null;

            if (ShouldPositionAtEnd == false)
            {
                if (m_pluginCmd != null)
                {
                    ssmsCmdBarButton = m_pluginCmd.AddControl(barToAddTo, position) as CommandBarButton;
                }
            }
            else
            {
                if (m_pluginCmd != null)
                {
                    ssmsCmdBarButton = m_pluginCmd.AddControl(barToAddTo, barToAddTo.Controls.Count - 1) as CommandBarButton;
                }
            }

            if (ssmsCmdBarButton != null && m_customIcon != null)
            {
                SetControlPicture(ssmsCmdBarButton, m_customIcon);
            }
        }

        /// <summary>
        /// Deletes the command kept by AddCommand; any exception from the host is logged and not
        /// rethrown.
        /// </summary>
        public void DeleteCommand()
        {
            try
            {
                if (m_pluginCmd != null)
                    m_pluginCmd.Delete();
            }
            catch (Exception e)
            {
                LogHelper.LogException("Error in DeleteCommand.", e);
            }
        }

        #endregion

        #region Virtual methods
        /// <summary>
        /// Defaults to false, so AddCommand places the button at position 1.
        /// </summary>
        public virtual bool ShouldPositionAtEnd
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Non-empty default, so items that don't override it are still registered and routed to a
        /// command bar looked up by this name.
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

        #region Image methods and properties

        private static readonly Color s_vsMenuColor = System.Drawing.Color.FromArgb(236, 233, 216);

        /// <summary>
        /// Picture is the icon flattened onto white, and Mask is built from that same flattened
        /// bitmap.
        /// </summary>
        private static void SetButtonIconWithMask(_CommandBarButton button, System.Drawing.Image icon)
        {
            if (button == null) throw new ArgumentNullException("button");

            Bitmap bitmap = ConvertImage(icon);
            button.Picture = CreatePictureDisp(bitmap);
            button.Mask = CreatePictureDisp(CreateMaskForIcon(bitmap));
        }

        /// <summary>
        /// Builds a same-size mask in which pure white pixels (compared by ARGB) stay white and all
        /// others become black.
        /// </summary>
        private static System.Drawing.Image CreateMaskForIcon(Bitmap iconBitmap)
        {
            Bitmap mask = new Bitmap(iconBitmap.Width, iconBitmap.Height);
            for (int i = 0; i < mask.Width; i++)
            {
                for (int j = 0; j < mask.Height; j++)
                {
                    Color pixel = iconBitmap.GetPixel(i, j);
                    Color maskPixel = (pixel.ToArgb() == Color.White.ToArgb()) ? Color.White : Color.Black;
                    mask.SetPixel(i, j, maskPixel);
                }
            }
            return mask;
        }

        private static stdole.StdPicture CreatePictureDisp(System.Drawing.Image image)
        {
            return (stdole.StdPicture)ImageConverter.GetIPictureDispFromImage(image);
        }

        /// <summary>
        /// Converts an image which may contain alpha transparency into an image without alpha tranparency
        /// using a white background to fill in transparent areas
        /// </summary>
        private static Bitmap ConvertImage(System.Drawing.Image image)
        {
            // The white fill comes first, so transparent pixels of the source drawn on top end up
            // white in the result.
            Bitmap bmp = new Bitmap(image.Width, image.Height);
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                gr.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height); //define background color here
                gr.DrawImageUnscaled(image, 0, 0);
            }
            return bmp;
        }

        /// <summary>
        /// Renders the image through PrepareImage into a 16x16 bitmap whose background is replaced
        /// by (236,233,216), then makes that colour transparent and assigns the result as the
        /// button picture.
        /// </summary>
        private static void SetControlPicture(_CommandBarButton button, System.Drawing.Image image)
        {
            Color transparentColor = Color.FromArgb(236, 233, 216);
            Bitmap bmp = PrepareImage(image, transparentColor);
            bmp.MakeTransparent(transparentColor);
            button.Picture = CreatePictureDisp(bmp);
        }

        /// <summary>
        /// Copies the image into a 16x16 ARGB bitmap. Larger sources are cropped, and cells beyond
        /// a smaller source get the guessed background. Every pixel equal to that background
        /// becomes transparentColor, so for a 12x12 icon, columns and rows 12 to 15 end up
        /// transparent.
        /// </summary>
        private static Bitmap PrepareImage(System.Drawing.Image image, Color transparentColor)
        {
            Bitmap originalBitmap = new Bitmap(image);
            Bitmap graphicsBitmap = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Color guessedTransparentColor = GuessTransparentColor(originalBitmap);

            for (int column = 0; column < graphicsBitmap.Width; column++)
            {
                for (int row = 0; row < graphicsBitmap.Height; row++)
                {
                    Color currentColor = guessedTransparentColor;
                    if ((column < originalBitmap.Width) && (row < originalBitmap.Height))
                    {
                        currentColor = originalBitmap.GetPixel(column, row);
                    }
                    Color newColor = (currentColor == guessedTransparentColor) ? transparentColor : currentColor;
                    graphicsBitmap.SetPixel(column, row, newColor);
                }
            }
            return graphicsBitmap;
        }

        /// <summary>
        /// Checks corner pairs in order (top-left with top-right, top-right with bottom-left,
        /// bottom-left with bottom-right) and returns the first matching colour, or bottom-right if
        /// none match. For example, corners magenta, magenta, red and blue give magenta.
        /// </summary>
        private static Color GuessTransparentColor(Bitmap bitmap)
        {
            Color topLeftCorner = bitmap.GetPixel(0, 0);
            Color topRightCorner = bitmap.GetPixel(bitmap.Width - 1, 0);
            Color bottomLeftCorner = bitmap.GetPixel(0, bitmap.Height - 1);
            Color bottomRightCorner = bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1);

            if (topLeftCorner == topRightCorner)
            {
                return topLeftCorner;
            }
            if (topRightCorner == bottomLeftCorner)
            {
                return topRightCorner;
            }
            if (bottomLeftCorner == bottomRightCorner)
            {
                return bottomLeftCorner;
            }
            return bottomRightCorner;
        }

        /// <summary>
        /// Set the button icon with the mask for transparent icons
        /// </summary>
        /// <param name="button"></param>
        /// <param name="image"></param>
        public static void SetControlPictureWithMask(_CommandBarButton button, System.Drawing.Image image)
        {
            // Converts the image as is, with no resizing or background replacement; SsmsCommands
            // uses it for toolbar buttons.
            if (button == null) throw new ArgumentNullException("button");
            button.Picture = (stdole.StdPicture)ImageConverter.GetIPictureDispFromImage(image);
        } 
        #endregion
    }
}
