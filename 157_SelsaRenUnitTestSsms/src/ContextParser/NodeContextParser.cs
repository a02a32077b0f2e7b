/*
 * Splits a context path made by NodeContextBuilder back into a list of NodeContext objects, one
 * per segment, and adds each segment's bracketed @name='value' pairs as properties. Parse loads
 * the text into a static buffer and resets a static cursor. It then calls ParseNode, and when a
 * bracket follows the name it calls ParseProperties, which calls ParseProperty over and over.
 * Every helper reads and moves that shared cursor, so the helpers only work inside a Parse call.
 * Parsing stops at the end of the text or at the first character that cannot begin a node name.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.UnitTest.Ssms.ContextParser
{
    internal static class NodeContextParser
    {
        public const char CONTEXT_SPLITTER = '/';
        internal const char PROPERTIES_START = '[';
        internal const char PROPERTIES_END = ']';
        internal const char PROPERTY_NAME_PREFIX = '@';
        internal const char PROPERTY_VALUE_SPLITTER = '=';

        /// <summary>
        /// The buffer and cursor are shared by all the helpers, and each Parse call replaces both.
        /// </summary>
        private static StringBuilder m_sb;
        private static int m_currentPosition;

        private static bool EndOfLine => m_currentPosition >= m_sb.Length;

        public static List<NodeContext> Parse(string context)
        {
            var nodeContexts = new List<NodeContext>();

            m_sb = new StringBuilder(context);
            m_currentPosition = 0;

            string nodeName;

            // ParseNode returns false when there are no letters or spaces at the cursor, and that
            // ends the loop. If the character after a node is neither the splitter nor a bracket,
            // the cursor stays where it is, so the next ParseNode fails and parsing stops.
            while (ParseNode(out nodeName))
            {
                var node = new NodeContext(nodeName);
                nodeContexts.Add(node);

                if (!EndOfLine)
                {
                    switch (m_sb[m_currentPosition])
                    {
                        case CONTEXT_SPLITTER:
                            m_currentPosition++;
                            break;
                        case PROPERTIES_START:
                            ParseProperties(node);

                            // After the closing bracket, a splitter is consumed so that the next
                            // ParseNode starts on the letters of the next segment.
                            if (!EndOfLine && m_sb[m_currentPosition] == CONTEXT_SPLITTER)
                                m_currentPosition++;
                            break;
                    }
                }
            }

            return nodeContexts;
        }

        private static void ParseProperties(NodeContext node)
        {
            // Steps past the opening bracket.
            m_currentPosition++;

            string propertyName;
            string propertyValue;

            while (ParseProperty(out propertyName, out propertyValue))
            {
                node.AddProperty(propertyName, propertyValue);

                // ParseProperty leaves the cursor on the first character after the closing quote.
                // A ']' ends the list. Any other character, such as the space before 'and', is
                // skipped one step, and the next ParseProperty passes over the rest of 'and' while
                // it searches for '@'.
                if (!EndOfLine)
                {
                    if (m_sb[m_currentPosition] == PROPERTIES_END)
                    {
                        m_currentPosition++;
                        break;
                    }
                    // skip AND between properties
                    m_currentPosition++;
                }
            }
        }

        /// <summary>
        /// A state machine that scans forward from the cursor: '@' starts the name, '=' ends it and
        /// a quote opens the value. It returns false, with the cursor unchanged, if the text ends
        /// before a value is finished, including when the closing quote is the last character.
        /// </summary>
        private static bool ParseProperty(out string propertyName, out string propertyValue)
        {
            propertyName = null;
            propertyValue = null;

            var parsingContext = PropertyParsingContext.None;

            int nameStart = 0;
            bool isQuoteStarted = false;

            for (int i = m_currentPosition; i < m_sb.Length; i++)
            {
                var ch = m_sb[i];

                switch (parsingContext)
                {
                    case PropertyParsingContext.None:
                        if (ch == PROPERTY_NAME_PREFIX)
                        {
                            parsingContext = PropertyParsingContext.PropertyName;
                            nameStart = i + 1;
                        }
                        break;
                    case PropertyParsingContext.PropertyName:
                        if (ch == PROPERTY_VALUE_SPLITTER)
                        {
                            propertyName = m_sb.ToString(nameStart, i - nameStart);
                            parsingContext = PropertyParsingContext.PropertyNameDetected;
                        }
                        break;
                    case PropertyParsingContext.PropertyNameDetected:
                        if (ch == '\'')
                        {
                            parsingContext = PropertyParsingContext.PropertyValue;
                            nameStart = i + 1;
                        }
                        break;
                    case PropertyParsingContext.PropertyValue:
                        // Each quote inside the value flips isQuoteStarted, so a doubled quote
                        // flips it twice, and the value ends at the first other character that
                        // comes after an odd run of quotes. Take 'a''b']: the flag goes on, off
                        // and on, then ']' ends the value. The substring a''b leaves out the
                        // closing quote and becomes a'b.
                        if (ch == '\'')
                        {
                            isQuoteStarted = !isQuoteStarted;
                        }
                        else if(isQuoteStarted)
                        {
                            propertyValue = m_sb.ToString(nameStart, i - nameStart - 1);
                            propertyValue = propertyValue.Replace("''", "'");
                            // The cursor is left on the ending character rather than past it, so
                            // ParseProperties can test whether it is ']'.
                            m_currentPosition = i;
                            return true;
                        }
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads a run of letters and spaces from the cursor as the node name and moves the cursor
        /// to the end of the run. A digit, a punctuation mark or the end of the text stops the run,
        /// and an empty run returns false.
        /// </summary>
        private static bool ParseNode(out string nodeName)
        {
            int start = m_currentPosition;
            int end = m_currentPosition;

            // go through string until next opening tag
            for (int i = m_currentPosition; i < m_sb.Length; i++)
            {
                var ch = m_sb[i];

                // Arguments definitions can go after Name element (e.g. Server or whitespace inside of name)
                if (!char.IsLetter(ch) && ch != ' ')
                    break;

                end++;
            }

            m_currentPosition = end;

            if (end > start)
            {
                nodeName = m_sb.ToString(start, end - start);
                return true;
            }

            nodeName = null;
            return false;
        }

        private enum PropertyParsingContext
        {
            None,
            PropertyName,
            PropertyNameDetected,
            PropertyValue
        }
    }
}
