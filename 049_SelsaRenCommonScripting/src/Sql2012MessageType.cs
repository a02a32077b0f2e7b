namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2012MessageType
    /// </summary>
    public class Sql2012MessageType : Sql2008MessageType, ISql2012ServerScopedObject
    {
        #region Constructor

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012MessageType()
        {
        }

        #endregion Constructor

        #region Property overrides

        #endregion Property overrides

        #region Method overrides

        #endregion Method overrides
    }
}
