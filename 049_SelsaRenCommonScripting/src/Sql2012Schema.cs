namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2012Schema
    /// </summary>
    public class Sql2012Schema : Sql2008Schema
    {
        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Schema()
        {
        }
        #endregion Construction
    }
}
