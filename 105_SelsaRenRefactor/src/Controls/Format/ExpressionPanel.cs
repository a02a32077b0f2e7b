using SelsaRen.Common.Formatting.UI.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Controls.Format
{
    /// <summary>
    /// Expression format panel class.
    /// </summary>
    public partial class ExpressionPanel : UserControl
    {
        #region Private definitions

        /// <summary>
        /// Backs ShowAddSpaceAroundOperators. Keep it equal to that property's DefaultValue(false),
        /// since the designer does not serialize a value that matches the default.
        /// </summary>
        bool m_showAddSpaceAroundOperators = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ExpressionPanel class.
        /// </summary>
        public ExpressionPanel()
        {
            // Must run first, because SetupSiblings and SetupHierarchy use the controls that
            // InitializeComponent creates.
            InitializeComponent();

            // Connects sibling controls of the formatting panel
            SetupSiblings();

            // Hooks formatting panel controls in parent-child hierarchy
            SetupHierarchy();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Hooks formatting panel controls in parent-child hierarchy
        /// </summary>
        private void SetupHierarchy()
        {            
            // The add-spaces checkbox is listed here with the other children, yet its visibility
            // still follows ShowAddSpaceAroundOperators.
            chkExpressionsFormat.AddChildren(new List<AxControl>
            { chkExpressionsDontFormatLess, chkExpressionsMoveOpToNewLine, chkExpressionsShowoperationsOnMultipleLines,
                chkAddSpacesAroundOperators });

            // The two layout choices for a moved operator hang under the move-to-new-line
            // checkbox.
            chkExpressionsMoveOpToNewLine.AddChildren(new List<AxControl>
            { rbtExpressionsPlaceAtSamePosition, rbtExpressionsIndent });

            // The three operator placements hang under the multiple-lines checkbox.
            chkExpressionsShowoperationsOnMultipleLines.AddChildren(new List<AxControl>
            { rbtExpressionsPlaceOpBeforeOp, rbtExpressionsPlaceOpAfterOp, rbtExpressionsPlaceOpOnSeparateLine
            });
        }

        /// <summary>
        /// Defines sibilings for controls used in formatting panel
        /// </summary>
        private void SetupSiblings()
        {
            // Each group is connected on its own, so choosing a button in one group does not clear
            // the selection in the other.
            AxControl.ConnectSibilings(new List<AxControl>
            { rbtExpressionsPlaceAtSamePosition, rbtExpressionsIndent });

            AxControl.ConnectSibilings(new List<AxControl>
            { rbtExpressionsPlaceOpBeforeOp, rbtExpressionsPlaceOpAfterOp, rbtExpressionsPlaceOpOnSeparateLine });
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the LblExpressionsOper.Label.
        /// </summary>
        public Label LblExpressionsOper
        {
            get
            {
                return this.lblExpressionsOper;
            }
        }

        /// <summary>
        /// Gets the ChkExpressionsFormat.AxCheckBox.
        /// </summary>
        public AxCheckBox ChkExpressionsFormat
        {
            get
            {
                return this.chkExpressionsFormat;
            }
        }

        /// <summary>
        /// Gets the ChkExpressionsDontFormatLess.AxCheckBoxIntUpDown.
        /// </summary>
        public AxCheckBoxIntUpDown ChkExpressionsDontFormatLess
        {
            get
            {
                return this.chkExpressionsDontFormatLess;
            }
        }

        /// <summary>
        /// Gets the ChkExpressionsMoveOpToNewLine.AxCheckBox.
        /// </summary>
        public AxCheckBox ChkExpressionsMoveOpToNewLine
        {
            get
            {
                return this.chkExpressionsMoveOpToNewLine;
            }
        }

        /// <summary>
        /// Gets the RbtExpressionsPlaceAtSamePosition.AxRadioButton.
        /// </summary>
        public AxRadioButton RbtExpressionsPlaceAtSamePosition
        {
            get
            {
                return this.rbtExpressionsPlaceAtSamePosition;
            }
        }

        /// <summary>
        /// Gets the RbtExpressionsIndent.AxRadioButtonIntUpDown.
        /// </summary>
        public AxRadioButtonIntUpDown RbtExpressionsIndent
        {
            get
            {
                return this.rbtExpressionsIndent;
            }
        }

        /// <summary>
        /// Gets the ChkExpressionsShowoperationsOnMultipleLines.AxCheckBox.
        /// </summary>
        public AxCheckBox ChkExpressionsShowoperationsOnMultipleLines
        {
            get
            {
                return this.chkExpressionsShowoperationsOnMultipleLines;
            }
        }

        /// <summary>
        /// Gets the RbtExpressionsPlaceOpBeforeOp.AxRadioButton.
        /// </summary>
        public AxRadioButton RbtExpressionsPlaceOpBeforeOp
        {
            get
            {
                return this.rbtExpressionsPlaceOpBeforeOp;
            }
        }

        /// <summary>
        /// Gets the RbtExpressionsPlaceOpAfterOp.AxRadioButton.
        /// </summary>
        public AxRadioButton RbtExpressionsPlaceOpAfterOp
        {
            get
            {
                return this.rbtExpressionsPlaceOpAfterOp;
            }
        }

        /// <summary>
        /// Gets the RbtExpressionsPlaceOpOnSeparateLine.AxRadioButton
        /// </summary>
        public AxRadioButton RbtExpressionsPlaceOpOnSeparateLine
        {
            get
            {
                return this.rbtExpressionsPlaceOpOnSeparateLine;
            }
        }

        /// <summary>
        /// Gets the ChkAddSpacesAroundOperators.AxCheckBox.
        /// </summary>
        public AxCheckBox ChkAddSpaceAroundOperators
        {
            get
            {
                return this.chkAddSpacesAroundOperators;
            }
        }

        /// <summary>
        /// Shows or hides Add space around operators checkbox.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Shows or hides Add space around operators checkbox.")]
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowAddSpaceAroundOperators
        {
            get
            {
                return m_showAddSpaceAroundOperators;
            }
            set
            {
                // Store the flag before touching Visible. Setting Visible raises VisibleChanged,
                // and that handler compares against this flag, so reversing the order would make
                // the handler undo the change.
                m_showAddSpaceAroundOperators = value;

                this.chkAddSpacesAroundOperators.Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets info tip header text.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Gets or sets info tip header text.")]
        [System.ComponentModel.DefaultValue("Operations")]
        public string HeaderText
        {
            get
            {
                return this.LblExpressionsOper.Text;
            }
            set
            {
                // The designer sets this label's text to "Operations", which matches the
                // DefaultValue given for HeaderText.
                this.LblExpressionsOper.Text = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the VisibleChanged event of the chkAddSpacesAroundOperators control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ChkAddSpacesAroundOperators_VisibleChanged(object sender, EventArgs e)
        {
            // Pins the checkbox's visibility to ShowAddSpaceAroundOperators whenever anything else
            // changes it. The comparison skips the assignment when the two already agree.
            if (this.chkAddSpacesAroundOperators.Visible != ShowAddSpaceAroundOperators)
            {
                this.chkAddSpacesAroundOperators.Visible = ShowAddSpaceAroundOperators;
            }
        }

        #endregion
    }
}
