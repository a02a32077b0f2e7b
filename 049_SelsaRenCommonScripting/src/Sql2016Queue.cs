/*
 * Reuses the 2014 queue, with its factory creating 2016 filegroup objects.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016Queue : Sql2014Queue, ISql2016SchemaScopedObject
    {
        internal override Sql2005FileGroup CreateFileGroup()
        {
            return new Sql2016FileGroup();
        }
    }
}
