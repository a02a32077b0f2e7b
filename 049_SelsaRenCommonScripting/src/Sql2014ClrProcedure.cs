/*
 * A CLR procedure for the 2014 model whose parameter factory returns Sql2014Parameter objects.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014ClrProcedure : Sql2012ClrProcedure, ISql2014AssemblyModule
    {
        internal override SqlParameter CreateParameter()
        {
            return new Sql2014Parameter();
        }
    }
}
