/*
 * Tags the 2014 service as a 2016 server-scoped object without adding members.
 */
using System.Xml.Serialization;
using SelsaRen.Common.Scripting.Types;


namespace SelsaRen.Common.Scripting
{
    public class Sql2016Service : Sql2014Service, ISql2016ServerScopedObject
    {
    }

}
