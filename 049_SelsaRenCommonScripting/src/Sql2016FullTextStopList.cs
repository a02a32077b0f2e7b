/*
 * Reuses the 2014 stop list but has its factory create 2016 stop words.
 */
namespace SelsaRen.Common.Scripting
{
    public class Sql2016FullTextStopList : Sql2014FullTextStopList, ISql2016Object
    {
        internal override Sql2008StopWord CreateStopWord()
        {
            return new Sql2016StopWord();
        }
    }
}
