/*
 * Specializes the 2008 function for SQL Server 2012 by swapping in 2012 factories for order
 * columns, columns and parameters, and a 2012 return parameter.
 */
namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2012Function
    /// </summary>
    public class Sql2012Function : Sql2008Function, ISql2012ModuleObject
    {
        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Function()
        {
            // Runs after the base constructor, so it replaces whatever return parameter the base
            // assigned.
            ReturnParameter = new Sql2012Parameter();
        }

        #endregion Construction

        internal override Sql2008OrderColumn CreateOrderColumn() => new Sql2012OrderColumn();
        internal override SqlColumn CreateColumn() => new Sql2012Column();
        internal override SqlParameter CreateParameter() => new Sql2012Parameter();

        /// <summary>
        /// Explicit interface implementation that exposes the inherited Columns through
        /// ISecuredObject.
        /// </summary>
        ColumnsCollection ISecuredObject.Columns => Columns;
    }
}
