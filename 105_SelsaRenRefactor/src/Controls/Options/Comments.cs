/*
 * Maps the comment-formatting part of a FormattingOptions profile onto this panel's controls and
 * back. FetchProfile detaches the border handlers, copies each option onto its control, reattaches
 * the handlers and raises OnSettingsChanged, while StoreProfile reads the controls back into the
 * profile. The hierarchy puts every other option under the format-comments checkbox and the two
 * radio buttons under enforce-comment-type. The border handlers keep each border checkbox and its
 * character box consistent: checking it with an empty box fills in "*", and leaving an empty box
 * unchecks it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Controls.Options
{
    public partial class Comments : RefactorSettingsPanel
    {
        #region Constructors and destructors

        public Comments()
        {
            // The control fields are null until InitializeComponent assigns them, so it runs
            // before SetupTab.
            InitializeComponent();
            SetupTab();
        }

        #endregion

        #region Implementation of abstract members

        protected override void SetupHierarchy()
        {
            // Seven option controls become children of the format-comments checkbox; the two radio
            // buttons are left out here because they hang under enforce-comment-type instead.
            chkCommentsFormatComments.AddChildren(new List<AxControl>()
            {
                chkCommentsInsertEmptyLineBeforeBlockComments,
                chkCommentsInsertEmptyLineAfterBlockComments,
                chkCommentsAddBorderAboveBlockComments,
                chkCommentsAddBorderBelowBlockComments,
                chkCommentsEnforceCommentType,
                chkCommentsRemoveAllBlockComments,
                chkCommentsRemoveAllLineComments
            });

            // The radio buttons sit two levels below format comments, under enforce-comment-type.
            chkCommentsEnforceCommentType.AddChildren(new List<AxControl>()
            {
                rbtCommentschangeAllcommentsToBlockComments,
                rbtCommentschangeAllCommentsToLineComments
            });
        }

        protected override void SetupSiblings()
        {
            // Both enforce-comment-type radio buttons are passed together to ConnectSibilings.
            AxControl.ConnectSibilings(new List<AxControl>
            {
                rbtCommentschangeAllcommentsToBlockComments,
                rbtCommentschangeAllCommentsToLineComments
            });
        }

        protected override void AssignCommonEvents(Control sender = null)
        {
            base.AssignCommonEvents(sender);
            // Each handler is removed before it is added, so calling this more than once does not
            // stack another copy of the same handler on the event.
            chkCommentsAddBorderAboveBlockComments.EditBox.Leave -= AboveBlockTextDeselected;
            chkCommentsAddBorderAboveBlockComments.EditBox.Leave += AboveBlockTextDeselected;
            chkCommentsAddBorderBelowBlockComments.EditBox.Leave -= BelowBlockTextDeselected;
            chkCommentsAddBorderBelowBlockComments.EditBox.Leave += BelowBlockTextDeselected;
            chkCommentsAddBorderAboveBlockComments.CheckedChanged -= AddAboveCommentChar;
            chkCommentsAddBorderAboveBlockComments.CheckedChanged += AddAboveCommentChar;
            chkCommentsAddBorderBelowBlockComments.CheckedChanged -= AddBellowCommentChar;
            chkCommentsAddBorderBelowBlockComments.CheckedChanged += AddBellowCommentChar;
        }

        /// <summary>
        /// Used by FetchProfile so that loading values into the border controls does not trigger
        /// the auto-fill and auto-uncheck handlers.
        /// </summary>
        protected override void DeAssignCommonEvents(Control sender = null)
        {
            base.DeAssignCommonEvents(sender);
            chkCommentsAddBorderAboveBlockComments.EditBox.Leave -= AboveBlockTextDeselected;
            chkCommentsAddBorderBelowBlockComments.EditBox.Leave -= BelowBlockTextDeselected;
            chkCommentsAddBorderAboveBlockComments.CheckedChanged -= AddAboveCommentChar;
            chkCommentsAddBorderBelowBlockComments.CheckedChanged -= AddBellowCommentChar;
        }
        
        /// <summary>
        /// A border with no character cannot be drawn, so leaving the above-border box empty
        /// unchecks its option.
        /// </summary>
        private void AboveBlockTextDeselected(Object sender, EventArgs e)
        {
            if (string.Equals(chkCommentsAddBorderAboveBlockComments.Value, string.Empty))
            {
                chkCommentsAddBorderAboveBlockComments.Checked = false;
            }
        }

        /// <summary>
        /// Same rule as the above-border box, applied to the below-border box.
        /// </summary>
        private void BelowBlockTextDeselected(Object sender,EventArgs e)
        {
            if (string.Equals(chkCommentsAddBorderBelowBlockComments.Value, string.Empty))
            {
                chkCommentsAddBorderBelowBlockComments.Checked = false;
            }
        }

        /// <summary>
        /// Checking the above-border option while its box is empty fills in "*" as the border
        /// character; a box that already holds text is left alone.
        /// </summary>
        private void AddAboveCommentChar(Object sender,EventArgs e)
        {
            if (chkCommentsAddBorderAboveBlockComments.Checked && string.Equals(chkCommentsAddBorderAboveBlockComments.Value, string.Empty))
            {
                chkCommentsAddBorderAboveBlockComments.Value = "*";
            }
        }

        /// <summary>
        /// Below-border counterpart of AddAboveCommentChar, using the same "*" default.
        /// </summary>
        private void AddBellowCommentChar(Object sender, EventArgs e)
        {
            if (chkCommentsAddBorderBelowBlockComments.Checked && string.Equals(chkCommentsAddBorderBelowBlockComments.Value, string.Empty))
            {
                chkCommentsAddBorderBelowBlockComments.Value = "*";
            }
        }

        protected override void SetToolTipsText()
        {
            chkCommentsFormatComments.ToolTipText = FormattingTooltips.COMMENTS_FORMAT_COMMENTS;
            chkCommentsInsertEmptyLineBeforeBlockComments.ToolTipText = FormattingTooltips.COMMENTS_INSERT_EMPTY_LINES_BEFORE_BLOCK_COMMENTS;
            chkCommentsInsertEmptyLineAfterBlockComments.ToolTipText = FormattingTooltips.COMMENTS_INSERT_EMPTY_LINES_AFTER_BLOCK_COMMENTS;
            chkCommentsAddBorderAboveBlockComments.ToolTipText = FormattingTooltips.COMMENTS_ADD_BORDER_ABOVE_BLOCK_COMMENTS_USING;
            chkCommentsAddBorderBelowBlockComments.ToolTipText = FormattingTooltips.COMMENTS_ADD_BORDER_BELOW_BLOCK_COMMENTS_USING;
            chkCommentsEnforceCommentType.ToolTipText = FormattingTooltips.COMMENTS_ENFORCE_COMMENT_TYPE;
            rbtCommentschangeAllcommentsToBlockComments.ToolTipText = FormattingTooltips.COMMENTS_ENFORCE_COMMENT_TYPE_CHANGE_ALL_COMMENTS_TO_BLOCK_COMMENTS;
            rbtCommentschangeAllCommentsToLineComments.ToolTipText = FormattingTooltips.COMMENTS_ENFORCE_COMMENT_TYPE_CHANGE_ALL_COMMENTS_TO_LINE_COMMENTS;
            chkCommentsRemoveAllBlockComments.ToolTipText = FormattingTooltips.COMMENTS_REMOVE_ALL_BLOCK_COMMENTS;
            chkCommentsRemoveAllLineComments.ToolTipText = FormattingTooltips.COMMENTS_REMOVE_ALL_LINE_COMMENTS;
        }

        public override void FetchProfile(FormattingOptions fo)
        {
            // Handlers are detached while values load, so assigning Checked here does not run
            // AddAboveCommentChar or AddBellowCommentChar.
            DeAssignCommonEvents();
            FormattingOptions = fo;
            chkCommentsRemoveAllBlockComments.Checked = fo.CommentsRemoveBlockComments;
            chkCommentsRemoveAllLineComments.Checked = fo.CommentsRemoveLineComments;
            // Each radio button is checked only when the stored enum matches its value; any other
            // value leaves both unchecked.
            rbtCommentschangeAllcommentsToBlockComments.Checked = fo.CommentsEnforceCommentType == EnforceCommentType.Block;
            rbtCommentschangeAllCommentsToLineComments.Checked = fo.CommentsEnforceCommentType == EnforceCommentType.Line;
            chkCommentsEnforceCommentType.Checked = fo.CommentsEnforceComments;
            // The character is written to the box before Checked is set, and a char always
            // converts to a one-character string, so the box is never empty when the option is
            // checked.
            chkCommentsAddBorderBelowBlockComments.Value = fo.CommentsAddRowToLastLineCharacter.ToString(CultureInfo.InvariantCulture);
            chkCommentsAddBorderBelowBlockComments.Checked = fo.CommentsAddRowOfCharacterToLastLine;
            chkCommentsAddBorderAboveBlockComments.Value = fo.CommentsAddRowToFirstLineCharacter.ToString(CultureInfo.InvariantCulture);
            chkCommentsAddBorderAboveBlockComments.Checked = fo.CommentsAddRowOfCharacterToFirstLine;
            chkCommentsInsertEmptyLineBeforeBlockComments.Checked = fo.CommentsInsertLineBeforeBlockComment;
            chkCommentsInsertEmptyLineAfterBlockComments.Checked = fo.CommentsInsertLineAfterBlockComment;
            chkCommentsFormatComments.Checked = fo.IsUseCommentsOptions;
            AssignCommonEvents();
            // Raised once, after all controls are loaded and the handlers are back.
            OnSettingsChanged(new EventArgs());
        }

        public override void StoreProfile(ref FormattingOptions fo)
        {
            // The base class stores its own settings first; the comment options are written after
            // that.
            base.StoreProfile(ref fo);
            fo.IsUseCommentsOptions = chkCommentsFormatComments.Checked;
            fo.CommentsInsertLineBeforeBlockComment = chkCommentsInsertEmptyLineBeforeBlockComments.Checked;
            fo.CommentsInsertLineAfterBlockComment = chkCommentsInsertEmptyLineAfterBlockComments.Checked;
            fo.CommentsAddRowOfCharacterToFirstLine = chkCommentsAddBorderAboveBlockComments.Checked;
            fo.CommentsAddRowOfCharacterToLastLine = chkCommentsAddBorderBelowBlockComments.Checked;
            // Only the first character of the box is stored, so "=-" stores '='. An empty box
            // leaves the previous character in fo and turns the border off, overriding the flag
            // written a few lines above.
            if (chkCommentsAddBorderAboveBlockComments.Value.Length  > 0)
            {
                fo.CommentsAddRowToFirstLineCharacter = chkCommentsAddBorderAboveBlockComments.Value[0];
            }
            else
            {
                fo.CommentsAddRowOfCharacterToFirstLine = false;
            }
            // Same handling as the above-border box: first character only, or the border is turned
            // off when the box is empty.
            if (chkCommentsAddBorderBelowBlockComments.Value.Length  > 0)
            {
                fo.CommentsAddRowToLastLineCharacter = chkCommentsAddBorderBelowBlockComments.Value[0];
            }
            else
            {
                fo.CommentsAddRowOfCharacterToLastLine = false;
            }
            fo.CommentsEnforceComments = chkCommentsEnforceCommentType.Checked;
            // With neither radio button checked, CommentsEnforceCommentType keeps whatever value
            // fo already had; if both were checked, Line would win because it is assigned last.
            if (rbtCommentschangeAllcommentsToBlockComments.Checked)
            {
                fo.CommentsEnforceCommentType = EnforceCommentType.Block;
            }
            if (rbtCommentschangeAllCommentsToLineComments.Checked)
            {
                fo.CommentsEnforceCommentType = EnforceCommentType.Line;
            }
            fo.CommentsRemoveBlockComments = chkCommentsRemoveAllBlockComments.Checked;
            fo.CommentsRemoveLineComments = chkCommentsRemoveAllLineComments.Checked;
        }
        #endregion
    }
}
