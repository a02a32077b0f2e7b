#region Using


#endregion

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents 2012 trigger defined in database
    /// </summary>
    public class Sql2012Trigger : Sql2008Trigger, ISql2012ModuleObject
    {

        #region Constructor

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Trigger()
        {
        }

        #endregion Constructor
    }
}
