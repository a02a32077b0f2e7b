/*
 * Turns a parsed CREATE or ALTER statement token into a Statement summary and stores it on the
 * GeneratorContext. The static TokenIndexes list names the grammar symbols this generator answers
 * to, and OtherStatementGenerator adds that same list to its ignored set so those statements are
 * not summarized twice. Check validates its arguments and hands off to InternalCheck.
 * InternalCheck finds the object's name among the token's direct children and maps the token's
 * symbol index to a StatementType. It picks Create or Alter by which index of the pair matched,
 * then calls StatementBuilder.BuildCreateAlterDrop. A symbol index with no case leaves
 * context.Statement as it was.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    /// <summary>
    /// Holds no instance state; everything Check needs comes from the token and context passed in,
    /// and the only shared data is the static index list.
    /// </summary>
    internal class CreateAlterStatementGenerator : Generator
    {
        /// <summary>
        /// Every constant in this class is a grammar symbol index compared with Symbol.Index or
        /// passed to the child-search helpers, so each value has to agree with the loaded grammar's
        /// symbol table for the matching to work.
        /// </summary>
        private const int ObjectName = 2398;
        private const int AlternativeObjectName = 2047;
        private const int SimpleIdentifier = 2399;
        /// <summary>
        /// Used only by the schema pair, whose name sits inside this clause rather than appearing
        /// as a direct name child of the statement.
        /// </summary>
        private const int SchemaNameClause = 2562;

        /// <summary>
        /// Statement indexes come in pairs: a CreateAlter... index that maps to Create and an
        /// Alter... index that maps to Alter. Synonym and contract have only the CreateAlter index,
        /// while sequence and XML schema collection use Create... names for their create side.
        /// </summary>
        private const int CreateAlterApplicationRoleStatement = 1922;
        private const int AlterApplicationRoleStatement = 1658;
        private const int CreateAlterAssemblyStatement = 1923;
        private const int AlterAssemblyStatement = 1660;
        private const int CreateAlterAsymmetricKeyStatement = 1924;
        private const int AlterAsymmetricKeyStatement = 1663;
        private const int CreateAlterCertificateStatement = 1927;
        private const int AlterCertificateStatement = 1668;
        private const int CreateAlterContractStatement = 1931;
        private const int CreateAlterCredentialStatement = 1932;
        private const int AlterCredentialStatement = 1670;
        private const int CreateAlterDatabaseStatement = 1939;
        private const int AlterDatabaseStatement = 1679;
        private const int CreateAlterOnDatabaseTriggerStatement = 1940;
        private const int AlterDatabaseTriggerStatement = 1680;
        private const int CreateAlterTriggerStatement = 1942;
        private const int AlterTriggerStatement = 1681;
        private const int CreateAlterEndpointStatement = 1946;
        private const int AlterEndpointStatement = 1685;
        private const int CreateAlterFulltextCatalogStatement = 1954;
        private const int AlterFulltextCatalogStatement = 1692;
        private const int CreateAlterFulltextStoplistStatement = 1956;
        private const int AlterFulltextStoplistStatement = 1694;
        private const int CreateAlterFunctionStatement = 1957;
        private const int AlterFunctionStatement = 1695;
        private const int CreateAlterLoginStatement = 1962;
        private const int AlterLoginStatement = 1698;
        private const int CreateAlterOnServerTriggerStatement = 1963;
        private const int AlterServerTriggerStatement = 1699;
        private const int CreateAlterMessageTypeStatement = 1965;
        private const int AlterMessageTypeStatement = 1701;
        private const int CreateAlterPartitionFunctionStatement = 1972;
        private const int AlterPartitionFunctionStatement = 1702;
        private const int CreateAlterPartitionSchemeStatement = 1973;
        private const int AlterPartitionSchemeStatement = 1703;
        private const int CreateAlterProcedureStatement = 1974;
        private const int AlterProcedureStatement = 1704;
        private const int CreateAlterRemoteServiceBindingStatement = 1978;
        private const int AlterRemoteServiceBindingStatement = 1710;
        private const int CreateAlterRoleStatement = 1980;
        private const int AlterRoleStatement = 1713;
        private const int CreateAlterRouteStatement = 1981;
        private const int AlterRouteStatement = 1714;
        private const int CreateAlterSchemaStatement = 1983;
        private const int AlterSchemaStatement = 1715;
        private const int CreateAlterSearchPropertyListStatement = 1984;
        private const int AlterSearchPropertyListStatement = 1716;
        private const int CreateSequenceStatement = 1989;
        private const int AlterSequenceStatement = 1721;
        private const int CreateAlterServiceStatement = 1997;
        private const int AlterServiceStatement = 1732;
        private const int CreateAlterSymmetricKeyStatement = 2000;
        private const int AlterSymmetricKeyStatement = 1733;
        private const int CreateAlterSynonymStatement = 2001;
        private const int CreateAlterTableStatement = 2002;
        private const int AlterTableStatement = 1739;
        private const int CreateAlterUserStatement = 2004;
        private const int AlterUserStatement = 1742;
        private const int CreateAlterViewStatement = 2005;
        private const int AlterViewStatement = 1743;
        private const int CreateXmlSchemaCollectionStatement = 2008;
        private const int AlterXmlSchemaCollectionStatement = 1745;

        /// <summary>
        /// Every statement index InternalCheck has a case for. A value listed here without a
        /// matching case would reach the switch and leave context.Statement unchanged. Order does
        /// not matter here; OtherStatementGenerator copies these values into its own list and sorts
        /// that list, not this one.
        /// </summary>
        private static List<int> s_tokenIndexes = new List<int>
        {
            CreateAlterDatabaseStatement,
            AlterDatabaseStatement,
            CreateAlterFunctionStatement,
            AlterFunctionStatement,
            CreateAlterTableStatement,
            AlterTableStatement,
            CreateAlterProcedureStatement,
            AlterProcedureStatement,
            CreateAlterViewStatement,
            AlterViewStatement,
            CreateAlterTriggerStatement,
            AlterTriggerStatement,
            CreateAlterOnDatabaseTriggerStatement,
            AlterDatabaseTriggerStatement,
            CreateAlterOnServerTriggerStatement,
            AlterServerTriggerStatement,
            CreateAlterUserStatement,
            AlterUserStatement,
            CreateAlterSynonymStatement,
            CreateAlterSchemaStatement,
            AlterSchemaStatement,
            CreateAlterLoginStatement,
            AlterLoginStatement,
            CreateAlterCertificateStatement,
            AlterCertificateStatement,
            CreateAlterContractStatement,
            CreateAlterApplicationRoleStatement,
            AlterApplicationRoleStatement,
            CreateAlterAssemblyStatement,
            AlterAssemblyStatement,
            AlterAsymmetricKeyStatement,
            CreateAlterAsymmetricKeyStatement,
            CreateAlterCredentialStatement,
            AlterCredentialStatement,
            CreateAlterEndpointStatement,
            AlterEndpointStatement,
            CreateAlterFulltextCatalogStatement,
            AlterFulltextCatalogStatement,
            CreateAlterFulltextStoplistStatement,
            AlterFulltextStoplistStatement,
            CreateAlterMessageTypeStatement,
            AlterMessageTypeStatement,
            CreateAlterPartitionFunctionStatement,
            AlterPartitionFunctionStatement,
            CreateAlterPartitionSchemeStatement,
            AlterPartitionSchemeStatement,
            CreateAlterRemoteServiceBindingStatement,
            AlterRemoteServiceBindingStatement,
            CreateAlterRoleStatement,
            AlterRoleStatement,
            CreateAlterRouteStatement,
            AlterRouteStatement,
            CreateAlterSearchPropertyListStatement,
            AlterSearchPropertyListStatement,
            CreateSequenceStatement,
            AlterSequenceStatement,
            CreateAlterServiceStatement,
            AlterServiceStatement,
            CreateAlterSymmetricKeyStatement,
            AlterSymmetricKeyStatement,
            CreateXmlSchemaCollectionStatement,
            AlterXmlSchemaCollectionStatement
        };

        /// <summary>
        /// Returns the shared static list itself rather than a copy, so any caller that adds or
        /// removes entries changes what every later reader of this property sees.
        /// </summary>
        public static List<int> TokenIndexes
        {
            get { return s_tokenIndexes; }
        }

        /// <summary>
        /// Override of the base checker's hook; both arguments are rejected up front so a null
        /// surfaces as ArgumentNullException naming the parameter instead of a null dereference
        /// deep inside InternalCheck.
        /// </summary>
        protected override void Check(Token token, GeneratorContext context)
        {
            if (token == null) throw new ArgumentNullException("token");
            if (context == null) throw new ArgumentNullException("context");

            InternalCheck(token, context);
        }

        /// <summary>
        /// Maps the pair test to an action: true means the CreateAlter... index of the pair matched
        /// and gives Create, false gives Alter. For example, an AlterTableStatement token makes the
        /// comparison false and yields Alter.
        /// </summary>
        private  static StatementBuilder.ActionType GetActionType(bool isCreate)
        {
            return isCreate ? StatementBuilder.ActionType.Create : StatementBuilder.ActionType.Alter;
        }

        /// <summary>
        /// Does all the work for Check and assumes the token is a nonterminal, since AsNonterminal
        /// is dereferenced on the first line without a check.
        /// </summary>
        private static void InternalCheck(Token token, GeneratorContext context)
        {
            // The name is the first direct child matching any of the three name symbols. Every
            // case except the schema pair reads name.Text, so those statements are expected to
            // carry such a child.
            Token name = token.AsNonterminal.FindTokenNonRecursive(ObjectName, AlternativeObjectName, SimpleIdentifier);
            // The builder is created from the whole statement token, so whatever position or text
            // data it keeps comes from the statement, not from the name child.
            StatementBuilder builder = new StatementBuilder(token);
            
            // Each case assigns context.Statement and returns at once; an index with no case falls
            // out of the switch and the method ends without touching the context.
            switch (token.Symbol.Index)
            {
                // A CreateAlterDatabaseStatement token gives StatementType.Database with Create
                // and the name child's text; its partner AlterDatabaseStatement gives the same
                // type with Alter.
                case CreateAlterDatabaseStatement:
                case AlterDatabaseStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Database, GetActionType(token.Symbol.Index == CreateAlterDatabaseStatement), name.Text);
                    return;
                // The function, table, procedure and view pairs below follow the same pattern,
                // each with its own StatementType member and comparison against the create side of
                // its pair.
                case CreateAlterFunctionStatement:
                case AlterFunctionStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Function, GetActionType(token.Symbol.Index == CreateAlterFunctionStatement), name.Text);
                    return;
                case CreateAlterTableStatement:
                case AlterTableStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Table, GetActionType(token.Symbol.Index == CreateAlterTableStatement), name.Text);
                    return;
                case CreateAlterProcedureStatement:
                case AlterProcedureStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Procedure, GetActionType(token.Symbol.Index == CreateAlterProcedureStatement), name.Text);
                    return;
                // Only one synonym index exists, so inside this case the comparison is always true
                // and the action is always Create.
                case CreateAlterSynonymStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Synonym, GetActionType(token.Symbol.Index == CreateAlterSynonymStatement), name.Text);
                    return;
                case CreateAlterViewStatement:
                case AlterViewStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.View, GetActionType(token.Symbol.Index == CreateAlterViewStatement), name.Text);
                    return;
                // The plain, on-database and on-server trigger pairs stay as separate cases, but
                // all three map to StatementType.Trigger; only the index compared inside
                // GetActionType differs.
                case CreateAlterTriggerStatement:
                case AlterTriggerStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Trigger, 
                        GetActionType(token.Symbol.Index == CreateAlterTriggerStatement), 
                        name.Text);
                    return;
                // Database-scoped trigger pair: CreateAlterOnDatabaseTriggerStatement gives
                // Create, AlterDatabaseTriggerStatement gives Alter.
                case CreateAlterOnDatabaseTriggerStatement:
                case AlterDatabaseTriggerStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Trigger, 
                        GetActionType(token.Symbol.Index == CreateAlterOnDatabaseTriggerStatement), 
                        name.Text);
                    return;
                // Server-scoped trigger pair: CreateAlterOnServerTriggerStatement gives Create,
                // AlterServerTriggerStatement gives Alter.
                case CreateAlterOnServerTriggerStatement:
                case AlterServerTriggerStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Trigger, 
                        GetActionType(token.Symbol.Index == CreateAlterOnServerTriggerStatement), 
                        name.Text);
                    return;
                // Schema statements take their name from the SimpleIdentifier inside the
                // SchemaNameClause child instead of the name found above, so the earlier lookup is
                // not used for this pair.
                case CreateAlterSchemaStatement:
                case AlterSchemaStatement:
                    Token nameSchema = token.AsNonterminal.FindTokenNonRecursive(SchemaNameClause).AsNonterminal.FindToken(SimpleIdentifier);
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Schema, GetActionType(token.Symbol.Index == CreateAlterSchemaStatement), nameSchema.Text);
                    return;
                // User and login pairs map to their own StatementType members; the name comes from
                // the shared lookup at the top of the method.
                case CreateAlterUserStatement:
                case AlterUserStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.User, GetActionType(token.Symbol.Index == CreateAlterUserStatement), name.Text);
                    return;
                case CreateAlterLoginStatement:
                case AlterLoginStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Login, GetActionType(token.Symbol.Index == CreateAlterLoginStatement), name.Text);
                    return;
                case CreateAlterCertificateStatement:
                case AlterCertificateStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Certificate, GetActionType(token.Symbol.Index == CreateAlterCertificateStatement), name.Text);
                    return;
                // Like synonym, contract has a single index, so the comparison is always true and
                // this case always produces Create.
                case CreateAlterContractStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Contract, GetActionType(token.Symbol.Index == CreateAlterContractStatement), name.Text);
                    return;
                case CreateAlterApplicationRoleStatement:
                case AlterApplicationRoleStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.ApplicationRole, 
                        GetActionType(token.Symbol.Index == CreateAlterApplicationRoleStatement), 
                        name.Text);
                    return;
                case CreateAlterAssemblyStatement:
                case AlterAssemblyStatement:
                    // Assembly statements map to the plural StatementType.Assemblies member, the
                    // same member DropStatementGenerator returns for the assembly keyword.
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Assemblies, 
                        GetActionType(token.Symbol.Index == CreateAlterAssemblyStatement), 
                        name.Text);
                    return;
                case CreateAlterAsymmetricKeyStatement:
                case AlterAsymmetricKeyStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.AsymmetricKey, GetActionType(token.Symbol.Index == CreateAlterAsymmetricKeyStatement), name.Text);
                    return;
                case CreateAlterCredentialStatement:
                case AlterCredentialStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Credential, GetActionType(token.Symbol.Index == CreateAlterCredentialStatement), name.Text);
                    return;
                case CreateAlterEndpointStatement:
                case AlterEndpointStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Endpoint, GetActionType(token.Symbol.Index == CreateAlterEndpointStatement), name.Text);
                    return;
                // The full-text catalog and stoplist pairs map to distinct members;
                // DropStatementGenerator reaches the same two members only after testing the
                // sub-statement's text.
                case CreateAlterFulltextCatalogStatement:
                case AlterFulltextCatalogStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.FullTextCatalog, GetActionType(token.Symbol.Index == CreateAlterFulltextCatalogStatement), name.Text);
                    return;
                case CreateAlterFulltextStoplistStatement:
                case AlterFulltextStoplistStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.FullTextStopList, GetActionType(token.Symbol.Index == CreateAlterFulltextStoplistStatement), name.Text);
                    return;
                case CreateAlterMessageTypeStatement:
                case AlterMessageTypeStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.MessageType, GetActionType(token.Symbol.Index == CreateAlterMessageTypeStatement), name.Text);
                    return;
                // Partition function and scheme pairs map to PartitionFunction and
                // PartitionSchema, matching the members DropStatementGenerator picks for the
                // PARTITION keyword.
                case CreateAlterPartitionFunctionStatement:
                case AlterPartitionFunctionStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.PartitionFunction, GetActionType(token.Symbol.Index == CreateAlterPartitionFunctionStatement), name.Text);
                    return;
                case CreateAlterPartitionSchemeStatement:
                case AlterPartitionSchemeStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.PartitionSchema, GetActionType(token.Symbol.Index == CreateAlterPartitionSchemeStatement), name.Text);
                    return;
                case CreateAlterRemoteServiceBindingStatement:
                case AlterRemoteServiceBindingStatement:
                    // Remote service binding pair maps to the plural RemoteServiceBindings member.
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.RemoteServiceBindings, GetActionType(token.Symbol.Index == CreateAlterRemoteServiceBindingStatement), name.Text);
                    return;
                case CreateAlterRoleStatement:
                case AlterRoleStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Role, GetActionType(token.Symbol.Index == CreateAlterRoleStatement), name.Text);
                    return;
                case CreateAlterRouteStatement:
                case AlterRouteStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Route, GetActionType(token.Symbol.Index == CreateAlterRouteStatement), name.Text);
                    return;
                case CreateAlterSearchPropertyListStatement:
                case AlterSearchPropertyListStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.SearchPropertyList, GetActionType(token.Symbol.Index == CreateAlterSearchPropertyListStatement), name.Text);
                    return;
                // Sequence uses CreateSequenceStatement as its create index and maps to the
                // StatementType member spelled Sequance, which DropStatementGenerator also returns
                // for the sequence keyword.
                case CreateSequenceStatement:
                case AlterSequenceStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Sequance, GetActionType(token.Symbol.Index == CreateSequenceStatement), name.Text);
                    return;
                case CreateAlterServiceStatement:
                case AlterServiceStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.Service, GetActionType(token.Symbol.Index == CreateAlterServiceStatement), name.Text);
                    return;
                case CreateAlterSymmetricKeyStatement:
                case AlterSymmetricKeyStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.SymmetricKey, GetActionType(token.Symbol.Index == CreateAlterSymmetricKeyStatement), name.Text);
                    return;
                // Last case; a CreateXmlSchemaCollectionStatement token yields Create and an
                // AlterXmlSchemaCollectionStatement token yields Alter, both with
                // StatementType.XmlSchemaCollection.
                case CreateXmlSchemaCollectionStatement:
                case AlterXmlSchemaCollectionStatement:
                    context.Statement = builder.BuildCreateAlterDrop(StatementType.XmlSchemaCollection, GetActionType(token.Symbol.Index == CreateXmlSchemaCollectionStatement), name.Text);
                    return;

            }
        }
    }
}
