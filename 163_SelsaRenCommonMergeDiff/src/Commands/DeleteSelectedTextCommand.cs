using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using SelsaRen.Common.MergeDiff.UI;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using ScintillaNET;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Delete selected text command.
    /// </summary>
    internal class DeleteSelectedTextCommand : UndoableDelegateCommand
    {
        #region Data members

        /// <summary>
        /// The merged text UI.
        /// </summary>
        protected readonly MergedTextUI m_MergedTextUI;

        /// <summary>
        /// The delete text command.
        /// </summary>
        protected readonly DeleteTextCommand m_DeleteTextCommand;

        /// <summary>
        /// The selection start position in the text.
        /// </summary>
        protected int m_StartPos;

        /// <summary>
        /// The selection length in the text.
        /// </summary>
        protected int m_Length;

        /// <summary>
        /// The variable which describe the command is executed at least one time.
        /// For example we use it to avoid losing of selection, because it can be changed when text is already replaced .
        /// </summary>
        protected bool m_ExecutedBefore;

        /// <summary>
        /// The panel cell sides.
        /// </summary>
        Dictionary<int, PanelSides> m_PreviousPanelSides = new Dictionary<int, PanelSides>();

        /// <summary>
        /// The user null line indices.
        /// </summary>
        protected List<int> m_UserNullLineIndices = new List<int>();

        #endregion

        #region Constructors

        /// <summary>
        ///  Creates instance of the <see cref="DeleteSelectedTextCommand "/> class
        /// </summary>
        /// <param name="mergedTextUI">Merged text view instance</param>
        public DeleteSelectedTextCommand(MergedTextUI mergedTextUI)
        {
            m_MergedTextUI = mergedTextUI;

            m_DeleteTextCommand = new DeleteTextCommand(mergedTextUI);
        }

        #endregion

        #region Overridden members

        /// <summary>
        /// Determine whether the command can be executed
        /// </summary>
        /// <param name="parameter"> String instance which shows the way which should be used for cell type determination on selection validation</param>
        /// <returns>
        /// True - Command can be started
        /// False - Command can not be started
        /// </returns>
        protected override bool canExecute(object parameter)
        {
            // After the first run the stored range is reused, so redo does not depend on the
            // current selection.
            if (m_ExecutedBefore)
                return true;

            //There are no current selected text
            if (m_MergedTextUI.TextViewer.ScintillaCtrl.Selection.Length <= 0)
                return false;

            //Starting position
            m_StartPos = m_MergedTextUI.TextViewer.ScintillaCtrl.Selection.Start;

            //Selection length
            m_Length = m_MergedTextUI.TextViewer.ScintillaCtrl.Selection.Length;

            // Clamps the deletion so the trailing newline of the text is never removed. Example:
            // TextLength 20, start 15, NewLine 2 gives a maximum length of 3.
            if (m_Length > m_MergedTextUI.TextViewer.ScintillaCtrl.TextLength - m_StartPos - System.Environment.NewLine.Length)
            {
                m_Length = m_MergedTextUI.TextViewer.ScintillaCtrl.TextLength - m_StartPos - System.Environment.NewLine.Length;
            }

            // Keeps the start before the final newline too, so a later start cannot land inside
            // it.
            if (m_StartPos > m_MergedTextUI.TextViewer.ScintillaCtrl.TextLength - System.Environment.NewLine.Length)
            {
                m_StartPos = m_MergedTextUI.TextViewer.ScintillaCtrl.TextLength - System.Environment.NewLine.Length;
            }

            // Set before the inner check, so the range is frozen even if the inner command refuses
            // it.
            m_ExecutedBefore = true;
            // The inner DeleteTextCommand does the actual line work; this class only turns the
            // selection into its parameters.
            return m_DeleteTextCommand.CanExecute(new object[] {m_StartPos, m_Length});
        }

        /// <summary>
        /// Delete text command execution function
        /// </summary>
        /// <param name="parameter">
        /// String instance which shows the way which should be used for cell type determination on selection validation
        /// </param>
        protected override void execute(object parameter)
        {
            base.execute(parameter);

            // The inner command is run as part of this one, so a single undo step covers the whole
            // selection.
            m_DeleteTextCommand.Execute(new object[]{m_StartPos, m_Length}, true);
        }

        #endregion

    }
}
