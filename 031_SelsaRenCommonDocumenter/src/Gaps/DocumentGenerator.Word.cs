using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Common.Documenter.Helpers
{
    /// <summary>
    /// The Word and PDF side of the output writer that the command line sets up (written from its callers). Word and
    /// PDF documents are written with Aspose.Words, a paid library this build does not use: the page settings are
    /// kept, and generating or saving a Word or PDF document refuses.
    /// </summary>
    internal partial class DocumentGenerator
    {
        private const string WordOutputRefused = "Word and PDF documents are written with Aspose.Words, which this build does not use; choose HTML output.";

        private readonly string m_wordFilePath;

        internal DocumentGenerator(string wordFilePath)
        {
            m_wordFilePath = wordFilePath;
        }

        public GetConnectionOptions GetConnectionOptionsProcess { get; set; }

        public PageSize PageSize { get; set; }

        public PageOrientation PageOrientation { get; set; }

        public double LeftMargin { get; set; }

        public double RightMargin { get; set; }

        public double TopMargin { get; set; }

        public double BottomMargin { get; set; }

        public DocProgress FullProgressInfo { get; set; }

        public string DateFormat { get; set; }

        public List<string> ServersList { get; set; }

        public StringCollection DbsList { get; set; }

        public bool GenerateDocumentation(string projectFile)
        {
            throw new NotSupportedException(WordOutputRefused);
        }

        public void SaveAsDoc()
        {
            throw new NotSupportedException(WordOutputRefused);
        }

        public void SaveAsDocX()
        {
            throw new NotSupportedException(WordOutputRefused);
        }

        public void SaveAsPdf()
        {
            throw new NotSupportedException(WordOutputRefused);
        }
    }
}
