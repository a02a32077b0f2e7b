/*
 * A permission type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014Permission : Sql2012Permission
    {
        public Sql2014Permission() : base()
        {
        }
    }
}
