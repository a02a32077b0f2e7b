/*
 * Undoable command that inserts text into the merged (output) viewer by rewriting line wrappers
 * and padding the controls, rather than typing into them. canExecute reads an {int position,
 * string text} pair. execute then does three things: it puts the first inserted line into the
 * caret's line; it fills following placeholder (null) lines with later inserted lines; and it
 * creates new output rows for the rest. Those new rows are added to the left, right and merged
 * line collections, and blank lines are added to each control to match. Every touched wrapper is
 * recorded in a PreviousLinesCollection, so undo restores it and redo replays it through UseOutput
 * without recomputing.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI;
using SelsaRen.Common.MergeDiff.UI.Classes;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.Commands
{
    internal class InsertTextCommandNew: UndoableDelegateCommand
    {
        protected string m_newText;
        protected PreviousLinesCollection m_previousLines;

        /// <summary>
        /// Set only on the first execution, so undo returns the caret there even after several redo
        /// cycles.
        /// </summary>
        protected int m_initialCaretPosition = -1;
        protected int m_startPos = -1;

        public InsertTextCommandNew()
        {
            m_previousLines = new PreviousLinesCollection();
        }

        #region Overrides of DelegateCommand

        /// <summary>
        /// On redo, the position and text stored on the first run are reused. Otherwise the
        /// parameter must be an object[] holding exactly an int and a string, and a negative
        /// position refuses execution. This method also stores the parsed values for execute.
        /// </summary>
        protected override bool canExecute(object parameter)
        {
            if (IsRedoing) { return true; }

            object[] pair = parameter as object[];
            if ((pair == null) || (pair.Length !=2) || !(pair[0] is int) || !(pair[1] is string)) { return false;}
            m_startPos = (int)pair[0];
            m_newText = pair[1] as string;
            return m_startPos >= 0;
        }

        protected override void execute(object parameter)
        {
            base.execute(parameter);
            var mergedTextViewer = Elements.MergedTextViewerUI;
            var scintilla = mergedTextViewer.ScintillaCtrl;

            if (m_initialCaretPosition == -1)
            {
                m_initialCaretPosition = m_startPos;
            }

            if (IsRedoing)
            {
                m_previousLines.UseOutput(mergedTextViewer);
            }
            else
            {
                var line = scintilla.Lines[scintilla.LineFromPosition(m_startPos)];
                // Splits on both the platform newline and bare LF, so "a\r\nb\nc" gives three
                // pieces. An empty text gives a single empty piece.
                string[] newLines = m_newText.Split(new string[]{Environment.NewLine, "\n"}, StringSplitOptions.None);
                // The text before the caret becomes the prefix of the first new line. The text
                // after the caret, up to the line end, is later appended to the last written line.
                // Example: line "abXY", caret after "ab", text "1\n2" gives "ab1" and "2XY".
                string newFirstLineSymbols = scintilla.GetTextRange(line.Position, m_startPos - line.Position);
                string lastLineFirstSymbols = scintilla.GetTextRange(m_startPos, TextViewerUI.EndPositionOldManner(line) - m_startPos);
                // If no wrapper exists for the caret's line, nothing is recorded or changed.
                if (mergedTextViewer.InputLines.Count <= line.Index) {return; }

                IMergedLineWrapper lineData = mergedTextViewer.InputLines[line.Index] as  IMergedLineWrapper;
                m_previousLines.Add(lineData);

                lineData.Text = newFirstLineSymbols + newLines[0];

                int i = 1;
                // Later pieces first reuse the placeholder lines directly below in the merged
                // view, so those pieces need no new rows.
                while (i < newLines.Length && line.Index + i < mergedTextViewer.InputLines.Count && mergedTextViewer.InputLines[line.Index + i].IsNullLine)
                {
                    lineData = mergedTextViewer.InputLines[line.Index + i] as  IMergedLineWrapper;

                    m_previousLines.Add(lineData);
                    lineData.Text = newLines[i];
                    i++;
                }

                // Pieces from this index onward did not fit into existing lines and get new rows.
                int indexOfFirstNullLine = i;
                List<IMergedLineWrapper> nullLines = new List<IMergedLineWrapper>();
                for (; i < newLines.Length; i ++)
                {
                    // A new output row, with null lines on both sides at its target index.
                    var nullLineWrapper = new MergedLineWrapper(
                        new NullLineWrapper(){Index = line.Index + i},
                        new NullLineWrapper(){Index = line.Index + i},
                        PanelSides.Output);
                    // lineData always ends as the last written wrapper, which receives the text
                    // that followed the caret.
                    lineData = nullLineWrapper;

                    m_previousLines.Add(nullLineWrapper);
                    nullLineWrapper.Text = newLines[i];
                    nullLines.Add(nullLineWrapper);
                }

                TextViewerUI leftTextViewer = Elements.LeftTextViewerUI;
                TextViewerUI rightTextViewer = Elements.RightTextViewerUI;
                if (nullLines.Count > 0)
                {
                    if(leftTextViewer != null)
                    {
                        // The viewer's own collection-change handling is switched off around the
                        // insert and switched back on afterwards.
                        leftTextViewer.HandleInputLineCollectionChange = false;
                        leftTextViewer.InputLines.InsertRange(nullLines[0].Index, nullLines.Select((l)=>l.LeftLine));
                        leftTextViewer.HandleInputLineCollectionChange = true;
                    }

                    if(rightTextViewer != null)
                    {
                        rightTextViewer.HandleInputLineCollectionChange = false;
                        rightTextViewer.InputLines.InsertRange(nullLines[0].Index, nullLines.Select((l)=>l.RightLine));
                        rightTextViewer.HandleInputLineCollectionChange = true;
                    }

                    mergedTextViewer.HandleInputLineCollectionChange = false;
                    // OfType converts the wrappers to the collection's element type.
                    mergedTextViewer.InputLines.InsertRange(nullLines[0].Index, nullLines.OfType<ILineWrapper>());
                    mergedTextViewer.HandleInputLineCollectionChange = true;
                }

                lineData.Text += lastLineFirstSymbols;
                if (indexOfFirstNullLine < newLines.Length)
                {
                    // Side rows below the inserted block moved down, so their Index is reset to
                    // their new position. Example: two new rows at index 5 move the old row 5 to
                    // 7.
                    for (int j = line.Index + newLines.Length; j < mergedTextViewer.InputLines.Count; j++)
                    {
                        if(leftTextViewer != null)
                        {
                            leftTextViewer.InputLines[j].Index = j;
                        }

                        if(rightTextViewer != null)
                        {
                            rightTextViewer.InputLines[j].Index = j;
                        }
                    }


                    // One '\n' per new row, inserted at the start of the row where the new rows
                    // begin. Each control is writable only for this insert.
                    string linesToInsert = new string('\n', newLines.Length - indexOfFirstNullLine);
                    if (leftTextViewer != null)
                    {
                        var scintillaLeft = leftTextViewer.ScintillaCtrl;
                        scintillaLeft.ReadOnly = false;
                        scintillaLeft.InsertText(scintillaLeft.Lines[line.Index + indexOfFirstNullLine].Position, linesToInsert);
                        scintillaLeft.ReadOnly = true;
                    }

                    if (rightTextViewer != null)
                    {
                        var scintillaRight = rightTextViewer.ScintillaCtrl;
                        scintillaRight.ReadOnly = false;
                        scintillaRight.InsertText(scintillaRight.Lines[line.Index + indexOfFirstNullLine].Position, linesToInsert);
                        scintillaRight.ReadOnly = true;
                    }

                    scintilla.ReadOnly = false;
                    scintilla.InsertText(scintilla.Lines[line.Index + indexOfFirstNullLine].Position, linesToInsert);
                    scintilla.ReadOnly = true;
                }
            }

            // Refreshes the merged view over the recorded row span, then places the caret after
            // the inserted text.
            mergedTextViewer.UpdateLines(m_previousLines.StartLineNumber, m_previousLines.Length);
            scintilla.GotoPosition(m_startPos + m_newText.Length);
        }

        /// <summary>
        /// Change handling is suppressed in every viewer while the recorded lines are restored.
        /// Then the caret returns to where the first execution started.
        /// </summary>
        protected override void undo()
        {
            base.undo();

            if (Elements.LeftTextViewerUI != null) { Elements.LeftTextViewerUI.HandleInputLineCollectionChange = false; }
            Elements.MergedTextViewerUI.HandleInputLineCollectionChange = false;
            if (Elements.RightTextViewerUI != null) { Elements.RightTextViewerUI.HandleInputLineCollectionChange = false; }
            m_previousLines.Restore();
            if (Elements.LeftTextViewerUI != null) { Elements.LeftTextViewerUI.HandleInputLineCollectionChange = true; }
            Elements.MergedTextViewerUI.HandleInputLineCollectionChange = true;
            if (Elements.RightTextViewerUI != null) { Elements.RightTextViewerUI.HandleInputLineCollectionChange = true; }

            Elements.MergedTextViewerUI.ScintillaCtrl.GotoPosition(m_initialCaretPosition);
        }

        #endregion
    }
}
