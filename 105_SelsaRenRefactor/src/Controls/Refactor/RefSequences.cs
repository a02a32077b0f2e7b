/*
 * Shows a grid of refactoring actions grouped into collapsible rows, bound to a BindingSource that
 * the owner passes to InitSequencesControl. The FormattingRow handler relabels each group row with
 * its category, an action count and an icon taken from its first child record. The context menu
 * expands or collapses all groups and is enabled only while the grid has rows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using SelsaRen.Common.Refactoring.Types;
using System.Windows.Forms;
using Janus.Windows.UI.Tab;
using SelsaRen.Refactor.Forms.Refactor;
using SelsaRen.Refactor.Controls.Refactor.Helpers;
using SelsaRen.Refactor.Properties;
using SelsaRen.Common.Debugging;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Job;
using SelsaRen.Common.Messaging;
using SelsaRen.Common.Parsing;
using SelsaRen.Common.Operation;
using Janus.Windows.GridEX;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Refactor.Controls.Refactor
{
    public partial class RefSequences : UserControl
    {
        public RefSequences()
        {
            InitializeComponent();

            // Menu icons are set after InitializeComponent, because the menu items only exist once
            // it has run.
            tsmiCollapseAll.Image = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Colapse_all_16;
            tsmiExpandAll.Image = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Expand_all_16;
        }

        #region Public Methods

        /// <summary>
        /// Accepts null, which leaves the grid unbound with nothing collapsed or selected. When
        /// there are items, groups start collapsed and the first row becomes current, still guarded
        /// by RowCount.
        /// </summary>
        public void InitSequencesControl(BindingSource bindingSource)
        {
            m_bsSequences = bindingSource;

            grdSequences.DataSource = m_bsSequences;

            if (m_bsSequences != null && m_bsSequences.Count > 0)
            {
                grdSequences.CollapseGroups();
                if (grdSequences.RowCount > 0)
                    grdSequences.Row = 0;
            }
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Only group rows that have a group value are changed; record rows keep their default
        /// formatting.
        /// </summary>
        private void GrdSequencesFormattingRow(object sender, RowLoadEventArgs e)
        {
            if (e.Row.RowType != RowType.Record)
            {
                if (e.Row.RowType == RowType.GroupRow &&
                    e.Row.GroupValue != null)
                {
                    int rowsCount = e.Row.GetChildRows().Length;

                    string singularPlural;
                    // Builds the count suffix from the number of child rows: 3 children give " (3
                    // actions)", 1 gives " (1 action)" and 0 gives " (none)".
                    switch (rowsCount)
                    {
                        case 0:
                            singularPlural = " (none)";
                            break;

                        case 1:
                            singularPlural = " (1 action)";
                            break;

                        default:
                            singularPlural = StringUtility.Format(" ({0} actions)", rowsCount);
                            break;
                    }

                    e.Row.GroupCaption += singularPlural;


                    GridEXRow[] rows = e.Row.GetChildRows();
                    if (rows.Length > 0)
                    {
                        Image image;
                        object rowDataRow = rows[0].DataRow;
                        // With no data behind the first child, the caption keeps only the appended
                        // suffix and no group image is set.
                        if (rowDataRow == null)
                            return;

                        SummaryWrapper gridRecord = rowDataRow as SummaryWrapper;
                        if (gridRecord != null)
                        {
                            // The icon comes from the subclass name when one is set, otherwise
                            // from the top class name. The caption is then rebuilt from the
                            // category, so the grouped value text is replaced rather than
                            // extended.
                            if (!string.IsNullOrEmpty(gridRecord.Summary.SubClassName))
                                image = Helper.GetFormattedImage(gridRecord.Summary.SubClassName);
                            else
                                image = Helper.GetFormattedImage(gridRecord.Summary.TopClassName);

                            e.Row.GroupImage = image;
                            e.Row.GroupCaption = gridRecord.Summary.Category + singularPlural;
                        }
                    }
                }
            }
        }


        private void CmsExpandCollapseAllItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Name == tsmiExpandAll.Name)
                {
                    grdSequences.ExpandGroups();
                }
                else if (e.ClickedItem.Name == tsmiCollapseAll.Name)
                {
                    grdSequences.CollapseGroups();
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Info(GuiStrings.GUI_ALL_REFACTORS_CONTEXT_COMMAND_ERROR_GENERAL, ex.Message);
                RefactorLogger.Instance.Exception(ex);
                // Logs the message and the exception, then rethrows so the caller still sees the
                // failure.
                throw;
            }
        }

        private void CmsExpandCollapseAllOpening(object sender, CancelEventArgs e)
        {
            // Both items are enabled only when the grid has at least one row.
            tsmiExpandAll.Enabled = grdSequences.RowCount > 0 ? true : false;
            tsmiCollapseAll.Enabled = grdSequences.RowCount > 0 ? true : false;
        }

        #endregion
    }
}
