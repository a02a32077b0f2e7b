using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Refactor.Properties;
using SelsaRen.Common.Formatting.UI.Properties;
using Janus.Windows.GridEX;

namespace SelsaRen.Refactor.Controls.Refactor
{
	/// <summary>
	/// Refactor warnings control
	/// </summary>
	public partial class RefactorWarnings : UserControl
	{
		public RefactorWarnings()
		{
			InitializeComponent();
			tsmiExpandAll.Image = CommonIcons.Expand_all_16;
            tsmiCollapseAll.Image = CommonIcons.Colapse_all_16;
        }

		/// <summary>
		/// Reset controls to their default state
		/// </summary>
		public void SetDefaultState()
		{
			grdWarnings.Visible = true;
			lblNoWarningsDetected.Visible = true;
			lblNoWarningsDetected.BackColor = SystemColors.ControlLightLight;
			ResizeLabels();
		}

		/// <summary>
		/// Initialise warning grid
		/// </summary>
		/// <param name="bindingSource">warning binding source</param>
		public void InitWarningsControl(BindingSource bindingSource)
		{
			m_bsWarnings = bindingSource;
			grdWarnings.DataSource = m_bsWarnings;
			grdWarnings.Visible = true;
			lblNoWarningsDetected.Visible = true;
			lblNoWarningsDetected.BackColor = SystemColors.ControlLightLight;
			// The label is made visible before ResizeLabels so that it gets positioned; it is
			// hidden again below only when there are warnings.
			ResizeLabels();
			// With no source or no rows, the "No warnings detected" label stays shown over the
			// grid.
			if (m_bsWarnings == null)
			{
				return;
			}
			if (m_bsWarnings.Count == 0)
			{
				return;
			}
			grdWarnings.Visible = true;
			lblNoWarningsDetected.Visible = false;
			lblNoWarningsDetected.BackColor = SystemColors.ControlLightLight;
			// Every new binding starts with all groups collapsed.
			grdWarnings.CollapseGroups();
			if (grdWarnings.RowCount > 0)
			{
				grdWarnings.Row = 0;
			}
		}

		/// <summary>
		/// Resize no warnings detected label
		/// </summary>
		private void ResizeLabels()
		{
			if (!lblNoWarningsDetected.Visible)
			{
				return;
			}
			// Rough centering: a 528 by 242 control puts the label at left 214, top 121.
			lblNoWarningsDetected.Top = Height/2;
			lblNoWarningsDetected.Left = Width / 2 - 50;
			lblNoWarningsDetected.BackColor = SystemColors.ControlLightLight;
		}

		/// <summary>
		/// Resize controls when the control is resized
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">contains event data</param>
		private void GrbMainResize(object sender, EventArgs e)
		{
			ResizeLabels();
		}

		/// <summary>
		/// Resize controls when the control is resized
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">contains event data</param>
		private void RefactorWarningsResize(object sender, EventArgs e)
		{
			ResizeLabels();
		}

		/// <summary>
		/// Add image and item count to the group
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">contains event data</param>
		private void GrdWarningsFormattingRow(object sender, RowLoadEventArgs e)
		{
			if (e.Row.RowType == RowType.Record)
			{
				return;
			}
			// Only group headers that have a group value get a count and an icon.
			if (e.Row.RowType != RowType.GroupHeader || e.Row.GroupValue == null)
			{
				return;
			}
			int childCount = e.Row.GetChildRows().Length;
			// Appended to the group caption, e.g. 3 children give " (3 items)" and 1 gives " (1
			// item)".
			string childCount_ = childCount switch
			{
				0 => " (none)",
				1 => " (1 item)",
				_ => StringUtility.Format(" ({0} items)", childCount),
			};
			e.Row.GroupCaption += childCount_;
			// The first child decides the icon: a record gives the object-type icon, and a nested
			// group header gives the severity icon of that group's first record.
			GridEXRow[] rows = e.Row.GetChildRows();
			Image img = null;
			if (rows.Length > 0)
			{
				var swarning = rows[0].DataRow;
				if (rows[0].RowType != RowType.GroupHeader)
				{
					if (swarning != null)
					{
						var warning = swarning as Warning;
						if (warning?.SourceObject != null)
						{
							if (warning.SourceObject.ObjectClassName.Length != 0)
							{
								img = Helper.GetFormattedImage(warning.SourceObject.ObjectClassName);
							}
						}
					}
				}
				else if (rows[0].RowType == RowType.GroupHeader && rows[0].GroupValue != null)
				{
					var childRows = rows[0].GetChildRows()[0].DataRow;
					if (childRows != null)
					{
						var warning = childRows as Warning;
						if (warning != null)
						{
							switch (warning.Severity)
							{
								case Warning.MessageSeverity.High:
									img = CommonIcons.Warning_red_16;
									break;
								case Warning.MessageSeverity.Medium:
									img = CommonIcons.Warning_yellow_16;
									break;
								case Warning.MessageSeverity.Low:
									img = CommonIcons.Info_16;
									break;
							}
						}
					}
				}
			}
			// Assigned even when null, so a group with no matching icon shows none.
			e.Row.GroupImage = img;
		}

		/// <summary>
		/// Expand and collapse groups
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">contains event data</param>
		private void ContextMenuStrip1ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				if (e.ClickedItem.Name == tsmiCollapseAll.Name)
				{
					grdWarnings.CollapseGroups();
				}
				else if (e.ClickedItem.Name == tsmiExpandAll.Name)
				{
					grdWarnings.ExpandGroups();
				}
			}
			catch (Exception ex)
			{
				RefactorLogger.Instance.Exception(ex);

				// Rethrown after logging so the failure still propagates.
				throw;
			}
		}

		/// <summary>
		/// Enable expand and collapse items only when the grid has rows
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">contains event data</param>
		private void CmsExpandCollapseOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Both items are disabled when the grid has no rows.
			tsmiCollapseAll.Enabled = grdWarnings.RowCount > 0;
			tsmiExpandAll.Enabled = grdWarnings.RowCount > 0;
		}
	}
}
