/*
 * Compares an old and a new text to find one changed span: the characters removed from the first
 * and those inserted into the second. It scans a common prefix from the front and a common suffix
 * from the back. ProcessText first splits each text into a LineCollection of line start and end
 * offsets by feeding every character through Location.ProcessSymbol. GetLocation later uses that
 * table to turn character offsets into position, line and column. When prefix and suffix overlap,
 * CalculateModifiedTextSize and CalculateModifiedTextLocation measure both candidate spans and map
 * the larger onto the other text, with CorrectPositions clamping offsets. A begin location with
 * Position -1 means that side has no span.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal static class ScriptChangeTracking
    {
        /// <summary>
        /// Compare two strings and calculate positions where they have common and delete and insert parts.
        /// </summary>
        /// <param name="baseText">Original string.</param>
        /// <param name="newText">Modified string.</param>
        /// <param name="deletedBeginLocation">Return Begin location of deleted symbols from original string.</param>
        /// <param name="deletedEndLocation">Return End location of deleted symbols from original string.</param>
        /// <param name="insertedBeginLocation">Return Begin location of inserted symbols from modified string.</param>
        /// <param name="insertedEndLocation">Return End location of inserted symbols from modified string.</param>
        /// <returns>True if compared string are equals. Return false in opposite case.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Complexity is in acceptable limit.")]
        public static bool CompareStrings(string baseText, string newText,
                                          out Location deletedBeginLocation, out Location deletedEndLocation,
                                          out Location insertedBeginLocation, out Location insertedEndLocation)
        {
            // Position and column start at -1 so that after the first ProcessSymbol the finder
            // sits on index 0, column 0. The begin outputs start at Position -1, meaning "nothing
            // removed" or "nothing inserted" until a scan sets them.
            var locationFinder = new Location(-1, 0, -1);
            deletedBeginLocation = new Location(-1, 0, 0);
            deletedEndLocation = new Location(0, 0, 0);
            insertedBeginLocation = new Location(-1, 0, 0);
            insertedEndLocation = new Location(0, 0, 0);

            // Two empty or null texts count as equal, and every output keeps its initial value.
            if (string.IsNullOrEmpty(baseText) && string.IsNullOrEmpty(newText))
            {
                return true;
            }

            var baseTextLineCollection = new LineCollection();
            var newTextLineCollection = new LineCollection();

            ProcessText(baseText ?? string.Empty, baseTextLineCollection);
            ProcessText(newText ?? string.Empty, newTextLineCollection);

            // With no original text, the whole new text is the inserted span and the deleted begin
            // stays at -1.
            if (string.IsNullOrEmpty(baseText))
            {
                insertedBeginLocation = new Location(0, 0, 0);
                var item = newTextLineCollection.Collection[newTextLineCollection.Collection.Count - 1];
                // The last line's PositionEnd is the text length, so the column is the offset of
                // the last character in its line; for "ab" the end is (1, 0, 1).
                insertedEndLocation = new Location(newText.Length - 1, item.Line, item.PositionEnd - item.PositionStart - 1);

                return false;
            }
            if (string.IsNullOrEmpty(newText))
            {
                deletedBeginLocation = new Location(0, 0, 0);
                var item = baseTextLineCollection.Collection[baseTextLineCollection.Collection.Count - 1];
                deletedEndLocation = new Location(baseText.Length - 1, item.Line, item.PositionEnd - item.PositionStart - 1);
                return false;
            }

            int minTextLength = Math.Min(baseText.Length, newText.Length);

            int modifiedTextEnd = -1;
            int modifiedNewTextEnd = -1;
            int modifiedBegin = 0;
            char previousChar = '\0';

            // Common prefix scan. The finder follows newText, which matches baseText here, so line
            // breaks update its line and column through ProcessSymbol.
            while (modifiedBegin < minTextLength)
            {
                if (baseText[modifiedBegin] != newText[modifiedBegin])
                {
                    // The first characters already differ, so the finder never moved off (-1, 0,
                    // -1) and is replaced by the text start.
                    if (modifiedBegin == 0)
                    {
                        locationFinder = new Location(0, 0, 0);
                    }

                    // After k matching characters the finder holds index k-1. For "abc" against
                    // "abX" both begins get position 1.
                    deletedBeginLocation.Initialize(locationFinder);
                    insertedBeginLocation.Initialize(locationFinder);

                    break;
                }

                // The two-argument ProcessSymbol passes no line collection, so this only advances
                // the finder.
                locationFinder.ProcessSymbol(newText[modifiedBegin], ref previousChar);
                modifiedBegin++;

                // The shorter text has been fully consumed as a prefix of the other.
                if (modifiedBegin == minTextLength)
                {
                    // Same length and every character matched: the texts are equal, so both begins
                    // are reset to -1.
                    if (modifiedBegin == baseText.Length && modifiedBegin == newText.Length)
                    {
                        deletedBeginLocation = new Location(-1, 0, 0);
                        insertedBeginLocation = new Location(-1, 0, 0);

                        return true;
                    }
                    else if (baseText.Length > minTextLength)
                    {
                        // The finder steps onto the first extra character of the longer text,
                        // putting both begins at index minTextLength. For "ab" against "abc" that
                        // is position 2.
                        locationFinder.ProcessSymbol(baseText[minTextLength], ref previousChar);
                    }
                    else if (newText.Length > minTextLength)
                    {
                        locationFinder.ProcessSymbol(newText[minTextLength], ref previousChar);
                    }

                    deletedBeginLocation.Initialize(locationFinder);
                    insertedBeginLocation.Initialize(locationFinder);
                }
            }

            // Common suffix scan, walking both texts backwards in step.
            int prevBaseLength = baseText.Length - 1;
            int prevNewLength = newText.Length - 1;
            while (prevBaseLength >= 0 && prevNewLength >= 0)
            {
                if (baseText[prevBaseLength] != newText[prevNewLength])
                {
                    // The ends are set one past the differing indexes. They are clamped back into
                    // the texts further down.
                    modifiedTextEnd = prevBaseLength + 1;
                    modifiedNewTextEnd = prevNewLength + 1;
                    break;
                }

                prevBaseLength--;
                prevNewLength--;

                // The whole original text is a suffix of the new one. The deleted end becomes -1
                // and the inserted end is the last new index outside the suffix.
                if (prevBaseLength < 0)
                {
                    modifiedTextEnd = -1;
                    modifiedNewTextEnd = prevNewLength;
                    break;
                }

                if (prevNewLength < 0)
                {
                    modifiedTextEnd = prevBaseLength;
                    modifiedNewTextEnd = -1;
                    break;
                }
            }

            // An end before its begin means the prefix and suffix overlapped, which happens with
            // repeated characters. For "aa" to "aaa" both begins are 2 while the ends are -1 and
            // 0.
            if ((modifiedNewTextEnd < insertedBeginLocation.Position && insertedBeginLocation.Position >= 0)
                || (modifiedTextEnd < deletedBeginLocation.Position && deletedBeginLocation.Position >= 0))
            {
                int modifiedTextSizeBaseByDelete;
                int modifiedTextSizeNewByDelete;
                CalculateModifiedTextSize(baseText.Length, newText.Length,
                    deletedBeginLocation.Position, modifiedTextEnd,
                    out modifiedTextSizeBaseByDelete, out modifiedTextSizeNewByDelete);
                int modifiedTextSizeNewByInsert;
                int modifiedTextSizeBaseByInsert;
                CalculateModifiedTextSize(newText.Length, baseText.Length,
                    insertedBeginLocation.Position, modifiedNewTextEnd,
                    out modifiedTextSizeNewByInsert, out modifiedTextSizeBaseByInsert);

                // The side whose measured span is larger becomes the reference, and the other
                // side's range is derived from it. On a tie the insertion side is the reference.
                if (Math.Max(modifiedTextSizeBaseByDelete, modifiedTextSizeNewByDelete) >
                    Math.Max(modifiedTextSizeNewByInsert, modifiedTextSizeBaseByInsert))
                {
                    int temporaryValue;
                    CalculateModifiedTextLocation(baseText.Length, newText.Length, deletedBeginLocation.Position, modifiedTextEnd,
                                                  out temporaryValue, out modifiedNewTextEnd);
                    insertedBeginLocation = GetLocation(newTextLineCollection, temporaryValue);
                    temporaryValue = deletedBeginLocation.Position;
                    // The reference begin is only normalised here. Its location is rebuilt only if
                    // CorrectPositions moved it, which otherwise keeps the line and column from
                    // the prefix scan.
                    CorrectPositions(baseText.Length, ref temporaryValue, ref modifiedTextEnd);
                    if (temporaryValue != deletedBeginLocation.Position)
                    {
                        deletedBeginLocation = GetLocation(baseTextLineCollection, temporaryValue);
                    }
                }
                else
                {
                    int temporaryValue;
                    CalculateModifiedTextLocation(newText.Length, baseText.Length, insertedBeginLocation.Position, modifiedNewTextEnd,
                                                  out temporaryValue, out modifiedTextEnd);
                    deletedBeginLocation = GetLocation(baseTextLineCollection, temporaryValue);
                    temporaryValue = insertedBeginLocation.Position;
                    CorrectPositions(newText.Length, ref temporaryValue, ref modifiedNewTextEnd);
                    if (temporaryValue != insertedBeginLocation.Position)
                    {
                        insertedBeginLocation = GetLocation(newTextLineCollection, temporaryValue);
                    }
                }
            }

            // A begin at or past the end of its text marks that side as empty with -1. For
            // example, appending "c" to "ab" leaves a deleted begin of 2, which becomes -1.
            if (deletedBeginLocation.Position >= baseText.Length)
            {
                deletedBeginLocation = new Location(-1,0,0);
            }
            if (insertedBeginLocation.Position >= newText.Length)
            {
                insertedBeginLocation = new Location(-1, 0, 0);
            }

            // The suffix scan can yield one past the last index, so the ends are pulled back to
            // length - 1 before the line lookup.
            if (modifiedTextEnd >= baseText.Length)
            {
                modifiedTextEnd = baseText.Length - 1;
            }
            if (modifiedNewTextEnd >= newText.Length)
            {
                modifiedNewTextEnd = newText.Length - 1;
            }

            // An end of -1 is before every line, so GetLocation returns (-1, 0, 0) for it.
            deletedEndLocation = GetLocation(baseTextLineCollection, modifiedTextEnd);
            insertedEndLocation = GetLocation(newTextLineCollection, modifiedNewTextEnd);

            return false;
        }

        /// <summary>
        /// Maps a range in one text onto a text of another length. The begin offset is kept, and
        /// the end keeps the same distance from the text end. With lengths 10 and 12 and range
        /// 3..6, the result is 3..8.
        /// </summary>
        private static void CalculateModifiedTextLocation(int baseTextLength, int newTextLength, int beginLocation, int endLocation, out int modifiedTextBegin, out int modifiedTextEnd)
        {
            CorrectPositions(baseTextLength, ref beginLocation, ref endLocation);

            if (endLocation > baseTextLength)
            {
                modifiedTextBegin = beginLocation;
                modifiedTextEnd = newTextLength - 1;
                
                return;
            }

            // The result is clamped at 0 when the other text is too short to keep the distance.
            modifiedTextEnd = newTextLength - (baseTextLength - endLocation);

            if (modifiedTextEnd < 0)
            {
                modifiedTextEnd = 0;
            }

            modifiedTextBegin = beginLocation;
            // A begin beyond the other text is moved to that text's last index.
            if (beginLocation > newTextLength)
            {
                modifiedTextBegin = newTextLength - 1 ;
            }
        }

        /// <summary>
        /// Measures a range in the first text and its mapped counterpart in the second, both
        /// counted inclusively. With lengths 10 and 12 and range 3..6, the sizes are 4 and
        /// 12-(10-6)-3+1 = 6.
        /// </summary>
        private static void CalculateModifiedTextSize(int baseTextLength, int newTextLength, int beginLocation, int endLocation, out int modifiedTextSizeBaseByDelete, out int modifiedTextSizeNewByDelete)
        {
            CorrectPositions(baseTextLength, ref beginLocation, ref endLocation);
            
            if (endLocation > baseTextLength)
            {
                modifiedTextSizeBaseByDelete = Math.Abs(baseTextLength - beginLocation);
                modifiedTextSizeNewByDelete = Math.Abs(newTextLength - beginLocation);
                
                return;
            }
            modifiedTextSizeBaseByDelete = Math.Abs(endLocation - beginLocation) + 1;
            
            int modifiedNewTextEnd = newTextLength - (baseTextLength - endLocation);

            if (modifiedNewTextEnd < 0)
            {
                modifiedNewTextEnd = 0;
            }

            int modifiedNewTextBegin = beginLocation;
            if (beginLocation > newTextLength)
            {
                modifiedNewTextBegin = newTextLength - 1;
            }

            // A mapped begin that falls after the mapped end gives a size of 0 in the second text.
            if (modifiedNewTextBegin<= modifiedNewTextEnd)
            {
                modifiedTextSizeNewByDelete = Math.Abs(modifiedNewTextEnd - beginLocation) + 1;
            }
            else
            {
                modifiedTextSizeNewByDelete = 0;
            }
        }

        /// <summary>
        /// Clamps both offsets to length - 1, swaps them if reversed, then lifts the begin to 0.
        /// With length 5, begin 7 and end -1, this gives 4 and -1, then -1 and 4 after the swap,
        /// then 0..4.
        /// </summary>
        private static void CorrectPositions(int baseTextLength, ref int beginLocation, ref int endLocation)
        {
            if (beginLocation >= baseTextLength)
            {
                beginLocation = baseTextLength - 1;
            }
            if(endLocation >= baseTextLength)
            {
                endLocation = baseTextLength - 1;
            }

            if (endLocation < beginLocation)
            {
                int temporaryValue = beginLocation;
                beginLocation = endLocation;
                endLocation = temporaryValue;
            } 

            if (beginLocation < 0)
            {
                beginLocation = 0;
            }
        }

        /// <summary>
        /// Converts an offset into a Location using the line table. An offset before the first line
        /// gives (-1, 0, 0). An offset past the recorded end of its line is reported as column 0 of
        /// the next line.
        /// </summary>
        private static Location GetLocation(LineCollection baseTextLineCollection, int deletedTextEnd)
        {
            int line;
            int lineBeginPosition;
            Location location;
            int lineEndPosition;
            if (baseTextLineCollection.FindLineRange(deletedTextEnd, out line,
                out lineBeginPosition, out lineEndPosition))
            {
                location = lineEndPosition >= deletedTextEnd
                               ? new Location(deletedTextEnd, line, deletedTextEnd - lineBeginPosition)
                               : new Location(deletedTextEnd, line + 1, 0);
            }
            else
            {
                location = new Location(-1, 0, 0);
            }
            return location;
        }

        private static void ProcessText(string text, LineCollection lineCollection)
        {
            int position = 0;
            char previousChar = '\0';
            int length = text.Length;
            var location = new Location(-1, 0, -1);

            lineCollection.StartNewLine(0);
            while (position < length)
            {
                location.ProcessSymbol(text[position], ref previousChar, lineCollection);
                position++;
                if (position == length)
                {
                    location.NextPosition();
                    location.NextColumn();
                    lineCollection.SetEndLine(location.Position);
                }
            }
        }

        /// <summary>
        /// Orders lines by start offset only, so a bare LineItem built from a position can serve as
        /// a binary-search key. ProcessText appends lines in increasing start order.
        /// </summary>
        private class LineItemComparer :
            IComparer<LineItem>
        {
            #region Implementation of IComparer

            /// <summary>
            /// Compares two LineItems.
            /// </summary>
            /// <param name="x">First item.</param>
            /// <param name="y">Second item.</param>
            /// <returns>
            /// A signed integer indicating which object greater.
            /// </returns>
            public int Compare(LineItem x, LineItem y)
            {
                if (x == null)
                {
                    throw new ArgumentNullException("x");
                }
                if (y == null)
                {
                    throw new ArgumentNullException("y");
                }

                return x.PositionStart.CompareTo(y.PositionStart);
            }

            #endregion
        }

        /// <summary>
        /// Line table filled during ProcessText. m_lastLine is the line that SetEndLine closes.
        /// </summary>
        internal class LineCollection
        {
            private readonly LineItemComparer m_lineItemComparer = new LineItemComparer();
            private LineItem m_lastLine;

            internal List<LineItem> Collection { get; } = new List<LineItem>();

            internal bool FindLineRange(int position, out int line,
                out int lineBeginPosition, out int lineEndPosition)
            {
                lineBeginPosition = 0;
                lineEndPosition = 0;
                line = -1;
                if (Collection.Count > 0)
                {
                    int index = Collection.BinarySearch(
                        new LineItem(position), m_lineItemComparer);
                    if (index >= 0)
                    {
                        line = Collection[index].Line;
                        lineBeginPosition = Collection[index].PositionStart;
                        lineEndPosition = Collection[index].PositionEnd;
                        return true;
                    }
                    // This equals ~index - 1, the last line starting before the position. With
                    // starts 0, 4 and 9, position 6 gives ~2, so the line starting at 4 is used. A
                    // position before the first start gives -1 and returns false.
                    index = -index - 2;
                    if (index >= 0 && index < Collection.Count)
                    {
                        line = Collection[index].Line;
                        lineBeginPosition = Collection[index].PositionStart;
                        lineEndPosition = Collection[index].PositionEnd;
                        return true;
                    }
                }

                return false;
            }

            internal void SetEndLine(int position)
            {
                m_lastLine.PositionEnd = position;
            }

            internal void StartNewLine(int position)
            {
                // Repeated calls, one per ordinary character, do nothing while the current line is
                // still open. A new line is added only once the previous one has an end.
                if ((m_lastLine == null) || (m_lastLine.PositionEnd >= 0))
                {
                    m_lastLine = new LineItem(Collection.Count, position);
                    Collection.Add(m_lastLine);
                }
            }
        }

        internal class LineItem
        {
            internal LineItem(int line, int positionStart)
            {
                Line = line;
                PositionStart = positionStart;
            }

            internal LineItem(int positionStart)
            {
                PositionStart = positionStart;
            }

            /// <summary>
            /// Returns number of line.
            /// </summary>
            internal int Line { get; }

            /// <summary>
            /// Stays -1 until SetEndLine closes the line, which is how StartNewLine tells an open
            /// line from a closed one.
            /// </summary>
            internal int PositionEnd { get; set; } = -1;

            /// <summary>
            /// Returns index of first symbol of line.
            /// </summary>
            internal int PositionStart { get; }

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}: {1}, {2}",
                                     Line, PositionStart, PositionEnd);
            }
        }
    }
}
