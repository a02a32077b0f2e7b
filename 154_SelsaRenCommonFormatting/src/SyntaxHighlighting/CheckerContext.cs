/*
 * Holds the state that one SyntaxHighlighter check gathers across statements: declared variables,
 * declared labels, goto label uses, and flags read by statement checkers. Names are compared with
 * MetadataHelper, which serves as both the dictionary's equality comparer and the label list's
 * sort comparer. Label uses are only recorded during checking and are resolved in PostProcess, so
 * a label declared after its goto is still found. Clear resets all of it.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal class CheckerContext
    {
        #region Members

        List<Token> m_gotoLabelToken;
        List<string> m_labels;
        Dictionary<string, Variable> m_variables;

        #endregion

        #region Constructor & destructor

        /// <summary>
        /// Highlighter is assigned before Clear because Clear reads MetadataHelper through it.
        /// </summary>
        internal CheckerContext(SyntaxHighlighter highlighter)
        {
            Highlighter = highlighter;
            Clear();
        }

        #endregion

        #region Properties

        internal SyntaxHighlighter Highlighter { get; }

        internal MetadataHelper MetadataHelper => Highlighter.MetadataHelper;

        public bool IsFirstStatementInGo { get; set; } = true;

        public DataSource TriggerAdditionalDs { get; set; }

        #endregion

        #region Public methods

        internal void AddGotoLabelUses(Token label)
        {
            m_gotoLabelToken.Add(label);
        }

        internal bool AddLabel(string label)
        {
            // The list is kept sorted so BinarySearch works. A miss returns the complement of the
            // insertion point: with [A, C], searching for B returns -2, and -(-2)-1 = 1 inserts B
            // between them. A duplicate returns false and is not inserted.
            int index = m_labels.BinarySearch(label, MetadataHelper);
            if (index >= 0)
            {
                return false;
            }

            m_labels.Insert(-index - 1, label);
            return true;
        }

        internal bool AddVariable(string variable, bool isTable, string identityColumn)
        {
            Variable var = new Variable(variable, isTable, identityColumn);
            return AddVariable(var);
        }

        internal void Clear()
        {
            m_variables = new Dictionary<string, Variable>(MetadataHelper);
            m_labels = new List<string>();
            m_gotoLabelToken = new List<Token>();
            IsFirstStatementInGo = true;
        }

        /// <summary>
        /// When the name is missing, the outputs keep false and null and the method returns false.
        /// </summary>
        internal bool ExistsVariable(string variable, out bool isTable, out string identityColumn)
        {
            isTable = false;
            identityColumn = null;
            if (m_variables.TryGetValue(variable, out Variable var))
            {
                isTable = var.IsTableVariable;
                identityColumn = var.IdentityColumn;
                return true;
            }
            return false;
        }

        internal Variable GetVariable(string variable)
        {
            if (m_variables.TryGetValue(variable, out Variable var))
            {
                return var;
            }
            return null;
        }

        /// <summary>
        /// Each recorded use whose text is not among the declared labels adds one
        /// ERRORLABELNOTDECLARED error, so two jumps to the same missing label give two errors. The
        /// uses are then cleared, so a second call reports nothing.
        /// </summary>
        internal void PostProcess()
        {
            if (m_gotoLabelToken != null && m_labels != null && m_gotoLabelToken.Count > 0)
            {
                foreach (Token token in m_gotoLabelToken)
                {
                    string label = token.Text;
                    if (m_labels.BinarySearch(label, MetadataHelper) < 0)
                    {
                        Highlighter.AddError(new SyntaxError(Properties.Resource.ERRORLABELNOTDECLARED, label, token));
                    }
                }
                m_gotoLabelToken.Clear();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns false and keeps the first declaration when the name is already present under
        /// MetadataHelper's comparison.
        /// </summary>
        bool AddVariable(Variable variable)
        {
            if (m_variables.ContainsKey(variable.Name))
            {
                return false;
            }

            m_variables.Add(variable.Name, variable);
            return true;
        }

        #endregion
        internal class Variable
        {
            internal Variable(string name, bool isTableVariable, string identityColumn)
            {
                Name = name;
                IsTableVariable = isTableVariable;
                IdentityColumn = identityColumn;
            }

            internal string IdentityColumn { get; set; }

            internal bool IsTableVariable { get; set; }

            internal string Name { get; set; }
        }
    }
}
