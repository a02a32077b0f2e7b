/*
 * Turns a CREATE or ALTER nonterminal token into a Statement for the code structure view. The
 * viewer registers this generator under every index in TokenIndexes. Check validates its arguments
 * and hands over to InternalCheck, which picks the object kind from token.Symbol.Index. It chooses
 * Create or Alter by whether the index equals the create constant of its pair, takes the name from
 * a name token found under the token, and stores the built statement in context.Statement. An
 * index with no case leaves context.Statement untouched, so the viewer makes no statement for it.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using Resource = SelsaRen.Common.Formatting.Properties.Resource;
namespace SelsaRen.Common.Formatting.CodeStructureView
{
    internal class CreateAlterStatementGenerator : Generator
    {
        /// <summary>
        /// These four indexes are never registered. They only locate the name part inside a matched
        /// token, and SchemaNameClauseIndex is used only for schemas.
        /// </summary>
        private const int ObjectNameIndex = 2398;
        private const int AlternateNameIndex = 2047;
        private const int IdentifierIndex = 2399;
        private const int SchemaNameClauseIndex = 2562;

        /// <summary>
        /// Each of the following 62 constants is registered in s_tokenIndexes and handled by
        /// exactly one case below; most come in create/alter pairs for one StatementType.
        /// </summary>
        private const int CreateDatabaseIndex = 1939;
        private const int AlterDatabaseIndex = 1679;
        private const int CreateFunctionIndex = 1957;
        private const int AlterFunctionIndex = 1695;
        private const int CreateTableIndex = 2002;
        private const int AlterTableIndex = 1739;
        private const int CreateProcedureIndex = 1974;
        private const int AlterProcedureIndex = 1704;
        private const int CreateViewIndex = 2005;
        private const int AlterViewIndex = 1743;
        /// <summary>
        /// Three separate create/alter pairs all map to StatementType.Trigger. Each pair has its
        /// own case so that the create test compares against the matching create constant.
        /// </summary>
        private const int CreateTriggerIndex1 = 1942;
        private const int AlterTriggerIndex1 = 1681;
        private const int CreateTriggerIndex2 = 1940;
        private const int AlterTriggerIndex2 = 1680;
        private const int CreateTriggerIndex3 = 1963;
        private const int AlterTriggerIndex3 = 1699;
        private const int CreateUserIndex = 2004;
        private const int AlterUserIndex = 1742;
        /// <summary>
        /// Synonym and Contract have only a create constant, so their cases always build a Create
        /// statement.
        /// </summary>
        private const int CreateSynonymIndex = 2001;
        private const int CreateSchemaIndex = 1983;
        private const int AlterSchemaIndex = 1715;
        private const int CreateLoginIndex = 1962;
        private const int AlterLoginIndex = 1698;
        private const int CreateCertificateIndex = 1927;
        private const int AlterCertificateIndex = 1668;
        private const int CreateContractIndex = 1931;
        private const int CreateApplicationRoleIndex = 1922;
        private const int AlterApplicationRoleIndex = 1658;
        private const int CreateAssemblyIndex = 1923;
        private const int AlterAssemblyIndex = 1660;
        private const int CreateAsymmetricKeyIndex = 1924;
        private const int AlterAsymmetricKeyIndex = 1663;
        private const int CreateCredentialIndex = 1932;
        private const int AlterCredentialIndex = 1670;
        private const int CreateEndpointIndex = 1946;
        private const int AlterEndpointIndex = 1685;
        private const int CreateFullTextCatalogIndex = 1954;
        private const int AlterFullTextCatalogIndex = 1692;
        private const int CreateFullTextStopListIndex = 1956;
        private const int AlterFullTextStopListIndex = 1694;
        private const int CreateMessageTypeIndex = 1965;
        private const int AlterMessageTypeIndex = 1701;
        private const int CreatePartitionFunctionIndex = 1972;
        private const int AlterPartitionFunctionIndex = 1702;
        private const int CreatePartitionSchemaIndex = 1973;
        private const int AlterPartitionSchemaIndex = 1703;
        private const int CreateRemoteServiceBindingIndex = 1978;
        private const int AlterRemoteServiceBindingIndex = 1710;
        private const int CreateRoleIndex = 1980;
        private const int AlterRoleIndex = 1713;
        private const int CreateRouteIndex = 1981;
        private const int AlterRouteIndex = 1714;
        private const int CreateSearchPropertyListIndex = 1984;
        private const int AlterSearchPropertyListIndex = 1716;
        private const int CreateSequenceIndex = 1989;
        private const int AlterSequenceIndex = 1721;
        private const int CreateServiceIndex = 1997;
        private const int AlterServiceIndex = 1732;
        private const int CreateSymmetricKeyIndex = 2000;
        private const int AlterSymmetricKeyIndex = 1733;
        private const int CreateXmlSchemaCollectionIndex = 2008;
        private const int AlterXmlSchemaCollectionIndex = 1745;

        /// <summary>
        /// Holds each of the 62 constants once. The order inside a pair does not matter to
        /// InternalCheck, which switches on the index itself.
        /// </summary>
        private static readonly List<int> s_tokenIndexes = new List<int>()
        {
            CreateDatabaseIndex, AlterDatabaseIndex,
            CreateFunctionIndex, AlterFunctionIndex,
            CreateTableIndex, AlterTableIndex,
            CreateProcedureIndex, AlterProcedureIndex,
            CreateViewIndex, AlterViewIndex,
            CreateTriggerIndex1, AlterTriggerIndex1,
            CreateTriggerIndex2, AlterTriggerIndex2,
            CreateTriggerIndex3, AlterTriggerIndex3,
            CreateUserIndex, AlterUserIndex,
            CreateSynonymIndex,
            CreateSchemaIndex, AlterSchemaIndex,
            CreateLoginIndex, AlterLoginIndex,
            CreateCertificateIndex, AlterCertificateIndex,
            CreateContractIndex,
            CreateApplicationRoleIndex, AlterApplicationRoleIndex,
            CreateAssemblyIndex, AlterAssemblyIndex,
            AlterAsymmetricKeyIndex, CreateAsymmetricKeyIndex,
            CreateCredentialIndex, AlterCredentialIndex,
            CreateEndpointIndex, AlterEndpointIndex,
            CreateFullTextCatalogIndex, AlterFullTextCatalogIndex,
            CreateFullTextStopListIndex, AlterFullTextStopListIndex,
            CreateMessageTypeIndex, AlterMessageTypeIndex,
            CreatePartitionFunctionIndex, AlterPartitionFunctionIndex,
            CreatePartitionSchemaIndex, AlterPartitionSchemaIndex,
            CreateRemoteServiceBindingIndex, AlterRemoteServiceBindingIndex,
            CreateRoleIndex, AlterRoleIndex,
            CreateRouteIndex, AlterRouteIndex,
            CreateSearchPropertyListIndex, AlterSearchPropertyListIndex,
            CreateSequenceIndex, AlterSequenceIndex,
            CreateServiceIndex, AlterServiceIndex,
            CreateSymmetricKeyIndex, AlterSymmetricKeyIndex,
            CreateXmlSchemaCollectionIndex, AlterXmlSchemaCollectionIndex
        };

        /// <summary>
        /// Returns the shared static list itself, so a caller that changes it changes what every
        /// later reader sees.
        /// </summary>
        public static List<int> TokenIndexes
        {
            get
            {
                return s_tokenIndexes;
            }
        }

        /// <summary>
        /// Rejects null arguments before any token member is read, then hands the work to
        /// InternalCheck.
        /// </summary>
        protected override void Check(
            Token token,
            GeneratorContext context)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            InternalCheck(token,context);
        }
        /// <summary>
        /// Expects token to be a nonterminal, since AsNonterminal is read before the switch. The
        /// name token is looked up by any of the three name indexes, and its text names the
        /// statement in every case except schemas.
        /// </summary>
        private static void InternalCheck(
            Token token,
            GeneratorContext context)
        {
            Token identifierToke = token.AsNonterminal.FindTokenNonRecursive(
                    new int[] { ObjectNameIndex, AlternateNameIndex, IdentifierIndex });

            // One builder serves whichever case matches; BuildCreateAlterDrop receives the kind,
            // the action and the name.
            StatementBuilder statementBuilder = new StatementBuilder(
                    token,
                    null);

            // Dispatches on the grammar symbol of the token; each case sets context.Statement and
            // returns at once.
            switch (token.Symbol.Index)
            {
                // Either database index lands here. GetActionType gets true only for
                // CreateDatabaseIndex, so AlterDatabaseIndex yields Alter.
                case CreateDatabaseIndex:
                case AlterDatabaseIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Database,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateDatabaseIndex),
                            identifierToke.Text);
                    return;
                // Same pattern for functions: the create index gives Create and the alter index
                // gives Alter, both named by identifierToke.Text.
                case CreateFunctionIndex:
                case AlterFunctionIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Function,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateFunctionIndex),
                            identifierToke.Text);
                    return;
                // For AlterTableIndex the comparison with CreateTableIndex is false, so the
                // statement is built with ActionType.Alter.
                case CreateTableIndex:
                case AlterTableIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Table,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateTableIndex),
                            identifierToke.Text);
                    return;
                // Procedures follow the same create/alter test and name lookup as the cases above.
                case CreateProcedureIndex:
                case AlterProcedureIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Procedure,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateProcedureIndex),
                            identifierToke.Text);
                    return;
                // Views: create or alter is decided by comparison with CreateViewIndex.
                case CreateViewIndex:
                case AlterViewIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.View,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateViewIndex),
                            identifierToke.Text);
                    return;
                // First trigger pair. The comparison uses CreateTriggerIndex1, so
                // AlterTriggerIndex1 yields Alter.
                case CreateTriggerIndex1:
                case AlterTriggerIndex1:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Trigger,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateTriggerIndex1),
                            identifierToke.Text);
                    return;
                // Second trigger pair, compared against CreateTriggerIndex2 for the same reason.
                case CreateTriggerIndex2:
                case AlterTriggerIndex2:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Trigger,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateTriggerIndex2),
                            identifierToke.Text);
                    return;
                // Third trigger pair, compared against CreateTriggerIndex3; all three pairs give
                // StatementType.Trigger.
                case CreateTriggerIndex3:
                case AlterTriggerIndex3:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Trigger,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateTriggerIndex3),
                            identifierToke.Text);
                    return;
                // Only a create index exists here, so true is passed straight to GetActionType and
                // the action is always Create.
                case CreateSynonymIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Synonym,
                            GetActionType(true),
                            identifierToke.Text);
                    return;
                // Schemas take their name differently. The SchemaNameClauseIndex child is found
                // first, then an IdentifierIndex token is searched inside it with FindToken rather
                // than the non-recursive lookup, and identifierToke is not used.
                case CreateSchemaIndex:
                case AlterSchemaIndex:
                    Token schemaNameToken 
                        = token.AsNonterminal.FindTokenNonRecursive(
                            new int[] { SchemaNameClauseIndex }).AsNonterminal.FindToken(
                            new int[] { IdentifierIndex });
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Schema,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateSchemaIndex),
                            schemaNameToken.Text);
                    return;
                // Users: Create only for CreateUserIndex, Alter for AlterUserIndex.
                case CreateUserIndex:
                case AlterUserIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.User,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateUserIndex),
                            identifierToke.Text);
                    return;
                // Logins: Create only for CreateLoginIndex, Alter for AlterLoginIndex.
                case CreateLoginIndex:
                case AlterLoginIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Login,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateLoginIndex),
                            identifierToke.Text);
                    return;
                // Other
                case CreateCertificateIndex:
                case AlterCertificateIndex:
                    // Either certificate index reaches this point; the comparison with
                    // CreateCertificateIndex chooses the action.
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Certificate,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateCertificateIndex),
                            identifierToke.Text);
                    return;
                // Like the synonym case, a lone create index is always built as Create.
                case CreateContractIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Contract,
                            GetActionType(true),
                            identifierToke.Text);
                    return;
                // Application roles: the action is chosen by comparison with
                // CreateApplicationRoleIndex.
                case CreateApplicationRoleIndex:
                case AlterApplicationRoleIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.ApplicationRole,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateApplicationRoleIndex),
                            identifierToke.Text);
                    return;
                // Assemblies map to StatementType.Assemblies, with the action taken from the
                // comparison with CreateAssemblyIndex.
                case CreateAssemblyIndex:
                case AlterAssemblyIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Assemblies,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateAssemblyIndex),
                            identifierToke.Text);
                    return;
                // Asymmetric keys: the list registers the alter constant before the create one,
                // which changes nothing in this dispatch.
                case CreateAsymmetricKeyIndex:
                case AlterAsymmetricKeyIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.AsymmetricKey,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateAsymmetricKeyIndex),
                            identifierToke.Text);
                    return;
                // Credentials use the same comparison, on CreateCredentialIndex.
                case CreateCredentialIndex:
                case AlterCredentialIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Credential,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateCredentialIndex),
                            identifierToke.Text);
                    return;
                // Endpoints: Create for CreateEndpointIndex, Alter for AlterEndpointIndex.
                case CreateEndpointIndex:
                case AlterEndpointIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Endpoint,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateEndpointIndex),
                            identifierToke.Text);
                    return;
                // Full-text catalogs: Create for CreateFullTextCatalogIndex, Alter otherwise.
                case CreateFullTextCatalogIndex:
                case AlterFullTextCatalogIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.FullTextCatalog,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateFullTextCatalogIndex),
                            identifierToke.Text);
                    return;
                // Full-text stop lists: Create for CreateFullTextStopListIndex, Alter otherwise.
                case CreateFullTextStopListIndex:
                case AlterFullTextStopListIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.FullTextStopList,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateFullTextStopListIndex),
                            identifierToke.Text);
                    return;
                // Message types: Create for CreateMessageTypeIndex, Alter otherwise.
                case CreateMessageTypeIndex:
                case AlterMessageTypeIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.MessageType,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateMessageTypeIndex),
                            identifierToke.Text);
                    return;
                // Partition functions: Create for CreatePartitionFunctionIndex, Alter otherwise.
                case CreatePartitionFunctionIndex:
                case AlterPartitionFunctionIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.PartitionFunction,
                            GetActionType(
                                token.Symbol.Index
                                    == CreatePartitionFunctionIndex),
                            identifierToke.Text);
                    return;
                // Partition schemas: Create for CreatePartitionSchemaIndex, Alter otherwise.
                case CreatePartitionSchemaIndex:
                case AlterPartitionSchemaIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.PartitionSchema,
                            GetActionType(
                                token.Symbol.Index
                                    == CreatePartitionSchemaIndex),
                            identifierToke.Text);
                    return;
                // Both remote service binding indexes map to StatementType.RemoteServiceBindings.
                case CreateRemoteServiceBindingIndex:
                case AlterRemoteServiceBindingIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.RemoteServiceBindings,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateRemoteServiceBindingIndex),
                            identifierToke.Text);
                    return;
                // Roles: Create for CreateRoleIndex, Alter for AlterRoleIndex.
                case CreateRoleIndex:
                case AlterRoleIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Role,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateRoleIndex),
                            identifierToke.Text);
                    return;
                // Routes: Create for CreateRouteIndex, Alter for AlterRouteIndex.
                case CreateRouteIndex:
                case AlterRouteIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Route, 
                            GetActionType(
                                token.Symbol.Index 
                                    == CreateRouteIndex),
                            identifierToke.Text);
                    return;
                // Search property lists: Create for CreateSearchPropertyListIndex, Alter
                // otherwise.
                case CreateSearchPropertyListIndex:
                case AlterSearchPropertyListIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.SearchPropertyList,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateSearchPropertyListIndex),
                            identifierToke.Text);
                    return;
                // Sequences map to StatementType.Sequance, with the action taken from the
                // comparison with CreateSequenceIndex.
                case CreateSequenceIndex:
                case AlterSequenceIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Sequance,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateSequenceIndex),
                            identifierToke.Text);
                    return;
                // Services: Create for CreateServiceIndex, Alter for AlterServiceIndex.
                case CreateServiceIndex:
                case AlterServiceIndex:
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.Service,
                            GetActionType(
                                token.Symbol.Index == CreateServiceIndex),
                            identifierToke.Text);
                    return;
                case CreateSymmetricKeyIndex:
                case AlterSymmetricKeyIndex:
                    // Symmetric keys: Create for CreateSymmetricKeyIndex, Alter otherwise.
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.SymmetricKey,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateSymmetricKeyIndex),
                            identifierToke.Text);
                    return;
                case CreateXmlSchemaCollectionIndex:
                case AlterXmlSchemaCollectionIndex:
                    // XML schema collections: Create for CreateXmlSchemaCollectionIndex, Alter
                    // otherwise.
                    context.Statement
                        = statementBuilder.BuildCreateAlterDrop(
                            StatementType.XmlSchemaCollection,
                            GetActionType(
                                token.Symbol.Index
                                    == CreateXmlSchemaCollectionIndex),
                            identifierToke.Text);
                    return;
            }
        }

        /// <summary>
        /// True gives Create and false gives Alter; no other action comes from this generator.
        /// </summary>
        private static StatementBuilder.ActionType GetActionType(bool isCreate)
        {
            return isCreate ? StatementBuilder.ActionType.Create :
                StatementBuilder.ActionType.Alter;
        }
    }     
}
