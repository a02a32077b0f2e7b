/*
 * Holds two lists, one of context definitions and one of subcontext definitions. Both are exposed
 * as writable IList views, so callers fill them after construction, and the internal constructor
 * limits creation to this assembly. Debug writes every entry to the console, contexts first.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer
{
    public class ParserContextDefinition
    {
        readonly List<ContextDefinition> contexts = new List<ContextDefinition>();
        readonly List<SubContextDefinition> subContexts = new List<SubContextDefinition>();

        internal ParserContextDefinition()
        {
        }

        public IList<ContextDefinition> ContextDefinitions => contexts;

        public IList<SubContextDefinition> SubContexts => subContexts;

        public void Debug()
        {
            foreach (var contextDef in contexts)
            {
                Console.WriteLine(contextDef);
            }
            foreach (var subContextDef in subContexts)
            {
                Console.WriteLine(subContextDef);
            }
        }

        /// <summary>
        /// Scans the subcontext definitions in order and compares each one's SubContext with ==.
        /// Returns true at the first match and false when the list is empty or nothing matches.
        /// </summary>
        internal bool ContainsSubcontext(ParserSubContext subContext)
        {
            foreach (var item in SubContexts)
            {
                if (item.SubContext == subContext)
                    return true;
            }
            return false;
        }
    }
}
