// Stand-in for the FastColoredTextBox library's event argument classes (not served on NuGet).
using System;

namespace FastColoredTextBoxNS.Controls
{
	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(Range changedRange)
		{
			ChangedRange = changedRange;
		}

		public Range ChangedRange { get; set; }
	}

	public class SelectionChangedEventArgs : EventArgs
	{
		/// <summary>True when the user moved the selection, which ends a selection kept in another window.</summary>
		public bool ClearSelectionWindow { get; set; }

		public bool UpdateLineNumber { get; set; }
	}

	public class LineInsertedEventArgs : EventArgs
	{
		public LineInsertedEventArgs(int index, int count)
		{
			Index = index;
			Count = count;
		}

		public int Index { get; private set; }

		public int Count { get; private set; }

		/// <summary>True while lines are filled from a text source being loaded, not typed.</summary>
		public bool Loading { get; set; }
	}

	public class LineRemovedEventArgs : EventArgs
	{
		public LineRemovedEventArgs(int index, int count)
		{
			Index = index;
			Count = count;
		}

		public int Index { get; private set; }

		public int Count { get; private set; }
	}
}
