/*
 * Creates and updates remote service binding objects in the shared data object store from parsed
 * CREATE and ALTER statements. LoadObject dispatches on the statement's grammar symbol. CREATE
 * builds a new object with a fresh id, while ALTER looks up an existing binding by name and
 * records an error if it is absent. Both paths collect the relevant tokens from the tree and pass
 * each to SetRemoteServiceParam, which decides what a token sets by looking at the token just
 * before it. If PrincipalName is still empty when the SERVICE value is seen, the current user is
 * filled in, so the AUTHORIZATION clause only counts when its token is processed first.
 */
using System;
using System.Collections.Generic;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using Constants = SelsaRen.Common.ScriptMetadata.Internal.Constants;
using GrammarSymbol = SelsaRen.Common.ScriptMetadata.Internal.Constants.GrammarSymbol;
using Helpers_StringHelper = SelsaRen.Common.ScriptMetadata.Helpers.StringHelper;
using RemoteServiceBinding = SelsaRen.Common.ScriptMetadata.Internal.Objects.RemoteServiceBinding;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loads remote service binding object into internal representation
    /// </summary>
    internal class RemoteServiceBindingLoader : ILoader
    {
        /// <summary>
        /// Supplies the data object store that bindings are added to and looked up in, and the
        /// current user name used as the default principal.
        /// </summary>
        private readonly MetadataSource source;

        public RemoteServiceBindingLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            // Any other statement symbol is ignored, with no object created and no error recorded.
            switch (root.Symbol.Index)
            {
                case (int)GrammarSymbol.alter_remote_service_binding:
                    LoadAlter(root);
                    break;
                case (int)GrammarSymbol.create_remote_service_binding:
                    LoadCreate(root);
                    break;
            }
        }

        private void LoadCreate(NonterminalToken root)
        {
            var remoteServiceBinding = new RemoteServiceBinding(source.DataObjectsStore);
            // The id is assigned before the parameters are applied and before the object reaches
            // the store.
            remoteServiceBinding.Id = GeneratingHelper.GetNextId(SqlTypes.RemoteServiceBinding);
            // All name, quoted string and ON/OFF values are applied before the object is added, so
            // the store receives it fully filled in.
            SetRemoteServiceParam(remoteServiceBinding, GetCreateTokens(root));
            source.DataObjectsStore.AddDataObject(remoteServiceBinding);
        }

        private void LoadAlter(NonterminalToken root)
        {
            RemoteServiceBinding remoteServiceBinding=null;
            //Get fully qualified remote service binding name
            Token token = ParsedTreeHelper.FindToken(root, (int)GrammarSymbol.qualified_name_terminal, false);
            if (token != null)
            {
                //Extract the schema and remote service binding name
                var name = ObjectName.GetObjectName(token);
                // The schema argument is null, so the lookup goes by binding name alone, whatever
                // schema the statement wrote.
                remoteServiceBinding = source.DataObjectsStore.FindObject(SqlTypes.RemoteServiceBinding, null, name.Name) as RemoteServiceBinding;
                if (remoteServiceBinding == null)
                {
                    // When the binding is unknown, an error carrying the written schema and name
                    // is recorded and the ALTER is skipped, so nothing is changed.
                    source.DataObjectsStore.SaveError(Properties.Resources.IgnoreAlterObjectWithSchema, SqlTypes.Table, name.SchemaName, name.Name);
                    return;
                }
            }

            if (remoteServiceBinding == null)
            {
                return;
            }

            // Alter tokens leave out quoted strings, so an ALTER can change the name-based
            // parameters and the anonymous flag but not any string value.
            SetRemoteServiceParam(remoteServiceBinding, GetAlterTokens(root));

        }

        private List<Token> GetCreateTokens(NonterminalToken root)
        {
            var list = new List<int>();
            list.Add((int)GrammarSymbol.qualified_name_terminal);
            list.Add(GrammarSymbol.EncryptedString);
            list.Add((int)GrammarSymbol.K_ON);
            list.Add((int)GrammarSymbol.K_OFF);

            // Returns the tokens under root that match any of the listed symbols. They are
            // processed in the order this call returns them.
            return ParsedTreeHelper.FindTokens(root, list);
        }

        /// <summary>
        /// Same as GetCreateTokens but without EncryptedString.
        /// </summary>
        private List<Token> GetAlterTokens(NonterminalToken root)
        {
            var list = new List<int>();
            list.Add((int)GrammarSymbol.qualified_name_terminal);
            list.Add((int)GrammarSymbol.K_ON);
            list.Add((int)GrammarSymbol.K_OFF);

            return ParsedTreeHelper.FindTokens(root, list);
        }

        private void SetRemoteServiceParam(RemoteServiceBinding remoteServiceBinding, List<Token> tokens)
        {
            foreach (var remoteServiceToken in tokens)
            {
                SetRemoteServiceParam(remoteServiceBinding, remoteServiceToken);
            }
        }

        /// <summary>
        /// Routes one token to the property it sets, based on the keyword that precedes it in the
        /// parse tree.
        /// </summary>
        private void SetRemoteServiceParam(RemoteServiceBinding remoteServiceBinding, Token token)
        {
            //Get previous token to see what param we need extract
            Token previousToken = ParsedTreeHelper.GetPreviousToken(token);
            // ON/OFF tokens set the anonymous flag on their own, so this runs before the
            // previous-token check and applies even when there is no previous token.
            SetRemoteServiceAnonymous(remoteServiceBinding, token);

            if (previousToken == null)
            {
                return;
            }

            // Quoted strings are stripped of their quotes and other tokens are unquoted as object
            // names, so the stored value is the plain text.
            string parameterValue = token.Symbol.Index == GrammarSymbol.EncryptedString
                ? Helpers_StringHelper.ExtractQuoteString(token.Text)
                : Helpers_StringHelper.UnquoteObjectName(token.Text);

            // A token whose preceding token is not one of these keywords, or '=', sets nothing
            // beyond the anonymous flag above.
            switch (previousToken.Symbol.Index)
            {
                case GrammarSymbol.K_BINDING:
                {
                    //Set binding name
                    remoteServiceBinding.Name = parameterValue;
                    break;
                }
                case GrammarSymbol.K_AUTHORIZATION:
                {
                    //Set service principal name
                    remoteServiceBinding.PrincipalName = parameterValue;
                    break;
                }
                // Falls back to the current user only when no AUTHORIZATION value has been stored
                // yet; a principal set earlier is kept.
                case GrammarSymbol.K_SERVICE:
                {
                    //Check is there sombody write user before and add him
                    if (remoteServiceBinding.PrincipalName == string.Empty)
                    {
                        //Set current user
                        remoteServiceBinding.PrincipalName = source.CurrentUser;
                    }

                    //Add name of remote service
                    remoteServiceBinding.RemoteServiceName = parameterValue;
                    break;
                }
                // For a key = value pair the token before the value is '=', so the key is the
                // token before that, resolved in SetRemoteServiceExtraParams.
                case GrammarSymbol.T_ASSIGN:
                {
                    //Extract additional params
                    SetRemoteServiceExtraParams(remoteServiceBinding, previousToken, parameterValue);
                    break;
                }
            }
        }

        private void SetRemoteServiceAnonymous(RemoteServiceBinding remoteServiceBinding, Token token)
        {
            switch (token.Symbol.Index)
            {
                case GrammarSymbol.K_OFF:
                {
                    remoteServiceBinding.IsAnonymousOn = false;
                    break;
                }
                case GrammarSymbol.K_ON:
                {
                    remoteServiceBinding.IsAnonymousOn = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Receives the '=' token and the already-extracted value (passed as parameterName). Only a
        /// USER key is handled; any other key is ignored.
        /// </summary>
        private void SetRemoteServiceExtraParams(RemoteServiceBinding remoteServiceBinding, Token token ,string parameterName)
        {
            Token previousToken = ParsedTreeHelper.GetPreviousToken(token);

            if (previousToken == null)
            {
                return;
            }

            switch (previousToken.Symbol.Index)
            {
                case GrammarSymbol.K_USER:
                {
                    //Set user name
                    remoteServiceBinding.UserName = parameterName;
                    break;
                }
            }
        }
    }
}
