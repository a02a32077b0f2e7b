/*
 * Sub context definition that carries one name, stored as an ObjectName. It starts with the
 * ObjectName sub context, and its ToString adds the name in a NextValueFor tag after the base
 * text, for example the sub context followed by <NextValueFor:x>.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions
{
    internal class NextValueSubContextDefinition : SubContextDefinition
    {
        #region Fields

        private readonly ObjectName m_name;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NextValueSubContextDefinition"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        internal NextValueSubContextDefinition(string name)
            : base(ParserSubContext.ObjectName)
        {
            m_name = new ObjectName(name);
        }

        #endregion

        #region IDescription

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} <NextValueFor:{1}>", base.ToString(), m_name);
        }
        #endregion
    }
}
