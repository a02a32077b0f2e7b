// Stand-in for AvalonEdit (the WPF text editor, not served): the document text and its segments.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ICSharpCode.AvalonEdit.Document
{
    public interface ISegment
    {
        int Offset { get; }

        int Length { get; }

        int EndOffset { get; }
    }

    /// <summary>
    /// A span of the document text, by start offset and length.
    /// </summary>
    public class TextSegment : ISegment
    {
        public int StartOffset { get; set; }

        public int Length { get; set; }

        public int EndOffset
        {
            get => StartOffset + Length;
            set => Length = value - StartOffset;
        }

        int ISegment.Offset => StartOffset;
    }

    /// <summary>
    /// Segments of a document kept in order of their start, searched by offset.
    /// </summary>
    public class TextSegmentCollection<T> : ICollection<T> where T : TextSegment
    {
        private readonly List<T> m_items = new List<T>();

        public TextSegmentCollection()
        {
        }

        public TextSegmentCollection(TextDocument document)
        {
        }

        public int Count => m_items.Count;

        public bool IsReadOnly => false;

        public void Add(T item)
        {
            int i = m_items.FindIndex(s => s.StartOffset > item.StartOffset);
            m_items.Insert(i < 0 ? m_items.Count : i, item);
        }

        public void Clear() => m_items.Clear();

        public bool Contains(T item) => m_items.Contains(item);

        public void CopyTo(T[] array, int arrayIndex) => m_items.CopyTo(array, arrayIndex);

        public bool Remove(T item) => m_items.Remove(item);

        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Segments that start at or before the offset and end at or after it.
        /// </summary>
        public IEnumerable<T> FindSegmentsContaining(int offset)
        {
            return m_items.Where(s => s.StartOffset <= offset && offset <= s.EndOffset).ToList();
        }

        /// <summary>
        /// Segments that share at least one position with the given span (touching counts).
        /// </summary>
        public IEnumerable<T> FindOverlappingSegments(int offset, int length)
        {
            int end = offset + length;
            return m_items.Where(s => s.StartOffset <= end && s.EndOffset >= offset).ToList();
        }
    }

    /// <summary>
    /// A position in the text by line and column, both counted from 1.
    /// </summary>
    public struct TextLocation
    {
        public TextLocation(int line, int column)
        {
            Line = line;
            Column = column;
        }

        public int Line { get; }

        public int Column { get; }
    }

    /// <summary>
    /// A line of the document: where it starts and where its text ends (before the line break).
    /// </summary>
    public class DocumentLine : ISegment
    {
        internal DocumentLine(int lineNumber, int offset, int length)
        {
            LineNumber = lineNumber;
            Offset = offset;
            Length = length;
        }

        public int LineNumber { get; }

        public int Offset { get; }

        public int Length { get; }

        public int EndOffset => Offset + Length;
    }

    /// <summary>
    /// The text being edited.
    /// </summary>
    public class TextDocument
    {
        private string m_text = string.Empty;

        public TextDocument()
        {
        }

        public TextDocument(string text)
        {
            m_text = text ?? string.Empty;
        }

        public event EventHandler TextChanged;

        public string Text
        {
            get => m_text;
            set
            {
                m_text = value ?? string.Empty;
                TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int TextLength => m_text.Length;

        public IList<DocumentLine> Lines
        {
            get
            {
                var lines = new List<DocumentLine>();
                int start = 0;
                for (int i = 0; i <= m_text.Length; i++)
                {
                    if (i == m_text.Length || m_text[i] == '\n')
                    {
                        int end = i > start && m_text[i - 1] == '\r' ? i - 1 : i;
                        lines.Add(new DocumentLine(lines.Count + 1, start, end - start));
                        start = i + 1;
                    }
                }
                return lines;
            }
        }

        public int LineCount => Lines.Count;

        public DocumentLine GetLineByNumber(int number) => Lines[number - 1];

        public DocumentLine GetLineByOffset(int offset) => Lines.Last(l => l.Offset <= offset);

        /// <summary>
        /// The offset of a line and column; a column beyond the line's end gives the line's end.
        /// </summary>
        public int GetOffset(TextLocation location) => GetOffset(location.Line, location.Column);

        public int GetOffset(int line, int column)
        {
            DocumentLine documentLine = GetLineByNumber(Math.Max(1, Math.Min(line, LineCount)));
            return documentLine.Offset + Math.Max(0, Math.Min(column - 1, documentLine.Length));
        }

        public TextLocation GetLocation(int offset)
        {
            DocumentLine line = GetLineByOffset(offset);
            return new TextLocation(line.LineNumber, offset - line.Offset + 1);
        }

        public string GetText(int offset, int length) => m_text.Substring(offset, length);

        public string GetText(ISegment segment) => GetText(segment.Offset, segment.Length);
    }
}
