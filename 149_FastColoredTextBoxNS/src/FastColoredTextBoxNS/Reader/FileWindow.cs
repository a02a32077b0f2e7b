/*
 * A FileWindow is one contiguous piece of a large file that the OnDiskEditor loads and unloads on
 * demand. It records where the piece sits in the temporary file, its byte size, its line count and
 * the absolute number of its first line, and it may also hold the bytes in memory. Bytes are read
 * lazily through the editor's ReadOrginalBlock and edited through a cached EnhancedFileTextSource.
 * ClearCache or UpdateBytes copy edited text back into the block, and the dirty flag keeps that
 * block from being dropped. Split, GetBloack, Merge, MergeSplit and Split2 cut or join windows,
 * and WriteToStream writes dirty windows from memory and clean ones from disk.
 */
using System;
using System.Text;
using System.IO;
using FastColoredTextBoxNS.Controls;
using FastColoredTextBoxNS.Source;

namespace FastColoredTextBoxNS.Reader
{
    public class FileWindow : ICloneable
    {

        /// <summary>
        /// Shared editor that supplies the encoding and the original bytes, and whose text box
        /// Split2 reads when splitting a dirty window.
        /// </summary>
        OnDiskEditor m_onDiskEditor;

        /// <summary>
        /// Byte offset of this window in the temporary file; Split2 sets it to -1 on both halves of
        /// a dirty window.
        /// </summary>
        long m_startPosition = 0L;
        long m_size = 0L;

        /// <summary>
        /// m_isDerty means the in-memory block is the only copy of this window's text.
        /// m_isDertyCache means the cached text source holds edits that ClearCache has not yet
        /// copied into the block.
        /// </summary>
        bool m_isDerty = false;
        bool m_isDertyCache = false;

        string m_tempFileName = null;
        long m_lineNumberStartValue = 0L;

        /// <summary>
        /// In-memory bytes of the window; null means GetDataStream will read them from disk on
        /// demand.
        /// </summary>
        byte[] m_dataBlcok = null;

        int m_linesCount;

        /// <summary>
        /// Set only when GetDataStream reads from disk, and copied by Clone.
        /// </summary>
        System.DateTime m_dateFetch;

        /// <summary>
        /// Seam records written by MergeSplit: the byte size and line count of the window merged
        /// below (m_splitSize and m_splitLines) or above (the Up pair). Split2 reads them to cut a
        /// clean window apart again, treats -1 as "nothing recorded", and resets them afterwards.
        /// </summary>
        long m_splitSize;
        int m_splitLines;
        long m_splitSizeUp;
        int m_splitLinesUp;

        EnhancedFileTextSource m_cachedTextSource = null;

        /// <summary>
        /// Gets or sets cached textsource.
        /// </summary>
        public EnhancedFileTextSource CachedTextSource
        {
            get
            {
                return m_cachedTextSource;
            }
            set
            {
                m_cachedTextSource = value;
            }
        }

        public int LinesCount
        {
            get
            {
                return m_linesCount;
            }
            set
            {
                m_linesCount = value;
            }
        }

        /// <summary>
        /// Gets or sets start position of window within temporary file.
        /// </summary>
        public long StartPosition
        {
            get
            {
                return m_startPosition;
            }
            set
            {
                m_startPosition = value;
            }
        }

        /// <summary>
        /// Gets or sets window size.
        /// </summary>
        public long Size
        {
            get
            {
                return m_size;
            }
            set
            {
                m_size = value;
            }
        }

        /// <summary>
        /// Gets or sets temporary filename.
        /// </summary>
        public string TempFileName
        {
            get
            {
                return m_tempFileName;
            }
            set
            {
                m_tempFileName = value;
            }
        }

        /// <summary>
        /// True for modified window.
        /// </summary>
        public bool IsDerty
        {
            get { return m_isDerty; }
            // Setting true also raises m_isDertyCache, so ClearCache will capture the bytes.
            // Setting false leaves that flag as it is.
            set
            {
                m_isDerty = value;
                if (m_isDerty)
                    m_isDertyCache = true;
            }
        }

        /// <summary>
        /// Gets or sets absolute line number of first window line.
        /// </summary>
        public long LineNumberStartValue
        {
            get
            {
                return m_lineNumberStartValue;
            }
            set
            {
                m_lineNumberStartValue = value;
            }
        }


        public FileWindow(OnDiskEditor onDiskEditor)
        {
            m_onDiskEditor = onDiskEditor;
        }

        /// <summary>
        /// Builds the text source once, from a stream that by default does not keep the block in
        /// memory, and reuses it until ClearCache disposes it. On reuse it only switches off find
        /// mode.
        /// </summary>
        public EnhancedFileTextSource  GetTextSource(FastColoredTextBox CurrentTB, bool keepInMemory = false )
        {
            if (m_cachedTextSource == null)
            {
                m_cachedTextSource = new EnhancedFileTextSource(CurrentTB, m_onDiskEditor );
                m_cachedTextSource.OpenStream(GetDataStream(keepInMemory), m_onDiskEditor.CurrentEncoding);
            }
            else
            {
                if (m_cachedTextSource.IsFindMode )
                {
                    m_cachedTextSource.IsFindMode = false;
                }
            }
            return m_cachedTextSource;
        }

        /// <summary>
        /// Does nothing when no text source is cached. Otherwise it lets the text source decide
        /// whether edits exist and, if so, copies its bytes into m_dataBlcok before disposing it,
        /// so the edits survive and later reads come from memory.
        /// </summary>
        public void ClearCache()
        {
            if (m_cachedTextSource == null)
                return;

            // For a clean window, IsChanged feeds IsDerty, and the setter raises the cache flag.
            // For a window that is already dirty, only the cache flag is refreshed, so an
            // unchanged source costs no byte copy.
            if (!IsDerty)
            {
                IsDerty = m_cachedTextSource.IsChanged();
            }
            else
            {
                m_isDertyCache = m_cachedTextSource.IsChanged();
            }
            if (m_isDertyCache)
            {
                m_dataBlcok = m_cachedTextSource.GetTextBytes(m_onDiskEditor.CurrentEncoding);
                m_isDertyCache = false;
            }
            if (m_cachedTextSource != null)
                m_cachedTextSource.ForceDispose();
            m_cachedTextSource = null;
        }

        /// <summary>
        /// With no block loaded, it reads one through the editor. When keepInMemory is false, the
        /// field is cleared again, but the returned MemoryStream still wraps that array. With a
        /// block loaded, no disk read happens.
        /// </summary>
        public Stream GetDataStream(bool keepInMemory = true)
        {
            MemoryStream memoryStream = null;
            if (m_dataBlcok == null)
            {
                m_dataBlcok = m_onDiskEditor.ReadOrginalBlock(this );
                m_dateFetch = System.DateTime.Now; 
                memoryStream = new MemoryStream(m_dataBlcok);
                if (!keepInMemory)
                {
                    m_dataBlcok = null;
                }
            }
            else
            {
                memoryStream = new MemoryStream(m_dataBlcok);
            }
            return memoryStream;
        }

        /// <summary>
        /// Locks on the instance so cleaning does not interleave with another Clean call. Dirty
        /// blocks are kept because they hold text that is not on disk, while clean blocks can be
        /// dropped and reread later.
        /// </summary>
        internal void Clean()
        {
            lock(this)
            {
                ClearCache();
                if (m_dataBlcok != null && !IsDerty)
                {
                    m_dataBlcok = null;
                }
            }
        }
        
        /// <summary>
        /// Updates text of window from tb.
        /// </summary>
        internal void UpdateBytes(EnhancedTextBox fastColoredTextBox1, bool bActive = true)
        {
            if (m_cachedTextSource != null)
            {
                m_dataBlcok = m_cachedTextSource.GetTextBytes(m_onDiskEditor.CurrentEncoding);
            }
            else
            {
                if (!bActive)
                    return;
                m_dataBlcok = fastColoredTextBox1.GetTextBytes(m_onDiskEditor.CurrentEncoding);
            }
            // Size follows the encoded byte length, not the character count.
            m_size = m_dataBlcok.Length;
        }



        /// <summary>
        /// Splits window
        /// </summary>
        internal FileWindow Split(Place place, Encoding enc, bool updateSourceWindow = true )
        {
            return DoSplit(place, enc, updateSourceWindow);
        }

        internal FileWindow GetBloack(Place startPlace, Encoding enc)
        {
            return DoSplit(startPlace, enc, false);
        }


        /// <summary>
        /// Copies the text from startPlace to endIndex into a new dirty window and leaves this
        /// window unchanged. Example: startPlace.iLine 2 and endIndex.iLine 5 give a LinesCount of
        /// 3.
        /// </summary>
        internal FileWindow GetBloack(Place startPlace, Place endIndex, Encoding enc)
        {
            FileWindow firstPart = new FileWindow(m_onDiskEditor);
            StringBuilder content = new StringBuilder();
            string line;
            using (MemoryStream memFirstPart = new MemoryStream())
            {
                using (StreamWriter swFirstPart = new StreamWriter(memFirstPart, enc))
                {
                    using (StreamReader sr = new StreamReader(GetDataStream(), enc))
                    {
                        int i = 0;
                        // ReadLine drops each line ending, and WriteLine adds the writer's own
                        // newline, so the copy uses that newline whatever the source used.
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (i > endIndex.iLine && endIndex.iLine != -1)
                                break;

                            // Lines after startPlace are copied whole, except the end line, which
                            // is cut at its iChar, and the start line is
                            // copied from iChar. With endIndex.iLine of -1, reading runs to the
                            // end and the line count is copied from this block.
                            if (i > startPlace.iLine && i != endIndex.iLine)
                                swFirstPart.WriteLine(line);
                            else if (i == startPlace.iLine)
                                swFirstPart.WriteLine(line.Substring(startPlace.iChar));
                            else if (i == endIndex.iLine)
                                swFirstPart.Write(line.Substring(0, endIndex.iChar));
                            
                            i++;
                        }
                    }
                }

                // The writers' using blocks have already closed and flushed by this point, so
                // ToArray sees every byte written.
                firstPart.IsDerty = true;
                firstPart.m_dataBlcok = memFirstPart.ToArray();
                firstPart.m_size = firstPart.m_dataBlcok.Length;
                if (endIndex.iLine == -1)
                    firstPart.m_linesCount = m_linesCount;
                else
                    firstPart.m_linesCount = endIndex.iLine - startPlace.iLine;

                return firstPart;
            }
        }

        /// <summary>
        /// Streams this window's lines into two new buffers. Lines before startPlace.iLine go to
        /// the first buffer and lines after it go to the second. The start line is cut at iChar:
        /// its head ends the first buffer with no newline, and its tail opens the second.
        /// </summary>
        private FileWindow DoSplit(Place startPlace, Encoding enc, bool updateSourceWindow)
        {
            FileWindow secondPart = new FileWindow(m_onDiskEditor);
            StringBuilder content = new StringBuilder();
            StringBuilder content2 = new StringBuilder();
            string line;
            using (MemoryStream memFirstPart = new MemoryStream())
            {
                using (MemoryStream memSecondPart = new MemoryStream())
                {
                    using (StreamWriter swFirstPart = new StreamWriter(memFirstPart, enc))
                    {
                        using (StreamWriter swSecondPart = new StreamWriter(memSecondPart, enc))
                        {
                            using (StreamReader sr = new StreamReader(GetDataStream(), enc))
                            {
                                int i = 0;
                                while ((line = sr.ReadLine()) != null)
                                {
                                    // An iLine of -1 sends every line to the first part, so the
                                    // second part ends up empty with zero lines.
                                    if (startPlace.iLine == -1 || i < startPlace.iLine)
                                    {
                                        swFirstPart.WriteLine(line);
                                        i++;
                                        continue;
                                    }
                                    if (i > startPlace.iLine)
                                        swSecondPart.WriteLine(line);
                                    else
                                    {
                                        // If iChar is past the line's end, Substring throws, the
                                        // warning is logged, and that line goes into neither part.
                                        try
                                        {
                                            swFirstPart.Write(line.Substring(0, startPlace.iChar));
                                            swSecondPart.WriteLine(line.Substring(startPlace.iChar));
                                        }
                                        catch (Exception ex)
                                        {
                                              SelsaRen.Common.Logging.Logger.Warning("Split exception: {0}", ex.ToString());
                                        }
                                    }
                                    
                                    i++;
                                }
                            }
                        }
                    }

                    secondPart.IsDerty = true;
                    secondPart.m_dataBlcok = memSecondPart.ToArray();
                    secondPart.m_size = secondPart.m_dataBlcok.Length;
                    // Example: a 10-line window split at iLine 4 gives the second part 10 - 4 = 6
                    // lines and leaves this window with 4.
                    if (startPlace.iLine == -1)
                        secondPart.m_linesCount = 0;
                    else
                        secondPart.m_linesCount = m_linesCount - startPlace.iLine;

                    // With updateSourceWindow false, this window keeps its old bytes, and only the
                    // returned tail is produced.
                    if (updateSourceWindow )
                    {
                        this.IsDerty = true;
                        this.m_dataBlcok = memFirstPart.ToArray();
                        this.m_size = this.m_dataBlcok.Length;
                        if (startPlace.iLine != -1)
                            this.m_linesCount = startPlace.iLine;
                    }
                    return secondPart;
                }
            }
        }

        /// <summary>
        /// Returns copy of this window.
        /// </summary>
        public object Clone()
        {
            FileWindow copy = new FileWindow(this.m_onDiskEditor);
            if (this.m_dataBlcok != null)
                copy.m_dataBlcok = (byte[])m_dataBlcok.Clone();
            copy.m_dateFetch = new DateTime(m_dateFetch.Ticks);
            copy.IsDerty = this.m_isDerty;
            copy.m_lineNumberStartValue = this.m_lineNumberStartValue;
            copy.m_linesCount = this.m_linesCount;
            copy.m_size = this.m_size;
            copy.m_startPosition = this.m_startPosition;
            copy.m_tempFileName = this.m_tempFileName;
            return copy;
        }
       
        /// <summary>
        /// Appends Fp2's bytes directly after this window's bytes, with no separator.
        /// </summary>
        internal void Merge(FileWindow Fp2, Encoding enc)
        {
            
            StringBuilder content = new StringBuilder();

            using (MemoryStream memFirstPart = new MemoryStream())
            {
                using (StreamWriter swFirstPart = new StreamWriter(memFirstPart, enc))
                {
                    byte[] combinedArray = new byte[this.m_size + Fp2.m_size];
                    // Called for its side effect: it loads this window's block if absent and keeps
                    // it, because keepInMemory defaults to true.
                    GetDataStream();
                    Array.Copy(this.m_dataBlcok, combinedArray, this.m_size);
                    StreamReader streamPart2 = new StreamReader(Fp2.GetDataStream());

                    

                    Array.Copy(Fp2.m_dataBlcok, 0, combinedArray, this.m_size, Fp2.m_size);
                    this.m_dataBlcok = combinedArray;
                    this.m_size = combinedArray.Length;
                    this.IsDerty = true;
                    // The joined block is counted one line short of the sum, so the seam counts as
                    // a single line. The clamp keeps at least one line, for example when both
                    // windows had a LinesCount of 0.
                    this.m_linesCount = this.m_linesCount + Fp2.m_linesCount - 1;
                    if (this.m_linesCount <= 0)
                        this.m_linesCount = 1;
                }
            }
        }
        
        /// <summary>
        /// Cuts a large window in two and returns the part to unload.
        /// </summary>
        private FileWindow Split2(long maxSize, Encoding enc, int dir = 1)
        {
            FileWindow secondPart = new FileWindow(m_onDiskEditor);

            if (IsDerty)
            {
                EnhancedFileTextSource ets = this.m_onDiskEditor.FastTextEdit.TextSource as EnhancedFileTextSource;
                int halfLines = m_linesCount / 2;

                if (dir == 1) // remove top block
                {
                    secondPart.m_dataBlcok = ets.GetTextBytes(enc, 0, halfLines, true);
                    this.m_dataBlcok = ets.GetTextBytes(enc, halfLines , m_linesCount, true);

                    secondPart.LinesCount = halfLines;
                    this.LinesCount = this.LinesCount - halfLines;

                    secondPart.LineNumberStartValue = this.LineNumberStartValue;
                    this.LineNumberStartValue = this.LineNumberStartValue + halfLines;
                }
                else
                {
                    this.m_dataBlcok = ets.GetTextBytes(enc, 0, halfLines ,true);
                    secondPart.m_dataBlcok = ets.GetTextBytes(enc, halfLines, m_linesCount, true);



                    secondPart.LinesCount = this.LinesCount - halfLines;
                    this.LinesCount = halfLines;

                    secondPart.LineNumberStartValue = this.LineNumberStartValue + halfLines;
                }
                // The halves no longer match any range in the temporary file, so both start
                // positions become -1.
                secondPart.StartPosition = -1;
                this.StartPosition = -1;

                secondPart.IsDerty = true;
                secondPart.m_size = secondPart.m_dataBlcok.Length;
                this.m_size = this.m_dataBlcok.Length;

                this.m_splitSize = m_splitSizeUp = -1;

                return secondPart;
            }
            // For a clean window, the recorded seam is used. With dir 1, the returned part takes
            // the leading bytes that were here before the last merge below, and this window keeps
            // the trailing m_splitSize bytes. Example: 100 bytes with a seam of 40 return bytes 0
            // to 59, and this window keeps 60 to 99 with its start position raised by 60.
            if (dir == 1)
            {
                if (this.m_splitSize == -1)
                {
                    return null;
                }
                secondPart.StartPosition = this.StartPosition;
                secondPart.Size = m_size - this.m_splitSize;
                secondPart.m_dataBlcok = new byte[secondPart.Size];
                secondPart.LinesCount = m_linesCount - m_splitLines;
                secondPart.LineNumberStartValue = LineNumberStartValue;
                secondPart.IsDerty = IsDerty;

                Array.Copy(m_dataBlcok, secondPart.m_dataBlcok, secondPart.Size);

                byte[] localArray = m_dataBlcok;
                m_dataBlcok = new byte[Size - secondPart.Size];

                Array.Copy(localArray, secondPart.Size, m_dataBlcok, 0, Size - secondPart.Size);

                // update local
                m_startPosition += secondPart.Size;
                m_size -= secondPart.Size;
                m_linesCount -= secondPart.m_linesCount;
                m_lineNumberStartValue += secondPart.m_linesCount;
            }
            else
            {
                // With dir other than 1, the seam came from a merge above. The returned part takes
                // the bytes after the first m_splitSizeUp bytes, and this window keeps those
                // leading bytes. Example: a seam of 30 in 100 bytes returns bytes 30 to 99.
                if (this.m_splitSizeUp == -1)
                {

                    return null;

                }
                secondPart.StartPosition = this.StartPosition + m_splitSizeUp;
                secondPart.Size = Size - m_splitSizeUp;
                secondPart.m_dataBlcok = new byte[secondPart.Size];
                secondPart.LinesCount = m_linesCount - m_splitLinesUp;
                secondPart.LineNumberStartValue = LineNumberStartValue + m_splitLinesUp;
                secondPart.IsDerty = IsDerty;

                Array.Copy(m_dataBlcok, m_splitSizeUp, secondPart.m_dataBlcok, 0, secondPart.Size);

                byte[] localArray = m_dataBlcok;
                m_dataBlcok = new byte[m_splitSizeUp];

                Array.Copy(localArray, m_dataBlcok, Size - secondPart.Size);

                // update local
                m_size -= secondPart.Size;
                m_linesCount -= secondPart.m_linesCount;
            }

            // restore memory
            m_splitSize = -1;
            m_splitLines = -1;
            m_splitSizeUp = -1;
            m_splitLinesUp = -1;
            

            return secondPart;
        }

       

        /// <summary> 
        /// Merge with a window fw
        /// </summary>
        internal FileWindow MergeSplit(FileWindow fw, Encoding enc, long maxSize, int dir = 1)
        {
            // (!) reset cache source
            m_cachedTextSource = null;

            FileWindow secondPart = null;
            // Cutting happens only once the window exceeds three times maxSize. The returned part,
            // or null, is handed back to the caller.
            if (m_size > maxSize*3 )
            {
                secondPart = Split2(maxSize, enc, dir);
            }

            StringBuilder content = new StringBuilder();

            using (MemoryStream memFirstPart = new MemoryStream())
            {
                using (StreamWriter swFirstPart = new StreamWriter(memFirstPart, enc))
                {
                    
                    // mem tracking
                    if (dir == 1)
                    {
                        this.m_splitSize = fw.m_size;
                        this.m_splitLines = fw.m_linesCount;
                    }
                    else
                    {
                        this.m_splitSizeUp = fw.m_size;
                        this.m_splitLinesUp = fw.m_linesCount;
                    }

                    byte[] combinedArray = new byte[this.m_size + fw.m_size];
                    // Both calls load the blocks into memory for the byte copies that follow.
                    StreamReader streamPart2 = new StreamReader(fw.GetDataStream());
                    GetDataStream();
                    if (dir == 1)
                    {
                        Array.Copy(m_dataBlcok, combinedArray, m_size);
                        Array.Copy(fw.m_dataBlcok, 0, combinedArray, m_size, fw.m_size);
                    }
                    else
                    {
                        // Prepending fw means the merged window now starts where fw started, both
                        // in the file and in line numbering.
                        Array.Copy(fw.m_dataBlcok, combinedArray, fw.m_size);
                        Array.Copy(m_dataBlcok,  0, combinedArray, fw.m_size, m_size);
                        this.m_startPosition = fw.m_startPosition;
                        this.m_lineNumberStartValue = fw.m_lineNumberStartValue;
                    }
                    this.m_dataBlcok = combinedArray;
                    this.m_size = combinedArray.Length;
                    this.IsDerty = IsDerty || fw.IsDerty;

                    // Unlike Merge, this method adds the two line counts with no seam adjustment.
                    this.m_linesCount = this.m_linesCount + fw.m_linesCount;
                }
            }
            
            return (secondPart);
                    
             
        }

       

        /// <summary>
        /// Reports empty only for a dirty window whose in-memory block has zero bytes. Clean
        /// windows report false without reading from disk.
        /// </summary>
        internal bool IsEmpty()
        {
            bool bIsEmpty = false;
            if (this.IsDerty && m_dataBlcok != null )
            {
                bIsEmpty = m_dataBlcok.Length == 0;
            }
            return bIsEmpty;
        }

        /// <summary>
        /// Dirty windows are written from memory and clean ones are reread from the editor. The
        /// bytes are decoded with enc and written through sw in chunks of 1024 characters, so the
        /// output takes sw's own encoding.
        /// </summary>
        public void WriteToStream(StreamWriter sw, Encoding enc)
        {
            byte[] localArray;
            if (IsDerty)
            {
                localArray = this.m_dataBlcok;
            }
            else
            {
                localArray = m_onDiskEditor.ReadOrginalBlock(this);
            }
            using (MemoryStream memFirstPart = new MemoryStream(localArray))
            {
                using (StreamReader streamPart2 = new StreamReader(memFirstPart, enc))
                {
                    char[] buffer = new char[1024];

                    int read = 0;
                    while ((read = streamPart2.Read(buffer, 0, 1024)) != 0)
                    {
                        sw.Write(buffer, 0, read);
                    }
                }
            }
        }
    }
}
