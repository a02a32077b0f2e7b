/*
 * Turns a parsed aggregate statement into metadata. LoadObject reads the first CLR name from the
 * tree and refuses a CREATE when a function with that schema and name is already in the store.
 * Otherwise it hands the tree to CreateNewAggregate. That method builds a CLR function object and
 * walks the statement's direct child tokens to pick up the assembly and class, the parameters and
 * the return type. It then adds the return parameter and then the aggregate to the store.
 */
using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class AggregateLoader : ObjectLoader
    {
        /// <summary>
        /// Symbol index of a CLR name token.
        /// </summary>
        private const int CLR_NAME = 2398;
        /// <summary>
        /// Symbol index of a CREATE AGGREGATE statement.
        /// </summary>
        private const int CREATE_AGGREGATE_STATEMENT = 1921;
        /// <summary>
        /// Symbol index of the aggregate parameters node.
        /// </summary>
        private const int AGGREGATE_PARAMETERS = 1649;
        /// <summary>
        /// Symbol index of a data type node.
        /// </summary>
        private const int DATA_TYPE = 2616;

        public AggregateLoader(MetadataSource source)
            : base(source)
        {
        }

        public override void LoadObject(SelsaRen.Common.GrammarParser.Tokens.NonterminalToken root)
        {
            ObjectName name = ObjectName.GetObjectName(ParsedTreeHelper.FindToken(root, CLR_NAME, false));
            // Aggregates are looked up among functions, so any existing function with the same
            // schema and name counts as a collision.
            SqlObject objectWithSameName = Source.DataObjectsStore.FindObjectWithDefaultSchema(SelsaRen.Common.ScriptMetadata.Internal.Enums.SqlTypes.Function, name.SchemaName, name.Name) as SqlObject;

            // Check for collisions 
            if (root.Symbol.Index == CREATE_AGGREGATE_STATEMENT && objectWithSameName != null)
            {
                Source.DataObjectsStore.SaveError(string.Format("Create operation ignored for {0} ‘{1}’. Object already exists.", SelsaRen.Common.ScriptMetadata.Internal.Enums.SqlTypes.Function, name));
                return;
            }

            // Reached for a CREATE with no existing function, and for every other statement kind,
            // which is never checked for a collision.
            CreateNewAggregate(root, name);
        }

        private void CreateNewAggregate(SelsaRen.Common.GrammarParser.Tokens.NonterminalToken root, ObjectName name)
        {
            ClrBody aggregateBody = new ClrFunction(Source.DataObjectsStore, "AF");
            // The id is assigned before the token loop because the return-type parameter takes it
            // as its ParentId.
            aggregateBody.Id = GetNextId();
            aggregateBody.Name = name.Name;
            aggregateBody.SchemaName = name.SchemaName;

            // Counts CLR name tokens among the direct children. The first is the aggregate's own
            // name, already read in LoadObject, and the second names the external assembly and
            // class. Any later ones are ignored.
            int tmpCounter = 0;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                switch (token.Symbol.Index)
                {
                    case CLR_NAME:
                        if (tmpCounter == 1)
                        {
                            ObjectName tmpName = ObjectName.GetObjectName(token);
                            // The part ObjectName holds as schema becomes the assembly and the
                            // name part becomes the class. No method is named, so the method stays
                            // empty.
                            aggregateBody.AssemblyName = tmpName.SchemaName;
                            aggregateBody.AssemblyClass = tmpName.Name;
                            aggregateBody.AssemblyMethod = string.Empty;
                        }
                        tmpCounter++;
                        break;
                    case AGGREGATE_PARAMETERS:
                        ProcedureLoader.ParseProcedureParameters(token.AsNonterminal, aggregateBody, Source);
                        break;
                    case DATA_TYPE:
                        // The return type is stored as a separate unnamed output parameter owned
                        // by the aggregate, and it is added to the store ahead of the aggregate
                        // itself.
                        SelsaRen.Common.ScriptMetadata.Internal.Objects.Parameter returnType = new SelsaRen.Common.ScriptMetadata.Internal.Objects.Parameter(Source.DataObjectsStore);
                        returnType.ParentId = aggregateBody.Id;
                        returnType.Name = string.Empty;
                        returnType.IsOutput = true;
                        returnType.SqlDataType = SqlDataType.GetSqlDataType(token, Source);
                        Source.DataObjectsStore.AddDataObject(returnType);
                        break;
                }
            }
            Source.DataObjectsStore.AddDataObject(aggregateBody);
        }
    }
}
