/*
 * Numeric compatibility levels; SqlAzure alone has a negative value, separate from the others.
 */
namespace SelsaRen.Common.GrammarParser
{
    public enum ParserCompatibilityLevel : int
    {
        Sql2014 = 120,
        Sql2016 = 130,
        Sql2017 = 140,
        Sql2018 = 150,
        SqlAzure = -110
    }
}
