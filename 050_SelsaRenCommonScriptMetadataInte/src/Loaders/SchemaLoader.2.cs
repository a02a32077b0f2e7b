/*
 * Loads schemas from CREATE SCHEMA statements and applies ALTER SCHEMA transfers to objects
 * already in the store. On create, the name clause yields the schema name and an optional owner,
 * and the schema is added at once. Table, view, procedure and function statements nested in the
 * same CREATE SCHEMA are then re-run through the source with the store's default schema switched
 * to the new one, and reset afterwards. On alter, the first name finds the target schema, and the
 * named object that follows is moved into it.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using GrammarSymbol = SelsaRen.Common.ScriptMetadata.Internal.Constants.GrammarSymbol;
using SqlObject = SelsaRen.Common.ScriptMetadata.Internal.Objects.SqlObject;
using Schema = SelsaRen.Common.ScriptMetadata.Internal.Objects.Schema;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loads schema into internal representation
    /// </summary>
    internal class SchemaLoader : ILoader
    {
        /// <summary>
        /// Gives access to the data object store and to ReloadOperator, which re-runs nested
        /// statements.
        /// </summary>
        protected MetadataSource source;
        internal SchemaLoader(MetadataSource source)
        {
            this.source = source;
        }
        public void LoadObject(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                //create Schema
                case (int)GrammarSymbol.create_schema:
                    LoadCreateObject(root);
                    break;

                //alter Schema
                case (int)GrammarSymbol.alter_schema:
                    LoadAlterObject(root);
                    break;
            }
        }

        public void LoadCreateObject(NonterminalToken root)
        {
            Schema schema = new Schema(source.DataObjectsStore);
            // The id is drawn before the name clause is checked, so a statement without one still
            // uses up an id.
            schema.Id = GeneratingHelper.GetNextId(SqlTypes.Schema);
            bool objectPresent = false;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case GrammarSymbol.schema_name_clause:
                        //Get schema name and owner
                        var schemaTokens = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, GrammarSymbol.qualified_name_terminal);
                        // Within the name clause, the first qualified name is the schema and the
                        // second, when present, is its owner (for example AUTHORIZATION).
                        if (schemaTokens.Count >= 1)
                        {
                            schema.Name = ObjectName.GetObjectName(schemaTokens[0]).Name;
                        }
                        if(schemaTokens.Count >= 2)
                        {
                            schema.PrincipalName = ObjectName.GetObjectName(schemaTokens[1]).Name;
                        }

                        //Add schema
                        source.DataObjectsStore.AddDataObject(schema);
                        objectPresent = true;
                        break;

                    // Nested elements are handled only after a name clause has added the schema.
                    // An element seen before that, or without one at all, is skipped.
                    case GrammarSymbol.X_schema_element:
                        //If we have a valid schema...
                        if (objectPresent)
                        {
                            //Find table, view, procedures in this create schema
                            var tokensToReload = new List<int> { GrammarSymbol.create_table, GrammarSymbol.create_view, GrammarSymbol.create_procedure, GrammarSymbol.create_function, GrammarSymbol.alter_procedure };
                            var tables = ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, tokensToReload, null, tokensToReload);

                            //Change table schema
                            source.DataObjectsStore.DefaultSchemaName = schema.Name;
                            foreach (NonterminalToken table in tables)
                            {
                                //Reload each table
                                source.ReloadOperator(table);
                            }

                            source.DataObjectsStore.ResetDefaultSchemaName();
                        }
                        break;
                }
            }
        }

        public void LoadAlterObject(NonterminalToken root)
        {
            Schema schema = null;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case GrammarSymbol.qualified_name_terminal:
                        //Find schema
                        string schemaName = ObjectName.GetObjectName(root.Tokens[i]).Name;
                        // The schema is looked up by name alone; its own schema part, if written,
                        // is not used.
                        schema = source.DataObjectsStore.FindObject(SqlTypes.Schema, schemaName) as Schema;
                        if (schema == null)
                        {
                            // After this error the schema stays null, so the following object name
                            // is ignored and nothing is moved.
                            source.DataObjectsStore.SaveError(Properties.Resources.IgnoreAlterObject, SqlTypes.Schema,
                                                              schemaName);
                        }

                        break;
                    case GrammarSymbol.qualified_name:
                        // This relies on the target schema name appearing before the object name
                        // in the token list.
                        if (schema != null)
                        {
                            //Find table
                            var name = ObjectName.GetObjectName(root.Tokens[i]);
                            // Searches all schemed object kinds by the object's current schema and
                            // name.
                            SqlObject sqlObject = source.DataObjectsStore.FindObject(SqlTypes.SchemedObject, name.SchemaName, name.Name) as SqlObject;
                            if (sqlObject != null)
                            {
                                //Change table schema
                                sqlObject.SetSchema(schema.Id, schema.Name);
                            }
                        }
                        break;
                }
            }
        }
    }
}
