/*
 * Moves custom header, footer, date, image and watermark settings between the CustomText view and
 * objects held by the AppSettings singleton. ApplyUILanguage fills the view's choice lists.
 * LoadDefaults and LoadValues copy DefaultPrintSettings or ExportProjectSettings into the view.
 * SetCurrentValues and SetDefaults copy the view back into CurrentPrint or DefaultPrintSettings.
 * SetValues then makes that CurrentPrint the Settings object used for the next report.
 * CurrentPrint exists only while a PrintFormController has set it, so the code that writes it
 * checks for null first.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.DependencyExplorer.Properties;
using SelsaRen.Common.DependencyExplorer.View.Controls.Print;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.DependencyExplorer.Controller.Controls
{
    internal class CustomTextController
    {
        /// <summary>
        /// Open-file dialog filter made of description|pattern pairs joined by '|': one entry for
        /// the image types and one for all files.
        /// </summary>
        private const string FILTER = "Image files (*.jpg, *.jpeg, *.bmp, *.png) | *.jpg; *.jpeg; *.bmp; *.png|" +
                                      "All files (*.*)|*.*";

        private readonly AppSettings m_model;
        private readonly CustomText m_view;
        /// <summary>
        /// The model is the process-wide AppSettings instance, so this controller and
        /// PrintFormController read and write the same settings objects.
        /// </summary>
        public CustomTextController(CustomText view)
        {
            m_view = view;
            m_model = AppSettings.Instance;
        }

        /// <summary>
        /// Apply language
        /// </summary>
        public void ApplyUILanguage()
        {
            // Each list is cleared before it is refilled, so calling this again after a language
            // change replaces the localized entries instead of adding duplicates.
            var fontItemCollection = m_view.FontItems;
            fontItemCollection.Clear();
            fontItemCollection.Add(GuiStrings.FontArial);
            fontItemCollection.Add(GuiStrings.FontArialBlack);
            fontItemCollection.Add(GuiStrings.FontCalibri);
            fontItemCollection.Add(GuiStrings.FontCalibriLight);
            fontItemCollection.Add(GuiStrings.FontCambria);
            fontItemCollection.Add(GuiStrings.FontConsolas);
            fontItemCollection.Add(GuiStrings.FontCourier);
            fontItemCollection.Add(GuiStrings.FontHelvetica);
            fontItemCollection.Add(GuiStrings.FontLucindaSans);
            fontItemCollection.Add(GuiStrings.FontNirmalaUI);
            fontItemCollection.Add(GuiStrings.FontSegoeUI);
            fontItemCollection.Add(GuiStrings.FontTahoma);

            // The same variable is reused for each of the view's item collections; font sizes
            // offered are the whole numbers 3 through 12.
            fontItemCollection = m_view.FontSizeItems;
            fontItemCollection.Clear();
            fontItemCollection.Add(3);
            fontItemCollection.Add(4);
            fontItemCollection.Add(5);
            fontItemCollection.Add(6);
            fontItemCollection.Add(7);
            fontItemCollection.Add(8);
            fontItemCollection.Add(9);
            fontItemCollection.Add(10);
            fontItemCollection.Add(11);
            fontItemCollection.Add(12);

            // Positions are stored as these localized strings, and
            // PrintFormController.Pd_PrintPage compares the stored value against the same
            // GuiStrings entries to decide where to draw.
            fontItemCollection = m_view.ImagePositionItems;
            fontItemCollection.Clear();
            fontItemCollection.Add(GuiStrings.PositionHeader);
            fontItemCollection.Add(GuiStrings.PositionFooter);
            fontItemCollection.Add(GuiStrings.PositionHeaderAndFooter);

            // Date and time only offer header or footer, unlike the image and text lists, which
            // also offer both.
            fontItemCollection = m_view.DateTimePositionItems;
            fontItemCollection.Clear();
            fontItemCollection.Add(GuiStrings.PositionHeader);
            fontItemCollection.Add(GuiStrings.PositionFooter);

            fontItemCollection = m_view.HeaderAndFooterItems;
            fontItemCollection.Clear();
            fontItemCollection.Add(GuiStrings.PositionHeader);
            fontItemCollection.Add(GuiStrings.PositionFooter);
            fontItemCollection.Add(GuiStrings.PositionHeaderAndFooter);

            // Date formats come from the current culture's patterns, so the list changes with the
            // thread culture, not with GuiStrings.
            fontItemCollection = m_view.DateTimeFormatItems;
            fontItemCollection.Clear();
            foreach (var dateTimePattern in DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns())
                fontItemCollection.Add(dateTimePattern);
        }

        /// <summary>
        /// Load default configuration
        /// </summary>
        public void LoadDefaults()
        {
            // Copies each DefaultPrintSettings field into the matching view property, with no
            // existence check on the image path.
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
        /// Load saved values
        /// </summary>
        public void LoadValues()
        {
            // Copies ExportProjectSettings into the view; only the image path is validated, all
            // other fields are taken as stored.
            m_view.DateTimeFormat = m_model.ExportProjectSettings.DateTimeFormat;
            m_view.DateTimePosition = m_model.ExportProjectSettings.DateTimePosition;
            m_view.ImgPosition = m_model.ExportProjectSettings.ImgPosition;
            // A stored image path whose file no longer exists is replaced by the default image
            // path; File.Exists is false for a null or empty path, so those also fall back.
            if (File.Exists(m_model.ExportProjectSettings.ImgPath))
                m_view.ImgPath = m_model.ExportProjectSettings.ImgPath;
            else
                m_view.ImgPath = m_model.DefaultPrintSettings.ImgPath;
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

        /// <summary>
        /// Select path
        /// </summary>
        public void SelectPath()
        {
            // Lets the user browse from AppSettings.DEMyDocumentsFolder using FILTER; the dialog's
            // result is written straight into the view's image path.
            m_view.ImgPath = DialogHelper.ShowOpenFileDialog(
                    m_view, GuiStrings.OpenDialogCaption, FILTER, string.Empty,
                    AppSettings.DEMyDocumentsFolder);
        }

        /// <summary>
        /// Apply and send custom text to print
        /// </summary>
        public void SetCurrentValues()
        {
            // CurrentPrint is set by the PrintFormController constructor and set to null by its
            // ClosingForm, so nothing is written when no print form is open.
            if (m_model.CurrentPrint != null)
            {
                m_model.CurrentPrint.DateTimeFormat = m_view.DateTimeFormat;
                m_model.CurrentPrint.DateTimePosition = m_view.DateTimePosition;
                m_model.CurrentPrint.ImgPosition = m_view.ImgPosition;
                // As in LoadValues, a path to a missing file is swapped for the default image path
                // so Pd_PrintPage does not try to load it.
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

                // The view's ValueChanged delegate is raised with null sender and arguments, and
                // only after every field has been copied, so subscribers see a complete
                // CurrentPrint.
                m_view.ValueChanged?.Invoke(null, null);
            }
        }

        /// <summary>
        /// Set as defaults
        /// </summary>
        public void SetDefaults()
        {
            // Stores the view as the new defaults; here the image path is saved whether or not the
            // file exists.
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

        /// <summary>
        /// Sets the icons.
        /// </summary>
        public void SetIcons()
        {
            m_view.BoldButtonImage = Icons.Bold.Button();
            m_view.ItalicButtonImage = Icons.Italic.Button();
            m_view.UnderlineButtonImage = Icons.Underline.Button();
            m_view.AligntLeftButtonImage = Icons.AlignLeft.Button();
            m_view.AlignCenterButtonImage = Icons.AlignCenter.Button();
            m_view.AlignRightButtonImage = Icons.AlignRight.Button();

            // The first button of the image editor is switched to Glyph so the assigned small
            // image is shown on it.
            m_view.ImageBtn.Properties.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            m_view.ImageBtn.Properties.Buttons[0].ImageOptions.Image = Icons.Image.RibbonSmall();
        }

        /// <summary>
        /// Assigns the current values to be used for the next report.
        /// </summary>
        public void SetValues()
        {
            // This copies the reference, not the values: Settings and CurrentPrint become one
            // object, and later edits to CurrentPrint also show up in Settings. Settings keeps the
            // object after ClosingForm clears CurrentPrint, and the next PrintFormController
            // clones it.
            m_model.Settings = m_model.CurrentPrint;
        }
    }
}
