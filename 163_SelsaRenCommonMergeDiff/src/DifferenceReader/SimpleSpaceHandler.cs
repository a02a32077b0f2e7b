/*
 * Restores whitespace runs in newline-split text by copying them, at the same positions, from the
 * matching raw lines, then joins the lines again into reconstructedText.
 */
using System.Text.RegularExpressions;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
	public class SimpleSpaceHandler : ISpaceHandler
	{
		private string[] m_rawLines;
		private string[] m_text;

		/// <summary>
		/// Matches leading whitespace and any run of two or more whitespace characters, so single
		/// inner spaces are left as they are.
		/// </summary>
		private Regex m_atLeastTwoSpacesRegEx = new Regex(@"^\s+|\s{2,}");

		public string reconstructedText = string.Empty;

		public SimpleSpaceHandler(string[] rawLines, string text)
		{
			m_rawLines = rawLines;
			m_text = text.Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None);
		}


		public void ClearDifferencesForSpaces()
		{
			//Not in use
		}

		public void Dispose()
		{
			throw new System.NotImplementedException();
		}

		public void ReconstructSpaces()
		{
			for (int i = 0; i < m_rawLines.Length; i++)
			{
				// A failure on one line, such as the text having fewer lines than the raw input,
				// is logged and that line keeps its processed form.
				try
				{
					if (m_rawLines[i].Equals(m_text[i]))
						continue;

					m_text[i] = Handle(m_rawLines[i], m_text[i]);
				}
				catch (System.NullReferenceException nullRefEx)
				{
					Logger.Error("Exception was thrown : {0}", nullRefEx.ToString());
					continue;
				}
				catch (System.Exception generalEx)
				{
					Logger.Error("Exception was thrown : {0}", generalEx.ToString());
					continue;
				}
			}

			reconstructedText = string.Join(System.Environment.NewLine, m_text);

		}

		private string Handle(string rawText, string processedText)
		{
			// Matches run left to right at raw positions; e.g. raw "a  b" with processed "a b"
			// matches "  " at 1, the single space there is removed and the run inserted, giving "a
			// b".
			foreach (Match item in m_atLeastTwoSpacesRegEx.Matches(rawText))
			{
				if (!string.IsNullOrEmpty(processedText))
				{
					if (char.IsWhiteSpace(processedText[item.Index])) // Handle the case when whitespace exist the position from where to insert.
					{
						processedText = processedText.Remove(item.Index, 1);
					}
				}
				processedText = processedText.Insert(item.Index, item.Value);
			}

			return processedText;
		}
	}
}
