/*
 * Moves the export-options page's values between an ExportOptions view and the shared AppSettings
 * instance, which holds three option sets: DefaultOptionSettings, OptionsSettings and
 * ExportProjectSettings. ApplyUILanguage and SetIcons fill the view's drop-down lists and button
 * images. The Load* methods copy one option set into the view, and the Set* methods copy the view
 * back into one set. HeaderOptionalChecked and UpdateHeader keep a three-state header check box in
 * step with three child check boxes. They share the m_disableChange flag so that pushing the
 * header state down to the children does not feed back into the header.
 */
using SelsaRen.Common.DependencyExplorer.View.Controls.Options;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Common.DependencyExplorer.Controller.Controls
{
    public class ExportOptionsController
    {
        #region Fields

        /// <summary>
        /// File-dialog filter in description|pattern pairs. The first entry lists four image
        /// extensions separated by semicolons, and the second matches every file.
        /// </summary>
        private const string FILTER = "Image files (*.jpg, *.jpeg, *.bmp, *.png) | *.jpg; *.jpeg; *.bmp; *.png|All files (*.*)|*.*";
        /// <summary>
        /// Process-wide settings object. Every load and save in this controller reads or writes one
        /// of its option sets.
        /// </summary>
        private readonly AppSettings m_model;
        private readonly ExportOptions m_view;
        /// <summary>
        /// Set only while HeaderOptionalChecked writes the three child check boxes. While it is
        /// set, UpdateHeader returns at once, so the header is not recomputed from half-updated
        /// children.
        /// </summary>
        private bool m_disableChange;
        /// <summary>
        /// Working value for HeaderOptionalChecked: false for an unchecked header, true otherwise.
        /// It is then copied to all three child check boxes.
        /// </summary>
        private bool m_headerCheckedState = false;
        #endregion


        #region Constructors

        /// <summary>
        /// Binds to the given view and the AppSettings singleton. No values are loaded here, so a
        /// Load* method must be called before the view shows stored settings.
        /// </summary>
        public ExportOptionsController(ExportOptions view)
        {
            m_view = view;
            m_model = AppSettings.Instance;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds every combo box list from the current resource strings and culture. Each list
        /// is cleared first, so calling this again after a language change replaces the entries
        /// instead of adding duplicates.
        /// </summary>
        public void ApplyUILanguage()
        {

            // Font names come from localized resource strings, so the entries follow the UI
            // language. Twelve fonts are added in a fixed order.
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection collFonts = null;
            collFonts = m_view.FontItems;
            collFonts.Clear();
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontArial);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontArialBlack);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontCalibri);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontCalibriLight);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontCambria);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontConsolas);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontCourier);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontHelvetica);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontLucindaSans);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontNirmalaUI);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontSegoeUI);
            collFonts.Add(DependencyExplorer.Properties.GuiStrings.FontTahoma);

            // Font sizes are added as integers from 3 to 12 inclusive, not as strings.
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection collFontSizes = null;
            collFontSizes = m_view.FontSizeItems;
            collFontSizes.Clear();
            collFontSizes.Add(3);
            collFontSizes.Add(4);
            collFontSizes.Add(5);
            collFontSizes.Add(6);
            collFontSizes.Add(7);
            collFontSizes.Add(8);
            collFontSizes.Add(9);
            collFontSizes.Add(10);
            collFontSizes.Add(11);
            collFontSizes.Add(12);

            // The image position offers three entries: header, footer, or both.
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection collImgPosition = null;
            collImgPosition = m_view.ImagePositionItems;
            collImgPosition.Clear();
            collImgPosition.Add(DependencyExplorer.Properties.GuiStrings.PositionHeader);
            collImgPosition.Add(DependencyExplorer.Properties.GuiStrings.PositionFooter);
            collImgPosition.Add(DependencyExplorer.Properties.GuiStrings.PositionHeaderAndFooter);


            // The date and time position offers only two entries, header or footer. There is no
            // combined option, unlike the image and header/footer lists.
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection collDatePosition = null;
            collDatePosition = m_view.DateTimePositionItems;
            collDatePosition.Clear();
            collDatePosition.Add(DependencyExplorer.Properties.GuiStrings.PositionHeader);
            collDatePosition.Add(DependencyExplorer.Properties.GuiStrings.PositionFooter);

            // The header/footer text position uses the same three entries as the image position.
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection collHeaderFooterPosition = null;
            collHeaderFooterPosition = m_view.HeaderAndFooterItems;
            collHeaderFooterPosition.Clear();
            collHeaderFooterPosition.Add(DependencyExplorer.Properties.GuiStrings.PositionHeader);
            collHeaderFooterPosition.Add(DependencyExplorer.Properties.GuiStrings.PositionFooter);
            collHeaderFooterPosition.Add(DependencyExplorer.Properties.GuiStrings.PositionHeaderAndFooter);

            DevExpress.XtraEditors.Controls.ComboBoxItemCollection collDateTimeFormat = null;
            collDateTimeFormat = m_view.DateTimeFormatItems;
            collDateTimeFormat.Clear();

            // Date formats are the current culture's own patterns, so the list differs from one
            // culture to another. The list may contain repeated patterns if the culture returns
            // them.
            DateTimeFormatInfo dtfi = DateTimeFormatInfo.CurrentInfo;

            string[] pattern = dtfi.GetAllDateTimePatterns();

            foreach (var item in pattern)
            {
                collDateTimeFormat.Add(item);
            }


        }
        /// <summary>
        /// Reacts to the user changing the header check box. An indeterminate header is reset to
        /// unchecked only when all three children are checked. A checked or unchecked header is
        /// copied onto all three children.
        /// </summary>
        public void HeaderOptionalChecked()
        {
            if (m_view.HeaderOptional == CheckState.Indeterminate)
            {
                // Non-short-circuit AND: the result is true only when Author, DateAndTime and
                // Legal are all true. If any one of them is false, the header is left
                // indeterminate.
                bool allChecked = m_view.AuthorOptional & m_view.DateAndTimeOptional & m_view.LegalOptional;
                if(allChecked)
                {
                    m_headerCheckedState = false;
                    m_view.HeaderOptional = CheckState.Unchecked;
                }
            }
            else
            {
                // Example: when the header becomes Unchecked, the working value is false and all
                // three children are cleared. When it becomes Checked, all three children are set.
                if (m_view.HeaderOptional == CheckState.Unchecked)
                    m_headerCheckedState = false;
                else
                    m_headerCheckedState = true;

                // The guard stays on for exactly these three assignments, so UpdateHeader does
                // nothing if it is reached while they run.
                m_disableChange = true;
                m_view.AuthorOptional = m_headerCheckedState;
                m_view.DateAndTimeOptional = m_headerCheckedState;
                m_view.LegalOptional = m_headerCheckedState;
                m_disableChange = false;
            }
        }
        /// <summary>
        /// Copies every export option from DefaultOptionSettings into the view. Unlike the other
        /// loads, the image path is taken as stored, with no check that the file exists.
        /// </summary>
        public void LoadDefaults()
        {
            m_view.DateTimeFormat = m_model.DefaultOptionSettings.DateTimeFormat;
            m_view.DateTimePosition = m_model.DefaultOptionSettings.DateTimePosition;
            m_view.ImgPosition = m_model.DefaultOptionSettings.ImgPosition;
            m_view.ImgPath = m_model.DefaultOptionSettings.ImgPath;
            m_view.HeaderFooterPosition = m_model.DefaultOptionSettings.HeaderFooterPosition;
            m_view.HeaderFooterText = m_model.DefaultOptionSettings.HeaderFooterText;
            m_view.Bold = m_model.DefaultOptionSettings.Bold;
            m_view.Italic = m_model.DefaultOptionSettings.Italic;
            m_view.Underline = m_model.DefaultOptionSettings.Underline;
            m_view.AlignLeft = m_model.DefaultOptionSettings.AlignLeft;
            m_view.AlignCenter = m_model.DefaultOptionSettings.AlignCenter;
            m_view.AlignRight = m_model.DefaultOptionSettings.AlignRight;
            m_view.SelectedColor = m_model.DefaultOptionSettings.SelectedColor;
            m_view.SelectedFontSize = m_model.DefaultOptionSettings.SelectedFontSize;
            m_view.SelectedFont = m_model.DefaultOptionSettings.SelectedFont;
            m_view.Watermark = m_model.DefaultOptionSettings.Watermark;

            // The header state is assigned before the three child flags and their texts. This is
            // the same order used by every load in this controller.
            m_view.HeaderOptional = m_model.DefaultOptionSettings.HeaderOptional;
            m_view.AuthorOptional = m_model.DefaultOptionSettings.AuthorOptional;
            m_view.Author = m_model.DefaultOptionSettings.Author;
            m_view.DateAndTimeOptional = m_model.DefaultOptionSettings.DateAndTimeOptional;
            m_view.LegalOptional = m_model.DefaultOptionSettings.LegalOptional;
            m_view.Legal = m_model.DefaultOptionSettings.Legal;
        }

        /// <summary>
        /// Copies ExportProjectSettings into the view, field by field, in the same order as
        /// LoadDefaults.
        /// </summary>
        public void LoadExportSettingsValues()
        {
            m_view.DateTimeFormat = m_model.ExportProjectSettings.DateTimeFormat;
            m_view.DateTimePosition = m_model.ExportProjectSettings.DateTimePosition;
            m_view.ImgPosition = m_model.ExportProjectSettings.ImgPosition;

            // File.Exists returns false for a missing file and also for a null, empty or malformed
            // path. In any of those cases the view gets the default image path instead.
            if (File.Exists(m_model.ExportProjectSettings.ImgPath))
                m_view.ImgPath = m_model.ExportProjectSettings.ImgPath;
            else
                m_view.ImgPath = m_model.DefaultOptionSettings.ImgPath;

            m_view.HeaderFooterPosition = m_model.ExportProjectSettings.HeaderFooterPosition;
            m_view.HeaderFooterText = m_model.ExportProjectSettings.HeaderFooterText;
            m_view.Bold = m_model.ExportProjectSettings.Bold;
            m_view.Italic = m_model.ExportProjectSettings.Italic;
            m_view.Underline = m_model.ExportProjectSettings.Underline;
            m_view.AlignLeft = m_model.ExportProjectSettings.AlignLeft;
            m_view.AlignCenter = m_model.ExportProjectSettings.AlignCenter;
            m_view.AlignRight = m_model.ExportProjectSettings.AlignRight;
            m_view.SelectedColor = m_model.ExportProjectSettings.SelectedColor;
            m_view.SelectedFontSize = m_model.ExportProjectSettings.SelectedFontSize;
            m_view.SelectedFont = m_model.ExportProjectSettings.SelectedFont;
            m_view.Watermark = m_model.ExportProjectSettings.Watermark;

            m_view.HeaderOptional = m_model.ExportProjectSettings.HeaderOptional;
            m_view.AuthorOptional = m_model.ExportProjectSettings.AuthorOptional;
            m_view.Author = m_model.ExportProjectSettings.Author;
            m_view.DateAndTimeOptional = m_model.ExportProjectSettings.DateAndTimeOptional;
            m_view.LegalOptional = m_model.ExportProjectSettings.LegalOptional;
            m_view.Legal = m_model.ExportProjectSettings.Legal;
        }

        /// <summary>
        /// Copies OptionsSettings into the view, using the same image-path fallback as
        /// LoadExportSettingsValues.
        /// </summary>
        public void LoadValues()
        {
            m_view.DateTimeFormat = m_model.OptionsSettings.DateTimeFormat;
            m_view.DateTimePosition = m_model.OptionsSettings.DateTimePosition;
            m_view.ImgPosition = m_model.OptionsSettings.ImgPosition;

            // A stored path whose file has since been deleted is replaced in the view by the image
            // path from DefaultOptionSettings.
            if (File.Exists(m_model.OptionsSettings.ImgPath))
                m_view.ImgPath = m_model.OptionsSettings.ImgPath;
            else
                m_view.ImgPath = m_model.DefaultOptionSettings.ImgPath;

            m_view.HeaderFooterPosition = m_model.OptionsSettings.HeaderFooterPosition;
            m_view.HeaderFooterText = m_model.OptionsSettings.HeaderFooterText;
            m_view.Bold = m_model.OptionsSettings.Bold;
            m_view.Italic = m_model.OptionsSettings.Italic;
            m_view.Underline = m_model.OptionsSettings.Underline;
            m_view.AlignLeft = m_model.OptionsSettings.AlignLeft;
            m_view.AlignCenter = m_model.OptionsSettings.AlignCenter;
            m_view.AlignRight = m_model.OptionsSettings.AlignRight;
            m_view.SelectedColor = m_model.OptionsSettings.SelectedColor;
            m_view.SelectedFontSize = m_model.OptionsSettings.SelectedFontSize;
            m_view.SelectedFont = m_model.OptionsSettings.SelectedFont;
            m_view.Watermark = m_model.OptionsSettings.Watermark;

            m_view.HeaderOptional = m_model.OptionsSettings.HeaderOptional;
            m_view.AuthorOptional = m_model.OptionsSettings.AuthorOptional;
            m_view.Author = m_model.OptionsSettings.Author;
            m_view.DateAndTimeOptional = m_model.OptionsSettings.DateAndTimeOptional;
            m_view.LegalOptional = m_model.OptionsSettings.LegalOptional;
            m_view.Legal = m_model.OptionsSettings.Legal;
        }
        /// <summary>
        /// Shows an open-file dialog filtered by FILTER and starting in the application's documents
        /// folder. Whatever the helper returns becomes the view's image path.
        /// </summary>
        public void SelectPath()
        {
            m_view.ImgPath = SelsaRen.Common.UI.DialogHelper.ShowOpenFileDialog(m_view, DependencyExplorer.Properties.GuiStrings.OpenDialogCaption, FILTER, string.Empty, AppSettings.DEMyDocumentsFolder);
        }
        /// <summary>
        /// Saves the view's current values as the new DefaultOptionSettings. Every later
        /// LoadDefaults call returns these values.
        /// </summary>
        public void SetDefaults()
        {
            m_model.DefaultOptionSettings.DateTimeFormat = m_view.DateTimeFormat;
            m_model.DefaultOptionSettings.DateTimePosition = m_view.DateTimePosition;
            m_model.DefaultOptionSettings.ImgPosition = m_view.ImgPosition;
            // The path is saved as shown in the view, without a File.Exists check.
            m_model.DefaultOptionSettings.ImgPath = m_view.ImgPath;
            m_model.DefaultOptionSettings.HeaderFooterPosition = m_view.HeaderFooterPosition;
            m_model.DefaultOptionSettings.HeaderFooterText = m_view.HeaderFooterText;
            m_model.DefaultOptionSettings.Bold = m_view.Bold;
            m_model.DefaultOptionSettings.Italic = m_view.Italic;
            m_model.DefaultOptionSettings.Underline = m_view.Underline;
            m_model.DefaultOptionSettings.AlignLeft = m_view.AlignLeft;
            m_model.DefaultOptionSettings.AlignCenter = m_view.AlignCenter;
            m_model.DefaultOptionSettings.AlignRight = m_view.AlignRight;
            m_model.DefaultOptionSettings.SelectedColor = m_view.SelectedColor;
            m_model.DefaultOptionSettings.SelectedFontSize = m_view.SelectedFontSize;
            m_model.DefaultOptionSettings.SelectedFont = m_view.SelectedFont;
            m_model.DefaultOptionSettings.Watermark = m_view.Watermark;

            m_model.DefaultOptionSettings.HeaderOptional = m_view.HeaderOptional;
            m_model.DefaultOptionSettings.AuthorOptional = m_view.AuthorOptional;
            m_model.DefaultOptionSettings.Author = m_view.Author;
            m_model.DefaultOptionSettings.DateAndTimeOptional = m_view.DateAndTimeOptional;
            m_model.DefaultOptionSettings.LegalOptional = m_view.LegalOptional;
            m_model.DefaultOptionSettings.Legal = m_view.Legal;
        }
        /// <summary>
        /// Resets ExportProjectSettings from OptionsSettings, except for the header-related fields.
        /// Those six fields are taken from the view, so the view should already show the intended
        /// header state before this call.
        /// </summary>
        public void SetDefaultsProjectSettings()
        {
            m_model.ExportProjectSettings.DateTimeFormat = m_model.OptionsSettings.DateTimeFormat;
            m_model.ExportProjectSettings.DateTimePosition = m_model.OptionsSettings.DateTimePosition;
            m_model.ExportProjectSettings.ImgPosition = m_model.OptionsSettings.ImgPosition;

            // If the general options' image file no longer exists, the image path from
            // DefaultOptionSettings is used.
            if (File.Exists(m_model.OptionsSettings.ImgPath))
                m_model.ExportProjectSettings.ImgPath = m_model.OptionsSettings.ImgPath;
            else
                m_model.ExportProjectSettings.ImgPath = m_model.DefaultOptionSettings.ImgPath;

            m_model.ExportProjectSettings.HeaderFooterPosition = m_model.OptionsSettings.HeaderFooterPosition;
            m_model.ExportProjectSettings.HeaderFooterText = m_model.OptionsSettings.HeaderFooterText;
            m_model.ExportProjectSettings.Bold = m_model.OptionsSettings.Bold;
            m_model.ExportProjectSettings.Italic = m_model.OptionsSettings.Italic;
            m_model.ExportProjectSettings.Underline = m_model.OptionsSettings.Underline;
            m_model.ExportProjectSettings.AlignLeft = m_model.OptionsSettings.AlignLeft;
            m_model.ExportProjectSettings.AlignCenter = m_model.OptionsSettings.AlignCenter;
            m_model.ExportProjectSettings.AlignRight = m_model.OptionsSettings.AlignRight;
            m_model.ExportProjectSettings.SelectedColor = m_model.OptionsSettings.SelectedColor;
            m_model.ExportProjectSettings.SelectedFontSize = m_model.OptionsSettings.SelectedFontSize;
            m_model.ExportProjectSettings.SelectedFont = m_model.OptionsSettings.SelectedFont;
            m_model.ExportProjectSettings.Watermark = m_model.OptionsSettings.Watermark;

            // These six fields come from the view, not from OptionsSettings.
            m_model.ExportProjectSettings.HeaderOptional = m_view.HeaderOptional;
            m_model.ExportProjectSettings.AuthorOptional = m_view.AuthorOptional;
            m_model.ExportProjectSettings.Author = m_view.Author;
            m_model.ExportProjectSettings.DateAndTimeOptional = m_view.DateAndTimeOptional;
            m_model.ExportProjectSettings.LegalOptional = m_view.LegalOptional;
            m_model.ExportProjectSettings.Legal = m_view.Legal;
        }

        /// <summary>
        /// Assigns the toolbar images for the formatting and alignment buttons and the glyph on the
        /// image-path editor's first button.
        /// </summary>
        public void SetIcons()
        {
            m_view.BoldButtonImage = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.Bold24);
            m_view.ItalicButtonImage = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.Italic24);
            m_view.UnderlineButtonImage = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.Underline24);
            m_view.AligntLeftButtonImage = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.AlignLeft24);
            m_view.AlignCenterButtonImage = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.AlignCenter24);
            m_view.AlignRightButtonImage = SelsaRen.Common.UI.IconsExtensions.Button(SelsaRen.Common.UI.Icons.AlignRight24);
            // The button kind must be Glyph before the custom image is assigned; that is the kind
            // that lets the button show it.
            m_view.ImageBtn.Properties.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            m_view.ImageBtn.Properties.Buttons[0].ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.RibbonSmall(SelsaRen.Common.UI.Icons.FOSourceControlCheckOut);
        }
        /// <summary>
        /// Writes the view into ExportProjectSettings. Nothing is written when that set is null.
        /// </summary>
        public void SetProjectSettingsValues()
        {
          
            // When ExportProjectSettings is null, the whole write-back is skipped silently, and no
            // field is partly written.
            if (m_model.ExportProjectSettings != null)
            {
                m_model.ExportProjectSettings.DateTimeFormat = m_view.DateTimeFormat;
                m_model.ExportProjectSettings.DateTimePosition = m_view.DateTimePosition;
                m_model.ExportProjectSettings.ImgPosition = m_view.ImgPosition;

                // If the chosen image file is missing or the path is invalid, the image path from
                // DefaultPrintSettings is stored instead.
                if (File.Exists(m_view.ImgPath))
                    m_model.ExportProjectSettings.ImgPath = m_view.ImgPath;
                else
                    m_model.ExportProjectSettings.ImgPath = m_model.DefaultPrintSettings.ImgPath;

                m_model.ExportProjectSettings.HeaderFooterPosition = m_view.HeaderFooterPosition;
                m_model.ExportProjectSettings.HeaderFooterText = m_view.HeaderFooterText;
                m_model.ExportProjectSettings.Bold = m_view.Bold;
                m_model.ExportProjectSettings.Italic = m_view.Italic;
                m_model.ExportProjectSettings.Underline = m_view.Underline;
                m_model.ExportProjectSettings.AlignLeft = m_view.AlignLeft;
                m_model.ExportProjectSettings.AlignCenter = m_view.AlignCenter;
                m_model.ExportProjectSettings.AlignRight = m_view.AlignRight;
                m_model.ExportProjectSettings.SelectedColor = m_view.SelectedColor;
                m_model.ExportProjectSettings.SelectedFontSize = m_view.SelectedFontSize;
                m_model.ExportProjectSettings.SelectedFont = m_view.SelectedFont;
                m_model.ExportProjectSettings.Watermark = m_view.Watermark;

                m_model.ExportProjectSettings.HeaderOptional = m_view.HeaderOptional;
                m_model.ExportProjectSettings.AuthorOptional = m_view.AuthorOptional;
                m_model.ExportProjectSettings.Author = m_view.Author;
                m_model.ExportProjectSettings.DateAndTimeOptional = m_view.DateAndTimeOptional;
                m_model.ExportProjectSettings.LegalOptional = m_view.LegalOptional;
                m_model.ExportProjectSettings.Legal = m_view.Legal;
            }
        }
        /// <summary>
        /// Writes the view into OptionsSettings. Nothing is written when that set is null.
        /// </summary>
        public void SetValues()
        {

            if (m_model.OptionsSettings != null)
            {
                m_model.OptionsSettings.DateTimeFormat = m_view.DateTimeFormat;
                m_model.OptionsSettings.DateTimePosition = m_view.DateTimePosition;
                m_model.OptionsSettings.ImgPosition = m_view.ImgPosition;

                // The fallback here also comes from DefaultPrintSettings.ImgPath, the same as in
                // SetProjectSettingsValues.
                if (File.Exists(m_view.ImgPath))
                    m_model.OptionsSettings.ImgPath = m_view.ImgPath;
                else
                    m_model.OptionsSettings.ImgPath = m_model.DefaultPrintSettings.ImgPath;

                m_model.OptionsSettings.HeaderFooterPosition = m_view.HeaderFooterPosition;
                m_model.OptionsSettings.HeaderFooterText = m_view.HeaderFooterText;
                m_model.OptionsSettings.Bold = m_view.Bold;
                m_model.OptionsSettings.Italic = m_view.Italic;
                m_model.OptionsSettings.Underline = m_view.Underline;
                m_model.OptionsSettings.AlignLeft = m_view.AlignLeft;
                m_model.OptionsSettings.AlignCenter = m_view.AlignCenter;
                m_model.OptionsSettings.AlignRight = m_view.AlignRight;
                m_model.OptionsSettings.SelectedColor = m_view.SelectedColor;
                m_model.OptionsSettings.SelectedFontSize = m_view.SelectedFontSize;
                m_model.OptionsSettings.SelectedFont = m_view.SelectedFont;
                m_model.OptionsSettings.Watermark = m_view.Watermark;

                m_model.OptionsSettings.HeaderOptional = m_view.HeaderOptional;
                m_model.OptionsSettings.AuthorOptional = m_view.AuthorOptional;
                m_model.OptionsSettings.Author = m_view.Author;
                m_model.OptionsSettings.DateAndTimeOptional = m_view.DateAndTimeOptional;
                m_model.OptionsSettings.LegalOptional = m_view.LegalOptional;
                m_model.OptionsSettings.Legal = m_view.Legal;
            }


        }

        /// <summary>
        /// Derives the header check box state from the three child check boxes after one of them
        /// changes.
        /// </summary>
        public void UpdateHeader()
        {
            // True only while HeaderOptionalChecked is writing the children. Leaving early here
            // stops the header from being recomputed from a partly updated set.
            if (m_disableChange)
                return;

            // Single & and | evaluate all three flags. Example: Author true, DateAndTime false,
            // Legal false gives allChecked false and someChecked true.
            bool allChecked = m_view.AuthorOptional & m_view.DateAndTimeOptional & m_view.LegalOptional;
            bool someChecked = m_view.AuthorOptional | m_view.DateAndTimeOptional | m_view.LegalOptional;
            if (allChecked)
            {
              // If all three children are checked and the header is not yet checked, the header
              // becomes Checked and the method stops.
              if (m_view.HeaderOptional != CheckState.Checked)
              {
                 m_view.HeaderOptional = CheckState.Checked;
                 return;
               }
            }

            // When some children are checked but not all, as in the example above, the header
            // becomes Indeterminate.
            if (someChecked)
            {
                m_view.HeaderOptional = CheckState.Indeterminate; 
            }
            else
            {
                // When no child is checked, the header becomes Unchecked. It is assigned only if
                // it is not already in that state.
                if (m_view.HeaderOptional != CheckState.Unchecked)
                    m_view.HeaderOptional = CheckState.Unchecked;
            }
        }

        #endregion
    }
}
