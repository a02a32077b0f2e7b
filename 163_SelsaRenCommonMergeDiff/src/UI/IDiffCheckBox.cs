using System.Drawing;


namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Custom control for the lines that are different in the diff. Enables the manipulation of each diff line.
    /// </summary>
    public interface IDiffCheckBox
    {
        #region Fields
        /// <summary>
        /// Font.
        /// </summary>
        Font Font { get; set; }
        /// <summary>
        /// Font color
        /// </summary>
        Color ForeColor { get; set; }
        /// <summary>
        /// Line number that check box is showing the state for
        /// </summary>
        int LineNumber { get; set; }
        /// <summary>
        /// Zoom factor (in percentage)
        /// </summary>
        int ZoomFactor { get; set; }
        #endregion
    } // IDiffCheckBox
} // SelsaRen.Common.MergeDiff.UI
