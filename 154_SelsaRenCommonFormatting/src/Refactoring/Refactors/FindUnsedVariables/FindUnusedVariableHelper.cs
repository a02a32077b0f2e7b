/*
 * Checks variable usage in parsed statements in two phases. StatementActionHandler receives each
 * parsed statement root, gives it a running index and runs ProcessTask right away. ProcessTask
 * walks the whole tree depth-first, lets the registered refactors append usage and block markers
 * to a fresh context, and stores them as a task result. ProcessTaskResults then sorts each
 * result's markers and replays them against a stack of usage definitions. Block markers push and
 * pop scopes, other markers go to the innermost scope, and each popped scope is analysed, with its
 * errors collected in Errors. The refactor table and the global context are shared by all tasks.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.FindUnsedVariables
{
    internal class FindUnusedVariableHelper
    {
        /// <summary>
        /// Table of refactors keyed by token kind; InternalRefactor hands every visited token to
        /// it.
        /// </summary>
        private readonly RefactorEntryList m_refactors = new RefactorEntryList();
        private readonly GlobalRefactorContext m_globalContext;
        private readonly MetadataHelper m_metadataHelper;
        /// <summary>
        /// Running counter that gives each accepted statement its task index; it only grows, so
        /// indices follow arrival order.
        /// </summary>
        private int m_statementIndex;

        /// <summary>
        /// Stores the NESTED BLOCK syntax errors
        /// </summary>
        public List<SyntaxError> Errors { get; } = new List<SyntaxError>();

        /// <summary>
        /// Stores the task results
        /// </summary>
        public List<StatementResult> TaskResults { get; } = new List<StatementResult>();

        /// <summary>
        /// Registers the detectors once. A single DetectNestedBlocksRefactor instance serves
        /// several token kinds; this works because it holds no fields and writes only into the
        /// context it is given.
        /// </summary>
        internal FindUnusedVariableHelper(MetadataHelper helper, FormattingLogger logger)
        {
            m_globalContext = new GlobalRefactorContext();
            m_metadataHelper = helper;

            m_refactors.Add(new RefactorEntry(1570, 
                new VariableUsageRefactor(logger)));
            m_refactors.Add(new RefactorEntry(2545,
                new DetectReturnRefactor(logger)));

            DetectNestedBlocksRefactor nestedBlocksRefactor = new DetectNestedBlocksRefactor(logger);

            m_refactors.Add(new RefactorEntry(1974, nestedBlocksRefactor));
            m_refactors.Add(new RefactorEntry(1704, nestedBlocksRefactor));
            m_refactors.Add(new RefactorEntry(1957, nestedBlocksRefactor));
            m_refactors.Add(new RefactorEntry(1695, nestedBlocksRefactor));
            m_refactors.Add(new RefactorEntry(1940, nestedBlocksRefactor));
            m_refactors.Add(new RefactorEntry(1942, nestedBlocksRefactor));
            m_refactors.Add(new RefactorEntry(1963, nestedBlocksRefactor));
            m_refactors.Add(new RefactorEntry(1680, nestedBlocksRefactor));
            m_refactors.Add(new RefactorEntry(1681, nestedBlocksRefactor));
            m_refactors.Add(new RefactorEntry(1699, nestedBlocksRefactor));
            m_refactors.Add(new RefactorEntry(2310, new DetectIfBlockRefactor(logger)));
            m_refactors.Add(new RefactorEntry(2731, new DetectWhileBlockRefactor(logger)));
            m_refactors.Add(new RefactorEntry(2278, new DetectGoBlockRefactor(logger)));
        }

        /// <summary>
        /// Each task gets its own context, so markers from different statements never mix. If the
        /// table is empty, the walk is skipped and the result carries an empty list.
        /// </summary>
        internal StatementResult ProcessTask(StatementTask task)
        {
            NonterminalToken root = task.Root;
            FindUnusedVariableContext localContext = new FindUnusedVariableContext();
            localContext.MetadataHelper = m_metadataHelper;

            if(m_refactors.IsEmpty == false)
            {
                InternalRefactor(root, localContext);
            }

            FindUnusedVariableTaskResult result = new FindUnusedVariableTaskResult(task.Index,
                                                                                   localContext.Variables);
            return result;
        }
        internal void ProcessTaskResults(List<StatementResult> taskResults)
        {
            // Base scope, so usages outside any nested block still have a scope to land in.
            Stack<VariablesUsageDefinition> usageStack = new Stack<VariablesUsageDefinition>();
            usageStack.Push(new VariablesUsageDefinition());
            foreach (StatementResult statementResult in taskResults)
            {
                if(statementResult is FindUnusedVariableTaskResult taskResult)
                {
                    // Starts of the complex statements that are currently open; this list is
                    // rebuilt for each result.
                    List<SelsaRen.Common.Formatting.SyntaxHighlighting.Location> locations = new List<SelsaRen.Common.Formatting.SyntaxHighlighting.Location>();
                    List<BaseVariableUsage> currentUsages = taskResult.Variables;
                    // Replay follows VariableUsageComparer's order, not the order in which the
                    // refactors appended markers.
                    currentUsages.Sort(new VariableUsageComparer());
                    foreach(BaseVariableUsage current in currentUsages)
                    {
                        switch(current.UsageType)
                        {
                            case VariableUsageType.Declare:
                            case VariableUsageType.Get:
                            case VariableUsageType.Set:
                            case VariableUsageType.GetSetOrGet:
                                // Inside complex statements, the usage is moved to the outermost
                                // open start (index 0). For example, with starts A and then B
                                // open, the usage is reported at A.
                                if(locations.Count > 0)
                                {
                                    current.Location = locations[0];
                                }
                                usageStack.Peek().AddUsage(current);
                                break;
                            // BeginBlock opens a new scope; EndBlock closes the innermost one and
                            // analyses it at once.
                            case VariableUsageType.BeginBlock:
                                usageStack.Push(new VariablesUsageDefinition());
                                break;
                            case VariableUsageType.EndBlock:
                                VariablesUsageDefinition currentDefinition = usageStack.Pop();
                                Errors.AddRange(currentDefinition.AnalyzeUsages());
                                break;
                            // Control-flow and RETURN markers are recorded in the innermost scope
                            // next to the usages, so that its AnalyzeUsages can interpret them.
                            case VariableUsageType.EndThen:
                            case VariableUsageType.EndElse:
                            case VariableUsageType.EndIf:
                            case VariableUsageType.EndWhile:
                            case VariableUsageType.BeginIf:
                            case VariableUsageType.BeginThen:
                            case VariableUsageType.BeginElse:
                            case VariableUsageType.BeginWhile:
                            case VariableUsageType.Return:   
                                usageStack.Peek().AddUsage(current);
                                break;
                            case VariableUsageType.BeginComplexStatement:
                                locations.Add(current.Location);
                                break;
                            // Only the most recent start is removed; an end with nothing open is
                            // ignored.
                            case VariableUsageType.EndComplexStatement:
                                if(locations.Count > 0)
                                {
                                    locations.RemoveAt(locations.Count - 1);
                                }
                                break;
                        }
                    }
                }
            }

            // Scopes still open after all results, including the base one, are analysed here, so
            // their usages are checked too.
            while(usageStack.Count > 0)
            {
                VariablesUsageDefinition currentDefinition = usageStack.Pop();
                Errors.AddRange(currentDefinition.AnalyzeUsages());
            }
        }

        /// <summary>
        /// Parser callback for each statement; action, location and errorStatement are not read. A
        /// call without a root creates no task and uses no index.
        /// </summary>
        internal void StatementActionHandler(ParserState action,
                                             SelsaRen.Common.GrammarParser.Location location,
                                             NonterminalToken statementRoot,
                                             string errorStatement)
        {
            if(statementRoot == null)
            {
                return;
            }

            // The task is processed synchronously, so TaskResults fills in call order.
            TaskResults.Add(ProcessTask(new StatementTask(m_statementIndex++, statementRoot)));
        }

        /// <summary>
        /// Pre-order walk: refactors run on a node before its children, so a parent's markers are
        /// appended before those of its descendants.
        /// </summary>
        private void InternalRefactor(Token token,
                                     RefactorContext localContext)
        {
            m_refactors.RunRefactors(token, localContext, m_globalContext);
            if(token.IsNonterminal)
            {
                // An empty nonterminal has no children to visit.
                if(token.AsNonterminal.Empty)
                {
                    return;
                }

                for(int i = 0; i < token.AsNonterminal.Tokens.Length; i ++)
                {
                    InternalRefactor(token.AsNonterminal.Tokens[i], localContext);
                }
            }
        }
    }
}
