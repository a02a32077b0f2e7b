/*
 * An aggregate whose parameter factory returns Sql2014Parameter objects for the 2014 model.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Aggregate : Sql2012Aggregate, ISql2014AssemblyModule
    {
        internal override SqlParameter CreateParameter()
        {
            return new Sql2014Parameter();
        }
    }
}
