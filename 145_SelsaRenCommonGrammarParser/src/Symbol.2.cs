using SelsaRen.Common.GrammarParser.Helpers;
using System.Globalization;

namespace SelsaRen.Common.GrammarParser
{
	/// <summary>
	/// Symbol encapsulates information about single symbol in grammar definition.
	/// It contains index, name and type of the symbol.
	/// </summary>
	public class Symbol
	{
		private readonly int m_index;
		private readonly string m_name;
		private readonly SymbolType m_symbolType;
		private string m_text;

		public Symbol(int index, string name, SymbolType symbolType)
		{
			m_index = index;
			m_name = name;
			m_symbolType = symbolType;
		}

		public int Index => m_index;

		public string Name => m_name;

		/// <summary>
		/// Gets type of this symbol.
		/// </summary>
		public SymbolType SymbolType => m_symbolType;

		/// <summary>
		/// Converts this symbol to its printable text. 
		/// </summary>
		/// <returns>Text representation of this symbol.</returns>
		public override string ToString()
		{
			if (m_text != null)
			{
				return m_text;
			}

			// The printable form depends on the type: a nonterminal prints as <name>, a terminal
			// as its printable text, and any other type as (name). The result is cached after
			// first use.
			switch (SymbolType)
			{
				case SymbolType.Nonterminal:
					m_text = string.Format(CultureInfo.InvariantCulture, "<{0}>", Name);
					break;
				case SymbolType.Terminal:
					m_text = StringHelper.GetPrintableText(Name);
					break;
				default:
					m_text = string.Format(CultureInfo.InvariantCulture, "({0})", Name);
					break;
			}
			return m_text;
		}
	}
}
