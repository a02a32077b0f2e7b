/*
 * A mutable bag of parser state: collected tags, the unquoted-tag and comment flags, the current
 * line and the line count. The constructor sets nothing, so Tags starts null.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.DataScriptLoader
{
    //Class that wraps parser-helpers and their state
    public class SQLParserHelpersState
    {
        //NOTE: accessible directly
        public List<string> Tags { get; set; }
        public bool IsUnquotedTag { get; set; }

        public bool IsInComment { get; set; }
        public bool IsInCommentMulti { get; set; }

        public string Line { get; set; }
        public int LineCount { get; set; }

        public SQLParserHelpersState()
        {

        }
    }
}
