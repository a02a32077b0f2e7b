/*
 * Holds two mutable lists, one of context definitions and one of sub-context definitions. The
 * IList properties expose these lists directly, so callers fill them from outside. Debug prints
 * both lists to the console, and ContainsSubcontext searches the sub-context list.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Common.GrammarParser.Tokens;
    using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
    using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions;

    /// <summary>
    /// Definition of parser stack context
    /// </summary>
    public class ParserContextDefinition
    {
        /// <summary>
        /// The constructor creates both lists empty and they are never replaced, so the property
        /// getters hand out these same instances and any additions made through them are seen here.
        /// </summary>
        private readonly List<ContextDefinition> contexts;
        private readonly List<SubContextDefinition> subContexts;

        internal ParserContextDefinition()
        {
            this.contexts = new List<ContextDefinition>();
            this.subContexts = new List<SubContextDefinition>();
        }

        public IList<ContextDefinition> ContextDefinitions
        {
            get { return this.contexts; }
        }

        public IList<SubContextDefinition> SubContexts
        {
            get { return this.subContexts; }
        }

        /// <summary>
        /// Write content to console
        /// </summary>
        public void Debug()
        {
            // Prints the contexts first and then the sub-contexts, each through Console.WriteLine,
            // which writes the ToString text of each definition.
            foreach (ContextDefinition definition in this.contexts)
            {
                Console.WriteLine(definition);
            }
            foreach (SubContextDefinition definition in this.subContexts)
            {
                Console.WriteLine(definition);
            }
        }

        /// <summary>
        /// Check the parser context based on search subcontext
        /// </summary>
        internal bool ContainsSubcontext(ParserSubContext subContext)
        {
            // Scans the list in order, comparing SubContext with ==. It returns true at the first
            // match and false for an empty list.
            foreach (var subContextDef in SubContexts)
            {
                if (subContextDef.SubContext == subContext)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
