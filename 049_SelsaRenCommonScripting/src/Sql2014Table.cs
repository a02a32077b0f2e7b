using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents Table for Microsoft SQL Server 7,2000,2005,2008,2012 and 2014.
    /// All properties which are XmlSerializable represents configuration for Table.
    /// Methods can be used to get an script of an Table.
    /// </summary>
    public class Sql2014Table : Sql2012Table, ISql2014SchemaScopedObject, ISql2014Object
    {
        private bool isMemoryOptimized;
        /// <summary>
        /// Any string is accepted, including null; SCHEMA_AND_DATA and SCHEMA_ONLY are not enforced
        /// here.
        /// </summary>
        private string durability;

        /// <summary>
        /// Is table has memory optimized feature turned on.
        /// </summary>
        [XmlSerializable]
        public bool IsMemoryOptimized
        {
            get { return isMemoryOptimized; }
            set { isMemoryOptimized = value; }
        }

        /// <summary>
        /// Use to specify type of durability to ensure transactional atomicity and durability. Valid values are SCHEMA_AND_DATA and SCHEMA_ONLY
        /// </summary>
        [XmlSerializable]
        public string Durability
        {
            get { return durability; }
            set { durability = value; }
        }

        /// <summary>
        /// Each factory returns the 2014 variant so that base-table loading builds version-specific
        /// children. A child kind without an override here is built as the base type.
        /// </summary>
        internal override Sql2008CDCInformation CreateCdcInformation()
        {
            return new Sql2014CdcInformation();
        }

        internal override SqlColumn CreateColumn()
        {
            return new Sql2014Column();
        }

        internal override SqlIndex CreateIndex()
        {
            return new Sql2014Index();
        }

        internal override SqlUnique CreateUnique()
        {
            return new Sql2014Unique();
        }

        internal override SqlPrimaryKey CreatePrimaryKey()
        {
            return new Sql2014PrimaryKey();
        }

        internal override Sql2005XmlIndex CreateXmlIndex()
        {
            return new Sql2014XmlIndex();
        }

        internal override SqlStatistics CreateStatistics()
        {
            return new Sql2014Statistics();
        }

        internal override Sql2008Partition CreatePartition()
        {
            return new Sql2014Partition();
        }
    }
}
