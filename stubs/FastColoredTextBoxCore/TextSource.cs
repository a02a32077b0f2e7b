// Stand-in for the FastColoredTextBox library's TextSource (not served on NuGet): the lines an editor control shows, with their undo history.
using System;
using System.Collections.Generic;
using FastColoredTextBoxNS.Commands;
using FastColoredTextBoxNS.Controls;

namespace FastColoredTextBoxNS.Source
{
	public class TextSource : IDisposable
	{
		protected readonly List<Line> lines = new List<Line>();

		public TextSource(FastColoredTextBox currentTB)
		{
			CurrentTB = currentTB;
			Manager = new CommandManager(this);
		}

		public FastColoredTextBox CurrentTB { get; set; }

		public CommandManager Manager { get; private set; }

		public virtual Line this[int i]
		{
			get { return lines[i]; }
		}

		public int Count
		{
			get { return lines.Count; }
		}

		internal Line LocalLine(int i)
		{
			return lines[i];
		}

		public virtual void InsertLine(int index, Line line)
		{
			lines.Insert(index, line);
		}

		public virtual void RemoveLine(int index, int count)
		{
			lines.RemoveRange(index, count);
		}

		public virtual void ClearLines()
		{
			lines.Clear();
		}

		public virtual void Dispose()
		{
		}
	}
}
