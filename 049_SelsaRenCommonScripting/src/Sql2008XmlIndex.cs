namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2008XmlIndex
    /// </summary>
    public class Sql2008XmlIndex : Sql2005XmlIndex
    {

        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        public Sql2008XmlIndex()
        {
        }

        #endregion Construction

        #region Property overrides

        #endregion Property overrides

        #region Method overrides

        #endregion Method overrides
    }
}
