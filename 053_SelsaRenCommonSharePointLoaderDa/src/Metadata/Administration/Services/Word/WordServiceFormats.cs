/*
 * One boolean per document format: OpenXmlDocument, RichTextFormat, WebPage, Word2003Xml and
 * Word972003Document. All five are set after construction.
 */
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Word
{
    public class WordServiceFormats : BaseMetadata
    {
        public WordServiceFormats(object spObject)
            : base(spObject)
        {
        }
        
        public bool OpenXmlDocument { get; internal set; }

        public bool RichTextFormat { get; internal set; }

        public bool WebPage { get; internal set; }

        public bool Word2003Xml { get; internal set; }

        public bool Word972003Document { get; internal set; }
    }
}
