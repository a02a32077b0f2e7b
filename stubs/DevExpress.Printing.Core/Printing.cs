// Stand-in for the DevExpress printing core library: the export options the suite passes and the printing system base.
using System;
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
    public class ExportOptionsBase
    {
    }

    public class HtmlExportOptions : ExportOptionsBase
    {
        public HtmlExportOptions() : this("UTF-8", "") { }

        public HtmlExportOptions(string characterSet, string title)
        {
            CharacterSet = characterSet;
            Title = title;
        }

        public string CharacterSet { get; set; }
        public string Title { get; set; }
        public bool EmbedImagesInHTML { get; set; }
    }

    public class CsvExportOptions : ExportOptionsBase
    {
        public string Separator { get; set; } = ",";
    }

    public class PdfExportOptions : ExportOptionsBase { }

    public class XlsExportOptions : ExportOptionsBase
    {
        public string SheetName { get; set; } = "Sheet1";
    }

    public partial class PrintingSystemBase : Component
    {
        public event EventHandler StartPrint;
        public event EventHandler EndPrint;

        protected void OnStartPrint() { StartPrint?.Invoke(this, EventArgs.Empty); }
        protected void OnEndPrint() { EndPrint?.Invoke(this, EventArgs.Empty); }
    }
}
