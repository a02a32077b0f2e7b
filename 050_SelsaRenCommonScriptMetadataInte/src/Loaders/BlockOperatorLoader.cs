/*
 * Handles a block statement by finding each BLOCK_OPERATOR_BLOCK_OPERATOR node under it, with the
 * BlockOperator symbol passed as the search's third argument. Each node is handed back to
 * MetadataSource.ReloadOperator, which does the actual loading.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class BlockOperatorLoader : ILoader
    {
        private static readonly int[] enter = { SymbolTable.NonterminalIndex.BlockOperator };

        private readonly MetadataSource source;

        public BlockOperatorLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            foreach (NonterminalToken operatorToken in ParsedTreeHelper.FindTokens(root, SymbolTable.NonterminalIndex.BLOCK_OPERATOR_BLOCK_OPERATOR, enter, null))
            {
                source.ReloadOperator(operatorToken);
            }
        }
    }
}
