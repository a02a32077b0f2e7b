/*
 * A stop word type for the 2014 model, with no members of its own.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014StopWord : Sql2012StopWord
    {
        public Sql2014StopWord() : base()
        {
            
        }
    }
}
