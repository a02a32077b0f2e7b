using System;
using System.Text;

namespace SelsaRen.Common.GrammarParser
{
	/// <summary>
	/// Represents a single Rule read from grammar definition document.
	/// </summary>
	public class Rule
	{
		private readonly int m_index;
		private readonly Symbol m_nonterminal;
		private readonly Symbol[] m_symbols;
		private readonly bool m_hasOneNonterminal;
		private readonly bool m_isRecursive;
		private string m_ruleText;

		public Rule(int index, Symbol nonterminal, Symbol[] symbols)
		{
			if (symbols == null)
			{
				throw new ArgumentNullException("symbols");
			}

			m_index = index;
			m_nonterminal = nonterminal;
			m_symbols = symbols;
			// This is true only when there is exactly one right-side symbol and it is a
			// nonterminal. For example, <A> ::= <B> is true, while <A> ::= <B> c is false.
			m_hasOneNonterminal = symbols.Length == 1 && symbols[0].SymbolType == SymbolType.Nonterminal;
			// RecursiveStatus reads m_symbols and m_nonterminal, so both must be assigned before
			// this line. The result is computed once and kept.
			m_isRecursive = RecursiveStatus;
		}

		/// <summary>
		/// Gets index of this rule in the list of rules stored inside Grammar instance.
		/// </summary>
		public int Index => m_index;

		/// <summary>
		/// Gets nonterminal part of this rule.
		/// </summary>
		public Symbol Nonterminal => m_nonterminal;

		/// <summary>
		/// Gets list of symbols that compose this rule.
		/// </summary>
		public Symbol[] Symbols => m_symbols;

		/// <summary>
		/// Gets number of elements of Symbols property array.
		/// </summary>
		public int SymbolCount => m_symbols.Length;

		/// <summary>
		/// Gets whether this rule contains only one nonterminal on the right side of production.
		/// This kind of rules are the main causes for reduce warnings in parsing tables.
		/// </summary>
		public bool HasOneNonterminal => m_hasOneNonterminal;

		/// <summary>
		/// Gets whether this rule is recursive.
		/// Recursive rules are often problematic when empty element appears inside them.
		/// </summary>
		public bool IsRecursive => m_isRecursive;

		/// <summary>
		/// Gets a status of the rule if the rule is recursive or not.  
		/// </summary>
		private bool RecursiveStatus
		{
			get
			{
				// The rule counts as recursive when its own nonterminal appears on the right side.
				// An occurrence is ignored if the symbol just before it has index 16. Only the
				// immediately preceding symbol is checked.
				bool empty = false;
				for (int i = 0; i < m_symbols.Length; i++)
				{
					Symbol item = m_symbols[i];
					if (item.Index == m_nonterminal.Index && !empty)
					{
						return true;
					}

					empty = item.Index == 16;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets symbol at zero-based index symbolIndex.
		/// </summary>
		public Symbol this[int symbolIndex]
		{
			get { return m_symbols[symbolIndex]; }
		}

		public override string ToString()
		{
			// The text is built on first call and cached, so later calls return the same string.
			if (m_ruleText != null)
			{
				return m_ruleText;
			}

			StringBuilder buffer = new StringBuilder(1024);
			buffer.Append(m_nonterminal.ToString());
			buffer.Append(" ::= ");
			for (int i = 0; i < m_symbols.Length; i++)
			{
				buffer.Append(m_symbols[i].ToString());
				if (i < m_symbols.Length - 1)
				{
					buffer.Append(' ');
				}
			}
			m_ruleText = buffer.ToString();
			return m_ruleText;
		}
	}
}
