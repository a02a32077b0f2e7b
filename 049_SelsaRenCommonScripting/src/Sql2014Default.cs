using System.Data.Common;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents Default for Microsoft SQL Server 7,2000,2005,2008,2012 and 2014.
    /// </summary>
    public class Sql2014Default : Sql2012Default, ISql2014ModuleObject
    {
        /// <summary>
        /// Kept as given with no checks; the attribute puts it in the serialized configuration.
        /// </summary>
        private bool usesNativeCompilation;

        /// <summary>
        /// Default will be natively compiled
        /// </summary>
        [XmlSerializable]
        public bool UsesNativeCompilation
        {
            get { return usesNativeCompilation; }
            set { usesNativeCompilation = value; }
        }
    }
}
