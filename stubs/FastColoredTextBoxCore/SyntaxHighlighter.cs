// Stand-in for the FastColoredTextBox library's SyntaxHighlighter (not served on NuGet): marks the keywords of a language with the first style.
using System;
using System.Text.RegularExpressions;
using FastColoredTextBoxNS.Controls;

namespace FastColoredTextBoxNS
{
	public class SyntaxHighlighter
	{
		private static readonly Regex s_sqlKeywords = new Regex(
			@"\b(ADD|ALTER|AND|AS|ASC|BEGIN|BETWEEN|BY|CASE|CHECK|COLUMN|COMMIT|CONSTRAINT|CREATE|DATABASE|DECLARE|DEFAULT|DELETE|DESC|DISTINCT|DROP|ELSE|END|EXEC|EXECUTE|EXISTS|FOREIGN|FROM|FUNCTION|GO|GRANT|GROUP|HAVING|IF|IN|INDEX|INNER|INSERT|INTO|IS|JOIN|KEY|LEFT|LIKE|NOT|NULL|ON|OR|ORDER|OUTER|PRIMARY|PROCEDURE|REFERENCES|RETURN|RIGHT|ROLLBACK|SELECT|SET|TABLE|THEN|TOP|TRANSACTION|TRIGGER|UNION|UNIQUE|UPDATE|USE|VALUES|VIEW|WHEN|WHERE|WITH)\b",
			RegexOptions.IgnoreCase | RegexOptions.Compiled);

		private static readonly Regex s_csKeywords = new Regex(
			@"\b(abstract|as|base|bool|break|case|catch|class|const|continue|default|do|else|enum|false|finally|for|foreach|if|in|int|interface|internal|is|namespace|new|null|object|out|override|private|protected|public|readonly|ref|return|static|string|struct|switch|this|throw|true|try|typeof|using|var|virtual|void|while)\b",
			RegexOptions.Compiled);

		private static readonly Regex s_xmlTags = new Regex(@"</?[\w:.-]+|/?>", RegexOptions.Compiled);

		private readonly FastColoredTextBox m_tb;

		public SyntaxHighlighter(FastColoredTextBox tb)
		{
			m_tb = tb;
		}

		public void HighlightSyntax(Language language, Range range)
		{
			Regex regex = language == Language.SQL ? s_sqlKeywords
				: language == Language.CSharp ? s_csKeywords
				: language == Language.XML || language == Language.HTML ? s_xmlTags
				: null;

			int top = Math.Max(0, Math.Min(range.Start.iLine, range.End.iLine));
			int bottom = Math.Min(m_tb.LinesCount - 1, Math.Max(range.Start.iLine, range.End.iLine));
			for (int i = top; i <= bottom; i++)
			{
				Line line = m_tb.TextSource.LocalLine(i);
				for (int j = 0; j < line.Count; j++)
				{
					Char c = line[j];
					c.style = StyleIndex.None;
					line[j] = c;
				}

				if (regex == null)
					continue;

				foreach (Match m in regex.Matches(line.Text))
				{
					for (int j = m.Index; j < m.Index + m.Length; j++)
					{
						Char c = line[j];
						c.style = StyleIndex.Style0;
						line[j] = c;
					}
				}
			}

			m_tb.Invalidate();
		}
	}
}
