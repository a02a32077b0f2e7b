/*
 * A role type that adds only the ISql2014Role interface to its base.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Role : Sql2012Role, ISql2014Role
    {
    }
}
