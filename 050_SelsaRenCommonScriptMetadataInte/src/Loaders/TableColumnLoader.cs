/*
 * Base for loaders that handle one column of a table. It holds the metadata source, a ParentTable
 * that callers set before LoadObject, and a helper that issues column ids.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    abstract class TableColumnLoader : ILoader
    {
        protected MetadataSource source;

        protected TableColumnLoader(MetadataSource source)
        {
            this.source = source;
        }

        internal SqlObject ParentTable
        {
            get;
            set;
        }

        public abstract void LoadObject(NonterminalToken root);

        public static int GetNextId(SqlObject parent)
        {
            // With a parent, the id comes from that parent's own counter, so numbering is per
            // table; without one, it comes from the shared generator for the TableColumn type.
            if (parent != null)
                return parent.GetNextColumnId();
            else
                return GeneratingHelper.GetNextId(SqlTypes.TableColumn);
        }
    }
}
