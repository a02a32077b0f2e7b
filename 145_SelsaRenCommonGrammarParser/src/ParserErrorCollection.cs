/*
 * Gathers ParserError entries in a list and renders them as one report: the PARSEDSUCCESS resource
 * text when the list is empty, otherwise each error's ToString output followed by a newline, in
 * insertion order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.GrammarParser.Properties;

namespace SelsaRen.Common.GrammarParser
{
    internal class ParserErrorCollection : List<ParserError>
    {
        #region Overrides

        public override string ToString()
        {
            if (Count == 0)
            {
                return Resources.PARSEDSUCCESS;
            }

            StringBuilder stringBuilder = new StringBuilder(1024);

            foreach (ParserError parserError in this)
            {
                stringBuilder.Append(parserError);
                stringBuilder.Append(Environment.NewLine);
            }

            return stringBuilder.ToString();
        }

        #endregion
    }
}
