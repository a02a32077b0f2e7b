namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents remote service bindings under Sql2012
    /// </summary>
    public class Sql2012RemoteServiceBinding : Sql2008RemoteServiceBinding, ISql2012ServerScopedObject
    {
        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012RemoteServiceBinding()
        {
        }
        #endregion Construction

        #region Properties

        #endregion Properties

        #region Methods

        #endregion Methods
    }
}
