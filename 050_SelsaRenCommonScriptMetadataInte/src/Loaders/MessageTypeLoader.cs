/*
 * Turns parsed CREATE and ALTER MESSAGE TYPE statements into MessageType objects held in the
 * source's DataObjectsStore. LoadObject routes by the root symbol. Creation builds a new object
 * with a fresh id and adds it to the store, while alteration looks up an existing one by name and
 * updates it in place. Both paths gather keyword and name tokens from the tree and pass each one
 * to SetMsgTypeParam, which decides what the token sets by looking at the token just before it.
 * Validation is stored as a one-letter code taken from the constants below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    class MessageTypeLoader : ILoader
    {
        /// <summary>
        /// One-letter codes that SetValidationParam writes to MessageType.Validation: NONE for no
        /// validation, EMPTY for the EMPTY keyword, and ANOTHER for both XML forms.
        /// </summary>
        private const string NONE = "N";
        private const string EMPTY = "E";
        private const string ANOTHER = "X";

        readonly MetadataSource source;
        public MessageTypeLoader(MetadataSource source) 
        {
            this.source = source;
        }

        /// <summary>
        /// A root with any symbol other than the two message type statements is ignored and no
        /// error is logged.
        /// </summary>
        public void LoadObject(NonterminalToken root)
        {
            switch(((Token)root).Symbol.Index)
            {
                case GrammarIndexes.create_message_type_statement:
                    LoadCreate(root);
                    break;
                case GrammarIndexes.alter_message_type_statement:
                    LoadAlter(root);
                    break;
            }
        }

        private void LoadCreate(NonterminalToken root)
        {
            var messageType = new Internal.Objects.MessageType(source.DataObjectsStore);
            messageType.Id = GeneratingHelper.GetNextId(SqlTypes.MessageType);
            // Parameters are applied before AddDataObject, so the object enters the store with its
            // name, owner and validation already set.
            SetMsgTypeParam(messageType, GetCreateTokens(root));
            source.DataObjectsStore.AddDataObject(messageType);
        }

        private void LoadAlter(NonterminalToken root)
        {
            Internal.Objects.MessageType messageType = null;
            Token objectNameToken = ParsedTreeHelper.FindToken(root, GrammarIndexes.object_name, false);

            if (objectNameToken != null)
            {
                ObjectName objName = ObjectName.GetObjectName(objectNameToken);
                // The lookup passes null for the schema and matches on the name alone. A statement
                // with no object_name token skips this block, reaches the null check below and
                // returns without logging anything.
                messageType = source.DataObjectsStore.FindObject(SqlTypes.MessageType, null, objName.Name) as Internal.Objects.MessageType;

                if (messageType == null)
                {
                    source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’", SqlTypes.Table, objName.SchemaName, objName.Name));
                    return;
                }
            }

            if(messageType == null)
                return;

            // This is cleared before the tokens are applied. An ALTER without a SCHEMA COLLECTION
            // clause therefore leaves the message type with no collection, while one with the
            // clause sets it again in SetSchemaCollectionName.
            messageType.SchemaCollectionName = null;

            SetMsgTypeParam(messageType, GetAlterTokens(root));
        }

        /// <summary>
        /// This is the same token set as GetCreateTokens without object_name, so an ALTER never
        /// reaches the TYPE branch and cannot change the stored Name.
        /// </summary>
        private static List<Token> GetAlterTokens(NonterminalToken root)
        {
            List<int> tokenIndexes = new List<int>();
            tokenIndexes.Add(GrammarIndexes.NONE);
            tokenIndexes.Add(GrammarIndexes.EMPTY);
            tokenIndexes.Add(GrammarIndexes.WELL_FORMED_XML);
            tokenIndexes.Add(GrammarIndexes.VALID_XML);
            tokenIndexes.Add(GrammarIndexes.COLLECTION);
            return ParsedTreeHelper.FindTokens(root, tokenIndexes, null, null);
        }

        private static List<Token> GetCreateTokens(NonterminalToken root)
        {
            List<int> tokenIndexes = new List<int>();
            tokenIndexes.Add(GrammarIndexes.object_name);
            tokenIndexes.Add(GrammarIndexes.NONE);
            tokenIndexes.Add(GrammarIndexes.EMPTY);
            tokenIndexes.Add(GrammarIndexes.WELL_FORMED_XML);
            tokenIndexes.Add(GrammarIndexes.VALID_XML);
            tokenIndexes.Add(GrammarIndexes.COLLECTION);
            return ParsedTreeHelper.FindTokens(root, tokenIndexes, null, null);
        }

        private void SetMsgTypeParam(Internal.Objects.MessageType msgType, IEnumerable<Token> tokens)
        {
            foreach (Token token in tokens)
            {
                SetMsgTypeParam(msgType, token);
            }
        }

        /// <summary>
        /// A token's meaning comes from the token before it. After AUTHORIZATION it is the owner,
        /// after TYPE it is the message type name, after SCHEMA it is the COLLECTION keyword whose
        /// next token holds the collection name, and after EQUAL it may be a validation value. A
        /// token with no predecessor, or one following anything else, changes nothing.
        /// </summary>
        private void SetMsgTypeParam(Internal.Objects.MessageType msgType, Token token)
        {
            Token prev = ParsedTreeHelper.GetPreviousToken(token);
            if (prev == null)
                return;

            int prevIndex = prev.Symbol.Index;

            ObjectName objName = ObjectName.GetObjectName(token);

            switch (prevIndex)
            {
                case GrammarIndexes.AUTHORIZATION:
                    msgType.PrincipalName = objName.Name;
                    break;
                case GrammarIndexes.EQUAL:
                    // The owner falls back to the current user only here, when a value after EQUAL
                    // is processed and PrincipalName is still empty.
                    if (msgType.PrincipalName == string.Empty)
                        msgType.PrincipalName = source.CurrentUser;

                    // Example: in VALIDATION = EMPTY, the EMPTY token's predecessor is EQUAL and
                    // that token's predecessor is VALIDATION, so Validation becomes E.
                    if (IsValidationToken(prev))
                        SetValidationParam(msgType, token);

                    break;
                case GrammarIndexes.SCHEMA:
                    SetSchemaCollectionName(msgType, ParsedTreeHelper.GetNextToken(token));
                    break;
                case GrammarIndexes.TYPE:
                    msgType.Name = objName.Name;
                    break;
            }
        }

        private static void SetSchemaCollectionName(Internal.Objects.MessageType msgType, Token token)
        {
            if(token == null)
                return;

            // ExtractQuoteString strips the quotes from the token text before it is parsed as an
            // object name.
            msgType.SchemaCollectionName = new ObjectName(StringHelper.ExtractQuoteString(token.Text));
        }

        private static bool IsValidationToken(Token token)
        {
            // This receives the token just before the value (EQUAL) and checks whether the keyword
            // before that is VALIDATION.
            return ParsedTreeHelper.GetPreviousToken(token).Symbol.Index == GrammarIndexes.VALIDATION;
        }

        private static void SetValidationParam(Internal.Objects.MessageType msgType, Token root)
        {
            // VALID_XML and WELL_FORMED_XML share the code X. NONE and any other index fall
            // through to N.
            switch (root.Symbol.Index)
            {
                case GrammarIndexes.EMPTY:
                    msgType.Validation = EMPTY;
                    break;
                case GrammarIndexes.VALID_XML:
                case GrammarIndexes.WELL_FORMED_XML:
                    msgType.Validation = ANOTHER;
                    break;
                default:
                    msgType.Validation = NONE;
                    break;
            }
        }

    }
}
