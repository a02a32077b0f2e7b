/*
 * A user type that adds only the ISql2014User interface to its base.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014User : Sql2012User, ISql2014User
    {
    }
}
