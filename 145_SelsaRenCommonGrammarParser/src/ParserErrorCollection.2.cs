/*
 * Collects parser errors and renders them as text, one error per line, or returns a resource
 * success message when the list is empty.
 */
using SelsaRen.Common.GrammarParser.Properties;
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.GrammarParser
{
	internal class ParserErrorCollection : List<ParserError>
	{
		public override string ToString()
		{
			if (Count == 0)
			{
				return Resources.PARSEDSUCCESS;
			}

			StringBuilder builder = new StringBuilder(1024);
			foreach (ParserError item in this)
			{
				builder.Append(item);
				builder.Append(Environment.NewLine);
			}
			return builder.ToString();
		}
	}
}
