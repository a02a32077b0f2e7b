/*
 * Splits a path text such as A[@Name='x']/B into NodeContext items, one per name, each carrying
 * the @name='value' pairs from its brackets. Parse resets the buffer and cursor, then alternates
 * ParseNode with ParseProperties, which calls ParseProperty once per pair. All three share the
 * cursor m_currentPosition, so each starts where the previous one stopped, and one instance parses
 * one text at a time.
 */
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

        /// <summary>
        /// The list ends the first time ParseNode finds no letter or space at the cursor, such as a
        /// digit or symbol where a name should start; an empty string yields an empty list.
        /// </summary>
        public List<NodeContext> Parse(string context)
        {
            var result = new List<NodeContext>();
            m_sb = new StringBuilder(context);
            m_currentPosition = 0;
            string nmn;

            while (ParseNode(out nmn))
            {
                var node = new NodeContext(nmn);
                result.Add(node);
                if (EndOfLine == false)
                {
                    char current = m_sb[m_currentPosition];
                    if (current == '/')
                    {
                        m_currentPosition++;
                    }
                    else
                    {
                        if (current == '[')
                        {
                            ParseProperties(node);
                            if (EndOfLine == false && m_sb[m_currentPosition] == '/')
                            {
                                m_currentPosition++;
                            }
                        }
                    }
                }
            }
            return result;
        }

        enum PropertyParsingContext
        {
            None,
            PropertyName,
            PropertyNameDetected,
            PropertyValue
        }


        /// <summary>
        /// After each pair the cursor is on the character after the closing quote: ']' is consumed
        /// and ends the loop, and anything else, such as a space before the next @, is skipped.
        /// Without a complete pair the ']' stays unread.
        /// </summary>
        private void ParseProperties(NodeContext node)
        {
            m_currentPosition++;
            string propertyName;
            string propertyVal;

            while (ParseProperty(out propertyName, out propertyVal))
            {
                node.AddProperty(propertyName, propertyVal);
                if (EndOfLine == false)
                {
                    char current = m_sb[m_currentPosition];
                    if (current == ']')
                    {
                        m_currentPosition++;
                        break;
                    }
                    m_currentPosition++;
                }
            }
        }

        /// <summary>
        /// Quotes inside the value toggle valueOpen: in 'O''Brien' the inner pair sets and then
        /// clears it, so the scan goes on. Only a non-quote character read while it is set ends the
        /// value, and doubled quotes are then collapsed to one.
        /// </summary>
        private bool ParseProperty(out string propertyName, out string propertyValue)
        {
            propertyName = null;
            propertyValue = null;

            var ctx = PropertyParsingContext.None;
            int start = 0;
            bool valueOpen = false;

            for (int i = m_currentPosition; i < m_sb.Length; i++)
            {
                char chr = m_sb[i];
                switch (ctx)
                {
                    case PropertyParsingContext.None:
                        if (chr == '@')
                        {
                            ctx = PropertyParsingContext.PropertyName;
                            start = i + 1;
                        }
                        break;
                    case PropertyParsingContext.PropertyName:
                        if (chr == '=')
                        {
                            propertyName = m_sb.ToString(start, i - start);
                            ctx = PropertyParsingContext.PropertyNameDetected;
                        }
                        break;
                    case PropertyParsingContext.PropertyNameDetected:
                        if (chr == '\'')
                        {
                            ctx = PropertyParsingContext.PropertyValue;
                            start = i + 1;
                        }
                        break;
                    case PropertyParsingContext.PropertyValue:
                        if (chr == '\'')
                        {
                            valueOpen = !valueOpen;
                        }
                        else if (valueOpen)
                        {
                            // i - start - 1 leaves out the closing quote at i - 1; the cursor
                            // stays on the character after it.
                            propertyValue = m_sb.ToString(start, i - start - 1);
                            propertyValue = propertyValue.Replace("''", "'");
                            m_currentPosition = i;
                            return true;
                        }
                        break;
                }
            }
            // Also reached when the closing quote is the last character of the text, since nothing
            // follows it to end the value.
            return false;
        }

        /// <summary>
        /// Takes the longest run of letters and spaces at the cursor; digits, underscores and
        /// punctuation end it.
        /// </summary>
        private bool ParseNode(out string nodeName)
        {
            int start = m_currentPosition;
            int p = m_currentPosition;

            for (int i = m_currentPosition; i < m_sb.Length; i++)
            {
                char chr = m_sb[i];
                if (char.IsLetter(chr) == false && chr != ' ')
                {
                    break;
                }
                p++;
            }

            m_currentPosition = p;
            if (p > start)
            {
                nodeName = m_sb.ToString(start, p - start);
                return true;
            }

            nodeName = null;
            return false;
        }
    }
}
