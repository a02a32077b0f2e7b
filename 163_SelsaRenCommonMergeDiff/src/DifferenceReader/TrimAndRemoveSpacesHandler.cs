/*
 * Builds whitespace-free versions of the left and right raw texts for diffing, then puts the raw
 * lines back and shifts character differences to match. The constructor fills Text1 and Text2 and
 * reports through isOom whether building ran out of memory. ReconstructSpaces rewrites the aligned
 * line lists and drops whitespace-only merged blocks, and ClearDifferencesForSpaces folds
 * whitespace-only diff fragments into their neighbours. All of this works on the shared
 * IDifferenceInputOutput, which Dispose also disposes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MergeDiff.Algorithm;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
	public class TrimAndRemoveSpacesHandler : ISpaceHandler
	{
		private IDifferenceInputOutput m_diffIO;
		/// <summary>
		/// The flag is static, so it is shared by every instance and both conversion threads, and
		/// each non-empty conversion resets it before trying.
		/// </summary>
		private static bool s_isOom = false;

		public TrimAndRemoveSpacesHandler(IDifferenceInputOutput diffIo, out bool isOom)
		{
			m_diffIO = diffIo;
			// With more than one core, the left text is converted on a second thread while the
			// right one runs here, and Join must finish before text1 is read.
			if (Environment.ProcessorCount > 1)
			{
				string text1 = null;
				var manyCoreThread = new System.Threading.Thread(delegate()
				{
					text1 = TrimAndRemoveSpaces(m_diffIO.RawLeftLines, m_diffIO.Text1Length);
				});
				manyCoreThread.Start();
				m_diffIO.Text2 = TrimAndRemoveSpaces(m_diffIO.RawRightLines, m_diffIO.Text2Length);
				manyCoreThread.Join();
				m_diffIO.Text1 = text1;
			}
			else
			{
				m_diffIO.Text1 = TrimAndRemoveSpaces(m_diffIO.RawLeftLines, m_diffIO.Text1Length);
				m_diffIO.Text2 = TrimAndRemoveSpaces(m_diffIO.RawRightLines, m_diffIO.Text2Length);
			}
			isOom = s_isOom;
		}

		public void Dispose()
		{
			m_diffIO.Dispose();
		}

		public void ReconstructSpaces()
		{
			try
			{
				int leftRemoved = 0;
				int rightRemoved = 0;

				// Rows are walked in parallel up to the shorter list. A line with empty text whose
				// raw line at RawIndex is not empty is counted per side, and later lines on that
				// side look up their raw line at RawIndex minus that count.
				for (int i = 0; i < m_diffIO.LeftLineList.Count && i < m_diffIO.RightLineList.Count; i++)
				{
					ILineWrapper line = m_diffIO.LeftLineList[i];
					if (!line.IsNullLine)
					{
						if (string.IsNullOrEmpty(line.Text) && line.RawIndex < m_diffIO.RawLeftLines.Length &&
							m_diffIO.RawLeftLines[line.RawIndex].Length != line.Text.Length)
						{
							leftRemoved++;
						}
						else
						{
							if (line.RawIndex - leftRemoved < m_diffIO.RawLeftLines.Length)
							{
								string rawLine = m_diffIO.RawLeftLines[line.RawIndex - leftRemoved];
								if (rawLine.Length != line.Text.Length)
								{
									// Handle returns the raw line itself and only shifts this
									// line's differences to raw positions.
									line.Text = Handle(rawLine, line.Text, line.Differences);
								}
							}
						}
					}

					line = m_diffIO.RightLineList[i];
					if (!line.IsNullLine)
					{
						if (string.IsNullOrEmpty(line.Text) && line.RawIndex < m_diffIO.RawRightLines.Length &&
							m_diffIO.RawRightLines[line.RawIndex].Length != line.Text.Length)
						{
							rightRemoved++;
						}
						else
						{
							if (line.RawIndex - rightRemoved < m_diffIO.RawRightLines.Length)
							{
								string rawText = m_diffIO.RawRightLines[line.RawIndex - rightRemoved];
								if (rawText.Length != line.Text.Length)
								{
									line.Text = Handle(rawText, line.Text, line.Differences);
								}
							}
						}
					}
				}

				List<int> removed = new List<int>();
				// Removes each merged block whose lines hold only whitespace or nothing, including
				// a block with no lines, and steps i back so the block that moves into slot i is
				// still checked.
				for (int i = 0; i < m_diffIO.MergedBlocks.Count; i++)
				{
					IMergeBlock mergedBlock = m_diffIO.MergedBlocks[i];
					bool arewespaces = true;
					foreach (var mergedLine in mergedBlock.Lines)
					{
						string text = mergedLine.Text;
						for (int j = 0; j < text.Length; j++)
						{
							if (!Char.IsWhiteSpace(text[j]))
							{
								arewespaces = false;
								break;
							}
						}
					}

					if (arewespaces)
					{
						m_diffIO.MergedBlocks.RemoveAt(i);
						i--;
					}
				}

				removed.Reverse();
				foreach (int r in removed)
				{
					removed.RemoveAt(r);
				}
			}
			catch (Exception ex)
			{
				// Any failure is logged and the remaining steps are skipped, while changes already
				// made stay in place.
				SelsaRen.Common.Logging.Logger.Error("Exception has been thrown : " + ex, new object[] { });
			}
		}

		public void ClearDifferencesForSpaces()
		{
			bool removed;
			List<int> remPos = new List<int>();
			for (int i = 0; i < m_diffIO.Differences.Count; i++)
			{
				Diff diff = m_diffIO.Differences[i];
				removed = true;
				string text = diff.text;
				for (int j = 0; j < text.Length; j++)
				{
					if (!Char.IsWhiteSpace(text[j]))
					{
						removed = false;
						break;
					}
				}
				if (removed)
				{
					remPos.Add(i);
				}
			}
			// Positions are handled from last to first, so each removal only shifts entries
			// already handled. A fragment merges into the previous diff when that is EQUAL or has
			// the same operation, and otherwise into the next one by the same rule; e.g. EQUAL
			// "ab", INSERT " ", EQUAL "c" becomes EQUAL "ab ", EQUAL "c".
			remPos.Reverse();
			foreach (int pos in remPos)
			{
				if (pos > 0 && (m_diffIO.Differences[pos - 1].operation == Operation.EQUAL
					|| (m_diffIO.Differences[pos - 1].operation == Operation.INSERT && m_diffIO.Differences[pos].operation == Operation.INSERT)
					|| (m_diffIO.Differences[pos - 1].operation == Operation.DELETE && m_diffIO.Differences[pos].operation == Operation.DELETE)))
				{
					m_diffIO.Differences[pos - 1].text += m_diffIO.Differences[pos].text;
					m_diffIO.Differences.RemoveAt(pos);
				}
				else
				{
					if (pos < m_diffIO.Differences.Count - 1 && (m_diffIO.Differences[pos + 1].operation == Operation.EQUAL
					|| (m_diffIO.Differences[pos + 1].operation == Operation.INSERT && m_diffIO.Differences[pos].operation == Operation.INSERT)
					|| (m_diffIO.Differences[pos + 1].operation == Operation.DELETE && m_diffIO.Differences[pos].operation == Operation.DELETE)))
					{
						m_diffIO.Differences[pos + 1].text = m_diffIO.Differences[pos].text + m_diffIO.Differences[pos + 1].text;
						m_diffIO.Differences.RemoveAt(pos);
					}
				}
			}
		}

		private static string Handle(string rawText, string processedText, List<IDifference> diffs)
		{
			// Each whitespace position in the raw line, from left to right, shifts every
			// difference as if one character had been inserted there; e.g. raw "a b" with a
			// difference at 1 in "ab" moves it to 2, onto "b".
			if (diffs.Count > 0)
			{
				for (int i = 0; i < rawText.Length; i++)
				{
					if (Char.IsWhiteSpace(rawText, i))
					{
						HandleDiffs(i, diffs);
					}
				}
			}

			return rawText;
		}

		private static void HandleDiffs(int spaceStartPosition, List<IDifference> diffs)
		{
			foreach (var diff in diffs)
			{
				if (spaceStartPosition <= diff.StartPosition)
				{
					diff.StartPosition += 1;
				}
				// A difference that starts before the position and ends more than one character
				// past it grows by one instead.
				if (spaceStartPosition > diff.StartPosition
					 && spaceStartPosition + 1 < diff.StartPosition + diff.Length)
				{
					diff.Length += 1;
				}
			}
		}

		private static string RemoveWhitespace(string input)
		{
			char[] buffer = new char[input.Length];
			int bufferIndex = 0;
			string inputCopy = input;

			foreach (char e in inputCopy)
			{
				if (!Char.IsWhiteSpace(e))
					buffer[bufferIndex++] = e;
			}


			return new string(buffer, 0, bufferIndex);
		}

		private static string TrimAndRemoveSpaces(string[] lines, int textLength)
		{
			// A zero total length returns at once without resetting s_isOom.
			if (textLength == 0)return string.Empty;
			s_isOom = false;
			try
			{
				// Two extra slots per line hold the CRLF after each stripped line; e.g. lines "a
				// b" and "c" with textLength 4 fill 7 of 8 slots. A textLength smaller than the
				// real character count overflows the buffer and falls back to the StringBuilder
				// path.
				char[] buffer = new char[textLength + lines.Length * 2];
				int bufferIndex = 0;
				for (int i = 0; i < lines.Length; i++)
				{
					string line = lines[i];
					for (int j = 0; j < line.Length; j++)
					{
						if (!Char.IsWhiteSpace(line, j))
							buffer[bufferIndex++] = line[j];
					}
					buffer[bufferIndex++] = '\r';
					buffer[bufferIndex++] = '\n';
				}
				return new string(buffer, 0, bufferIndex);
			}
			catch (IndexOutOfRangeException)
			{
				// Sometimes the array is too small.
				try
				{
					return TrimAndRemoveSpacesOld(lines, textLength);
				}
				catch (IndexOutOfRangeException ex)
				{
					Logger.Error("Exception has been thrown (2): " + ex, new object[] {});
					return string.Empty;
				}
				catch (OutOfMemoryException ex)
				{
					Logger.Error("Exception has been thrown (2): " + ex, new object[] {});
					s_isOom = true;
					return string.Empty;
				}
			}
			catch (OutOfMemoryException ex)
			{
				Logger.Error("Exception has been thrown (1): " + ex, new object[] {});
				s_isOom = true;
			}
			return string.Empty;
		}

		private static string TrimAndRemoveSpacesOld(string[] lines, int textLength)
		{
			StringBuilder text = new StringBuilder(textLength);
			for (int i = 0; i < lines.Length; i++)
			{
				text.AppendLine(RemoveWhitespace(lines[i]));
			}

			return text.ToString();
		}
	}
}
