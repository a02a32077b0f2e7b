/*
 * Splits a slash-separated path such as Server[@Name='a']/Database[@Name='b'] into a list of
 * NodeContext objects, one per segment. Parse drives the loop: ParseNode reads each segment name,
 * and when a '[' follows, ParseProperties calls ParseProperty repeatedly to add @name='value'
 * pairs to the current node. All of these methods share the buffer and the cursor, and each
 * advances the cursor past what it consumed. Parsing stops quietly at the first character that
 * fits none of these forms.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.SourceControl.Ssms.ContextParser
{
    internal class NodeContextParser
    {
        private StringBuilder m_sb;
        private int m_currentPosition;

        private bool EndOfLine
        {
            get
            {
                return m_currentPosition >= m_sb.Length;
            }
        }

        public List<NodeContext> Parse(String context)
        {
            List<NodeContext> nodes = new List<NodeContext>();

            m_sb = new StringBuilder(context);
            m_currentPosition = 0;

            String nodeName;
            while (ParseNode(out nodeName))
            {
                NodeContext currentNode = new NodeContext(nodeName);
                nodes.Add(currentNode);

                // The cursor now sits on the first character after the name. A '/' starts the next
                // segment and a '[' opens a property list. Any other character makes the next
                // ParseNode read nothing, which ends the loop.
                if (EndOfLine == false)
                {
                    char currentSign = m_sb[m_currentPosition];
                    if (currentSign == '/')
                    {
                        m_currentPosition++;
                    }
                    else if (currentSign == '[')
                    {
                        ParseProperties(currentNode);
                        // After the closing ']', only a '/' continues the path; otherwise
                        // ParseNode finds no name at the cursor and the loop stops.
                        if (!(EndOfLine == false && m_sb[m_currentPosition] == '/'))
                            continue;
                        m_currentPosition++;
                    }
                }
            }
            return nodes;
        }
        
        private void ParseProperties(NodeContext node)
        {
            // Skips the opening '['.
            m_currentPosition++;

            string propertyName;
            string propertyValue;

            while (ParseProperty(out propertyName, out propertyValue))
            {
                node.AddProperty(propertyName, propertyValue);
                // ParseProperty leaves the cursor just after the closing quote. A ']' ends the
                // list; any other character, such as the space before "and", is skipped and the
                // next '@' is sought.
                if (EndOfLine == false)
                {
                    char currentSign = m_sb[m_currentPosition];
                    if (currentSign == ']')
                    {
                        m_currentPosition++;
                        break;
                    }
                    m_currentPosition++;
                }
                else
                {
                    break;
                }
            }
        }

        private enum PropertyParsingContext
        {
            None, PropertyName, PropertyNameDetected, PropertyValue
        }

        /// <summary>
        /// Scans through four states: skip to '@', take the name up to '=', skip to the opening
        /// quote, then read the value. Any text between properties is ignored. Returns false, with
        /// the cursor unmoved, if the text ends before a value is finished.
        /// </summary>
        private bool ParseProperty (out string propertyName, out string propertyValue)
        {
            propertyName = null;
            propertyValue = null;
            PropertyParsingContext parsingContext = PropertyParsingContext.None;
            int startIndex = 0;
            bool inQuotation = false;
            for (int i = m_currentPosition; i < m_sb.Length; i++)
            {
                char currentSign = m_sb[i];

                switch (parsingContext)
                {
                    case PropertyParsingContext.None:
                        {
                            if (currentSign == '@')
                            {
                                parsingContext = PropertyParsingContext.PropertyName;
                                startIndex = i + 1;
                            }
                            break;
                        }
                    case PropertyParsingContext.PropertyName:
                        {
                            if (currentSign == '=')
                            {
                                propertyName = m_sb.ToString(startIndex, i - startIndex);
                                parsingContext = PropertyParsingContext.PropertyNameDetected;
                            }
                            break;
                        }
                    case PropertyParsingContext.PropertyNameDetected:
                        {
                            if (currentSign == '\'')
                            {
                                parsingContext = PropertyParsingContext.PropertyValue;
                                startIndex = i + 1;
                            }
                            break;
                        }
                    case PropertyParsingContext.PropertyValue:
                        {
                            // A quote toggles inQuotation, so a doubled quote leaves it off. For
                            // 'a''b'] the toggles go on, off, on, and then ']' ends the value as
                            // a''b, which is unescaped to a'b. Because the end is detected on the
                            // following character, a closing quote at the very end of the string
                            // yields no value.
                            if (currentSign == '\'')
                            {
                                inQuotation = !inQuotation;
                            }
                            else if (inQuotation)
                            {
                                // The length stops before the closing quote at i - 1.
                                propertyValue = m_sb.ToString(startIndex, i - startIndex - 1);
                                propertyValue = propertyValue.Replace("''", "'");
                                m_currentPosition = i;
                                return true;
                            }
                            break;
                        }
                }
            }
            return false;
        }

        private bool ParseNode(out string nodeName)
        {
            int startIndex = m_currentPosition;
            int endIndex = m_currentPosition;

            for (int i = m_currentPosition; i < m_sb.Length; i++)
            {
                char currentSign = m_sb[i];

                // Names may contain only letters and spaces; digits, underscores and punctuation
                // end the name.
                if (!Char.IsLetter(currentSign) && currentSign != ' ')
                {
                    break;
                }
                endIndex++;
            }
            m_currentPosition = endIndex;

            // If no characters were read, the cursor is on a character that cannot start a
            // segment, and Parse stops.
            if (endIndex > startIndex)
            {
                nodeName = m_sb.ToString(startIndex, endIndex - startIndex);
                return true;
            }
            nodeName = null;
            return false;
        }
    }
}
