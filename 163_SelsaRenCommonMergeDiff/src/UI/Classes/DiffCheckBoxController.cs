using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.MergeDiff.Commands;
using SelsaRen.Common.MergeDiff.UI.Controls;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace SelsaRen.Common.MergeDiff.UI.Classes
{
    /// <summary>
    /// Takes differences into the merged text: the side of one line or block, or of all blocks, through the undoable
    /// use-side commands; the check boxes beside the compared lines do the same for their line.
    /// </summary>
    public static class DiffCheckBoxController
    {
        public static void TakeLeftDifference()
        {
            TakeDifference(new UseLeftBlockSideCommandType(Elements.MergedTextUI.MergeBlocks), CurrentLine);
        }

        public static void TakeRightDifference()
        {
            TakeDifference(new UseRightBlockSideCommandType(Elements.MergedTextUI.MergeBlocks), CurrentLine);
        }

        public static void TakeNoneDifferences()
        {
            foreach (int line in DifferenceLines())
            {
                TakeDifference(new UseEmptyBlockSideCommandType(Elements.MergedTextUI.MergeBlocks), line);
            }
        }

        public static void TakeAllLeftDifferences()
        {
            foreach (int line in DifferenceLines())
            {
                TakeDifference(new UseLeftBlockSideCommandType(Elements.MergedTextUI.MergeBlocks), line);
            }
        }

        public static void TakeAllRightDifferences()
        {
            foreach (int line in DifferenceLines())
            {
                TakeDifference(new UseRightBlockSideCommandType(Elements.MergedTextUI.MergeBlocks), line);
            }
        }

        /// <summary>
        /// Shows the check boxes of the compared viewers while the merged text is shown.
        /// </summary>
        public static void SetPanelsVisibility(bool visible)
        {
            foreach (TextViewerUI viewer in new[] { Elements.LeftTextViewerUI, Elements.RightTextViewerUI })
            {
                if (viewer == null)
                {
                    continue;
                }

                viewer.CheckBoxPanel.Visible = visible;
                viewer.CheckBoxPanel.UpdateCheckBoxes();
            }
        }

        internal static void Attach(MergedSessionUI mergedSessionUI)
        {
            foreach (TextViewerUI viewer in new[] { mergedSessionUI.TextDifferenceUI.LeftTextViewer, mergedSessionUI.TextDifferenceUI.RightTextViewer })
            {
                viewer.CheckBoxPanel.OnCheckBoxCheckedChanged -= CheckBoxPanel_OnCheckBoxCheckedChanged;
                viewer.CheckBoxPanel.OnCheckBoxCheckedChanged += CheckBoxPanel_OnCheckBoxCheckedChanged;
            }
        }

        /// <summary>
        /// The first line of each merge block when whole blocks are taken, else every line of the blocks.
        /// </summary>
        private static List<int> DifferenceLines()
        {
            if (Configuration.Configuration.INSTANCE.UseBlocks)
            {
                return Elements.MergedTextUI.MergeBlocks.Select(b => b.Lines[0].Index).ToList();
            }

            return Elements.MergedTextUI.MergeBlocks.SelectMany(b => b.Lines).Select(l => l.Index).ToList();
        }

        private static int CurrentLine
        {
            get
            {
                TextViewerUI viewer = Elements.TextDifferencesUI.SelectedTextViewer ?? Elements.MergedTextViewerUI;
                return viewer.CurrentLine;
            }
        }

        private static void CheckBoxPanel_OnCheckBoxCheckedChanged(DiffCheckBox checkBox, PanelSides side)
        {
            if (!checkBox.Checked)
            {
                TakeDifference(new UseEmptyBlockSideCommandType(Elements.MergedTextUI.MergeBlocks), checkBox.LineNumber);
            }
            else if (side == PanelSides.Left)
            {
                TakeDifference(new UseLeftBlockSideCommandType(Elements.MergedTextUI.MergeBlocks), checkBox.LineNumber);
            }
            else
            {
                TakeDifference(new UseRightBlockSideCommandType(Elements.MergedTextUI.MergeBlocks), checkBox.LineNumber);
            }

            foreach (TextViewerUI viewer in new[] { Elements.LeftTextViewerUI, Elements.RightTextViewerUI })
            {
                viewer.CheckBoxPanel.UpdateCheckBoxes();
            }
        }

        private static void TakeDifference(UndoableDelegateCommand command, int lineNumber)
        {
            if (command.CanExecute(lineNumber))
            {
                command.Execute(lineNumber);
            }
        }
    }
}
