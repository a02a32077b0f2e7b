/*
 * A captured column type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014CapturedColumn : Sql2012CapturedColumn
    {
        public Sql2014CapturedColumn():base()
        {
           
        }
    }
}
