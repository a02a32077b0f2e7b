// Stand-in for the Actipro SyntaxEditor find/replace (not served on NuGet): finds, replaces and counts the find text in the editor's text, by case and whole word, down or up from the selection, wrapping at the document's end.
using System.Text.RegularExpressions;

namespace ActiproSoftware.SyntaxEditor
{
	public class FindReplaceOptions
	{
		public string FindText { get; set; }

		public string ReplaceText { get; set; }

		public bool MatchCase { get; set; }

		public bool MatchWholeWord { get; set; }

		public bool SearchUp { get; set; }

		// where the current run of finds began, and for which text
		internal int SearchStartOffset = -1;
		internal string SearchStartText;
	}

	public class FindReplaceResultSet
	{
		public int Count { get; internal set; }

		public bool PastDocumentEnd { get; internal set; }

		public bool PastSearchStartOffset { get; internal set; }

		public bool ReplaceOccurred { get; internal set; }
	}

	public class EditorViewFindReplace
	{
		private readonly SyntaxEditor m_editor;

		internal EditorViewFindReplace(SyntaxEditor editor)
		{
			m_editor = editor;
		}

		private static Regex BuildRegex(FindReplaceOptions options)
		{
			string pattern = Regex.Escape(options.FindText ?? string.Empty);
			if (options.MatchWholeWord)
				pattern = @"(?<!\w)" + pattern + @"(?!\w)";
			return new Regex(pattern, (options.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase) | (options.SearchUp ? RegexOptions.RightToLeft : RegexOptions.None));
		}

		public FindReplaceResultSet Find(FindReplaceOptions options)
		{
			var result = new FindReplaceResultSet();
			string text = m_editor.Text;
			int from = options.SearchUp ? m_editor.SelectionStart : m_editor.SelectionStart + m_editor.SelectionLength;
			if (options.SearchStartOffset < 0 || options.SearchStartText != options.FindText)
			{
				options.SearchStartOffset = from;
				options.SearchStartText = options.FindText;
			}

			Regex regex = BuildRegex(options);
			Match match = options.SearchUp ? regex.Match(text, 0, from) : regex.Match(text, from);
			if (!match.Success)
			{
				result.PastDocumentEnd = true;
				match = regex.Match(text);
			}

			if (!match.Success)
			{
				options.SearchStartOffset = -1;
				return result;
			}

			if (result.PastDocumentEnd && (options.SearchUp ? match.Index < options.SearchStartOffset : match.Index >= options.SearchStartOffset))
			{
				result.PastSearchStartOffset = true;
				options.SearchStartOffset = -1;
			}

			m_editor.Select(match.Index, match.Length);
			result.Count = 1;
			return result;
		}

		public FindReplaceResultSet Replace(FindReplaceOptions options)
		{
			bool replaced = false;
			Match selected = BuildRegex(options).Match(m_editor.SelectedText);
			if (m_editor.SelectionLength > 0 && selected.Success && selected.Length == m_editor.SelectionLength)
			{
				int start = m_editor.SelectionStart;
				string replacement = options.ReplaceText ?? string.Empty;
				m_editor.Text = m_editor.Text.Substring(0, start) + replacement + m_editor.Text.Substring(start + m_editor.SelectionLength);
				m_editor.Select(options.SearchUp ? start : start + replacement.Length, 0);
				replaced = true;
			}

			FindReplaceResultSet result = Find(options);
			result.ReplaceOccurred = replaced;
			return result;
		}

		public FindReplaceResultSet ReplaceAll(FindReplaceOptions options)
		{
			int count = 0;
			string replacement = options.ReplaceText ?? string.Empty;
			m_editor.Text = BuildRegex(options).Replace(m_editor.Text, m => { count++; return replacement; });
			options.SearchStartOffset = -1;
			return new FindReplaceResultSet { Count = count, ReplaceOccurred = count > 0 };
		}

		/// <summary>
		/// Counts the matches (a text box has no marks to show them with)
		/// </summary>
		public FindReplaceResultSet MarkAll(FindReplaceOptions options)
		{
			return new FindReplaceResultSet { Count = BuildRegex(options).Matches(m_editor.Text).Count };
		}
	}
}
