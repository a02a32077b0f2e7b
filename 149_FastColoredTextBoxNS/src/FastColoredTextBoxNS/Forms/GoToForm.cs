namespace FastColoredTextBoxNS.Forms
{
    using System.Windows.Forms;

    /// <summary>
    /// Go To line form interface
    /// </summary>
    public interface GoToForm
    {
        /// <summary>
        /// Shows the form as a modal dialog box.
        /// </summary>
        /// <returns>
        /// One of the System.Windows.Forms.DialogResult values.
        /// </returns>
        DialogResult ShowDialog();

        /// <summary>
        /// Selected line number
        /// </summary>
        uint SelectedLineNumber { get; set; }

        /// <summary>
        /// Selected line number (long)
        /// </summary>
        long SelectedLineNumberLong { get; set; }

        /// <summary>
        /// Total line number
        /// </summary>
        uint TotalLineCount { get; set; }
    }
}
