/*
 * Builds five context groups for positions inside a SQL type reference: after a two-dot qualified
 * name, at the precision, at the scale, and after the CONTENT or DOCUMENT keyword of a typed xml
 * declaration. Unlike the rowset extender, each group gathers every script at once: per script it
 * adds the source template under no sub context and one partial type text tagged with its sub
 * context.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    internal class SqlTypeContextExtender : ContextExtender
    {
        internal SqlTypeContextExtender()
            : base()
        {
        }
        internal SqlTypeContextExtender(string defaultSql)
            : base(defaultSql)
        {
        }

        public override IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext parserContext)
        {
            List<ContextGroupDefinition> result = new List<ContextGroupDefinition>();
            List<TemplateDefinition> definitions = new List<TemplateDefinition>();

            foreach (string script in scripts)
            {
                // The sub-context constructor wraps None in a plain TailStackAnalyzer.
                definitions.Add(new TemplateDefinition(GetSourceScript(script), parserContext, ParserSubContext.None));

                // With prefix P the text is 'P a..'; an ObjectNameTailAnalyzer built with 2 reads
                // it as SqlType.
                definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a..",
                    script), parserContext, new ObjectNameTailAnalyzer(ParserSubContext.SqlType, 2)));
            }

            result.Add(new ContextGroupDefinition(definitions, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.WithoutHead));

            // The list is shared, so it is emptied before each pass; at each group's creation it
            // holds just that pass's templates.
            definitions.Clear();
            foreach (string script in scripts)
            {
                definitions.Add(new TemplateDefinition(GetSourceScript(script), parserContext, ParserSubContext.None));

                // 'P a(' ends where the first number of a type goes, tagged SqlTypePrecision.
                definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a(",
                    script), parserContext, new SqlTypeTailAnalyzer(ParserSubContext.SqlTypePrecision)));
            }

            result.Add(new ContextGroupDefinition(definitions, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.WithoutHead));

            definitions.Clear();
            foreach (string script in scripts)
            {
                definitions.Add(new TemplateDefinition(GetSourceScript(script), parserContext, ParserSubContext.None));

                // 'P a(1,' ends after a precision and comma, tagged SqlTypeScale.
                definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a(1,",
                    script), parserContext, new SqlTypeTailAnalyzer(ParserSubContext.SqlTypeScale)));
            }

            result.Add(new ContextGroupDefinition(definitions, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.WithoutHead));

            definitions.Clear();
            foreach (string script in scripts)
            {
                definitions.Add(new TemplateDefinition(GetSourceScript(script), parserContext, ParserSubContext.None));

                // CONTENT and DOCUMENT get separate groups but the same SqlTypeXmlDocument sub
                // context.
                definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a(CONTENT ",
                    script), parserContext, new SqlTypeTailAnalyzer(ParserSubContext.SqlTypeXmlDocument)));
            }

            result.Add(new ContextGroupDefinition(definitions, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.WithoutHead));

            definitions.Clear();
            foreach (string script in scripts)
            {
                definitions.Add(new TemplateDefinition(GetSourceScript(script), parserContext, ParserSubContext.None));

                definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a(DOCUMENT ",
                    script), parserContext, new SqlTypeTailAnalyzer(ParserSubContext.SqlTypeXmlDocument)));
            }

            result.Add(new ContextGroupDefinition(definitions, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.WithoutHead));

            // Always five groups in the order above; with n scripts each is built from 2n
            // templates, and with no scripts each from an empty list.
            return result;
        }
    }
}
