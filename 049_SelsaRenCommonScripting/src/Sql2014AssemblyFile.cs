/*
 * A 2014 assembly file that only code in this assembly can construct, through its internal
 * constructor.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014AssemblyFile : Sql2012AssemblyFile
    {
        internal Sql2014AssemblyFile()
            : base()
        {
        }
    }
}
