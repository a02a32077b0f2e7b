/*
 * A CLR function whose return parameter, parameters and order columns are all created as 2014
 * types.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014ClrFunction : Sql2012ClrFunction, ISql2014AssemblyModule
    {
        internal Sql2014ClrFunction():base()
        {
            // This runs after base(), so this 2014 parameter replaces any return parameter the
            // base constructor assigned.
            ReturnParameter = new Sql2014Parameter();
        }
        internal override SqlParameter CreateParameter()
        {
            return new Sql2014Parameter();
        }

        internal override Sql2008OrderColumn CreateOrderColumn()
        {
            return new Sql2014OrderColumn();
        }
    }
}
