/*
 * Finds the span that differs between two texts. A forward scan takes the common prefix and a
 * backward scan the common suffix, and what lies between becomes a deleted range in the base text
 * and an inserted range in the new text, each given as begin and end Locations. Both texts are
 * first split into LineCollection entries by ProcessText, and GetLocation later turns a character
 * offset into a line and column through LineCollection.FindLineRange. When prefix and suffix
 * overlap, CalculateModifiedTextSize, CalculateModifiedTextLocation and CorrectPositions rebuild
 * one range from the other by mapping offsets at the same distance from the end of the text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal static class ScriptChangeTracking
    {
        /// <summary>
        /// Returns true when the texts are equal, treating null and empty as equal; otherwise it
        /// returns false with all four out locations set. Positions are character offsets, and a
        /// begin left at position -1 means that side has no changed text.
        /// </summary>
        public static bool CompareStrings(string baseText, string newText,
            out Location deletedBeginLocation, out Location deletedEndLocation,
            out Location insertedBeginLocation, out Location insertedEndLocation)
        {
            // Walks along the common prefix of both texts, starting before the first character at
            // position -1; it is read only once a difference or the end of the shorter text is
            // reached.
            Location location = new Location(-1, 0, -1);

            // These defaults are what an equal pair of empty texts returns, with begin position -1
            // marking no change.
            deletedBeginLocation = new Location(-1, 0, 0);
            deletedEndLocation = new Location(0, 0, 0);
            insertedBeginLocation = new Location(-1, 0, 0);
            insertedEndLocation = new Location(0, 0, 0);

            if (string.IsNullOrEmpty(baseText) && string.IsNullOrEmpty(newText))
            {
                return true;
            }

            LineCollection baseTextLineCollection = new LineCollection();
            LineCollection newTextLineCollection = new LineCollection();
            // Both texts are split into lines up front so that any offset found later can be
            // turned into a line and column; null is treated as empty.
            ProcessText(baseText ?? string.Empty, baseTextLineCollection);
            ProcessText(newText ?? string.Empty, newTextLineCollection);

            // Pure insertion: all of newText is inserted, from offset 0 to its last character, and
            // the end column comes from the last line's start and end offsets; the deleted begin
            // stays at -1.
            if (string.IsNullOrEmpty(baseText))
            {
                insertedBeginLocation = new Location(0, 0, 0);

                LineItem newTextLine =
                    newTextLineCollection.Collection[newTextLineCollection.Collection.Count - 1];
                insertedEndLocation = new Location(newText.Length - 1, newTextLine.Line,
                    newTextLine.PositionEnd - newTextLine.PositionStart - 1);
                return false;
            }

            // Mirror of the case above for a pure deletion of the whole base text.
            if (string.IsNullOrEmpty(newText))
            {
                deletedBeginLocation = new Location(0, 0, 0);

                LineItem baseTextLine =
                    baseTextLineCollection.Collection[baseTextLineCollection.Collection.Count - 1];
                deletedEndLocation = new Location(baseText.Length - 1, baseTextLine.Line,
                    baseTextLine.PositionEnd - baseTextLine.PositionStart - 1);
                return false;
            }

            // Forward scan. With base "abc" and new "abXc", indexes 0 and 1 match and index 2
            // differs, so both begins take the location reached after "ab" has been fed through
            // ProcessSymbol.
            int minTextLength = Math.Min(baseText.Length, newText.Length);
            int deletedTextEnd = -1;
            int insertedTextEnd = -1;

            int index = 0;
            char ch = '\0';

            while (index < minTextLength)
            {
                if (baseText[index] != newText[index])
                {
                    // A difference at the first character leaves no prefix to walk, so the begin
                    // is forced to the start of the text instead of the initial -1 position.
                    if (index == 0)
                    {
                        location = new Location(0, 0, 0);
                    }

                    deletedBeginLocation.Initialize(location);
                    insertedBeginLocation.Initialize(location);
                    break;
                }

                location.ProcessSymbol(newText[index], ref ch);
                index++;

                // The shorter text ran out without a difference, so either the texts are identical
                // or one is a prefix of the other.
                if (index == minTextLength)
                {
                    if (index == baseText.Length && index == newText.Length)
                    {
                        deletedBeginLocation = new Location(-1, 0, 0);
                        insertedBeginLocation = new Location(-1, 0, 0);

                        return true;
                    }

                    // The first extra character of the longer text is also fed to the location
                    // before it becomes the begin; the continue then ends the loop because index
                    // equals minTextLength.
                    if (baseText.Length > minTextLength)
                    {
                        location.ProcessSymbol(baseText[minTextLength], ref ch);
                    }
                    else if (newText.Length > minTextLength)
                    {
                        location.ProcessSymbol(newText[minTextLength], ref ch);
                        
                    }

                    deletedBeginLocation.Initialize(location);
                    insertedBeginLocation.Initialize(location);
                    continue;
                }
            }

            // Backward scan. With base "abc" and new "abXc", the final c matches, then b and X
            // differ, giving deletedTextEnd 2 and insertedTextEnd 3, one past the last differing
            // index on each side.
            int baseTextIndex = baseText.Length - 1;
            int newTextIndex = newText.Length - 1;

            while (baseTextIndex >= 0 && newTextIndex >= 0)
            {
                if (baseText[baseTextIndex] != newText[newTextIndex])
                {
                    deletedTextEnd = baseTextIndex + 1;
                    insertedTextEnd = newTextIndex + 1;
                    break;
                }

                baseTextIndex--;
                newTextIndex--;

                // When one text is used up, all of it is a suffix of the other. The exhausted side
                // gets -1 and the other side gets the index of its last unmatched character: base
                // "bc" against new "abc" gives -1 and 0.
                if (baseTextIndex < 0)
                {
                    deletedTextEnd = -1;
                    insertedTextEnd = newTextIndex;
                    break;
                }

                if (newTextIndex < 0)
                {
                    deletedTextEnd = baseTextIndex;
                    insertedTextEnd = -1;
                    break;
                }
            }

            // Prefix and suffix overlap when an end lies before its begin, which repeated
            // characters cause. With base "aa" and new "aaa", the suffix scan consumes all of base
            // and leaves insertedTextEnd 0.
            if ((insertedTextEnd < insertedBeginLocation.Position && insertedBeginLocation.Position >= 0) ||
                (deletedTextEnd < deletedBeginLocation.Position && deletedBeginLocation.Position >= 0))
            {
                int modifiedTextSizeBaseByDelete;
                int modifiedTextSizeNewByDelete;

                // Estimates the changed span twice: once anchored on the deleted range of base,
                // and once on the inserted range of new.
                CalculateModifiedTextSize(baseText.Length, newText.Length,
                    deletedBeginLocation.Position, deletedTextEnd,
                    out modifiedTextSizeBaseByDelete, out modifiedTextSizeNewByDelete);

                int modifiedTextSizeNewByInsert;
                int modifiedTextSizeBaseByInsert;

                CalculateModifiedTextSize(newText.Length, baseText.Length,
                    insertedBeginLocation.Position, insertedTextEnd,
                    out modifiedTextSizeNewByInsert, out modifiedTextSizeBaseByInsert);

                // When the base-anchored estimate is the larger, the deleted begin is kept as
                // anchor, the inserted range is mapped from it, and the deleted range is only
                // normalised. The else branch does the same with the roles swapped.
                if (Math.Max(modifiedTextSizeBaseByDelete, modifiedTextSizeNewByDelete) >
                    Math.Max(modifiedTextSizeNewByInsert, modifiedTextSizeBaseByInsert))
                {
                    int modifiedTextBegin;
                    CalculateModifiedTextLocation(baseText.Length, newText.Length,
                        deletedBeginLocation.Position, deletedTextEnd,
                        out modifiedTextBegin, out insertedTextEnd);

                    insertedBeginLocation = GetLocation(newTextLineCollection, modifiedTextBegin);

                    modifiedTextBegin = deletedBeginLocation.Position;
                    CorrectPositions(baseText.Length, ref modifiedTextBegin, ref deletedTextEnd);

                    // The begin is rebuilt only when CorrectPositions moved or swapped it, so an
                    // unchanged begin keeps the line and column from the prefix scan.
                    if (modifiedTextBegin != deletedBeginLocation.Position)
                    {
                        deletedBeginLocation = GetLocation(baseTextLineCollection, modifiedTextBegin);
                    }
                }
                else
                {
                    int modifiedTextBegin;
                    CalculateModifiedTextLocation(newText.Length, baseText.Length,
                        insertedBeginLocation.Position, insertedTextEnd,
                        out modifiedTextBegin, out deletedTextEnd);

                    deletedBeginLocation = GetLocation(baseTextLineCollection, modifiedTextBegin);

                    modifiedTextBegin = insertedBeginLocation.Position;
                    CorrectPositions(newText.Length, ref modifiedTextBegin, ref insertedTextEnd);

                    if (modifiedTextBegin != insertedBeginLocation.Position)
                    {
                        insertedBeginLocation = GetLocation(newTextLineCollection, modifiedTextBegin);
                    }
                }
            }

            // A begin at or past the end of its text means that side has no changed characters, as
            // when the other text only appends; -1 marks this.
            if (deletedBeginLocation.Position >= baseText.Length)
            {
                deletedBeginLocation = new Location(-1, 0, 0);
            }

            if (insertedBeginLocation.Position >= newText.Length)
            {
                insertedBeginLocation = new Location(-1, 0, 0);
            }

            // Ends are clamped to the last valid index; an end of -1 passes through, and
            // GetLocation turns it into position -1.
            if (deletedTextEnd >= baseText.Length)
            {
                deletedTextEnd = baseText.Length - 1;
            }

            if (insertedTextEnd >= newText.Length)
            {
                insertedTextEnd = newText.Length - 1;
            }

            deletedEndLocation = GetLocation(baseTextLineCollection, deletedTextEnd);
            insertedEndLocation = GetLocation(newTextLineCollection, insertedTextEnd);

            return false;
        }

        /// <summary>
        /// Computes how many characters the change spans in its own text and in the other text,
        /// mapping the end at the same distance from the text end. With lengths 10 and 12, begin 3
        /// and end 7, the own size is 5 and newIndex is 12 - (10 - 7) = 9, so the other size is 9 -
        /// 3 + 1 = 7. A size of 0 means the mapped end fell before the begin.
        /// </summary>
        private static void CalculateModifiedTextSize(int baseTextLength, int newTextLength,
            int beginLocation, int endLocation,
            out int modifiedTextSizeBaseByDelete, out int modifiedTextSizeNewByDelete)
        {
            CorrectPositions(baseTextLength, ref beginLocation, ref endLocation);

            if (endLocation > baseTextLength)
            {
                modifiedTextSizeBaseByDelete = Math.Abs(baseTextLength - beginLocation);
                modifiedTextSizeNewByDelete = Math.Abs(newTextLength - beginLocation);
                return;
            }

            modifiedTextSizeBaseByDelete = Math.Abs(endLocation - beginLocation) + 1;

            int newIndex = newTextLength - (baseTextLength - endLocation);

            if (newIndex < 0)
            {
                newIndex = 0;
            }

            int end = beginLocation;

            if (beginLocation > newTextLength)
            {
                end = newTextLength - 1;
            }

            if (end <= newIndex)
            {
                modifiedTextSizeNewByDelete = Math.Abs(newIndex - beginLocation) + 1;
                return;
            }

            modifiedTextSizeNewByDelete = 0;
        }

        /// <summary>
        /// Maps a range into the other text the same way. The begin is kept unless it is greater
        /// than the other text's length, in which case it becomes that text's last index; the end
        /// sits at the same distance from the text end, floored at 0. Lengths 10 and 12 with end 7
        /// give end 9.
        /// </summary>
        private static void CalculateModifiedTextLocation(int baseTextLength, int newTextLength,
            int beginLocation, int endLocation,
            out int modifiedTextBegin, out int modifiedTextEnd)
        {
            CorrectPositions(baseTextLength, ref beginLocation, ref endLocation);

            if (endLocation > baseTextLength)
            {
                modifiedTextBegin = beginLocation;
                modifiedTextEnd = newTextLength - 1;
                return;
            }

            modifiedTextEnd = newTextLength - (baseTextLength - endLocation);

            if (modifiedTextEnd < 0)
            {
                modifiedTextEnd = 0;
            }

            modifiedTextBegin = beginLocation;

            if (beginLocation > newTextLength)
            {
                modifiedTextBegin = newTextLength - 1;
            }
        }

        /// <summary>
        /// Clamps both offsets to at most length - 1, puts them in order and raises the begin to 0;
        /// the end stays below 0 only when both were. Length 5, begin 7, end 2 becomes begin 2, end
        /// 4.
        /// </summary>
        private static void CorrectPositions(int baseTextLength, ref int beginLocation, ref int endLocation)
        {
            if (beginLocation >= baseTextLength)
            {
                beginLocation = baseTextLength - 1;
            }

            if (endLocation >= baseTextLength)
            {
                endLocation = baseTextLength - 1;
            }

            if (endLocation < beginLocation)
            {
                int buffer = beginLocation;
                beginLocation = endLocation;
                endLocation = buffer;
            }

            if (beginLocation < 0)
            {
                beginLocation = 0;
            }
        }

        /// <summary>
        /// Turns a character offset into a Location on the line that contains it. An offset past
        /// that line's recorded end is reported as column 0 of the following line, and an offset
        /// before the first line, such as -1, gives position -1.
        /// </summary>
        private static Location GetLocation(LineCollection baseTextLineCollection, int deletedTextEnd)
        {
            Location deletedEndLocation;

            int lineIndex;
            int lineIndexPositionStart;
            int lineIndexPositionEnd;

            bool isCollection = baseTextLineCollection.FindLineRange(deletedTextEnd,
                out lineIndex, out lineIndexPositionStart, out lineIndexPositionEnd);

            if (isCollection)
            {
                if (lineIndexPositionEnd >= deletedTextEnd)
                {
                    deletedEndLocation = new Location(deletedTextEnd, lineIndex,
                        deletedTextEnd - lineIndexPositionStart);
                }
                else
                {
                    deletedEndLocation = new Location(deletedTextEnd, lineIndex + 1, 0);
                }
            }
            else
            {
                deletedEndLocation = new Location(-1, 0, 0);
            }

            return deletedEndLocation;
        }

        /// <summary>
        /// Feeds each character, together with the collection, to Location.ProcessSymbol, and the
        /// first line always starts at offset 0. After the last character the location moves one
        /// step further and that position closes the final line, so empty text leaves one line
        /// whose end stays -1.
        /// </summary>
        private static void ProcessText(string text, LineCollection lineCollection)
        {
            int index = 0;
            char lastSymbol = '\0';

            int textLength = text.Length;
            Location location = new Location(-1, 0, -1);

            lineCollection.StartNewLine(0);

            while (index < textLength)
            {
                location.ProcessSymbol(text[index], ref lastSymbol, lineCollection);
                index++;

                if (index == textLength)
                {
                    location.NextPosition();
                    location.NextColumn();

                    lineCollection.SetEndLine(location.Position);
                    continue;
                }
            }
        }

        /// <summary>
        /// One line's zero-based number, start offset and end offset; the end stays -1 until it is
        /// set.
        /// </summary>
        internal class LineItem
        {
            private readonly int m_line;
            private readonly int m_positionStart;
            private int m_positionEnd = -1;

            internal LineItem(int line, int positionStart)
            {
                m_line = line;
                m_positionStart = positionStart;
            }

            /// <summary>
            /// Used only as a binary-search key, so its line number stays 0.
            /// </summary>
            internal LineItem(int positionStart)
            {
                m_positionStart = positionStart;
            }

            internal int Line
            {
                get
                {
                    return m_line;
                }
            }

            internal int PositionStart
            {
                get
                {
                    return m_positionStart;
                }
            }

            internal int PositionEnd
            {
                get
                {
                    return m_positionEnd;
                }
                set
                {
                    m_positionEnd = value;
                }
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}: {1}, {2}", m_line, m_positionStart, m_positionEnd);
            }
        }

        /// <summary>
        /// FindLineRange's binary search relies on the list being sorted by start offset, which
        /// holds while StartNewLine gets increasing positions.
        /// </summary>
        internal class LineCollection
        {
            private readonly List<LineItem> m_collection = new List<LineItem>();
            private readonly LineItemComparer m_lineItemComparer = new LineItemComparer();

            private LineItem m_lastLine;

            internal List<LineItem> Collection
            {
                get
                {
                    return m_collection;
                }
            }

            /// <summary>
            /// Opens a line only if there is none yet or the current one is closed, so repeated
            /// calls before SetEndLine add no duplicates; the line number is the list index.
            /// </summary>
            internal void StartNewLine(int position)
            {
                if (m_lastLine == null || m_lastLine.PositionEnd >= 0)
                {
                    m_lastLine = new LineItem(m_collection.Count, position);
                    m_collection.Add(m_lastLine);
                }
            }

            /// <summary>
            /// Closes the current line; StartNewLine must have run first, or m_lastLine is null.
            /// </summary>
            internal void SetEndLine(int position)
            {
                m_lastLine.PositionEnd = position;
            }

            internal bool FindLineRange(int position, out int line, out int lineBeginPosition, out int lineEndPosition)
            {
                lineBeginPosition = 0;
                lineEndPosition = 0;
                line = -1;

                if (m_collection.Count > 0)
                {
                    int index = m_collection.BinarySearch(new LineItem(position), m_lineItemComparer);

                    if (index >= 0)
                    {
                        line = m_collection[index].Line;
                        lineBeginPosition = m_collection[index].PositionStart;
                        lineEndPosition = m_collection[index].PositionEnd;
                        return true;
                    }

                    index = -index - 2;

                    if (index >= 0 && index < m_collection.Count)
                    {
                        line = m_collection[index].Line;
                        lineBeginPosition = m_collection[index].PositionStart;
                        lineEndPosition = m_collection[index].PositionEnd;

                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Orders lines by start offset alone, so a search key needs nothing else set.
        /// </summary>
        private class LineItemComparer : IComparer<LineItem>
        {
            public int Compare(LineItem x, LineItem y)
            {
                if (x == null)
                {
                    throw new ArgumentNullException(nameof(x));
                }

                if (y == null)
                {
                    throw new ArgumentNullException(paramName: nameof(y));
                }

                return x.PositionStart.CompareTo(y.PositionStart);
            }
        }
    }
}
