/*
 * Sub context definition for an object name. The constructor builds an ObjectName from the given
 * string, also keeps the raw string, and sets the sub context to ObjectName until a caller assigns
 * another. ToString appends the ObjectName inside an ObjectName tag.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions
{
    internal class ObjectNameSubContextDefinition : SubContextDefinition
    {
        #region Fields

        private string m_name;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectNameSubContextDefinition"/> class.
        /// </summary>
        /// <param name="name">The object name.</param>
        internal ObjectNameSubContextDefinition(string name)
            : base(ParserSubContext.ObjectName)
        {
            ObjectName = new ObjectName(name);
            m_name = name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Settable, so a caller can replace the parsed name after construction.
        /// </summary>
        public ObjectName ObjectName { get; set; }

        #endregion

        #region IDescription

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} <ObjectName:{1}>", base.ToString(), ObjectName);
        }
        #endregion
    }
}
