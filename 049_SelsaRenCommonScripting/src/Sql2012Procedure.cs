namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2012Procedure
    /// </summary>
    public class Sql2012Procedure : Sql2008Procedure, ISql2012ModuleObject
    {
        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Procedure()
        {
        }

        #endregion Construction

        /// <summary>
        /// Parameters of this procedure are created as 2012 parameters, so they script under the
        /// 2012 rules.
        /// </summary>
        internal override SqlParameter CreateParameter() => new Sql2012Parameter();
    }
}
