/*
 * A full-text stop list whose stop-word factory returns Sql2014StopWord objects for the 2014
 * model.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    public class Sql2014FullTextStopList : Sql2012FullTextStopList, ISql2014Object
    {
        internal override Sql2008StopWord CreateStopWord()
        {
            return new Sql2014StopWord();
        }
    }
}
