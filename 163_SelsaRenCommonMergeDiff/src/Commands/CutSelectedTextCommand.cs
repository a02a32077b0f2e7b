using SelsaRen.Common.MergeDiff.UI;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Cut selected text command.
    /// </summary>
    internal class CutSelectedTextCommand : DeleteSelectedTextCommand
    {
        #region Constructors

        /// <summary>
        ///  Creates instance of the <see cref="CutSelectedTextCommand"/> class
        /// </summary>
        /// <param name="mergedTextUI">Merged text view instance</param>
        public CutSelectedTextCommand(MergedTextUI mergedTextUI)
            : base(mergedTextUI)
        {
        }

        #endregion

        #region Overridden members
        
        /// <summary>
        /// Cut selected text command execution function
        /// </summary>
        /// <param name="parameter">
        /// String instance which shows the way which should be used for cell type determination on selection validation
        /// </param>
        protected override  void execute(object parameter)
        {
            // Copy must run before deletion, while the selection still holds the text to put on
            // the clipboard.
            m_MergedTextUI.TextViewer.CopySelectedTextCommand.Execute();

            // Deletion, clamping and undo are inherited from the selected-text delete.
            base.execute(parameter);
        }

        #endregion

    }
}
