using Aspose.Words;
using SelsaRen.Common.Documenter.Internal.Options;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// TOC generator for Word doc
    /// </summary>
    internal class TocGenerator : Generator
    {
        /// <summary>
        /// DocumentBuilder to modify the document
        /// </summary>
        public DocumentBuilder m_builder;

        /// <summary>
        /// The current document
        /// </summary>
        Document m_doc;

        /// <summary>
        /// The reference to all documenter options
        /// </summary>
        private DocOptions m_options;

        /// <summary>
        /// Documente generator
        /// </summary>
        private DocumentGenerator m_generator;

        /// <summary>
        /// The builder and document must be the ones being written, since the TOC is inserted
        /// through the builder and later refreshed on the document.
        /// </summary>
        public TocGenerator(DocumentBuilder builder, Document doc, DocOptions options)
        {
            m_builder = builder;
            m_doc = doc;
            m_options = options;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // When ShowWordToc is off nothing is inserted, and UpdateToc also does nothing, so the
            // two checks must stay in step.
            if (m_options.DbOptions.ShowWordToc)
            {
                m_generator = generator; 
                //Add table of contents 
                m_builder.InsertTableOfContents("\\o \"1-3\" \\h \\z \\u");
                //Add break to avoid overwriting the toc
                m_builder.InsertBreak(BreakType.PageBreak);
            }
        }

        /// <summary>
        /// Updates document TOC
        /// </summary>
        internal void UpdateToc()
        {
            // The TOC field stays empty until fields are updated, so this must run after all
            // headings are written; the page layout is then rebuilt so page numbers are right.
            if (m_options.DbOptions.ShowWordToc)
            {
                //Update TOC and page position
                m_doc.UpdateFields();
                m_doc.UpdatePageLayout(); 
            }
        }
    }
}
