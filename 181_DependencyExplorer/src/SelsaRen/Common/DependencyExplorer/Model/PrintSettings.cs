using SelsaRen.Common.DependencyExplorer.Properties;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SelsaRen.Common.DependencyExplorer.Model
{
    [Serializable]
    public class PrintSettings
    {
        private bool m_alignCenter;
        private bool m_alignLeft;
        private bool m_alignRight;
        private bool m_blackOrWhite;
        private bool m_bold;
        private string m_dateTimeFormat;
        private string m_dateTimePosition;
        private string m_headerFooterPosition;
        private string m_headerFooterText;
        private int m_imageScaleSelectedIndex;
        private string m_imgPath;
        private string m_imgPosition;
        private bool m_includePageNumber;
        private bool m_italic;
        private int m_manualScale;
        private float m_marginBottom;
        private float m_marginLeft;
        private float m_marginRight;
        private float m_marginTop;
        private int m_numberOfCopies;
        private int m_orientationSelectedIndex;
        private int m_pageSizeSelectedIndex;
        private string m_printerName;
        private int m_printSelectedIndex;
        private Color m_selectedColor;
        private string m_selectedFont;
        private int m_selectedFontSize;
        private bool m_underline;
        private string m_unit;
        private string m_watermark;

        /// <summary>
        /// Gets/Sets a value indicating whether 'AlignCenter' is checked
        /// </summary>
        public bool AlignCenter { get => m_alignCenter; set => m_alignCenter = value; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'AlignLeft' is checked
        /// </summary>
        public bool AlignLeft { get => m_alignLeft; set => m_alignLeft = value; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'AlignRight' is checked
        /// </summary>
        public bool AlignRight { get => m_alignRight; set => m_alignRight = value; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'BlackOrWhite' is checked
        /// </summary>
        public bool BlackOrWhite { get => m_blackOrWhite; set => m_blackOrWhite = value; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Bold' is checked
        /// </summary>
        public bool Bold { get => m_bold; set => m_bold = value; }

        /// <summary>
        /// Gets/Sets DateTimeFormat
        /// </summary>
        public string DateTimeFormat { get => m_dateTimeFormat; set => m_dateTimeFormat = value; }

        /// <summary>
        /// Gets/Sets DateTimePosition
        /// </summary>
        public string DateTimePosition { get => m_dateTimePosition; set => m_dateTimePosition = value; }

        /// <summary>
        /// Gets/Sets HeaderFooterPosition
        /// </summary>
        public string HeaderFooterPosition { get => m_headerFooterPosition; set => m_headerFooterPosition = value; }

        /// <summary>
        /// Gets/Sets HeaderFooterText
        /// </summary>
        public string HeaderFooterText { get => m_headerFooterText; set => m_headerFooterText = value; }

        /// <summary>
        /// Gets/Sets ImageScaleSelectedIndex
        /// </summary>
        public int ImageScaleSelectedIndex { get => m_imageScaleSelectedIndex; set => m_imageScaleSelectedIndex = value; }

        /// <summary>
        /// Gets/Sets ImgPath
        /// </summary>
        public string ImgPath { get => m_imgPath; set => m_imgPath = value; }

        /// <summary>
        /// Gets/Sets ImgPosition
        /// </summary>
        public string ImgPosition { get => m_imgPosition; set => m_imgPosition = value; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'IncludePageNumber' is checked
        /// </summary>
        public bool IncludePageNumber { get => m_includePageNumber; set => m_includePageNumber = value; }

        /// <summary>
        /// Gets ot sets a value indicating whether print preview is requested
        /// </summary>
        public bool IsPrintPreview { get; set; }
        
        /// <summary>
        /// Gets/Sets a value indicating whether 'Italic' is checked
        /// </summary>
        public bool Italic { get => m_italic; set => m_italic = value; }

        /// <summary>
        /// Gets/Sets ManualScale
        /// </summary>
        public int ManualScale { get => m_manualScale; set => m_manualScale = value; }

        /// <summary>
        /// Gets/Sets MarginBottom
        /// </summary>
        public float MarginBottom { get => m_marginBottom; set => m_marginBottom = value; }

        /// <summary>
        /// Gets/Sets MarginLeft
        /// </summary>
        public float MarginLeft { get => m_marginLeft; set => m_marginLeft = value; }

        /// <summary>
        /// Gets/Sets MarginRight
        /// </summary>
        public float MarginRight { get => m_marginRight; set => m_marginRight = value; }

        /// <summary>
        /// Gets/Sets MarginTop
        /// </summary>
        public float MarginTop { get => m_marginTop; set => m_marginTop = value; }

        /// <summary>
        /// Gets/Sets NumberOfCopies
        /// </summary>
        public int NumberOfCopies { get => m_numberOfCopies; set => m_numberOfCopies = value; }

        /// <summary>
        /// Gets/Sets OrientationSelectedIndex
        /// </summary>
        public int OrientationSelectedIndex { get => m_orientationSelectedIndex; set => m_orientationSelectedIndex = value; }
        public int PageSize { get; set; }
        public int PageSizeSelectedIndex { get => m_pageSizeSelectedIndex; set => m_pageSizeSelectedIndex = value; }

        /// <summary>
        /// Gets/Sets active printed name
        /// </summary>
        public string PrinterName { get => m_printerName; set => m_printerName = value; }

        /// <summary>
        /// Gets/Sets value which indicating that is printing using 'Marigns/Size' or 'Manual scaling' options
        /// </summary>
        public int PrintSelectedIndex { get => m_printSelectedIndex; set => m_printSelectedIndex = value; }

        /// <summary>
        /// Gets/Sets SelectedColor. Selected color is applied to Header, Footer, and Watermarks
        /// </summary>
        public Color SelectedColor { get => m_selectedColor; set => m_selectedColor = value; }

        /// <summary>
        /// Gets/Sets SelectedFont. Selected font is applied to Header, Footer, and Watermarks
        /// </summary>
        public string SelectedFont { get => m_selectedFont; set => m_selectedFont = value; }

        /// <summary>
        /// Gets/Sets SelectedFontSize. Selected font size is applied to Header, Footer, and Watermarks
        /// </summary>
        public int SelectedFontSize { get => m_selectedFontSize; set => m_selectedFontSize = value; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Underline' is checked
        /// </summary>
        public bool Underline { get => m_underline; set => m_underline = value; }

        /// <summary>
        /// Gets/Sets Unit. Inches or centimeters
        /// </summary>        
        public string Unit { get => m_unit; set => m_unit = value; }

        /// <summary>
        /// Gets/Sets Watermark
        /// </summary>
        public string Watermark { get => m_watermark; set => m_watermark = value; }

        public object Clone()
        {
            var printSettings = new PrintSettings();

            printSettings.m_dateTimeFormat = m_dateTimeFormat;
            printSettings.m_dateTimePosition = m_dateTimePosition;
            printSettings.m_imgPosition = m_imgPosition;
            printSettings.m_imgPath = m_imgPath;
            printSettings.m_headerFooterPosition = m_headerFooterPosition;
            printSettings.m_headerFooterText = m_headerFooterText;
            printSettings.m_bold = m_bold;
            printSettings.m_italic = m_italic;
            printSettings.m_underline = m_underline;
            printSettings.m_alignLeft = m_alignLeft;
            printSettings.m_alignCenter = m_alignCenter;
            printSettings.m_alignRight = m_alignRight;
            printSettings.m_selectedColor = m_selectedColor;
            printSettings.m_selectedFontSize = m_selectedFontSize;
            printSettings.m_selectedFont = m_selectedFont;
            printSettings.m_watermark = m_watermark;
            printSettings.m_imageScaleSelectedIndex = m_imageScaleSelectedIndex;
            printSettings.m_manualScale = m_manualScale;
            printSettings.m_printSelectedIndex = m_printSelectedIndex;
            printSettings.m_numberOfCopies = m_numberOfCopies;
            printSettings.m_orientationSelectedIndex = m_orientationSelectedIndex;
            printSettings.m_marginTop = m_marginTop;
            printSettings.m_marginBottom = m_marginBottom;
            printSettings.m_marginLeft = m_marginLeft;
            printSettings.m_marginRight = m_marginRight;
            printSettings.m_pageSizeSelectedIndex = m_pageSizeSelectedIndex;
            printSettings.m_printerName = m_printerName;
            printSettings.m_blackOrWhite = m_blackOrWhite;
            printSettings.m_unit = m_unit;
            printSettings.m_includePageNumber = m_includePageNumber;

            return printSettings;
        }

        /// <summary>
        /// Sets default printed settings
        /// </summary>
        internal void DefaultPrintSettings()
        {
            //Labels and images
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
            
            //Print sizing and margins
            ImageScaleSelectedIndex = 1;
            ManualScale = 100;

            PrintSelectedIndex = 0;
            NumberOfCopies = 1;
            OrientationSelectedIndex = 1;

            MarginTop = 1;
            MarginBottom = 1;
            MarginLeft = 1;
            MarginRight = 1;

            PageSize = 1; 

            PrinterName = new System.Drawing.Printing.PrinterSettings().PrinterName;

            BlackOrWhite = true;
            Unit = GuiStrings.UnitInch;

            IncludePageNumber = false;
        }

    }

}
