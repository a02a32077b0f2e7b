namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2012FileGroup
    /// </summary>
    public class Sql2012FileGroup : Sql2008FileGroup
    {
        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012FileGroup()
        {
        }
        #endregion Construction
    }
}
