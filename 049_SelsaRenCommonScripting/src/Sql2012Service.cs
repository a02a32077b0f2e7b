namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents service under Sql2012
    /// </summary>
    public class Sql2012Service : Sql2008Service, ISql2012ServerScopedObject
    {
        #region Construction

        /// <summary>
        /// Class constructor
        /// </summary>
        internal Sql2012Service()
        {
        }
        #endregion Construction

        #region Properties

        #endregion Properties

        #region Methods

        #endregion Methods
    }
}
