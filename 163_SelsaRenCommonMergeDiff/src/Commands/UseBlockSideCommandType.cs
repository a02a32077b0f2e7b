using SelsaRen.Common.MergeDiff.Configuration;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using static SelsaRen.Common.MergeDiff.UI.Classes.Elements;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using SelsaRen.Common.MergeDiff.Utils;
using SelsaRen.Common.MergeDiff.UI;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// The base parent class for the Use Block Side commands
    /// </summary>
    internal abstract class UseBlockSideBaseCommandType : UndoableDelegateCommand
    {
        /// <summary>
        /// The list of lines that have been modified.
        /// </summary>        
        private readonly List<IMergedLineWrapper> m_ModifiedLines = new List<IMergedLineWrapper>();

        /// <summary>
        /// The line number selected for use
        /// </summary>        
        protected int m_lineNumber;

        /// <summary>
        /// Merge blocks that have the appropriate lines
        /// </summary>
        protected ObservableList<IMergeBlock> m_MergeBlocks;

        /// <summary>
        /// Represents all lines that have been modified.
        /// </summary>
        protected internal PreviousLinesCollection m_PreviousLines = new PreviousLinesCollection();

        /// <summary>
        /// Retrieves the list of lines that have been modified.
        /// </summary>
        public IEnumerable<IMergedLineWrapper> ModifiedLines
        {
            get { return m_ModifiedLines; }
        }

        public UseBlockSideBaseCommandType(ObservableList<IMergeBlock> blocks)
        {
            m_MergeBlocks = blocks;
        }

        public UseBlockSideBaseCommandType()
        {
            m_MergeBlocks = MergedTextViewerUI.MergeBlocks;
        }

        protected override bool canExecute(object parameter)
        {
            // Any non-int parameter disables the command; an int is stored as the target line for
            // execute.
            if (parameter is int)
            {
                m_lineNumber = (int)parameter;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Performs the modifications of each line of the desired panel side.
        /// </summary>
        protected virtual void changePanelSide(PanelSides panelSide)
        {
            // Cleared on each run so ModifiedLines only reports the lines of the last execution.
            m_ModifiedLines.Clear();
            IMergeBlock selectedBlock = m_MergeBlocks.FirstOrDefault(
                     b => b.Lines.Any(
                         l => l.Index == m_lineNumber));

            if (selectedBlock != null)
            {
                // With blocks enabled the whole block containing the line changes side; otherwise
                // only that single line does.
                if (Configuration.Configuration.INSTANCE.UseBlocks)
                {
                    foreach (var item in selectedBlock.Lines)
                    {
                        m_ModifiedLines.Add(item);
                        // Lines are recorded before their side is changed so undo can restore the
                        // previous state.
                        m_PreviousLines.Add(item);
                    }
                }
                else
                {
                    var mergeLine = selectedBlock.Lines.FirstOrDefault(l => l.Index == m_lineNumber);

                    m_ModifiedLines.Add(mergeLine);
                    m_PreviousLines.Add(mergeLine);
                }
            }
            // When no block contains the line this loop does nothing and only the caret and focus
            // are updated.
            foreach (var item in m_ModifiedLines)
            {
                item.PanelSide = panelSide;
            }


            // move the cursor to the beggining of the line
            MergedTextViewerUI.ScintillaCtrl.CurrentPosition = MergedTextViewerUI.ScintillaCtrl.Lines[m_lineNumber].Position;

            if (m_ModifiedLines.Count > 0)
            {
                // update the viewer with the newly modified lines
                MergedTextViewerUI.UpdateLines(m_ModifiedLines.First().Index, m_ModifiedLines.Count);
            }

            MergedTextViewerUI.ScintillaCtrl.Focus();

        }

        protected override void undo()
        {
            base.undo();
            m_PreviousLines.Restore();
        }
    }

    /// <summary>
    /// The class that is used to execute the Use Left Text Side command
    /// </summary>
    internal class UseLeftBlockSideCommandType : UseBlockSideBaseCommandType
    {
        public UseLeftBlockSideCommandType(ObservableList<IMergeBlock> blocks) : base(blocks)
        { }

        public UseLeftBlockSideCommandType() { }

        protected override void execute(object parameter)
        {
            base.execute(parameter);
            changePanelSide(PanelSides.Left);
        }
    }

    /// <summary>
    /// The class that is used to execute the Use Right Text Side command
    /// </summary>
    internal class UseRightBlockSideCommandType : UseBlockSideBaseCommandType
    {
        public UseRightBlockSideCommandType(ObservableList<IMergeBlock> blocks) : base(blocks)
        { }

        public UseRightBlockSideCommandType() { }

        protected override void execute(object parameter)
        {
            base.execute(parameter);
            changePanelSide(PanelSides.Right);
        }
    }

    /// <summary>
    /// The class that is used to execute the Use Empty Text Side command
    /// </summary>
    internal class UseEmptyBlockSideCommandType : UseBlockSideBaseCommandType
    {
        public UseEmptyBlockSideCommandType(ObservableList<IMergeBlock> blocks) : base(blocks)
        { }

        public UseEmptyBlockSideCommandType() { }

        protected override void execute(object parameter)
        {
            base.execute(parameter);
            changePanelSide(PanelSides.NotSet);
        }
    }
}
