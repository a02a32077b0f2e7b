/*
 * Builds RemoteServiceBinding metadata from CREATE and ALTER REMOTE SERVICE BINDING trees. Both
 * paths collect identifier, ON and OFF tokens from the whole statement, plus string literals for
 * create. Each token goes in turn, in the order FindTokens returns them, to SetRemoteServiceParam,
 * which picks the field to set from the keyword just before it. Create adds a new binding with a
 * generated Id, while alter changes a binding already in the store.
 */
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class RemoteServiceBindingLoader : ILoader
    {
        private readonly MetadataSource source;

        public RemoteServiceBindingLoader(MetadataSource source)
            {
            this.source = source;
            }

        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case GrammarRuleIndex.ALTER_REMOTE_SERVICE_BINDING_COMPOSITE:
                    LoadAlter(root);
                    break;

                case GrammarRuleIndex.CREATE_REMOTE_SERVICE_BINDING_COMPOSITE:
                    LoadCreate(root);
                    break;
            }
        }

        /// <summary>
        /// The binding gets its Id before any token is applied and is added after all of them are;
        /// no field is required before AddDataObject.
        /// </summary>
        private void LoadCreate(NonterminalToken root)
        {
            RemoteServiceBinding remoteServiceBinding = new RemoteServiceBinding(source.DataObjectsStore);
            remoteServiceBinding.Id = GeneratingHelper.GetNextId(SqlTypes.RemoteServiceBinding);

            SetRemoteServiceParam(remoteServiceBinding, GetCreateTokens(root));
            source.DataObjectsStore.AddDataObject(remoteServiceBinding);
        }

        private void LoadAlter(NonterminalToken root)
        {
            RemoteServiceBinding remoteServiceBinding = null;

            // The first identifier in the statement is taken as the binding name and looked up
            // with a null schema. With no identifier nothing changes; with an unknown name an
            // error is saved and nothing changes.
            Token token = ParsedTreeHelper.FindToken(root, GrammarRuleIndex.COMPOSITE_DBOBJECT_ID, false);
            if (token != null)
            {
                ObjectName objectName = ObjectName.GetObjectName(token);
                remoteServiceBinding = source.DataObjectsStore.FindObject(SqlTypes.RemoteServiceBinding, null, objectName.Name) as RemoteServiceBinding;
                if (remoteServiceBinding == null)
                {
                    source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’", SqlTypes.RemoteServiceBinding, objectName.SchemaName, objectName.Name));
                    return;
                }
            }

            if (remoteServiceBinding == null)
                return;

            SetRemoteServiceParam(remoteServiceBinding, GetAlterTokens(root));
        }

        private List<Token> GetCreateTokens(NonterminalToken root)
        {
            List<int> subtreeTokens = new List<int>();
            subtreeTokens.Add(GrammarRuleIndex.COMPOSITE_DBOBJECT_ID);
            subtreeTokens.Add(GrammarRuleIndex.STRING);
            subtreeTokens.Add(GrammarRuleIndex.k_ON);
            subtreeTokens.Add(GrammarRuleIndex.k_OFF);

            return ParsedTreeHelper.FindTokens(root, subtreeTokens, null, null);
        }

        /// <summary>
        /// String literals are not collected for ALTER, so only identifiers and ON/OFF tokens are
        /// applied.
        /// </summary>
        private List<Token> GetAlterTokens(NonterminalToken root)
        {
            List<int> subtreeTokens = new List<int>();
            subtreeTokens.Add(GrammarRuleIndex.COMPOSITE_DBOBJECT_ID);
            subtreeTokens.Add(GrammarRuleIndex.k_ON);
            subtreeTokens.Add(GrammarRuleIndex.k_OFF);

            return ParsedTreeHelper.FindTokens(root, subtreeTokens, null, null);
        }

        private void SetRemoteServiceParam(RemoteServiceBinding remoteServiceBinding, List<Token> tokens)
        {
            foreach (Token token in tokens)
            {
                SetRemoteServiceParam(remoteServiceBinding, token);
            }
        }

        /// <summary>
        /// ON or OFF sets IsAnonymousOn whatever precedes it, and then the previous token chooses
        /// the target field. Strings are unquoted by ExtractQuoteString and identifiers by
        /// UnquoteObjectName. For BINDING b TO SERVICE 'svc' WITH USER = u, b follows BINDING and
        /// becomes Name, and 'svc' follows SERVICE and becomes RemoteServiceName. u follows '=', so
        /// the USER before it makes u the UserName.
        /// </summary>
        private void SetRemoteServiceParam(RemoteServiceBinding remoteServiceBinding, Token token)
        {
            Token previousToken = ParsedTreeHelper.GetPreviousToken(token);
            SetRemoteServiceAnonymous(remoteServiceBinding, token);
            if (previousToken == null)
                return;

            int previousTokenIndex = previousToken.Symbol.Index;
            string parameterName = token.Symbol.Index != GrammarRuleIndex.STRING ?
                StringHelper.UnquoteObjectName(token.Text)
                : StringHelper.ExtractQuoteString(token.Text);

            switch (previousTokenIndex)
            {
                case GrammarRuleIndex.k_BINDING:
                    remoteServiceBinding.Name = parameterName;
                    break;
                case GrammarRuleIndex.k_AUTHORIZATION:
                    remoteServiceBinding.PrincipalName = parameterName;
                    break;
                case GrammarRuleIndex.k_SERVICE:
                    // The principal defaults to the current user only if it is still empty when
                    // the service name is reached, so an AUTHORIZATION value applied earlier is
                    // kept.
                    if (remoteServiceBinding.PrincipalName == string.Empty)
                        remoteServiceBinding.PrincipalName = source.CurrentUser;
                    remoteServiceBinding.RemoteServiceName = parameterName;
                    break;
                // After '=', the field is chosen by the token before the '='. For ANONYMOUS = ON
                // that token is ANONYMOUS, which matches no case below, so only the IsAnonymousOn
                // already set takes effect.
                case GrammarRuleIndex.EQ:
                    SetRemoteServiceExtraParams(remoteServiceBinding, previousToken, parameterName);
                    break;
            }
        }

        private void SetRemoteServiceAnonymous(RemoteServiceBinding remoteServiceBinding, Token token)
        {
            switch (token.Symbol.Index)
            {
                case GrammarRuleIndex.k_OFF:
                    remoteServiceBinding.IsAnonymousOn = false;
                    break;
                case GrammarRuleIndex.k_ON:
                    remoteServiceBinding.IsAnonymousOn = true;
                    break;
            }
        }

        /// <summary>
        /// Only USER is recognised before '='; any other keyword, or no token at all, leaves the
        /// binding unchanged.
        /// </summary>
        private void SetRemoteServiceExtraParams(RemoteServiceBinding remoteServiceBinding, Token token, string parameterName)
        {
            Token previousToken = ParsedTreeHelper.GetPreviousToken(token);
            if (previousToken == null)
                return;

            switch (previousToken.Symbol.Index)
            {
                case GrammarRuleIndex.k_USER:
                    remoteServiceBinding.UserName = parameterName;
                    break;
            }
        }
    }
}
