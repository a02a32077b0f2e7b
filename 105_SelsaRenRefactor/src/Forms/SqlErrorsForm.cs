/*
 * Shows SQL syntax errors as clickable labels stacked vertically in the auto-scrolling panel. The
 * constructor stores the errors and a line offset, then builds one label per error. Clicking a
 * label passes that error's column and line to the GoToLine callback and closes the form. Hover
 * handlers bold and redden a label, and Escape closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Metro;

namespace SelsaRen.Refactor.Forms
{
    public partial class SqlErrorsForm : MetroForm
    {
        #region Private fields

        private const string FORM_TITLE = "SQL syntax errors";
        private const int ERROR_LABEL_SPACE_Y = 5;

        private IList<SyntaxError> m_errors;        

        #endregion

        #region Public fields

        /// <summary>
        /// Receives a Point whose X is the error column and Y the error line; if it is null,
        /// clicking an error does nothing and the form stays open.
        /// </summary>
        public Action<Point> GoToLine;

        #endregion

        private int m_textSelectionLine;

        public SqlErrorsForm(IList<SyntaxError> errors, int textSelectionLine)
        {
            InitializeComponent();
            Icon = SelsaRen.Refactor.Properties.Resources.Icon;

            m_errors = errors;
            m_textSelectionLine = textSelectionLine;
            InitForm();         
        }


        #region Events

        private void InitForm()
        {
            // Title carries the error count, e.g. "SQL syntax errors (3)".
            Text = string.Format("{0} ({1})", FORM_TITLE, m_errors.Count);
            Label lbl = null;
            Label lastLbl = null;
            Int32 i = 0;

            foreach (SyntaxError err in m_errors)
            {
                lbl = new Label();
                lbl.AutoSize = true;
                lbl.Tag = err;
                lbl.MouseEnter += new EventHandler(errLabel_MouseEnter);
                lbl.MouseLeave += new EventHandler(errLabel_MouseLeave);
                lbl.Click += new EventHandler(errLabel_Click);

                // treat selection point as first line for realtime errors
                lbl.Text = string.Format("Line: {0}, Column: {1}, Position: {2}, {3}",
                    err.BeginLocation.Line + m_textSelectionLine, err.BeginLocation.Column, err.BeginLocation.Position, err.Message);
                
                //set next label location based on the previous label if any
                if (panel1.Controls.Count > 0)
                {
                    // i equals the number of labels already added, so i - 1 is the previous label;
                    // the first label keeps its default location.
                    lastLbl = panel1.Controls[i - 1] as Label;
                    if (lastLbl != null)
                    {
                        // Each label is placed below the previous one's bottom edge plus a 5-pixel
                        // gap.
                        lbl.Location = new Point(lastLbl.Location.X, lastLbl.Location.Y + lastLbl.Height + ERROR_LABEL_SPACE_Y);
                    }
                }
                panel1.Controls.Add(lbl);                
                i++;
            }
        }

        private void GoToErrorLine(SyntaxError err)
        {
            if (GoToLine != null)
            {
                // The line passed here is BeginLocation.Line without m_textSelectionLine, unlike
                // the line shown in the label text.
                GoToLine(new Point(err.BeginLocation.Column, err.BeginLocation.Line));
                Close();
            }
        }

        private void errLabel_Click(object sender, EventArgs e)
        {
            SyntaxError err = ((Label)sender).Tag as SyntaxError;
            if (err != null)
                GoToErrorLine(err);
        }

        private void errLabel_MouseEnter(object sender, EventArgs e)
        {
            Label lbl = sender as Label;
            lbl.Cursor = Cursors.Hand;
            // A new Font keeps the name and size and changes only the style; MouseLeave restores
            // the regular style.
            lbl.Font = new Font(lbl.Font.Name, lbl.Font.Size, FontStyle.Bold);
            lbl.ForeColor = Color.Red;
        }

        private void errLabel_MouseLeave(object sender, EventArgs e)
        {
            Label lbl = sender as Label;
            lbl.Cursor = Cursors.Default;
            lbl.Font = new Font(lbl.Font.Name, lbl.Font.Size, FontStyle.Regular);
            lbl.ForeColor = Color.Black;
        }


        #endregion

        // Handle any keyup event
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (e.KeyData == Keys.Escape)
            {
                Close();
            }
        }
    }
}
