/*
 * A partition scheme type that adds only the ISql2014Object interface to its base.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014PartitionScheme : Sql2012PartitionScheme, ISql2014Object
    {
    }
}
