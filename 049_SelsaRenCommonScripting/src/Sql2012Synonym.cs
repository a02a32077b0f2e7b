namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents SQL Server 2012 synonym
    /// </summary>
    public class Sql2012Synonym : Sql2008Synonym, ISql2012SchemaScopedObject
    {

        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Synonym()
        {

        }
        #endregion Construction
    }
}
