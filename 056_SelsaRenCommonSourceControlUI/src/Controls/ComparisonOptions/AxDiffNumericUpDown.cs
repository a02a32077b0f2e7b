using System.ComponentModel;
using DevExpress.XtraEditors;

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    /// <summary>
    /// Numeric editor used for comparison options
    /// </summary>
    public class AxDiffNumericUpDown : SpinEdit
    {
        /// <summary>
        /// The component
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="AxDiffNumericUpDown" /> class.
        /// </summary>
        public AxDiffNumericUpDown()
        {
            // The designer method is empty, so the control starts with the SpinEdit defaults.
            InitializeComponent();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned, so this branch does not run unless designer code
            // starts creating components.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion
    }
}
