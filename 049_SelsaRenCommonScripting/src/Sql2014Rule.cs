using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents Rule for Microsoft SQL Server 7,2000,2005,2008,2012 and 2014.
    /// All properties which are XmlSerializable represents configuration for Rule.
    /// Methods can be used to get an script of an Rule.
    /// </summary>
    public class Sql2014Rule : Sql2012Rule, ISql2014ModuleObject
    {
        /// <summary>
        /// Plain flag with no checks. As an XmlSerializable property, it is saved with the rule's
        /// configuration.
        /// </summary>
        private bool usesNativeCompilation;

        /// <summary>
        /// Rule is natively compiled
        /// </summary>
        [XmlSerializable]
        public bool UsesNativeCompilation
        {
            get { return usesNativeCompilation; }
            set { usesNativeCompilation = value; }
        }
    }
}
