/*
 * Builds a SymmetricKey object from a parsed key-creation statement tree and adds it to the store.
 * Identifier tokens are sorted by the token just before them: the one after SYMMETRIC gives the
 * key name, the one after AuthorizationOption the provider name, and the one after ObjectOwner the
 * principal name. The direct children are then scanned for KeyOptions, which supply the algorithm,
 * and for EncryptingOption nodes, which go to ParseEncryptingMechanism.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class SymmetricKeyLoader : ObjectLoader
    {
        public SymmetricKeyLoader(MetadataSource source)
            : base(source)
        { }

        public override void LoadObject(NonterminalToken root)
        {
            SymmetricKey symmetricKey = new SymmetricKey(Source.DataObjectsStore);
            symmetricKey.Id = GetNextId();

            List<int> idList = new List<int>();
            idList.Add((int)SqlGrammarMap.Identifier);

            // A token has a single previous symbol, so each identifier matches at most one of the
            // three checks below.
            foreach (Token token in root.FindTokens(idList, null, idList))
            {
                if (token.GetPreviousToken().Symbol.Index == (short)SqlGrammarMap.SYMMETRIC)
                {
                    ObjectName symName = ObjectName.GetObjectName(token);
                    // An unresolvable key name abandons the whole key, so nothing is added to the
                    // store.
                    if (symName != null)
                        symmetricKey.Name = symName.Name;
                    else
                        return;
                }

                if (token.GetPreviousToken().Symbol.Index == (short)SqlGrammarMap.AuthorizationOption)
                    symmetricKey.ProviderName = token.Text;

                if (token.GetPreviousToken().Symbol.Index == (short)SqlGrammarMap.ObjectOwner)
                    symmetricKey.PrincipalName = token.Text;
            }

            // Only the direct children of root are scanned for option nodes.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == (short)SqlGrammarMap.KeyOptions)
                    ParseSymmetricKeyOptions(root.Tokens[i].AsNonterminal, symmetricKey);

                if (root.Tokens[i].Symbol.Index == (short)SqlGrammarMap.EncryptingOption)
                    ParseEncryptingMechanism(root.Tokens[i].AsNonterminal, symmetricKey);
            }

            Source.DataObjectsStore.AddDataObject(symmetricKey);
        }

        private static void ParseSymmetricKeyOptions(NonterminalToken root, SymmetricKey symmetricKey)
        {
            int[] list = new int[] { (int)SqlGrammarMap.KeyOptions };
            foreach (Token token in root.FindTokens((short)SqlGrammarMap.KeyOption, list, null))
            {
                // Only the ALGORITHM option is read and other key options are ignored; if several
                // appear, the last one wins.
                if (token.AsNonterminal.LeftmostTerminal.Symbol.Index == (short)SqlGrammarMap.ALGORITHM)
                    symmetricKey.Algorithm = token.AsNonterminal.FindToken((short)SqlGrammarMap.AlgorithmName, false).Text;
            }
        }

        void ParseEncryptingMechanism(NonterminalToken root, SymmetricKey symmetricKey)
        {
        }
    }
}
