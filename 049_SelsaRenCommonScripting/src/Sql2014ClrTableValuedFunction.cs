/*
 * A CLR table-valued function for the 2014 model. Its return parameter, its parameters, its order
 * columns and its result columns are all created as 2014 types through the overrides below.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014ClrTableValuedFunction : Sql2012ClrTableValuedFunction, ISql2014AssemblyModule
    {
        internal Sql2014ClrTableValuedFunction():base()
        {
            // This is assigned after base() runs, so it replaces any return parameter the base
            // constructor set.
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

        internal override SqlColumn CreateColumn()
        {
            return new Sql2014Column();
        }

        
    }
}
