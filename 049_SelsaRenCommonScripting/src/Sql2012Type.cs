namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents SQL Server 2012 type
    /// </summary>
    public class Sql2012Type : Sql2008Type, ISql2012Type
    {
        #region Construction
        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Type()
        {

        }
        #endregion Construction
    }
}
