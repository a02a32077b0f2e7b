namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents credential under Sql2012
    /// </summary>
    public class Sql2012Credential : Sql2008Credential, ISql2012ServerScopedObject
    {
        #region Construction

        /// <summary>
        /// Class constructor
        /// </summary>
        public Sql2012Credential()
        {
        }
        #endregion Construction

        #region Properties

        #endregion Properties

        #region Methods

        #endregion Methods
    }
}
