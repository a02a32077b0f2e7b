/*
 * Data-source context for a join: besides the inherited TableReferences it keeps a separate
 * JoinedTables list and a CrossJoin flag fixed at construction. Both lists start empty and are
 * filled by callers through their IList views.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class JoinContextDefinition : DataSourcesContextDefinition
    {
        internal JoinContextDefinition(ParserContext contextType, bool crossJoin)
            : base(contextType)
        {
            this.CrossJoin = crossJoin;
        }
        internal JoinContextDefinition(ParserContext contextType, bool crossJoin, bool exactContext)
            : base(contextType, exactContext)
        {
            this.CrossJoin = crossJoin;
        }

        public bool CrossJoin { get; }

        private readonly List<TableReference> m_joinedTables = new List<TableReference>();
        public IList<TableReference> JoinedTables { get { return m_joinedTables; } }
    }
}
