/*
 * Maps the 2008 table type's factory methods to SQL Server 2012 classes. Every column, index,
 * unique constraint, primary key, XML index, statistics object, partition and CDC record it builds
 * is therefore the 2012 variant.
 */
#region Using


#endregion

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents SQL Server 2012 TableTypeObject
    /// </summary>
    public class Sql2012TableTypeObject : Sql2008TableTypeObject
    {

        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012TableTypeObject()
        {
        }

        #endregion Construction

        #region Property overrides

        #endregion Property overrides

        #region Method overrides

        #endregion Method overrides
        /// <summary>
        /// Each override only changes the concrete type returned; the inherited callers of these
        /// factories are unchanged.
        /// </summary>
        internal override Sql2008CDCInformation CreateCdcInformation() => new Sql2012CdcInformation();
        internal override SqlColumn CreateColumn() => new Sql2012Column();
        internal override SqlIndex CreateIndex() => new Sql2012Index();
        internal override SqlUnique CreateUnique() => new Sql2012Unique();
        internal override SqlPrimaryKey CreatePrimaryKey() => new Sql2012PrimaryKey();
        internal override Sql2005XmlIndex CreateXmlIndex() => new Sql2012XmlIndex();
        internal override SqlStatistics CreateStatistics() => new Sql2012Statistics();
        /// <summary>
        /// Partitions created for this table type are Sql2012Partition instances.
        /// </summary>
        internal override Sql2008Partition CreatePartition() => new Sql2012Partition();
    }
}
