namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class, that encapsulates SqlUnique in MsSQL database
    /// </summary>
    public class Sql2012Unique : Sql2008Unique
    {
        #region ISqlIndexedConstraint members

        /// <summary>
        /// indicate whether used auto grid option for backup
        /// </summary>
        public bool UsedAutoGrid
        {
            // This is always false for this constraint type.
            get { return false;}
        }
        #endregion

        /// <summary>
        /// Overrided CreatePartition
        /// </summary>
        /// <returns></returns>
        internal override Sql2008Partition CreatePartition()
        {
            return new Sql2012Partition();
        }

        /// <summary>
        /// Overrided CreateIndexColumn
        /// </summary>
        /// <returns></returns>
        internal override SqlIndexColumn CreateIndexColumn()
        {
            return new Sql2012IndexColumn();
        }
	}
}
