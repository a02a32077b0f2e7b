/*
 * Moves the custom print text settings (date/time, logo image, header/footer text, font styling,
 * watermark) between the CustomText view and the shared AppSettings singleton. ApplyUILanguage
 * fills the view's choice lists first. LoadDefaults or LoadValues then fill the view from
 * DefaultPrintSettings or ExportProjectSettings. SetCurrentValues writes the view back into
 * CurrentPrint and notifies listeners, and SetDefaults writes it into DefaultPrintSettings
 * instead. SetValues makes CurrentPrint the active Settings object. Where an image path points to
 * a missing file, the default image path is used instead.
 */
using System.Globalization;
using System.IO;
using SelsaRen.Common.UI;
using DependencyExplorer.Properties;
using DependencyExplorer.View.Controls.Print;
using DevExpress.XtraEditors.Controls;

namespace DependencyExplorer.Controller.Controls
{
    internal class CustomTextController
    {
        /// <summary>
        /// Open-file filter: the first entry accepts the four listed image extensions, and the
        /// second accepts any file.
        /// </summary>
        private const string FILTER = "Image files (*.jpg, *.jpeg, *.bmp, *.png) | *.jpg; *.jpeg; *.bmp; *.png|All files (*.*)|*.*";

        private AppSettings m_model;
        private CustomText m_view;

        public CustomTextController(CustomText view)
        {
            m_view = view;
            // The singleton is read once here, so every method works on the same settings instance
            // that PrintFormController also uses.
            m_model = AppSettings.Instance;
        }

        /// <summary>
        /// Every list is cleared before it is refilled, so calling this again after a language
        /// switch replaces the entries instead of appending duplicates.
        /// </summary>
        public void ApplyUILanguage()
        {
            ComboBoxItemCollection items = null;
            items = m_view.FontItems;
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

            // Font sizes are stored as integers from 3 to 12.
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

            // The image position and header/footer lists offer three choices, but the date/time
            // list offers only two. PrintFormController compares the stored position against these
            // same localized strings when it decides where to draw.
            items = m_view.ImagePositionItems;
            items.Clear();
            items.Add(GuiStrings.PositionHeader);
            items.Add(GuiStrings.PositionFooter);
            items.Add(GuiStrings.PositionHeaderAndFooter);

            items = m_view.DateTimePositionItems;
            items.Clear();
            items.Add(GuiStrings.PositionHeader);
            items.Add(GuiStrings.PositionFooter);

            items = m_view.HeaderAndFooterItems;
            items.Clear();
            items.Add(GuiStrings.PositionHeader);
            items.Add(GuiStrings.PositionFooter);
            items.Add(GuiStrings.PositionHeaderAndFooter);

            // Date/time formats come from the current culture's patterns, so the offered formats
            // follow the culture the application runs under.
            items = m_view.DateTimeFormatItems;
            items.Clear();
            foreach (var dateTime in DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns())
            {
                items.Add(dateTime);
            }
        }

        /// <summary>
        /// Copies each field of DefaultPrintSettings into the matching view property without
        /// checks, including an image path whose file may not exist.
        /// </summary>
        public void LoadDefaults()
        {
            m_view.DateTimeFormat = m_model.DefaultPrintSettings.DateTimeFormat;
            m_view.DateTimePosition = m_model.DefaultPrintSettings.DateTimePosition;
            m_view.ImgPosition = m_model.DefaultPrintSettings.ImgPosition;
            m_view.ImgPath = m_model.DefaultPrintSettings.ImgPath;
            m_view.HeaderFooterPosition = m_model.DefaultPrintSettings.HeaderFooterPosition;
            m_view.HeaderFooterText = m_model.DefaultPrintSettings.HeaderFooterText;
            m_view.Bold = m_model.DefaultPrintSettings.Bold;
            m_view.Italic = m_model.DefaultPrintSettings.Italic;
            m_view.Underline = m_model.DefaultPrintSettings.Underline;
            m_view.AlignLeft = m_model.DefaultPrintSettings.AlignLeft;
            m_view.AlignCenter = m_model.DefaultPrintSettings.AlignCenter;
            m_view.AlignRight = m_model.DefaultPrintSettings.AlignRight;
            m_view.SelectedColor = m_model.DefaultPrintSettings.SelectedColor;
            m_view.SelectedFontSize = m_model.DefaultPrintSettings.SelectedFontSize;
            m_view.SelectedFont = m_model.DefaultPrintSettings.SelectedFont;
            m_view.Watermark = m_model.DefaultPrintSettings.Watermark;
        }

        /// <summary>
        /// Same field mapping as LoadDefaults but sourced from ExportProjectSettings, except that
        /// the image path is validated first.
        /// </summary>
        public void LoadValues()
        {
            m_view.DateTimeFormat = m_model.ExportProjectSettings.DateTimeFormat;
            m_view.DateTimePosition = m_model.ExportProjectSettings.DateTimePosition;
            m_view.ImgPosition = m_model.ExportProjectSettings.ImgPosition;

            // File.Exists returns false for a null, empty or missing path, so all of those cases
            // fall back to the default image path.
            if (File.Exists(m_model.ExportProjectSettings.ImgPath))
            {
                m_view.ImgPath = m_model.ExportProjectSettings.ImgPath;
            }
            else
            {
                m_view.ImgPath = m_model.DefaultPrintSettings.ImgPath;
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
        }

        public void SelectPath()
        {
            // The chosen path goes straight into the view. The dialog starts in the application's
            // documents folder and shows the image filter above.
            m_view.ImgPath = DialogHelper.ShowOpenFileDialog(m_view, GuiStrings.OpenDialogCaption, FILTER, string.Empty, AppSettings.DEMyDocumentsFolder);
        }

        /// <summary>
        /// Does nothing while CurrentPrint is null, for example before a PrintFormController has
        /// cloned the settings or after ClosingForm has cleared them.
        /// </summary>
        public void SetCurrentValues()
        {
            if (m_model.CurrentPrint != null)
            {
                m_model.CurrentPrint.DateTimeFormat = m_view.DateTimeFormat;
                m_model.CurrentPrint.DateTimePosition = m_view.DateTimePosition;
                m_model.CurrentPrint.ImgPosition = m_view.ImgPosition;

                // An image path that does not exist on disk is replaced by the default path, so
                // CurrentPrint never holds a missing file chosen in the view.
                if (File.Exists(m_view.ImgPath))
                {
                    m_model.CurrentPrint.ImgPath = m_view.ImgPath;
                }
                else
                {
                    m_model.CurrentPrint.ImgPath = m_model.DefaultPrintSettings.ImgPath;
                }

                m_model.CurrentPrint.HeaderFooterPosition = m_view.HeaderFooterPosition;
                m_model.CurrentPrint.HeaderFooterText = m_view.HeaderFooterText;
                m_model.CurrentPrint.Bold = m_view.Bold;
                m_model.CurrentPrint.Italic = m_view.Italic;
                m_model.CurrentPrint.Underline = m_view.Underline;
                m_model.CurrentPrint.AlignLeft = m_view.AlignLeft;
                m_model.CurrentPrint.AlignCenter = m_view.AlignCenter;
                m_model.CurrentPrint.AlignRight = m_view.AlignRight;
                m_model.CurrentPrint.SelectedColor = m_view.SelectedColor;
                m_model.CurrentPrint.SelectedFontSize = m_view.SelectedFontSize;
                m_model.CurrentPrint.SelectedFont = m_view.SelectedFont;
                m_model.CurrentPrint.Watermark = m_view.Watermark;

                // Raised only after all fields are written, so subscribers see a complete,
                // consistent CurrentPrint. Null sender and args are passed because no event data
                // is used.
                if (m_view.ValueChanged != null)
                {
                    m_view.ValueChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Writes the view into DefaultPrintSettings. Unlike SetCurrentValues, the image path is
        /// stored here without an existence check.
        /// </summary>
        public void SetDefaults()
        {
            m_model.DefaultPrintSettings.DateTimeFormat = m_view.DateTimeFormat;
            m_model.DefaultPrintSettings.DateTimePosition = m_view.DateTimePosition;
            m_model.DefaultPrintSettings.ImgPosition = m_view.ImgPosition;
            m_model.DefaultPrintSettings.ImgPath = m_view.ImgPath;
            m_model.DefaultPrintSettings.HeaderFooterPosition = m_view.HeaderFooterPosition;
            m_model.DefaultPrintSettings.HeaderFooterText = m_view.HeaderFooterText;
            m_model.DefaultPrintSettings.Bold = m_view.Bold;
            m_model.DefaultPrintSettings.Italic = m_view.Italic;
            m_model.DefaultPrintSettings.Underline = m_view.Underline;
            m_model.DefaultPrintSettings.AlignLeft = m_view.AlignLeft;
            m_model.DefaultPrintSettings.AlignCenter = m_view.AlignCenter;
            m_model.DefaultPrintSettings.AlignRight = m_view.AlignRight;
            m_model.DefaultPrintSettings.SelectedColor = m_view.SelectedColor;
            m_model.DefaultPrintSettings.SelectedFontSize = m_view.SelectedFontSize;
            m_model.DefaultPrintSettings.SelectedFont = m_view.SelectedFont;
            m_model.DefaultPrintSettings.Watermark = m_view.Watermark;
        }

        public void SetIcons()
        {
            m_view.BoldButtonImage = Icons.Bold.Button();
            m_view.ItalicButtonImage = Icons.Italic.Button();
            m_view.UnderlineButtonImage = Icons.Underline.Button();
            m_view.AligntLeftButtonImage = Icons.AlignLeft.Button();
            m_view.AlignCenterButtonImage = Icons.AlignCenter.Button();
            m_view.AlignRightButtonImage = Icons.AlignRight.Button();

            // Turns the first button of the image path editor into a glyph button so that it can
            // show the image icon.
            m_view.ImageBtn.Properties.Buttons[0].Kind = ButtonPredefines.Glyph;
            m_view.ImageBtn.Properties.Buttons[0].ImageOptions.Image = Icons.Image.RibbonSmall();
        }

        /// <summary>
        /// Assigns the reference, not a copy, so Settings and CurrentPrint become the same object
        /// until PrintFormController clones Settings again.
        /// </summary>
        public void SetValues()
        {
            m_model.Settings = m_model.CurrentPrint;
        }
    }
}
