/*
 * Pairs one SQL batch's text with a line number, as produced by SplitScriptByGo and consumed by
 * ExecuteScript.
 */
using System;

namespace SelsaRen.Common.Db
{
    public class SqlStatement
    {
        public SqlStatement()
        {
            Line = 0;
            Statement = String.Empty;
        }

        public SqlStatement(int line, string statement)
        {
            Line = line;
            Statement = statement;
        }

        public int Line { get; set; }
        public string Statement { get; set; }
    }
}
