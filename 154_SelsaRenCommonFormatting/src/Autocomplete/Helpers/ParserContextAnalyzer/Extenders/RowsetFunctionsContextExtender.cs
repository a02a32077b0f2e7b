/*
 * Builds context groups describing positions inside rowset function calls. For each of six
 * functions and each script prefix it fills one list with the prefix's source template under no
 * sub context, then partial call texts that end inside the call, each paired with the sub context
 * a TailStackAnalyzer should report there. That list becomes one ContextGroupDefinition with a
 * common head and a tail without head, so groups are ordered function first, then script.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    internal class RowsetFunctionsContextExtender : ContextExtender
    {
        internal RowsetFunctionsContextExtender()
            : base()
        {
        }
        internal RowsetFunctionsContextExtender(string defaultSql)
            : base(defaultSql)
        {
        }

        public override IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext parserContext)
        {
            List<ContextGroupDefinition> result = new List<ContextGroupDefinition>();
            List<TemplateDefinition> definitions = new List<TemplateDefinition>();
            // Only OPENQUERY and OPENROWSET get their own templates; OPENDATASOURCE, OPENJSON and
            // STRING_SPLIT share the generic branch, and OPENXML adds more on top of it.
            string[] methods = new string[] { "OPENQUERY", "OPENROWSET", "OPENDATASOURCE", "OPENXML", "OPENJSON", "STRING_SPLIT"};

            // Method-major loops: scripts is enumerated once per function, six times in all, and
            // with n scripts the result holds 6n groups; no scripts gives an empty result.
            foreach (string method in methods)
            {
                foreach (string script in scripts)
                {
                    // The list is reused, so it is emptied before each function and script pair;
                    // when the group is created it holds only that pair's templates.
                    definitions.Clear();
                    definitions.Add(new TemplateDefinition(GetSourceScript(script), parserContext, new TailStackAnalyzer(ParserSubContext.None)));

                    switch (method)
                    {
                        case "OPENQUERY":
                            // With prefix P this yields 'P OPENQUERY(' for the first argument and,
                            // below, 'P OPENQUERY(a,' for any later one; 3 templates in all.
                            definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(",
                                script, method), parserContext, new TailStackAnalyzer(ParserSubContext.OpenQueryFirstParameter)));

                            definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(a,",
                                script, method), parserContext, new TailStackAnalyzer(ParserSubContext.OpenQueryOtherParameters)));
                            break;
                        case "OPENROWSET":
                            definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(",
                                script, method), parserContext, new TailStackAnalyzer(ParserSubContext.OpenRowSet)));

                            // The BULK forms mark positions after a bulk source and after a
                            // FORMATFILE option; OPENROWSET ends up with 4 templates.
                            definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(BULK 'a',",
                                script, method), parserContext, new TailStackAnalyzer(ParserSubContext.OpenRowSetBulkOptions)));

                            definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(BULK 'a', FORMATFILE = 'a',",
                                script, method), parserContext, new TailStackAnalyzer(ParserSubContext.OpenRowSetBulkOptions2)));
                            break;
                        default:
                            // Generic functions get '(' and '(a,' forms, both tagged
                            // RowSetFunctions, so the first and later arguments share one sub
                            // context.
                            definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(",
                                script, method), parserContext, new TailStackAnalyzer(ParserSubContext.RowSetFunctions)));

                            definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(a,",
                                script, method), parserContext, new TailStackAnalyzer(ParserSubContext.RowSetFunctions)));

                            // OPENXML gets eight more templates, eleven in all; these put a space
                            // before the opening parenthesis, unlike the forms above.
                            if (method == "OPENXML")
                            {
                                // The array has one element, so this body runs once with flag set
                                // to the text flag.
                                foreach (string flag in new string[] { "flag" })
                                {
                                    definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1} (idoc, rowpattern) WITH(column ",
                                        script, method), parserContext, new TailStackAnalyzer(ParserSubContext.DataType)));

                                    definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1} (idoc, rowpattern, {2}) ",
                                        script, method, flag), parserContext, new TailStackAnalyzer(ParserSubContext.OpenXMLWithSchema)));

                                    // The empty alias yields two spaces after the closing
                                    // parenthesis, e.g. 'P OPENXML (idoc, rowpattern)  WITH(column
                                    // ', giving both aliased and unaliased forms.
                                    foreach (string alias in new string[] { string.Empty, "alias" })
                                    {
                                        definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1} (idoc, rowpattern) {2} ",
                                            script, method, alias), parserContext, new TailStackAnalyzer(ParserSubContext.OpenXMLWithSchema)));

                                        definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1} (idoc, rowpattern) {2} WITH(column ",
                                            script, method, alias), parserContext, new TailStackAnalyzer(ParserSubContext.DataType)));

                                        definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1} (idoc, rowpattern, {2}) {3} WITH(column ",
                                            script, method, flag, alias), parserContext, new TailStackAnalyzer(ParserSubContext.DataType)));
                                    }
                                }
                            }

                            break;
                    }
                    // Each group copies the list as it stands at this point.
                    result.Add(new ContextGroupDefinition(definitions, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.WithoutHead));
                }
            }

            return result;
        }
    }
}
