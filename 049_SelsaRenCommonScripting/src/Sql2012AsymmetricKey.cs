namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents 2012 Asymmetric Key
    /// </summary>
    public class Sql2012AsymmetricKey : Sql2008AsymmetricKey, ISql2012ServerScopedObject
    {

        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012AsymmetricKey()
        {
        }

        #endregion Construction

        #region Properties

        #endregion Properties

        #region Methods

        #endregion Methods
    }
}
