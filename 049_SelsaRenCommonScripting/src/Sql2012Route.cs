namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents route under Sql2012
    /// </summary>
    public class Sql2012Route : Sql2008Route, ISql2012ServerScopedObject
    {
        #region Construction

        /// <summary>
        /// Class constructor
        /// </summary>
        internal Sql2012Route()
        {
        }
        #endregion Construction

        #region Properties

        #endregion Properties

        #region Methods

        #endregion Methods
    }
}
