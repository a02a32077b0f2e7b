/*
 * Represents one line of a compared side: its text, its index in the side's line list and raw line
 * array, and the differences found on it. Text is held in memory. When the in-memory value is null
 * and a BufferedFileReader is attached, Text is read from the file at TextPos for TextLen bytes.
 * Neither the text nor the reader is serialized, so a deserialized wrapper needs a reader attached
 * again to return text.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.MergeDiff.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    [Serializable]
    public class LineWrapper : ILineWrapper
    {
        [NonSerialized]
        private BufferedFileReader m_fileReader;
        private List<IDifference> m_differences = new List<IDifference>();
        /// <summary>
        /// Both indexes stay -1 until set. RawIndex is the line's position in the raw line array
        /// and in the byte offset tables kept by the file-based input class.
        /// </summary>
        private int m_index = -1;
        private int m_RawIndex = -1;

        [NonSerialized]
        private string m_text = "";

        public LineWrapper()
        { }

        public LineWrapper(int rawIndex)
        {
            m_RawIndex = rawIndex;
        }

        public BufferedFileReader FileReader
        {
            get { return m_fileReader; }
            set { m_fileReader = value; }
        }

        public long TextLen { get; set; }

        public long TextPos { get; set; }

        /// <summary>
        /// Null diffs and zero-length diffs are dropped.
        /// </summary>
        public void AddValidDifference(IDifference diff)
        {
            if (diff == null || diff.Length == 0)
            {
                return;
            }
            m_differences.Add(diff);
        }
        /// <summary>
        /// Assigning appends rather than replaces and keeps every entry except those whose
        /// StartPosition and Length are both zero. A zero-length entry at a nonzero position is
        /// therefore kept here, although AddValidDifference would drop it.
        /// </summary>
        public virtual List<IDifference> Differences
        {
            get { return m_differences; }
            set
            {
                if (m_differences == null)
                {
                    m_differences = new List<IDifference>();
                }
                m_differences.AddRange(value.Where(x => (x.StartPosition != 0 || x.Length != 0)).ToList());
            }
        }

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public bool IsNullLine
        {
            get { return false; }
        }

        public int RawIndex
        {
            get { return m_RawIndex; }
            set { m_RawIndex = value; }
        }

        /// <summary>
        /// Gets or sets the text of the line wrapper
        /// </summary>
        public virtual string Text
        {
            // An empty string, whether from the field initializer or a setter, is returned as it
            // is; only null falls through to the file.
            get
            {
                if (m_text == null && m_fileReader != null)
                {
                    return m_fileReader.ReadLine(TextPos, TextLen);
                }
                return m_text;
            }
            set { m_text = value; }
        }

        #region Object Overrides

        public override bool Equals(object toCompare)
        {
            if (toCompare is ILineWrapper == false)
                return false;

            var other = (ILineWrapper)toCompare;

            return Text.Equals(other.Text) && (Index == other.Index);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Index 3 with text "abc" gives "3 - abc".
        /// </summary>
        public override string ToString()
        {
            return string.Join(" - ", new string[] { Index.ToString(), Text });
        }

        #endregion Object Overrides
    }
}
