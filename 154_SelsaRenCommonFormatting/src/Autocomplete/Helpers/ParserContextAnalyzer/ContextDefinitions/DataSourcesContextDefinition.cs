/*
 * Context definition that collects table references, each a name with an optional alias;
 * JoinContextDefinition builds on it. The list is created with the object and handed out as a
 * mutable IList, so callers add references to it directly.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions
{
    internal class DataSourcesContextDefinition : ContextDefinition
    {
        internal DataSourcesContextDefinition(ParserContext parserContext)
            : base(parserContext)
        {

        }
        internal DataSourcesContextDefinition(ParserContext parserContext, bool exactContext)
            : base(parserContext, exactContext)
        {

        }

        private readonly List<TableReference> tableReferences = new List<TableReference>();
        public IList<TableReference> TableReferences { get { return this.tableReferences; } }

        /// <summary>
        /// Two references are equal when their names are Equal and their aliases match by ordinal,
        /// case-sensitive comparison, so aliases t and T differ.
        /// </summary>
        public struct TableReference : IEquatable<TableReference>
        {
            public TableReference(ObjectName name, string alias)
            {
                this.Name = name;
                this.Alias = alias;
            }

            public ObjectName Name { get; }
            public string Alias { get; }

            public static bool operator ==(TableReference reference1, TableReference reference2)
            {
                return reference1.Equals(reference2);
            }
            public static bool operator !=(TableReference reference1, TableReference reference2)
            {
                return !reference1.Equals(reference2);
            }
            public bool Equals(TableReference other)
            {
                // Name is dereferenced, so it must be non-null; a default-constructed
                // TableReference has a null Name.
                return this.Name.Equals(other.Name) && string.Equals(this.Alias, other.Alias, StringComparison.Ordinal);
            }
            public override bool Equals(object obj)
            {
                if (!(obj is TableReference))
                    return false;
                return this.Equals((TableReference)obj);
            }
            public override int GetHashCode()
            {
                // Only the alias feeds the hash, which keeps it consistent with Equals: x AS t and
                // y AS t hash alike but compare unequal, and a null alias hashes to 0.
                return this.Alias == null ? 0 : this.Alias.GetHashCode();
            }
        }
    }
}
