/*
 * Builds a tree of Statement objects from the parsed token trees that a
 * GoBlockChangesTrackerSingle hands in, and keeps that tree in step with edits to the script. The
 * tracker's events set the order of work. OnBeforeInitialization clears both collections, and
 * OnInitializeBeforeRunCheck opens a fresh per-run buffer. ProcessToken then fills that buffer,
 * and OnPostProcessAfterRunCheck merges it into the sorted top-level and flattened collections.
 * Between runs, OnUpdateDataAfterProcessScriptChange removes top-level statements touched by an
 * edit and shifts the others. Generators registered per token index decide which tokens become
 * statements.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Rules;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    public class CodeStructureViewer : ChangesTrackerHandler
    {
        /// <summary>
        /// Every statement followed by its descendants, in one sorted list; each run adds the
        /// flattened form of its buffer here in PostProcessAfterRunCheck.
        /// </summary>
        private readonly StatementsCollection m_flattenStatements = new StatementsCollection();
        /// <summary>
        /// Token-index to generator entries, filled once by the constructor; RunCheck consults it
        /// for every token visited.
        /// </summary>
        private readonly GeneratorEntryList m_generators = new GeneratorEntryList();
        /// <summary>
        /// Top-level statements only, kept sorted by start location.
        /// </summary>
        private readonly StatementsCollection m_statements = new StatementsCollection();
        /// <summary>
        /// Per-run buffer. It is created in InitializeBeforeRunCheck and set to null after
        /// PostProcessAfterRunCheck, so ProcessToken expects a run to be open.
        /// </summary>
        private List<Statement> m_generatedStatements;
        /// <summary>
        /// Source of Statement.ID values. It is incremented before use, so the first ID is 1 and 0
        /// stays free to mean no parent; it is not reset between runs.
        /// </summary>
        private ulong m_idCounter;
        /// <summary>
        /// Last token that produced a statement, kept for the duplicate-text check in
        /// InternalProcessToken.
        /// </summary>
        private Token m_prevToken;

        public CodeStructureViewer()
        {
            InitializeGenerators();
        }

        public IEnumerable<Statement> FlattenStatements
        {
            get { return m_flattenStatements; }
        }

        public IEnumerable<Statement> Statements
        {
            get { return m_statements; }
        }

        /// <summary>
        /// Reads the tracker's base location under TrackerLock and gives null when no tracker is
        /// attached.
        /// </summary>
        private Location BaseLocationWithLock
        {
            get { lock (TrackerLock) return ChangesTracker == null ? null : ChangesTracker.BaseLocation; }
        }

        public void Free()
        {
            InternalFree();
        }

        public void Initialize(GoBlockChangesTrackerSingle changesTracker)
        {
            InternalInitialize(changesTracker);
        }

        /// <summary>
        /// Produces at most one top-level statement per token: the first statement found in the
        /// depth-first walk becomes the root, and later ones nest under it. The root and its
        /// subtree are rebased onto the tracker's base location before buffering; with no tracker
        /// attached, the statement is dropped.
        /// </summary>
        protected override void ProcessToken(Token token)
        {
            Statement statement = null;
            InternalProcessToken(token, ref statement);
            if (statement == null)
                return;

            Location baseLocation = BaseLocationWithLock;
            if (baseLocation == null)
                return;

            statement.AddBaseLocation(baseLocation);
            m_generatedStatements.Add(statement);
        }

        /// <summary>
        /// Detaches through the base Free, unhooking this viewer's handlers and the optional extra
        /// handler. The extra handler is only removed if it is the same delegate that was added at
        /// initialization.
        /// </summary>
        internal void InternalFree(
            GoBlockChangesTrackerSingle.PostProcessAfterRunCheckEventHandler postProcessHandler = null)
        {
            Free(changesTracker => FreeChangesTrackerEvents(changesTracker, postProcessHandler));
        }

        internal void InternalInitialize(GoBlockChangesTrackerSingle changesTracker,
            GoBlockChangesTrackerSingle.PostProcessAfterRunCheckEventHandler postProcessHandler = null)
        {
            Initialize(changesTracker,
                changesTrace => InitializeChangesTrackerEvents(changesTrace, postProcessHandler));
        }

        /// <summary>
        /// Each Clear raises a Remove notification for the whole list before emptying it.
        /// </summary>
        private void BeforeInitialization()
        {
            m_statements.Clear();
            m_flattenStatements.Clear();
        }

        private bool EmptyChar(char inputChar)
        {
            return inputChar.Equals(' ') || inputChar.Equals('\r') || inputChar.Equals('\n') || inputChar.Equals('\t');
        }

        /// <summary>
        /// Compares a four-character slice, case-insensitively, with the hex-escape spellings of
        /// the same four whitespace characters that EmptyChar accepts, so an upper-case form such
        /// as \X0D also matches.
        /// </summary>
        private bool EmptyCharHex(string inputString)
        {
            return inputString.ToLower().Equals(@"\x20") || inputString.ToLower().Equals(@"\x0d") ||
                   inputString.ToLower().Equals(@"\x0a") || inputString.ToLower().Equals(@"\x09");
        }

        /// <summary>
        /// Keeps the top-level order and puts each statement's descendants right after it,
        /// depth-first.
        /// </summary>
        private List<Statement> FlattenList(List<Statement> list)
        {
            List<Statement> flatList = new List<Statement>();
            foreach (var item in list)
            {
                flatList.AddRange(item.FlattenStatement());
            }

            return flatList;
        }

        private void FreeChangesTrackerEvents(GoBlockChangesTrackerSingle changesTracker,
            GoBlockChangesTrackerSingle.PostProcessAfterRunCheckEventHandler postProcessHandler)
        {
            changesTracker.OnUpdateDataAfterProcessScriptChange -= UpdateDataAfterProcessScriptChange;
            changesTracker.OnBeforeInitialization -= BeforeInitialization;
            changesTracker.OnInitializeBeforeRunCheck -= InitializeBeforeRunCheck;
            changesTracker.OnPostProcessAfterRunCheck -= PostProcessAfterRunCheck;
            if (postProcessHandler != null)
            {
                changesTracker.OnPostProcessAfterRunCheck -= postProcessHandler;
            }
        }

        private void InitializeBeforeRunCheck(GoBlock block)
        {
            m_generatedStatements = new List<Statement>();
        }

        private void InitializeChangesTrackerEvents(GoBlockChangesTrackerSingle changesTracker,
            GoBlockChangesTrackerSingle.PostProcessAfterRunCheckEventHandler postProcessHandler)
        {
            changesTracker.OnUpdateDataAfterProcessScriptChange += UpdateDataAfterProcessScriptChange;
            changesTracker.OnBeforeInitialization += BeforeInitialization;
            changesTracker.OnInitializeBeforeRunCheck += InitializeBeforeRunCheck;
            changesTracker.OnPostProcessAfterRunCheck += PostProcessAfterRunCheck;
            if (postProcessHandler != null)
            {
                changesTracker.OnPostProcessAfterRunCheck += postProcessHandler;
            }
        }

        /// <summary>
        /// Registers each generator under every token index it declares; a single generator
        /// instance is shared by all of its entries.
        /// </summary>
        private void InitializeGenerators()
        {
            CreateAlterStatementGenerator createAlterStatementGenerator = new CreateAlterStatementGenerator();
            foreach (int tokenIndex in CreateAlterStatementGenerator.TokenIndexes)
                m_generators.Add(new GeneratorEntry(tokenIndex, createAlterStatementGenerator));
            DropStatementGenerator dropStatementGenerator = new DropStatementGenerator();
            foreach (int tokenIndex in DropStatementGenerator.TokenIndexes)
                m_generators.Add(new GeneratorEntry(tokenIndex, dropStatementGenerator));

            OtherStatementGenerator otherStatementGenerator = new OtherStatementGenerator();
            foreach (int tokenIndex in OtherStatementGenerator.TokenIndexes)
                m_generators.Add(new GeneratorEntry(tokenIndex, otherStatementGenerator));
        }

        /// <summary>
        /// Walks the token tree depth-first. parentStatement is passed by reference: when it is
        /// null, the first statement found becomes it with ParentID 0 and flows back to
        /// ProcessToken. Otherwise a new statement becomes a child of the nearest enclosing
        /// statement, unless its trimmed text equals that of the previous statement-producing
        /// token. Example: "(SELECT 1)" after "SELECT 1" trims to the same "SELECT 1", so it gets
        /// an ID but is not attached.
        /// </summary>
        private void InternalProcessToken(Token token, ref Statement parentStatement)
        {
            GeneratorContext generatorContext = new GeneratorContext();
            m_generators.RunCheck(token, generatorContext);

            Statement newStatement = null;
            if (generatorContext.Statement != null)
            {
                m_idCounter++;
                newStatement = generatorContext.Statement;
                newStatement.ID = m_idCounter;
                if (parentStatement == null)
                {
                    parentStatement = newStatement;
                    parentStatement.ParentID = 0;
                }
                else if (!RemoveEmptyCharactersAndParenthesis(token.ToString())
                    .Equals(RemoveEmptyCharactersAndParenthesis(m_prevToken.ToString())))
                {
                    newStatement.ParentID = parentStatement.ID;
                    parentStatement.AddChild(newStatement);
                }

                m_prevToken = token;
            }

            // Once this token has produced a statement, its subtree nests under it; otherwise the
            // children inherit the current parent.
            if (token.IsNonterminal && !token.AsNonterminal.Empty)
            {
                for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
                {
                    if (newStatement != null)
                        InternalProcessToken(token.AsNonterminal.Tokens[i], ref newStatement);
                    else
                        InternalProcessToken(token.AsNonterminal.Tokens[i], ref parentStatement);
                }
            }
        }

        /// <summary>
        /// AddWithSorting inserts each batch at the position of its first item and skips the batch
        /// if a statement already starts at that location.
        /// </summary>
        private void PostProcessAfterRunCheck()
        {
            m_statements.AddWithSorting(m_generatedStatements);
            m_flattenStatements.AddWithSorting(FlattenList(m_generatedStatements));
            m_generatedStatements = null;
        }

        /// <summary>
        /// Strips leading and then trailing whitespace, both real characters and four-character hex
        /// escapes, then at most one "(" at the start and one ")" at the end. Null gives an empty
        /// string. Example: " (SELECT 1)\x0d" loses the space, then the escape, giving "(SELECT 1)"
        /// and finally "SELECT 1". Whitespace inside the parentheses stays: "( x )" gives " x ".
        /// </summary>
        private string RemoveEmptyCharactersAndParenthesis(string inputString)
        {
            if (inputString == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder(inputString);
            while (sb.Length > 0 &&
                   (EmptyChar(sb[0]) || (sb.Length >= 4 && EmptyCharHex(sb.ToString().Substring(0, 4)))))
            {
                if (EmptyChar(sb[0]))
                    sb = sb.Remove(0, 1);
                else
                    sb = sb.Remove(0, 4);
            }

            while (sb.Length > 0 && (EmptyChar(sb[sb.Length - 1]) ||
                   (sb.Length >= 4 && EmptyCharHex(sb.ToString().Substring(sb.Length - 4, 4)))))
            {
                if (EmptyChar(sb[sb.Length - 1]))
                    sb = sb.Remove(sb.Length - 1, 1);
                else
                    sb = sb.Remove(sb.Length - 4, 4);
            }

            if (sb.Length > 0 && sb[0].Equals('('))
                sb = sb.Remove(0, 1);
            if (sb.Length > 0 && sb[sb.Length - 1].Equals(')'))
                sb = sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

        /// <summary>
        /// Finds the block of top-level statements whose span touches [beginLocation, endLocation]
        /// and removes it, while every statement outside the range is shifted by range.
        /// beginModifyIndex is the first hit, and modifyCount is fixed at the first miss after it.
        /// Example: five statements with 1 and 2 in range give beginModifyIndex 1; at i = 3
        /// modifyCount becomes 2, so RemoveRange(1, 2) runs.
        /// </summary>
        private void UpdateDataAfterProcessScriptChange(TextRange range, Location beginLocation, Location endLocation)
        {
            int beginModifyIndex = -1;
            int modifyCount = -1;
            for (int i = 0; i < m_statements.Count; i++)
            {
                var statement = m_statements.GetStatement(i);
                if (statement.IsInRange(beginLocation, endLocation))
                {
                    if (beginModifyIndex == -1)
                        beginModifyIndex = i;
                }
                else
                {
                    if (beginModifyIndex != -1 && modifyCount == -1)
                    {
                        modifyCount = i - beginModifyIndex;
                    }

                    statement.Change(range);
                }
            }

            if (beginModifyIndex != -1)
            {
                // No out-of-range statement followed the block, so the block runs to the end of
                // the list.
                if (modifyCount == -1)
                    modifyCount = m_statements.Count - beginModifyIndex;

                m_statements.RemoveRange(beginModifyIndex, modifyCount);
            }
        }
    }
}
