// Stand-in for the FastColoredTextBox library's Range (not served on NuGet): a span between two places of an editor, also used as its selection.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using FastColoredTextBoxNS.Controls;

namespace FastColoredTextBoxNS
{
	public class Range
	{
		private readonly FastColoredTextBox tb;
		private Place start;
		private Place end;
		private int updating;
		private bool changedWhileUpdating;

		public Range(FastColoredTextBox tb)
		{
			this.tb = tb;
		}

		public Range(FastColoredTextBox tb, Place start, Place end)
			: this(tb)
		{
			this.start = start;
			this.end = end;
		}

		public Range(FastColoredTextBox tb, int iStartChar, int iStartLine, int iEndChar, int iEndLine)
			: this(tb, new Place(iStartChar, iStartLine), new Place(iEndChar, iEndLine))
		{
		}

		/// <summary>The caret end of a selection.</summary>
		public Place Start
		{
			get { return start; }
			set
			{
				start = value;
				OnChanged();
			}
		}

		/// <summary>The anchored end of a selection.</summary>
		public Place End
		{
			get { return end; }
			set
			{
				end = value;
				OnChanged();
			}
		}

		public bool ColumnSelectionMode { get; set; }

		public bool IsEmpty
		{
			get { return start == end; }
		}

		internal Place From
		{
			get { return start < end ? start : end; }
		}

		internal Place To
		{
			get { return start < end ? end : start; }
		}

		public string Text
		{
			get { return GetText(i => tb[i]); }
		}

		/// <summary>The text as the control holds it, whatever its text source maps the line indexes to.</summary>
		internal string LocalText()
		{
			return GetText(i => i < tb.LinesCount ? tb.TextSource.LocalLine(i) : null);
		}

		private string GetText(Func<int, Line> getLine)
		{
			Place from = From;
			Place to = To;
			StringBuilder sb = new StringBuilder();
			for (int i = Math.Max(0, from.iLine); i <= to.iLine; i++)
			{
				Line line = getLine(i);
				if (line == null)
					break;
				string text = line.Text;
				int s = i == from.iLine ? Math.Min(Math.Max(0, from.iChar), text.Length) : 0;
				int e = i == to.iLine ? Math.Min(Math.Max(s, to.iChar), text.Length) : text.Length;
				if (i != Math.Max(0, from.iLine))
					sb.Append('\n');
				sb.Append(text, s, e - s);
			}
			return sb.ToString();
		}

		public Range Clone()
		{
			Range r = new Range(tb, start, end);
			r.ColumnSelectionMode = ColumnSelectionMode;
			return r;
		}

		public void BeginUpdate()
		{
			updating++;
		}

		public void EndUpdate()
		{
			updating--;
			if (updating == 0 && changedWhileUpdating)
			{
				changedWhileUpdating = false;
				OnChanged();
			}
		}

		public void Inverse()
		{
			Place p = start;
			start = end;
			end = p;
			OnChanged();
		}

		public void SetRange(Place start, Place end)
		{
			this.start = start;
			this.end = end;
			OnChanged();
		}

		/// <summary>
		/// The per-line pieces of a column selection. A line shorter than the left column gives a
		/// reversed piece (start right of end); those are skipped unless includeEmpty.
		/// </summary>
		public IEnumerable<Range> GetSubRanges(bool includeEmpty)
		{
			if (!ColumnSelectionMode)
			{
				yield return Clone();
				yield break;
			}

			int left = Math.Min(start.iChar, end.iChar);
			int right = Math.Max(start.iChar, end.iChar);
			int top = Math.Max(0, Math.Min(start.iLine, end.iLine));
			int bottom = Math.Min(tb.LinesCount - 1, Math.Max(start.iLine, end.iLine));
			for (int i = top; i <= bottom; i++)
			{
				int len = tb.GetLineLength(i);
				Range r = new Range(tb, new Place(left, i), new Place(Math.Min(right, len), i));
				if (!includeEmpty && r.End < r.Start)
					continue;
				yield return r;
			}
		}

		/// <summary>
		/// Matches of the pattern within each line of the range. A reversed range (start after end)
		/// is walked backwards, nearest match first, and leaves out a match ending at its start.
		/// Throws OperationCanceledException once the event is set.
		/// </summary>
		public IEnumerable<Range> GetRangesByLines(string regexPattern, RegexOptions options, ManualResetEvent manualResetEvent)
		{
			Regex regex = new Regex(regexPattern, options);
			bool backwards = end < start;
			Place from = From;
			Place to = To;

			int first = Math.Max(0, from.iLine);
			for (int n = 0; n <= to.iLine - first; n++)
			{
				if (manualResetEvent != null && manualResetEvent.WaitOne(0))
					throw new OperationCanceledException();

				int i = backwards ? to.iLine - n : first + n;
				Line line = tb[i];
				if (line == null)
					continue;

				string text = line.Text;
				List<Range> found = new List<Range>();
				foreach (Match m in regex.Matches(text))
				{
					if (m.Length == 0)
						continue;
					Place ms = new Place(m.Index, i);
					Place me = new Place(m.Index + m.Length, i);
					if (ms < from || me > to || (backwards && me == to))
						continue;
					found.Add(new Range(tb, ms, me));
				}

				if (backwards)
					found.Reverse();

				foreach (Range r in found)
					yield return r;
			}
		}

		private void OnChanged()
		{
			if (tb == null || !ReferenceEquals(tb.Selection, this))
				return;

			if (updating > 0)
			{
				changedWhileUpdating = true;
				return;
			}

			tb.OnSelectionChanged();
		}

		public override string ToString()
		{
			return start + "-" + end;
		}
	}
}
