/*
 * String constants naming report export formats, grouped as static document and spreadsheet
 * formats first, then the HTML, image and XAML formats, which come in plain and "Interactive"
 * variants.
 */
namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public static class ExportFormats
    {
        public const string Pdf = "PDF";
        public const string Xls = "XLS";
        public const string Csv = "CSV";
        public const string Rtf = "RTF";
        public const string Xps = "XPS";
        public const string Docx = "DOCX";
        public const string Xlsx = "XLSX";
        public const string Pptx = "PPTX";

        /// <summary>
        /// The "Interactive" values keep the base name in upper case and append a mixed-case
        /// suffix, so any comparison against them must match that exact casing.
        /// </summary>
        public const string Mhtml = "MHTML";
        public const string Image = "IMAGE";
        public const string ImageInteractive = "IMAGEInteractive";
        public const string Html5 = "HTML5";
        public const string Html5Interactive = "HTML5Interactive";
        public const string Xaml = "XAML";
        public const string XamlInteractive = "XAMLInteractive";
        public const string WpfXaml = "WPFXAML";
        public const string WpfXamlInteractive = "WPFXAMLInteractive";
    }
}
