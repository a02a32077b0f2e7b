namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents symmetric key under Sql2012
    /// </summary>
    public class Sql2012SymmetricKey : Sql2008SymmetricKey, ISql2012ServerScopedObject
    {
        #region Construction

        /// <summary>
        /// Class constructor
        /// </summary>
        internal Sql2012SymmetricKey()
        {
        }
        #endregion Construction

        #region Properties

        #endregion Properties

        #region Methods

        #endregion Methods
    }
}
