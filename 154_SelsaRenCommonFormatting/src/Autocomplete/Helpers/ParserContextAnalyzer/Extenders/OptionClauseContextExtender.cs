/*
 * Produces template groups for positions inside OPTION-clause hints: after OPTIMIZE FOR (, after
 * TABLE HINT (, after the exposed object name, and inside INDEX and FORCESEEK arguments. Unlike
 * the other extenders here, it adds no source-script template and never calls GetSourceScript, so
 * each group holds only completed variants. The keyword is appended to the script with no
 * separator, so any space or bracket between them must already end the script. One list is reused
 * across four groups; clearing it between groups works because ContextGroupDefinition copies the
 * templates it is given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    internal class OptionClauseContextExtender : ContextExtender
    {
        #region Methods

        /// <summary>
        /// Groups come out in a fixed order: OPTIMIZE FOR, TABLE HINT, exposed object name, then
        /// one combined INDEX and FORCESEEK group.
        /// </summary>
        public override IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext parserContext)
        {
            List<ContextGroupDefinition> definitions = new List<ContextGroupDefinition>();
            List<TemplateDefinition> items = new List<TemplateDefinition>();

            foreach (string item in new string[] { "OPTIMIZE FOR" })
            {
                foreach (var script in scripts)
                {
                    // E.g. script "S" gives "SOPTIMIZE FOR (".
                    items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                        "{0}{1} (",
                    script,
                    item),
                    parserContext,
                    new TailStackAnalyzer(ParserSubContext.OptionClauseOptimizeFor)));
                }

                // Common head and tail: each sub-context keeps the tail its templates share.
                definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.Common));
            }

            // Cleared so the TABLE HINT templates do not join the OPTIMIZE FOR ones.
            items.Clear();
            foreach (string item in new string[] { "TABLE HINT" })
            {
                foreach (var script in scripts)
                {
                    items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                        "{0}{1} (",
                    script,
                    item),
                    parserContext,
                    new TailStackAnalyzer(ParserSubContext.OptionClauseTableHint)));
                }

                definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.Common));
                items.Clear();

                // The placeholder object name is written literally into the template text.
                foreach (string objectName in new string[] { "exposed_object_name" })
                {
                    foreach (var script in scripts)
                    {
                        // Ends after the comma that follows the object name.
                        items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0}{1} ({2},",
                        script,
                        item,
                        objectName),
                        parserContext,
                        new TailStackAnalyzer(ParserSubContext.OptionClauseTableHintExposedObjName)));
                    }

                    definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.Common));
                    items.Clear();

                    // Three INDEX forms: the start of a parenthesised list, after a first index
                    // value and comma, and the "= (" form; all are tagged ExposedObjNameIndex.
                    foreach (string index in new string[] { "INDEX" })
                    {
                        foreach (var script in scripts)
                        {
                            items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                                "{0}{1} ({2}, {3} (",
                            script,
                            item,
                            objectName,
                            index),
                            parserContext,
                            new TailStackAnalyzer(ParserSubContext.ExposedObjNameIndex)));

                            items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                                "{0}{1} ({2}, {3} (index_value,",
                            script,
                            item,
                            objectName,
                            index),
                            parserContext,
                            new TailStackAnalyzer(ParserSubContext.ExposedObjNameIndex)));

                            items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                                "{0}{1} ({2}, {3} = (",
                            script,
                            item,
                            objectName,
                            index),
                            parserContext,
                            new TailStackAnalyzer(ParserSubContext.ExposedObjNameIndex)));
                        }
                    }

                    // Added to the same list as the INDEX templates, so both feed the final group.
                    foreach (string forceSeek in new string[] { "FORCESEEK" })
                    {
                        foreach (var script in scripts)
                        {
                            items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                                "{0}{1} ({2}, {3} (",
                            script,
                            item,
                            objectName,
                            forceSeek),
                            parserContext,
                            new TailStackAnalyzer(ParserSubContext.ExposedObjNameIndex)));

                            // Inside the column list of a FORCESEEK index, tagged
                            // ForceSeekIndexColumn; the bare "(" form above keeps
                            // ExposedObjNameIndex.
                            items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                                "{0}{1} ({2}, {3} (index_value (",
                            script,
                            item,
                            objectName,
                            forceSeek),
                            parserContext,
                            new TailStackAnalyzer(ParserSubContext.ForceSeekIndexColumn)));

                            items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                                "{0}{1} ({2}, {3} (index_value (index_column_name,",
                            script,
                            item,
                            objectName,
                            forceSeek),
                            parserContext,
                            new TailStackAnalyzer(ParserSubContext.ForceSeekIndexColumn)));
                        }
                    }
                }

                // WithoutHead: no tails are learned, and GetTail slices each template's states
                // after the shared head, so the mixed sub-contexts in this group need no common
                // tail.
                definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.WithoutHead));
            }

            return definitions;
        }
        #endregion
    }
}
