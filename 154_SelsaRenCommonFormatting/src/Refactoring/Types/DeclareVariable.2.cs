using System;
using System.Globalization;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Represents an instance for variable that has declaration
    /// </summary>
    internal class DeclareVariable : Variable, ITypedOperand
    {
        private const int TYPE_SYMBOL_INDEX = 2616;
        private const int TABLE_TYPE_SYMBOL_INDEX = 2685;
        private readonly SqlDataType m_dataType;
        private readonly int m_declarePosition;
        private readonly bool m_isTableVariable;
        private readonly Token m_typeToken;
        private string m_type;
        private string m_tableTypeScript;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeclareVariable"/> class with specified name
        /// </summary>
        /// <param name="name">This is value for new instance of <see cref="DeclareVariable"/></param>
        /// <param name="typeToken">This is value for new instance of <see cref="DeclareVariable"/></param>
        /// <param name="declarePosition">This is value for new instance of <see cref="DeclareVariable"/></param>
        internal DeclareVariable(string name, Token typeToken, int declarePosition) : base(name)
        {
            m_typeToken = typeToken;
            m_declarePosition = declarePosition;

            //Case: simple declartion
            if (typeToken.Symbol.Index == TYPE_SYMBOL_INDEX)
            {
                m_isTableVariable = false;
                m_dataType = SqlDataType.GetSqlDataType(typeToken);
                return;
            }

            if(typeToken.Symbol.Index == TABLE_TYPE_SYMBOL_INDEX)
            {
                m_isTableVariable = true;
            }
        }

        /// <summary>
        /// Gets variable type
        /// </summary>
        /// <returns>variable type</returns>
        public string Type
        {
            get
            {
                if (!m_isTableVariable)
                {
                    // m_dataType is null when the type token was neither a simple type nor a table
                    // type.
                    return m_dataType.ToString();
                }
                //Get type: CREATE TYPE [@variableName]_table_type AS TABLE (table scripting without "DECLARE @variableName TABLE(...)" part)
                if (string.IsNullOrEmpty(m_type))
                {
                    CreateTableTypeScript();
                }

                return m_type;
            }
        }

        /// <summary>
        /// Gets table type script if variable is table type
        /// </summary>
        /// <returns>
        /// table type script or null if variable is not table type
        /// </returns>
        internal string TableTypeScript
        {
            get
            {
                // This stays null for a non-table variable, so every access calls
                // CreateTableTypeScript again.
                if (string.IsNullOrEmpty(m_tableTypeScript))
                {
                    CreateTableTypeScript();
                }
                return m_tableTypeScript;
            }
        }

        internal bool IsTableVariable
        {
            get
            {
                return m_isTableVariable;
            }
        }

        /// <summary>
        /// Gets variable position
        /// </summary>
        /// <returns>variable position</returns>
        internal int DeclarePosition
        {
            get
            {
                return m_declarePosition;
            }
        }

        internal static DeclareVariable CreateVariable(string name, Token typeToken, int declarePosition, NonterminalToken declareToken)
        {
            // System names are rejected here, so a caller must handle a null variable.
            // declareToken is not used.
            if (name.StartsWith("@@",StringComparison.Ordinal))
            {
                return null;
            }

            return new DeclareVariable(name, typeToken, declarePosition);
        }

        private void CreateTableTypeScript()
        {
            if (!m_isTableVariable || m_typeToken == null)
            {
                return;
            }
            // Example: @orders gives the type name orders_table_type and the script "CREATE TYPE
            // orders_table_type AS TABLE (...)".
            m_type = string.Format(CultureInfo.InvariantCulture,
                "{0}_table_type", Name.TrimStart(new[] { '@' }));
            m_tableTypeScript = string.Format(CultureInfo.InvariantCulture,
                "CREATE TYPE {0} AS TABLE ({1})", m_type, m_typeToken.TextWithGarbage);
            // The leading space is added after the script is built, so the script itself contains
            // no space before the name.
            m_type = string.Format(CultureInfo.InvariantCulture,
                " {0}", m_type);
        }
    }
}
