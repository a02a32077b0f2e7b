using ThemeOptions = SelsaRen.Common.DependencyExplorer.UI.Dialogs.OptionDialog.ThemeOptions;
using SelsaRen.Common.DependencyExplorer.Properties;
using SelsaRen.Common.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.DependencyExplorer.Model
{
    [Serializable]
    internal class OptionsSettings
    {

        /// <summary>
        /// Gets/Sets a value indicating whether 'AlignCenter' is checked
        /// </summary>
        public bool AlignCenter { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'AlignLeft' is checked
        /// </summary>
        public bool AlignLeft { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'AlignRight' is checked
        /// </summary>
        public bool AlignRight { get; set; }

        /// <summary>
        /// Gets/Sets Author
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Author in footer' is checked
        /// </summary>
        public bool AuthorOptional { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Bold' is checked
        /// </summary>
        public bool Bold { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Column Data types' is checked
        /// </summary>
        public bool ColumnDatatype { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Key' is checked
        /// </summary>
        public bool ColumnKey { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Nullable' is checked
        /// </summary>
        public bool ColumnNullable { get; set; }

        /// <summary>
        /// Gets/Sets ColumnNullableTxt
        /// </summary>
        public string ColumnNullableTxt { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Date and time in footer' is checked
        /// </summary>
        public bool DateAndTimeOptional { get; set; }

        /// <summary>
        /// Gets/Sets DateTimeFormat
        /// </summary>
        public string DateTimeFormat { get; set; }

        /// <summary>
        /// Gets/Sets DateTimePosition
        /// </summary>
        public string DateTimePosition { get; set; }

        /// <summary>
        /// Gets/Sets DependencyDepth
        /// </summary>
        public int DependencyDepth { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Header' is bold
        /// </summary>
        public bool HeaderBold { get; set; }

        /// <summary>
        /// Gets/Sets HeaderFooterPosition
        /// </summary>
        public string HeaderFooterPosition { get; set; }

        /// <summary>
        /// Gets/Sets HeaderFooterText
        /// </summary>
        public string HeaderFooterText { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating weather 'include schema before object name in header' is checked
        /// </summary>
        public bool HeaderIncludeSchema { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'only name bold' is checked
        /// </summary>
        public bool HeaderNameOnlyBold { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Header in footer' is checked
        /// </summary>
        public CheckState HeaderOptional { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'separator in header' is checked
        /// </summary>
        public bool HeaderSeparator { get; set; }

        /// <summary>
        /// Gets/Sets ImgPath
        /// </summary>
        public string ImgPath { get; set; }

        /// <summary>
        /// Gets/Sets ImgPosition
        /// </summary>
        public string ImgPosition { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Include system objects' is checked
        /// </summary>
        public bool IncludeSystemObjects { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Italic' is checked
        /// </summary>
        public bool Italic { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'AK' is checked
        /// </summary>
        public bool KeyAK { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'FK' is checked
        /// </summary>
        public bool KeyFK { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Key Icons' is checked
        /// </summary>
        public bool KeyIcons { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'PK' is checked
        /// </summary>
        public bool KeyPK { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Separator in key' is checked
        /// </summary>
        public bool KeyPKSeparator { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'trimmed sides' in key are checked
        /// </summary>
        public bool KeyTrimmedSides { get; set; }

        /// <summary>
        /// Gets/Sets Legal
        /// Used in output generation
        /// </summary>
        public string Legal { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'legal in footer' is checked
        /// </summary>
        public bool LegalOptional { get; set; }

        /// <summary>
        /// Gets/Sets selected Color. Selected color is applied to Header, Footer, and Watermarks
        /// </summary>
        public Color SelectedColor { get; set; }

        /// <summary>
        /// Gets/Sets selected Font. Selected font is applied to Header, Footer, and Watermarks
        /// </summary>
        public string SelectedFont { get; set; }

        /// <summary>
        /// Gets/Sets SelectedFontSize. Selected font size is applied to Header, Footer, and Watermarks
        /// </summary>
        public int SelectedFontSize { get; set; }
        public int SelectedIndex { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating which theme is selected
        /// </summary>
        public IThemeOptions SelectedTheme { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Datatypes' in key are checked
        /// </summary>
        public bool SyntaxDatatypes { get; set; }

        /// <summary>
        /// Gets/Sets a value indicating whether 'Keys' in key are checked
        /// </summary>
        public bool SyntaxKeys { get; set; }
        
        /// <summary>
        /// Gets/Sets a value indicating whether 'Underline' is checked
        /// </summary>
        public bool Underline { get; set; }

        /// <summary>
        /// Gets/Sets Watermark
        /// Used in output generation
        /// </summary>
        public string Watermark { get; set; }

        /// <summary>
        /// Sets default options options settings and default configuration of graph
        /// </summary>
        public void SetDefaultOptionSettings()
        {
            SelectedIndex = 0;

            // syntax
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

            // header
            HeaderIncludeSchema = true;
            HeaderBold = true;
            HeaderNameOnlyBold = true;
            HeaderSeparator = true;
            SelectedTheme = new ThemeOptions
            {
                Theme = Theming.GetDefaultTheme()
            };

            IncludeSystemObjects = true;
            DependencyDepth = 1;

            DateTimeFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns()[0];

            // Labels and images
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

            //Defaults label and image.            
            HeaderOptional = CheckState.Unchecked;
            AuthorOptional = false;
            DateAndTimeOptional = false;
            LegalOptional = false;
            Author = null;
            Legal = null;
        }
    }
}
