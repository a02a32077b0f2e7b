/*
 * Sub context definition for a type name, set to the SqlType sub context at construction. The name
 * is kept only as an ObjectName from the refactoring types namespace, and it appears in ToString
 * inside a TypeName tag.
 */
using SelsaRen.Common.Formatting.Refactoring.Types;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions
{
    internal class SqlTypeSubContextDefinition : SubContextDefinition
    {
        #region Fields

        private readonly ObjectName m_typeName;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlTypeSubContextDefinition"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        internal SqlTypeSubContextDefinition(string name)
            : base(ParserSubContext.SqlType)
        {
            m_typeName = new ObjectName(name);
        }

        #endregion

        #region IDescription

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} <TypeName:{1}>", base.ToString(), m_typeName);
        }
        #endregion
    }
}
