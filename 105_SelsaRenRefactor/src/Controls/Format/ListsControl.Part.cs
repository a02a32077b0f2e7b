#pragma warning disable 1591

using System.Collections.Generic;
using System.ComponentModel;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Controls.Format
{
    /// <summary>
    /// Lists format category control.
    /// </summary>
	public partial class ListsControl
    {
        private ListFormattingOptions m_options;
        private ListType m_listType = ListType.Columns;

        private bool m_doNotIndentCommaVisible = true;
        private bool m_headerVisible = true;

        /// <summary>
        /// Lists formatting control constructor.
        /// </summary>
		public ListsControl()
        {
			InitializeComponent();
			// Runs after InitializeComponent because siblings and hierarchy need the created
			// controls.
			SetupSiblings();
			SetupHierarchy();

            //Load min and max values for nums
            LoadMinMaxForNums();

            DoNotIndentComma.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_EACH_COLUMN_DO_NOT_INDENT_COMMA;
        }

        /// <summary>
        /// Define controls hierarchy.
        /// </summary>
        private void SetupHierarchy()
        {
            // Option tree: Format lists, then the two line options, then their radio choices, and
            // Do not indent comma hangs under Place comma before each item.
            chkFormatLists.AddChildren(new List<AxControl> { chkPlaceListOnNewLine, chkPlaceEachItemOnANewLine });

            chkPlaceListOnNewLine.AddChildren(new List<AxControl> { rbtAlignWithKeyword, rbtIndent });

            chkPlaceEachItemOnANewLine.AddChildren(new List<AxControl> { rbtPlaceCommaAfterEachItem, rbtPlaceCommaBeforeEachItem });

            rbtPlaceCommaBeforeEachItem.AddChild(chkDoNotIndentComma);
        }

        /// <summary>
        /// Define siblings.
        /// </summary>
        private void SetupSiblings()
        {
            // Pairs radio buttons so each pair acts as one exclusive choice.
            AxControl.ConnectSibilings(new List<AxControl> { rbtAlignWithKeyword, rbtIndent });
            AxControl.ConnectSibilings(new List<AxControl> { rbtPlaceCommaAfterEachItem, rbtPlaceCommaBeforeEachItem });
        }

        /// <summary>
        /// Load min and max values for nums.
        /// </summary>
        private void LoadMinMaxForNums()
        {
            rbtIndent.Minimum = 0;
            rbtIndent.Maximum = 20;
        }

        /// <summary>
        /// Lists formatting option used in the formatting logic.
        /// </summary>
        public ListFormattingOptions Options
        {
            get
            {
                // Created lazily with defaults, so fields this control never reads from its inputs
                // keep their default values. The same instance is returned and changed on every
                // get, so callers holding an earlier result see later edits.
                if (m_options == null)
                {
                    m_options = new ListFormattingOptions(m_listType);
                    m_options.ResetToDefault(m_listType);
                }

                m_options.FormatList = chkFormatLists.Checked;
                m_options.PlaceListOnNewLine = chkPlaceListOnNewLine.Checked;

                // The two radio checks are independent ifs. If neither is checked, the previous
                // FirstItemIndentType stays; if both are checked, Indent wins.
                if (rbtAlignWithKeyword.Checked)
                {
                    m_options.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                }

                if (rbtIndent.Checked)
                {
                    m_options.FirstItemIndentType = ItemListIndentType.Fixed;
                }

                // The spin value is copied even when Align with keyword is chosen, so the size
                // survives switching modes.
                m_options.FirstItemIndentSize = rbtIndent.Value;

                m_options.PlaceEachItemOnSeparateLine = chkPlaceEachItemOnANewLine.Checked;

                // The same rule applies as for the indent type: with neither radio checked,
                // CommaPosition keeps its prior value.
                if (rbtPlaceCommaAfterEachItem.Checked)
                {
                    m_options.CommaPosition = CommaPosition.AfterItem;
                }

                if (rbtPlaceCommaBeforeEachItem.Checked)
                {
                    m_options.CommaPosition = CommaPosition.BeforeItem;
                }

                m_options.DoNotIndentComma = chkDoNotIndentComma.Checked;

                return m_options;
            }
            set
            {
                // Stores the caller's instance itself, so later gets write control state back into
                // that object. Null clears it and leaves the controls untouched; the next get
                // builds fresh defaults.
                m_options = value;

                if (m_options == null)
                {
                    return;
                }

                chkDoNotIndentComma.Checked = m_options.DoNotIndentComma;
                // A CommaPosition other than Before or After leaves both radios unchecked.
                rbtPlaceCommaBeforeEachItem.Checked = (m_options.CommaPosition == CommaPosition.BeforeItem);
                rbtPlaceCommaAfterEachItem.Checked = (m_options.CommaPosition == CommaPosition.AfterItem);

                chkPlaceEachItemOnANewLine.Checked = m_options.PlaceEachItemOnSeparateLine;

                rbtAlignWithKeyword.Checked = (m_options.FirstItemIndentType == ItemListIndentType.AlignWithKeyword);

                // The indent value is applied before its radio is checked; the range is 0 to 20.
                rbtIndent.Value = m_options.FirstItemIndentSize;
                rbtIndent.Checked = (m_options.FirstItemIndentType == ItemListIndentType.Fixed);

                chkPlaceListOnNewLine.Checked = m_options.PlaceListOnNewLine;
                chkFormatLists.Checked = m_options.FormatList;
            }
        }

        /// <summary>
        /// Gets check box for  format lists .
        /// </summary>
        public AxCheckBox FormatLists { get { return chkFormatLists; } }

        /// <summary>
        /// Gets check box for  place list on a new line .
        /// </summary>
        public AxCheckBox PlaceListOnNewLine { get { return chkPlaceListOnNewLine; } }

        /// <summary>
        /// Gets radio button int updown for indent.
        /// </summary>
        public AxRadioButtonIntUpDown Indent { get { return rbtIndent; } }

        /// <summary>
        /// Gets radio button for align with keyword.
        /// </summary>
        public AxRadioButton AlignWithKeyword { get { return rbtAlignWithKeyword; } }

        /// <summary>
        /// Gets check box for  place each item on a new line.
        /// </summary>
        public AxCheckBox PlaceEachItemOnANewLine { get { return chkPlaceEachItemOnANewLine; } }

        /// <summary>
        /// Gets radio button for place comma after each item.
        /// </summary>
        public AxRadioButton PlaceCommaAfterEachItem { get { return rbtPlaceCommaAfterEachItem; } }

        /// <summary>
        /// Gets radio button for place comma before each item.
        /// </summary>
        public AxRadioButton PlaceCommaBeforeEachItem { get { return rbtPlaceCommaBeforeEachItem; } }

        /// <summary>
        /// Gets check box for do not indent comma.
        /// </summary>
        public AxCheckBox DoNotIndentComma { get { return chkDoNotIndentComma; } }

        /// <summary>
        /// Gets or sets list info tip header text.
        /// </summary>
        [Description("Gets or sets info tip header text.")]
        [Category("Appearance")]
        [DefaultValue("List")]
        public string HeaderText
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value;}
        }

        /// <summary>
        /// Shows or hides header.
        /// </summary>
        [Description("Shows or hides header.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool ShowHeader
        {
            // Returns the stored flag rather than lblCaption.Visible, because Visible reads false
            // while any parent is hidden.
            get { return m_headerVisible; }
            set
            {
                m_headerVisible = value;
                lblCaption.Visible = value;
            }
        }

        /// <summary>
        /// Shows or hides the do not indent comma option.
        /// </summary>
        [Description("Shows or hides code options.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool ShowDoNotIndentCommaVisible
        {
            get { return m_doNotIndentCommaVisible; }
            set
            {
                m_doNotIndentCommaVisible = value;
                chkDoNotIndentComma.Visible = value;
            }
        }

        /// <summary>
        /// Do not indent comma visible or hidden changed eventhandler
        /// </summary>
        private void DoNotIndentCommaVisibleChanged(object sender, System.EventArgs e)
        {
            // Restores the chosen visibility whenever something else toggles the check box, so
            // ShowDoNotIndentCommaVisible keeps precedence.
            if (chkDoNotIndentComma.Visible != ShowDoNotIndentCommaVisible)
            {
                chkDoNotIndentComma.Visible = ShowDoNotIndentCommaVisible;
            }

        }

        /// <summary>
        /// Header text visible or hidden changed eventhandler
        /// </summary>
        private void HeaderVisibleChanged(object sender, System.EventArgs e)
        {
            if (lblCaption.Visible != ShowHeader)
            {
                lblCaption.Visible = ShowHeader;
            }
        }
	}
}
