namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents contract under Sql2012
    /// </summary>
    public class Sql2012Contract : Sql2008Contract, ISql2012ServerScopedObject
    {
        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Contract()
        {
        }
        #endregion Construction

        #region Properties

        #endregion Properties

        #region Methods

        #endregion Methods
    }
}
