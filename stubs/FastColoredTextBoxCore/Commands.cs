// Stand-in for the FastColoredTextBox library's undo commands (not served on NuGet): text edits that can be undone and redone.
using System.Collections.Generic;
using FastColoredTextBoxNS.Controls;
using FastColoredTextBoxNS.Source;

namespace FastColoredTextBoxNS.Commands
{
	public class RangeInfo
	{
		public RangeInfo(Range r)
		{
			Start = r.Start;
			End = r.End;
		}

		public Place Start { get; set; }

		public Place End { get; set; }
	}

	public abstract class UndoableCommand
	{
		public TextSource ts;
		protected RangeInfo m_sel;
		protected RangeInfo m_lastSel;
		protected bool m_autoUndo;

		private Place m_from;
		private Place m_insertEnd;
		private string m_removed = string.Empty;

		protected UndoableCommand(TextSource ts, bool autoUndo)
		{
			this.ts = ts;
			m_autoUndo = autoUndo;
		}

		public virtual void Execute()
		{
			m_sel = new RangeInfo(ts.CurrentTB.Selection);
		}

		public virtual void Undo()
		{
			FastColoredTextBox tb = ts.CurrentTB;
			tb.RemoveText(m_from, m_insertEnd);
			tb.InsertTextAt(m_from, m_removed);
			tb.Selection.BeginUpdate();
			tb.Selection.Start = m_sel.Start;
			tb.Selection.End = m_sel.End;
			tb.Selection.EndUpdate();
			OnTextChanged(true);
		}

		public virtual UndoableCommand Clone()
		{
			return (UndoableCommand)MemberwiseClone();
		}

		protected virtual void OnTextChanged(bool invert)
		{
			FastColoredTextBox tb = ts.CurrentTB;
			Place to = invert ? m_from : m_insertEnd;
			tb.OnTextChanged(new Range(tb, new Place(0, m_from.iLine), new Place(tb.GetLineLength(to.iLine), to.iLine)));
		}

		/// <summary>Replaces the text between from and to, keeping what is needed to undo it; the caret goes to the end of the new text.</summary>
		protected void Replace(Place from, Place to, string text)
		{
			FastColoredTextBox tb = ts.CurrentTB;
			m_from = from;
			m_removed = tb.RemoveText(from, to);
			m_insertEnd = tb.InsertTextAt(from, text);
			tb.Selection.BeginUpdate();
			tb.Selection.ColumnSelectionMode = false;
			tb.Selection.Start = m_insertEnd;
			tb.Selection.End = m_insertEnd;
			tb.Selection.EndUpdate();
			OnTextChanged(false);
		}
	}

	public class InsertTextCommand : UndoableCommand
	{
		public InsertTextCommand(TextSource ts, string insertedText)
			: base(ts, false)
		{
			InsertedText = insertedText;
		}

		public string InsertedText { get; private set; }

		public override void Execute()
		{
			base.Execute();
			Range sel = ts.CurrentTB.Selection;
			Place from = ts.CurrentTB.ClampPlace(sel.Start < sel.End ? sel.Start : sel.End);
			Place to = ts.CurrentTB.ClampPlace(sel.Start < sel.End ? sel.End : sel.Start);
			Replace(from, to, InsertedText);
		}

		public override UndoableCommand Clone()
		{
			return new InsertTextCommand(ts, InsertedText);
		}
	}

	/// <summary>Types one character; '\b' deletes the selection or the character before the caret, '\x0' only the selection.</summary>
	public class InsertCharCommand : UndoableCommand
	{
		public InsertCharCommand(TextSource ts, char c)
			: base(ts, true)
		{
			Character = c;
		}

		public char Character { get; private set; }

		public override void Execute()
		{
			base.Execute();
			FastColoredTextBox tb = ts.CurrentTB;
			Range sel = tb.Selection;
			Place from = tb.ClampPlace(sel.Start < sel.End ? sel.Start : sel.End);
			Place to = tb.ClampPlace(sel.Start < sel.End ? sel.End : sel.Start);

			if (Character == '\b' && from == to)
			{
				if (from.iChar > 0)
					from = new Place(from.iChar - 1, from.iLine);
				else if (from.iLine > 0 && tb.AllowInsertRemoveLines)
					from = new Place(tb.GetLineLength(from.iLine - 1), from.iLine - 1);
			}

			string text = Character == '\b' || Character == '\x0' ? string.Empty : Character.ToString();
			Replace(from, to, text);
		}

		public override UndoableCommand Clone()
		{
			return new InsertCharCommand(ts, Character);
		}
	}

	public class CommandManager
	{
		private readonly TextSource m_ts;
		private readonly Stack<UndoableCommand> m_undo = new Stack<UndoableCommand>();
		private readonly Stack<UndoableCommand> m_redo = new Stack<UndoableCommand>();

		public CommandManager(TextSource ts)
		{
			m_ts = ts;
		}

		public void ExecuteCommand(UndoableCommand cmd)
		{
			// Edits of a column selection run line by line as one undo step.
			if (m_ts.CurrentTB.Selection.ColumnSelectionMode && !(cmd is MultiRangeCommand))
				cmd = new MultiRangeCommand(cmd);
			cmd.Execute();
			m_undo.Push(cmd);
			m_redo.Clear();
		}

		public void Undo()
		{
			if (m_undo.Count == 0)
				return;
			UndoableCommand cmd = m_undo.Pop();
			cmd.Undo();
			m_redo.Push(cmd);
		}

		public void Redo()
		{
			if (m_redo.Count == 0)
				return;
			UndoableCommand cmd = m_redo.Pop();
			cmd.Execute();
			m_undo.Push(cmd);
		}

		public void ClearHistory()
		{
			m_undo.Clear();
			m_redo.Clear();
		}
	}
}
