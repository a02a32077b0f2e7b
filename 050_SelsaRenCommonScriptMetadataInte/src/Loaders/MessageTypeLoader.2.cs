/*
 * Builds MessageType objects from CREATE MESSAGE TYPE statements and updates stored ones from
 * ALTER MESSAGE TYPE. Both paths collect the tokens of interest and pass each to SetMsgTypeParam,
 * which decides what a token sets by looking at the token just before it: TYPE gives the name,
 * AUTHORIZATION the owner, VALIDATION = the validation code, and SCHEMA the schema collection.
 * Creation assigns a new id and adds the object to the store; alteration finds the existing object
 * by name and changes it in place.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Helpers;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class MessageTypeLoader : ILoader
    {
        private readonly MetadataSource source;
        /// <summary>
        /// Validation codes written to MessageType.Validation: EMPTY for EMPTY_W, ANOTHER for
        /// VALID_XML and WELL_FORMED_XML, NONE for any other value.
        /// </summary>
        private const string NONE = "N";
        private const string EMPTY = "E";
        private const string ANOTHER = "X";

        #region Constructor
        public MessageTypeLoader(MetadataSource source)
        {
            this.source = source;
        }
        #endregion

        #region ILoader Members

        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case (int)SymbolConstants.CREATEMESSAGETYPE:
                    LoadCreate(root);
                    break;
                case (int)SymbolConstants.ALTERMESSAGETYPE:
                    LoadAlter(root);
                    break;
            }
        }
        #endregion

        private void LoadCreate(NonterminalToken root)
        {
            MessageType msgType = new MessageType(source.DataObjectsStore);
            // Ids come from the shared generator per SQL type, so each created message type gets
            // the next MessageType id.
            msgType.Id = GeneratingHelper.GetNextId(SqlTypes.MessageType);

            SetMsgTypeParam(msgType, GetCreateTokens(root));

            source.DataObjectsStore.AddDataObject(msgType);
        }

        private void LoadAlter(NonterminalToken root)
        {
            MessageType msgType = null;

            // The first INDEX_NAME token anywhere under the root names the message type; without
            // one nothing is changed and no error is saved.
            Token obj = ParsedTreeHelper.FindToken(root, (int)SymbolConstants.INDEX_NAME, false);

            if (obj != null)
            {
                ObjectName msgTypeName = ObjectName.GetObjectName(obj);
                // The lookup passes null for the schema and uses only the name part; a miss
                // records an error and leaves the store untouched.
                msgType = source.DataObjectsStore.FindObject(SqlTypes.MessageType, null, msgTypeName.Name) as MessageType;

                if (msgType == null)
                {
                    source.DataObjectsStore.SaveError(Properties.Resources.IgnoreAlterObjectWithSchema, SqlTypes.MessageType,
                        msgTypeName.SchemaName, msgTypeName.Name);
                    return;
                }
            }
            if (msgType == null)
                return;

            // The schema collection is cleared before the new settings are applied, so an ALTER
            // that sets a validation without a schema collection leaves none on the object.
            msgType.SchemaCollectionName = null;

            SetMsgTypeParam(msgType, GetAlterTokens(root));
        }

        /// <summary>
        /// Same symbols as for creation but without INDEX_NAME, so the ALTER path never renames the
        /// object.
        /// </summary>
        private static List<Token> GetAlterTokens(NonterminalToken root)
        {
            List<int> symbolsOfInterest = new List<int>();
            symbolsOfInterest.Add((int)SymbolConstants.NONE_W);
            symbolsOfInterest.Add((int)SymbolConstants.EMPTY_W);
            symbolsOfInterest.Add((int)SymbolConstants.WELL_FORMED_XML);
            symbolsOfInterest.Add((int)SymbolConstants.VALID_XML);
            symbolsOfInterest.Add((int)SymbolConstants.COLLECTION);

            return ParsedTreeHelper.FindTokens(root, symbolsOfInterest, null, null);
        }

        /// <summary>
        /// INDEX_NAME is included here so the token after TYPE sets the new object's name.
        /// </summary>
        private static List<Token> GetCreateTokens(NonterminalToken root)
        {
            List<int> symbolsOfInterest = new List<int>();
            symbolsOfInterest.Add((int)SymbolConstants.INDEX_NAME);
            symbolsOfInterest.Add((int)SymbolConstants.NONE_W);
            symbolsOfInterest.Add((int)SymbolConstants.EMPTY_W);
            symbolsOfInterest.Add((int)SymbolConstants.WELL_FORMED_XML);
            symbolsOfInterest.Add((int)SymbolConstants.VALID_XML);
            symbolsOfInterest.Add((int)SymbolConstants.COLLECTION);

            return ParsedTreeHelper.FindTokens(root, symbolsOfInterest, null, null);
        }

        private void SetMsgTypeParam(MessageType msgType, IEnumerable<Token> tokens)
        {
            foreach (Token token in tokens)
            {
                SetMsgTypeParam(msgType, token);
            }
        }

        private void SetMsgTypeParam(MessageType msgType, Token token)
        {
            // A token's meaning comes from its predecessor; a token with no predecessor is
            // skipped.
            Token previousToken = ParsedTreeHelper.GetPreviousToken(token);

            if (previousToken == null)
                return;

            int type = previousToken.Symbol.Index;
            ObjectName tokenName = ObjectName.GetObjectName(token);

            switch (type)
            {
                case (int)SymbolConstants.TYPE:
                    {
                        msgType.Name = tokenName.Name;
                        break;
                    }
                case (int)SymbolConstants.AUTHORIZATION:
                    {
                        msgType.PrincipalName = tokenName.Name;
                        break;
                    }
                case (int)SymbolConstants.EQUAL:
                    {
                        // The owner falls back to the current user only when PrincipalName is an
                        // empty string at the moment an "=" value is handled, i.e. when no
                        // AUTHORIZATION value came earlier.
                        if (msgType.PrincipalName == string.Empty)
                            msgType.PrincipalName = source.CurrentUser;

                        // An "=" value sets validation only when the token before "=" is
                        // VALIDATION.
                        if (IsValidationToken(previousToken))
                            SetValidationParam(msgType, token);

                        break;
                    }
                case (int)SymbolConstants.SCHEMA:
                    {
                        // Here the token follows SCHEMA, and the collection name is read from the
                        // token after it.
                        SetSchemaCollectionName(msgType, ParsedTreeHelper.GetNextToken(token));
                        break;
                    }
            }
        }

        private static void SetSchemaCollectionName(MessageType msgType, Token token)
        {
            if (token == null)
                return;

            // The name text is passed through ExtractQuoteString before it becomes an ObjectName.
            msgType.SchemaCollectionName = new ObjectName(StringHelper.ExtractQuoteString(token.Text));
        }


        private static bool IsValidationToken(Token token)
        {
            // Checks the token two places before the value, that is the one ahead of the "=" sign.
            return ParsedTreeHelper.GetPreviousToken(token).Symbol.Index == (int)SymbolConstants.VALIDATION;
        }

        private static void SetValidationParam(MessageType msgType, Token root)
        {
            switch (root.Symbol.Index)
            {
                case (int)SymbolConstants.EMPTY_W:
                    msgType.Validation = EMPTY;
                    break;
                case (int)SymbolConstants.VALID_XML:
                case (int)SymbolConstants.WELL_FORMED_XML:
                    msgType.Validation = ANOTHER;
                    break;
                default:
                    msgType.Validation = NONE;
                    break;
            }
        }
    }
}
