namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Represesnts the sql2012 specific primary key
	/// </summary>
    public class Sql2012PrimaryKey : Sql2008PrimaryKey
	{
        #region ISqlIndexedConstraint members
        
        /// <summary>
        /// indicate whether used auto grid option for backup
        /// </summary>
        public bool UsedAutoGrid
        {
            // This is always false for this key type.
            get { return false; }
        }
        #endregion
		/// <summary>
		/// Overrided CreatePartition
		/// </summary>
		/// <returns></returns>
		internal override Sql2008Partition CreatePartition()
		{
			// This returns a Sql2008Partition, whereas Sql2012Unique and Sql2012Table return
			// Sql2012Partition.
			return new Sql2008Partition();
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
