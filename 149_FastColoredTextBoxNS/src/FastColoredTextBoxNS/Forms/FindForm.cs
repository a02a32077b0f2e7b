namespace FastColoredTextBoxNS.Forms
{
    using System.Windows.Forms;

    /// <summary>
    /// Find form interface
    /// </summary>
    public interface FindForm
    {
        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Find text
        /// </summary>
        string FindText { get; set; }

        /// <summary>
        /// Performs the actual find operation.
        /// </summary>
        /// <param name="p">Text to find.</param>
        void FindNext(string p);

        /// <summary>
        /// Shows the form just as it is.
        /// </summary>
        void Show();

        /// <summary>
        /// Selects all of the find text in the find text box.
        /// </summary>
        void SelectAllFindText();

        /// <summary>
        /// Shows the form as a modal dialog box.
        /// </summary>
        /// <returns>
        /// One of the System.Windows.Forms.DialogResult values.
        /// </returns>
        DialogResult ShowDialog();
    }
}
