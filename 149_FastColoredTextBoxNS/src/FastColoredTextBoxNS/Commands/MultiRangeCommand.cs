/*
 * Applies one undoable edit to every line of a column selection, running a separate command on
 * each per-line subrange of the saved selection. Execute either spreads inserted text over the
 * subranges line by line or runs a clone of the wrapped command on each one. It records every
 * command it runs and then restores a column selection at the rightmost column reached. Undo
 * reverses the recorded commands and puts the saved selection back.
 */
namespace FastColoredTextBoxNS.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SelsaRen.Common.Logging;

    public class MultiRangeCommand : UndoableCommand
    {
        /// <summary>
        /// Wrapped command; its type picks the Execute path, and ExecuteCommand clones it for each
        /// subrange.
        /// </summary>
        private UndoableCommand m_cmd;

        /// <summary>
        /// Selection captured at construction, before Execute points Selection at each subrange;
        /// both Execute and Undo work from it.
        /// </summary>
        private Range m_range;

        /// <summary>
        /// Commands run by the last Execute, one per subrange in order; cleared at the start of
        /// Execute so a redo does not append duplicates.
        /// </summary>
        private List<UndoableCommand> m_commandsByRanges = new List<UndoableCommand>();

        public MultiRangeCommand(UndoableCommand command)
            : base(command.ts, false)
        {
            m_cmd = command;
            m_range = ts.CurrentTB.Selection.Clone();
        }

        public override void Undo()
        {
            ts.CurrentTB.BeginUpdate();
            ts.CurrentTB.Selection.BeginUpdate();
            try
            {
                // Reverse order, so each line's edit is undone before the edits that ran ahead of
                // it.
                for (var i = m_commandsByRanges.Count - 1; i >= 0; i--)
                {
                    m_commandsByRanges[i].Undo();
                }
            }
            finally
            {
                ts.CurrentTB.Selection.EndUpdate();
                ts.CurrentTB.EndUpdate();
            }

            ts.CurrentTB.Selection = m_range.Clone();
            ts.CurrentTB.OnTextChanged(m_range);
            ts.CurrentTB.OnSelectionChanged();
            ts.CurrentTB.Selection.ColumnSelectionMode = true;
        }

        public override void Execute()
        {
            m_commandsByRanges.Clear();
            Range r = m_range.Clone();
            // -1 means no subrange was processed, and the finally block then leaves the selection
            // unaligned.
            int maxEnd = -1;
            var startLine = r.Start.iLine;
            var endLine = r.End.iLine;

            // Column mode is switched off so each subrange is edited as a plain selection. It is
            // switched back on in the finally block.
            ts.CurrentTB.Selection.ColumnSelectionMode = false;
            ts.CurrentTB.Selection.BeginUpdate();
            ts.CurrentTB.BeginUpdate();
            ts.CurrentTB.AllowInsertRemoveLines = false;
            try
            {
                if (m_cmd is InsertTextCommand)
                {
                    ExecuteInsertTextCommand(ref maxEnd, (m_cmd as InsertTextCommand).InsertedText);
                }
                else if (m_cmd is InsertCharCommand)
                {
                    // '\x0' and '\b' are not inserted as text; the character command is cloned and
                    // run on each line instead.
                    if ((m_cmd as InsertCharCommand).Character == '\x0' || (m_cmd as InsertCharCommand).Character == '\b')
                    {
                        ExecuteCommand(ref maxEnd);
                    }
                    else
                    {
                        ExecuteInsertTextCommand(ref maxEnd, (m_cmd as InsertCharCommand).Character.ToString());
                    }
                }
                else
                {
                    ExecuteCommand(ref maxEnd);
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Warning("{0}", ex.ToString());
            }
            finally
            {
                ts.CurrentTB.AllowInsertRemoveLines = true;
                ts.CurrentTB.EndUpdate();
                ts.CurrentTB.Selection = m_range;
                if (maxEnd >= 0)
                {
                    ts.CurrentTB.Selection.Start = new Place(maxEnd, startLine);
                    ts.CurrentTB.Selection.End = new Place(maxEnd, endLine);
                }
                ts.CurrentTB.Selection.ColumnSelectionMode = true;
                ts.CurrentTB.Selection.EndUpdate();
            }
        }

        /// <summary>
        /// Text line x goes to subrange x, cycling by modulo: two text lines over five subranges
        /// give 0,1,0,1,0.
        /// </summary>
        private void ExecuteInsertTextCommand(ref int iChar, string text)
        {
            //multirange insert text
            var lines = text.Split('\n');
            int x = 0;
            foreach (var range in m_range.GetSubRanges(true))
            {
                var line = ts.CurrentTB[range.Start.iLine];
                // Reversed subranges on lines made only of spaces get no text, but x still
                // advances so later lines keep their pairing.
                if (range.End < range.Start && line.StartSpacesCount == line.Count)
                {
                    x++;
                    continue;
                }
                var subText = lines[x % lines.Length];
                if (range.End < range.Start && subText != "")
                {
                    // Example: Start.iChar 8 and End.iChar 5 add three spaces and insert at column
                    // 5.
                    subText = new string(' ', range.Start.iChar - range.End.iChar) + subText;
                    range.Start = range.End;
                }
                ts.CurrentTB.Selection = range;
                var cmd = new InsertTextCommand(ts, subText);
                cmd.Execute();
                // iChar keeps the rightmost selection end over all subranges.
                if (ts.CurrentTB.Selection.End.iChar > iChar)
                {
                    iChar = ts.CurrentTB.Selection.End.iChar;
                }
                m_commandsByRanges.Add(cmd);

                x++;
            }
        }

        private void ExecuteCommand(ref int iChar)
        {
            //multirange command
            foreach (var range in m_range.GetSubRanges(false))
            {
                ts.CurrentTB.Selection = range;
                var cmd = m_cmd.Clone();
                cmd.Execute();
                if (ts.CurrentTB.Selection.End.iChar > iChar)
                {
                    iChar = ts.CurrentTB.Selection.End.iChar;
                }
                m_commandsByRanges.Add(cmd);
            }
        }
    }
}
