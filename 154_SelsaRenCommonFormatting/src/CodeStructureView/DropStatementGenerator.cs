/*
 * Summarizes a DROP statement token as a Statement on the GeneratorContext. Check first tries the
 * drop-all-triggers form, then looks for one of the typed drop sub-statements and derives the
 * StatementType from the object keyword inside it. The dropped object names are joined into one
 * comma-separated string and passed to BuildCreateAlterDrop with the Drop action. If neither path
 * applies, or the keyword is not recognized, the statement is recorded through BuildOther using
 * the first non-comment terminal's text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    /// <summary>
    /// Handles only the outer DropStatement symbol; the keyword constants are looked up among the
    /// children of the drop sub-statement, not the top-level token.
    /// </summary>
    internal class DropStatementGenerator : Generator
    {
        /// <summary>
        /// Grammar symbol indexes; the first group identifies drop statement forms and name tokens,
        /// the keyword group identifies which kind of object is dropped.
        /// </summary>
        private const int DropStatement = 2153;
        private const int DropAllTriggers = 2155;
        private const int DropObjectStatement = 2147;
        private const int DropSchemaStatement = 2139;
        private const int DropProcStatement = 2140;
        private const int DropProcedureStatement = 2148;
        private const int DropContractStatement = 2154;
        private const int ObjectName = 2398;
        private const int SimpleIdentifier = 2399;
        private const int DottedObjectName = 2402;

        private const int ApplicationKeyword = 150;
        private const int AssemblyKeyword = 158;
        private const int AsymmetricKeyword = 160;
        private const int CertificateKeyword = 270;
        private const int ContractKeyword = 340;
        private const int CredentialKeyword = 415;
        private const int DatabaseKeyword = 434;
        private const int EndpointKeyword = 678;
        private const int FulltextKeyword = 781;
        private const int FunctionKeyword = 782;
        private const int LoginKeyword = 934;
        private const int MessageKeyword = 987;
        private const int PartitionKeyword = 1134;
        private const int ProcKeyword = 1173;
        private const int ProcedureKeyword = 1175;
        private const int RemoteKeyword = 1244;
        private const int RoleKeyword = 1291;
        private const int RouteKeyword = 1296;
        private const int SchemaKeyword = 1318;
        private const int SearchKeyword = 1332;
        private const int SequenceKeyword = 1347;
        private const int ServiceKeyword = 1361;
        private const int SymmetricKeyword = 1463;
        private const int SynonymKeyword = 1465;
        private const int TableKeyword = 1470;
        private const int UserKeyword = 1552;
        private const int ViewKeyword = 1576;
        private const int XmlKeyword = 1610;

        /// <summary>
        /// Only the outer statement is listed; OtherStatementGenerator adds this list to its
        /// ignored set and separately ignores the schema, proc and contract drop forms.
        /// </summary>
        private static List<int> s_tokenIndexes = new List<int>
        {
            DropStatement
        };
        public static List<int> TokenIndexes
        {
            get { return s_tokenIndexes; }
        }

        /// <summary>
        /// Rejects null arguments before any tree navigation, then builds the summary from the
        /// whole drop token.
        /// </summary>
        protected override void Check(Token token, GeneratorContext context)
        {
            if (token == null) throw new ArgumentNullException("token");
            if (context == null) throw new ArgumentNullException("context");

            StatementBuilder builder;
            // One builder is created here and shared by both the typed path and the fallback, so
            // both report against the same statement token.
            builder = new StatementBuilder(token);

            // A false result means no drop-all-triggers child, no typed sub-statement, or an
            // unrecognized keyword; the fallback then labels the statement with its leftmost
            // non-comment terminal's text.
            if (!ProcessDropStatement(token, builder, context))
            {
                context.Statement = builder.BuildOther(((Token)token.AsNonterminal.LeftmostTerminalNonComment).Text);
            }

        }

        /// <summary>
        /// Receives the drop sub-statement and reads the first direct child that is one of the
        /// object keywords. FULLTEXT and PARTITION each cover two object kinds, so they are split
        /// by comparing the sub-statement's whole Text with an exact string; if neither string
        /// matches, the break falls through to StatementType.Other.
        /// </summary>
        private static StatementType GetDropStatementType(Token token)
        {
            Token statementIndex = token.AsNonterminal.FindTokenNonRecursive(DatabaseKeyword, ProcKeyword, ProcedureKeyword, FunctionKeyword,
                                                                             ViewKeyword, TableKeyword, SynonymKeyword, SchemaKeyword,
                                                                             UserKeyword, LoginKeyword, CertificateKeyword, ContractKeyword,
                                                                             ApplicationKeyword, AssemblyKeyword, AsymmetricKeyword, CredentialKeyword,
                                                                             EndpointKeyword, FulltextKeyword, MessageKeyword, PartitionKeyword,
                                                                             RemoteKeyword, RoleKeyword, RouteKeyword, SearchKeyword,
                                                                             SequenceKeyword, ServiceKeyword, SymmetricKeyword, XmlKeyword);
            // No object keyword among the children: report Other so ProcessDropStatement returns
            // false and Check takes the fallback.
            if (statementIndex == null) return StatementType.Other;
            switch (statementIndex.Symbol.Index)
            {
                case ApplicationKeyword:
                    return StatementType.ApplicationRole;
                case AssemblyKeyword:
                    return StatementType.Assemblies;
                case AsymmetricKeyword:
                    return StatementType.AsymmetricKey;
                case CertificateKeyword:
                    return StatementType.Certificate;
                case ContractKeyword:
                    return StatementType.Contract;
                case CredentialKeyword:
                    return StatementType.Credential;
                case DatabaseKeyword:
                    return StatementType.Database;
                case EndpointKeyword:
                    return StatementType.Endpoint;
                case FunctionKeyword:
                    return StatementType.Function;
                case FulltextKeyword:
                    // string.Equals here is ordinal and case-sensitive, so these branches only
                    // match when Text is exactly this uppercase form with no other characters.
                    if (token.Text.Equals("FULLTEXTCATALOG")) return StatementType.FullTextCatalog;
                    if (token.Text.Equals("FULLTEXTSTOPLIST")) return StatementType.FullTextStopList;
                    break;
                case MessageKeyword:
                    return StatementType.MessageType;
                case LoginKeyword:
                    return StatementType.Login;
                case PartitionKeyword:
                    if (token.Text.Equals("PARTITIONFUNCTION")) return StatementType.PartitionFunction;
                    if (token.Text.Equals("PARTITIONSCHEME")) return StatementType.PartitionSchema;
                    break;
                // PROC and PROCEDURE both give Procedure.
                case ProcedureKeyword:
                case ProcKeyword:
                    return StatementType.Procedure;
                case TableKeyword:
                    return StatementType.Table;
                case SynonymKeyword:
                    return StatementType.Synonym;
                case SchemaKeyword:
                    return StatementType.Schema;
                case RemoteKeyword:
                    return StatementType.RemoteServiceBindings;
                case RoleKeyword:
                    return StatementType.Role;
                case RouteKeyword:
                    return StatementType.Route;
                case SearchKeyword:
                    return StatementType.SearchPropertyList;
                case SequenceKeyword:
                    return StatementType.Sequance;
                case ServiceKeyword:
                    return StatementType.Service;
                case SymmetricKeyword:
                    return StatementType.SymmetricKey;
                case XmlKeyword:
                    return StatementType.XmlSchemaCollection;
                case UserKeyword:
                    return StatementType.User;
                case ViewKeyword:
                    return StatementType.View;

            }
            return StatementType.Other;
        }

        /// <summary>
        /// The trigger form is tried first because it writes the statement itself. Otherwise the
        /// first direct child that is one of the typed drop sub-statements supplies the keyword,
        /// and either a missing child or an Other type returns false without touching the context.
        /// </summary>
        private static bool ProcessDropStatement(Token token, StatementBuilder statementBuilder, GeneratorContext context)
        {
            if (ProcessDropTriggerStatement(token, statementBuilder, context))
            {
                return true;
            }

            Token name = token.AsNonterminal.FindTokenNonRecursive(DropObjectStatement, DropSchemaStatement, DropProcStatement, DropProcedureStatement, DropContractStatement);
            if (name == null)
            {
                return false;
            }

            StatementType statementType = GetDropStatementType(name);
            if (statementType == StatementType.Other)
            {
                return false;
            }
            
            // Names are read from the whole drop token rather than the sub-statement, so the
            // single-name test inside ProcessObjectNameList finds that same sub-statement as a
            // direct child.
            context.Statement = statementBuilder.BuildCreateAlterDrop(statementType, StatementBuilder.ActionType.Drop, ProcessObjectNameList(token));
            
            return true;
        }
        
        /// <summary>
        /// Succeeds whenever a DropAllTriggers child exists. Names are read from that child, so the
        /// single-name test in ProcessObjectNameList runs against its children instead of the outer
        /// token's.
        /// </summary>
        private static bool ProcessDropTriggerStatement(Token token, StatementBuilder statementBuilder, GeneratorContext context)
        {
            Token dropAllToken = token.AsNonterminal.FindTokenNonRecursive(DropAllTriggers);
            if (dropAllToken == null)
            {
                return false;
            }
            
            context.Statement = statementBuilder.BuildCreateAlterDrop(StatementType.Trigger, 
                StatementBuilder.ActionType.Drop, 
                ProcessObjectNameList(dropAllToken)
                );
            
            return true;
        }

        /// <summary>
        /// Joins names with ", " and cuts the final separator: names a and dbo.b build "a, dbo.b,
        /// ", and ToString(0, Length - 2) returns "a, dbo.b". The cut requires at least one name to
        /// have been appended, since an empty builder would give a negative length.
        /// </summary>
        private static string ProcessObjectNameList(Token token)
        {
            StringBuilder listSB = new StringBuilder();
            // Collected before the branch below, which does not use them when it applies.
            List<Token> objectTokens = token.AsNonterminal.FindTokens(new[] { ObjectName }, new[] { DottedObjectName }, null);
            
            // Schema, PROC, PROCEDURE and contract drop forms report a single name: the first
            // DottedObjectName or SimpleIdentifier found. Appending the separator and then
            // trimming it leaves exactly that name's text.
            if (token.AsNonterminal.FindTokenNonRecursive(DropSchemaStatement, DropProcStatement, DropProcedureStatement, DropContractStatement) != null)
            {
                Token objectNameEqual = token.AsNonterminal.FindToken(DottedObjectName, SimpleIdentifier);
                listSB.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}",objectNameEqual.Text, ", ");
                return listSB.ToString(0, listSB.Length - ", ".Length);
            }

            // Each collected ObjectName is appended followed by the separator that the final line
            // trims.
            objectTokens.ForEach(delegate(Token name)
                                 {
                                     listSB.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}", name.Text, ", ");
                                 });
            return listSB.ToString(0, listSB.Length - ", ".Length);
        }
    }
}
