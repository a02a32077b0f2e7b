/*
 * Extends the 2014 function so that the base class, through the overridden factory methods, builds
 * 2016 parameters, columns and order columns. The constructor gives the return parameter the same
 * 2016 type.
 */
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
    public class Sql2016Function : Sql2014Function, ISql2016ModuleObject
    {
        internal Sql2016Function()
        {
            ReturnParameter = new Sql2016Parameter();
        }

        internal override Sql2008OrderColumn CreateOrderColumn()
        {
            return new Sql2016OrderColumn();
        }

        internal override SqlColumn CreateColumn()
        {
            return new Sql2016Column();
        }

        internal override SqlParameter CreateParameter()
        {
            return new Sql2016Parameter();
        }

        /// <summary>
        /// Explicit interface member that returns the same Columns collection.
        /// </summary>
        ColumnsCollection ISecuredObject.Columns
        {
            get { return Columns; }
        }
    }
}
