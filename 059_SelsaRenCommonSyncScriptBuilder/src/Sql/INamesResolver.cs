/*
 * Contract for building schema-level and table-level object names, either from ScriptDom
 * identifiers or from plain strings, and for pulling identifiers out of a boolean condition. Every
 * name factory defaults the statement type to Create, so callers handling ALTER or DROP statements
 * must pass the type explicitly.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql
{
    public interface INamesResolver
    {
        SchemaLevelName CreateSchemaLevelName(ObjectType objectType,
                                              SchemaObjectName schemaObjectName,
                                              StatementType statementType = StatementType.Create);

        SchemaLevelName CreateSchemaLevelName(ObjectType objectType, 
                                              string schemaName, 
                                              string name,
                                              StatementType statementType = StatementType.Create);

        /// <summary>
        /// The table-level overloads take the owning table either as an already built
        /// SchemaLevelName or as separate schema and table strings.
        /// </summary>
        TableLevelName CreateTableLevelName(ObjectType objectType,
                                            SchemaLevelName tableName,
                                            MultiPartIdentifier multiPartIdentifier,
                                            StatementType statementType = StatementType.Create);

        TableLevelName CreateTableLevelName(ObjectType objectType,
                                            string schemaName, 
                                            string tableName,
                                            string  name,
                                            StatementType statementType = StatementType.Create);

        IList<Identifier> SelectIdentifiers(BooleanExpression condition);
    }
}
