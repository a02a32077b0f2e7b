/*
 * An asymmetric key type that adds only the 2014 object interfaces to its base.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014AsymmetricKey : Sql2012AsymmetricKey, ISql2014ServerScopedObject, ISql2014Object
    {
        
    }
}
