/*
 * Context definition for MERGE WHEN MATCHED that maps table names to a flag. Only the constructor
 * taking exactContext creates the dictionary; after the one-argument constructor TableNames is
 * null until assigned.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class MergeWhenMatchContextDefinition : ContextDefinition
    {
        internal MergeWhenMatchContextDefinition(ParserContext contextType)
            : base(contextType)
        {
        }

        internal MergeWhenMatchContextDefinition(ParserContext contextType, bool exactContext)
            : base(contextType, exactContext)
        {
            this.TableNames = new Dictionary<ObjectName, bool>();
        }

        public Dictionary<ObjectName, bool> TableNames { get; set; }
    }
}
