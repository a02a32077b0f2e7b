/*
 * A schema type that adds only the ISql2014Object interface to its base.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Schema : Sql2012Schema, ISql2014Object
    {
    }
}
