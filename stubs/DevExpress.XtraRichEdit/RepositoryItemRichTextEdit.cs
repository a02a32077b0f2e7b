// Stand-in for the DevExpress rich text in-place editor settings (XtraRichEdit, not served by NuGet): how a grid or tree list cell shows rich text
using DevExpress.XtraRichEdit;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht }
    public enum RichEditBaseValueSource { Auto, Document, Control }

    public class RichTextEditBehaviorOptions
    {
        public DocumentCapability Drag { get; set; }
        public DocumentCapability Drop { get; set; }
        public DocumentCapability Paste { get; set; }
        public DocumentCapability ShowPopupMenu { get; set; }
        public DocumentCapability OfficeScrolling { get; set; }
        public RichEditBaseValueSource FontSource { get; set; }
        public RichEditBaseValueSource ForeColorSource { get; set; }
    }

    public class RichTextEditScrollbarOptions
    {
        public RichEditScrollbarVisibility Visibility { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRichTextEdit : RepositoryItem
    {
        public DocumentFormat DocumentFormat { get; set; }
        public int HorizontalIndent { get; set; }
        public int VerticalIndent { get; set; }
        public bool ShowCaretInReadOnly { get; set; } = true;
        public RichTextEditBehaviorOptions OptionsBehavior { get; } = new RichTextEditBehaviorOptions();
        public RichTextEditScrollbarOptions OptionsVerticalScrollbar { get; } = new RichTextEditScrollbarOptions();
        public RichTextEditScrollbarOptions OptionsHorizontalScrollbar { get; } = new RichTextEditScrollbarOptions();
    }
}
