namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents 2012 fulltext catalog
    /// </summary>
    public class Sql2012FulltextCatalog : Sql2008FulltextCatalog, ISql2012ServerScopedObject
    {
        #region Constructor

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012FulltextCatalog()
        {
        }

        #endregion Constructor

        #region Property overrides

        #endregion Property overrides

        #region Method overrides

        #endregion Method overrides
    }
}
