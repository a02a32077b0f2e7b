/*
 * Holds the settings for printing a diagram: header and footer text and placement, font styling,
 * watermark, image scale, copies, orientation, margins, page size, printer name and unit. The
 * parameterless constructor leaves the fields at their CLR defaults. DefaultPrintSettings fills in
 * the starting values, and Clone builds a separate instance field by field, so one copy can be
 * edited without changing the other. The class is marked Serializable, so its fields take part in
 * serialization that honours that attribute.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using DependencyExplorer.Properties;

namespace DependencyExplorer.Model
{
    /// <summary>
    /// PrintSettings model
    /// </summary>
    [Serializable]
    public class PrintSettings 
    {
        #region Fields

        private string m_dateTimeFormat;
        private string m_dateTimePosition;
        private string m_imgPosition;
        private string m_imgPath;
        private string m_headerFooterPosition;
        private string m_headerFooterText;
        private bool m_bold;
        private bool m_italic;
        private bool m_underline;
        private bool m_alignLeft;
        private bool m_alignCenter;
        private bool m_alignRight;
        private Color m_selectedColor;
        private int m_selectedFontSize;
        private string m_selectedFont;
        private string m_watermark;
        /// <summary>
        /// Several settings are stored as integer indexes (ImageScaleSelectedIndex,
        /// PrintSelectedIndex, OrientationSelectedIndex, PageSizeSelectedIndex); this class neither
        /// maps them to values nor checks their range.
        /// </summary>
        private int m_imageScaleSelectedIndex;
        private int m_manualScale;
        private int m_printSelectedIndex;
        private int m_numberOfCopies;
        private int m_orientationSelectedIndex;
        /// <summary>
        /// The margins default to 1.0 each, and Unit defaults to GuiStrings.UnitInch; nothing in
        /// this class converts between units.
        /// </summary>
        private float m_marginTop;
        private float m_marginBottom;
        private float m_marginLeft;
        private float m_marginRight;
        private int m_pageSizeSelectedIndex;
        private string m_printerName;
        private bool m_blackOrWhite;
        private string m_unit;
        private bool m_includePageNumber;

        #endregion 

        #region Properties

        public string DateTimeFormat { get => m_dateTimeFormat; set => m_dateTimeFormat = value; }
        public string DateTimePosition { get => m_dateTimePosition; set => m_dateTimePosition = value; }
        public string ImgPosition { get => m_imgPosition; set => m_imgPosition = value; }
        public string ImgPath { get => m_imgPath; set => m_imgPath = value; }
        public string HeaderFooterPosition { get => m_headerFooterPosition; set => m_headerFooterPosition = value; }
        public string HeaderFooterText { get => m_headerFooterText; set => m_headerFooterText = value; }
        public bool IncludePageNumber { get => m_includePageNumber; set => m_includePageNumber = value; }

        public bool Bold { get => m_bold; set => m_bold = value; }
        public bool Italic { get => m_italic; set => m_italic = value; }
        public bool Underline { get => m_underline; set => m_underline = value; }
        public bool AlignLeft { get => m_alignLeft; set => m_alignLeft = value; }
        public bool AlignCenter { get => m_alignCenter; set => m_alignCenter = value; }
        public bool AlignRight { get => m_alignRight; set => m_alignRight = value; }
        public Color SelectedColor { get => m_selectedColor; set => m_selectedColor = value; }
        public int SelectedFontSize { get => m_selectedFontSize; set => m_selectedFontSize = value; }
        public string SelectedFont { get => m_selectedFont; set => m_selectedFont = value; }
        public string Watermark { get => m_watermark; set => m_watermark = value; }
        public int ImageScaleSelectedIndex { get => m_imageScaleSelectedIndex; set => m_imageScaleSelectedIndex = value; }
        public int ManualScale { get => m_manualScale; set => m_manualScale = value; }
        public int PrintSelectedIndex { get => m_printSelectedIndex; set => m_printSelectedIndex = value; }
        public int NumberOfCopies { get => m_numberOfCopies; set => m_numberOfCopies = value; }
        public int OrientationSelectedIndex { get => m_orientationSelectedIndex; set => m_orientationSelectedIndex = value; }
        public float MarginTop { get => m_marginTop; set => m_marginTop = value; }
        public float MarginBottom { get => m_marginBottom; set => m_marginBottom = value; }
        public float MarginLeft { get => m_marginLeft; set => m_marginLeft = value; }
        public float MarginRight { get => m_marginRight; set => m_marginRight = value; }
        /// <summary>
        /// PageSize and IsPrintPreview are auto-properties with compiler-generated storage instead
        /// of an m_ field, and PageSize is kept apart from PageSizeSelectedIndex;
        /// DefaultPrintSettings assigns PageSize = 1.
        /// </summary>
        public int PageSize { get; set; }
        public int PageSizeSelectedIndex { get => m_pageSizeSelectedIndex; set => m_pageSizeSelectedIndex = value; }
        public string PrinterName { get => m_printerName; set => m_printerName = value; }

        public bool BlackOrWhite { get => m_blackOrWhite; set => m_blackOrWhite = value; }

        public string Unit { get => m_unit; set => m_unit = value; }

        public bool IsPrintPreview { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves strings null, numbers zero, flags false and the color Color.Empty; call
        /// DefaultPrintSettings to get usable starting values.
        /// </summary>
        public PrintSettings()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Set default Print Settings
        /// </summary>
        internal void DefaultPrintSettings() 
        {
            // Uses the first date-time pattern of the current culture, so the default differs with
            // the machine's culture settings; the sixteen assignments down to Watermark use the
            // same values as OptionsSettings.SetDefaultOptionSettings.
            DateTimeFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns()[0];
            DateTimePosition = GuiStrings.PositionHeader;
            ImgPosition = GuiStrings.PositionFooter;
            ImgPath = "";
            HeaderFooterPosition = GuiStrings.PositionFooter;
            HeaderFooterText = "";
            Bold = false;
            Italic = false;
            Underline = false;
            AlignLeft = false;
            AlignCenter = true;
            AlignRight = false;
            SelectedColor = Color.Black;
            SelectedFontSize = 7;
            SelectedFont = GuiStrings.FontArial;
            Watermark = "";

            // Sets image scale index 1 with ManualScale 100, print index 0, one copy and
            // orientation index 1.
            ImageScaleSelectedIndex = 1;
            ManualScale = 100;
            PrintSelectedIndex = 0;
            NumberOfCopies = 1;
            OrientationSelectedIndex = 1;
            MarginTop = 1.0F;
            MarginBottom = 1.0F;
            MarginLeft = 1.0F;
            MarginRight = 1.0F;
            PageSize = 1;
            // A newly constructed System.Drawing.Printing.PrinterSettings reports the system
            // default printer, so this default depends on the machine it runs on.
            PrinterName = new PrinterSettings().PrinterName;
            BlackOrWhite = true;
            Unit = GuiStrings.UnitInch;
            IncludePageNumber = false;
        }

        /// <summary>
        /// Create a copy of the settings
        /// </summary>
        public object Clone()
        {
            // Builds a new instance and copies the backing fields directly. Strings are immutable
            // and Color is a value type, so later edits to either object do not show in the other.
            // The return type is object, so callers cast the result to PrintSettings.
            PrintSettings ps = new PrintSettings();
            ps.m_dateTimeFormat = this.m_dateTimeFormat;
            ps.m_dateTimePosition = this.m_dateTimePosition;
            ps.m_imgPosition = this.m_imgPosition;
            ps.m_imgPath = this.m_imgPath;
            ps.m_headerFooterPosition = this.m_headerFooterPosition;
            ps.m_headerFooterText = this.m_headerFooterText;
            ps.m_bold = this.m_bold;
            ps.m_italic = this.m_italic;
            ps.m_underline = this.m_underline;
            ps.m_alignLeft = this.m_alignLeft;
            ps.m_alignCenter = this.m_alignCenter;
            ps.m_alignRight = this.m_alignRight;
            ps.m_selectedColor = this.m_selectedColor;
            ps.m_selectedFontSize = this.m_selectedFontSize;
            ps.m_selectedFont = this.m_selectedFont;
            ps.m_watermark = this.m_watermark;
            ps.m_imageScaleSelectedIndex = this.m_imageScaleSelectedIndex;
            ps.m_manualScale = this.m_manualScale;
            ps.m_printSelectedIndex = this.m_printSelectedIndex;
            ps.m_numberOfCopies = this.m_numberOfCopies;
            ps.m_orientationSelectedIndex = this.m_orientationSelectedIndex;
            ps.m_marginTop = this.m_marginTop;
            ps.m_marginBottom = this.m_marginBottom;
            ps.m_marginLeft = this.m_marginLeft;
            ps.m_marginRight = this.m_marginRight;
            ps.m_pageSizeSelectedIndex = this.m_pageSizeSelectedIndex;
            ps.m_printerName = this.m_printerName;
            ps.m_blackOrWhite = this.m_blackOrWhite;
            ps.m_unit = this.m_unit;
            ps.m_includePageNumber = this.m_includePageNumber;
            return ps;
        }

        #endregion
    }
}
