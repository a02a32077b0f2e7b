namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents certificate under Sql2012
    /// </summary>
    public class Sql2012Certificate : Sql2008Certificate, ISql2012ServerScopedObject
    {
        #region Construction

        /// <summary>
        /// Class constructor
        /// </summary>
        public Sql2012Certificate()
        {
        }
        #endregion Construction

        #region Properties

        #endregion Properties

        #region Methods

        #endregion Methods
    }
}
