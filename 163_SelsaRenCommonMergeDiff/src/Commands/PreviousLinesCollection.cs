/*
 * Snapshot of the merged-line wrappers touched by an edit, used for undo and redo. Add records
 * each wrapper once, with its panel side and, for output lines, its prior user text. Restore puts
 * the old texts and sides back, removes the rows the edit created from all three viewers, and
 * refreshes the rest. UseOutput reapplies the edited text, forces the Output side and reinserts
 * the created rows. It relies on ModifiedUserText, which only Restore fills, so Restore must come
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI;
using SelsaRen.Common.MergeDiff.UI.Classes;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace SelsaRen.Common.MergeDiff.Commands
{
    internal class PreviousLinesCollection
    {
        private List<PreviousLine> m_Items = new List<PreviousLine>();

        /// <summary>
        /// These use the current Index of the recorded lines and throw on an empty collection.
        /// Example: indexes 4, 5 and 7 give start 4, end 7 and length 4.
        /// </summary>
        public int EndLineNumber{get { return m_Items.Max(i => i.Line.Index); }}
        public int Length { get { return EndLineNumber- StartLineNumber + 1; } }
        public int StartLineNumber{get { return m_Items.Min(i => i.Line.Index); }}

        public PreviousLinesCollection()
        {
        }

        public void Add(IMergedLineWrapper line) 
        {

            // Duplicates are found by reference, so the first snapshot of a wrapper is the one
            // kept.
            if (m_Items.Any((i) => i.Line == line)) { return; }

            m_Items.Add(new PreviousLine(line));
        }
        
        public void Restore()
        {
            foreach (var line in m_Items)
            {
                // Only output lines get their text back. The edited text is saved first so redo
                // can reapply it.
                if (line.PanelSide == PanelSides.Output)
                {
                    line.ModifiedUserText = line.Line.Text;
                    line.Line.Text = line.InitialUserText;
                }

                line.Line.PanelSide = line.PanelSide;
            }

            // Created rows are removed as one run of Count rows starting at the lowest index.
            var lines = m_Items.Where((i) => i.IsNewLine).OrderBy(i => i.Line.Index).ToList();
            if (lines.Count > 0)
            {
                Elements.MergedTextViewerUI.RemoveLines(lines[0].Line.Index, lines.Count);
                Elements.LeftTextViewerUI.RemoveLines(lines[0].Line.Index, lines.Count);
                Elements.RightTextViewerUI.RemoveLines(lines[0].Line.Index, lines.Count);
            }
            
            // The remaining lines are refreshed as a run of Count rows starting at their lowest
            // index.
            var remainingLines = m_Items.Except(lines).OrderBy(i => i.Line.Index).ToList();
            if (remainingLines.Count > 0)
            {
                Elements.MergedTextViewerUI.UpdateLines(remainingLines[0].Line.Index, remainingLines.Count);
            }
        }

        
        public void UseOutput(TextViewerUI textViewer)
        {
            foreach (var line in m_Items)
            {
                if (line.PanelSide == PanelSides.Output)
                {
                    line.Line.Text = line.ModifiedUserText;
                }

                line.Line.PanelSide = PanelSides.Output;
            }

            // Without a viewer, only texts and sides are reapplied and no rows are reinserted.
            if (null == textViewer) 
            { 
                return; 
            }


            var lines = m_Items.Where((i) => i.IsNewLine).OrderBy(i => i.Line.Index).ToList();

            if (lines.Count > 0)
            {
                Elements.LeftTextViewerUI.InsertLines(lines[0].Line.Index, lines.Select((l)=>l.Line.LeftLine));
                Elements.RightTextViewerUI.InsertLines(lines[0].Line.Index, lines.Select((l)=>l.Line.RightLine));
                textViewer.InsertLines(lines[0].Line.Index, lines.Select((l)=>l.Line));

                // Rows from the first reinserted index onward shifted, so their Index is reset to
                // their position.
                for (int i = lines[0].Line.Index; i < textViewer.InputLines.Count; i++)
                {
                    textViewer.InputLines[i].Index = i;
                }
            }
        }

        public void UseOutput()
        {
            UseOutput(null);
        }

        private class PreviousLine
        {
            public PreviousLine(IMergedLineWrapper line)
            {
                Line = line;
                PanelSide = line.PanelSide;
                if (line.PanelSide == PanelSides.Output)
                {
                    // Null when the user line is a null line. IsNewLine uses this to identify rows
                    // the edit created.
                    InitialUserText = line.UserLine.IsNullLine ? null : line.UserLine.Text;
                }
            }

            public string InitialUserText { get; }

            public bool IsNewLine
            {
                // A row counts as created by the edit when both sides are null lines, it was on
                // the Output side, and it had no prior user text.
                get { return  Line.LeftLine.IsNullLine && Line.RightLine.IsNullLine && PanelSide == PanelSides.Output && InitialUserText == null;}
            }
            public IMergedLineWrapper Line { get; }

            public string ModifiedUserText { set; get; }

            public PanelSides PanelSide { get; }
        }
    }
}
