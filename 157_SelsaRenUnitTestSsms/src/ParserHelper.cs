using System.Text.RegularExpressions;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Ssms
{
    /// <summary>
    /// Reads the test class or test named by the text highlighted in a query window: "class", "class.test",
    /// with or without brackets or quotes, or the argument of a "tSQLt.Run" call
    /// </summary>
    internal static class ParserHelper
    {
        private static readonly Regex s_runArgument = new Regex(@"tSQLt\s*\.\s*Run\s+N?'(?<name>(?:[^']|'')*)'", RegexOptions.IgnoreCase);
        private static readonly Regex s_namePart = new Regex(@"\[(?<part>(?:[^\]]|\]\])+)\]|""(?<part>(?:[^""]|"""")+)""|(?<part>[^.\s\[\]""']+)");

        public static IObject ParseObject(DatabaseObject database, string text)
        {
            if (database == null || string.IsNullOrWhiteSpace(text))
                return null;

            text = text.Trim();
            Match run = s_runArgument.Match(text);
            if (run.Success)
                text = run.Groups["name"].Value.Replace("''", "'");
            else
                text = text.Trim('\'', ';');

            var parts = new System.Collections.Generic.List<string>();
            foreach (Match m in s_namePart.Matches(text))
                parts.Add(m.Groups["part"].Value.Replace("]]", "]").Replace("\"\"", "\""));

            switch (parts.Count)
            {
                case 1:
                    return new TestClassObject(database, parts[0]);
                case 2:
                    return new TestObject(new TestClassObject(database, parts[0]), parts[1]);
                default:
                    return null;
            }
        }
    }
}
