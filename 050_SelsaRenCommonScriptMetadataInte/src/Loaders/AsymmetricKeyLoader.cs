/*
 * Builds one AsymmetricKey object from a parsed CREATE ASYMMETRIC KEY statement and adds it to the
 * shared DataObjectsStore. The name and owner come from searches over the whole statement, while
 * the key source is read from a direct child node of the statement.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class AsymmetricKeyLoader : ObjectLoader
    {
        public AsymmetricKeyLoader(MetadataSource source) : base(source) { }

        public override void LoadObject(NonterminalToken root)
        {
            AsymmetricKey asymmetricKey = new AsymmetricKey(Source.DataObjectsStore);
            asymmetricKey.Id = GetNextId();

            Token asymmetricKeyToken = ParsedTreeHelper.FindToken(root, SymbolTable.TerminalIndex.EntityPart, false);
            if (asymmetricKeyToken != null)
            {
                asymmetricKey.Name = ObjectName.GetObjectName(asymmetricKeyToken).Name;
            }

            // The owner is the raw text of the first non-comment token after AUTHORIZATION, not
            // reduced through ObjectName as the key name is; without that token it stays unset.
            Token authorizationToken = ParsedTreeHelper.FindToken(root, SymbolTable.TerminalIndex.AUTHORIZATION);
           
            if (authorizationToken != null)
            {
                authorizationToken = authorizationToken.NextNonComment();
                if (authorizationToken != null)
                {
                    asymmetricKey.PrincipalName = authorizationToken.Text;
                }
            }

            for (int symbolIdx = 0; symbolIdx < root.Tokens.Length; symbolIdx++)
            {
                if (root.Tokens[symbolIdx].Symbol.Index == SymbolTable.NonterminalIndex.ASYMMETRIC_KEY_SOURCE)
                {
                    ParseAsymmetricKeySource(root.Tokens[symbolIdx].AsNonterminal, asymmetricKey);
                    continue;
                }

                if (root.Tokens[symbolIdx].Symbol.Index == SymbolTable.NonterminalIndex.ASYMMETRIC_KEY_ENCRYPTION)
                {
                    ParseEncryptionOptions(root.Tokens[symbolIdx].AsNonterminal, asymmetricKey);
                    continue;
                }
            }

            Source.DataObjectsStore.AddDataObject(asymmetricKey);
        }

        /// <summary>
        /// Reads the key source clause by its first terminal. WITH leads to an algorithm, whose
        /// text is the last terminal of the algorithm node. FROM followed directly by PROVIDER
        /// leads to a provider name, taken from the first EntityPart inside the clause. Any other
        /// source sets neither property.
        /// </summary>
        private void ParseAsymmetricKeySource(NonterminalToken token, AsymmetricKey asymmetricKey)
        {
            Token firstToken = token.LeftmostTerminal;

            if (firstToken.Symbol.Index == SymbolTable.TerminalIndex.WITH)
            {
                Token algorithmToken = ParsedTreeHelper.FindToken(token, SymbolTable.NonterminalIndex.ASYMMETRIC_KEY_ALGORITHM_FROM_ASSEMBLY, false);
                asymmetricKey.AlgorithmDescription = algorithmToken.AsNonterminal.RightmostTerminal.Text;
            }

            if (firstToken.Symbol.Index == SymbolTable.TerminalIndex.FROM && firstToken.Next.Symbol.Index == SymbolTable.TerminalIndex.PROVIDER)
            {
                Token providerToken = ParsedTreeHelper.FindToken(token, SymbolTable.TerminalIndex.EntityPart, false);
                asymmetricKey.ProviderName = providerToken.Text;
            }
        }

        private void ParseEncryptionOptions(NonterminalToken token, AsymmetricKey asymetricKey)
        {
         
        }
    }
}
