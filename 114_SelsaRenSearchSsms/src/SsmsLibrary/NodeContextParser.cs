/*
 * Parses a context path such as Server[@Name='x']/Database[@Name='y'] into a list of NodeContext
 * entries, one per node name, each holding its bracketed @name='value' pairs. Parse resets a
 * shared cursor over m_sb, and ParseNode, ParseProperties and ParseProperty each read from that
 * cursor and leave it past what they consumed. Parsing stops at the first point where no node name
 * can be read.
 */
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Search.Ssms.SsmsLibrary
{
    class NodeContextParser
    {
        /// <summary>
        /// Input copy and cursor shared by every helper; Parse resets both, so one instance must
        /// not parse two strings at the same time.
        /// </summary>
        StringBuilder m_sb;
        int m_currentPosition;

        /// <summary>
        /// States of ParseProperty's scan: waiting for '@', reading the name up to '=', waiting for
        /// the opening quote, then inside the quoted value.
        /// </summary>
        enum PropertyParsingContext
        {
            None,
            PropertyName,
            PropertyNameDetected,
            PropertyValue
        }

        private bool EndOfLine
        {
            get
            {
                return m_currentPosition >= m_sb.Length;
            }
        }


        /// <summary>
        /// Each pass reads a node name, then either skips a following '/' or consumes a bracketed
        /// property list and an optional '/'. Any other character stays in place, so the next
        /// ParseNode reads nothing and the loop ends. An empty string returns an empty list.
        /// </summary>
        public List<NodeContext> Parse(string context)
        {
            List<NodeContext> nodes = new List<NodeContext>();
            m_sb = new StringBuilder(context);

            m_currentPosition = 0;
            string nodeName;

            while (ParseNode(out nodeName))
            {
                NodeContext nodeContext = new NodeContext(nodeName);
                nodes.Add(nodeContext);

                if (!this.EndOfLine)
                {
                    char c = m_sb[m_currentPosition];

                    // Explorer trees does not have /
                    switch (c)
                    {
                        case '/':
                            m_currentPosition++;
                            break;
                        case '[':
                            ParseProperties(nodeContext);
                            if (!this.EndOfLine)
                            {
                                // special case when navigating through the tree
                                if (m_sb[m_currentPosition] == '/')
                                    m_currentPosition++;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// Expects the cursor on '['. After each property the cursor sits on the character after
        /// its closing quote: ']' ends the list, and anything else is skipped as a separator. When
        /// ParseProperty finds nothing more, the loop ends with the cursor unchanged.
        /// </summary>
        private void ParseProperties(NodeContext node)
        {
            // [ character
            m_currentPosition++;

            string propertyName, propertyValue;
            while (ParseProperty(out propertyName, out propertyValue))
            {
                node.AddProperty(propertyName, propertyValue);
                if (!this.EndOfLine)
                {
                    char c = m_sb[m_currentPosition];
                    if (c == ']')
                    {
                        m_currentPosition++;
                        return;
                    }
                    else
                    {
                        // technically, this character should be ,
                        m_currentPosition++;
                    }
                }
            }
        }

        /// <summary>
        /// Scans forward from the cursor, skipping text before '@', and moves the cursor only once
        /// a value is complete; returns false if the input ends first.
        /// </summary>
        private bool ParseProperty(out string propertyName, out string propertyValue)
        {
            propertyName = null;
            propertyValue = null;
            int itemStart = 0;
            
            PropertyParsingContext context = PropertyParsingContext.None;
            bool validValue = false;

            for (int i = m_currentPosition; i < m_sb.Length; i++)
            {
                char c = m_sb[i];
                switch (context)
                {
                    case PropertyParsingContext.None:
                        if (c == '@')
                        {
                            context = PropertyParsingContext.PropertyName;
                            itemStart = i + 1;
                        }
                        break;
                    case PropertyParsingContext.PropertyName:
                        if (c == '=')
                        {
                            // copy value;
                            propertyName = m_sb.ToString(itemStart, i - itemStart);
                            context = PropertyParsingContext.PropertyNameDetected;
                        }
                        break;
                    case PropertyParsingContext.PropertyNameDetected:
                        if (c == '\'')
                        {
                            context = PropertyParsingContext.PropertyValue;
                            itemStart = i + 1;
                        }
                        break;
                    case PropertyParsingContext.PropertyValue:
                        // Each quote toggles validValue, so a doubled quote reopens the value: for
                        // @Name='a''b'] the toggles go true, false, true, and ']' arriving while
                        // true ends the value.
                        if (c == '\'')
                        {
                            // Wait for ' or , or ]
                            validValue = !validValue;
                        }
                        else if (validValue)
                        {
                            // The length excludes the closing quote, so in that example the raw
                            // text a''b becomes a'b and the cursor is left on ']'.
                            propertyValue = m_sb.ToString(itemStart, i - itemStart - 1);

                            // Un-escape the simple quote
                            propertyValue = propertyValue.Replace("''", "'");

                            m_currentPosition = i;
                            return true;
                        }
                        break;
                    default:
                        break;

                }
            }
            return false;

        }

        /// <summary>
        /// A node name is the longest run of letters and spaces at the cursor, so a digit, '[', '/'
        /// or any other character ends it; an empty run returns false, which stops Parse.
        /// </summary>
        private bool ParseNode(out string nodeName)
        {
            int startPosition = m_currentPosition;
            int endPosition = m_currentPosition;

            // EndOfLine moving over the string incrementing the end position.
            for (int i = m_currentPosition; i < m_sb.Length; i++)
            {
                char c = m_sb[i];
                if (char.IsLetter(c) || c == ' ')
                    endPosition++;
                else
                    break;
            }

            m_currentPosition = endPosition;

            if (endPosition > startPosition)
            {
                nodeName = m_sb.ToString(startPosition, endPosition - startPosition);
                return true;
            }
            else
            {
                nodeName = null;
                return false;
            }
        }
    }
}
