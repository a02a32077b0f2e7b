/*
 * Moves export settings between the ExportOptions view and three settings objects on the
 * AppSettings model: DefaultOptionSettings, OptionsSettings and ExportProjectSettings. These
 * settings cover the header and footer text, the image, the watermark, the font and style, and the
 * optional author, date and legal lines. Each Load method copies one store into the view. Each Set
 * method copies the view, or in SetDefaultsProjectSettings mostly OptionsSettings, into one store,
 * so the caller picks the direction and the store by picking the method. ImgPath gets special
 * care: most copies check that the file exists and otherwise substitute a default path.
 * HeaderOptionalChecked and UpdateHeader keep a three-state header checkbox in step with the
 * author, date-and-time and legal checkboxes, and share a flag that stops one from undoing the
 * other.
 */
using System;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;

using SelsaRen.Common.UI;
using DependencyExplorer.View.Controls;
using DependencyExplorer.Properties;
using DependencyExplorer.View.Controls.Options;

namespace DependencyExplorer.Controller.Controls
{
    public class ExportOptionsController
    {
        /// <summary>
        /// Open-file dialog filter made of two description|pattern pairs joined by '|': the first
        /// limits the list to JPEG, BMP and PNG extensions, and the second shows all files.
        /// </summary>
        private const string FILTER = "Image files (*.jpg, *.jpeg, *.bmp, *.png) | *.jpg; *.jpeg; *.bmp; *.png|All files (*.*)|*.*";

        /// <summary>
        /// True only while HeaderOptionalChecked is pushing the header state down to the three
        /// child checkboxes; UpdateHeader returns at once while it is set, so those programmatic
        /// changes are not fed back into the header.
        /// </summary>
        private bool m_disableChange;
        /// <summary>
        /// Value HeaderOptionalChecked copies into the author, date-and-time and legal checkboxes:
        /// true for a Checked header and false for an Unchecked one.
        /// </summary>
        private bool m_headerCheckedState;
        /// <summary>
        /// Holds all three stores this class reads and writes; nothing is cached locally, so each
        /// access sees the model's current objects.
        /// </summary>
        private AppSettings m_model;
        /// <summary>
        /// The options control whose properties are read and written; it also supplies the list
        /// collections and the image button editor.
        /// </summary>
        private ExportOptions m_view; 

        public ExportOptionsController(ExportOptions view)
        {
            m_view = view;
            // Every controller in this namespace takes its model from AppSettings.Instance.
            m_model = AppSettings.Instance;
        }

        /// <summary>
        /// Rebuilds every list-backed choice in the view with captions from GuiStrings. Each list
        /// is cleared before it is filled, so calling this again, for example after a language
        /// change, replaces the entries rather than appending to them.
        /// </summary>
        public void ApplyUILanguage()
        {
            // Read from the current thread's culture, so the format list offers that culture's
            // patterns and changes when the culture changes.
            var allDateTimePatterns = DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns();
           
            // The same items variable is reused for each list in turn; each list is cleared before
            // it is filled.
            var items = m_view.FontItems;
            items.Clear();
            items.Add(GuiStrings.FontArial);
            items.Add(GuiStrings.FontArialBlack);
            items.Add(GuiStrings.FontCalibri);
            items.Add(GuiStrings.FontCalibriLight);
            items.Add(GuiStrings.FontCambria);
            items.Add(GuiStrings.FontConsolas);
            items.Add(GuiStrings.FontCourier);
            items.Add(GuiStrings.FontHelvetica);
            items.Add(GuiStrings.FontLucindaSans);
            items.Add(GuiStrings.FontNirmalaUI);
            items.Add(GuiStrings.FontSegoeUI);
            items.Add(GuiStrings.FontTahoma);

            // Font sizes are added as the integers 3 through 12, not as strings, so the view
            // receives numeric items.
            items = m_view.FontSizeItems;
            items.Clear();
            items.Add(3);
            items.Add(4);
            items.Add(5);
            items.Add(6);
            items.Add(7);
            items.Add(8);
            items.Add(9);
            items.Add(10);
            items.Add(11);
            items.Add(12);
            
            // The image list and the header/footer text list each offer three placements, added in
            // the same order: header, footer, both.
            items = m_view.ImagePositionItems;
            items.Clear();
            items.Add(GuiStrings.PositionHeader);
            items.Add(GuiStrings.PositionFooter);
            items.Add(GuiStrings.PositionHeaderAndFooter);

            // Date and time can be placed only in the header or the footer, so this list leaves
            // out the combined entry that the other two position lists have.
            items = m_view.DateTimePositionItems;
            items.Clear();
            items.Add(GuiStrings.PositionHeader);
            items.Add(GuiStrings.PositionFooter);

            items = m_view.HeaderAndFooterItems;
            items.Clear();
            items.Add(GuiStrings.PositionHeader);
            items.Add(GuiStrings.PositionFooter);
            items.Add(GuiStrings.PositionHeaderAndFooter);

            items = m_view.DateTimeFormatItems;
            items.Clear();
            // One entry per pattern returned, in the order the culture supplies them.
            foreach (string dateTimePattern in allDateTimePatterns)
            {
                items.Add(dateTimePattern);
            }
        }

        /// <summary>
        /// Copies all 22 export fields from DefaultOptionSettings into the view. Unlike LoadValues,
        /// it takes ImgPath as stored, without checking that the file exists.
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
            m_view.HeaderOptional = m_model.DefaultOptionSettings.HeaderOptional;
            m_view.AuthorOptional = m_model.DefaultOptionSettings.AuthorOptional;
            m_view.Author = m_model.DefaultOptionSettings.Author;
            m_view.DateAndTimeOptional = m_model.DefaultOptionSettings.DateAndTimeOptional;
            m_view.LegalOptional = m_model.DefaultOptionSettings.LegalOptional;
            m_view.Legal = m_model.DefaultOptionSettings.Legal;
        }

        /// <summary>
        /// Shows the saved OptionsSettings in the view, field for field.
        /// </summary>
        public void LoadValues()
        {
            m_view.DateTimeFormat = m_model.OptionsSettings.DateTimeFormat;
            m_view.DateTimePosition = m_model.OptionsSettings.DateTimePosition;
            m_view.ImgPosition = m_model.OptionsSettings.ImgPosition;
            // ImgPath is the only field that is checked. File.Exists returns false for a null,
            // empty or unreachable path, so a deleted logo file makes the view show
            // DefaultOptionSettings.ImgPath instead.
            if (File.Exists(m_model.OptionsSettings.ImgPath))
            {
                m_view.ImgPath = m_model.OptionsSettings.ImgPath;
            }
            else
            {
                m_view.ImgPath = m_model.DefaultOptionSettings.ImgPath;
            }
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
        /// Lets the user pick an image file through DialogHelper, starting in
        /// AppSettings.DEMyDocumentsFolder with FILTER applied.
        /// </summary>
        public void SelectPath()
        {
            string filter = FILTER;
            string path = DialogHelper.ShowOpenFileDialog(m_view, GuiStrings.OpenDialogCaption,
                filter, String.Empty, AppSettings.DEMyDocumentsFolder);
            // The returned string is assigned as it is; the existence check happens only later,
            // when a Set method stores the path.
            m_view.ImgPath = path;
        }

        /// <summary>
        /// Stores the view into OptionsSettings, which is the store LoadValues reads from and
        /// SetDefaultsProjectSettings copies.
        /// </summary>
        public void SetValues()
        {
            // With no OptionsSettings object, the call does nothing and the view's values are not
            // kept.
            if (m_model.OptionsSettings != null)
            {
                m_model.OptionsSettings.DateTimeFormat = m_view.DateTimeFormat;
                m_model.OptionsSettings.DateTimePosition = m_view.DateTimePosition;
                m_model.OptionsSettings.ImgPosition = m_view.ImgPosition;
                // A path that no longer names an existing file is replaced by
                // DefaultPrintSettings.ImgPath. That is the print defaults object, whereas the
                // Load methods fall back to DefaultOptionSettings.ImgPath.
                if (File.Exists(m_view.ImgPath))
                {
                    m_model.OptionsSettings.ImgPath = m_view.ImgPath;
                }
                else
                {
                    m_model.OptionsSettings.ImgPath = m_model.DefaultPrintSettings.ImgPath;
                }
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
        /// Makes the current view the new option defaults, which LoadDefaults and the ImgPath
        /// fallbacks in the Load methods then read.
        /// </summary>
        public void SetDefaults()
        {
            m_model.DefaultOptionSettings.DateTimeFormat = m_view.DateTimeFormat;
            m_model.DefaultOptionSettings.DateTimePosition = m_view.DateTimePosition;
            m_model.DefaultOptionSettings.ImgPosition = m_view.ImgPosition;
            // Stored even when the file does not exist, so a later fallback to
            // DefaultOptionSettings.ImgPath can itself point at a missing file.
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
        /// Does the same copy as SetValues, but into ExportProjectSettings, and is skipped when
        /// that object is null.
        /// </summary>
        public void SetProjectSettingsValues()
        {
            if (m_model.ExportProjectSettings != null)
            {
                m_model.ExportProjectSettings.DateTimeFormat = m_view.DateTimeFormat;
                m_model.ExportProjectSettings.DateTimePosition = m_view.DateTimePosition;
                m_model.ExportProjectSettings.ImgPosition = m_view.ImgPosition;
                // As in SetValues, a missing image file is stored as DefaultPrintSettings.ImgPath.
                if (File.Exists(m_view.ImgPath))
                {
                    m_model.ExportProjectSettings.ImgPath = m_view.ImgPath;
                }
                else
                {
                    m_model.ExportProjectSettings.ImgPath = m_model.DefaultPrintSettings.ImgPath;
                }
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
        /// Resets ExportProjectSettings from the saved OptionsSettings. Neither object is checked
        /// for null here.
        /// </summary>
        public void SetDefaultsProjectSettings()
        {
            m_model.ExportProjectSettings.DateTimeFormat = m_model.OptionsSettings.DateTimeFormat;
            m_model.ExportProjectSettings.DateTimePosition = m_model.OptionsSettings.DateTimePosition;
            m_model.ExportProjectSettings.ImgPosition = m_model.OptionsSettings.ImgPosition;
            // The ImgPath fallback here is DefaultOptionSettings.ImgPath, matching the Load
            // methods.
            if (File.Exists(m_model.OptionsSettings.ImgPath))
            {
                m_model.ExportProjectSettings.ImgPath = m_model.OptionsSettings.ImgPath;
            }
            else
            {
                m_model.ExportProjectSettings.ImgPath = m_model.DefaultOptionSettings.ImgPath;
            }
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
            // The six author, date-and-time and legal fields come from the view, not from
            // OptionsSettings, so the view must already hold the wanted values when this runs.
            m_model.ExportProjectSettings.HeaderOptional = m_view.HeaderOptional;
            m_model.ExportProjectSettings.AuthorOptional = m_view.AuthorOptional;
            m_model.ExportProjectSettings.Author = m_view.Author;
            m_model.ExportProjectSettings.DateAndTimeOptional = m_view.DateAndTimeOptional;
            m_model.ExportProjectSettings.LegalOptional = m_view.LegalOptional;
            m_model.ExportProjectSettings.Legal = m_view.Legal;
        }

        /// <summary>
        /// Does for ExportProjectSettings what LoadValues does for OptionsSettings: it shows the
        /// project export settings in the view. There is no null check on ExportProjectSettings.
        /// </summary>
        public void LoadExportSettingsValues()
        {
            m_view.DateTimeFormat = m_model.ExportProjectSettings.DateTimeFormat;
            m_view.DateTimePosition = m_model.ExportProjectSettings.DateTimePosition;
            m_view.ImgPosition = m_model.ExportProjectSettings.ImgPosition;
            // A project image path whose file is gone is shown as DefaultOptionSettings.ImgPath.
            if (File.Exists(m_model.ExportProjectSettings.ImgPath))
            {
                m_view.ImgPath = m_model.ExportProjectSettings.ImgPath;
            }
            else
            {
                m_view.ImgPath = m_model.DefaultOptionSettings.ImgPath;
            }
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
        /// Assigns the icon images for the bold, italic, underline and alignment buttons and for
        /// the image picker button.
        /// </summary>
        public void SetIcons()
        {
            m_view.BoldButtonImage = Icons.Bold.Button();
            m_view.ItalicButtonImage = Icons.Italic.Button(); 
            m_view.UnderlineButtonImage = Icons.Underline.Button(); 
            m_view.AligntLeftButtonImage = Icons.AlignLeft.Button(); 
            m_view.AlignCenterButtonImage = Icons.AlignCenter.Button(); 
            m_view.AlignRightButtonImage = Icons.AlignRight.Button(); 
            // Setting Kind to Glyph lets the first button of ImageBtn show the picture assigned on
            // the next line instead of a predefined symbol. Indexing Buttons[0] assumes the editor
            // has at least one button.
            m_view.ImageBtn.Properties.Buttons[0].Kind = ButtonPredefines.Glyph;
            m_view.ImageBtn.Properties.Buttons[0].ImageOptions.Image = Icons.InsertPictureFromFile.RibbonSmall();
        }

        /// <summary>
        /// Responds to a change of the three-state header checkbox by pushing its state down to the
        /// author, date-and-time and legal checkboxes.
        /// </summary>
        public void HeaderOptionalChecked()
        {
            // An Indeterminate header with all three children checked is forced to Unchecked; any
            // other Indeterminate case leaves every checkbox as it is.
            if (m_view.HeaderOptional == CheckState.Indeterminate)
            {
                if (m_view.AuthorOptional && m_view.DateAndTimeOptional && m_view.LegalOptional)
                {
                    // if all checkbox are checked and you click header chechkbox that want to check all checkbox
                    m_headerCheckedState = false;
                    // Only the header changes here; the children are not touched in this branch.
                    m_view.HeaderOptional = CheckState.Unchecked;
                }
            }
            else
            {
                // Example: a Checked header gives true, so all three children become checked; an
                // Unchecked header clears all three.
                if (m_view.HeaderOptional == CheckState.Unchecked)
                {
                    m_headerCheckedState = false;
                }
                else
                {
                    m_headerCheckedState = true;
                }

                // The flag brackets the three assignments, so UpdateHeader returns early if it
                // runs because of them and cannot change the header in the middle of the update.
                m_disableChange = true;
                m_view.AuthorOptional = m_headerCheckedState;
                m_view.DateAndTimeOptional = m_headerCheckedState;
                m_view.LegalOptional = m_headerCheckedState;
                m_disableChange = false;
            }
        }

        /// <summary>
        /// Derives the header checkbox from the three child checkboxes; it does nothing while
        /// HeaderOptionalChecked is setting them.
        /// </summary>
        public void UpdateHeader()
        {
            if (m_disableChange)
            {
                return;
            }

            bool authorDateLegalChecked = m_view.AuthorOptional && m_view.DateAndTimeOptional && m_view.LegalOptional;
            // True when at least one of the three children is checked (logical OR).
            bool authorDateLegalUnchecked = m_view.AuthorOptional || m_view.DateAndTimeOptional || m_view.LegalOptional;
            
            // With all three children checked and the header not yet Checked, the header becomes
            // Checked and the method returns before the later tests.
            if (authorDateLegalChecked)
            {
                if (m_view.HeaderOptional != CheckState.Checked)
                {
                    m_view.HeaderOptional = CheckState.Checked;
                    return;
                }
            }
           
            // Example: author checked but date and legal not makes the header Indeterminate; with
            // none checked it is set to Unchecked unless it already is.
            if (authorDateLegalUnchecked)
            {
                m_view.HeaderOptional = CheckState.Indeterminate;
            }
            else if (m_view.HeaderOptional != CheckState.Unchecked)
            {
                m_view.HeaderOptional = CheckState.Unchecked;
            }
        }
    }
}
