/*
 * Colors %name% placeholders in a rich-edit document and gives all other text the default style.
 * ParseTokens collects the placeholder matches and sorts them. AddPlainTextTokens then fills the
 * gaps so that the tokens run from position 0 to the document's end, and Execute applies the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using SelsaRen.Common.UI.Classes.SyntaxHighlight;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;
using SelsaRen.Common.UI.Classes.SyntaxHighlight;

namespace SelsaRen.Defrag.UI.Helpers
{
	public class CustomSyntaxHighlightService: ISyntaxHighlightService
	{
		readonly Document document;
		SyntaxHighlightProperties m_defaultSettings = new SyntaxHighlightProperties
				{ ForeColor = Color.Black };
		SyntaxHighlightProperties m_variablesSettings = new SyntaxHighlightProperties
			{ ForeColor = Color.FromArgb(77,130,184) };

		public CustomSyntaxHighlightService(Document document)
		{
			this.document = document;
		}

		/// <summary>
		/// Replacing the default style takes effect on the next Execute, since tokens are rebuilt
		/// on each call.
		/// </summary>
		public SyntaxHighlightProperties SetDefaultFontStyle
		{
			get => m_defaultSettings;
			set => m_defaultSettings = value;
		}

		public void Execute()
		{

			document.ApplySyntaxHighlight(ParseTokens());
		}

		public void ForceExecute()
		{
			Execute();
		}
		void AddPlainTextTokens(List<SyntaxHighlightToken> tokens)
		{
			int count = tokens.Count;

			if (count == 0)
			{
				// With no placeholders, one default token spans the whole document.
				tokens.Add(new SyntaxHighlightToken(0, document.Range.End.ToInt(), m_defaultSettings));
				return;
			}

			tokens.Insert(0, new SyntaxHighlightToken(0, tokens[0].Start, m_defaultSettings));

			for (int i = 1; i < count; i++)
			{
				// For placeholders [5,10) and [20,25), this inserts [0,5) before the loop and
				// [10,20) at index 2. Each insertion shifts later placeholders by one, which keeps
				// i*2 aligned. The tail below adds [25,end).
				tokens.Insert(i * 2, new SyntaxHighlightToken(tokens[i * 2 - 1].End, tokens[i * 2].Start - tokens[i * 2 - 1].End, m_defaultSettings));
			}

			// inserting plain text in the end
			tokens.Add(new SyntaxHighlightToken(tokens[count * 2 - 1].End, document.Range.End.ToInt() - tokens[count * 2 - 1].End, m_defaultSettings));
		}
		bool IsRangeInTokens(DocumentRange range, List<SyntaxHighlightToken> tokens)
		{
			for (int i = 0; i < tokens.Count; i++)
			{
				// True when the range lies wholly inside a single token.
				if (range.Start.ToInt() >= tokens[i].Start && range.End.ToInt() <= tokens[i].End)
				{
					return true;
				}
			}
			return false;
		}

		List<SyntaxHighlightToken> ParseTokens()
		{
			List<SyntaxHighlightToken> tokens = new List<SyntaxHighlightToken>();
			// The lazy .*? keeps each match to one pair of percent signs, so "%a% and %b%" gives
			// two tokens rather than one spanning both.
			var query = document.FindAll(new Regex("%(.*?)%"));

			for (int i = 0; i < query.Length; i++)
			{
				tokens.Add(new SyntaxHighlightToken(query[i].Start.ToInt(), query[i].Length, m_variablesSettings));
			}

			// Gap filling assumes the tokens are in document order.
			tokens.Sort(new SyntaxHighlightTokenComparer());
			AddPlainTextTokens(tokens);

			return tokens;
		}
	}
}
