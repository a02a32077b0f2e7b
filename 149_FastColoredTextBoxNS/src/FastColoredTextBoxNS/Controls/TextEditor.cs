/*
 * Hosts a syntax-highlighting text box that shows a large file one window of lines at a time,
 * backed by an OnDiskEditor, with custom vertical and horizontal scroll bars. The vertical bar and
 * all search places use whole-file line indexes, while the text box uses lines local to the active
 * window, so most methods convert with LineNumberStartValue - 1. Text box events flow to the disk
 * editor as dirty marks, line-count changes and merges near window edges. Disk editor events flow
 * back to rescale the scroll bar and jump to lines. Highlighting runs on delayed text and
 * visible-range events, or once scrolling pauses. Find and FindAll build a regex from the options
 * and search the file while the text source is in find mode, and Find reuses a cache of earlier
 * results and wraps around once.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using FastColoredTextBoxNS.EventArguments;
using FastColoredTextBoxNS.Forms;
using FastColoredTextBoxNS.Reader;
using FastColoredTextBoxNS.Source;
using System.Text.RegularExpressions;
using System.IO;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Metro.UI.Controls;

namespace FastColoredTextBoxNS.Controls
{
	/// <summary>
	/// Disk editor events may arrive off the UI thread, so handlers that touch controls marshal
	/// with Invoke or post with BeginInvoke before changing them.
	/// </summary>
	public class TextEditor : UserControl
	{
		/// <summary>
		/// These forms are supplied from outside through the Register methods, and each Show method
		/// does nothing while its form is null.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public FastColoredTextBoxNS.Forms.GoToForm GoToFormInstance { get; protected set; }
		[System.ComponentModel.Browsable(false)]
		public FastColoredTextBoxNS.Forms.FindForm FindFormInstance { get; protected set; }
		[System.ComponentModel.Browsable(false)]
		public FastColoredTextBoxNS.Forms.ReplaceForm ReplaceFormInstance { get; protected set; }

		/// <summary>
		/// One value with three uses: the text box Zoom, the number of extra lines highlighted
		/// above and below the view, and the distance from the loaded end at which the next window
		/// is merged in.
		/// </summary>
		private const int margin = 100;

		public EnhancedTextBox Document
		{
			get { return m_enhancedTextBox; }
		}

		/// <summary>
		/// Usable only outside design mode, because the constructor creates m_editor only there.
		/// </summary>
		internal string FilePath
		{
			get { return m_editor.FilePath; }
			set { m_editor.FilePath = value; }
		}

		/// <summary>
		/// Set on every text change and cleared by OpenFile and SaveFile.
		/// </summary>
		public bool Modified
		{
			set { m_modified = value; }
			get { return m_modified; }
		}

		public FastColoredTextBoxNS.Reader.OnDiskEditor DiskEditor
		{
			get { return m_editor; }
		}

		private EnhancedTextBox m_enhancedTextBox;
		private FastColoredTextBoxNS.Reader.OnDiskEditor m_editor;

		private WorkInProgress m_workInProgressPanel;

		private bool m_modified;
		/// <summary>
		/// Cleared when the disk editor starts loading a file, so the first parse progress after
		/// that scrolls to the top and focuses the text box exactly once.
		/// </summary>
		private bool m_firstWindowLoaded;
		/// <summary>
		/// Set just before code assigns the vertical bar's Value, so that axMetroScrollBar1_Scroll
		/// ignores the next Scroll event once instead of moving the window again.
		/// </summary>
		private bool axMetroHack = false;

		/// <summary>
		/// Restarted on every scroll event, so highlighting runs once, 300 ms after the last event,
		/// and not on each step of a drag.
		/// </summary>
		private System.Windows.Forms.Timer m_scrollInProgressTimer;

		private System.ComponentModel.IContainer components = null;
		private AxMetroScrollBar vScrollBar1;
		private AxMetroScrollBar hScrollBar1;

		public TextEditor()
		{
			InitializeComponent();

			m_workInProgressPanel = new WorkInProgress();
			
			// In design mode neither the text box nor the disk editor is created, so members that
			// use them only work at run time.
			if (!DesignMode) 
			{
				#region EnhancedTextBox
				m_enhancedTextBox = new EnhancedTextBox();
				((System.ComponentModel.ISupportInitialize)(m_enhancedTextBox)).BeginInit();
				m_enhancedTextBox.Dock = DockStyle.Fill;
				m_enhancedTextBox.BorderColor = System.Drawing.Color.White;
				m_enhancedTextBox.Language = FastColoredTextBoxNS.Language.SQL;
				m_enhancedTextBox.Location = new System.Drawing.Point(0, 0);
				m_enhancedTextBox.Name = "fastColoredTextBox1";
				m_enhancedTextBox.Size = new System.Drawing.Size(716, 302);
				m_enhancedTextBox.TabIndex = 2;
				// margin is 100, so the text box is set to Zoom 100.
				m_enhancedTextBox.Zoom = margin;
				// The TextChanged and selection handlers check m_editor for null because m_editor
				// is created only after these subscriptions.
				m_enhancedTextBox.TextChanged += new EventHandler<TextChangedEventArgs>(fastColoredTextBox1_TextChanged);
				m_enhancedTextBox.SelectionChanged += new EventHandler<SelectionChangedEventArgs>(fastColoredTextBox1_SelectionChanged);
				m_enhancedTextBox.BeforeSelectionChanged += new EventHandler(fastColoredTextBox1_BeforeSelectionChanged);
                m_enhancedTextBox.TextChangedDelayed += new EventHandler<TextChangedEventArgs>(fastColoredTextBox1_TextChangedDelayed);
                m_enhancedTextBox.VisibleRangeChangedDelayed += new EventHandler(fastColoredTextBox1_VisibleRangeChangedDelayed);
                m_enhancedTextBox.VisibleRangeChanged += new EventHandler(_enhancedTextBox_VisibleRangeChanged);
                m_enhancedTextBox.VisibleChanged += new EventHandler(_enhancedTextBox_VisibleChanged);

                m_enhancedTextBox.LineInserted += new EventHandler<LineInsertedEventArgs>(fastColoredTextBox1_LineInserted);
                m_enhancedTextBox.LineRemoved += new EventHandler<LineRemovedEventArgs>(fastColoredTextBox1_LineRemoved);				

				Controls.Add(m_enhancedTextBox);
                // Hands the custom horizontal bar to the text box so horizontal scrolling uses it.
                m_enhancedTextBox.HScrollBar = hScrollBar1;
				((System.ComponentModel.ISupportInitialize)(m_enhancedTextBox)).EndInit();
				#endregion EnhancedTextBox

				#region OnDiskEditor
                // The disk editor takes over the text box and its selection manager, and it
                // decides which slice of the file the text box holds.
                m_editor = new OnDiskEditor(m_enhancedTextBox, m_enhancedTextBox.SelectionManager);
				m_editor.FileInitializeStarted += new EventHandler(_editor_FileInitializeStarted);
				m_editor.FileInitializeCompleted += new EventHandler(_editor_FileInitializeCompleted);
				m_editor.ParseProgress += new EventHandler(_editor_ParseProgress);
				m_editor.TotalLinesCountChanged += new EventHandler(_editor_TotalLinesCountChanged);
				m_editor.RequestGoToLine += new EventHandler<GoToLineEventArgs>(_editor_RequestGoToLine);
				#endregion OnDiskEditor

				m_scrollInProgressTimer = new System.Windows.Forms.Timer();
                m_scrollInProgressTimer.Tick += new EventHandler(_scrollInProgressTimer_Tick);
				// The scroll timer stays stopped until a scroll event starts it.
				m_scrollInProgressTimer.Interval = 300;

				Modified = false; 
			}
		}       

		private void EditorParseProgress()
		{
			try
			{
				// Parse progress can be raised off the UI thread, so the method re-enters itself
				// through Invoke and returns.
				if (this.InvokeRequired)
				{
					this.Invoke(new Action(EditorParseProgress));
					return;
				}

				// The bar is rescaled on each progress report, so its range grows as more lines of
				// the file are counted.
				SetVerticalScrollScale(0, (int)m_editor.TotalLinesCount);

				if (!m_firstWindowLoaded)
				{
					m_firstWindowLoaded = true;

					GoToLine(0, false);
					m_enhancedTextBox.DoCaretVisible();
					m_enhancedTextBox.Focus();
				}
			}
			catch (Exception ex)
			{
                Logger.Exception(ex);
			}
		}

		private void _editor_ParseProgress(object sender, EventArgs e)
		{
			EditorParseProgress();
		}

		#region Scroll events
		private void _scrollInProgressTimer_Tick(object sender, EventArgs e)
		{
			m_scrollInProgressTimer.Stop();

			HighlightVisibleRange();
		}
		#endregion Scroll events

		#region Editor events
		void fastColoredTextBox1_LineRemoved(object sender, LineRemovedEventArgs e)
		{
			// The disk editor takes a signed change, so removing 3 lines reports -3.
			int count = -1 * e.Count;
			m_editor.LinesCountChanged(count);
		}

		private void fastColoredTextBox1_LineInserted(object sender, LineInsertedEventArgs e)
		{
			// Lines inserted while a window loads are already counted in the file, so only user
			// edits change the total.
			if (!e.Loading)
				m_editor.LinesCountChanged(e.Count);
		}

		void _editor_RequestGoToLine(object sender, FastColoredTextBoxNS.EventArguments.GoToLineEventArgs e)
		{
			// Both the line and the caret place in the event args pass to the disk editor.
			GoToLine(e.LineNumber, e.CarretPlace);
		}

		void _editor_TotalLinesCountChanged(object sender, EventArgs e)
		{
			// The parameterless overload handles thread marshalling and handle checks before
			// applying the range.
			SetVerticalScrollScale();
		}

        private void SetVerticalScrollScale()
		{
			try
			{
				if (this.InvokeRequired)
				{
					// Marshals to the UI thread first, because the scroll bar checks below must
					// run there.
					this.Invoke(new Action(() => { SetVerticalScrollScale(); }));
					return;
				}

				// A bar that is disposed or has no handle yet cannot take BeginInvoke, so
				// rescaling is skipped and the next event tries again.
				if (!vScrollBar1.IsDisposed && vScrollBar1.IsHandleCreated)
				{
					vScrollBar1.BeginInvoke(
						new Action<int, int>((min, max) => { SetVerticalScrollScale(min, max); }),
						0,
						(int)m_editor.TotalLinesCount);
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

        private void SetVerticalScrollScale(int min, int max)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<int, int>(SetVerticalScrollScale), min, max);
                return;
            }

            vScrollBar1.Minimum = min;
            // Maximum is padded by LargeChange, so for 5000 lines and a LargeChange of 10 the bar
            // gets Minimum 0 and Maximum 5010.
            vScrollBar1.Maximum = max + vScrollBar1.LargeChange;
        }

		void _editor_FileInitializeStarted(object sender, EventArgs e)
		{
			m_firstWindowLoaded = false;
		}

		void _editor_FileInitializeCompleted(object sender, EventArgs e)
		{
			// Shows the window at the line the vertical bar already points to once loading ends.
			GoToLine(vScrollBar1.Value, false);
		}
		#endregion Editor events

		private void SetControlEnabled(bool value)
		{
			// Centres the busy panel, so a 436-pixel-wide control with a 200-pixel panel puts the
			// panel at x = 118.
			int x_margin = (Width - m_workInProgressPanel.Width) / 2;
			int y_margin = (Height - m_workInProgressPanel.Height) / 2;

			vScrollBar1.Enabled = value;
			m_enhancedTextBox.Enabled = value;

			if (value)
			{
				// Enabling removes the panel. Disabling adds it on top and blocks both the bar and
				// the text box.
				Controls.Remove(m_workInProgressPanel);
			}
			else
			{
				Controls.Add(m_workInProgressPanel);
				m_workInProgressPanel.Location = new System.Drawing.Point(x_margin, y_margin);
				m_workInProgressPanel.BringToFront();
			}
		}
		
		private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{
			GoToLine(e.NewValue, false);

			m_scrollInProgressTimer.Stop();
			m_scrollInProgressTimer.Start();
		}

		public void GoToLineWithCarret(int val, bool withSelection = false)
		{
			GoToLine(val, true);

			int carretLine = (int)Math.Min(m_editor.TotalLinesCount - 1, Math.Max(0, val - 1));
			carretLine = (int)(carretLine -  m_editor.ActiveWindow.LineNumberStartValue + 1);

			// The start and end are set between BeginUpdate and EndUpdate, so one selection change
			// is raised with the caret collapsed at column 0.
			m_enhancedTextBox.Selection.BeginUpdate();
			m_enhancedTextBox.Selection.Start = new Place(0, carretLine);
			m_enhancedTextBox.Selection.End = new Place(0, carretLine);
			m_enhancedTextBox.Selection.EndUpdate();
			m_enhancedTextBox.DoCaretVisible();
		}

		public void GoToLine(int line, bool withSelection = false)
		{
			m_editor.GoToLine(line, withSelection);
		}

		private void GoToLine(int line, Place place)
		{
			m_editor.GoToLine(line, place);
		}

		private void fastColoredTextBox1_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Marks the active window as changed, so the disk editor keeps its edits when it
			// switches windows or saves.
			if (m_editor != null)
				m_editor.SetActiveWindowDerty();

			Modified = true;
		}

		private void fastColoredTextBox1_TextChangedDelayed(object sender, TextChangedEventArgs e)
		{
			// Delayed text changes re-highlight only the lines around the view, not the whole
			// file.
			HighlightVisibleRange();
		}

		private void fastColoredTextBox1_VisibleRangeChangedDelayed(object sender, EventArgs e)
		{
			// Also reached after a window merge or jump changes what is shown.
			HighlightVisibleRange();
		}

		private void _enhancedTextBox_VisibleRangeChanged(object sender, EventArgs e)
		{
			if (m_editor == null)
				return;

			int bottomMaring = margin;
			int topMaring = 20;
			
			if (m_enhancedTextBox.VisibleRange.End.iLine > 0)
			{
				//bottom window merge
				if (m_enhancedTextBox.LinesCount - m_enhancedTextBox.VisibleRange.End.iLine < bottomMaring
					&& m_enhancedTextBox.LinesCount - m_enhancedTextBox.VisibleRange.End.iLine > 1)
				{
					m_editor.MergeDown();
				}
			}

			//top window merge
			if (m_enhancedTextBox.VisibleRange.Start.iLine < topMaring)
			{
				// When the view starts within 20 lines of the top of the window, the part of the
				// file above is merged in.
				m_editor.MergeUp();
			}

			// A merge can change the line total, so the vertical bar is rescaled after every
			// visible-range change.
			SetVerticalScrollScale();
		}

		private void _enhancedTextBox_VisibleChanged(object sender, EventArgs e)
		{
			// Copies the text box's own horizontal scroll metrics onto the custom bar so both
			// agree on range, page size and visibility.
			int max = m_enhancedTextBox.HorizontalScroll.Maximum;
			int min = m_enhancedTextBox.HorizontalScroll.Minimum;
			hScrollBar1.Maximum = max;
			hScrollBar1.Minimum = min;
			hScrollBar1.LargeChange = m_enhancedTextBox.HorizontalScroll.LargeChange;
			hScrollBar1.Visible = m_enhancedTextBox.HorizontalScroll.Visible;
		}

		private void HighlightVisibleRange()
		{
			//determine visible range
			int top_index = Math.Max(0, m_enhancedTextBox.VisibleRange.Start.iLine - margin);
			int bottom_index = Math.Min(m_enhancedTextBox.LinesCount - 1, m_enhancedTextBox.VisibleRange.End.iLine + margin);

			//highlighting
			Range r = new Range(m_enhancedTextBox, 0, top_index, m_enhancedTextBox[bottom_index].Count, bottom_index);
			// Builds a range from column 0 of the top line to the end of the bottom line.
			m_enhancedTextBox.SyntaxHighlighter.HighlightSyntax(m_enhancedTextBox.Language, r);
		}

		private void fastColoredTextBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Tells the disk editor about every selection move so it can track which window the
			// selection belongs to.
			if (m_editor != null)
				m_editor.UpdateSelection(m_enhancedTextBox.Selection);

			if (!vScrollBar1.IsDisposed && m_editor != null)
			{
				vScrollBar1.BeginInvoke(
					new Action<int>(val => 
					{
						axMetroHack = true;
						vScrollBar1.Value = val;
						var tmp = vScrollBar1.Value;
					}),
					(int)(m_enhancedTextBox.Selection.End.iLine + m_editor.ActiveWindow.LineNumberStartValue));
			}
		}

		private void fastColoredTextBox1_BeforeSelectionChanged(object sender, EventArgs e)
		{
			if (m_editor != null)
			{
				// When the selection belongs to another window, its local line is re-based from
				// the active window's start to that window's start before the bounds check.
				FileWindow selectionWindow = m_editor.SelectionWindow;
				long lineNumber = m_enhancedTextBox.Selection.Start.iLine;
				int line = (int)(m_editor.ActiveWindow.LineNumberStartValue - 1 + m_enhancedTextBox.Selection.Start.iLine);

				if (selectionWindow != null)
				{
					lineNumber = lineNumber - m_editor.ActiveWindow.LineNumberStartValue + selectionWindow.LineNumberStartValue;
					line = (int)(selectionWindow.LineNumberStartValue - 1 + m_enhancedTextBox.Selection.Start.iLine);
				}

				// If the selection start falls outside the active window, the editor jumps to the
				// selection's file line, and the bar follows with the same one-time Scroll
				// suppression.
				if (lineNumber < 0 || lineNumber >= m_editor.ActiveWindow.LinesCount)
				{
					m_editor.GoToLine(line, true);

					if (!vScrollBar1.IsDisposed && m_editor != null)
					{
						vScrollBar1.BeginInvoke(
							new Action<int>(val => 
							{
								axMetroHack = true;
								vScrollBar1.Value = val;
							}),
							line);
					}
				}
			}
		}

		public void SaveFile(string filePath, bool reloadFile)
		{
			//save unsaved editing changes
			m_editor.SaveCurrentEditing();
			// Both the active window and the last window flush their pending edits before anything
			// is written, so WriteToStream sees all changes.
			m_editor.SaveCurrentEditingForLastWindow();

			//use tmp file
			string dir = Path.GetDirectoryName(filePath);
			// The temp file sits beside the target and is named after it without its extension, so
			// report.sql is written first as report.SaveTemp.
			string fileName = string.Format(@"{0}.SaveTemp", Path.GetFileNameWithoutExtension(filePath));
			string tmpFilePath = Path.Combine(dir, fileName);

			//save data
			using (StreamWriter sw = new StreamWriter(tmpFilePath, false, m_editor.CurrentEncoding))
				m_editor.WriteToStream(sw);

			//move tmp to orig
			if (File.Exists(filePath))
				File.Delete(filePath);

			// The original is deleted just before this because File.Move does not overwrite an
			// existing file. If the write above throws, the original is never touched.
			File.Move(tmpFilePath, filePath);

			// Reloading resets the disk editor's windows on the saved content, and Modified is
			// cleared either way.
			if (reloadFile)
				OpenFile(filePath);

			Modified = false;
		}

		public void OpenFile(string filePath)
		{
			FilePath = filePath;
			Modified = false;

			//large file
			if (new FileInfo(filePath).Length > 1048576)
			{
				// Only files longer than 1048576 bytes get the custom vertical bar. Smaller files
				// hide it.
				vScrollBar1.Visible = true;
			}
			else
				vScrollBar1.Visible = false;

			SetVerticalScrollScale();
		}

		public void RegisterGoToForm(FastColoredTextBoxNS.Forms.GoToForm goToForm)
		{
			GoToFormInstance = goToForm;
		}

		public void ShowGoToDialog()
		{
			if (GoToFormInstance != null)
			{
				// Gives the dialog the whole-file line count so it can show the valid range.
				GoToFormInstance.TotalLineCount = (uint)m_editor.TotalLinesCount;

				if(GoToFormInstance.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					long selectedLine = GoToFormInstance.SelectedLineNumberLong;

					// Clamps the entry to 1 through the line total, so 0 becomes 1 and 9999 in a
					// 500-line file becomes 500.
					if (selectedLine < 1)
                        selectedLine = 1;

					if (selectedLine > m_editor.TotalLinesCount)
						selectedLine = (int)m_editor.TotalLinesCount;

					// Writes the clamped value back, so the dialog shows the line actually used
					// next time.
					GoToFormInstance.SelectedLineNumberLong = selectedLine;

					// The dialog value is 1-based, and GoToLineWithCarret converts it and places
					// the caret at column 0 of that line.
					GoToLineWithCarret((int)selectedLine, true);
				}
			}
		}

        public void RegisterFindForm(FastColoredTextBoxNS.Forms.FindForm findForm)
		{
			FindFormInstance = findForm;
		}

		public void ShowFindDialog()
		{
			ShowFindDialog(null);
		}

		public void ShowFindDialog(string findText)
		{
			if (FindFormInstance != null)
			{
				// Only a non-empty selection inside one line is copied into the search box;
				// multi-line selections leave the previous text.
				if (!m_enhancedTextBox.Selection.IsEmpty
					&& m_enhancedTextBox.Selection.Start.iLine == m_enhancedTextBox.Selection.End.iLine)
					FindFormInstance.FindText = m_enhancedTextBox.Selection.Text;

				FindFormInstance.SelectAllFindText();
				FindFormInstance.ShowDialog();
			}
		}

		public void RegisterFindReplaceForm(FastColoredTextBoxNS.Forms.ReplaceForm replaceForm)
		{
			ReplaceFormInstance = replaceForm;
		}

		public void ShowReplaceDialog()
		{
			ShowReplaceDialog(null);
		}

		public void ShowReplaceDialog(string findText)
		{
			if (ReplaceFormInstance != null)
			{
				if (!m_enhancedTextBox.Selection.IsEmpty
					&& m_enhancedTextBox.Selection.Start.iLine == m_enhancedTextBox.Selection.End.iLine)
					ReplaceFormInstance.FindText = m_enhancedTextBox.Selection.Text;

				ReplaceFormInstance.SelectAllFindText();
				ReplaceFormInstance.ShowDialog();
			}
		}

		public List<Range> FindAll(TextEditor syntaxEditor, FindReplaceOptions findOptions, ManualResetEvent manualResetEvent, int limit)
		{
			// Normal search escapes the text into a literal regex, while other search types use it
			// as a pattern. Whole word wraps either form in word boundaries.
			RegexOptions options = findOptions.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase;
			string regexPattern = findOptions.FindText;

			if (findOptions.SearchType == FindReplaceSearchType.Normal)
				regexPattern = Regex.Escape(regexPattern);

			if (findOptions.MatchWholeWord)
				regexPattern = @"\b" + regexPattern + @"\b";

			Range searchRange = new Range(m_enhancedTextBox);

			// Without a selection, or with selection search off, the search covers the whole file
			// from (0,0) to the end of the last window.
			if (m_enhancedTextBox.Selection.IsEmpty || !findOptions.SearchInSelection)
			{
				searchRange.Start = new Place(0, 0);

				// The file's end is taken from the last window, which need not be the loaded one.
				FastColoredTextBoxNS.Reader.FileWindow tmpWindow = syntaxEditor.DiskEditor.Windows[syntaxEditor.DiskEditor.Windows.Count - 1];

				// The end row is LineNumberStartValue + LinesCount - 2, the 0-based file index of
				// the last line, so a window starting at 501 with 100 lines ends at 599.
				if (tmpWindow == syntaxEditor.DiskEditor.ActiveWindow)
					searchRange.End = new Place(
						m_enhancedTextBox.GetLineLength(m_enhancedTextBox.LinesCount - 1),
						(int)(m_enhancedTextBox.LineNumberStartValue + m_enhancedTextBox.LinesCount - 2));
				else
				{
					// A window that is not active is read through its own text source to get the
					// length of its last line.
					var ts = tmpWindow.GetTextSource(syntaxEditor.Document, false);
					var tmpLine = ts[ts.Count - 1];

					searchRange.End = new Place(tmpLine.Count, (int)(tmpWindow.LineNumberStartValue + ts.Count - 2));
				}
			}
			else
			{
				// A selection is in local lines, so both ends are moved into file lines using the
				// window that owns the selection, or the active window if none does.
				searchRange = m_enhancedTextBox.Selection.Clone();

				if (m_editor.SelectionWindow != null)
					searchRange.SetRange(
						new Place(searchRange.Start.iChar, (int)(searchRange.Start.iLine + m_editor.SelectionWindow.LineNumberStartValue - 1)),
						new Place(searchRange.End.iChar, (int)(searchRange.End.iLine + m_editor.SelectionWindow.LineNumberStartValue - 1)));
				else
					searchRange.SetRange(
						new Place(searchRange.Start.iChar, (int)(searchRange.Start.iLine + m_editor.ActiveWindow.LineNumberStartValue - 1)),
						new Place(searchRange.End.iChar, (int)(searchRange.End.iLine + m_editor.ActiveWindow.LineNumberStartValue - 1)));
			}

			List<Range> allFindRanges = new List<Range>();
			((EnhancedFileTextSource)m_enhancedTextBox.TextSource).IsFindMode = true;

			try
			{
				// Find mode is switched on before enumeration and switched off on every exit:
				// completion, cancellation and OperationCanceledException.
				foreach (Range range in searchRange.GetRangesByLines(regexPattern, options, manualResetEvent))
				{
					// A signalled event means cancel, and the caller then gets null instead of a
					// partial list.
					if (manualResetEvent.WaitOne(1))
					{
						((EnhancedFileTextSource)m_enhancedTextBox.TextSource).IsFindMode = false;
						return null;
					}

					allFindRanges.Add(range);

					// The check runs after adding, so the list can hold limit + 1 ranges, for
					// example 101 for a limit of 100.
					if (allFindRanges.Count > limit)
						break;
				}
			}
			catch (OperationCanceledException ex)
			{
				((EnhancedFileTextSource)m_enhancedTextBox.TextSource).IsFindMode = false;
				throw ex;
			}

			((EnhancedFileTextSource)m_enhancedTextBox.TextSource).IsFindMode = false;

			return allFindRanges;
		}

        public bool Find(FindReplaceOptions findOptions, ManualResetEvent manualResetEvent, Place? endPlace = null)
        {
            try
            {
                // Builds the same pattern from the options as FindAll does.
                RegexOptions options = findOptions.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase;
                string regexPattern = findOptions.FindText;

                if (findOptions.SearchType == FindReplaceSearchType.Normal)
                    regexPattern = Regex.Escape(regexPattern);

                if (findOptions.MatchWholeWord)
                    regexPattern = @"\b" + regexPattern + @"\b";

                EnhancedTextBox tb = Document;

                // On the first request, the search starts at the selection start when going up and
                // at the selection end when going down, in file coordinates. Later calls continue
                // from CurPlace.
                if (findOptions.FirstSearch)
                {//first request

                    if (findOptions.SearchUp)
                        findOptions.StartPlace = new Place(tb.Selection.Start.iChar, (int)(tb.Selection.Start.iLine + DiskEditor.ActiveWindow.LineNumberStartValue - 1));
                    else
                        findOptions.StartPlace = new Place(tb.Selection.End.iChar, (int)(tb.Selection.End.iLine + DiskEditor.ActiveWindow.LineNumberStartValue - 1));

                    findOptions.CurPlace = findOptions.StartPlace;
                    findOptions.FirstSearch = false;
                }

                // The range runs from the current place to endPlace when wrapping, otherwise to
                // the file start when going up, or to the file end.
                Range r = new Range(tb);
                r.Start = findOptions.CurPlace;
                
                if (endPlace.HasValue)
                {
                    r.End = endPlace.Value;
                }
                else
                {
					// Searching up from anywhere but (0,0) ends at the origin.
					if (findOptions.SearchUp && (r.Start.iChar > 0 || r.Start.iLine > 0))
    	                r.End = new Place(0, 0);
					else
						r.End = getLastPosition();
                }

                // At (0,0) there is nothing above to search up, so r, set to run to the last
                // position, is inverted for the upward direction.
                if(findOptions.SearchUp && r.Start.iChar == 0 && r.Start.iLine == 0)
                    r.Inverse();

                ((EnhancedFileTextSource)Document.TextSource).IsFindMode = true;

                //use cache
                List<FindCacheItem> cache = null;
                // Results are cached per option set, keyed by GetUnicOptions, so repeated searches
                // with the same text and flags can skip spans already scanned.
                if(findOptions.cache.ContainsKey(findOptions.GetUnicOptions()))
                    cache = findOptions.cache[findOptions.GetUnicOptions()];
                
                if(cache == null)
                {
                    cache = new List<FindCacheItem>();
                    findOptions.cache.Add(findOptions.GetUnicOptions(), cache);
                }
                
                try
                {
                    // Only the first hit is used: the loop returns inside its body, so the lazy
                    // search stops there.
                    foreach (var res in GetRangesByLinesLocal(r, regexPattern, options, cache, findOptions, manualResetEvent))
                    {
                        Range range = res;

                        // Selection and window changes are posted to the text box thread. The post
                        // also records the hit, spanning from the search start to the match, in
                        // the cache, and it switches find mode off.
                        tb.BeginInvoke(new Action(() => 
                        {
                            //cache
                            FindCacheItem cacheItem = new FindCacheItem();
                            cacheItem.startIdx = r.Start;
                            cacheItem.endIdx = findOptions.SearchUp ? range.Start : range.End;
                            cacheItem.notFound = false;
                            cacheItem.foundPlace = range;
                            findOptions.AddCacheItem(cache, cacheItem);

                            // A match outside the active window makes the editor jump to its line
                            // first.
                            if (range.Start.iLine < (DiskEditor.ActiveWindow.LineNumberStartValue - 1)
                                || range.Start.iLine >
                                ((DiskEditor.ActiveWindow.LineNumberStartValue - 1) + DiskEditor.ActiveWindow.LinesCount))
                            {
                                GoToLine(range.Start.iLine, false);
                            }

                            // Matches that run past the window's end are handled by merging
                            // windows down until the whole match is loaded.
                            while (range.End.iLine > (DiskEditor.ActiveWindow.LineNumberStartValue - 1) + DiskEditor.ActiveWindow.LinesCount)
                                DiskEditor.MergeDown();

                            Range visibleRange = range.Clone();
                            visibleRange.Start = new Place(range.Start.iChar, (int)(range.Start.iLine - DiskEditor.ActiveWindow.LineNumberStartValue + 1));
                            visibleRange.End = new Place(range.End.iChar, (int)(range.End.iLine - DiskEditor.ActiveWindow.LineNumberStartValue + 1));

                            tb.Selection.BeginUpdate();
                            tb.SetSelection(visibleRange.Start, visibleRange.End);
                            tb.Selection.EndUpdate();

                            ((EnhancedFileTextSource)Document.TextSource).IsFindMode = false;

                            tb.DoSelectionVisible();
                            tb.Invalidate();
                        }));

                        // The next call resumes from the end of this match.
                        findOptions.CurPlace = res.End;
                        return true;
                    }

                    // A downward search that started mid-file and found nothing records the span
                    // as empty, then searches again from (0,0) up to the original start. That
                    // second pass starts at the origin, so this branch is not taken again.
                    if (!findOptions.SearchUp && (findOptions.StartPlace.iChar != 0 || findOptions.StartPlace.iLine != 0))
                    {
                        //cache
                        FindCacheItem cacheItem = new FindCacheItem();
                        cacheItem.startIdx = r.Start;
                        cacheItem.endIdx = r.End;
                        cacheItem.notFound = true;
                        findOptions.AddCacheItem(cache, cacheItem);

                        Place startPlace = findOptions.StartPlace;
                        findOptions.StartPlace = new Place(0, 0);
                        findOptions.CurPlace = findOptions.StartPlace;
                        return Find(findOptions, manualResetEvent, startPlace);
                    }
                    else if (findOptions.SearchUp && r.Start.iLine != DiskEditor.TotalLinesCount - 1)
                    {
                        //cache
                        FindCacheItem cacheItem = new FindCacheItem();
                        cacheItem.startIdx = r.Start;
                        cacheItem.endIdx = r.End;
                        cacheItem.notFound = true;
                        findOptions.AddCacheItem(cache, cacheItem);

                        // The upward wrap restarts from the file's last position and searches back
                        // down to the original start.
                        Place startPlace = findOptions.StartPlace;
                        findOptions.StartPlace = getLastPosition();
                        findOptions.CurPlace = findOptions.StartPlace;

                        return Find(findOptions, manualResetEvent, startPlace);
                    }
                }
                catch (OperationCanceledException ex)
                {
                    ((EnhancedFileTextSource)m_enhancedTextBox.TextSource).IsFindMode = false;
                    throw ex;
                }
                
                ((EnhancedFileTextSource)Document.TextSource).IsFindMode = false;

                //not found
                FindCacheItem item = new FindCacheItem();
                item.startIdx = r.Start;
                item.endIdx = r.End;
                item.notFound = true;
                findOptions.AddCacheItem(cache, item);

                // After a final miss, the next call starts again from the current selection.
                findOptions.FirstSearch = true;
                // A cancelled search clears the whole cache and returns quietly. Otherwise the
                // user is told nothing was found.
                if (manualResetEvent.WaitOne(1))
                {
                    findOptions.cache.Clear();
                    return false;
                }

                MetroMessage.Warning("Not found", MessageBoxButtons.OK);

            }
            catch (OperationCanceledException ex)
            {
                throw ex;
            }
			catch (Exception ex)
			{
                // Other failures are logged and shown, and the method returns false.
                Logger.Exception(ex);
				MetroMessage.Exception(ex);
			}

			return false;
		}

        /// <summary>
        /// Returns matches for the range, first serving hits from the cache and skipping the regex
        /// scan when a cached empty span covers the range.
        /// </summary>
        private IEnumerable<Range> GetRangesByLinesLocal(Range range, string regexPattern, RegexOptions options, 
            List<FindCacheItem> cache, FindReplaceOptions findOptions, ManualResetEvent manualResetEvent)
        {
            Place start = range.Start;

            bool notFound = false;

            // Finds the first cached span that contains the search start, so the walk over
            // adjacent entries begins there.
            int cindx = -1;
            for (int i = 0; i < cache.Count; i++)
            {
                if (cache[i].endIdx >= start && start >= cache[i].startIdx)
                {
                    cindx = i;
                    break;
                }
            }

            // Upward searches walk the cache backwards and downward ones walk forwards. Each stops
            // at the first entry that does not join the entry it started from.
            if (findOptions.SearchUp)
            {
                FindCacheItem curElement = null;
                if (cindx >= 0)
                {
                    int i;
                    for (i = cindx; i >= 0; i--)
                    {
                        FindCacheItem now = cache[i];

                        if (curElement == null)
                            curElement = now;
                        else
                            if (curElement.startIdx > now.endIdx)
                                break;

                        // A cached empty span covering the whole search range means the regex
                        // would find nothing, so the scan below is skipped.
                        if (now.notFound)
                        {
                            if (start <= now.endIdx && range.End >= now.startIdx)
                            {
                                notFound = true;
                                break;
                            }
                        }
                        else
                        {
                            // A cached hit counts when its start lies before the search start and
                            // at or after the range end, the upward window.
                            if (start > now.foundPlace.Start && range.End <= now.foundPlace.Start)
                            {//found
                                yield return now.foundPlace;
                            }
                        }
                    }

                    // Walking off the front of the cache while the range ends exactly at the first
                    // entry's start also means that everything has been scanned already.
                    if (i < 0 && (range.End == cache[0].startIdx))
                        notFound = true;
                    
                    curElement = null;
                }
            }
            else
            {
                if (cindx >= 0)
                {
                    FindCacheItem element = null;

                    int i;
                    for (i = cindx; i < cache.Count; i++)
                    {
                        FindCacheItem now = cache[i];

                        if (element == null)
                            element = now;
                        else
                            if (element.endIdx < now.startIdx)
                                break; 

                        // The downward walk mirrors the upward one: an empty span containing the
                        // range skips the scan.
                        if (now.notFound)
                        {
                            if (range.End <= now.endIdx && start >= now.startIdx)
                            {
                                notFound = true;
                                break;
                            }
                        }
                        else
                        {
                            // A cached hit counts when its start lies between the search start and
                            // the range end.
                            if (start <= now.foundPlace.Start && range.End >= now.foundPlace.Start)
                            {//found
                                yield return now.foundPlace;
                            }
                        }
                    }

                    // Running past the last entry with the range ending at its end marks the range
                    // as already scanned.
                    if (i >= cache.Count && (range.End == cache[cache.Count - 1].endIdx))
                        notFound = true;

                    element = null;
                }
            }

            // Without a cached empty span, the text is scanned line by line with the regex, after
            // any cached hits yielded above.
            if (!notFound)
            {
                foreach (Range tmpRange in range.GetRangesByLines(regexPattern, options, manualResetEvent))
                    yield return tmpRange;
            }
        }

		public TextReader GetDocumentStream()
		{
			// Pending edits in the active window are flushed first, so the stream includes them.
			m_editor.SaveCurrentEditing();
			return m_editor.GetDocumentStream();
		}

		#region Properties
		public Language Language 
		{
			set
			{ 
				m_enhancedTextBox.Language = value; 
			}
			get
			{
				return m_enhancedTextBox.Language;
			}
		}
		#endregion
		
		private Place getLastPosition()
		{
            // The end of the file is the last line of the last window, read from the text box when
            // that window is loaded and from its own text source otherwise.
            FileWindow tmpWindow = DiskEditor.Windows[DiskEditor.Windows.Count - 1];

            if (tmpWindow == DiskEditor.ActiveWindow)
                return new Place(
                    m_enhancedTextBox.GetLineLength(m_enhancedTextBox.LinesCount - 1),
                    (int)(m_enhancedTextBox.LineNumberStartValue + m_enhancedTextBox.LinesCount - 2));
            else
            {
                EnhancedFileTextSource ts = tmpWindow.GetTextSource(Document, false);
                return new Place(ts[ts.Count - 1].Count, (int)(tmpWindow.LineNumberStartValue + ts.Count - 2));
            }
		}
		
		private void axMetroScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{
			// Swallows one Scroll event after code moves the bar, then resets the flag so user
			// scrolls work again.
			if (axMetroHack)
			{
				axMetroHack = false;
				return;
			}

			GoToLine(e.NewValue, false);

			// Stop then Start restarts the 300 ms countdown on each event, so highlighting waits
			// until scrolling pauses.
			m_scrollInProgressTimer.Stop();
			m_scrollInProgressTimer.Start();

			// Focus returns to the text box only when a drag or click finishes, not on each step.
			if (e.Type == ScrollEventType.EndScroll || e.Type == ScrollEventType.ThumbPosition)
			{
				m_enhancedTextBox.Focus();
			} 
		}
		
		private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{
			// Forwards the bar to the text box only when the positions differ, and posts the call
			// so it runs on the text box thread.
			if (hScrollBar1.Value != m_enhancedTextBox.HorizontalScroll.Value && !m_enhancedTextBox.IsDisposed)
			{
				m_enhancedTextBox.BeginInvoke(new Action<ScrollEventArgs, bool>((ScrollEventArgs arg, bool b) => 
				{
					m_enhancedTextBox.OnScroll(arg, b);
				}), e, false);
			}

			// Horizontal scrolling returns focus to the text box only on EndScroll.
			if (e.Type == ScrollEventType.EndScroll)
			{
				m_enhancedTextBox.Focus();
			} 
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and docks both custom bars before the constructor adds the text box. Only the
		/// vertical bar's Scroll is wired, to axMetroScrollBar1_Scroll.
		/// </summary>
		private void InitializeComponent()
		{
			this.vScrollBar1 = new AxMetroScrollBar();
			this.hScrollBar1 = new AxMetroScrollBar();
			this.SuspendLayout();
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Dock = DockStyle.Right;
			this.vScrollBar1.Location = new System.Drawing.Point(417, 0);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(19, 302);
			this.vScrollBar1.TabIndex = 2;
			this.vScrollBar1.TabStop = false;
			this.vScrollBar1.Scroll += new ScrollEventHandler(this.axMetroScrollBar1_Scroll);
			// 
			// hScrollBar1
			// 
			this.hScrollBar1.Dock = DockStyle.Bottom;
			this.hScrollBar1.Location = new System.Drawing.Point(0, 283);
			this.hScrollBar1.Name = "hScrollBar1";
			this.hScrollBar1.Orientation = ScrollOrientation.HorizontalScroll;
			this.hScrollBar1.Size = new System.Drawing.Size(417, 19);
			this.hScrollBar1.TabIndex = 3;
			this.hScrollBar1.TabStop = false;
			this.hScrollBar1.Scroll += new ScrollEventHandler(this.hScrollBar1_Scroll);
			// 
			// TextEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.hScrollBar1);
			this.Controls.Add(this.vScrollBar1);
			this.Name = "TextEditor";
			this.Size = new System.Drawing.Size(436, 302);
			this.ResumeLayout(false);
		}
	}
}
