namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents SQL Server 2012 rule
    /// </summary>
    public class Sql2012Rule : Sql2008Rule, ISql2012ModuleObject
    {
        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Rule()
        {
        }
        #endregion Construction
    }
}
