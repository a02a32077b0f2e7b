/*
 * Builds a SymmetricKey from a CREATE SYMMETRIC KEY tree and adds it to the source's data-object
 * store. Each identifier token is classified by the keyword just before it: KEY gives the name,
 * PROVIDER the provider and AUTHORIZATION the principal. The root's direct children that hold key
 * options are then read for ALGORITHM.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class SymmetricKeyLoader : ObjectLoader
    {
        public SymmetricKeyLoader(MetadataSource source)
            : base(source)
        {
        }

        /// <summary>
        /// Every root passed in is treated as a create; no symbol index is checked.
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            SymmetricKey symmetricKey = new SymmetricKey(Source.DataObjectsStore);

            symmetricKey.Id = GetNextId();

            List<int> resultIndexes = new List<int>();
            resultIndexes.Add((int)CreateTokenSection.id);

            foreach (Token idToken in ParsedTreeHelper.FindTokens(root, resultIndexes, null, resultIndexes))
            {
                // The role of each identifier depends on the token just before it. An identifier
                // following any other token is ignored.
                if (ParsedTreeHelper.GetPreviousToken(idToken).Symbol.Index == (int)CreateSection.KEY)
                {
                    ObjectName symmetricKeyName = ObjectName.GetObjectName(idToken);

                    if (symmetricKeyName != null)
                    {
                        symmetricKey.Name = symmetricKeyName.Name;
                    }
                    else
                    {
                        // An unreadable key name abandons the load, and nothing is added to the
                        // store.
                        return;
                    }
                }

                if (ParsedTreeHelper.GetPreviousToken(idToken).Symbol.Index == (int)CreateSection.PROVIDER)
                {
                    // The provider and principal keep the raw token text; they are not parsed
                    // through ObjectName the way the key name is.
                    symmetricKey.ProviderName = idToken.Text;
                }

                if (ParsedTreeHelper.GetPreviousToken(idToken).Symbol.Index == (int)CreateSection.AUTHORIZATION)
                {
                    symmetricKey.PrincipalName = idToken.Text;
                }
            }

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (int)CreateSection.symmetric_key_opts)
                {
                    ParseSymmetricKeyOptions(root.Tokens[i].AsNonterminal, symmetricKey);
                }

                if (root.Tokens[i].Symbol.Index == (int)CreateSection.symmetric_key_encr)
                {
                    ParseEncryptingMechanism(root.Tokens[i].AsNonterminal, symmetricKey);
                }
            }

            Source.DataObjectsStore.AddDataObject(symmetricKey);
        }

        private static void ParseSymmetricKeyOptions(NonterminalToken root, SymmetricKey symmetricKey)
        {
            int[] childIndexes = { (int)CreateSection.symmetric_key_opts };

            foreach (Token option in ParsedTreeHelper.FindTokens(root, (int)CreateSection.symmetric_key_opt, childIndexes))
            {
                // Only ALGORITHM options are read here, and the algorithm's text is taken from the
                // algorithm node found inside the option.
                if (option.AsNonterminal.LeftmostTerminal.Symbol.Index == (int)TokenTerminal.ALGORITHM)
                {
                    symmetricKey.Algorithm = ParsedTreeHelper.FindToken(option.AsNonterminal, (int)CreateTokenSection.algorithm, false).Text;
                }
            }
        }

        private void ParseEncryptingMechanism(NonterminalToken root, SymmetricKey symmetricKey)
        {
        }
    }
}
