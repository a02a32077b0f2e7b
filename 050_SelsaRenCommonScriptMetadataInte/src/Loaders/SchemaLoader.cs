/*
 * Records CREATE SCHEMA and ALTER SCHEMA statements in the metadata store. For create, the schema
 * is stored as soon as its name clause is read. Any nested create statements are then reloaded
 * through the MetadataSource while the store's default schema name is set to the new schema. For
 * alter, the schema is looked up by name, and each later-named object the store finds is moved
 * into it.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class SchemaLoader : ILoader
    {
        #region Fields

        /// <summary>
        /// Shared source. Its DataObjectsStore holds schemas and objects, and its ReloadOperator
        /// re-dispatches nested statements.
        /// </summary>
        protected MetadataSource m_source;

        #endregion

        #region Constructors

        internal SchemaLoader(MetadataSource source)
        {
            this.m_source = source;
        }

        #endregion

        #region Methods

        #region ILoader Members

        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case TokenTypes.AlterSchemaStatement:
                    LoadAlterObject(root);
                    break;
                case TokenTypes.CreateSchemaStatement:
                    LoadCreateObject(root);
                    break;
            }
        }

        /// <summary>
        /// Token order matters here. Object names that come before the schema identifier are
        /// skipped because schema is still null. Each object name after it is looked up by schema
        /// and name and, if found, is given the schema's Id and Name.
        /// </summary>
        public void LoadAlterObject(NonterminalToken root)
        {
            Schema schema = null;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                var token = root.Tokens[i];
                if (token.Symbol.Index == TokenTypes.SchemedDbObject)
                {
                    if (schema == null)
                        continue;

                    var objectName = ObjectName.GetObjectName(token);
                    var sqlObject = this.m_source.DataObjectsStore.FindObject(SqlTypes.SchemedObject, objectName.SchemaName, objectName.Name) as SqlObject;
                    if (sqlObject != null)
                    {
                        sqlObject.SetSchema(schema.Id, schema.Name);
                    }
                }
                else if (token.Symbol.Index == TokenTypes.Identifier)
                {
                    var schemaName = ObjectName.GetObjectName(token).Name;
                    schema = this.m_source.DataObjectsStore.FindObject(SqlTypes.Schema, schemaName) as Schema;
                    if (schema == null)
                    {
                        // An unknown schema leaves schema null, so every object name that follows
                        // is skipped and only this error is recorded.
                        this.m_source.DataObjectsStore.SaveError(string.Format("Alter operation was ignored for object ({0}) {1}", SqlTypes.Schema, schemaName));
                    }
                }
            }
        }

        public void LoadCreateObject(NonterminalToken root)
        {
            Schema schema = new Schema(this.m_source.DataObjectsStore);
            // The Id is taken before the name is parsed, so a statement without a SingleSchemaName
            // still consumes one.
            schema.Id = GeneratingHelper.GetNextId(SqlTypes.Schema);

            bool parse = false;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == TokenTypes.SingleSchemaName)
                {
                    var foundTokens = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, TokenTypes.Identifier);
                    // The first identifier in the name clause is the schema name. A second one, if
                    // present, is the principal.
                    if (foundTokens.Count >= 1)
                    {
                        schema.Name = ObjectName.GetObjectName(foundTokens[0]).Name;
                    }
                    if (foundTokens.Count >= 2)
                    {
                        schema.PrincipalName = ObjectName.GetObjectName(foundTokens[1]).Name;
                    }

                    // The schema is stored before any inline statement is reloaded. The parse flag
                    // keeps inline statements that come before the name clause from being
                    // processed.
                    this.m_source.DataObjectsStore.AddDataObject(schema);
                    parse = true;
                }
                else if (root.Tokens[i].Symbol.Index == TokenTypes.InlineStatement && parse)
                {
                    var filter = new List<int>();
                    filter.Add(TokenTypes.CreateTableStatement);
                    filter.Add(TokenTypes.CreateViewStatement);
                    filter.Add(TokenTypes.CreateOrAlterProcedureStatement);
                    filter.Add(TokenTypes.CreateFunctionStatement);
                    filter.Add(TokenTypes.StatementBlock);

                    // Nested statements of these five kinds are collected from the inline block,
                    // and each one is sent back through ReloadOperator.
                    var foundTokens = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, filter, null, filter);
                    // While the default is set, nested objects are loaded against this schema's
                    // name. Resetting it afterwards keeps later statements from inheriting it.
                    this.m_source.DataObjectsStore.DefaultSchemaName = schema.Name;
                    foreach (NonterminalToken token in foundTokens)
                    {
                        this.m_source.ReloadOperator(token);
                    }

                    this.m_source.DataObjectsStore.ResetDefaultSchemaName();
                }
            }
        }

        #endregion

        #endregion
    }
}
