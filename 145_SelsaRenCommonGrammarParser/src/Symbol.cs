/*
 * Names a grammar symbol by its table index and type, and renders it for messages and rule text.
 * ToString formats the name once according to SymbolType and caches the result, which stays valid
 * because Index, Name and SymbolType are read-only.
 */
using System;
using System.Globalization;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Properties;

namespace SelsaRen.Common.GrammarParser
{
    public class Symbol
    {
        #region Fields

        private string m_text;

        #endregion

        #region Constructors

        public Symbol(int index, string name, SymbolType symbolType)
        {
            Index = index;
            Name = name;
            SymbolType = symbolType;
        }

        #endregion

        #region Properties

        public int Index { get; }

        public string Name { get; }

        public SymbolType SymbolType { get; }

        #endregion

        #region Methods

        public override string ToString()
        {
            if (m_text != null)
            {
                return m_text;
            }

            // Nonterminal "Expr" prints as "<Expr>"; terminals go through
            // StringHelper.GetPrintableText; any other type, such as a name "X", prints as "(X)".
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

        #endregion
    }
}
