/*
 * Holds the user's diagram options in one mutable object: syntax and column display flags, key and
 * header styling, dependency depth, theme, system-object inclusion, print header and footer
 * formatting, and optional author, date and legal text. Each property passes straight through to
 * its backing field, with no validation or change notification. A new instance therefore carries
 * only CLR defaults (false, 0, null, Color.Empty) until SetDefaultOptionSettings runs, and that
 * method assigns every field. Other code reads the object through
 * AppSettings.Instance.OptionsSettings, as the column width measurement in UtilString does with
 * ColumnDatatype.
 */
using System.Drawing;
using SelsaRen.Common.UI;
using DependencyExplorer.Properties;
using DependencyExplorer.UI.Dialogs.OptionDialog;

namespace DependencyExplorer.Model
{
    /// <summary>
    /// OptionsSettings model
    /// </summary>
    internal class OptionsSettings
    {
        #region Fields

        /// <summary>
        /// Set to 0 by the defaults, and nothing in this class checks it against any range.
        /// </summary>
        private int m_selectedIndex;

        //Syntax
        private bool m_syntaxDatatype;
        private bool m_syntaxKeys;

        //Column
        private bool m_columnDatatype;
        private bool m_columnNullable;
        /// <summary>
        /// Defaults to "N", and the setter accepts any string, null included.
        /// </summary>
        private string m_columnNullableTxt;
        private bool m_columnKey;

        // Key group
        private bool m_keyIcons;
        private bool m_keyPK;
        private bool m_keyFK;
        private bool m_keyAK;
        private bool m_keySeparator;
        private bool m_keyTrimmedSides;

        //Header group
        private bool m_headerIncludeSchema;
        private bool m_headerBold;
        private bool m_headerNameOnlyBold;
        private bool m_headerSeparator;

        //Display Settings
        private int m_dependencyDepth;
        /// <summary>
        /// Typed as the interface, so any IThemeOptions implementation can be stored; the defaults
        /// put a new ThemeOptions wrapping Theming.GetDefaultTheme() here.
        /// </summary>
        private IThemeOptions m_themeOptions;
        /// <summary>
        /// Neither this flag nor m_dependencyDepth has a bounds check; the defaults are true and 1.
        /// </summary>
        private bool m_includeSystemObjects;

        //Print Settings
        private string m_dateTimeFormat;
        /// <summary>
        /// The print fields from here to m_selectedColor get the same default values as the
        /// same-named properties in PrintSettings.DefaultPrintSettings, but the two classes hold
        /// their own fields and nothing here copies values between them.
        /// </summary>
        private string m_dateTimePosition;
        private string m_imgPosition;
        private string m_imgPath;
        private string m_headerFooterPosition;
        private string m_headerFooterText;
        private bool m_bold;
        private bool m_italic;
        private bool m_underline;
        /// <summary>
        /// The three alignment flags are independent fields, and setting one does not clear the
        /// others; the defaults leave only AlignCenter true.
        /// </summary>
        private bool m_alignLeft;
        private bool m_alignCenter;
        private bool m_alignRight;
        /// <summary>
        /// Font size is an int number of points and defaults to 7.
        /// </summary>
        private int m_selectedFontSize;
        private string m_selectedFont;
        private string m_watermark;
        private Color m_selectedColor;

        //Settings
        private System.Windows.Forms.CheckState m_headerOptional;
        private bool m_authorOptional;
        private bool m_dateAndTimeOptional;
        private bool m_legalOptional;
        /// <summary>
        /// Author and Legal are null until assigned, and the defaults reset them to null rather
        /// than to an empty string, unlike ImgPath, HeaderFooterText and Watermark.
        /// </summary>
        private string m_author;
        private string m_legal;

        #endregion

        #region Properties

        /// <summary>
        /// These expression-bodied properties have the same names and types as properties of
        /// PrintSettings, but they are stored on this object only.
        /// </summary>
        public string DateTimeFormat { get => m_dateTimeFormat; set => m_dateTimeFormat = value; }
        public string DateTimePosition { get => m_dateTimePosition; set => m_dateTimePosition = value; }
        public string ImgPosition { get => m_imgPosition; set => m_imgPosition = value; }
        public string ImgPath { get => m_imgPath; set => m_imgPath = value; }
        public string HeaderFooterPosition { get => m_headerFooterPosition; set => m_headerFooterPosition = value; }
        public string HeaderFooterText { get => m_headerFooterText; set => m_headerFooterText = value; }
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

        
        /// <summary>
        /// DependencyDepth property
        /// </summary>
        public int DependencyDepth { get => m_dependencyDepth; set => m_dependencyDepth = value; }

        /// <summary>
        /// SelectedTheme property
        /// </summary>
        public IThemeOptions SelectedTheme
        {
            get { return m_themeOptions; }
            set { m_themeOptions = value; }
        }


        /// <summary>
        /// IncludeSystemObjects property
        /// </summary>
        public bool IncludeSystemObjects
        {
            get { return m_includeSystemObjects; }
            set { m_includeSystemObjects = value; }
        }
        
        /// <summary>
        /// SelectedIndex property
        /// </summary>
        public int SelectedIndex 
        { 
            get { return m_selectedIndex; } 
            set { m_selectedIndex = value; } 
        }


        /// <summary>
        /// SyntaxDatatypes property
        /// </summary>
        public bool SyntaxDatatypes
        {
            get { return m_syntaxDatatype; }
            set { m_syntaxDatatype = value; }
        }

        /// <summary>
        /// SyntaxKeys property
        /// </summary>
        public bool SyntaxKeys
        {
            get { return m_syntaxKeys; }
            set { m_syntaxKeys = value; }
        }

        /// <summary>
        /// ColumnDatatype property
        /// </summary>
        public bool ColumnDatatype
        {
            get { return m_columnDatatype; }
            set { m_columnDatatype = value; }
        }

        /// <summary>
        /// ColumnNullable property
        /// </summary>
        public bool ColumnNullable
        {
            get { return m_columnNullable; }
            set { m_columnNullable = value; }
        }

        /// <summary>
        /// ColumnNullableTxt property
        /// </summary>
        public string ColumnNullableTxt
        {
            get { return m_columnNullableTxt; }
            set { m_columnNullableTxt = value; }
        }

        /// <summary>
        /// ColumnKey property
        /// </summary>
        public bool ColumnKey
        {
            get { return m_columnKey; }
            set { m_columnKey = value; }
        }

        /// <summary>
        /// KeyIcons property
        /// </summary>
        public bool KeyIcons
        {
            get { return m_keyIcons; }
            set { m_keyIcons = value; }
        }

        /// <summary>
        /// KeyPK property
        /// </summary>
        public bool KeyPK
        {
            get { return m_keyPK; }
            set { m_keyPK = value; }
        } 

        /// <summary>
        /// KeyFK property
        /// </summary>
        public bool KeyFK
        {
            get { return m_keyFK; }
            set { m_keyFK = value; }
        }

        /// <summary>
        /// KeyAK property
        /// </summary>
        public bool KeyAK
        {
            get { return m_keyAK; }
            set { m_keyAK = value; }
        }

        /// <summary>
        /// KeyPKSeparator property
        /// </summary>
        public bool KeyPKSeparator
        {
            // KeyPKSeparator reads and writes m_keySeparator, so search for both names when
            // tracing this option.
            get { return m_keySeparator; }
            set { m_keySeparator = value; }
        }

        /// <summary>
        /// KeyTrimmedSides property
        /// </summary>
        public bool KeyTrimmedSides
        {
            get { return m_keyTrimmedSides; }
            set { m_keyTrimmedSides = value; }
        }

        /// <summary>
        /// HeaderIncludeSchema property
        /// </summary>
        public bool HeaderIncludeSchema
        {
            get { return m_headerIncludeSchema; }
            set { m_headerIncludeSchema = value; }
        }

        /// <summary>
        /// HeaderBold property
        /// </summary>
        public bool HeaderBold
        {
            get { return m_headerBold; }
            set { m_headerBold = value; }
        }

        /// <summary>
        /// HeaderNameOnlyBold property
        /// </summary>
        public bool HeaderNameOnlyBold
        {
            get { return m_headerNameOnlyBold; }
            set { m_headerNameOnlyBold = value; }
        }

        /// <summary>
        /// HeaderSeparator property
        /// </summary>
        public bool HeaderSeparator
        {
            get { return m_headerSeparator; }
            set { m_headerSeparator = value; }
        }

        #endregion

        /// <summary>
        /// Stored as a WinForms CheckState, so it can hold Checked, Unchecked or Indeterminate,
        /// while the author, date and legal flags below hold only true or false.
        /// </summary>
        public System.Windows.Forms.CheckState HeaderOptional
        {
            get { return m_headerOptional; }
            set { m_headerOptional = value; }
        }

        public bool AuthorOptional
        {
            get { return m_authorOptional; }
            set { m_authorOptional = value; }
        }

        public bool DateAndTimeOptional
        {
            get { return m_dateAndTimeOptional; }
            set { m_dateAndTimeOptional = value; }
        }

        public bool LegalOptional
        {
            get { return m_legalOptional; }
            set { m_legalOptional = value; }
        }

        public string Author { get => m_author; set => m_author = value; }
        public string Legal { get => m_legal; set => m_legal = value; }

        /// <summary>
        ///   Set the default options inside model 
        /// </summary>
        public void SetDefaultOptionSettings()
        {
            // Most fields are assigned through their public properties, so any logic later added
            // to those setters would run during a reset; the last six fields are written directly.
            SelectedIndex = 0;
            SyntaxDatatypes = true;
            SyntaxKeys = true;
            ColumnDatatype = true;
            ColumnNullable = true;
            ColumnNullableTxt = "N";
            ColumnKey = true;
            KeyIcons = true;
            KeyPK = true;
            KeyFK = true;
            KeyAK = true;
            KeyPKSeparator = true;
            KeyTrimmedSides = true;
            HeaderIncludeSchema = true;
            HeaderBold = true;
            HeaderNameOnlyBold = true;
            HeaderSeparator = true;
            // A fresh ThemeOptions is created on each call, so a reset replaces the reference in
            // SelectedTheme instead of changing the object that was there before.
            ThemeOptions themeOptions = new ThemeOptions();
            themeOptions.Theme = Theming.GetDefaultTheme();
            this.SelectedTheme = themeOptions;
            IncludeSystemObjects = true;
            DependencyDepth = 1;
            // Takes the first pattern of the current culture's DateTimeFormatInfo, so the default
            // format string differs between machines with different culture settings.
            DateTimeFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns()[0];
            // The positions and the font name come from the GuiStrings resource class rather than
            // fixed literals, so the stored values match those resource strings.
            DateTimePosition = GuiStrings.PositionHeader;
            ImgPosition = GuiStrings.PositionFooter;
            // ImgPath, HeaderFooterText and Watermark default to empty strings, not null.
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
            // The default text style is 7-point Arial in black, centered, without bold, italic or
            // underline.
            SelectedFontSize = 7;
            SelectedFont = GuiStrings.FontArial;
            Watermark = "";

            // These six are written straight to their fields rather than through the properties:
            // HeaderOptional becomes Unchecked, the three flags become false, and Author and Legal
            // become null.
            m_headerOptional = System.Windows.Forms.CheckState.Unchecked;
            m_authorOptional = false;
            m_dateAndTimeOptional = false;
            m_legalOptional = false;
            m_author = null;
            m_legal = null;

        }
    }
}
