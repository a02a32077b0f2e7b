/*
 * Lets a large text file be viewed and edited one slice at a time. The file is split into windows
 * of roughly a megabyte, and only one window is bound to the EnhancedTextBox at a time. Opening a
 * file detects its encoding and queues a background scan that counts newlines and records each
 * window's byte start, size, line count and first line number, raising progress and completion
 * events as it goes. Navigation (GoToLine, ReadWindow, GoToWindow, MergeUp, MergeDown) writes the
 * active window's edits back with UpdateBytes before binding another window through
 * openBindingStream. Copy, cut and paste events from the SelectionManager split, remove or insert
 * windows in the shared m_windows list, after which UpdateLineNumbers renumbers every non-empty
 * window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using FastColoredTextBoxNS.EventArguments;
using FastColoredTextBoxNS.Source;
using SelsaRen.Common.Logging;
using FastColoredTextBoxNS.Controls;

namespace FastColoredTextBoxNS.Reader
{
  /// <summary>
  /// On disk editor
  /// </summary>
    public class OnDiskEditor
    {
        #region Constants
        /// <summary>
        /// Split threshold for the scan: 1024 KB, so WINDOW_SIZE_IN_BYTES is 1,048,576. OpenUtf8
        /// and OpenUtf16 compare a count of characters read against this value.
        /// </summary>
        public const long WINDOW_SIZE_IN_KB = 1024;
        public const long WINDOW_SIZE_IN_BYTES = WINDOW_SIZE_IN_KB * 1024;
        /// <summary>
        /// Interval of the cleanup timer in milliseconds, so 10000 means one tick every ten seconds
        /// while the timer is enabled.
        /// </summary>
        private const double GARBAGE_COLLECTOR_INTERVAL = 10000;    //ms
        // StreamReader's buffer fields are charPos/charLen in .NET Framework and _charPos/_charLen in Mono.
        private static readonly string s_charPosField = typeof(StreamReader).GetField("charPos", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null ? "charPos" : "_charPos";
        /// <summary>
        /// OpenUtf8 and OpenUtf16 read both resolved names through InvokeMember. They use them to
        /// learn how much of the reader's decoded buffer is still unread, which turns a character
        /// count back into a byte offset in the base stream.
        /// </summary>
        private static readonly string s_charLenField = typeof(StreamReader).GetField("charLen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null ? "charLen" : "_charLen";
        #endregion Constants

        #region Events
        /// <summary>
        /// Occurs when total lines count changed.
        /// </summary>
        public event EventHandler TotalLinesCountChanged;

        /// <summary>
        /// Called the total lines count changed event.
        /// </summary>
       protected void OnTotalLinesCountChanged()
       {
           // With no subscribers the delegate is null, so raising does nothing. TotalLinesCount's
           // setter calls this on every assignment, even when the value is unchanged.
           if (TotalLinesCountChanged != null)
           {
               TotalLinesCountChanged(this, EventArgs.Empty);
           }
       }

        /// <summary>
        /// Occurs when [request go to line].
        /// </summary>
        public event EventHandler<GoToLineEventArgs> RequestGoToLine;

        /// <summary>
        /// Called the request go to line event.
        /// </summary>
        /// <param name="lineNumber">The line number.</param>
        /// <param name="carretPlace">The carret place.</param>
        protected void OnRequestGoToLine(int lineNumber, Place carretPlace)
        {
            if (RequestGoToLine != null)
            {
                // The cut handler raises this to ask the owner to move the caret to the start of
                // the removed range.
                RequestGoToLine(this, new GoToLineEventArgs(lineNumber, carretPlace));
            }
        }

        /// <summary>
        /// Occurs when [file initialize started].
        /// </summary>
        public event EventHandler FileInitializeStarted;

        /// <summary>
        /// Called the file initialize started event.
        /// </summary>
        /// <param name="o">The o.</param>
        protected void OnFileInitializeStarted(object o)
        {
            // Takes an object so that it can be queued directly as a ThreadPool WaitCallback; the
            // argument is ignored. It runs on a pool thread, so handlers that touch controls must
            // marshal to the UI thread.
            if (FileInitializeStarted != null)
            {
                FileInitializeStarted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when [file initialize completed].
        /// </summary>
        public event EventHandler FileInitializeCompleted;

        /// <summary>
        /// Called the file initialize completed event.
        /// </summary>
        /// <param name="o">The o.</param>
        protected void OnFileInitializeCompleted(object o)
        {
            // Queued only when the scan ends with the text box still alive, on a pool thread like
            // the other raisers here.
            if (FileInitializeCompleted != null)
            {
                FileInitializeCompleted(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Occurs when [parse progress].
        /// </summary>
        public event EventHandler ParseProgress;
        /// <summary>
        /// Called the parse progress event.
        /// </summary>
        /// <param name="o">The o.</param>
        protected void OnParseProgress(object o)
        {
            // Queued by AddWindow; because the scans force it, it fires once per window added.
            if (ParseProgress != null)
            {
                ParseProgress(this, EventArgs.Empty);
            }
        }
        #endregion Events

        #region Variables
        /// <summary>
        /// The m_file path
        /// </summary>
        private string m_filePath;
        /// <summary>
        /// The m_windows
        /// </summary>
        private List<FileWindow> m_windows;
        /// <summary>
        /// The m_current encoding
        /// </summary>
        private Encoding m_currentEncoding = Encoding.Unicode;
        /// <summary>
        /// Gets the current encoding.
        /// </summary>
        /// <value>The current encoding.</value>
        public Encoding CurrentEncoding
        {
            // Unicode (UTF-16) until OpenFile replaces it with the detector's result. Every split,
            // merge, read and write in this class passes this value.
            get { return m_currentEncoding; }
            private set { m_currentEncoding = value; }
        }

        /// <summary>
        /// Gets the windows.
        /// </summary>
        /// <value>The windows.</value>
        public List<FileWindow> Windows
        {
            // Returns the live list, not a copy, so callers see the same list that the background
            // scan locks and fills.
            get { return m_windows; }
        }

        /// <summary>
        /// The garbage collector timer
        /// </summary>
        private System.Timers.Timer m_garbageCollector;
        /// <summary>
        /// The m_active window
        /// </summary>
        private FileWindow m_activeWindow;
        /// <summary>
        /// Gets the active window.
        /// </summary>
        /// <value>The active window.</value>
        public FileWindow ActiveWindow
        {
            get { return m_activeWindow; }
        }

        /// <summary>
        /// The m_selection window
        /// </summary>
        private FileWindow m_selectionWindow;
        /// <summary>
        /// Gets the selection window.
        /// </summary>
        /// <value>The selection window.</value>
        public FileWindow SelectionWindow
        {
            // GoToLine records the window it is leaving here when no selection is pending.
            // SelectionChanged with ClearSelectionWindow clears it, and so does GoToLine with
            // selection.
            get { return m_selectionWindow; }
        }

        /// <summary>
        /// The m_cache window
        /// </summary>
        private FileWindow m_cacheWindow;
        /// <summary>
        /// The m_selection manager
        /// </summary>
        private SelectionManager m_selectionManager;
        /// <summary>
        /// The m_total lines count
        /// </summary>
        private long m_totalLinesCount;
        /// <summary>
        /// Gets or sets the total lines count.
        /// </summary>
        /// <value>The total lines count.</value>
        public long TotalLinesCount
        {
            get { return m_totalLinesCount; }
            set
            {
                m_totalLinesCount = value;
                // OpenUtf8 and OpenUtf16 add to this once per window, so the event fires
                // repeatedly during a scan before UpdateLineNumbers sets the final value.
                OnTotalLinesCountChanged();
            }
        }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>The file path.</value>
        public string FilePath
        {
            get
            {
                return m_filePath;
            }
            set
            {
                m_filePath = value;
                // Assigning a path clears all windows at once and starts parsing in the
                // background. A null or empty path only clears.
                OpenFile();
            }
        }

        /// <summary>
        /// The m_fast text edit
        /// </summary>
        private EnhancedTextBox m_fastTextEdit;
        /// <summary>
        /// Gets the fast text edit.
        /// </summary>
        /// <value>The fast text edit.</value>
        public EnhancedTextBox FastTextEdit
        {
            get { return m_fastTextEdit; }
        }

        #endregion Variables

        public OnDiskEditor(EnhancedTextBox fastTextEdit, SelectionManager selectionManager)
        {
            // Subscribes to the selection manager and the text box before any file is open. Copy,
            // cut, paste, select-all, selection and text changes all reach this class through
            // these handlers.
            m_fastTextEdit = fastTextEdit;
            m_selectionManager = selectionManager;
            //selection manager
            m_selectionManager.Copy += new EventHandler<DoCopyEventArgs>(_selectionManager_Copy);
            m_selectionManager.Paste += new EventHandler<DoPasteEventArgs>(_selectionManager_Past);
            m_selectionManager.Cut += new EventHandler<DoCutEventArgs>(_selectionManager_Cut);
            m_selectionManager.SelectAll += new EventHandler<DoSelectAllEventArgs>(_selectionManager_SelectAll);            
            m_fastTextEdit.SelectionChanged += new EventHandler<FastColoredTextBoxNS.Controls.SelectionChangedEventArgs>(m_fastTextEdit_SelectionChanged);
            m_fastTextEdit.TextChanged += new EventHandler<FastColoredTextBoxNS.Controls.TextChangedEventArgs>(m_fastTextEdit_TextChanged);
            m_windows = new List<FileWindow>();            
            // Starts with one empty active window, so ReadWindow, GoToLine and the text handlers
            // have a window before any file is opened.
            m_activeWindow = new FileWindow(this);
            m_windows.Add(m_activeWindow);
            m_garbageCollector = new System.Timers.Timer(GARBAGE_COLLECTOR_INTERVAL);
            m_garbageCollector.Elapsed += new System.Timers.ElapsedEventHandler(GarbageCollector_Elapsed);
            // Created disabled. Both scans set it to disabled again when they finish, so nothing
            // shown here starts it.
            m_garbageCollector.Enabled = false;

        }

        /// <summary>
        /// Handles the TextChanged event of the m_fastTextEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FastColoredTextBoxNS.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void m_fastTextEdit_TextChanged(object sender, FastColoredTextBoxNS.Controls.TextChangedEventArgs e)
        {
            // The text source's count less one is what this class stores as LinesCount, the same
            // rule Cut applies to CachedTextSource.Count.
            int n = m_fastTextEdit.TextSource.Count - 1;
            if (ActiveWindow.LinesCount != n)
            {
                ActiveWindow.LinesCount = n;
                // Renumbering walks every window and raises TotalLinesCountChanged, so it runs
                // only when the active window's count actually changed.
                UpdateLineNumbers();
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the m_fastTextEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FastColoredTextBoxNS.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void m_fastTextEdit_SelectionChanged(object sender, FastColoredTextBoxNS.Controls.SelectionChangedEventArgs e)
        {
            // Dropping the remembered window lets the next window change in GoToLine record a new
            // one.
            if (e.ClearSelectionWindow)
                m_selectionWindow = null;
        }

        /// <summary>
        /// Handles the SelectAll event of the _selectionManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FastColoredTextBoxNS.EventArguments.DoSelectAllEventArgs"/> instance containing the event data.</param>
        private void _selectionManager_SelectAll(object sender, FastColoredTextBoxNS.EventArguments.DoSelectAllEventArgs e)
        {
            bool winodwingMode = false;

            // Windowed select-all is needed only when more than one window exists. With one
            // window, WindowsingMode stays false and no clipboard windows or places are filled in.
            if (m_windows.Count > 1)
            {
                winodwingMode = true;

                e.ClipboardWindow1 = m_windows.First();
                e.ClipboardWindow2 = m_windows.Last();
                e.ClipboardIndex1 = new Place(0, 0);
                // Place(-1, -1) is a marker. Copy checks iLine == -1 and replaces it with the real
                // end of the last window's last line.
                e.ClipboardIndex2 = new Place(-1, -1);//last char of line 
            }

            e.WindowsingMode = winodwingMode;
           
        }

        /// <summary>
        /// Handles the Copy event of the _selectionManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FastColoredTextBoxNS.EventArguments.DoCopyEventArgs"/> instance containing the event data.</param>
        private void _selectionManager_Copy(object sender, FastColoredTextBoxNS.EventArguments.DoCopyEventArgs e)
        {
            // Writes the text box's pending edits into the active window first, so the splits
            // below read current text.
            m_activeWindow.UpdateBytes(m_fastTextEdit, true);

            int ind2 = m_windows.IndexOf(e.ClipboardWindow2);
            // Windows strictly between these two indexes are copied whole. For example, with ind1
            // = 2 and ind2 = 5, windows 3 and 4 go into the list.
            int ind1 = m_windows.IndexOf(e.ClipboardWindow1);

            FileWindow block2 = e.ClipboardWindow2.GetBloack(e.ClipboardIndex2, m_currentEncoding);
            FileWindow block1 = e.ClipboardWindow2.GetBloack(new Place(0, 0), e.ClipboardIndex2, m_currentEncoding);
            // block3 is the part of ClipboardWindow1 taken at ClipboardIndex1. block1 is the part
            // of ClipboardWindow2 from its start to ClipboardIndex2. The list below runs block3,
            // middle windows, block1.
            FileWindow block3 = e.ClipboardWindow1.Split(e.ClipboardIndex1, m_currentEncoding, false);

            List<FileWindow> clipboardContents = new List<FileWindow>();
            clipboardContents.Add(block3);

            for (int i = ind1 + 1; i < ind2; i++)
            {
                clipboardContents.Add(m_windows[i]);
            }

            clipboardContents.Add(block1);

            (m_fastTextEdit.TextSource as EnhancedFileTextSource).IsFindMode = true;
            // The user's selection is cloned so it can be restored after the copy range has been
            // selected temporarily.
            Range originalRange = m_fastTextEdit.Selection.Clone();
            Range range = new Range(m_fastTextEdit);
            range.Start = e.ClipboardIndex1;
            // The range is in text box coordinates, built from the two clipboard places.
            range.End = e.ClipboardIndex2;

            // The select-all marker: the real end is the last character of the file's last window.
            if (e.ClipboardIndex2.iLine == -1)//last char of line
            {
                FileWindow fw = Windows[Windows.Count - 1];

                if (fw == ActiveWindow)
                {
                    // When the last window is bound, its length comes from the text box. For
                    // example, with LineNumberStartValue 1001 and LinesCount 500, the end line is
                    // 1001 + 500 - 2 = 1499.
                    range.End = new Place(m_fastTextEdit.GetLineLength(m_fastTextEdit.LinesCount - 1), (int)m_fastTextEdit.LineNumberStartValue + m_fastTextEdit.LinesCount - 2);
                }
                else
                {
                    EnhancedFileTextSource ts = fw.GetTextSource(m_fastTextEdit, false);
                    Line line = ts[ts.Count - 1];
                    // Otherwise the last window's text source is loaded without binding it, and
                    // the end column is its last line's character count.
                    range.End = new Place(line.Count, (int)fw.LineNumberStartValue + ts.Count - 2);
                }
            }

            // The range is selected only for the duration of ForceCopy. Find mode, switched on
            // just above, stays on during the copy and is switched off after the original
            // selection is restored.
            m_fastTextEdit.Selection = range;
            m_fastTextEdit.ForceCopy();
            m_fastTextEdit.Selection = originalRange;

            (m_fastTextEdit.TextSource as EnhancedFileTextSource).IsFindMode = false;

        }

        /// <summary>
        /// Handles the Cut event of the _selectionManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FastColoredTextBoxNS.EventArguments.DoCutEventArgs"/> instance containing the event data.</param>
        private void _selectionManager_Cut(object sender, FastColoredTextBoxNS.EventArguments.DoCutEventArgs e)
        {
            // Flushes the text box's edits into the active window before any window is removed.
            m_activeWindow.UpdateBytes(m_fastTextEdit, true);

            int ind2 = m_windows.IndexOf(e.ClipboardWindow2);
            int ind1 = m_windows.IndexOf(e.ClipboardWindow1);

            if (e.ClipboardWindow1.CachedTextSource != null)
            {
                // Brings ClipboardWindow1's line count in line with its cached text, using the
                // same count-minus-one rule as the TextChanged handler.
                e.ClipboardWindow1.LinesCount = e.ClipboardWindow1.CachedTextSource.Count - 1;
            }

            List<FileWindow> clipboardContents = new List<FileWindow>();

            // Removes from ind2 down to ind1 + 1, so ClipboardWindow1 stays and the indexes still
            // to be removed are not shifted. For example, ind1 = 2 and ind2 = 5 removes 5, then 4,
            // then 3.
            for (int i = ind2; i > ind1; i--)
            {
                m_windows.RemoveAt(i);
            }

            UpdateLineNumbers();
            // Renumbers and rebinds the active window's stream so the text box reflects the
            // shortened list.
            openBindingStream();

            // Global line = the window's first line number + the line inside the window; for
            // example 1001 + 20 = 1021.
            OnRequestGoToLine((int)e.ClipboardWindow1.LineNumberStartValue + e.ClipboardIndex1.iLine, e.ClipboardIndex1);

            // Paste reads this list back from the manager.
            m_selectionManager.ClipboardContents = clipboardContents;
        }
        
        /// <summary>
        /// Handles the Past event of the _selectionManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FastColoredTextBoxNS.EventArguments.DoPasteEventArgs"/> instance containing the event data.</param>
        private void _selectionManager_Past(object sender, FastColoredTextBoxNS.EventArguments.DoPasteEventArgs e)
        {
            // With no stored contents, paste only renumbers and rebinds.
            if ((m_selectionManager.ClipboardContents != null) && (m_selectionManager.ClipboardContents.Count > 0))
            {
                m_activeWindow.UpdateBytes(m_fastTextEdit, true);

                int ind1 = m_windows.IndexOf(e.Window1);

                // Splits the target window at Index1. e.Window1 keeps the head and w3 becomes the
                // tail; the first clipboard piece is merged onto the head and the last onto the
                // tail.
                FileWindow w3 = e.Window1.Split(e.Index1, m_currentEncoding, true);
                e.Window1.Merge(m_selectionManager.ClipboardContents[0], m_currentEncoding);
                w3.Merge(m_selectionManager.ClipboardContents[m_selectionManager.ClipboardContents.Count - 1], m_currentEncoding);
                m_windows.Insert(ind1 + 1, w3);
                // The middle pieces are each inserted at ind1 + 1, in reverse, so they end up in
                // clipboard order. For contents [A, B, C, D], inserting w3, then C, then B gives
                // head, B, C, w3.
                for (int i = m_selectionManager.ClipboardContents.Count - 2; i >= 1; i--)
                {
                    m_windows.Insert(ind1 + 1, m_selectionManager.ClipboardContents[i]);
                }
            }            

            UpdateLineNumbers();
            // Line numbers have to be correct before rebinding, because openBindingStream relies
            // on the active window's state.
            openBindingStream();
        }

        /// <summary>
        /// Handles the Elapsed event of the GarbageCollector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        private void GarbageCollector_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Timer ticks run on a pool thread. Locking m_windows serialises this with AddWindow,
            // ClearWindows, ReadWindow and the merges.
            lock (m_windows)
            {
                foreach (FileWindow win in m_windows)
                {
                    // The active window is bound to the text box and the cache window is read by
                    // GetLine, so only the other windows are cleaned.
                    if (win != m_activeWindow && win != m_cacheWindow)
                        win.Clean();
                }
            }
        }
        
        /// <summary>
        /// Opens the file.
        /// </summary>
        private void OpenFile()
        {
            //clear windows
            ClearWindows();
           
            // A null or empty path leaves the list cleared and starts no parse.
            if ((m_filePath != null) && (!String.IsNullOrEmpty(m_filePath)))
            {
                CurrentEncoding = EncodingDetector.DetectTextFileEncoding(m_filePath);

                // Only an exact UTF-8 result uses the UTF-8 scanner. Any other detected encoding
                // goes to OpenUtf16, whose offset arithmetic counts two bytes per character.
                if (CurrentEncoding == Encoding.UTF8)
                {
                    // Runs on a pool thread, so OpenFile returns before any window exists.
                    ThreadPool.QueueUserWorkItem(OpenUtf8);
                }
                else
                {
                    ThreadPool.QueueUserWorkItem(OpenUtf16);
                }
            }
        }

        /// <summary>
        /// Opens the utf8.
        /// </summary>
        /// <param name="o">The o.</param>
        private void OpenUtf8(object o)
        {
            // Queued to another pool thread, so the started event can arrive after scanning has
            // already begun.
            ThreadPool.QueueUserWorkItem(OnFileInitializeStarted);
            ClearWindows();

            int nLines = 0;
            // lineNumber is the first line number of the next window, nLines counts '\n'
            // characters in the current window, and symbCount counts the characters it holds.
            long lineNumber = 1;
            long symbCount = 0;
            long position = 0;

            FileWindow win = new FileWindow(this);
            win.StartPosition = 0;

            //reading stream
            bool isSplit = false;
            bool isStopped = false;
            using (StreamReader sr = new StreamReader(m_filePath, m_currentEncoding))
            {
                int i;
                // 10 is the line feed code; windows are cut only after a line feed.
                int n = 10;
                do
                {
                    // Stops the scan if the text box was disposed. isStopped also prevents the
                    // final partial window from being added.
                    if (m_fastTextEdit.IsDisposed)
                    {
                        isStopped = true;
                        break;
                    }
                    i = sr.Read();
                    position++;

                    // isSplit was set when the previous character was a newline past the
                    // threshold, so the cut is made now that the reader has moved one character
                    // beyond it.
                    if (isSplit)
                    {
                        bool endOfFile = i == -1;
                        int charPos = (int)sr.GetType().InvokeMember(s_charPosField,
                System.Reflection.BindingFlags.DeclaredOnly |
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField, null, sr, null);
                        int charLen = (int)sr.GetType().InvokeMember(s_charLenField,
               System.Reflection.BindingFlags.DeclaredOnly |
               System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
               System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField, null, sr, null); ;

                        // BaseStream.Position is how far raw bytes have been pulled into the
                        // buffer. Subtracting charLen and adding charPos moves back by the unread
                        // buffered characters. For example, 4096 - 4096 + 1500 gives 1500.
                        position = sr.BaseStream.Position - charLen + charPos;

                        // The -1 keeps the character just read out of this window, and the next
                        // window starts at it. For example, with a start of 0 and a position of
                        // 1500, Size is 1499 and the next start is 1499.
                        win.Size = position - win.StartPosition - 1;
                        win.LinesCount = nLines;
                        win.LineNumberStartValue = lineNumber;
                        
                        lineNumber += win.LinesCount;

                        // Adds to the running total, raising TotalLinesCountChanged. AddWindow
                        // then forces a progress event.
                        TotalLinesCount += nLines;
                        AddWindow(win, true);

                        win = new FileWindow(this);
                        win.StartPosition = position - 1;
                        isSplit = false;
                        nLines = 0;
                        symbCount = 0;

                        // If the character that triggered the cut was end of file, there is no
                        // tail left to add after the loop.
                        if (endOfFile)
                        {
                            isStopped = true;
                            break;
                        }
                    }

                    symbCount++;

                    if (i == n)
                    {
                        nLines++;
                        // The threshold is tested only at a newline, so windows end on line
                        // boundaries. A single line longer than the threshold stays whole inside
                        // one window.
                        if (symbCount > WINDOW_SIZE_IN_BYTES)
                            isSplit = true;
                    }
                } while (i != -1);

                // The last window runs to the end of the file. Its size has no -1, because no
                // character was read past it.
                if (!isStopped)
                {
                    int charPosition = (int)sr.GetType().InvokeMember(s_charPosField,
                        System.Reflection.BindingFlags.DeclaredOnly |
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField, null, sr, null);
                    int charLength = (int)sr.GetType().InvokeMember(s_charLenField,
                        System.Reflection.BindingFlags.DeclaredOnly |
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField, null, sr, null); ;

                    position = sr.BaseStream.Position - charLength + charPosition;

                    win.Size = position - win.StartPosition;
                    win.LinesCount = nLines;
                    win.LineNumberStartValue = lineNumber;
                    lineNumber += win.LinesCount;

                    AddWindow(win, true);
                }
            }

            // Replaces the running total with the renumbered value, which is 1 plus the sum of the
            // non-empty windows' LinesCount.
            TotalLinesCount = UpdateLineNumbers();
            //stop garbage collection
            m_garbageCollector.Enabled = false;
            // Skips the completion event when the text box was disposed during the scan.
            if (!m_fastTextEdit.IsDisposed)
            {
                ThreadPool.QueueUserWorkItem(OnFileInitializeCompleted);
            }
        }

        /// <summary>
        /// Opens the file
        /// </summary>
        private void OpenUtf16(object o)
        {
            // Same flow as OpenUtf8; only the byte offset arithmetic below differs.
            ThreadPool.QueueUserWorkItem(OnFileInitializeStarted);
            ClearWindows();

            int nLines = 0;
            long lineNumber = 1;
            long symbCount = 0;
            long position = 0;


            FileWindow win = new FileWindow(this);
            win.StartPosition = 0;

            //reading stream
            bool isSplit = false;
            bool isStopped = false;
            using (StreamReader sr = new StreamReader(m_filePath, m_currentEncoding))
            {
                int i;
                int n = 10;
                do
                {
                    if (m_fastTextEdit.IsDisposed)
                    {
                        isStopped = true;
                        break;
                    }
                    i = sr.Read();
                    position++; 

                    if (isSplit)
                    {
                        bool endOfFile = i == -1;
                        int charPos = (int)sr.GetType().InvokeMember(s_charPosField,
                System.Reflection.BindingFlags.DeclaredOnly |
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField, null, sr, null);
                        int charLen = (int)sr.GetType().InvokeMember(s_charLenField,
               System.Reflection.BindingFlags.DeclaredOnly |
               System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
               System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField, null, sr, null);;

                        // Counts two bytes per character. Position - 2 × (unread characters) - 2
                        // is the byte offset of the character just read. For example, Position
                        // 8192, charLen 4096 and charPos 1500 give 2998, the offset of character
                        // 1499.
                        position = sr.BaseStream.Position - 2*charLen + 2*charPos - 2;

                        win.Size = position - win.StartPosition;
                        win.LinesCount = nLines;
                        win.LineNumberStartValue = lineNumber;
                        lineNumber += win.LinesCount;
                        TotalLinesCount += nLines;

                        AddWindow(win, true);

                        win = new FileWindow(this);
                        win.StartPosition = position;
                        isSplit = false;
                        nLines = 0;
                        symbCount = 0;
                        if (endOfFile)
                        {
                            isStopped = true;
                            break;
                        }
                    }

                    symbCount++;

                    if (i == n)
                    {
                        nLines++;
                        // Same rule as OpenUtf8: a cut is decided only at a newline once the
                        // window holds more than WINDOW_SIZE_IN_BYTES characters.
                        if (symbCount > WINDOW_SIZE_IN_BYTES)
                            isSplit = true;
                    }
                } while (i != -1);


                if (!isStopped)
                {
                    int charPosition = (int)sr.GetType().InvokeMember(s_charPosField,
                        System.Reflection.BindingFlags.DeclaredOnly |
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField, null, sr, null);
                    int charLength = (int)sr.GetType().InvokeMember(s_charLenField,
                        System.Reflection.BindingFlags.DeclaredOnly |
                        System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField, null, sr, null);

                    // Same two-bytes-per-character offset as above, used for the final window.
                    position = sr.BaseStream.Position - 2*charLength + 2*charPosition - 2;

                    win.Size = position - win.StartPosition;
                    win.LinesCount = nLines;
                    win.LineNumberStartValue = lineNumber;
                    lineNumber += win.LinesCount;

                    AddWindow(win, true);
                }
            }


            //stop garbage collection
            m_garbageCollector.Enabled = false;
            // Produces the final numbering and total once all windows are in the list.
            TotalLinesCount = UpdateLineNumbers();
            if (!m_fastTextEdit.IsDisposed)
            {
                ThreadPool.QueueUserWorkItem(OnFileInitializeCompleted);
            }
        }

        /// <summary>
        /// Clears the windows.
        /// </summary>
        private void ClearWindows()
        {
            // Takes the same lock as AddWindow and the cleanup timer, so a clear never overlaps an
            // add.
            lock (m_windows)
            {
                m_windows.Clear();
            }
        }

        /// <summary>
        /// Adds the window.
        /// </summary>
        /// <param name="window">The window.</param>
        void AddWindow(FileWindow window, bool forceUpdateEvent = false)
        {
            lock (m_windows)
            {
                m_windows.Add(window);
                // Progress fires on every hundredth window or when forced. Both scans force it, so
                // each window added during a scan raises it.
                if (forceUpdateEvent || (m_windows.Count % 100) == 0)
                {                    
                    ThreadPool.QueueUserWorkItem(OnParseProgress);
                }
            }
        }


        /// <summary>
        /// Updates the line numbers.
        /// </summary>
        /// <returns></returns>
        private long UpdateLineNumbers()
        {
            // Numbering starts at 1. Empty windows are skipped and keep their old start value. For
            // example, windows of 10, 0 and 5 lines get starts 1, (unchanged) and 11, and the
            // result is 16.
            long symbCount = 1;

            foreach (FileWindow fw in m_windows)
            {
                if (!fw.IsEmpty())
                {
                    fw.LineNumberStartValue = symbCount;
                    symbCount += fw.LinesCount;
                }
            }

            // Assigning the property raises TotalLinesCountChanged. The scans assign the returned
            // value again, raising it a second time.
            TotalLinesCount = symbCount;
            return symbCount;
        }


        /// <summary>
        /// Opens the binding stream.
        /// </summary>
        private void openBindingStream()
        {
            EnhancedFileTextSource cachedSource;

            // Reuses the active window's existing text source when it has one, so switching back
            // to a window skips rebuilding its lines.
            if (m_activeWindow.CachedTextSource != null)
            {
                cachedSource = m_activeWindow.CachedTextSource;
            }
            else
            {
                cachedSource = new EnhancedFileTextSource(m_fastTextEdit, this);
            }


            m_fastTextEdit.OpenBindingStream(m_activeWindow.GetDataStream(true), m_currentEncoding, cachedSource);
            // Stores whatever source the text box ended up with, so the next bind of this window
            // finds it.
            m_activeWindow.CachedTextSource = m_fastTextEdit.TextSource as EnhancedFileTextSource;
        }

        /// <summary>
        /// Refreshes the vertical scroll after line changing.
        /// </summary>
        /// <param name="line">The line.</param>
        void RefreshVScrollAfterLineChanging(int line)
        {
            //refresh vscroll
            int value = (int)(m_fastTextEdit.VerticalScroll.Maximum * (line - m_activeWindow.LineNumberStartValue) / m_activeWindow.LinesCount);
            value = Math.Min(value, m_fastTextEdit.VerticalScroll.Maximum);
            value = Math.Max(value, m_fastTextEdit.VerticalScroll.Minimum);
            m_fastTextEdit.VerticalScroll.Value = value;
            m_fastTextEdit.UpdateScrollbars();
            m_fastTextEdit.Refresh();
        }

        /// <summary>
        /// Reads the window.
        /// </summary>
        /// <param name="lineIndex">Index of the line.</param>
        /// <returns></returns>
        public FileWindow ReadWindow(int lineIndex)
        {
            lock (m_windows)
            {
                // Relies on the list being in file order: the first window whose last line number
                // reaches lineIndex holds it. For example, with starts 1 (500 lines) and 501 (400
                // lines), 700 gives the second window.
                var window = m_windows.Where(w => w.LineNumberStartValue + w.LinesCount >= lineIndex).FirstOrDefault();

                // Leaving a window with edits writes them back and renumbers first, because the
                // edits may have changed that window's line count.
                if (window != m_activeWindow && m_activeWindow != null && m_activeWindow.IsDerty)
                {
                    SaveCurrentEditing();
                    UpdateLineNumbers();
                }
                if (window == null)
                {
                    // When no window matches, the last one is used; an empty list first gets a
                    // fresh window so something is always returned.
                    if (m_windows.Count == 0) m_windows.Add(new FileWindow(this));
                    window = m_windows.Last();
                }
                return window;
            }
        }

        /// <summary>
        /// Goes to window.
        /// </summary>
        /// <param name="window">The window.</param>
        public void GoToWindow(FileWindow window)
        {
            if (m_activeWindow != window)
            {               
                // The outgoing window is written back with true. The incoming one, if dirty, is
                // updated with false, which is how the other non-active updates in this class call
                // UpdateBytes.
                if (m_activeWindow.IsDerty)
                {                    
                    m_activeWindow.UpdateBytes(m_fastTextEdit, true);
                }

                if (window.IsDerty)
                {
                    window.UpdateBytes(m_fastTextEdit, false);
                }

                m_activeWindow = window;

                // The text box's line numbering is set before binding, so the new lines show their
                // global numbers.
                m_fastTextEdit.LineNumberStartValue = m_activeWindow.LineNumberStartValue;

                openBindingStream();//generate lines
            }
        }


        /// <summary>
        /// Reads the orginal block.
        /// </summary>
        /// <param name="fileWindow">The file window.</param>
        /// <returns></returns>
        public byte[] ReadOrginalBlock(FileWindow fileWindow)
        {
            // A rate of 1 leaves Size and StartPosition as plain byte counts.
            long rate = 1;
            byte[] buffer = new byte[fileWindow.Size * rate];
            if (m_filePath != null)
            {
                using (StreamReader file = new StreamReader(m_filePath, m_currentEncoding))
                {
                    // Reads raw bytes through BaseStream, bypassing the reader's decoding. With no
                    // path, the result is a zero-filled buffer of Size bytes.
                    file.BaseStream.Seek(fileWindow.StartPosition * rate, SeekOrigin.Begin);
                    file.BaseStream.Read(buffer, 0, (int)(fileWindow.Size * rate));
                }
            }
            return buffer;
        }

        /// <summary>
        /// Sets the active window derty.
        /// </summary>
        public void SetActiveWindowDerty()
        {
            if (m_activeWindow != null)
            {
                // A dirty active window is written back by ReadWindow, GoToWindow and the merges
                // before they switch or merge windows.
                m_activeWindow.IsDerty = true;
            }
        }

        /// <summary>
        /// Updates the selection.
        /// </summary>
        /// <param name="range">The range.</param>
        public void UpdateSelection(Range range)
        {
            // Passes the active window along so the manager can tie the text box range to its
            // window.
            m_selectionManager.UpdateSelection(m_activeWindow, range);
        }

        /// <summary>
        /// Goes to line.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="withSelection">if set to <c>true</c> [with selection].</param>
        public void GoToLine(int line,bool withSelection = false)
        {
            try
            {
                // Locks the editor itself, the same lock GetLine takes, so line reads never see a
                // window switch halfway through.
                lock (this)
                {                  
                    FileWindow window = ReadWindow(line);

                    // The old window's first line is kept before switching; the selection shift
                    // below is measured from it.
                    long m_activeWindowStartLineNumber = m_activeWindow.LineNumberStartValue;

                    if (m_activeWindow != window)
                    {
                        // A jump without selection remembers the window being left, if it has
                        // lines and none is remembered yet.
                        if (!withSelection && m_selectionWindow == null && m_activeWindow.LinesCount > 0)
                        {
                            m_selectionWindow = m_activeWindow;
                        }

                        GoToWindow(window);
                    }

                    // An empty window has nothing to scroll to. Returning here also avoids
                    // dividing by zero in RefreshVScrollAfterLineChanging.
                    if (m_activeWindow.LinesCount == 0)
                    {
                        return;
                    }

                    RefreshVScrollAfterLineChanging(line);

                    if (withSelection)
                    {
                        // Within the same window, a target at or past the last line leaves the
                        // selection untouched.
                        if (m_activeWindow == window && line >= (this.TotalLinesCount - 1))
                        {
                            return;
                        }

                        int fromLines = (int)(line - m_activeWindowStartLineNumber + 1);

                        if (m_selectionWindow != null)
                        {
                            m_selectionWindow = null;
                        }
                        else
                        {
                            m_fastTextEdit.SetSelection(new Place(m_fastTextEdit.Selection.Start.iChar, m_fastTextEdit.Selection.Start.iLine - fromLines), new Place(m_fastTextEdit.Selection.End.iChar, m_fastTextEdit.Selection.End.iLine - fromLines));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so callers never see a failed jump.
                Logger.Exception(e);
            }
        }       

        /// <summary>
        /// Goes to line.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="place">The place.</param>
        public void GoToLine(int line, Place place)
        {
            GoToLine(line);
            // The window switch comes first; the caret place is then applied inside the newly
            // bound text box.
            m_fastTextEdit.GoToLine(place);
        }        

        /// <summary>
        /// Linieses the count changed.
        /// </summary>
        /// <param name="linesCount">The lines count.</param>
        public void LinesCountChanged(int linesCount)
        {
            // linesCount is a delta and may be negative. Renumbering carries it into every later
            // window's start.
            m_activeWindow.LinesCount += linesCount;
            this.UpdateLineNumbers();
        }

        /// <summary>
        /// Writes to stream.
        /// </summary>
        /// <param name="sw">The sw.</param>
        public void WriteToStream(StreamWriter sw)
        {
            foreach (var win in m_windows)
            {
                // Windows are written in list order, each from its own content; no UpdateBytes
                // call is made here.
                win.WriteToStream(sw, m_currentEncoding);
            }
        }

        /// <summary>
        /// Saves the current editing.
        /// </summary>
        public void SaveCurrentEditing()
        {
            // Writes the text box's text into the active window's bytes without switching windows.
            m_activeWindow.UpdateBytes(m_fastTextEdit, true);
        }

        /// <summary>
        /// Saves the last window editing.
        /// </summary>
        public void SaveCurrentEditingForLastWindow()
        {
            FileWindow lastWindow = m_windows[m_windows.Count - 1];

            // The last window is updated with false only when it is not the bound one.
            if (m_activeWindow == lastWindow) return;

            lastWindow.UpdateBytes(m_fastTextEdit, false);

        }

        /// <summary>
        /// Gets the document stream.
        /// </summary>
        /// <returns></returns>
        public TextReader GetDocumentStream()
        {
            // The reader gets a copy of the list, so windows added or removed later do not change
            // its sequence; the windows themselves are shared.
            return new DocumentTextReader(new List<FileWindow>(m_windows), m_currentEncoding);
        }

        /// <summary>
        /// Gets the line.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public Line GetLine(int i)
        {
            lock (this)
            {
                // i is a 0-based global index. The cached window covers i from its start - 1 up to
                // start + count - 1, exclusive. For example, start 501 with 400 lines covers
                // 500–899 at local index i - 500.
                if (m_cacheWindow != null && i >= m_cacheWindow.LineNumberStartValue - 1 && i < m_cacheWindow.LineNumberStartValue + m_cacheWindow.LinesCount - 1)
                {
                    if (m_cacheWindow == m_activeWindow)
                    {
                        // The bound window is read through the text box with find mode switched
                        // off, then the previous flag is restored, so a read during Copy leaves
                        // the copy's mode intact.
                        bool isFindMode = (m_fastTextEdit.TextSource as EnhancedFileTextSource).IsFindMode;
                        (m_fastTextEdit.TextSource as EnhancedFileTextSource).IsFindMode = false;

                        Line l = m_fastTextEdit[(int)(i - m_cacheWindow.LineNumberStartValue + 1)];

                        (m_fastTextEdit.TextSource as EnhancedFileTextSource).IsFindMode = isFindMode;

                        return l;
                    }
                    else
                    {                        
                        // Other windows load their own text source without being bound to the text
                        // box.
                        return m_cacheWindow.GetTextSource(m_fastTextEdit, false)[(int)(i - m_cacheWindow.LineNumberStartValue + 1)];
                    }
                }

              
                //waiting block
                int cacheIndex = 0;
                
                // When i lies past the cached window, the search resumes after it; otherwise it
                // restarts from the first window.
                if (m_cacheWindow != null && i > m_cacheWindow.LineNumberStartValue + m_cacheWindow.LinesCount)
                {
                    cacheIndex = m_windows.IndexOf(m_cacheWindow) + 1;
                }
            
                while (cacheIndex < m_windows.Count)
                {
                    m_cacheWindow = m_windows[cacheIndex];

                    // The last window also accepts i equal to its end value, so the final line of
                    // the file is reachable.
                    if (i < m_cacheWindow.LineNumberStartValue + m_cacheWindow.LinesCount-1 || (i == (m_cacheWindow.LineNumberStartValue + m_cacheWindow.LinesCount-1) && cacheIndex==(m_windows.Count-1)))
                    {
                        if (m_cacheWindow == m_activeWindow)
                        {
                            bool isFindMode = (m_fastTextEdit.TextSource as EnhancedFileTextSource).IsFindMode;
                            (m_fastTextEdit.TextSource as EnhancedFileTextSource).IsFindMode = false;

                            Line l = m_fastTextEdit[(int)(i - m_cacheWindow.LineNumberStartValue + 1)];

                            (m_fastTextEdit.TextSource as EnhancedFileTextSource).IsFindMode = isFindMode;

                            return l;
                        }
                        else
                        {                            
                            // load text
                           return m_cacheWindow.GetTextSource(m_fastTextEdit, false)[(int)(i - m_cacheWindow.LineNumberStartValue + 1)];
                        }
                    }

                    cacheIndex++;
                }
            }

            // Returned when no window holds i, including when the list is empty.
            return null;
        }

        /// <summary>
        /// Merges the down.
        /// </summary>
        public void MergeDown()
        {
            lock (m_windows)
            {
                int ind = m_windows.IndexOf(m_activeWindow);
                // The last window has nothing below it to merge.
                if (ind >= m_windows.Count - 1)               
                {
                    return;
                }

                FileWindow wNext = m_windows[ind + 1];
                // Estimates the line shown at the top of the view from the scroll position. For
                // example, start 1001, Value 5000, Maximum 10000 and 500 lines give 1251.
                int line = (int)m_activeWindow.LineNumberStartValue + m_fastTextEdit.VerticalScroll.Value * m_activeWindow.LinesCount / m_fastTextEdit.VerticalScroll.Maximum;
                

                if (m_activeWindow.IsDerty)
                {
                    m_activeWindow.UpdateBytes(m_fastTextEdit, true);
                }

                if (wNext.IsDerty)
                {
                    wNext.UpdateBytes(m_fastTextEdit, false);
                }

                // Merges the next window into the active one with a size limit of
                // WINDOW_SIZE_IN_BYTES and direction 1. A non-null result is a further window,
                // which is inserted at ind, ahead of the active window.
                FileWindow fnew = m_activeWindow.MergeSplit(wNext, m_currentEncoding, WINDOW_SIZE_IN_BYTES, 1);
                m_windows.RemoveAt(ind + 1);
                if (fnew != null)
                {
                    m_windows.Insert(ind, fnew);
                }     

                UpdateLineNumbers();

                long beforeLineNumberStartValue = m_fastTextEdit.LineNumberStartValue;
                long shift = m_activeWindow.LineNumberStartValue - beforeLineNumberStartValue;

                m_fastTextEdit.LineNumberStartValue = m_activeWindow.LineNumberStartValue;
              
                openBindingStream();//generate lines

                // Forces the text box to recalculate before the selection is moved within the
                // newly bound text.
                m_fastTextEdit.NeedRecalc(true);
                Range oldPosition = m_fastTextEdit.Selection.Clone();
                m_fastTextEdit.Selection.Start = new Place(oldPosition.Start.iChar, (int)(oldPosition.Start.iLine - shift));
                m_fastTextEdit.Selection.End = new Place(oldPosition.End.iChar, (int)(oldPosition.End.iLine - shift));

                RefreshVScrollAfterLineChanging(line);
            }
        }

        /// <summary>
        /// Merges the up.
        /// </summary>
        public void MergeUp()
        {
            lock (m_windows)
            {
                int ind = m_windows.IndexOf(m_activeWindow);
                // The first window has nothing above it to merge.
                if (ind <= 0)               
                {
                    return;
                }

                FileWindow wFirst = m_windows[ind - 1];
                int line = (int)m_activeWindow.LineNumberStartValue + m_fastTextEdit.VerticalScroll.Value * m_activeWindow.LinesCount / m_fastTextEdit.VerticalScroll.Maximum;
               

                if (m_activeWindow.IsDerty)
                {
                    m_activeWindow.UpdateBytes(m_fastTextEdit, true);
                }

                if (wFirst.IsDerty)
                {
                    wFirst.UpdateBytes(m_fastTextEdit, false);
                }

                // Direction -1 merges the previous window into the active one. A non-null result
                // goes right after the active window.
                FileWindow fnew = m_activeWindow.MergeSplit(wFirst, m_currentEncoding, WINDOW_SIZE_IN_BYTES, -1);
                if (fnew != null)
                {
                    m_windows.Insert(ind + 1, fnew);
                }

                // The insert at ind + 1 comes first, and index ind - 1 is unaffected by it, so
                // this still removes the merged previous window.
                m_windows.RemoveAt(ind - 1);

                UpdateLineNumbers();


                long beforeLineNumberStartValue = m_fastTextEdit.LineNumberStartValue;
                // Merging the window above lowers the active window's first line. For example, 501
                // becoming 1 gives shift -500, which pushes the selection down by 500 local lines.
                long shift = m_activeWindow.LineNumberStartValue - beforeLineNumberStartValue;

                m_fastTextEdit.LineNumberStartValue = m_activeWindow.LineNumberStartValue;

                openBindingStream();//generate lines

                m_fastTextEdit.NeedRecalc(true);
                Range oldPosition = m_fastTextEdit.Selection.Clone();
                m_fastTextEdit.Selection.Start = new Place(oldPosition.Start.iChar, (int)(oldPosition.Start.iLine - shift));
                m_fastTextEdit.Selection.End = new Place(oldPosition.End.iChar, (int)(oldPosition.End.iLine - shift));

                RefreshVScrollAfterLineChanging(line);
            }
        }
    }

    /// <summary>
    /// ReadBlockCompletedEventArgs
    /// </summary>
    public class ReadBlockCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// The m_current window
        /// </summary>
        private FileWindow m_currentWindow;
        /// <summary>
        /// Gets the current window.
        /// </summary>
        /// <value>The current window.</value>
        public FileWindow CurrentWindow
        {
            get { return m_currentWindow; }
            set { m_currentWindow = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadBlockCompletedEventArgs"/> class.
        /// </summary>
        /// <param name="currentWindow">The current window.</param>
        public ReadBlockCompletedEventArgs(FileWindow currentWindow)
        {
            // Carries the window passed in; handlers may replace it through CurrentWindow.
            m_currentWindow = currentWindow;
            
        }
        
    }
}
