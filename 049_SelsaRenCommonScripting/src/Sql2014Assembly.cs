/*
 * An assembly for the 2014 model whose assembly-file factory override returns Sql2014AssemblyFile
 * instances.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Assembly : Sql2012Assembly, ISql2014ServerScopedObject, ISql2014Object
    {
        internal override Sql2005AssemblyFile CreateAssemblyFile()
        {
            return new Sql2014AssemblyFile();
        }
    }
}
