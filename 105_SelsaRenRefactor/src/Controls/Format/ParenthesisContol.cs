/*
 * Hosts a settings panel for parenthesis formatting and converts between its checkboxes, radio
 * buttons and indent spinners and a ParenthesisTypeOptions object. The constructor builds the
 * designer controls, assigns tooltips, groups the radio buttons into sibling sets, nests controls
 * under their enabling checkboxes and limits the indent spinners to 0 to 20. The Options getter
 * copies the current control state into a cached options instance and returns it. The setter
 * stores the given instance and pushes its values into the controls. ShowCodeOptions and
 * ShowHeader hold visibility flags, and two VisibleChanged handlers restore them whenever the
 * checkbox or caption visibility differs.
 */
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Controls.Format
{
    public class ParenthesisContol : UserControl
    {
        /// <summary>
        /// Cached options instance shared by the getter and setter of Options; it stays null until
        /// one of them runs. The getter writes into this same object, so an instance passed to the
        /// setter is modified by later reads.
        /// </summary>
        ParenthesisTypeOptions m_options = null;
        /// <summary>
        /// Backs ShowCodeOptions; starts true to match its DefaultValue, and
        /// ChkMoveCodeWitingParToNewLine_VisibleChanged restores the checkbox's visibility to it.
        /// </summary>
        bool m_codeOptions = true;
        /// <summary>
        /// Backs ShowHeader; starts true to match its DefaultValue, and LblCaption_VisibleChanged
        /// restores the caption's visibility to it.
        /// </summary>
        bool m_headerVisible = true;

        public ParenthesisContol()
        {
            // Must run first, because every setup call below dereferences fields that only
            // InitializeComponent assigns; moving it later would throw NullReferenceException.
            InitializeComponent();

            SetTooltipsText();
            SetupSiblings();
            SetupHierarchy();
            // Runs after InitializeComponent has set each spinner's Value to 4, which lies inside
            // the 0 to 20 range applied here.
            LoadMinMaxForNums();
        }


        #region Private setup methods
        /// <summary>
        /// Assigns tooltip text through the public wrapper properties rather than the fields, so
        /// each property must keep returning its matching control. DontFormatIfNotNested resolves
        /// to chkDontFormatNested, and DontFormatIfNoNewLine resolves to
        /// chkDontMoveParenthesisToNewLine.
        /// </summary>
        private void SetTooltipsText()
        {
            FormatParenthesisCB.ToolTipText = Properties.FormattingTooltips.FORMAT_PARENTHESIS_PLACEMENT;
            OpeningParenthesisToNewLine.ToolTipText = Properties.FormattingTooltips.GENERAL_MOVE_OPENING_PARENTHESIS_TO_NEW_LINE;
            OpeningParenthesisPlaceAtSamePosition.ToolTipText = Properties.FormattingTooltips.GENERAL_MOVE_OPENING_PARENTHESIS_PLACE_AT_THE_SAME_POSITION;
            OpeningParenthesisAlignToKeyword.ToolTipText = Properties.FormattingTooltips.GENERAL_MOVE_OPENING_PARENTHESIS_ALIGN_WITH_KEYWORD;
            OpeningParenthesisIndent.ToolTipText = Properties.FormattingTooltips.GENERAL_MOVE_OPENING_PARENTHESIS_INDENT_X_SPACES_TABS;

            ClosingParenthesisToNewLine.ToolTipText = Properties.FormattingTooltips.GENERAL_MOVE_CLOSING_PARENTHESIS_TO_NEW_LINE;
            ClosingParenthesisAlignWithEndOfPreviousLine.ToolTipText = Properties.FormattingTooltips.GENERAL_MOVE_CLOSING_PARENTHESIS_ALIGN_TO_END_OF_PREVIOUS_LINE;
            ClosingParenthesisAlignToKeyword.ToolTipText = Properties.FormattingTooltips.GENERAL_MOVE_CLOSING_PARENTHESIS_ALIGN_WITH_KEYWORD;
            ClosingParenthesisAlignWithOpening.ToolTipText = Properties.FormattingTooltips.GENERAL_MOVE_CLOSING_PARENTHESIS_ALIGN_WITH_OPENING_PARENTHESIS;
            ClosingParenthesisIndent.ToolTipText = Properties.FormattingTooltips.GENERAL_MOVE_CLOSING_PARENTHESIS_INDENT_X_SPACES_TABS1;

            BetweenCodeToNewLine.ToolTipText = Properties.FormattingTooltips.PARENTHESIS_MOVE_BETWEEN_CODE_TO_NEW_LINE;
            BetweenCodePlaceAtSamePosition.ToolTipText = Properties.FormattingTooltips.PARENTHESIS_MOVE_BETWEEN_CODE_PLACE_AT_THE_SAME_POSITION;
            BetweenCodeAlignToKeyword.ToolTipText = Properties.FormattingTooltips.PARENTHESIS_MOVE_BETWEEN_CODE_ALIGN_WITH_KEYWORD;
            BetweenCodeIndent.ToolTipText = Properties.FormattingTooltips.PARENTHESIS_MOVE_BETWEEN_CODE_INDENT_X_SPACES_TABS;

            AddSpaceInside.ToolTipText = Properties.FormattingTooltips.GENERAL_ADD_SPACES_INSIDE_PARENTHESIS;
            AddSpaceOutside.ToolTipText = Properties.FormattingTooltips.GENERAL_ADD_SPACES_OUTSIDE_PARENTHESIS;

            DontFormatIfNoNewLine.ToolTipText = Properties.FormattingTooltips.PARENTHESIS_DONT_FORMAT_IF_NO_NEW_LINE;
            DontFormatIfNotNested.ToolTipText = Properties.FormattingTooltips.PARENTHESIS_DONT_FORMAT_IF_NOT_NESTED;
        }

        /// <summary>
        /// Registers parent checkboxes with the controls they govern, forming two levels.
        /// axCbFormatParenthesisOnOff owns the three move-to-new-line checkboxes and the four
        /// standalone options, and each move checkbox owns its own radio group. The designer
        /// padding mirrors this tree: 20 pixels for the top toggle, 40 for its children and 60 for
        /// the radio rows.
        /// </summary>
        private void SetupHierarchy()
        {
            chkMoveCodeWitingParToNewLine.AddChildren(
                new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl> {
                    rbtCodeIndent,
                    rbtCodeSamePosition,
                    rbtCodeAlignWithKeyword
                });

            axCbMoveOpeningToNewLine.AddChildren(
               new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl> {
                    axRbOpeningAlignWithKeyword,
                    axRbOpeningPlaceatSamePosition,
                    axRbIntUpDownOpeningIndent
               });

            axCbMoveClosingToNewLine.AddChildren(
                new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl> {
                    axRbClosingAlignWithEndOfPreviousLine,
                    axRbClosingAlignWithKeyword,
                    axRbClosingAlignWithOpening,
                    axRbIntUpDownClosingIndent
                });

            axCbFormatParenthesisOnOff.AddChildren(
                new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl> {
                    axCbMoveOpeningToNewLine,
                    axCbMoveClosingToNewLine,
                    chkMoveCodeWitingParToNewLine,
                    chkDontFormatNested,
                    chkDontMoveParenthesisToNewLine,
                    chkAddSpaceInside,
                    chkAddSpaceOutside
                });
        }

        /// <summary>
        /// Passes each placement group of radio buttons to AxControl.ConnectSibilings: code within
        /// parentheses, opening placement and closing placement. Each list holds exactly the radios
        /// that the Options getter tests for that setting.
        /// </summary>
        private void SetupSiblings()
        {
            Common.Formatting.UI.Controls.AxControl.ConnectSibilings(
               new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl> {
                    rbtCodeSamePosition,
                    rbtCodeAlignWithKeyword,
                    rbtCodeIndent
               });

            Common.Formatting.UI.Controls.AxControl.ConnectSibilings(
                new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl> {
                    axRbOpeningAlignWithKeyword,
                    axRbOpeningPlaceatSamePosition,
                    axRbIntUpDownOpeningIndent
                });

            Common.Formatting.UI.Controls.AxControl.ConnectSibilings(
                new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl> {
                    axRbOpeningAlignWithKeyword,
                    axRbOpeningPlaceatSamePosition,
                    axRbIntUpDownOpeningIndent
                });

            Common.Formatting.UI.Controls.AxControl.ConnectSibilings(
                new System.Collections.Generic.List<Common.Formatting.UI.Controls.AxControl> {
                    axRbClosingAlignWithEndOfPreviousLine,
                    axRbClosingAlignWithKeyword,
                    axRbClosingAlignWithOpening,
                    axRbIntUpDownClosingIndent
                });
        }

        private void LoadMinMaxForNums()
        {
            // The chained assignments give all three indent spinners the same range, 0 to 20. The
            // Options setter later writes stored indent sizes into these spinners' Value.
            axRbIntUpDownOpeningIndent.Minimum = axRbIntUpDownClosingIndent.Minimum = rbtCodeIndent.Minimum = 0;
            axRbIntUpDownOpeningIndent.Maximum = axRbIntUpDownClosingIndent.Maximum = rbtCodeIndent.Maximum = 20;
        }
        #endregion

        /// <summary>
        /// Reading this property writes the control state into the cached object; assigning it
        /// pushes the object's values into the controls.
        /// </summary>
        public ParenthesisTypeOptions Options
        {
            get
            {
                // On the first read with nothing assigned, start from ResetToDefault. Any field
                // that no control overwrites then holds its default value, such as an indent type
                // when none of a group's radios is checked.
                if (m_options == null)
                {
                    m_options = new ParenthesisTypeOptions();
                    m_options.ResetToDefault();
                }

                m_options.FormatParenthesisOnOff = axCbFormatParenthesisOnOff.Checked;
                m_options.AddSpaceInsideParenthesis = chkAddSpaceInside.Checked;
                m_options.AddSpaceOutsideParenthesis = chkAddSpaceOutside.Checked;
                m_options.DontMoveToNewLineIfNoNewLinesInBetween = chkDontMoveParenthesisToNewLine.Checked;
                m_options.DontFormatIfNested = chkDontFormatNested.Checked;

                m_options.OpeningParenthesisMoveToNewLineOnOff = axCbMoveOpeningToNewLine.Checked;
                // The radio tests are independent ifs, so when several in a group report Checked,
                // the last matching test wins. When none does, the indent type keeps whatever the
                // cached object already held. Example: with both AlignWithKeyword and Fixed
                // checked, the result is Fixed with the spinner's size.
                if (axRbOpeningPlaceatSamePosition.Checked)
                {
                    m_options.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.PlaceAtSamePosition;
                }
                if (axRbOpeningAlignWithKeyword.Checked)
                {
                    m_options.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.AlignWithKeyword;
                }
                if (axRbIntUpDownOpeningIndent.Checked)
                {
                    m_options.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                    // The size is copied only when the Fixed radio is selected; otherwise the
                    // cached size stays as it was, so a value of 8 from an earlier setter call
                    // survives.
                    m_options.OpeningParenthesisMoveToNewLineIndentSize = axRbIntUpDownOpeningIndent.Value;
                }

                m_options.ClosingParenthesisMoveToNewLineOnOff = axCbMoveClosingToNewLine.Checked;
                // The keyword radio maps to ClosingParenthesisIndentType.IndentWithKeyword. As in
                // the opening group, a later matching test overrides an earlier one.
                if (axRbClosingAlignWithEndOfPreviousLine.Checked)
                {
                    m_options.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignToEndOfPreviousLine;
                }
                if (axRbClosingAlignWithOpening.Checked)
                {
                    m_options.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                }
                if (axRbClosingAlignWithKeyword.Checked)
                {
                    m_options.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.IndentWithKeyword;
                }
                if (axRbIntUpDownClosingIndent.Checked)
                {
                    m_options.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.Fixed;
                    m_options.ClosingParenthesisMoveToNewLineIndentSize = axRbIntUpDownClosingIndent.Value;
                }

                // Code-within-parentheses settings follow the same pattern, and rbtCodeIndent
                // supplies the fixed size.
                m_options.CodeBetweenParenthesisMoveToNewLineOnOff = chkMoveCodeWitingParToNewLine.Checked;
                if (rbtCodeSamePosition.Checked)
                {
                    m_options.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                }
                if (rbtCodeAlignWithKeyword.Checked)
                {
                    m_options.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.AlignWithKeyword;
                }
                if (rbtCodeIndent.Checked)
                {
                    m_options.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                    m_options.CodeBetweenParenthesisMoveToNewLineIndentSize = rbtCodeIndent.Value;
                }

                // Returns the cached instance itself, so the caller and this control share one
                // object that the next read overwrites again.
                return m_options;
            }

            set
            {
                // Stores the reference without copying it, so later reads of Options write into
                // the caller's object.
                m_options = value;

                // A null assignment leaves every control as it was; the next read then builds a
                // fresh default object and fills it from those controls.
                if(m_options == null)
                {
                    return;
                }

                // transfer options to controls
                axRbIntUpDownOpeningIndent.Value = m_options.OpeningParenthesisMoveToNewLineIndentSize;
                // The spinner value is written before the radio states. Each radio's Checked is an
                // equality test on the stored type, so at most one radio in the group becomes
                // true, and all are cleared for a type the group does not list.
                axRbOpeningPlaceatSamePosition.Checked = m_options.OpeningParenthesisNewLineIndentType == OpeningParenthesisIndentType.PlaceAtSamePosition;
                axRbOpeningAlignWithKeyword.Checked = m_options.OpeningParenthesisNewLineIndentType == OpeningParenthesisIndentType.AlignWithKeyword;
                axRbIntUpDownOpeningIndent.Checked = m_options.OpeningParenthesisNewLineIndentType == OpeningParenthesisIndentType.Fixed;
                // Each move checkbox is written after the child radios registered under it in
                // SetupHierarchy.
                axCbMoveOpeningToNewLine.Checked = m_options.OpeningParenthesisMoveToNewLineOnOff;

                axRbIntUpDownClosingIndent.Value = m_options.ClosingParenthesisMoveToNewLineIndentSize;
                // IndentWithKeyword maps back to the keyword radio, mirroring the getter.
                axRbClosingAlignWithKeyword.Checked = m_options.ClosingParenthesisNewLineIndentType == ClosingParenthesisIndentType.IndentWithKeyword;
                axRbClosingAlignWithOpening.Checked = m_options.ClosingParenthesisNewLineIndentType == ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                axRbIntUpDownClosingIndent.Checked = m_options.ClosingParenthesisNewLineIndentType == ClosingParenthesisIndentType.Fixed;
                axRbClosingAlignWithEndOfPreviousLine.Checked = m_options.ClosingParenthesisNewLineIndentType == ClosingParenthesisIndentType.AlignToEndOfPreviousLine;
                axCbMoveClosingToNewLine.Checked = m_options.ClosingParenthesisMoveToNewLineOnOff;

                rbtCodeIndent.Value = m_options.CodeBetweenParenthesisMoveToNewLineIndentSize;
                rbtCodeSamePosition.Checked = m_options.CodeBetweenParenthesisNewLineIndentType == CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                rbtCodeAlignWithKeyword.Checked = m_options.CodeBetweenParenthesisNewLineIndentType == CodeWithinParenthesisIndentType.AlignWithKeyword;
                rbtCodeIndent.Checked = m_options.CodeBetweenParenthesisNewLineIndentType == CodeWithinParenthesisIndentType.Fixed;
                chkMoveCodeWitingParToNewLine.Checked = m_options.CodeBetweenParenthesisMoveToNewLineOnOff;

                chkAddSpaceInside.Checked = m_options.AddSpaceInsideParenthesis;
                chkAddSpaceOutside.Checked = m_options.AddSpaceOutsideParenthesis;
                chkDontMoveParenthesisToNewLine.Checked = m_options.DontMoveToNewLineIfNoNewLinesInBetween;
                chkDontFormatNested.Checked = m_options.DontFormatIfNested;

                // The root of the hierarchy is written last, after every control registered under
                // it has received its value.
                axCbFormatParenthesisOnOff.Checked = m_options.FormatParenthesisOnOff;
            }
        }

        #region Properties

        /// <summary>
        /// The properties below expose the inner designer controls under descriptive names. Several
        /// names differ from the field they return; for example, DontFormatIfNotNested returns
        /// chkDontFormatNested.
        /// </summary>
        public Common.Formatting.UI.Controls.AxCheckBox FormatParenthesisCB
        {
            get { return axCbFormatParenthesisOnOff; }
        }

        public Common.Formatting.UI.Controls.AxCheckBox OpeningParenthesisToNewLine
        {
            get { return axCbMoveOpeningToNewLine; }
        }

        public Common.Formatting.UI.Controls.AxRadioButton OpeningParenthesisPlaceAtSamePosition
        {
            get { return axRbOpeningPlaceatSamePosition; }
        }

        public Common.Formatting.UI.Controls.AxRadioButton OpeningParenthesisAlignToKeyword
        {
            get { return axRbOpeningAlignWithKeyword; }
        }

        public Common.Formatting.UI.Controls.AxRadioButtonIntUpDown OpeningParenthesisIndent
        {
            get { return axRbIntUpDownOpeningIndent; }
        }

        public Common.Formatting.UI.Controls.AxCheckBox ClosingParenthesisToNewLine
        {
            get { return axCbMoveClosingToNewLine; }
        }

        public Common.Formatting.UI.Controls.AxRadioButton ClosingParenthesisAlignWithEndOfPreviousLine
        {
            get { return axRbClosingAlignWithEndOfPreviousLine; }
        }

        public Common.Formatting.UI.Controls.AxRadioButton ClosingParenthesisAlignToKeyword
        {
            get { return axRbClosingAlignWithKeyword; }
        }

        public Common.Formatting.UI.Controls.AxRadioButton ClosingParenthesisAlignWithOpening
        {
            get { return axRbClosingAlignWithOpening; }
        }

        public Common.Formatting.UI.Controls.AxRadioButtonIntUpDown ClosingParenthesisIndent
        {
            get { return axRbIntUpDownClosingIndent; }
        }

        public Common.Formatting.UI.Controls.AxCheckBox BetweenCodeToNewLine
        {
            get { return chkMoveCodeWitingParToNewLine; }
        }

        public Common.Formatting.UI.Controls.AxRadioButton BetweenCodePlaceAtSamePosition
        {
            get { return rbtCodeSamePosition; }
        }

        public Common.Formatting.UI.Controls.AxRadioButton BetweenCodeAlignToKeyword
        {
            get { return rbtCodeAlignWithKeyword; }
        }

        public Common.Formatting.UI.Controls.AxRadioButtonIntUpDown BetweenCodeIndent
        {
            get { return rbtCodeIndent; }
        }

        public Common.Formatting.UI.Controls.AxCheckBox AddSpaceInside
        {
            get { return chkAddSpaceInside; }
        }

        public Common.Formatting.UI.Controls.AxCheckBox AddSpaceOutside
        {
            get { return chkAddSpaceOutside; }
        }

        public Common.Formatting.UI.Controls.AxCheckBox DontFormatIfNoNewLine
        {
            get { return chkDontMoveParenthesisToNewLine; }
        }

        public Common.Formatting.UI.Controls.AxCheckBox DontFormatIfNotNested
        {
            get { return chkDontFormatNested; }
        }

        public Label Caption
        {
            get { return lblGeneralParenthesisPlacement; }
        }

        [
            DescriptionAttribute("Gets or sets info tip header text."),
            CategoryAttribute("Appearance"),
            DefaultValue("Parenthesis")
        ]
        public string HeaderText
        {
            // Reads and writes the caption label's Text directly; no field keeps a copy.
            get { return Caption.Text; }
            set { Caption.Text = value; }
        }

        [
            DescriptionAttribute("Shows or hides code options."),
            CategoryAttribute("Appearance"),
            DefaultValue(true)
        ]
        public bool ShowCodeOptions
        {
            get { return m_codeOptions; }
            set
            {
                // The flag is stored before Visible changes, because the VisibleChanged handler
                // triggered by the next line compares against ShowCodeOptions. Only the
                // code-within-parentheses checkbox is shown or hidden here.
                m_codeOptions = value;
                chkMoveCodeWitingParToNewLine.Visible = value;
            }
        }

        [
            DescriptionAttribute("Shows or hides header."),
            CategoryAttribute("Appearance"),
            DefaultValue(true)
        ]
        public bool ShowHeader
        {
            get { return m_headerVisible; }
            set
            {
                // The flag is stored first for the same reason: LblCaption_VisibleChanged reads
                // ShowHeader when the next line raises the event.
                m_headerVisible = value;
                lblGeneralParenthesisPlacement.Visible = value;
            }
        }
        #endregion

        #region Private fuctions

        /// <summary>
        /// Fires whenever the checkbox's visibility changes, from this class or elsewhere, and sets
        /// it back to ShowCodeOptions. The inequality test skips the assignment once the values
        /// agree, so the event raised by the reset does not trigger another reset.
        /// </summary>
        private void ChkMoveCodeWitingParToNewLine_VisibleChanged(object sender, EventArgs e)
        {
            if (chkMoveCodeWitingParToNewLine.Visible != ShowCodeOptions)
            {
                chkMoveCodeWitingParToNewLine.Visible = ShowCodeOptions;
            }
        }

        /// <summary>
        /// Applies the same guard to the caption label, using ShowHeader.
        /// </summary>
        private void LblCaption_VisibleChanged(object sender, EventArgs e)
        {
            if (lblGeneralParenthesisPlacement.Visible != ShowHeader)
            {
                lblGeneralParenthesisPlacement.Visible = ShowHeader;
            }
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Common.Formatting.UI.Controls.AxCheckBox axCbMoveOpeningToNewLine;
        private Common.Formatting.UI.Controls.AxCheckBox axCbFormatParenthesisOnOff;
        private Label lblGeneralParenthesisPlacement;
        private Common.Formatting.UI.Controls.AxRadioButton axRbOpeningPlaceatSamePosition;
        private Common.Formatting.UI.Controls.AxRadioButton axRbOpeningAlignWithKeyword;
        private Common.Formatting.UI.Controls.AxRadioButtonIntUpDown axRbIntUpDownOpeningIndent;
        private Common.Formatting.UI.Controls.AxCheckBox axCbMoveClosingToNewLine;
        private Common.Formatting.UI.Controls.AxRadioButton axRbClosingAlignWithEndOfPreviousLine;
        private Common.Formatting.UI.Controls.AxRadioButton axRbClosingAlignWithKeyword;
        private Common.Formatting.UI.Controls.AxRadioButton axRbClosingAlignWithOpening;
        private Common.Formatting.UI.Controls.AxRadioButtonIntUpDown axRbIntUpDownClosingIndent;
        private Common.Formatting.UI.Controls.AxCheckBox chkMoveCodeWitingParToNewLine;
        private Common.Formatting.UI.Controls.AxCheckBox chkDontMoveParenthesisToNewLine;
        private Common.Formatting.UI.Controls.AxCheckBox chkAddSpaceInside;
        private Common.Formatting.UI.Controls.AxCheckBox chkAddSpaceOutside;
        private Common.Formatting.UI.Controls.AxRadioButtonIntUpDown rbtCodeIndent;
        private Common.Formatting.UI.Controls.AxRadioButton rbtCodeSamePosition;
        private Common.Formatting.UI.Controls.AxRadioButton rbtCodeAlignWithKeyword;
        private Common.Formatting.UI.Controls.AxCheckBox chkDontFormatNested;

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets UserControl release
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every child control. All of them dock to the top, and WinForms
        /// docks the most recently added control first, so Controls.Add runs in the reverse of
        /// on-screen order. The caption, added last, sits at Y 0, and chkAddSpaceOutside, added
        /// first, sits at Y 343. VisibleChanged handlers are attached to the caption and to the
        /// code-within-parentheses checkbox.
        /// </summary>
        private void InitializeComponent()
        {
            this.axRbIntUpDownClosingIndent = new Common.Formatting.UI.Controls.AxRadioButtonIntUpDown();
            this.axRbClosingAlignWithOpening = new Common.Formatting.UI.Controls.AxRadioButton();
            this.axRbClosingAlignWithKeyword = new Common.Formatting.UI.Controls.AxRadioButton();
            this.axRbClosingAlignWithEndOfPreviousLine = new Common.Formatting.UI.Controls.AxRadioButton();
            this.axCbMoveClosingToNewLine = new Common.Formatting.UI.Controls.AxCheckBox();
            this.axRbIntUpDownOpeningIndent = new Common.Formatting.UI.Controls.AxRadioButtonIntUpDown();
            this.axRbOpeningAlignWithKeyword = new Common.Formatting.UI.Controls.AxRadioButton();
            this.axRbOpeningPlaceatSamePosition = new Common.Formatting.UI.Controls.AxRadioButton();
            this.axCbMoveOpeningToNewLine = new Common.Formatting.UI.Controls.AxCheckBox();
            this.axCbFormatParenthesisOnOff = new Common.Formatting.UI.Controls.AxCheckBox();
            this.lblGeneralParenthesisPlacement = new System.Windows.Forms.Label();
            this.chkMoveCodeWitingParToNewLine = new Common.Formatting.UI.Controls.AxCheckBox();
            this.chkDontMoveParenthesisToNewLine = new Common.Formatting.UI.Controls.AxCheckBox();
            this.chkAddSpaceInside = new Common.Formatting.UI.Controls.AxCheckBox();
            this.chkAddSpaceOutside = new Common.Formatting.UI.Controls.AxCheckBox();
            this.rbtCodeIndent = new Common.Formatting.UI.Controls.AxRadioButtonIntUpDown();
            this.rbtCodeSamePosition = new Common.Formatting.UI.Controls.AxRadioButton();
            this.rbtCodeAlignWithKeyword = new Common.Formatting.UI.Controls.AxRadioButton();
            this.chkDontFormatNested = new Common.Formatting.UI.Controls.AxCheckBox();
            this.SuspendLayout();
            // 
            // axRbIntUpDownClosingIndent
            // 
            this.axRbIntUpDownClosingIndent.AutoSize = false;
            this.axRbIntUpDownClosingIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axRbIntUpDownClosingIndent.AxParent = null;
            this.axRbIntUpDownClosingIndent.BackColor = System.Drawing.Color.White;
            this.axRbIntUpDownClosingIndent.Checked = false;
            this.axRbIntUpDownClosingIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.axRbIntUpDownClosingIndent.IntUpDownWidth = 43;
            this.axRbIntUpDownClosingIndent.Location = new System.Drawing.Point(0, 189);
            this.axRbIntUpDownClosingIndent.Margin = new System.Windows.Forms.Padding(1);
            this.axRbIntUpDownClosingIndent.MaximumSize = new System.Drawing.Size(0, 22);
            this.axRbIntUpDownClosingIndent.MinimumSize = new System.Drawing.Size(250, 22);
            this.axRbIntUpDownClosingIndent.Name = "axRbIntUpDownClosingIndent";
            this.axRbIntUpDownClosingIndent.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.axRbIntUpDownClosingIndent.Size = new System.Drawing.Size(327, 22);
            this.axRbIntUpDownClosingIndent.TabIndex = 2;
            this.axRbIntUpDownClosingIndent.TextLeft = "Indent";
            this.axRbIntUpDownClosingIndent.TextRight = "spaces";
            this.axRbIntUpDownClosingIndent.ToolTipVisible = true;
            this.axRbIntUpDownClosingIndent.Value = 4;
            // 
            // axRbClosingAlignWithOpening
            // 
            this.axRbClosingAlignWithOpening.AutoSize = false;
            this.axRbClosingAlignWithOpening.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axRbClosingAlignWithOpening.AxParent = null;
            this.axRbClosingAlignWithOpening.BackColor = System.Drawing.Color.White;
            this.axRbClosingAlignWithOpening.Checked = false;
            this.axRbClosingAlignWithOpening.Dock = System.Windows.Forms.DockStyle.Top;
            this.axRbClosingAlignWithOpening.Location = new System.Drawing.Point(0, 172);
            this.axRbClosingAlignWithOpening.Margin = new System.Windows.Forms.Padding(1);
            this.axRbClosingAlignWithOpening.MaximumSize = new System.Drawing.Size(0, 17);
            this.axRbClosingAlignWithOpening.MinimumSize = new System.Drawing.Size(0, 17);
            this.axRbClosingAlignWithOpening.Name = "axRbClosingAlignWithOpening";
            this.axRbClosingAlignWithOpening.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.axRbClosingAlignWithOpening.Size = new System.Drawing.Size(327, 17);
            this.axRbClosingAlignWithOpening.TabIndex = 2;
            this.axRbClosingAlignWithOpening.TextLeft = "Align with opening parentheses";
            this.axRbClosingAlignWithOpening.ToolTipVisible = true;
            // 
            // axRbClosingAlignWithKeyword
            // 
            this.axRbClosingAlignWithKeyword.AutoSize = false;
            this.axRbClosingAlignWithKeyword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axRbClosingAlignWithKeyword.AxParent = null;
            this.axRbClosingAlignWithKeyword.BackColor = System.Drawing.Color.White;
            this.axRbClosingAlignWithKeyword.Checked = false;
            this.axRbClosingAlignWithKeyword.Dock = System.Windows.Forms.DockStyle.Top;
            this.axRbClosingAlignWithKeyword.Location = new System.Drawing.Point(0, 155);
            this.axRbClosingAlignWithKeyword.Margin = new System.Windows.Forms.Padding(1);
            this.axRbClosingAlignWithKeyword.MaximumSize = new System.Drawing.Size(0, 17);
            this.axRbClosingAlignWithKeyword.MinimumSize = new System.Drawing.Size(0, 17);
            this.axRbClosingAlignWithKeyword.Name = "axRbClosingAlignWithKeyword";
            this.axRbClosingAlignWithKeyword.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.axRbClosingAlignWithKeyword.Size = new System.Drawing.Size(327, 17);
            this.axRbClosingAlignWithKeyword.TabIndex = 2;
            this.axRbClosingAlignWithKeyword.TextLeft = "Align with keyword";
            this.axRbClosingAlignWithKeyword.ToolTipVisible = true;
            // 
            // axRbClosingAlignWithEndOfPreviousLine
            // 
            this.axRbClosingAlignWithEndOfPreviousLine.AutoSize = false;
            this.axRbClosingAlignWithEndOfPreviousLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axRbClosingAlignWithEndOfPreviousLine.AxParent = null;
            this.axRbClosingAlignWithEndOfPreviousLine.BackColor = System.Drawing.Color.White;
            this.axRbClosingAlignWithEndOfPreviousLine.Checked = false;
            this.axRbClosingAlignWithEndOfPreviousLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.axRbClosingAlignWithEndOfPreviousLine.Location = new System.Drawing.Point(0, 138);
            this.axRbClosingAlignWithEndOfPreviousLine.Margin = new System.Windows.Forms.Padding(1);
            this.axRbClosingAlignWithEndOfPreviousLine.MaximumSize = new System.Drawing.Size(0, 17);
            this.axRbClosingAlignWithEndOfPreviousLine.MinimumSize = new System.Drawing.Size(0, 17);
            this.axRbClosingAlignWithEndOfPreviousLine.Name = "axRbClosingAlignWithEndOfPreviousLine";
            this.axRbClosingAlignWithEndOfPreviousLine.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.axRbClosingAlignWithEndOfPreviousLine.Size = new System.Drawing.Size(327, 17);
            this.axRbClosingAlignWithEndOfPreviousLine.TabIndex = 2;
            this.axRbClosingAlignWithEndOfPreviousLine.TextLeft = "Align to the end of previous line";
            this.axRbClosingAlignWithEndOfPreviousLine.ToolTipVisible = true;
            // 
            // axCbMoveClosingToNewLine
            // 
            this.axCbMoveClosingToNewLine.AutoSize = false;
            this.axCbMoveClosingToNewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axCbMoveClosingToNewLine.AxParent = null;
            this.axCbMoveClosingToNewLine.BackColor = System.Drawing.Color.White;
            this.axCbMoveClosingToNewLine.CheckBoxManualWidth = 225;
            this.axCbMoveClosingToNewLine.Checked = false;
            this.axCbMoveClosingToNewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.axCbMoveClosingToNewLine.Location = new System.Drawing.Point(0, 119);
            this.axCbMoveClosingToNewLine.Margin = new System.Windows.Forms.Padding(1);
            this.axCbMoveClosingToNewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.axCbMoveClosingToNewLine.MinimumSize = new System.Drawing.Size(0, 19);
            this.axCbMoveClosingToNewLine.Name = "axCbMoveClosingToNewLine";
            this.axCbMoveClosingToNewLine.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.axCbMoveClosingToNewLine.Size = new System.Drawing.Size(327, 19);
            this.axCbMoveClosingToNewLine.TabIndex = 2;
            this.axCbMoveClosingToNewLine.TextLeft = "Move closing parentheses to a new line";
            this.axCbMoveClosingToNewLine.ToolTipVisible = true;
            // 
            // axRbIntUpDownOpeningIndent
            // 
            this.axRbIntUpDownOpeningIndent.AutoSize = false;
            this.axRbIntUpDownOpeningIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axRbIntUpDownOpeningIndent.AxParent = null;
            this.axRbIntUpDownOpeningIndent.BackColor = System.Drawing.Color.White;
            this.axRbIntUpDownOpeningIndent.Checked = false;
            this.axRbIntUpDownOpeningIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.axRbIntUpDownOpeningIndent.IntUpDownWidth = 43;
            this.axRbIntUpDownOpeningIndent.Location = new System.Drawing.Point(0, 97);
            this.axRbIntUpDownOpeningIndent.Margin = new System.Windows.Forms.Padding(1);
            this.axRbIntUpDownOpeningIndent.MaximumSize = new System.Drawing.Size(0, 22);
            this.axRbIntUpDownOpeningIndent.MinimumSize = new System.Drawing.Size(250, 22);
            this.axRbIntUpDownOpeningIndent.Name = "axRbIntUpDownOpeningIndent";
            this.axRbIntUpDownOpeningIndent.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.axRbIntUpDownOpeningIndent.Size = new System.Drawing.Size(327, 22);
            this.axRbIntUpDownOpeningIndent.TabIndex = 2;
            this.axRbIntUpDownOpeningIndent.TextLeft = "Indent";
            this.axRbIntUpDownOpeningIndent.TextRight = "spaces";
            this.axRbIntUpDownOpeningIndent.ToolTipVisible = true;
            this.axRbIntUpDownOpeningIndent.Value = 4;
            // 
            // axRbOpeningAlignWithKeyword
            // 
            this.axRbOpeningAlignWithKeyword.AutoSize = false;
            this.axRbOpeningAlignWithKeyword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axRbOpeningAlignWithKeyword.AxParent = null;
            this.axRbOpeningAlignWithKeyword.BackColor = System.Drawing.Color.White;
            this.axRbOpeningAlignWithKeyword.Checked = false;
            this.axRbOpeningAlignWithKeyword.Dock = System.Windows.Forms.DockStyle.Top;
            this.axRbOpeningAlignWithKeyword.Location = new System.Drawing.Point(0, 80);
            this.axRbOpeningAlignWithKeyword.Margin = new System.Windows.Forms.Padding(1);
            this.axRbOpeningAlignWithKeyword.MaximumSize = new System.Drawing.Size(0, 17);
            this.axRbOpeningAlignWithKeyword.MinimumSize = new System.Drawing.Size(0, 17);
            this.axRbOpeningAlignWithKeyword.Name = "axRbOpeningAlignWithKeyword";
            this.axRbOpeningAlignWithKeyword.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.axRbOpeningAlignWithKeyword.Size = new System.Drawing.Size(327, 17);
            this.axRbOpeningAlignWithKeyword.TabIndex = 2;
            this.axRbOpeningAlignWithKeyword.TextLeft = "Align with keyword";
            this.axRbOpeningAlignWithKeyword.ToolTipVisible = true;
            // 
            // axRbOpeningPlaceatSamePosition
            // 
            this.axRbOpeningPlaceatSamePosition.AutoSize = false;
            this.axRbOpeningPlaceatSamePosition.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axRbOpeningPlaceatSamePosition.AxParent = null;
            this.axRbOpeningPlaceatSamePosition.BackColor = System.Drawing.Color.White;
            this.axRbOpeningPlaceatSamePosition.Checked = false;
            this.axRbOpeningPlaceatSamePosition.Dock = System.Windows.Forms.DockStyle.Top;
            this.axRbOpeningPlaceatSamePosition.Location = new System.Drawing.Point(0, 63);
            this.axRbOpeningPlaceatSamePosition.Margin = new System.Windows.Forms.Padding(1);
            this.axRbOpeningPlaceatSamePosition.MaximumSize = new System.Drawing.Size(0, 17);
            this.axRbOpeningPlaceatSamePosition.MinimumSize = new System.Drawing.Size(0, 17);
            this.axRbOpeningPlaceatSamePosition.Name = "axRbOpeningPlaceatSamePosition";
            this.axRbOpeningPlaceatSamePosition.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.axRbOpeningPlaceatSamePosition.Size = new System.Drawing.Size(327, 17);
            this.axRbOpeningPlaceatSamePosition.TabIndex = 1;
            this.axRbOpeningPlaceatSamePosition.TextLeft = "Place at same position";
            this.axRbOpeningPlaceatSamePosition.ToolTipVisible = true;
            // 
            // axCbMoveOpeningToNewLine
            // 
            this.axCbMoveOpeningToNewLine.AutoSize = false;
            this.axCbMoveOpeningToNewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axCbMoveOpeningToNewLine.AxParent = null;
            this.axCbMoveOpeningToNewLine.BackColor = System.Drawing.Color.White;
            this.axCbMoveOpeningToNewLine.CheckBoxManualWidth = 232;
            this.axCbMoveOpeningToNewLine.Checked = false;
            this.axCbMoveOpeningToNewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.axCbMoveOpeningToNewLine.Location = new System.Drawing.Point(0, 44);
            this.axCbMoveOpeningToNewLine.Margin = new System.Windows.Forms.Padding(1);
            this.axCbMoveOpeningToNewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.axCbMoveOpeningToNewLine.MinimumSize = new System.Drawing.Size(0, 19);
            this.axCbMoveOpeningToNewLine.Name = "axCbMoveOpeningToNewLine";
            this.axCbMoveOpeningToNewLine.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.axCbMoveOpeningToNewLine.Size = new System.Drawing.Size(327, 19);
            this.axCbMoveOpeningToNewLine.TabIndex = 1;
            this.axCbMoveOpeningToNewLine.TextLeft = "Move opening parentheses to a new line";
            this.axCbMoveOpeningToNewLine.ToolTipVisible = true;
            // 
            // axCbFormatParenthesisOnOff
            // 
            this.axCbFormatParenthesisOnOff.AutoSize = false;
            this.axCbFormatParenthesisOnOff.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axCbFormatParenthesisOnOff.AxParent = null;
            this.axCbFormatParenthesisOnOff.BackColor = System.Drawing.Color.White;
            this.axCbFormatParenthesisOnOff.CheckBoxManualWidth = 176;
            this.axCbFormatParenthesisOnOff.Checked = false;
            this.axCbFormatParenthesisOnOff.Dock = System.Windows.Forms.DockStyle.Top;
            this.axCbFormatParenthesisOnOff.Location = new System.Drawing.Point(0, 25);
            this.axCbFormatParenthesisOnOff.Margin = new System.Windows.Forms.Padding(1);
            this.axCbFormatParenthesisOnOff.MaximumSize = new System.Drawing.Size(0, 19);
            this.axCbFormatParenthesisOnOff.MinimumSize = new System.Drawing.Size(0, 19);
            this.axCbFormatParenthesisOnOff.Name = "axCbFormatParenthesisOnOff";
            this.axCbFormatParenthesisOnOff.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.axCbFormatParenthesisOnOff.Size = new System.Drawing.Size(327, 19);
            this.axCbFormatParenthesisOnOff.TabIndex = 1;
            this.axCbFormatParenthesisOnOff.TextLeft = "Format parenthesis placement";
            this.axCbFormatParenthesisOnOff.ToolTipVisible = true;
            // 
            // lblGeneralParenthesisPlacement
            // 
            this.lblGeneralParenthesisPlacement.AutoSize = true;
            this.lblGeneralParenthesisPlacement.BackColor = System.Drawing.Color.White;
            this.lblGeneralParenthesisPlacement.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGeneralParenthesisPlacement.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGeneralParenthesisPlacement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblGeneralParenthesisPlacement.Location = new System.Drawing.Point(0, 0);
            this.lblGeneralParenthesisPlacement.Margin = new System.Windows.Forms.Padding(1);
            this.lblGeneralParenthesisPlacement.Name = "lblGeneralParenthesisPlacement";
            this.lblGeneralParenthesisPlacement.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.lblGeneralParenthesisPlacement.Size = new System.Drawing.Size(166, 25);
            this.lblGeneralParenthesisPlacement.TabIndex = 211;
            this.lblGeneralParenthesisPlacement.Text = "Parenthesis placement";
            this.lblGeneralParenthesisPlacement.VisibleChanged += new System.EventHandler(this.LblCaption_VisibleChanged);
            // 
            // chkMoveCodeWitingParToNewLine
            // 
            this.chkMoveCodeWitingParToNewLine.AutoSize = false;
            this.chkMoveCodeWitingParToNewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkMoveCodeWitingParToNewLine.AxParent = null;
            this.chkMoveCodeWitingParToNewLine.BackColor = System.Drawing.Color.White;
            this.chkMoveCodeWitingParToNewLine.CheckBoxManualWidth = 246;
            this.chkMoveCodeWitingParToNewLine.Checked = false;
            this.chkMoveCodeWitingParToNewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkMoveCodeWitingParToNewLine.Location = new System.Drawing.Point(0, 211);
            this.chkMoveCodeWitingParToNewLine.Margin = new System.Windows.Forms.Padding(1);
            this.chkMoveCodeWitingParToNewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkMoveCodeWitingParToNewLine.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkMoveCodeWitingParToNewLine.Name = "chkMoveCodeWitingParToNewLine";
            this.chkMoveCodeWitingParToNewLine.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkMoveCodeWitingParToNewLine.Size = new System.Drawing.Size(327, 19);
            this.chkMoveCodeWitingParToNewLine.TabIndex = 212;
            this.chkMoveCodeWitingParToNewLine.TextLeft = "Move code within parenthesis to a new line";
            this.chkMoveCodeWitingParToNewLine.ToolTipVisible = true;
            this.chkMoveCodeWitingParToNewLine.VisibleChanged += new System.EventHandler(this.ChkMoveCodeWitingParToNewLine_VisibleChanged);
            // 
            // chkDontMoveParenthesisToNewLine
            // 
            this.chkDontMoveParenthesisToNewLine.AutoSize = false;
            this.chkDontMoveParenthesisToNewLine.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkDontMoveParenthesisToNewLine.AxParent = null;
            this.chkDontMoveParenthesisToNewLine.BackColor = System.Drawing.Color.White;
            this.chkDontMoveParenthesisToNewLine.CheckBoxManualWidth = 268;
            this.chkDontMoveParenthesisToNewLine.Checked = false;
            this.chkDontMoveParenthesisToNewLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkDontMoveParenthesisToNewLine.Location = new System.Drawing.Point(0, 305);
            this.chkDontMoveParenthesisToNewLine.Margin = new System.Windows.Forms.Padding(1);
            this.chkDontMoveParenthesisToNewLine.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkDontMoveParenthesisToNewLine.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkDontMoveParenthesisToNewLine.Name = "chkDontMoveParenthesisToNewLine";
            this.chkDontMoveParenthesisToNewLine.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkDontMoveParenthesisToNewLine.Size = new System.Drawing.Size(327, 19);
            this.chkDontMoveParenthesisToNewLine.TabIndex = 214;
            this.chkDontMoveParenthesisToNewLine.TextLeft = "Don't format if there is no new lines in between";
            this.chkDontMoveParenthesisToNewLine.ToolTipVisible = true;
            // 
            // chkAddSpaceInside
            // 
            this.chkAddSpaceInside.AutoSize = false;
            this.chkAddSpaceInside.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkAddSpaceInside.AxParent = null;
            this.chkAddSpaceInside.BackColor = System.Drawing.Color.White;
            this.chkAddSpaceInside.CheckBoxManualWidth = 171;
            this.chkAddSpaceInside.Checked = false;
            this.chkAddSpaceInside.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkAddSpaceInside.Location = new System.Drawing.Point(0, 324);
            this.chkAddSpaceInside.Margin = new System.Windows.Forms.Padding(1);
            this.chkAddSpaceInside.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkAddSpaceInside.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkAddSpaceInside.Name = "chkAddSpaceInside";
            this.chkAddSpaceInside.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkAddSpaceInside.Size = new System.Drawing.Size(327, 19);
            this.chkAddSpaceInside.TabIndex = 215;
            this.chkAddSpaceInside.TextLeft = "Add space inside parenthesis";
            this.chkAddSpaceInside.ToolTipVisible = true;
            // 
            // chkAddSpaceOutside
            // 
            this.chkAddSpaceOutside.AutoSize = false;
            this.chkAddSpaceOutside.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkAddSpaceOutside.AxParent = null;
            this.chkAddSpaceOutside.BackColor = System.Drawing.Color.White;
            this.chkAddSpaceOutside.CheckBoxManualWidth = 179;
            this.chkAddSpaceOutside.Checked = false;
            this.chkAddSpaceOutside.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkAddSpaceOutside.Location = new System.Drawing.Point(0, 343);
            this.chkAddSpaceOutside.Margin = new System.Windows.Forms.Padding(1);
            this.chkAddSpaceOutside.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkAddSpaceOutside.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkAddSpaceOutside.Name = "chkAddSpaceOutside";
            this.chkAddSpaceOutside.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkAddSpaceOutside.Size = new System.Drawing.Size(327, 19);
            this.chkAddSpaceOutside.TabIndex = 216;
            this.chkAddSpaceOutside.TextLeft = "Add space outside parenthesis";
            this.chkAddSpaceOutside.ToolTipVisible = true;
            // 
            // rbtCodeIndent
            // 
            this.rbtCodeIndent.AutoSize = false;
            this.rbtCodeIndent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtCodeIndent.AxParent = null;
            this.rbtCodeIndent.BackColor = System.Drawing.Color.White;
            this.rbtCodeIndent.Checked = false;
            this.rbtCodeIndent.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtCodeIndent.IntUpDownWidth = 43;
            this.rbtCodeIndent.Location = new System.Drawing.Point(0, 264);
            this.rbtCodeIndent.Margin = new System.Windows.Forms.Padding(1);
            this.rbtCodeIndent.MaximumSize = new System.Drawing.Size(0, 22);
            this.rbtCodeIndent.MinimumSize = new System.Drawing.Size(250, 22);
            this.rbtCodeIndent.Name = "rbtCodeIndent";
            this.rbtCodeIndent.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtCodeIndent.Size = new System.Drawing.Size(327, 22);
            this.rbtCodeIndent.TabIndex = 217;
            this.rbtCodeIndent.TextLeft = "Indent";
            this.rbtCodeIndent.TextRight = "spaces";
            this.rbtCodeIndent.ToolTipVisible = true;
            this.rbtCodeIndent.Value = 4;
            // 
            // rbtCodeSamePosition
            // 
            this.rbtCodeSamePosition.AutoSize = false;
            this.rbtCodeSamePosition.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtCodeSamePosition.AxParent = null;
            this.rbtCodeSamePosition.BackColor = System.Drawing.Color.White;
            this.rbtCodeSamePosition.Checked = false;
            this.rbtCodeSamePosition.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtCodeSamePosition.Location = new System.Drawing.Point(0, 230);
            this.rbtCodeSamePosition.Margin = new System.Windows.Forms.Padding(1);
            this.rbtCodeSamePosition.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtCodeSamePosition.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtCodeSamePosition.Name = "rbtCodeSamePosition";
            this.rbtCodeSamePosition.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtCodeSamePosition.Size = new System.Drawing.Size(327, 17);
            this.rbtCodeSamePosition.TabIndex = 218;
            this.rbtCodeSamePosition.TextLeft = "Place at same position";
            this.rbtCodeSamePosition.ToolTipVisible = true;
            // 
            // rbtCodeAlignWithKeyword
            // 
            this.rbtCodeAlignWithKeyword.AutoSize = false;
            this.rbtCodeAlignWithKeyword.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbtCodeAlignWithKeyword.AxParent = null;
            this.rbtCodeAlignWithKeyword.BackColor = System.Drawing.Color.White;
            this.rbtCodeAlignWithKeyword.Checked = false;
            this.rbtCodeAlignWithKeyword.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbtCodeAlignWithKeyword.Location = new System.Drawing.Point(0, 247);
            this.rbtCodeAlignWithKeyword.Margin = new System.Windows.Forms.Padding(1);
            this.rbtCodeAlignWithKeyword.MaximumSize = new System.Drawing.Size(0, 17);
            this.rbtCodeAlignWithKeyword.MinimumSize = new System.Drawing.Size(0, 17);
            this.rbtCodeAlignWithKeyword.Name = "rbtCodeAlignWithKeyword";
            this.rbtCodeAlignWithKeyword.Padding = new System.Windows.Forms.Padding(60, 0, 0, 0);
            this.rbtCodeAlignWithKeyword.Size = new System.Drawing.Size(327, 17);
            this.rbtCodeAlignWithKeyword.TabIndex = 219;
            this.rbtCodeAlignWithKeyword.TextLeft = "Align with keyword";
            this.rbtCodeAlignWithKeyword.ToolTipVisible = true;
            // 
            // chkDontFormatNested
            // 
            this.chkDontFormatNested.AutoSize = false;
            this.chkDontFormatNested.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.chkDontFormatNested.AxParent = null;
            this.chkDontFormatNested.BackColor = System.Drawing.Color.White;
            this.chkDontFormatNested.CheckBoxManualWidth = 238;
            this.chkDontFormatNested.Checked = false;
            this.chkDontFormatNested.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkDontFormatNested.Location = new System.Drawing.Point(0, 286);
            this.chkDontFormatNested.Margin = new System.Windows.Forms.Padding(1);
            this.chkDontFormatNested.MaximumSize = new System.Drawing.Size(0, 19);
            this.chkDontFormatNested.MinimumSize = new System.Drawing.Size(0, 19);
            this.chkDontFormatNested.Name = "chkDontFormatNested";
            this.chkDontFormatNested.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.chkDontFormatNested.Size = new System.Drawing.Size(327, 19);
            this.chkDontFormatNested.TabIndex = 220;
            this.chkDontFormatNested.TextLeft = "Don't format if parenthesis are not nested";
            this.chkDontFormatNested.ToolTipVisible = true;
            // 
            // ParenthesisContol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkAddSpaceOutside);
            this.Controls.Add(this.chkAddSpaceInside);
            this.Controls.Add(this.chkDontMoveParenthesisToNewLine);
            this.Controls.Add(this.chkDontFormatNested);
            this.Controls.Add(this.rbtCodeIndent);
            this.Controls.Add(this.rbtCodeAlignWithKeyword);
            this.Controls.Add(this.rbtCodeSamePosition);
            this.Controls.Add(this.chkMoveCodeWitingParToNewLine);
            this.Controls.Add(this.axRbIntUpDownClosingIndent);
            this.Controls.Add(this.axRbClosingAlignWithOpening);
            this.Controls.Add(this.axRbClosingAlignWithKeyword);
            this.Controls.Add(this.axRbClosingAlignWithEndOfPreviousLine);
            this.Controls.Add(this.axCbMoveClosingToNewLine);
            this.Controls.Add(this.axRbIntUpDownOpeningIndent);
            this.Controls.Add(this.axRbOpeningAlignWithKeyword);
            this.Controls.Add(this.axRbOpeningPlaceatSamePosition);
            this.Controls.Add(this.axCbMoveOpeningToNewLine);
            this.Controls.Add(this.axCbFormatParenthesisOnOff);
            this.Controls.Add(this.lblGeneralParenthesisPlacement);
            this.Name = "ParenthesisContol";
            this.Size = new System.Drawing.Size(327, 366);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
