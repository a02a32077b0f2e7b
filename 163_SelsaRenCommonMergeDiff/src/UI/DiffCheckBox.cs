using System;
using System.Windows.Forms;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Check box beside a difference line: checked when the merged text takes that line from this side.
    /// </summary>
    public class DiffCheckBox : CheckBox, IDiffCheckBox
    {
        public DiffCheckBox()
        {
            AutoSize = false;
            Size = new System.Drawing.Size(16, 16);
            CheckedChanged += DiffCheckBox_CheckedChanged;
        }

        /// <summary>
        /// Raised when the user changes the check, unless <see cref="DontFireCheckChangedEvent"/> is set.
        /// </summary>
        public new event EventHandler<DiffCheckBoxEventArgs> OnCheckedChanged;

        public bool DontFireCheckChangedEvent { get; set; }

        public int LineNumber { get; set; }

        public int ZoomFactor { get; set; }

        internal void ClearCheckedChangedHandlers()
        {
            OnCheckedChanged = null;
        }

        private void DiffCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!DontFireCheckChangedEvent)
            {
                OnCheckedChanged?.Invoke(this, new DiffCheckBoxEventArgs(LineNumber, Checked));
            }
        }
    }

    public class DiffCheckBoxEventArgs : EventArgs
    {
        public DiffCheckBoxEventArgs(int lineNumber, bool isChecked)
        {
            LineNumber = lineNumber;
            Checked = isChecked;
        }

        public int LineNumber { get; }

        public bool Checked { get; }
    }
}
