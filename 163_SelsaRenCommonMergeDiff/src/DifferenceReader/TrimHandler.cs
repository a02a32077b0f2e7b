/*
 * Diffs the left and right texts with each line trimmed at both ends, then restores the raw lines
 * in the aligned line lists. Each line's differences move right by the length of the leading
 * whitespace that trimming removed. Text1 and Text2 are filled in the constructor, while
 * ReconstructSpaces reads the line lists and their differences, so it only has effect once those
 * lists are filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
	public class TrimHandler : ISpaceHandler
	{
		private IDifferenceInputOutput m_diffIO;
		private Regex m_leadingSpaces = new Regex(@"^\s+", RegexOptions.Compiled);

		public TrimHandler(IDifferenceInputOutput diffIO)
		{
			m_diffIO = diffIO;
			m_diffIO.Text1 = Trim(m_diffIO.RawLeftLines, m_diffIO.Text1Length);
			m_diffIO.Text2 = Trim(m_diffIO.RawRightLines, m_diffIO.Text2Length);
		}

		public void ClearDifferencesForSpaces()
		{
			//Not in use
		}

		public void Dispose()
		{
			// Also disposes the IDifferenceInputOutput passed to the constructor, so the caller
			// must be done with it first.
			m_diffIO.Dispose();
			m_leadingSpaces = null;
		}

		public void ReconstructSpaces()
		{
			// Any exception on a row is swallowed and the rest of that row is skipped, and a right
			// line equal to its raw line is left as it is.
			for (int i = 0; i < m_diffIO.LeftLineList.Count && i < m_diffIO.RightLineList.Count; i++)
			{
				try
				{
					if (!m_diffIO.LeftLineList[i].IsNullLine)
					{
						int index = m_diffIO.LeftLineList[i].RawIndex;
						if (!m_diffIO.RawLeftLines[index].Equals(m_diffIO.LeftLineList[i].Text))
							m_diffIO.LeftLineList[i].Text = Handle(m_diffIO.RawLeftLines[index], m_diffIO.LeftLineList[i].Differences);
					}

					if (!m_diffIO.RightLineList[i].IsNullLine)
					{
						int index = m_diffIO.RightLineList[i].RawIndex;
						if (m_diffIO.RawRightLines[index].Equals(m_diffIO.RightLineList[i].Text))
							continue;

						m_diffIO.RightLineList[i].Text = Handle(m_diffIO.RawRightLines[index], m_diffIO.RightLineList[i].Differences);
					}
				}
				catch
				{
				}
			}
		}
		private string Handle(string rawText, List<IDifference> diffs)
		{
			// Without Multiline, ^ anchors only at the start, so this yields at most one match:
			// the leading whitespace.
			foreach (Match item in m_leadingSpaces.Matches(rawText))
			{
				HandleDiffs(new InsertedSpaces() { Length = item.Length, startPos = item.Index }, diffs);
			}
			return rawText;
		}

		private void HandleDiffs(List<InsertedSpaces> insSpaces, List<IDifference> list)
		{
			foreach (var diff in list)
			{
				var addOffset = insSpaces.Where(i => i.startPos <= diff.StartPosition).Sum(s => s.Length);
				var addLength = insSpaces.Where(i => i.startPos > diff.StartPosition
														  && i.startPos + i.Length < diff.StartPosition + diff.Length)
											.Sum(s => s.Length - 1);
				diff.StartPosition += addOffset;
				diff.Length += addLength;
			}
		}

		private void HandleDiffs(InsertedSpaces insSpace, List<IDifference> list)
		{
			foreach (var diff in list)
			{
				// Differences at or after the run move right by its length; e.g. raw "   x = 1"
				// trimmed to "x = 1" moves a difference at 2 to 5.
				if (insSpace.startPos <= diff.StartPosition)
				{
					diff.StartPosition += insSpace.Length;
				}
				// A difference that starts before the run and extends past its end grows by the
				// run length.
				if (insSpace.startPos > diff.StartPosition
					 && insSpace.startPos + insSpace.Length < diff.StartPosition + diff.Length)
				{
					diff.Length += insSpace.Length;
				}
			}
		}

		private static string Trim(string[] lines, int textLength)
		{
			StringBuilder text = new StringBuilder(textLength);
			for (int i = 0; i < lines.Length; i++)
			{
				text.AppendLine(lines[i].Trim());
			}

			return text.ToString();
		}
	}
}
