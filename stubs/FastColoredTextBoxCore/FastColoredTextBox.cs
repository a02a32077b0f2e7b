// Stand-in for the FastColoredTextBox library's editor control (not served on NuGet): a UserControl that paints the lines of its TextSource, selects with mouse and keys, and edits through undoable commands.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FastColoredTextBoxNS.Commands;
using FastColoredTextBoxNS.Source;

namespace FastColoredTextBoxNS.Controls
{
	public class FastColoredTextBox : UserControl, ISupportInitialize
	{
		private const int TextLeftPadding = 4;

		private TextSource m_source;
		private readonly Range m_selection;
		private int m_updating;
		private bool m_mouseSelecting;
		private float m_charWidth;
		private int m_lineHeight;
		private int m_maxLineLength;
		private int m_lastFirstVisibleLine = -1;
		private bool m_raisingVisibleRange;
		private bool m_showLineNumbers = true;
		private readonly Timer m_textChangedTimer;
		private readonly Timer m_visibleRangeTimer;
		private Range m_delayedChangedRange;

		public event EventHandler<TextChangedEventArgs> TextChangedDelayed;
		public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
		public event EventHandler BeforeSelectionChanged;
		public event EventHandler VisibleRangeChanged;
		public event EventHandler VisibleRangeChangedDelayed;
		public event EventHandler<LineInsertedEventArgs> LineInserted;
		public event EventHandler<LineRemovedEventArgs> LineRemoved;

		public new event EventHandler<TextChangedEventArgs> TextChanged;

		public FastColoredTextBox()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			m_selection = new Range(this);
			m_source = new TextSource(this);
			m_source.InsertLine(0, new Line());

			m_textChangedTimer = new Timer { Interval = 100 };
			m_textChangedTimer.Tick += delegate
			{
				m_textChangedTimer.Stop();
				if (TextChangedDelayed != null)
					TextChangedDelayed(this, new TextChangedEventArgs(m_delayedChangedRange ?? new Range(this)));
				m_delayedChangedRange = null;
			};
			m_visibleRangeTimer = new Timer { Interval = 100 };
			m_visibleRangeTimer.Tick += delegate
			{
				m_visibleRangeTimer.Stop();
				if (VisibleRangeChangedDelayed != null)
					VisibleRangeChangedDelayed(this, EventArgs.Empty);
			};

			RecalcMetrics();
			Font = new Font(FontFamily.GenericMonospace, 9.75f);
			BackColor = Color.White;
			Cursor = Cursors.IBeam;
			AutoScroll = true;
			LineNumberStartValue = 1;
			AllowInsertRemoveLines = true;
			Zoom = 100;
			Language = Language.Custom;
			SyntaxHighlighter = new SyntaxHighlighter(this);
		}

		#region Properties

		[Browsable(false)]
		public TextSource TextSource
		{
			get { return m_source; }
			set
			{
				m_source = value;
				m_source.CurrentTB = this;
				if (m_source.Count == 0)
					m_source.InsertLine(0, new Line());
				m_selection.BeginUpdate();
				m_selection.Start = ClampPlace(m_selection.Start);
				m_selection.End = ClampPlace(m_selection.End);
				m_selection.EndUpdate();
				NeedRecalc(true);
			}
		}

		public Line this[int iLine]
		{
			get { return m_source[iLine]; }
		}

		[Browsable(false)]
		public int LinesCount
		{
			get { return m_source.Count; }
		}

		/// <summary>The number shown beside the first line.</summary>
		public long LineNumberStartValue { get; set; }

		[Browsable(false)]
		public Range Selection
		{
			get { return m_selection; }
			set
			{
				m_selection.BeginUpdate();
				m_selection.ColumnSelectionMode = value.ColumnSelectionMode;
				m_selection.Start = value.Start;
				m_selection.End = value.End;
				m_selection.EndUpdate();
				Invalidate();
			}
		}

		[Browsable(false)]
		public Range VisibleRange
		{
			get
			{
				int first = FirstVisibleLine;
				int last = Math.Max(first, Math.Min(LinesCount - 1, first + ClientSize.Height / m_lineHeight));
				return new Range(this, 0, first, GetLineLength(last), last);
			}
		}

		public Language Language { get; set; }

		public int Zoom { get; set; }

		public Color BorderColor { get; set; }

		public bool ShowLineNumbers
		{
			get { return m_showLineNumbers; }
			set
			{
				m_showLineNumbers = value;
				NeedRecalc(false);
			}
		}

		/// <summary>False while an edit must keep the line count (column edits).</summary>
		[Browsable(false)]
		public bool AllowInsertRemoveLines { get; set; }

		[Browsable(false)]
		public SyntaxHighlighter SyntaxHighlighter { get; private set; }

		[Browsable(false)]
		public override string Text
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < LinesCount; i++)
				{
					if (i > 0)
						sb.Append('\n');
					sb.Append(m_source.LocalLine(i).Text);
				}
				return sb.ToString();
			}
			set
			{
				if (m_source == null)
					return;
				SelectAll();
				InsertText(value ?? string.Empty);
			}
		}

		private int FirstVisibleLine
		{
			get { return Math.Max(0, Math.Min(LinesCount - 1, -AutoScrollPosition.Y / m_lineHeight)); }
		}

		private int LeftIndent
		{
			get
			{
				if (!m_showLineNumbers)
					return TextLeftPadding;
				int digits = (LineNumberStartValue + LinesCount).ToString().Length;
				return (int)(digits * m_charWidth) + 8 + TextLeftPadding;
			}
		}

		#endregion

		#region ISupportInitialize

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		#endregion

		#region Text access

		public int GetLineLength(int iLine)
		{
			if (iLine < 0 || iLine >= LinesCount)
				return 0;
			return m_source.LocalLine(iLine).Count;
		}

		/// <summary>The nearest place that lies in the text.</summary>
		public Place ClampPlace(Place p)
		{
			int line = Math.Max(0, Math.Min(LinesCount - 1, p.iLine));
			if (line != p.iLine)
				return p.iLine < 0 ? new Place(0, 0) : new Place(GetLineLength(line), line);
			return new Place(Math.Max(0, Math.Min(GetLineLength(line), p.iChar)), line);
		}

		/// <summary>Inserts text at a place and returns the place after it.</summary>
		internal Place InsertTextAt(Place place, string text)
		{
			place = ClampPlace(place);
			string[] parts = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			if (!AllowInsertRemoveLines && parts.Length > 1)
				parts = new[] { string.Join(" ", parts) };

			Line line = m_source.LocalLine(place.iLine);
			if (parts.Length == 1)
			{
				line.InsertText(place.iChar, parts[0]);
				m_maxLineLength = Math.Max(m_maxLineLength, line.Count);
				return new Place(place.iChar + parts[0].Length, place.iLine);
			}

			Line tail = new Line();
			tail.AddRange(line.GetRange(place.iChar, line.Count - place.iChar));
			line.RemoveRange(place.iChar, line.Count - place.iChar);
			line.AddText(parts[0]);
			for (int i = 1; i < parts.Length; i++)
			{
				Line newLine = new Line(parts[i]);
				if (i == parts.Length - 1)
					newLine.AddRange(tail);
				m_source.InsertLine(place.iLine + i, newLine);
			}
			OnLineInserted(place.iLine + 1, parts.Length - 1);
			return new Place(parts[parts.Length - 1].Length, place.iLine + parts.Length - 1);
		}

		/// <summary>Removes the text between two places and returns it.</summary>
		internal string RemoveText(Place from, Place to)
		{
			from = ClampPlace(from);
			to = ClampPlace(to);
			if (to < from)
			{
				Place p = from;
				from = to;
				to = p;
			}
			if (from == to)
				return string.Empty;
			if (from.iLine != to.iLine && !AllowInsertRemoveLines)
				return string.Empty;

			string removed = new Range(this, from, to).LocalText();
			Line first = m_source.LocalLine(from.iLine);
			if (from.iLine == to.iLine)
			{
				first.RemoveRange(from.iChar, to.iChar - from.iChar);
				return removed;
			}

			Line last = m_source.LocalLine(to.iLine);
			first.RemoveRange(from.iChar, first.Count - from.iChar);
			first.AddRange(last.GetRange(to.iChar, last.Count - to.iChar));
			m_source.RemoveLine(from.iLine + 1, to.iLine - from.iLine);
			OnLineRemoved(from.iLine + 1, to.iLine - from.iLine);
			return removed;
		}

		protected void OnLineInserted(int index, int count)
		{
			RaiseLineInserted(new LineInsertedEventArgs(index, count));
		}

		protected void RaiseLineInserted(LineInsertedEventArgs e)
		{
			if (LineInserted != null)
				LineInserted(this, e);
		}

		protected void OnLineRemoved(int index, int count)
		{
			if (LineRemoved != null)
				LineRemoved(this, new LineRemovedEventArgs(index, count));
		}

		#endregion

		#region Events raising

		public virtual void OnTextChanged(Range r)
		{
			NeedRecalc(false);
			if (TextChanged != null)
				TextChanged(this, new TextChangedEventArgs(r));
			m_delayedChangedRange = r;
			m_textChangedTimer.Stop();
			m_textChangedTimer.Start();
		}

		public virtual void OnSelectionChanged()
		{
			OnSelectionChanged(false);
		}

		protected void OnSelectionChanged(bool byUser)
		{
			Invalidate();
			if (SelectionChanged != null)
				SelectionChanged(this, new SelectionChangedEventArgs { ClearSelectionWindow = byUser, UpdateLineNumber = true });
		}

		protected void OnVisibleRangeChanged()
		{
			int first = FirstVisibleLine;
			if (m_raisingVisibleRange || first == m_lastFirstVisibleLine)
				return;
			m_lastFirstVisibleLine = first;
			m_raisingVisibleRange = true;
			try
			{
				if (VisibleRangeChanged != null)
					VisibleRangeChanged(this, EventArgs.Empty);
			}
			finally
			{
				m_raisingVisibleRange = false;
			}
			m_visibleRangeTimer.Stop();
			m_visibleRangeTimer.Start();
		}

		#endregion

		#region Update and layout

		public void BeginUpdate()
		{
			m_updating++;
		}

		public void EndUpdate()
		{
			m_updating--;
			if (m_updating == 0)
				NeedRecalc(false);
		}

		/// <summary>Recomputes the scrollable size; forced rescans every line for the widest.</summary>
		public void NeedRecalc(bool forced)
		{
			if (forced)
			{
				m_maxLineLength = 0;
				for (int i = 0; i < LinesCount; i++)
					m_maxLineLength = Math.Max(m_maxLineLength, m_source.LocalLine(i).Count);
			}
			UpdateScrollbars();
			Invalidate();
		}

		public void UpdateScrollbars()
		{
			if (m_updating > 0)
				return;
			Size size = new Size(LeftIndent + (int)((m_maxLineLength + 2) * m_charWidth), LinesCount * m_lineHeight + 2);
			if (AutoScrollMinSize != size)
				AutoScrollMinSize = size;
		}

		private void RecalcMetrics()
		{
			Size size = TextRenderer.MeasureText(new string('W', 100), Font, Size.Empty, TextFormatFlags.NoPadding);
			m_charWidth = Math.Max(1f, size.Width / 100f);
			m_lineHeight = Math.Max(1, Font.Height + 1);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			RecalcMetrics();
			NeedRecalc(false);
		}

		private Point PlaceToPoint(Place place)
		{
			return new Point(LeftIndent + (int)(place.iChar * m_charWidth) + AutoScrollPosition.X, place.iLine * m_lineHeight + AutoScrollPosition.Y);
		}

		private Place PointToPlace(Point point)
		{
			int line = (point.Y - AutoScrollPosition.Y) / m_lineHeight;
			int ch = (int)Math.Round((point.X - AutoScrollPosition.X - LeftIndent) / m_charWidth);
			return ClampPlace(new Place(ch, line));
		}

		public void DoCaretVisible()
		{
			ScrollTo(ClampPlace(m_selection.Start));
		}

		public void DoSelectionVisible()
		{
			ScrollTo(ClampPlace(m_selection.End));
			ScrollTo(ClampPlace(m_selection.Start));
		}

		private void ScrollTo(Place place)
		{
			int x = -AutoScrollPosition.X;
			int y = -AutoScrollPosition.Y;
			int px = LeftIndent + (int)(place.iChar * m_charWidth);
			int py = place.iLine * m_lineHeight;
			int height = Math.Max(m_lineHeight, ClientSize.Height - m_lineHeight);
			if (py < y)
				y = py;
			else if (py + m_lineHeight > y + height)
				y = py + m_lineHeight - height;
			if (px < x + LeftIndent)
				x = Math.Max(0, px - LeftIndent - 20);
			else if (px > x + ClientSize.Width - 20)
				x = px - ClientSize.Width + 40;
			if (x != -AutoScrollPosition.X || y != -AutoScrollPosition.Y)
			{
				AutoScrollPosition = new Point(x, y);
				Invalidate();
				OnVisibleRangeChanged();
			}
		}

		public void OnScroll(ScrollEventArgs se, bool alignByLines)
		{
			int value = se.NewValue;
			if (se.ScrollOrientation == ScrollOrientation.VerticalScroll)
			{
				if (alignByLines)
					value = value / m_lineHeight * m_lineHeight;
				AutoScrollPosition = new Point(-AutoScrollPosition.X, value);
			}
			else
			{
				AutoScrollPosition = new Point(value, -AutoScrollPosition.Y);
			}
			Invalidate();
			OnVisibleRangeChanged();
		}

		protected override void OnScroll(ScrollEventArgs se)
		{
			base.OnScroll(se);
			Invalidate();
			OnVisibleRangeChanged();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			Invalidate();
			OnVisibleRangeChanged();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			OnVisibleRangeChanged();
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			int left = LeftIndent;
			int first = FirstVisibleLine;
			int last = Math.Min(LinesCount - 1, first + ClientSize.Height / m_lineHeight + 1);
			Place from = m_selection.Start < m_selection.End ? m_selection.Start : m_selection.End;
			Place to = m_selection.Start < m_selection.End ? m_selection.End : m_selection.Start;
			bool column = m_selection.ColumnSelectionMode;
			int colLeft = Math.Min(m_selection.Start.iChar, m_selection.End.iChar);
			int colRight = Math.Max(m_selection.Start.iChar, m_selection.End.iChar);

			for (int i = first; i <= last; i++)
			{
				int y = i * m_lineHeight + AutoScrollPosition.Y;
				Line line = m_source.LocalLine(i);

				// selection
				if (i >= from.iLine && i <= to.iLine && !m_selection.IsEmpty)
				{
					int s = column ? colLeft : (i == from.iLine ? from.iChar : 0);
					int en = column ? colRight : (i == to.iLine ? to.iChar : line.Count + 1);
					float sx = left + s * m_charWidth + AutoScrollPosition.X;
					g.FillRectangle(Focused ? SystemBrushes.Highlight : Brushes.LightGray, sx, y, Math.Max(1, (en - s) * m_charWidth), m_lineHeight);
				}

				// text, in runs of one style
				int start = 0;
				while (start < line.Count)
				{
					int endRun = start;
					StyleIndex style = line[start].style;
					StringBuilder run = new StringBuilder();
					while (endRun < line.Count && line[endRun].style == style)
					{
						char c = line[endRun].c;
						run.Append(c == '\t' ? ' ' : c);
						endRun++;
					}
					Color color = style == StyleIndex.None ? ForeColor : Color.Blue;
					TextRenderer.DrawText(g, run.ToString(), Font, new Point(left + (int)(start * m_charWidth) + AutoScrollPosition.X, y), color, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
					start = endRun;
				}
			}

			// line numbers
			if (m_showLineNumbers)
			{
				g.FillRectangle(SystemBrushes.Control, 0, 0, left - TextLeftPadding, ClientSize.Height);
				for (int i = first; i <= last; i++)
				{
					int y = i * m_lineHeight + AutoScrollPosition.Y;
					TextRenderer.DrawText(g, (LineNumberStartValue + i).ToString(), Font, new Rectangle(0, y, left - TextLeftPadding - 4, m_lineHeight), Color.Teal, TextFormatFlags.Right | TextFormatFlags.NoPadding);
				}
			}

			// caret
			if (Focused && m_selection.Start.iLine >= 0 && m_selection.Start.iLine < LinesCount)
			{
				Point p = PlaceToPoint(m_selection.Start);
				g.DrawLine(Pens.Black, p.X, p.Y, p.X, p.Y + m_lineHeight - 1);
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		#endregion

		#region Mouse and keyboard

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button != MouseButtons.Left)
				return;
			Place place = PointToPlace(e.Location);
			bool extend = (ModifierKeys & Keys.Shift) == Keys.Shift;
			SetSelectionByUser(place, extend ? m_selection.End : place, (ModifierKeys & Keys.Alt) == Keys.Alt);
			m_mouseSelecting = true;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_mouseSelecting && e.Button == MouseButtons.Left)
			{
				SetSelectionByUser(PointToPlace(e.Location), m_selection.End, m_selection.ColumnSelectionMode);
				DoCaretVisible();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_mouseSelecting = false;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Tab:
				case Keys.Enter:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		private void SetSelectionByUser(Place start, Place end, bool column)
		{
			if (BeforeSelectionChanged != null)
				BeforeSelectionChanged(this, EventArgs.Empty);
			m_selection.BeginUpdate();
			m_selection.ColumnSelectionMode = column;
			m_selection.SetRange(start, end);
			m_selection.EndUpdate();
			OnSelectionChanged(true);
		}

		private void MoveCaret(Place place, bool extend)
		{
			place = ClampPlace(place);
			SetSelectionByUser(place, extend ? m_selection.End : place, false);
			DoCaretVisible();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;

			Place caret = ClampPlace(m_selection.Start);
			bool shift = e.Shift;
			int page = Math.Max(1, ClientSize.Height / m_lineHeight - 1);
			switch (e.KeyCode)
			{
				case Keys.Left:
					MoveCaret(caret.iChar > 0 ? new Place(caret.iChar - 1, caret.iLine) : new Place(int.MaxValue, caret.iLine - 1 < 0 ? 0 : caret.iLine - 1), shift);
					break;
				case Keys.Right:
					MoveCaret(caret.iChar < GetLineLength(caret.iLine) || caret.iLine == LinesCount - 1 ? new Place(caret.iChar + 1, caret.iLine) : new Place(0, caret.iLine + 1), shift);
					break;
				case Keys.Up:
					MoveCaret(new Place(caret.iChar, Math.Max(0, caret.iLine - 1)), shift);
					break;
				case Keys.Down:
					MoveCaret(new Place(caret.iChar, caret.iLine + 1), shift);
					break;
				case Keys.PageUp:
					MoveCaret(new Place(caret.iChar, Math.Max(0, caret.iLine - page)), shift);
					break;
				case Keys.PageDown:
					MoveCaret(new Place(caret.iChar, caret.iLine + page), shift);
					break;
				case Keys.Home:
					MoveCaret(e.Control ? new Place(0, 0) : new Place(0, caret.iLine), shift);
					break;
				case Keys.End:
					MoveCaret(e.Control ? new Place(int.MaxValue, LinesCount - 1) : new Place(int.MaxValue, caret.iLine), shift);
					break;
				case Keys.Back:
					ExecuteCommand(new InsertCharCommand(m_source, '\b'));
					break;
				case Keys.Delete:
					if (e.Shift)
					{
						Cut();
						break;
					}
					if (m_selection.IsEmpty)
					{
						m_selection.BeginUpdate();
						m_selection.Start = ClampPlace(caret.iChar < GetLineLength(caret.iLine) ? new Place(caret.iChar + 1, caret.iLine) : new Place(0, caret.iLine + 1));
						m_selection.End = caret;
						m_selection.EndUpdate();
					}
					ClearSelected();
					break;
				case Keys.Enter:
					ExecuteCommand(new InsertCharCommand(m_source, '\n'));
					break;
				case Keys.Tab:
					ExecuteCommand(new InsertTextCommand(m_source, "    "));
					break;
				case Keys.C:
				case Keys.Insert:
					if (e.Control)
						Copy();
					else if (e.Shift && e.KeyCode == Keys.Insert)
						Paste();
					else
						return;
					break;
				case Keys.X:
					if (!e.Control)
						return;
					Cut();
					break;
				case Keys.V:
					if (!e.Control)
						return;
					Paste();
					break;
				case Keys.A:
					if (!e.Control)
						return;
					SelectAll();
					break;
				case Keys.Z:
					if (!e.Control)
						return;
					Undo();
					break;
				case Keys.Y:
					if (!e.Control)
						return;
					Redo();
					break;
				default:
					return;
			}
			e.Handled = true;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || char.IsControl(e.KeyChar))
				return;
			ExecuteCommand(new InsertCharCommand(m_source, e.KeyChar));
			e.Handled = true;
		}

		#endregion

		#region Editing

		private void ExecuteCommand(UndoableCommand cmd)
		{
			if (BeforeSelectionChanged != null)
				BeforeSelectionChanged(this, EventArgs.Empty);
			m_source.Manager.ExecuteCommand(cmd);
			DoCaretVisible();
			Invalidate();
		}

		public void InsertText(string text)
		{
			ExecuteCommand(new InsertTextCommand(m_source, text));
		}

		public virtual void ClearSelected()
		{
			if (!m_selection.IsEmpty)
				ExecuteCommand(new InsertTextCommand(m_source, string.Empty));
		}

		public virtual void SelectAll()
		{
			m_selection.BeginUpdate();
			m_selection.ColumnSelectionMode = false;
			m_selection.End = new Place(0, 0);
			m_selection.Start = new Place(GetLineLength(LinesCount - 1), LinesCount - 1);
			m_selection.EndUpdate();
		}

		public virtual void Copy()
		{
			if (m_selection.IsEmpty)
				return;
			string text = m_selection.Text.Replace("\n", Environment.NewLine);
			try
			{
				Clipboard.SetText(text);
			}
			catch (Exception ex)
			{
				SelsaRen.Common.Logging.Logger.Warning("Clipboard: {0}", ex.Message);
			}
		}

		public virtual void Cut()
		{
			if (m_selection.IsEmpty)
				return;
			Copy();
			ClearSelected();
		}

		public virtual void Paste()
		{
			string text = null;
			try
			{
				if (Clipboard.ContainsText())
					text = Clipboard.GetText();
			}
			catch (Exception ex)
			{
				SelsaRen.Common.Logging.Logger.Warning("Clipboard: {0}", ex.Message);
			}
			if (!string.IsNullOrEmpty(text))
				InsertText(text);
		}

		public void Undo()
		{
			m_source.Manager.Undo();
			Invalidate();
		}

		public void Redo()
		{
			m_source.Manager.Redo();
			Invalidate();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_textChangedTimer.Dispose();
				m_visibleRangeTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
