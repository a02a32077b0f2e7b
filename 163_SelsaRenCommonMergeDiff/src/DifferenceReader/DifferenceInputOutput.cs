/*
 * Splits two texts, or the lines of two readers, into raw line arrays for a comparison. It also
 * holds the data later built from those arrays: the differences, the wrapped left and right lines
 * and the merge blocks. Other code fills those collections through setters that append rather than
 * replace. Text lengths are recorded at construction and cannot change afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    public class DifferenceInputOutput : IDifferenceInputOutput, IDisposable
    {
        private readonly int m_Text1Length;
        private readonly int m_Text2Length;

        private List<Algorithm.Diff> m_differences;
        private List<ILineWrapper> m_LeftLinesList = new List<ILineWrapper>();

        private Utils.ObservableList<IMergeBlock> m_MergeBlockList = new Utils.ObservableList<IMergeBlock>();
        private List<ILineWrapper> m_RightLinesList = new List<ILineWrapper>();

        /// <summary>
        /// Null inputs are treated as empty, and Split of an empty string gives one empty entry, so
        /// each side has at least one raw line here.
        /// </summary>
        public DifferenceInputOutput(string text1, string text2, bool saveText = false)
        {
            if (text1 == null)
            {
                text1 = string.Empty;
            }
            if (text2 == null)
            {
                text2 = string.Empty;
            }

            // Splitting on Environment.NewLine keeps a trailing empty entry, so "a" + NewLine +
            // "b" + NewLine gives three lines. CreateArray is used only if Split throws.
            try
            {
                RawLeftLines = text1.Split(new string[] {Environment.NewLine}, StringSplitOptions.None);
                RawRightLines = text2.Split(new string[] {Environment.NewLine}, StringSplitOptions.None);
            }
            catch (Exception)
            {
                RawLeftLines = CreateArray(text1);
                RawRightLines = CreateArray(text2);
            }

            // The full texts are kept only when saveText is true. The lengths are kept either way
            // and count the line-break chars too.
            if (saveText == true)
            {
                Text1 = text1;
                Text2 = text2;
            }
            m_Text1Length = text1.Length;
            m_Text2Length = text2.Length;
        }

        /// <summary>
        /// With reader input, the lengths count line chars without their breaks, and Text1 and
        /// Text2 stay null.
        /// </summary>
        public DifferenceInputOutput(TextReader textReader1, TextReader textReader2)
        {
            RawLeftLines = ReadLines(textReader1, out m_Text1Length);
            RawRightLines = ReadLines(textReader2, out m_Text2Length);
        }

        /// <summary>
        /// Assigning appends the given items to the existing list and creates the list on first
        /// use. LeftLineList, MergedBlocks and RightLineList behave the same way.
        /// </summary>
        public List<Algorithm.Diff> Differences
        {
            get { return m_differences; }
            set
            {
                if (m_differences == null)
                {
                    m_differences = new List<Algorithm.Diff>();
                }
                m_differences.AddRange(value);
            }
        }

        public IList<ILineWrapper> LeftLineList
        {
            get { return m_LeftLinesList; }
            set
            {
                if (m_LeftLinesList == null)
                {
                    m_LeftLinesList = new List<ILineWrapper>();
                }
                m_LeftLinesList.AddRange(value);
            }
        }

        public Utils.ObservableList<IMergeBlock> MergedBlocks
        {
            get { return m_MergeBlockList; }
            set
            {
                if (m_MergeBlockList == null)
                {
                    m_MergeBlockList = new Utils.ObservableList<IMergeBlock>();
                }
                m_MergeBlockList.AddRange(value);
            }
        }

        public string[] RawLeftLines { get; set; }
        /// <summary>
        /// Reads the array length directly, so it must not be read after Dispose, which sets both
        /// arrays to null.
        /// </summary>
        public int RawLeftLinesCount
        {
            get { return RawLeftLines.Length; }
        }
        public string[] RawRightLines { get; set; }
        public int RawRightLinesCount
        {
            get { return RawRightLines.Length; }
        }

        public IList<ILineWrapper> RightLineList
        {
            get { return m_RightLinesList; }
            set
            {
                if (m_RightLinesList == null)
                {
                    m_RightLinesList = new List<ILineWrapper>();
                }
                m_RightLinesList.AddRange(value);
            }
        }

        public string Text1 { get; set; }

        public int Text1Length
        {
            get { return m_Text1Length; }
        }

        public string Text2 { get; set; }

        public int Text2Length
        {
            get { return m_Text2Length; }
        }

        public void Dispose()
        {
            RawLeftLines = null;
            RawRightLines = null;
            m_differences = null;
        }

        /// <summary>
        /// StringReader.ReadLine breaks on CR, LF or CR LF and yields no entry for a trailing
        /// break, so empty text gives zero lines.
        /// </summary>
        private string[] CreateArray(string text)
        {
            var rv = new List<string>();
            using (var tr = new StringReader(text))
            {
                string line;
                while ((line = tr.ReadLine()) != null)
                {
                    rv.Add(line);
                }
            }

            return rv.ToArray();
        }

        /// <summary>
        /// The reader is not closed here; the caller owns it. textLength adds each line's char
        /// count, with line breaks excluded.
        /// </summary>
        private static string[] ReadLines(TextReader textReader, out int textLength)
        {
            textLength = 0;
            string line;
            var rv = new List<string>();
            while ((line = textReader.ReadLine()) != null)
            {
                rv.Add(line);
                textLength += line.Length;
            }
            return rv.ToArray();
        }
    }
}
