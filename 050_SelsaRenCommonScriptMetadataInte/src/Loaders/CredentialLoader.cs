/*
 * Loads CREATE and ALTER CREDENTIAL statements into Credential objects in the object store. Both
 * paths gather candidate tokens and pass each one to SetCredentialParam, which decides which field
 * it fills from the tokens just before it. CREATE builds a new credential from its name and quoted
 * strings, while ALTER finds an existing credential by name, stamps its modify date and applies
 * the quoted strings again.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class CredentialLoader : ILoader
    {
        private readonly MetadataSource source;

        public CredentialLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                // Roots of any other statement type are ignored.
                case (int) Nonterminals.alter_credential_statement:
                    LoadAlter(root);
                    break;
                case (int) Nonterminals.create_credential_statement:
                    LoadCreate(root);
                    break;
            }
        }

        private void LoadCreate(NonterminalToken root)
        {
            Credential credential = new Credential(source.DataObjectsStore);
            credential.Id = GeneratingHelper.GetNextId(SqlTypes.Credential);

            // The tokens gathered are simple_name tokens, such as the credential and provider
            // names, and unicode_string tokens, such as the quoted values.
            SetCredentialParam(credential, GetTokens(root));

            source.DataObjectsStore.AddDataObject(credential);

        }

        private void LoadAlter(NonterminalToken root)
        {
            // alter_credential_statement
            Credential credential = null;

            // When the statement has no simple_name, nothing is looked up and the method returns
            // without an error.
            var param = root.FindToken((int) Nonterminals.simple_name, false);
            if (param != null)
            {
                ObjectName name = ObjectName.GetObjectName(param);
                // The lookup passes no schema, so matching is by name alone.
                credential = source.DataObjectsStore.FindObject(SqlTypes.Credential, null, name.Name) as Credential;
                if (credential == null)
                {
                    source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’", SqlTypes.Credential, name.SchemaName, name.Name));
                    return;
                }
            }

            if (credential == null)
            {
                return;
            }

            credential.ModifyDate = DateTime.Now;
            // Only quoted strings are applied on ALTER, so the name and provider stay as they
            // were, while IDENTITY can change.
            SetCredentialParam(credential, root.FindTokens((int) Terminals.unicode_string, new int[0], null));
        }

        private static List<Token> GetTokens(NonterminalToken root)
        {
            List<int> types = new List<int>();
            types.Add((int) Nonterminals.simple_name);
            types.Add((int) Terminals.unicode_string);

            return root.FindTokens(types);

        }

        private static void SetCredentialParam(Credential credential, List<Token> tokens)
        {
            foreach (var token in tokens)
            {
                SetCredentialParam(credential, token);
            }
        }

        private static void SetCredentialParam(Credential credential, Token token)
        {
            /*
              CREATE CREDENTIAL credential_name
              WITH IDENTITY = 'identity_name'
              [ , SECRET = 'secret' ]
              [ FOR CRYPTOGRAPHIC PROVIDER cryptographic_provider_name ]
            */

            Token previousToken = token.GetPreviousToken();
            // Two tokens are read before each value, since the provider name needs the word before
            // PROVIDER.
            Token prevPreviousToken = previousToken.GetPreviousToken();

            int type = previousToken.Symbol.Index;
            ObjectName objectName = null;

            if (token.Symbol.Index == (int) Nonterminals.simple_name)
            {
                objectName = ObjectName.GetObjectName(token);
            }

            if (token.Symbol.Index == (int) Terminals.unicode_string)
            {
                objectName = new ObjectName();
                // A quoted string is wrapped in an ObjectName holding its unquoted text, so both
                // token kinds can go through the same switch below.
                objectName.Name = StringHelper.ExtractQuoteString(token.Text);
            }

            // Tokens of any other kind are skipped.
            if (objectName == null)
            {
                return;
            }

            switch (type)
            {
                case (int) Terminals.credential:
                    credential.Name = objectName.Name;
                    break;
                case (int) Terminals.provider:
                    if (prevPreviousToken.Symbol.Index == (int) Terminals.cryptographic)
                    {
                        credential.ProviderName = objectName.Name;
                    }
                    break;
                // For "= value", the keyword before the equal sign names the setting; only
                // IDENTITY is stored, so a SECRET value never reaches the credential.
                case (int) Terminals.equal:
                    SetCredentialExtraParams(credential, previousToken, objectName.Name);
                    break;
            }
        }

        private static void SetCredentialExtraParams(Credential credential, Token root, string parametrName)
        {
            Token before = root.GetPreviousToken();

            int previousType = before.Symbol.Index;

            if (previousType != (int) Terminals.identity)
            {
                return;
            }

            credential.CredentialIdentity = parametrName;
        }
    }
}
