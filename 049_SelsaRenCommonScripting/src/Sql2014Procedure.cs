using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents Procedure for Microsoft SQL Server 7,2000,2005,2008,2012 and 2014.
    /// All properties which are XmlSerializable represents configuration for Procedure.
    /// Methods can be used to get an script of an Procedure.
    /// </summary>
    public class Sql2014Procedure : Sql2012Procedure, ISql2014ModuleObject
    {
        /// <summary>
        /// Set as given with no checks. The attribute puts it in the procedure's serialized
        /// configuration.
        /// </summary>
        private bool usesNativeCompilation;

        /// <summary>
        /// Parameters loaded through the base class are built as the 2014 type.
        /// </summary>
        internal override SqlParameter CreateParameter()
        {
            return new Sql2014Parameter();
        }

        /// <summary>
        /// Stored procedure will be natively compiled
        /// </summary>
        [XmlSerializable]
        public bool UsesNativeCompilation
        {
            get { return usesNativeCompilation; }
            set { usesNativeCompilation = value; }
        }
    }
}
