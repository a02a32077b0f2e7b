using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Defines the <see cref="TokensRefererencesCleaner" /> class.
    /// </summary>
    public partial class TokensRefererencesCleaner
    {
        private static void CleanType(StatementListSnippet statement, bool typeTest)
        {
            if (statement == null) return;            
            CleanType((StatementList)statement, false);
        }

        private static void CleanEnumerable(IList<TSqlStatement> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (TSqlStatement s in statement)
            {
                CleanType(s, true);
            }
        }

        private static void CleanType(MethodSpecifier statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.AssemblyName, true);
            CleanType(statement.ClassName, true);
            CleanType(statement.MethodName, true);
        }

        private static void CleanType(ProcedureStatementBodyBase statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(ProcedureStatementBody) || statement.GetType().IsSubclassOf(typeof(ProcedureStatementBody)))
                {
                    CleanType((ProcedureStatementBody)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FunctionStatementBody) || statement.GetType().IsSubclassOf(typeof(FunctionStatementBody)))
                {
                    CleanType((FunctionStatementBody)statement, true);
                    return;
                }
            }
#endif
            CleanType((TSqlStatement)statement, false);
            CleanEnumerable(statement.Parameters, true);
            CleanType(statement.StatementList, true);
            CleanType(statement.MethodSpecifier, true);
        }

        private static void CleanType(ProcedureStatementBody statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(AlterProcedureStatement) || statement.GetType().IsSubclassOf(typeof(AlterProcedureStatement)))
                {
                    Clean((AlterProcedureStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CreateProcedureStatement) || statement.GetType().IsSubclassOf(typeof(CreateProcedureStatement)))
                {
                    Clean((CreateProcedureStatement)statement, true);
                    return;
                }
            }
#endif
            CleanType((ProcedureStatementBodyBase)statement, false);
        CleanType(statement.ProcedureReference, true);
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Cleans the <see cref="TSqlFragment" />.
        /// </summary>
        /// <param name="statement">The statement<see cref="AlterProcedureStatement" />.</param>
        /// <param name="typeTest">The typeTest<see cref="System.Boolean" />.</param>
        public static void Clean(AlterProcedureStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ProcedureStatementBody)statement, false);
        }

        /// <summary>
        /// Cleans the <see cref="TSqlFragment" />.
        /// </summary>
        /// <param name="statement">The statement<see cref="CreateProcedureStatement" />.</param>
        /// <param name="typeTest">The typeTest<see cref="System.Boolean" />.</param>
        public static void Clean(CreateProcedureStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ProcedureStatementBody)statement, false);
        }

        private static void CleanType(ProcedureOption statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(ExecuteAsProcedureOption) || statement.GetType().IsSubclassOf(typeof(ExecuteAsProcedureOption)))
                {
                    CleanType((ExecuteAsProcedureOption)statement, true);
                    return;
                }
            }
#endif
            CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(ExecuteAsProcedureOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ProcedureOption)statement, false);
            CleanType(statement.ExecuteAs, true);
        }

        private static void CleanEnumerable(IList<ProcedureOption> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (ProcedureOption s in statement)
            {
                CleanType(s, true);
            }
        }

        private static void CleanType(FunctionStatementBody statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(AlterFunctionStatement) || statement.GetType().IsSubclassOf(typeof(AlterFunctionStatement)))
                {
                    Clean((AlterFunctionStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CreateFunctionStatement) || statement.GetType().IsSubclassOf(typeof(CreateFunctionStatement)))
                {
                    Clean((CreateFunctionStatement)statement, true);
                    return;
                }
            }
#endif
            CleanType((ProcedureStatementBodyBase)statement, false);
            CleanType(statement.Name, true);
        CleanType(statement.ReturnType, true);
            CleanEnumerable(statement.Options, true);
        CleanType(statement.OrderHint, true);
        }

        /// <summary>
        /// Cleans the <see cref="TSqlFragment" />.
        /// </summary>
        /// <param name="statement">The statement<see cref="AlterFunctionStatement" />.</param>
        /// <param name="typeTest">The typeTest<see cref="System.Boolean" />.</param>
        public static void Clean(AlterFunctionStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FunctionStatementBody)statement, false);
        }

        /// <summary>
        /// Cleans the <see cref="TSqlFragment" />.
        /// </summary>
        /// <param name="statement">The statement<see cref="CreateFunctionStatement" />.</param>
        /// <param name="typeTest">The typeTest<see cref="System.Boolean" />.</param>
        public static void Clean(CreateFunctionStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FunctionStatementBody)statement, false);
        }

        private static void CleanType(FunctionReturnType statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(TableValuedFunctionReturnType) || statement.GetType().IsSubclassOf(typeof(TableValuedFunctionReturnType)))
                {
                    CleanType((TableValuedFunctionReturnType)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(ScalarFunctionReturnType) || statement.GetType().IsSubclassOf(typeof(ScalarFunctionReturnType)))
                {
                    CleanType((ScalarFunctionReturnType)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(SelectFunctionReturnType) || statement.GetType().IsSubclassOf(typeof(SelectFunctionReturnType)))
                {
                    CleanType((SelectFunctionReturnType)statement, true);
                    return;
                }
            }
#endif
            CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(TableValuedFunctionReturnType statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FunctionReturnType)statement, false);
            CleanType(statement.DeclareTableVariableBody, true);
        }

        private static void CleanType(DeclareTableVariableBody statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.VariableName, true);
            CleanType(statement.Definition, true);
        }

        private static void CleanType(TableDefinition statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanEnumerable(statement.ColumnDefinitions, true);
            CleanEnumerable(statement.TableConstraints, true);
            CleanEnumerable(statement.Indexes, true);
        }

        private static void CleanEnumerable(IList<ColumnDefinition> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (ColumnDefinition s in statement)
            {
                CleanType(s, true);
            }
        }

        private static void CleanEnumerable(IList<IndexDefinition> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (IndexDefinition s in statement)
            {
                CleanType(s, true);
            }
        }

        private static void CleanType(ScalarFunctionReturnType statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FunctionReturnType)statement, false);
            CleanType(statement.DataType, true);
        }

        private static void CleanType(SelectFunctionReturnType statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FunctionReturnType)statement, false);
            CleanType(statement.SelectStatement, true);
        }

        private static void CleanType(FunctionOption statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(ExecuteAsFunctionOption) || statement.GetType().IsSubclassOf(typeof(ExecuteAsFunctionOption)))
                {
                    CleanType((ExecuteAsFunctionOption)statement, true);
                    return;
                }
            }
#endif
            CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(ExecuteAsFunctionOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((FunctionOption)statement, false);
            CleanType(statement.ExecuteAs, true);
        }

        private static void CleanEnumerable(IList<FunctionOption> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (FunctionOption s in statement)
            {
                CleanType(s, true);
            }
        }

        private static void CleanType(ProcedureParameter statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DeclareVariableElement)statement, false);
        }

        private static void CleanType(DeclareVariableElement statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(ProcedureParameter) || statement.GetType().IsSubclassOf(typeof(ProcedureParameter)))
                {
                    CleanType((ProcedureParameter)statement, true);
                    return;
                }
            }
#endif
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.VariableName, true);
            CleanType(statement.DataType, true);
            CleanType(statement.Nullable, true);
            CleanType(statement.Value, true);
        }

        private static void CleanEnumerable(IList<ProcedureParameter> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (ProcedureParameter s in statement)
            {
                CleanType(s, true);
            }
        }

        private static void CleanType(DeclareTableVariableStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Body, true);
        }

        private static void CleanType(BeginEndBlockStatement statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(BeginEndAtomicBlockStatement) || statement.GetType().IsSubclassOf(typeof(BeginEndAtomicBlockStatement)))
                {
                    CleanType((BeginEndAtomicBlockStatement)statement, true);
                    return;
                }
            }
#endif
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.StatementList, true);
        }

        private static void CleanType(BeginEndAtomicBlockStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((BeginEndBlockStatement)statement, false);
            CleanEnumerable(statement.Options, true);
        }

        private static void CleanType(AtomicBlockOption statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(LiteralAtomicBlockOption) || statement.GetType().IsSubclassOf(typeof(LiteralAtomicBlockOption)))
                {
                    CleanType((LiteralAtomicBlockOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(IdentifierAtomicBlockOption) || statement.GetType().IsSubclassOf(typeof(IdentifierAtomicBlockOption)))
                {
                    CleanType((IdentifierAtomicBlockOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(OnOffAtomicBlockOption) || statement.GetType().IsSubclassOf(typeof(OnOffAtomicBlockOption)))
                {
                    CleanType((OnOffAtomicBlockOption)statement, true);
                    return;
                }
            }
#endif
            CleanType((TSqlFragment)statement, false);
        }

        private static void CleanType(LiteralAtomicBlockOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AtomicBlockOption)statement, false);
            CleanType(statement.Value, true);
        }

        private static void CleanType(IdentifierAtomicBlockOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AtomicBlockOption)statement, false);
            CleanType(statement.Value, true);
        }

        private static void CleanType(OnOffAtomicBlockOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((AtomicBlockOption)statement, false);
        }

        private static void CleanEnumerable(IList<AtomicBlockOption> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (AtomicBlockOption s in statement)
            {
                CleanType(s, true);
            }
        }

        private static void CleanType(TransactionStatement statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(BeginTransactionStatement) || statement.GetType().IsSubclassOf(typeof(BeginTransactionStatement)))
                {
                    CleanType((BeginTransactionStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CommitTransactionStatement) || statement.GetType().IsSubclassOf(typeof(CommitTransactionStatement)))
                {
                    CleanType((CommitTransactionStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(RollbackTransactionStatement) || statement.GetType().IsSubclassOf(typeof(RollbackTransactionStatement)))
                {
                    CleanType((RollbackTransactionStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(SaveTransactionStatement) || statement.GetType().IsSubclassOf(typeof(SaveTransactionStatement)))
                {
                    CleanType((SaveTransactionStatement)statement, true);
                    return;
                }
            }
#endif
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
        }

        private static void CleanType(BeginTransactionStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TransactionStatement)statement, false);
            CleanType(statement.MarkDescription, true);
        }

        private static void CleanType(CommitTransactionStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TransactionStatement)statement, false);
        }

        private static void CleanType(RollbackTransactionStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TransactionStatement)statement, false);
        }

        private static void CleanType(SaveTransactionStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TransactionStatement)statement, false);
        }
        private static void CleanType(BreakStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
        }

        private static void CleanType(ContinueStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
        }

        /// <summary>
        /// Cleans the <see cref="TSqlFragment" />.
        /// </summary>
        /// <param name="statement">The statement<see cref="CreateDefaultStatement" />.</param>
        /// <param name="typeTest">The typeTest<see cref="System.Boolean" />.</param>
        public static void Clean(CreateDefaultStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.Expression, true);
        }

        /// <summary>
        /// Cleans the <see cref="TSqlFragment" />.
        /// </summary>
        /// <param name="statement">The statement<see cref="CreateRuleStatement" />.</param>
        /// <param name="typeTest">The typeTest<see cref="System.Boolean" />.</param>
        public static void Clean(CreateRuleStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.Expression, true);
        }

        private static void CleanType(DeclareVariableStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanEnumerable(statement.Declarations, true);
        }
        
        private static void CleanEnumerable(IList<DeclareVariableElement> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (DeclareVariableElement s in statement)
            {
                CleanType(s, true);
            }
        }

        private static void CleanType(GoToStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.LabelName, true);
        }

        private static void CleanType(IfStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Predicate, true);
            CleanType(statement.ThenStatement, true);
            CleanType(statement.ElseStatement, true);
        }
        
        private static void CleanType(LabelStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
        }

        private static void CleanType(WhileStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Predicate, true);
            CleanType(statement.Statement, true);
        }

        /// <summary>
        /// Cleans the <see cref="TSqlFragment" />.
        /// </summary>
        /// <param name="statement">The statement<see cref="CreateSchemaStatement" />.</param>
        /// <param name="typeTest">The typeTest<see cref="System.Boolean" />.</param>
        public static void Clean(CreateSchemaStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.StatementList, true);
            CleanType(statement.Owner, true);
        }

        private static void CleanType(WaitForStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Parameter, true);
            CleanType(statement.Timeout, true);
            CleanType(statement.Statement, true);
        }

        private static void CleanType(WaitForSupportedStatement statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(GetConversationGroupStatement) || statement.GetType().IsSubclassOf(typeof(GetConversationGroupStatement)))
                {
                    CleanType((GetConversationGroupStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(ReceiveStatement) || statement.GetType().IsSubclassOf(typeof(ReceiveStatement)))
                {
                    CleanType((ReceiveStatement)statement, true);
                    return;
                }
            }
#endif
            CleanType((TSqlStatement)statement, false);
        }

        private static void CleanType(GetConversationGroupStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((WaitForSupportedStatement)statement, false);
            CleanType(statement.GroupId, true);
            CleanType(statement.Queue, true);
        }

        private static void CleanType(ReceiveStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((WaitForSupportedStatement)statement, false);
            CleanType(statement.Top, true);
            CleanEnumerable(statement.SelectElements, true);
            CleanType(statement.Queue, true);
            CleanType(statement.Into, true);
            CleanType(statement.Where, true);
        }

        private static void CleanType(ReadTextStatement statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Column, true);
            CleanType(statement.TextPointer, true);
            CleanType(statement.Offset, true);
            CleanType(statement.Size, true);
        }

        private static void CleanType(TextModificationStatement statement, bool typeTest)
        {
            if (statement == null) return;
#if !FAST_TO_BUILD
            if (typeTest)
            {
                if (statement.GetType() == typeof(UpdateTextStatement) || statement.GetType().IsSubclassOf(typeof(UpdateTextStatement)))
                {
                    CleanType((UpdateTextStatement)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(WriteTextStatement) || statement.GetType().IsSubclassOf(typeof(WriteTextStatement)))
                {
                    CleanType((WriteTextStatement)statement, true);
                    return;
                }
            }
#endif
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Column, true);
            CleanType(statement.TextId, true);
            CleanType(statement.Timestamp, true);
        }
}
}
