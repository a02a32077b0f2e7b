/*
 * Mutable parser state holding comment flags, the current line, a line count and tags. Tags stays
 * null until assigned.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.DataScriptLoader
{
	public class SQLParserHelpersState
	{
		public bool IsInComment { get; set; }

		public bool IsInCommentMulti { get; set; }

		public bool IsUnquotedTag { get; set; }

		public string Line { get; set; }

		public int LineCount { get; set; }

		public List<string> Tags { get; set; }
	}
}
