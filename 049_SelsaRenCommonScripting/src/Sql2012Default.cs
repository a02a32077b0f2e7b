namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents 2012 user defined Default
    /// </summary>
    public class Sql2012Default : Sql2008Default, ISql2012ModuleObject
    {
        #region Constructor

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Default()
        {
        }

        #endregion Constructor
    }
}
