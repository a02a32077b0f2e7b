/*
 * Adds the SQL Server 2012 aggregate, which keeps all 2008 aggregate behaviour except the
 * parameter factory.
 */
namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents 2012 Aggregate
    /// </summary>
    public class Sql2012Aggregate : Sql2008Aggregate, ISql2012AssemblyModule
    {

        #region Constructor

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Aggregate()
        {
        }

        #endregion Constructor

        #region Property overrides

        #endregion Property overrides
        /// <summary>
        /// Parameters created for this aggregate are Sql2012Parameter instances.
        /// </summary>
        internal override SqlParameter CreateParameter() => new Sql2012Parameter();

        #region Method overrides

        #endregion Method overrides
    }
}
