namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2012 Partition Scheme
    /// </summary>
    public class Sql2012PartitionScheme : Sql2008PartitionScheme
    {
        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012PartitionScheme()
        {
        }

        #endregion Construction
    }
}
