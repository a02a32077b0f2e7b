/*
 * Builds a tree of Statement objects from parsed tokens and keeps it current as a changes tracker
 * re-parses blocks of script. Initialize subscribes handlers on the tracker, and each run follows
 * the same steps. BeforeInitialization clears both collections and InitializeBeforeRunCheck opens
 * a per-run list. ProcessToken then walks each token depth-first and runs the registered
 * generators on every node. PostProcessAfterRunCheck merges the run's statements, sorted, into the
 * top-level and flattened collections. When a script edit arrives,
 * UpdateDataAfterProcessScriptChange drops the statements in the edited region and shifts the
 * rest, so ProcessToken is meant to run only while the per-run list exists.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System;
using System.Collections.Generic;
using System.Text;
namespace SelsaRen.Common.Formatting.CodeStructureView
{
    public class CodeStructureViewer : ChangesTrackerHandler
    {
        /// <summary>
        /// Top-level statements from all runs; nested ones are reached through each Statement's own
        /// children.
        /// </summary>
        private readonly StatementsCollection
            m_statements = new StatementsCollection();
        /// <summary>
        /// Every statement, each parent followed by its descendants, as produced by FlattenList.
        /// </summary>
        private readonly StatementsCollection
            m_flattenStatements = new StatementsCollection();
        private readonly GeneratorEntryList
            m_generators = new GeneratorEntryList();
        /// <summary>
        /// Last token that yielded a statement; its trimmed text is compared with the next such
        /// token's to decide whether the new statement is attached.
        /// </summary>
        private Token m_prevToken = null;
        /// <summary>
        /// Exists only between InitializeBeforeRunCheck and PostProcessAfterRunCheck; it is null
        /// before and after.
        /// </summary>
        private List<Statement>
            m_generatedStatements;
        /// <summary>
        /// Incremented before use, so the first ID is 1 and 0 stays free as the ParentID of a root
        /// statement. BeforeInitialization does not reset it, so IDs keep growing across runs.
        /// </summary>
        private ulong m_idCounter = 0;
        public CodeStructureViewer()
        {
            InitializeGenerators();
        }
        public IEnumerable<Statement> Statements
        {
            get
            {
                return m_statements;
            }
        }
        public IEnumerable<Statement> FlattenStatements
        {
            get
            {
                return m_flattenStatements;
            }
        }
        /// <summary>
        /// Reads the tracker's base location under TrackerLock; it is null when no tracker is
        /// attached.
        /// </summary>
        private Location BaseLocationWithLock
        {
            get
            {
                lock (this.TrackerLock)
                {
                    return
                        ChangesTracker == null ? null
                        : ChangesTracker.BaseLocation;
                }
            }
        }
        public void Initialize(GoBlockChangesTrackerSingle changesTracker)
        {
            this.InternalInitialize(changesTracker);
        }
        public void Free()
        {
            this.InternalFree();
        }
        /// <summary>
        /// The same postProcessHandler has to be given to InternalFree later, or it stays
        /// subscribed to the tracker.
        /// </summary>
        internal void InternalInitialize(
            GoBlockChangesTrackerSingle changesTracker,
            GoBlockChangesTrackerSingle.PostProcessAfterRunCheckEventHandler postProcessHandler = null)
        {
            Initialize(changesTracker, (tracker) =>
            {
                this.InitializeChangesTrackerEvents(tracker, postProcessHandler);
            });
        }
        internal void InternalFree(
            GoBlockChangesTrackerSingle.PostProcessAfterRunCheckEventHandler postProcessHandler = null)
        {
            Free((tracker) =>
            {
                this.FreeChangesTrackerEvents(tracker, postProcessHandler);
            });
        }
        /// <summary>
        /// The one statement returned through the ref argument is the root of everything generated
        /// from this token. Without a base location it is dropped. Otherwise the base location is
        /// added to it and to all its descendants before it joins the run's list.
        /// </summary>
        protected override void ProcessToken(Token token)
        {
            Statement statement = null;
            this.InternalProcessToken(token, ref statement);
            if (statement != null)
            {
                Location baseLocation = BaseLocationWithLock;
                if (baseLocation == null)
                {                    
                    return;
                }
                else
                {
                    statement.AddBaseLocation(baseLocation);
                    m_generatedStatements.Add(statement);
                }
            }
        }
        private void InitializeChangesTrackerEvents(
            GoBlockChangesTrackerSingle changesTracker,
            GoBlockChangesTrackerSingle.PostProcessAfterRunCheckEventHandler postProcessHandler)
        {
            changesTracker.OnUpdateDataAfterProcessScriptChange
                += this.UpdateDataAfterProcessScriptChange;
            changesTracker.OnBeforeInitialization
                += this.BeforeInitialization;
            changesTracker.OnInitializeBeforeRunCheck
                += this.InitializeBeforeRunCheck;
            changesTracker.OnPostProcessAfterRunCheck
                += this.PostProcessAfterRunCheck;
            if (postProcessHandler != null)
            {
                changesTracker.OnPostProcessAfterRunCheck
                    += postProcessHandler;
            }
        }
        private void FreeChangesTrackerEvents(
            GoBlockChangesTrackerSingle changesTracker,
            GoBlockChangesTrackerSingle.PostProcessAfterRunCheckEventHandler postProcessHandler)
        {
            changesTracker.OnUpdateDataAfterProcessScriptChange
                -= this.UpdateDataAfterProcessScriptChange;
            changesTracker.OnBeforeInitialization
                -= this.BeforeInitialization;
            changesTracker.OnInitializeBeforeRunCheck
                -= this.InitializeBeforeRunCheck;
            changesTracker.OnPostProcessAfterRunCheck
                -= this.PostProcessAfterRunCheck;
            if (postProcessHandler != null)
            {
                changesTracker.OnPostProcessAfterRunCheck
                    -= postProcessHandler;
            }
        }
        /// <summary>
        /// Space, carriage return, line feed and tab.
        /// </summary>
        private bool EmptyChar(char inputChar)
        {
            return inputChar.Equals(' ') || inputChar.Equals('\r') || inputChar.Equals('\n') || inputChar.Equals('\t');
        }
        /// <summary>
        /// The same four characters written as four-character escape text, compared after ToLower,
        /// so an upper-case X also matches.
        /// </summary>
        private bool EmptyCharHex(string inputString)
        {
            return inputString.ToLower().Equals("\\x20") || inputString.ToLower().Equals("\\x0d") || inputString.ToLower().Equals("\\x0a") || inputString.ToLower().Equals("\\x09");
        }
        /// <summary>
        /// Trims whitespace and escape texts from both ends, then at most one leading "(" and one
        /// trailing ")". Example: "  (dbo.T)\n" loses the two spaces, then the trailing line feed,
        /// then both parentheses, giving "dbo.T". A null input gives an empty string.
        /// </summary>
        private string RemoveEmptyCharactersAndParenthesis(string inputString)
        {
            if (inputString == null)
            {
                return string.Empty;
            }

            StringBuilder sbString = new StringBuilder(inputString);

            // The hex check always takes four characters, so it is only made while the string is
            // at least four long.
            while (EmptyChar(sbString[0]) || (sbString.Length >= 4 && EmptyCharHex(sbString.ToString().Substring(0, 4))))
            {
                if (EmptyChar(sbString[0]))
                {
                    sbString = sbString.Remove(0, 1);
                }
                else
                {
                    sbString = sbString.Remove(0, 4);
                }
            }

            while (EmptyChar(sbString[sbString.Length - 1]) || (sbString.Length >= 4 && EmptyCharHex(sbString.ToString().Substring(sbString.Length - 4, 4))))
            {
                if (EmptyChar(sbString[sbString.Length - 1]))
                {
                    sbString = sbString.Remove(sbString.Length - 1, 1);
                }
                else
                {
                    sbString = sbString.Remove(sbString.Length - 4, 4);
                }
            }

            // Only one parenthesis is removed at each end, and only after trimming, so "((a))"
            // becomes "(a)".
            if (sbString[0].Equals('('))
            {
                sbString = sbString.Remove(0, 1);
            }

            if (sbString[sbString.Length - 1].Equals(')'))
            {
                sbString = sbString.Remove(sbString.Length - 1, 1);
            }

            return sbString.ToString();
        }
        /// <summary>
        /// Runs the generators on this token, then recurses into its children. A statement made
        /// here becomes the parent for its whole subtree. Otherwise the children share the caller's
        /// parent through the ref argument. So when no parent exists yet, the first statement found
        /// anywhere below becomes the root handed back, and later statements found under the same
        /// caller attach to it.
        /// </summary>
        private void InternalProcessToken(Token token, ref Statement parentStatement)
        {
            GeneratorContext context = new GeneratorContext();
            m_generators.RunCheck(token, context);
            Statement resultStatement = null;

            if (context.Statement != null)
            {
                m_idCounter++;
                resultStatement = context.Statement;
                resultStatement.ID = m_idCounter;

                // With no parent yet, this statement is the root, and ParentID 0 marks it as one.
                if (parentStatement == null)
                {
                    parentStatement = resultStatement;
                    parentStatement.ParentID = 0;
                }
                else if (!RemoveEmptyCharactersAndParenthesis(token.ToString()).Equals(RemoveEmptyCharactersAndParenthesis(m_prevToken.ToString())))                
                {
                    // Reached only when this token's trimmed text differs from the previous
                    // statement token's. With equal text, the new statement is not added to the
                    // tree but still serves as parent for statements generated below it.
                    resultStatement.ParentID = parentStatement.ID;
                    parentStatement.AddChild(resultStatement);
                }

                // Updated for every statement generated, whether or not it was attached.
                m_prevToken = token;
            }

            if (token.IsNonterminal && !token.AsNonterminal.Empty)
            {
                for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
                {
                    // A statement made from this token takes over as parent for every child.
                    // Otherwise the parent passed in is used, and a child may set it.
                    if (resultStatement != null)
                    {
                        this.InternalProcessToken(token.AsNonterminal.Tokens[i], ref resultStatement);
                    }
                    else
                    {
                        this.InternalProcessToken(token.AsNonterminal.Tokens[i], ref parentStatement);
                    }
                }
            }
        }
        /// <summary>
        /// One generator instance per kind is registered once for each token index it lists, so the
        /// same object serves several indexes.
        /// </summary>
        private void InitializeGenerators()
        {
            CreateAlterStatementGenerator createAlterGenerator
                = new CreateAlterStatementGenerator();
            foreach (int index
                in CreateAlterStatementGenerator.TokenIndexes)
            {
                m_generators.Add(
                    new GeneratorEntry(index, createAlterGenerator));
            }
            DropStatementGenerator dropGenerator
                = new DropStatementGenerator();
            foreach (int index
                in DropStatementGenerator.TokenIndexes)
            {
                m_generators.Add(
                    new GeneratorEntry(index, dropGenerator));
            }
            OtherStatementGenerator otherGenerator
                = new OtherStatementGenerator();
            foreach (int index
                in OtherStatementGenerator.TokenIndexes)
            {
                m_generators.Add(
                    new GeneratorEntry(index, otherGenerator));
            }
        }
        /// <summary>
        /// Statements whose span touches the edited region form one run. It starts at the first
        /// such statement and ends before the next statement outside the region. That run is
        /// removed, and every statement outside the region is shifted by the range. Example: with
        /// five statements where indexes 1 and 2 touch the region, rangeFirstIndex is 1, rangeCount
        /// becomes 2 at index 3, and RemoveRange(1, 2) removes them.
        /// </summary>
        private void UpdateDataAfterProcessScriptChange(
            TextRange range,
            Location beginLocation,
            Location endLocation)
        {
            int rangeFirstIndex = -1;
            int rangeCount = -1;

            for (int i = 0; i < m_statements.Count; i++)
            {
                Statement statement = m_statements.GetStatement(i);

                if (statement.IsInRange(beginLocation, endLocation))
                {
                    if (rangeFirstIndex == -1)
                    {
                        rangeFirstIndex = i;
                    }
                }
                else
                {
                    if (rangeFirstIndex != -1 && rangeCount == -1)
                    {
                        rangeCount = i - rangeFirstIndex;
                    }

                    statement.Change(range);
                }
            }

            if (rangeFirstIndex != -1)
            {
                // No statement outside the region followed the run, so the run reaches to the end
                // of the list.
                if (rangeCount == -1)
                {
                    rangeCount = m_statements.Count - rangeFirstIndex;
                }

                m_statements.RemoveRange(rangeFirstIndex, rangeCount);
            }
        }
        private void InitializeBeforeRunCheck(GoBlock block)
        {
            m_generatedStatements = new List<Statement>();
        }
        /// <summary>
        /// Both collections sort on insert. The flattened one gets each generated statement
        /// followed by all its descendants. Setting the list to null ends the run.
        /// </summary>
        private void PostProcessAfterRunCheck()
        {
            m_statements.AddWithSorting(m_generatedStatements);
            m_flattenStatements.AddWithSorting(FlattenList(m_generatedStatements));
            m_generatedStatements = null;
        }
        private List<Statement> FlattenList(List<Statement> list)
        {
            List<Statement> resultList = new List<Statement>();

            foreach (Statement item in list)
            {
                resultList.AddRange(item.FlattenStatement());
            }

            return resultList;
        }
        /// <summary>
        /// Fired before a fresh initialization, so statements from earlier runs do not survive it.
        /// </summary>
        private void BeforeInitialization()
        {
            m_statements.Clear();
            m_flattenStatements.Clear();
        }
    }
}
