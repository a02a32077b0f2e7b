/*
 * Describes a variable taken from a DECLARE. The type token's symbol index decides between a
 * scalar, whose SqlDataType is parsed up front, and a table variable, whose type name and CREATE
 * TYPE script are built lazily on first request.
 */
using System;
using System.Globalization;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    internal class DeclareVariable : Variable, ITypedOperand
    {
        /// <summary>
        /// Grammar symbol indexes that the constructor compares against typeToken.Symbol.Index.
        /// </summary>
        private const int DataTypeSymbolIndex = 2616;
        private const int TableSymbolIndex = 2685;

        private readonly SqlDataType m_dataType;
        private readonly Token m_typeToken;
        private string m_tableTypeScript;
        private string m_type;

        internal DeclareVariable(string name, Token typeToken, int declarePosition)
            : base(name)
        {
            m_typeToken = typeToken;
            DeclarePosition = declarePosition;
            if (typeToken.Symbol.Index == DataTypeSymbolIndex)
            {
                IsTableVariable = false;
                m_dataType = SqlDataType.GetSqlDataType(typeToken);
            }
            else if (typeToken.Symbol.Index == TableSymbolIndex)
            {
                IsTableVariable = true;
            }
        }

        internal int DeclarePosition { get; }

        internal bool IsTableVariable { get; }

        /// <summary>
        /// Null for scalar variables, since CreateTableTypeScript returns without setting anything
        /// when IsTableVariable is false.
        /// </summary>
        internal string TableTypeScript
        {
            get
            {
                if (string.IsNullOrEmpty(m_tableTypeScript))
                {
                    CreateTableTypeScript();
                }
                return m_tableTypeScript;
            }
        }


        public string Type
        {
            get
            {
                if (!IsTableVariable)
                {
                    return m_dataType.ToString();
                }
                else
                {
                    if (string.IsNullOrEmpty(m_type))
                    {
                        CreateTableTypeScript();
                    }
                    return m_type;
                }
            }
        }

        /// <summary>
        /// Returns null for names starting with "@@" (ordinal comparison).
        /// UniqueVariableCollection.Add skips null, so the result can be passed there directly.
        /// </summary>
        internal static DeclareVariable CreateVariable(string name, Token typeToken, int declarePosition, NonterminalToken declareToken)
        {
            //Ignore system variables
            if (name.StartsWith("@@", StringComparison.Ordinal))
            {
                return null;
            }
            else
            {
                return new DeclareVariable(name, typeToken, declarePosition);
            }
        }

        private void CreateTableTypeScript()
        {
            if (!IsTableVariable || m_typeToken == null)
            {
                return;
            }
            // Example: for "@orders", m_type becomes "orders_table_type", and the script "CREATE
            // TYPE orders_table_type AS TABLE (...)" wraps the type token's TextWithGarbage.
            m_type = string.Format(CultureInfo.InvariantCulture, "{0}_table_type", Name.TrimStart('@'));
            m_tableTypeScript = string.Format(CultureInfo.InvariantCulture, "CREATE TYPE {0} AS TABLE ({1})", m_type, m_typeToken.TextWithGarbage);
            // Runs after the script is built, so only Type gets the leading space, for example "
            // orders_table_type". Both fields are set together, so whichever property is read
            // first triggers generation once.
            m_type = string.Format(CultureInfo.InvariantCulture, " {0}", m_type);
        }
    }
}
