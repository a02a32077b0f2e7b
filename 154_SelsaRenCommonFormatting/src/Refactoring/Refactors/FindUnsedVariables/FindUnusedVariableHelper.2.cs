/*
 * Turns parsed SQL statements into unused-variable errors in two phases. StatementActionHandler
 * takes each parsed statement root and runs ProcessTask. ProcessTask walks the tree depth-first
 * with a fresh context, runs the refactors registered by rule id in the constructor, and stores
 * the resulting usage list in TaskResults. ProcessTaskResults then sorts each result's usages and
 * replays them against a stack of VariablesUsageDefinition scopes, appending analysis output to
 * Errors. The stack is shared across all results, so a block opened in one statement can close in
 * a later one.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using StatementResult = SelsaRen.Common.Formatting.Helpers.StatementResult;
using StatementTask = SelsaRen.Common.Formatting.Helpers.StatementTask;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Helper functions for FindUnusedVariableInQuery
    /// </summary>
    internal class FindUnusedVariableHelper
    {
        /// <summary>
        /// Called when statement action is processed
        /// </summary>
        /// <param name="action">Action which was processed</param>
        /// <param name="location">Location of action</param>
        /// <param name="statementRoot">Statement root token</param>
        /// <param name="errorStatement">Statement that failed to be parsed</param>
        internal void StatementActionHandler(ParserState action, SelsaRen.Common.GrammarParser.Location location, NonterminalToken statementRoot, string errorStatement)
        {
            // A null root produces no task and does not advance the counter, so task indices stay
            // consecutive.
            if (statementRoot == null)
            {
                return;
            }
            // The post-increment gives the first statement index 0 and the next one index 1.
            m_taskResults.Add(ProcessTask(new StatementTask(m_statementIndex++, statementRoot)));
        }

        /// <summary>
        /// Called when results from statement tasks are processed
        /// </summary>
        /// <param name="taskResults">Task results</param>
        internal void ProcessTaskResults(List<StatementResult> taskResults)
        {
            // This bottom scope holds usages that are not inside any nested block. It is analyzed
            // only in the final drain loop.
            Stack<VariablesUsageDefinition> stackStatementUsages = new Stack<VariablesUsageDefinition>();
            stackStatementUsages.Push(new VariablesUsageDefinition());

            // The stack persists across results. For example, a GO statement emits EndBlock and
            // then BeginBlock, which closes the scope that was open before it and starts a new one
            // for the statements that follow.
            foreach (StatementResult result in taskResults)
            {
                FindUnusedVariableTaskResult taskResult = result as FindUnusedVariableTaskResult;
                if (taskResult != null)
                {
                    // The queue is recreated for each result, so locations of open complex
                    // statements never leak between statements.
                    List<SelsaRen.Common.Formatting.SyntaxHighlighting.Location> queue = new List<SelsaRen.Common.Formatting.SyntaxHighlighting.Location>();
                    List<BaseVariableUsage> variables = taskResult.Variables;
                    // The sort works in place on the task result's own list, so events are
                    // replayed in comparer order rather than tree-walk order.
                    variables.Sort(new VariableUsageComparer());
                    foreach (BaseVariableUsage variableUsage in variables)
                    {
                        switch (variableUsage.UsageType)
                        {
                            case VariableUsageType.Declare:
                            case VariableUsageType.Get:
                            case VariableUsageType.Set:
                            case VariableUsageType.GetSetOrGet:
                                // Inside open complex statements, the usage is moved to the
                                // outermost open one. For example, with A and B open, queue[0] is
                                // A and the usage takes A's location.
                                if (queue.Count > 0)
                                {
                                    variableUsage.Location = queue[0];
                                }
                                stackStatementUsages.Peek().AddUsage(variableUsage);
                                break;
                            // Usages that follow go into this new innermost scope until the
                            // matching EndBlock.
                            case VariableUsageType.BeginBlock:
                                stackStatementUsages.Push(new VariablesUsageDefinition());
                                break;
                            case VariableUsageType.EndBlock:
                                // The innermost scope is analyzed as soon as it closes, so its
                                // errors come before those of the enclosing scopes.
                                VariablesUsageDefinition info = stackStatementUsages.Pop();
                                // to keep the order of errors, first should take place of analyze of block, then generalized variable usages so Concat AddRange
                                m_errors.AddRange(info.AnalyzeUsages());
                                break;
                            // Control-flow markers are stored with the variable usages in the
                            // current scope so that the analysis can see branches, loops and
                            // returns.
                            case VariableUsageType.EndThen:
                            case VariableUsageType.EndElse:
                            case VariableUsageType.EndIf:
                            case VariableUsageType.EndWhile:
                            case VariableUsageType.BeginIf:
                            case VariableUsageType.BeginThen:
                            case VariableUsageType.BeginElse:
                            case VariableUsageType.BeginWhile:
                            case VariableUsageType.Return:
                                stackStatementUsages.Peek().AddUsage(variableUsage);
                                break;
                            case VariableUsageType.BeginComplexStatement:
                                // The first element is always the first, outermost, open
                                // complex statement.
                                queue.Add(variableUsage.Location);
                                break;
                            // This removes the most recently opened entry, so queue[0] stays the
                            // outermost one. An EndComplexStatement with nothing open is ignored.
                            case VariableUsageType.EndComplexStatement:
                                if (queue.Count > 0)
                                {
                                    queue.RemoveAt(queue.Count - 1);
                                }
                                break;
                        }
                    }
                }
            }

            // Scopes still open after all results, including the bottom one, are analyzed from
            // innermost to outermost.
            while (stackStatementUsages.Count > 0)
            {
                VariablesUsageDefinition info = stackStatementUsages.Pop();
                // to keep the order of errors, first should take place of analyze of block, then generalized variable usages so Concat AddRange
                m_errors.AddRange(info.AnalyzeUsages());
            }
        }

        /// <summary>
        /// Process statement task and returns the result
        /// </summary>
        /// <param name="task">Task to be executed</param>
        internal StatementResult ProcessTask(StatementTask task)
        {
            NonterminalToken root = task.Root;
            // A fresh context for each statement keeps usages from different statements in
            // separate lists.
            FindUnusedVariableContext localContext = new FindUnusedVariableContext();
            localContext.MetadataHelper = m_metadataHelper;
            // With no refactors registered the walk is skipped and the result carries an empty
            // usage list.
            if (!m_refactors.IsEmpty)
            {
                InternalRefactor(root, localContext);
            }
            // The result keeps the statement's index and the context's own usage list.
            return new FindUnusedVariableTaskResult(task.Index, localContext.Variables);
        }

        /// <summary>
        /// Refactors parse tree
        /// </summary>
        private void InternalRefactor(Token token, RefactorContext localContext)
        {
            // Refactors run on a token before its children, so a parent's markers are appended
            // ahead of its children's. The later sort reorders them.
            m_refactors.RunRefactors(token, localContext, m_globalContext);

            if (token.IsNonterminal)
            {
                // An empty nonterminal has no children to visit.
                if (token.AsNonterminal.Empty)
                {
                    return;
                }
                // Children are visited from left to right, recursing depth-first.
                for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
                {
                    InternalRefactor(token.AsNonterminal.Tokens[i], localContext);
                }
            }
        }

        /// <summary>
        /// Gets task results list
        /// </summary>
        public List<StatementResult> TaskResults
        {
            get
            {
                return m_taskResults;
            }
        }
        
        /// <summary>
        /// Gets found errors
        /// </summary>
        public List<SyntaxError> Errors
        {
            get
            {
                return m_errors;
            }
        }

        /// <summary>
        /// Next statement index, advanced only for statements with a non-null root.
        /// </summary>
        private int m_statementIndex;
        /// <summary>
        /// One global context is created here and passed to every refactor run for every statement.
        /// </summary>
        private readonly GlobalRefactorContext m_globalContext;
        private readonly MetadataHelper m_metadataHelper;
        private readonly List<StatementResult> m_taskResults = new List<StatementResult>();
        /// <summary>
        /// Maps rule ids to refactors and is filled once in the constructor.
        /// </summary>
        private readonly RefactorEntryList m_refactors = new RefactorEntryList();
        /// <summary>
        /// Errors accumulate over every ProcessTaskResults call and are never cleared here.
        /// </summary>
        private readonly List<SyntaxError> m_errors = new List<SyntaxError>();

        /// <summary>
        /// Called when FindUnusedVariableHelper instance is created
        /// </summary>
        /// <param name="helper">Associated metadata helper.</param>
        /// <param name="logger">Associated logger</param>
        internal FindUnusedVariableHelper(MetadataHelper helper, FormattingLogger logger)
        {
            m_globalContext = new GlobalRefactorContext();
            m_metadataHelper = helper;

            // Variable uses are handled by VariableUsageRefactor and return statements by
            // DetectReturnRefactor.
            m_refactors.Add(new RefactorEntry(1570, new VariableUsageRefactor(logger)));
            m_refactors.Add(new RefactorEntry(2545, new DetectReturnRefactor(logger)));
            // A single nested-block instance is shared by the ten rule ids registered below. It
            // has no fields of its own, so sharing it is harmless.
            DetectNestedBlocksRefactor refactor = new DetectNestedBlocksRefactor(logger);
            m_refactors.Add(new RefactorEntry(1974, refactor));
            m_refactors.Add(new RefactorEntry(1704, refactor));
            m_refactors.Add(new RefactorEntry(1957, refactor));
            m_refactors.Add(new RefactorEntry(1695, refactor));
            m_refactors.Add(new RefactorEntry(1940, refactor));
            m_refactors.Add(new RefactorEntry(1942, refactor));
            m_refactors.Add(new RefactorEntry(1963, refactor));
            m_refactors.Add(new RefactorEntry(1680, refactor));
            m_refactors.Add(new RefactorEntry(1681, refactor));
            m_refactors.Add(new RefactorEntry(1699, refactor));
            // The IF, WHILE and GO detectors each handle one rule id.
            m_refactors.Add(new RefactorEntry(2310, new DetectIfBlockRefactor(logger)));
            m_refactors.Add(new RefactorEntry(2731, new DetectWhileBlockRefactor(logger)));
            m_refactors.Add(new RefactorEntry(2278, new DetectGoBlockRefactor(logger)));
        }
    }
}
