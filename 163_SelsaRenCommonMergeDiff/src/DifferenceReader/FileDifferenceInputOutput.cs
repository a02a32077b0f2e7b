/*
 * Holds the two sides of a comparison, either as in-memory line arrays or as UTF-8 files whose
 * lines are indexed by byte offset. It saves and restores the computed differences and line
 * wrappers. When built from file paths, ReadLines records each line's start offset and UTF-8 byte
 * length, using GetReaderPos to estimate the reader's byte position from its buffer state.
 * WriteToFile moves those offsets into each LineWrapper and writes a fixed sequence of values.
 * LoadFromFile reads that sequence back, attaches a BufferedFileReader to each LineWrapper, and
 * re-reads the files to restore text where offsets still match. GetReaderPos, ReadLines and
 * ReadLinesEx share the position-tracking fields, and each read pass resets them first.
 */
using SelsaRen.Common.MergeDiff.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    [Serializable]
    [KnownType(typeof(LineWrapper))]
    [KnownType(typeof(Algorithm.Diff))]
    [KnownType(typeof(Difference))]
    [KnownType(typeof(NullLineWrapper))]
    [KnownType(typeof(MergeBlock))]
    [KnownType(typeof(MergedLineWrapper))]
    public class FileDifferenceInputOutput : IDifferenceInputOutput, IDisposable
    {
        /// <summary>
        /// UTF-8 byte length of each left-file line; m_leftPos holds each line's start offset, and
        /// the right-side lists do the same for the right file. Only the file constructor and
        /// LoadFromFile fill them.
        /// </summary>
        [NonSerialized]
        private List<long> m_leftLen = new List<long>();
        private List<Algorithm.Diff> m_differences;
        /// <summary>
        /// Stream position at which GetReaderPos last subtracted a correction, held in m_oldDelta;
        /// while the stream stays at that position, the same correction is applied again.
        /// </summary>
        [NonSerialized]
        private long m_deltaPos;
        /// <summary>
        /// Running total of UTF-8 bytes beyond chars for the lines read since the stream last
        /// moved; GetReaderPos sets it back to zero when the stream position changes.
        /// </summary>
        [NonSerialized]
        private long m_deltaPosCurrentLine;
        private List<ILineWrapper> m_LeftLinesList = new List<ILineWrapper>();
        /// <summary>
        /// Left file path, kept through saving so LoadFromFile can reopen it; a blank path means
        /// that side has no file and no lines.
        /// </summary>
        private string m_leftFile;
        [NonSerialized]
        private BufferedFileReader m_leftReader;
        [NonSerialized]
        private List<long> m_leftPos = new List<long>();
        [NonSerialized]
        private ObservableList<IMergeBlock> m_MergeBlockList = new ObservableList<IMergeBlock>();
        [NonSerialized]
        private long m_oldDelta;
        [NonSerialized]
        private int m_oldLen = -1;
        /// <summary>
        /// Stream position at the previous GetReaderPos call; it is -1 until the first call, and
        /// the drift checks run only once it is positive.
        /// </summary>
        [NonSerialized]
        private long m_oldPos = -1;
        [NonSerialized]
        private List<long> m_rightLen = new List<long>();
        private List<ILineWrapper> m_RightLinesList = new List<ILineWrapper>();
        private string m_rightFile;
        [NonSerialized]
        private BufferedFileReader m_rightReader;
        [NonSerialized]
        private List<long> m_rightPos = new List<long>();
        private string[] m_RawLeftLines;
        private string[] m_RawRightLines;
        private string m_Text1;
        private int m_Text1Length;
        private string m_Text2;
        private int m_Text2Length;
        /// <summary>
        /// Null texts become empty, and splitting an empty string gives one empty line, so the
        /// count is 1. Text1 and Text2 are kept only when saveText is true, while the lengths count
        /// every char, including line breaks.
        /// </summary>
        public FileDifferenceInputOutput(string text1, string text2, bool saveText = false)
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
                m_RawLeftLines = text1.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                m_RawRightLines = text2.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            }
            catch (Exception)
            {
                m_RawLeftLines = CreateArray(text1);
                m_RawRightLines = CreateArray(text2);
            }

            RawLeftLinesCount = m_RawLeftLines.Length;
            RawRightLinesCount = m_RawRightLines.Length;
            if (saveText == true)
            {
                m_Text1 = text1;
                m_Text2 = text2;
            }
            m_Text1Length = text1.Length;
            m_Text2Length = text2.Length;
        }

        /// <summary>
        /// A null or blank path reads as TextReader.Null, which gives zero lines and length 0 for
        /// that side. Files are decoded as UTF-8, the same encoding ReadLines uses to count bytes.
        /// </summary>
        public FileDifferenceInputOutput(string leftFile, string rightFile)
        {
            m_leftFile = leftFile;
            m_rightFile = rightFile;
            var generateFileLeft = String.IsNullOrWhiteSpace(m_leftFile);
            var generateFileRight = String.IsNullOrWhiteSpace(m_rightFile);
            using (TextReader leftReader = (generateFileLeft)?TextReader.Null:new StreamReader(m_leftFile, Encoding.UTF8))
            {
                using (TextReader rightReader = (generateFileRight)?TextReader.Null:new StreamReader(m_rightFile, Encoding.UTF8))
                {
                    m_RawLeftLines = ReadLines(leftReader, out m_Text1Length, m_leftPos, m_leftLen);
                    m_RawRightLines = ReadLines(rightReader, out m_Text2Length, m_rightPos, m_rightLen);
                }
            }

            RawLeftLinesCount = m_RawLeftLines.Length;
            RawRightLinesCount = m_RawRightLines.Length;
        }

        /// <summary>
        /// Used by LoadFromFile, which sets the fields itself; the field initializers still create
        /// the empty offset lists and block list.
        /// </summary>
        internal FileDifferenceInputOutput()
        { }

        /// <summary>
        /// Assigning appends the given diffs to the existing list rather than replacing it, and the
        /// list is created on first assignment. The LeftLineList, MergedBlocks and RightLineList
        /// setters work the same way.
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

        /// <summary>
        /// Setting the array also refreshes RawLeftLinesCount, with null giving 0. The constructors
        /// and LoadFromFile also set the count directly, so it can stay nonzero while the array is
        /// null after WriteToFile.
        /// </summary>
        public string[] RawLeftLines
        {
            get { return m_RawLeftLines; }
            set
            {
                m_RawLeftLines = value;
                RawLeftLinesCount = m_RawLeftLines == null ? 0 : m_RawLeftLines.Length;
            }
        }

        public string[] RawRightLines
        {
            get { return m_RawRightLines; }
            set
            {
                m_RawRightLines = value;
                RawRightLinesCount = m_RawRightLines == null ? 0 : m_RawRightLines.Length;
            }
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

        public string Text1
        {
            get { return m_Text1; }
            set { m_Text1 = value; }
        }

        public int Text1Length
        {
            get { return m_Text1Length; }
        }

        public string Text2
        {
            get { return m_Text2; }
            set { m_Text2 = value; }
        }

        public int Text2Length
        {
            get { return m_Text2Length; }
        }

        public int RawLeftLinesCount { get; private set; }

        public int RawRightLinesCount { get; private set; }

        /// <summary>
        /// Drops the raw lines and differences; the counts, lengths, line lists and file readers
        /// are left as they are.
        /// </summary>
        public void Dispose()
        {
            m_RawLeftLines = null;
            m_RawRightLines = null;
            m_differences = null;
        }

        /// <summary>
        /// Reads the StreamReader's private charPos, charLen and stream fields through reflection,
        /// so textReader must be a reader that has those fields. The base value is the stream
        /// position, minus the chars buffered, plus the chars already consumed. It matches the byte
        /// position only when every char took one byte.
        /// </summary>
        public long GetReaderPos(TextReader textReader)
        {
            var privateFlags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField;
            var charPos = (int)textReader.GetType().InvokeMember("charPos", privateFlags, null, textReader, null);
            var charLen = (int)textReader.GetType().InvokeMember("charLen", privateFlags, null, textReader, null);
            var stream = (Stream)textReader.GetType().InvokeMember("stream", privateFlags, null, textReader, null);
            var result = stream.Position - charLen + charPos;
            // When the stream has moved since the last call, any bytes it advanced beyond the
            // chars now buffered are subtracted. For example, going from 1024 to 2048 with charLen
            // 1000 gives a delta of 24, so 24 is subtracted and stored together with position
            // 2048.
            if (m_oldPos > 0 && m_oldPos != stream.Position)
            {
                var delta = stream.Position - m_oldPos - charLen;
                if (delta > 0)
                {
                    result -= delta;
                    m_oldDelta = delta;
                    m_deltaPos = stream.Position;
                }
            }
            else
            {
                // If the stream has not moved, the correction stored for this same position is
                // subtracted again, so every line decoded from one buffer gets the same
                // correction. Any other position clears it.
                if (m_deltaPos == stream.Position)
                {
                    result -= m_oldDelta;
                }
                else
                {
                    m_deltaPos = -1;
                    m_oldDelta = 0;
                }
            }
            // A stream move means a new buffer, so the per-line extra-byte total kept by the
            // callers starts again from zero.
            if (m_oldPos > 0 && m_oldPos != stream.Position && m_deltaPosCurrentLine != 0)
            {
                m_deltaPosCurrentLine = 0;
            }
            m_oldLen = charLen;
            m_oldPos = stream.Position;

            return result;
        }

        /// <summary>
        /// Builds and returns a new instance from a file written by WriteToFile; the instance it is
        /// called on is left unchanged. Values are read in exactly the order WriteToFile writes
        /// them, so a change to one method needs the same change in the other. The binder rejects
        /// any type outside its allowed set.
        /// </summary>
        public FileDifferenceInputOutput LoadFromFile(string fname)
        {
            using (Stream stream = File.Open(fname, FileMode.Open))
            {
                BinaryFormatter bin = new BinaryFormatter();
                bin.Binder = new DifferenceDataBinder();

                // Each list is stored as an int count followed by that many objects.
                var diffSize = (int)bin.Deserialize(stream);
                FileDifferenceInputOutput diffInOut = new FileDifferenceInputOutput();
                diffInOut.m_differences = new List<Algorithm.Diff>();
                for (int i = 0; i < diffSize; i++)
                {
                    var diff = (Algorithm.Diff)bin.Deserialize(stream);
                    diffInOut.m_differences.Add(diff);
                }
                diffSize = (int)bin.Deserialize(stream);
                diffInOut.m_LeftLinesList = new List<ILineWrapper>();
                for (int i = 0; i < diffSize; i++)
                {
                    var diff = (ILineWrapper)bin.Deserialize(stream);
                    diffInOut.m_LeftLinesList.Add(diff);
                }
                diffSize = (int)bin.Deserialize(stream);
                diffInOut.m_RightLinesList = new List<ILineWrapper>();
                for (int i = 0; i < diffSize; i++)
                {
                    var diff = (ILineWrapper)bin.Deserialize(stream);
                    diffInOut.m_RightLinesList.Add(diff);
                }
                diffInOut.RawLeftLinesCount = (int)bin.Deserialize(stream);
                diffInOut.RawRightLinesCount = (int)bin.Deserialize(stream);
                diffInOut.m_Text1Length = (int)bin.Deserialize(stream);
                diffInOut.m_Text2Length = (int)bin.Deserialize(stream);
                diffInOut.m_leftFile = (string)bin.Deserialize(stream);
                diffInOut.m_rightFile = (string)bin.Deserialize(stream);
                // The stored paths are reopened. A blank path leaves that side without a reader,
                // so its LineWrappers have no file to fetch text from.
                var blankLeft = String.IsNullOrWhiteSpace(diffInOut.m_leftFile);
                var blankRight = String.IsNullOrWhiteSpace(diffInOut.m_rightFile);
                diffInOut.m_leftReader = blankLeft ? null : new BufferedFileReader(diffInOut.m_leftFile, Encoding.UTF8);
                diffInOut.m_rightReader = blankRight ? null : new BufferedFileReader(diffInOut.m_rightFile, Encoding.UTF8);

                // Each LineWrapper first gets the shared reader, so its Text reads from the file
                // at its saved TextPos and TextLen, unless ReadLinesEx below restores the text in
                // memory.
                foreach (var line in diffInOut.LeftLineList)
                {
                    if (line is LineWrapper)
                    {
                        ((LineWrapper)line).FileReader = diffInOut.m_leftReader;
                    }
                }
                foreach (var line in diffInOut.RightLineList)
                {
                    if (line is LineWrapper)
                    {
                        ((LineWrapper)line).FileReader = diffInOut.m_rightReader;
                    }
                }
                // Re-reading the files rebuilds the offset tables. It restores in-memory text only
                // for lines whose start offset and byte length still match the saved ones; the
                // other lines keep reading through the reader.
                using (TextReader leftReader = blankLeft ? TextReader.Null : new StreamReader(diffInOut.m_leftFile, Encoding.UTF8))
                {
                    using (TextReader rightReader = blankRight ? TextReader.Null : new StreamReader(diffInOut.m_rightFile, Encoding.UTF8))
                    {
                        ReadLinesEx(diffInOut.LeftLineList, leftReader, diffInOut.m_leftPos, diffInOut.m_leftLen);
                        ReadLinesEx(diffInOut.RightLineList, rightReader, diffInOut.m_rightPos, diffInOut.m_rightLen);
                    }
                }
                // Merge blocks are not part of the saved data, so CreateMergeBlocks is run on the
                // loaded object before it is returned.
                AbstractDifferenceReader.CreateMergeBlocks(diffInOut);
                return diffInOut;
            }
        }

        /// <summary>
        /// This clears the raw line arrays and every LineWrapper's text, so the object can no
        /// longer supply text from memory after saving. The offset tables must have been filled by
        /// the file constructor or LoadFromFile, because RawIndex indexes into them.
        /// </summary>
        public void WriteToFile(string fname)
        {
            m_RawLeftLines = null;
            m_RawRightLines = null;

            // RawIndex picks the line's entry in the offset tables, so a RawIndex outside their
            // range throws here before anything is written. Entries that are not LineWrapper are
            // skipped.
            for (int i = 0; i < LeftLineList.Count; i++)
            {
                if (LeftLineList[i] is LineWrapper)
                {
                    ((LineWrapper)LeftLineList[i]).TextPos = m_leftPos[((LineWrapper)LeftLineList[i]).RawIndex];
                    ((LineWrapper)LeftLineList[i]).TextLen = m_leftLen[((LineWrapper)LeftLineList[i]).RawIndex];
                    ((LineWrapper)LeftLineList[i]).Text = null;
                }
            }

            for (int i = 0; i < RightLineList.Count; i++)
            {
                if (RightLineList[i] is LineWrapper)
                {
                    ((LineWrapper)RightLineList[i]).TextPos = m_rightPos[((LineWrapper)RightLineList[i]).RawIndex];
                    ((LineWrapper)RightLineList[i]).TextLen = m_rightLen[((LineWrapper)RightLineList[i]).RawIndex];
                    ((LineWrapper)RightLineList[i]).Text = null;
                }
            }

            // FileMode.Create overwrites an existing file. The write order below is the format
            // LoadFromFile reads back.
            using (Stream stream = File.Open(fname, FileMode.Create))
            {
                BinaryFormatter bin = new BinaryFormatter();

                // Differences is read here, so it must have been assigned before saving.
                bin.Serialize(stream, Differences.Count);
                foreach (var diff in Differences)
                {
                    bin.Serialize(stream, diff);
                }
                bin.Serialize(stream, LeftLineList.Count);
                foreach (var line in LeftLineList)
                {
                    bin.Serialize(stream, line);
                }
                bin.Serialize(stream, RightLineList.Count);
                foreach (var line in RightLineList)
                {
                    bin.Serialize(stream, line);
                }
                bin.Serialize(stream, RawLeftLinesCount);
                bin.Serialize(stream, RawRightLinesCount);
                bin.Serialize(stream, Text1Length);
                bin.Serialize(stream, Text2Length);
                // Paths are stored as given, so LoadFromFile reopens the same paths, and a
                // relative path resolves against the working directory at load time.
                bin.Serialize(stream, m_leftFile);
                bin.Serialize(stream, m_rightFile);
            }
        }

        /// <summary>
        /// StringReader.ReadLine breaks on CR, LF or CR LF and yields no entry for a trailing
        /// break, so "a", LF, "b", LF gives two lines and empty text gives none.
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
        /// Each line's start offset is the end position computed after the previous line, so the
        /// first line starts at 0. The end position is GetReaderPos plus the running count of extra
        /// UTF-8 bytes. len receives the line's UTF-8 byte count without its break, and textLength
        /// sums chars only.
        /// </summary>
        private string[] ReadLines(TextReader textReader, out int textLength, List<long> pos, List<long> len)
        {
            textLength = 0;
            var rv = new List<string>();
            string line;
            long prevLine = 0;
            // These fields are shared with GetReaderPos and with the pass over the other side, so
            // they are reset before each file is read.
            m_oldPos = -1;
            m_oldLen = -1;
            m_oldDelta = 0;
            m_deltaPos = 0;
            m_deltaPosCurrentLine = 0;
            while ((line = textReader.ReadLine()) != null)
            {
                rv.Add(line);
                var realPos = GetReaderPos(textReader);

                // A line "é" has 1 char but 2 UTF-8 bytes, so delta is 1, and later offsets read
                // from the same buffer shift by one more byte.
                var bytes = Encoding.UTF8.GetBytes(line);
                len.Add(bytes.Length);
                var delta = bytes.Length - line.Length;
                if (delta > 0)
                {
                    m_deltaPosCurrentLine += delta;
                }
                var tmpPos = realPos + m_deltaPosCurrentLine;
                pos.Add(prevLine);
                prevLine = tmpPos;

                textLength += line.Length;
            }
            return rv.ToArray();
        }

        /// <summary>
        /// Walks the file lines and the saved wrappers together, skipping wrappers that are not
        /// LineWrapper, so each file line pairs with the next LineWrapper at or after the current
        /// index. Offsets are computed as in ReadLines. pos and len get entries only for file lines
        /// that found a wrapper.
        /// </summary>
        private void ReadLinesEx(IList<ILineWrapper> lines, TextReader textReader, List<long> pos, List<long> len)
        {
            string line;
            long prevLine = 0;
            int currentLine = 0;
            m_oldPos = -1;
            m_oldLen = -1;
            m_oldDelta = 0;
            m_deltaPos = 0;
            m_deltaPosCurrentLine = 0;
            while ((line = textReader.ReadLine()) != null)
            {
                while (currentLine < lines.Count && !(lines[currentLine] is LineWrapper))
                {
                    currentLine++;
                }
                if (currentLine < lines.Count && lines[currentLine] is LineWrapper)
                {
                    var ll = (LineWrapper)lines[currentLine];
                    var realPos = GetReaderPos(textReader);

                    var bytes = Encoding.UTF8.GetBytes(line);
                    var delta = bytes.Length - line.Length;
                    if (delta > 0)
                    {
                        m_deltaPosCurrentLine += delta;
                    }
                    var tmpPos = realPos + m_deltaPosCurrentLine;
                    pos.Add(prevLine);
                    len.Add(bytes.Length);
                    // Text is restored only when both the byte length and the start offset equal
                    // the saved values. Clearing FileReader then makes Text return the in-memory
                    // value.
                    if (ll != null && ll.TextLen == bytes.Length && prevLine == ll.TextPos)
                    {
                        ll.Text = line;
                        ll.FileReader = null;
                    }
                    prevLine = tmpPos;
                }

                currentLine++;
            }
        }

        /// <summary>
        /// Limits what the formatter may create while loading. A type name is resolved and returned
        /// only if IsAllowedType accepts it; anything else stops the load with a
        /// SerializationException.
        /// </summary>
        private sealed class DifferenceDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType with throwOnError false returns null for a name it cannot resolve,
                // which also ends in the exception below.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && IsAllowedType(type))
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in difference file: " + typeName);
            }

            /// <summary>
            /// Arrays are judged by their element type, and generics by every argument plus their
            /// definition. For example, List&lt;LineWrapper&gt; passes, while Dictionary&lt;string,
            /// int&gt; fails because its definition is not List&lt;&gt;, not Nullable&lt;&gt; and
            /// not from this assembly.
            /// </summary>
            private static bool IsAllowedType(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowedType(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    foreach (var argument in type.GetGenericArguments())
                    {
                        if (!IsAllowedType(argument))
                        {
                            return false;
                        }
                    }
                    var definition = type.GetGenericTypeDefinition();
                    return definition == typeof(List<>)
                        || definition.Assembly == typeof(FileDifferenceInputOutput).Assembly
                        || definition == typeof(Nullable<>);
                }
                // A non-generic type passes if it comes from this assembly, is string, or is a
                // value type from the core library that defines object, such as int or long.
                return type.Assembly == typeof(FileDifferenceInputOutput).Assembly
                    || type == typeof(string)
                    || (type.IsValueType && type.Assembly == typeof(object).Assembly);
            }
        }
    }
}
