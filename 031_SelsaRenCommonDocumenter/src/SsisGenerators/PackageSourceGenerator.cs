/*
 * Renders an SSIS package's XML source into the document as HTML, under a bookmarked "Package
 * source" header. ReadSourceElements first splits the source into a copy of the root element, with
 * its name and attributes around placeholder text, followed by the outer XML of each direct child.
 * Each piece is then run separately through an XSLT stylesheet embedded in the assembly. The
 * converted root supplies the opening and closing tag text, and the converted children are emitted
 * between them one at a time, each with a progress tick. Every fragment is wrapped in a span with
 * a fixed font before insertion.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.SsisGenerators
{
    /// <summary>
    /// Generates package source code
    /// </summary>
    internal class PackageSourceGenerator : BaseSsisPackageGenerator
    {
        #region ---------------- File constants ------------------------------
        private const string CONNECTION_INITIAL_CATALOG = ";initial catalog={0}";
        private const string CONNECTION_INTEGRATED_SECURITY = "integrated security=SSPI";
        private const string CONNECTION_QUOTE = "\"";
        private const string CONNECTION_SERVER = "data source={0};";
        private const string CONNECTION_USER_AND_PASSWORD = "User ID={0};password=\"{1}\"";
        private const string DATABASE_MSDB = "msdb";
        private const string FOLDERS_QUERY_100 = "select folderid, parentfolderid, foldername from dbo.sysssispackagefolders";
        private const string FOLDERS_QUERY_90 = "select folderid, parentfolderid, foldername from dbo.sysdtspackagefolders90";
        private const int FOLDERS_QUERY_FOLDERID = 0;
        private const int FOLDERS_QUERY_FOLDERNAME = 2;
        private const int FOLDERS_QUERY_PARENTFOLDERID = 1;
        private const string PACKAGE_QUERY_100 = "select packagedata from dbo.sysssispackages where name='{0}' and folderid='{1}'";
        private const string PACKAGE_QUERY_90 = "select packagedata from dbo.sysdtspackages90 where name='{0}' and folderid='{1}'";
        private const int PACKAGE_QUERY_PACKAGEDATA = 0;
        /// <summary>
        /// Manifest resource name of the stylesheet loaded by ConvertPackageSourceToHtml; if the
        /// assembly lacks this resource, the conversion returns null and rendering stops at that
        /// point.
        /// </summary>
        private const string RESOURCE_XSLT = "SelsaRen.Common.Documenter.XmlToHtml.xslt";
        #endregion ---------------- File constants ------------------------------

        #region ---------------- Constructors ---------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">The context</param>
        public PackageSourceGenerator(SsisPackageContext context) : base(context)
        {
        }
        #endregion ---------------- Constructors ---------------------------------

        #region ---------------- Generator methods ---------------------------
        internal override void Generate(DocumentGenerator generator)
        {
            // Generate header and bookmark
            generator.SetStyle(StyleTypes.Header);
            // The header and bookmark are written before the emptiness check, so they appear even
            // when the package has no source and the body below is skipped.
            generator.StartBookmark(context, "Source");
            generator.WriteLine("Package source");
            generator.EndBookmark();

            string packageSource = context.Package.Source;
            // Check
            if (string.IsNullOrEmpty(packageSource))
            {
                return;
            }
            // We got info, generate
            generator.SetStyle(StyleTypes.Section);
            GeneratePackageSourceAsHtml(packageSource, generator);
        }
        #endregion ---------------- Generator methods ---------------------------

        #region ---------------- Private methods -------------------------------
        /// <summary>
        /// Converts package source to html.
        /// </summary>
        /// <param name="source">Package source XML</param>
        /// <returns>The package source as html</returns>
        private string ConvertPackageSourceToHtml(string source)
        {
            // The stylesheet is read from the embedded resource and compiled on every call, so
            // once for the root and once per child element.
            Stream xltStream = GetType().Module.Assembly.GetManifestResourceStream(PackageSourceGenerator.RESOURCE_XSLT);
            if (xltStream == null)
            {
                // Null means the stylesheet was not found; GeneratePackageSourceAsHtml treats null
                // or empty output as a reason to stop emitting source.
                return null;
            }

            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(new XmlTextReader(xltStream));

            StringBuilder output = new StringBuilder();
            XmlTextReader reader = null;
            StringReader stringReader = null;
            XmlTextWriter writer = null;
            StringWriter stringWriter = null;
            try
            {
                stringReader = new StringReader(source);
                reader = new XmlTextReader(stringReader);
                // With no resolver, the reader does not fetch external DTDs or entities referenced
                // by the package XML.
                reader.XmlResolver = null;
                // After the XmlTextReader wraps the StringReader, the local is nulled so the
                // finally block releases it only through reader.Close and not a second time
                // directly; the writer pair below is handed over the same way.
                stringReader = null;
                stringWriter = new StringWriter(output, CultureInfo.InvariantCulture);
                writer = new XmlTextWriter(stringWriter);
                stringWriter = null;
                // The transformed markup accumulates in output through the StringWriter, which the
                // finally block closes through the XmlTextWriter before the string is read.
                xslt.Transform(reader, writer);
            }
            finally
            {
                if (stringReader != null)
                {
                    stringReader.Dispose();
                }
                if (reader != null)
                {
                    reader.Close();
                }
                if (stringWriter != null)
                {
                    stringWriter.Dispose();
                }
                if (writer != null)
                {
                    writer.Close();
                }
            }

            return output.ToString();
        }
        /// <summary>
        /// Generates package source
        /// </summary>
        /// <param name="packageSource">Package source</param>
        /// <param name="generator">Writer</param>
        private void GeneratePackageSourceAsHtml(string packageSource, DocumentGenerator generator)
        {
            // Element 0 is the root copy and elements 1..n are the root's direct children; an
            // empty list means the XML held no elements.
            List<string> sourceElements = ReadSourceElements(packageSource);

            if (sourceElements.Count <= 0)
            {
                return;
            }
            generator.SetPartialProgressText(Resources.PROGRESS_DOCUMENT_PACKAGE_SOURCE);
            // The progress maximum equals the element count, and the loop plus the final tick add
            // exactly that many increments: a root with 4 children gives a maximum of 5, ticked 4
            // times in the loop and once at the end.
            generator.SetPartialProgressMax(sourceElements.Count);
            string source = ConvertPackageSourceToHtml(sourceElements[0]);
            if (string.IsNullOrEmpty(source))
            {
                return;
            }

            // Split the converted root element into its opening and closing parts
            int preambleEndIndex = source.IndexOf("&gt;", StringComparison.Ordinal);
            // preamble is the converted text up to and including the first escaped '>', the
            // rendered opening tag of the root with its attributes; for output starting '&lt;R
            // a="1"&gt;temp', preamble ends right after '&gt;'.
            string preamble = source.Substring(0, preambleEndIndex + "&gt;".Length);
            // postamble runs from the last escaped '<' to the end, the rendered closing tag; the
            // placeholder text between the two tags is discarded.
            string postamble = source.Substring(source.LastIndexOf("&lt;", StringComparison.Ordinal));
            // A line break is put before the closing tag so that it follows the children on its
            // own line.
            postamble = string.Format(CultureInfo.InvariantCulture, "{0}{1}", "<br />", postamble);
            generator.InsertHtml(WrapHtmlInSpanWithDefaultFont(preamble));
            for (int i = 1; i < sourceElements.Count; ++i)
            {
                // Each child is wrapped in a temp element so the stylesheet receives a complete
                // document whose root is that wrapper.
                string subSource = string.Format(CultureInfo.InvariantCulture, "<{0}>{1}</{2}>", "temp", sourceElements[i], "temp");
                string subSourceConverterd = ConvertPackageSourceToHtml(subSource);
                if (string.IsNullOrEmpty(subSourceConverterd))
                {
                    // A failed conversion of any child returns at once, so neither the later
                    // children nor the postamble are written.
                    return;
                }

                int contentStartIndex = subSourceConverterd.IndexOf("&gt;", StringComparison.Ordinal) + "&gt;".Length;
                // Content runs from just after the wrapper's opening '&gt;' to six characters (the
                // length of '<br />') before its closing '&lt;', relying on the stylesheet
                // emitting that break there; for example, '&lt;temp&gt;X<br />&lt;/temp&gt;'
                // yields 'X'.
                int contentEndIndex = subSourceConverterd.LastIndexOf("&lt;", StringComparison.Ordinal) - "<br />".Length; ;
                string content = subSourceConverterd.Substring(contentStartIndex, contentEndIndex - contentStartIndex);
                generator.InsertHtml(WrapHtmlInSpanWithDefaultFont(content));
                generator.SetPartialProgressInc();
            }
            generator.InsertHtml(WrapHtmlInSpanWithDefaultFont(postamble));
            generator.SetPartialProgressInc();
        }

        /// <summary>
        /// Returns the root copy first, then the outer XML of each depth-1 element in document
        /// order; deeper elements stay inside their depth-1 ancestor's text and are not listed
        /// separately, and non-element nodes are ignored.
        /// </summary>
        private static List<string> ReadSourceElements(string source)
        {
            List<string> sourceElements = new List<string>();
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(source);
                using (XmlTextReader reader = new XmlTextReader(stringReader))
                {
                    // The using block's disposal of the XmlTextReader also closes the string
                    // reader, so the local is nulled; the finally block disposes it only if the
                    // XmlTextReader constructor threw.
                    stringReader = null;
                    reader.XmlResolver = null;
                    // Set after ReadOuterXml so the next pass inspects the current node without
                    // calling Read first.
                    bool skipRead = false;
                    while (skipRead || reader.Read())
                    {
                        skipRead = false;
                        if (reader.NodeType != XmlNodeType.Element)
                        {
                            continue;
                        }
                        switch (reader.Depth)
                        {
                            case 0:
                                StringBuilder preambel = new StringBuilder();
                                string name = reader.Name;
                                preambel.AppendFormat(CultureInfo.InvariantCulture, "<{0}", name);
                                for (int i = 0; i < reader.AttributeCount; ++i)
                                {
                                    reader.MoveToAttribute(i);
                                    preambel.AppendFormat(" {0}=\"{1}\"", reader.Name, reader.Value);
                                }
                                // Rebuilds the root start tag with its attributes, including
                                // namespace declarations, which the reader reports as attributes,
                                // and replaces all content with the text 'temp'; root <R a="1">
                                // becomes '<R a="1">temp</R>'.
                                preambel.AppendFormat(CultureInfo.InvariantCulture, ">temp</{0}>", name);
                                sourceElements.Add(preambel.ToString());
                                // The reader is left on an attribute; the next Read moves on to
                                // the node after the root's start tag.
                                continue;

                            case 1:
                                sourceElements.Add(reader.ReadOuterXml());
                                // ReadOuterXml already advances past the element it read, so
                                // calling Read again would skip a sibling element that follows
                                // directly.
                                skipRead = true;
                                continue;
                        }

                    }
                }
            }
            finally
            {
                if (stringReader != null)
                {
                    stringReader.Dispose();
                }
            }
            return sourceElements;
        }
        /// <summary>
        /// Wraps HTML into span
        /// </summary>
        /// <param name="html">HTML</param>
        /// <returns>Preformatted HTML</returns>
        private static string WrapHtmlInSpanWithDefaultFont(string html)
        {
            // Fixed Verdana 10pt is applied to each inserted fragment, so the preamble, children
            // and postamble render in one font.
            return string.Format(CultureInfo.InvariantCulture,
                    "<span style=\"font-family:Verdana;font-size:10pt\">{0}</span>",
                    html);
        }

        #endregion ---------------- Private methods ------------------------------
    }
}
