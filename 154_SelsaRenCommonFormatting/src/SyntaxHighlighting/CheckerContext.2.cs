/*
 * Holds the state the syntax checkers share while they walk one script: declared variables, a
 * sorted list of declared labels, and the tokens of GOTO targets. GOTO uses are only collected
 * during the walk and are checked against the labels in PostProcess, so a label declared after its
 * GOTO is still accepted. Clear resets everything for a new pass.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
	internal class CheckerContext
	{
		internal class Variable
		{
			private string m_name;

			private bool m_isTableVariable;

			private string m_identityColumn;

			internal Variable(string name, bool isTableVariable, string identityColumn)
			{
				Name = name;
				IsTableVariable = isTableVariable;
				IdentityColumn = identityColumn;
			}

			internal string Name
			{
				get { return m_name; }
				set { m_name = value; }
			}

			internal bool IsTableVariable
			{
				get { return m_isTableVariable; }
				set { m_isTableVariable = value; }
			}

			internal string IdentityColumn
			{
				get { return m_identityColumn; }
				set { m_identityColumn = value; }
			}
		}

		private readonly SyntaxHighlighter m_highlighter;

		/// <summary>
		/// Keyed with MetadataHelper as the equality comparer, so names match by whatever rules
		/// that helper applies.
		/// </summary>
		private Dictionary<string, Variable> m_variables;

		/// <summary>
		/// Kept sorted by MetadataHelper so AddLabel and PostProcess can binary-search it; add to
		/// it only through AddLabel.
		/// </summary>
		private List<string> m_labels;


		private List<Token> m_gotoLabelToken;

		private bool m_isFirstStatementInGo = true;

		public bool IsFirstStatementInGo
		{
			get { return m_isFirstStatementInGo; }
			set { m_isFirstStatementInGo = value; }
		}

		private DataSource m_triggerAdditionalDs;

		public DataSource TriggerAdditionalDs
		{
			get { return m_triggerAdditionalDs; }
			set { m_triggerAdditionalDs = value; }
		}

		internal CheckerContext(SyntaxHighlighter highlighter)
		{
			m_highlighter = highlighter;
			Clear();
		}

		internal Refactoring.Helpers.MetadataHelper MetadataHelper
		{
			get { return Highlighter.MetadataHelper; }
		}

		internal SyntaxHighlighter Highlighter
		{
			get { return m_highlighter; }
		}

		internal void Clear()
		{
			m_variables = new Dictionary<string,Variable>(MetadataHelper);
			m_labels = new List<string>();
			m_gotoLabelToken = new List<Token>();
			m_isFirstStatementInGo = true;
		}

		/// <summary>
		/// Reports one SyntaxError per GOTO target with no matching label, so a missing label used
		/// twice is reported twice, then empties the use list so a second call reports nothing new.
		/// </summary>
		internal void PostProcess()
		{
			if (m_gotoLabelToken != null &&
				m_labels != null &&
				m_gotoLabelToken.Count > 0)
			{
				foreach (Token labelToken in m_gotoLabelToken)
				{
					string label = labelToken.Text;
					if (m_labels.BinarySearch(label, MetadataHelper) < 0)
					{
						Highlighter.AddError(new SyntaxError(
						    Resource.ERRORLABELNOTDECLARED, label, labelToken));
					}
				}
				m_gotoLabelToken.Clear();
			}
		}

		internal bool AddVariable(string variable,
			bool isTable,
			string identityColumn)
		{
			var varData = new Variable(variable, isTable, identityColumn);
			return AddVariable(varData);
		}

		/// <summary>
		/// The first definition of a name wins; a later one with the same name returns false and
		/// leaves the stored data untouched.
		/// </summary>
		private bool AddVariable(Variable variable)
		{
			if (m_variables.ContainsKey(variable.Name))
			{
				return false;
			}

			m_variables.Add(variable.Name, variable);
			return true;
		}

		internal Variable GetVariable(string variable)
		{
            Variable tmp;
            if (m_variables.TryGetValue(variable, out tmp))
			{
                return tmp;
			}

			return null;
		}

		internal bool ExistsVariable(string variable,
			out bool isTable,
			out string identityColumn)
		{
			isTable = false;
			identityColumn = null;

            Variable tmp;
			if (m_variables.TryGetValue(variable, out tmp))
			{
                isTable = tmp.IsTableVariable;
                identityColumn = tmp.IdentityColumn;
				return true;
			}
			return false;
		}

		/// <summary>
		/// A negative BinarySearch result is the complement of the insertion point, so inserting at
		/// ~index keeps the list sorted: with [A, C] and an alphabetical comparer, searching B
		/// gives -2, ~(-2) = 1, and B goes between them.
		/// </summary>
		internal bool AddLabel(string label)
		{
			int index = m_labels.BinarySearch(label, MetadataHelper);

			if (index >= 0)
			{
				return false;
			}

			m_labels.Insert(~index, label);
			return true;
		}

		internal void AddGotoLabelUses(Token label)
		{
			m_gotoLabelToken.Add(label);
		}
	}
}
