// Stand-in for the FastColoredTextBox library's Char, Line and LineInfo (not served on NuGet): a line is a list of styled characters.
using System.Collections.Generic;
using System.Text;
using FastColoredTextBoxNS.Controls;

namespace FastColoredTextBoxNS
{
	public struct Char
	{
		public char c;
		public StyleIndex style;

		public Char(char c)
		{
			this.c = c;
			style = StyleIndex.None;
		}
	}

	public class Line : List<Char>
	{
		public Line()
		{
		}

		public Line(string text)
		{
			AddText(text);
		}

		public string Text
		{
			get
			{
				StringBuilder sb = new StringBuilder(Count);
				foreach (Char ch in this)
					sb.Append(ch.c);
				return sb.ToString();
			}
		}

		public int StartSpacesCount
		{
			get
			{
				int n = 0;
				while (n < Count && char.IsWhiteSpace(this[n].c))
					n++;
				return n;
			}
		}

		internal void AddText(string text)
		{
			foreach (char c in text)
				Add(new Char(c));
		}

		internal void InsertText(int index, string text)
		{
			List<Char> chars = new List<Char>(text.Length);
			foreach (char c in text)
				chars.Add(new Char(c));
			InsertRange(index, chars);
		}
	}

	public struct LineInfo
	{
		public VisibleState VisibleState;
	}
}
