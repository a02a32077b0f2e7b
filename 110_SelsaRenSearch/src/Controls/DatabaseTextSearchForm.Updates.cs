/*
 * Handlers and helpers for the database text search control. They open a dependency view for the
 * selected result row and copy the form's search inputs into history and last-used-database
 * records. They also dispose the control's components and rebuild the object tree from loaded
 * table and view data. UpdateTreeView moves itself onto the UI thread and returns a text report of
 * the entries that failed to load; the report is empty when every entry loads.
 */
namespace SelsaRen.Search.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using Properties;
    using SelsaRen.Search.Types;
    using Apex.SQLRefactor;
    using SelsaRen.Search.Compare;
    using SelsaRen.Search.Last_Used_DB;
    using SelsaRen.Common.Db;
    using SelsaRen.Common.Formatting.Helpers;
    using SelsaRen.Search;
    using SelsaRen.Common.UI.Forms;
    using SelsaRen.Common.Shared;
    using SelsaRen.Common.Scripting;

    public partial class DatabaseTextSearchForm : XtraUserControl
    {
        #region UI event handlers

        /// <summary>
        /// Builds a SqlNode from the active grid row's database, type, schema and object values,
        /// then opens its dependency view. Any exception is logged and shown as a warning, so
        /// nothing propagates to the toolbar.
        /// </summary>
        private void Visual_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                var row = this.GetActiveGridRow();
                
                if (row != null)
                {
                    new CurrentSession(this.cmbServers.Text, SearchUIHelper.GetRowsColumnStringValue(row, Search.Properties.GuiStrings.OBJECT_SEARCH_GRID_COLUMN_TITLE_DATABASE, true, true), m_currentSession.TrustedConnection, m_currentSession.Login, m_currentSession.Password, (System.Data.SqlClient.SqlAuthenticationMethod)m_currentSession.Authentication, true);
                    SqlNode node = new SqlNode();
                    // The session's database name is the row's fourth value. A null in that cell
                    // throws on ToString and ends in the catch block.
                    node.Session = new Session(this.cmbServers.Text, row[3].ToString(), m_currentSession.Login, m_currentSession.Password, null, m_currentSession.Authentication);
                    node.Type = SearchUIHelper.GetRowsColumnStringValue(row, "ObjectType", true, true);
                    node.SchemaName = SearchUIHelper.GetRowsColumnStringValue(row, "Schema", true, true);
                    node.ObjectName = SearchUIHelper.GetRowsColumnStringValue(row, "Object", true, true);

                    // A row typed as "Database" opens no view, so only objects inside a database
                    // reach ViewDependencies.
                    if (StringUtility.Compare(node.Type, "Database", true) != 0)
                    {
                        AddinWrapper.ViewDependencies(node, MainWindow);
                    }
                }
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
                MetroMessage.Warning(null, ex.Message, MessageBoxButtons.OK);
            }
        }

        #endregion

        #region UI events for caller forms

        /// <summary>
        /// Copies the current search inputs into a history record. Object types are only appended
        /// when not already present, so types already in the record are kept. An unchecked tree
        /// node never removes a type.
        /// </summary>
        private void UpdateCmd(HistoryTextSearch cmd)
        {
            cmd.SearchText = this.cmbSearchText.Text;
            cmd.ServerName = this.cmbServers.Text;
            cmd.DataBaseName = this.cmbDatabases.Text;
            cmd.NumericColumns = chkSearchNumeric.Checked;
            cmd.TextType = chkSearchTextFields.Checked;
            cmd.UniqueColumns = chkSearchGuid.Checked;
            cmd.DateColumns = chkSearchDates.Checked;
            cmd.ExactMatch = chkExactMatch.Checked;
            cmd.SearchViews = chkSearchViews.Checked;
            cmd.SystemObjects = chkSystemObjects.Checked;
            cmd.DateFormat = this.cmbDateFormat.Text;
            if (tvObjects.Nodes.Count > 0)
            {
                foreach (TreeListNode parentNode in tvObjects.Nodes)
                {
                    if (parentNode.Checked)
                    {
                        // The cast assumes SelectImageList is an ImageCollection. Otherwise the
                        // as-cast yields null and the index throws. Only the item's ObjectType is
                        // stored in the record.
                        ObjectTypeFilterItem item = new ObjectTypeFilterItem(parentNode[0].ToString(), (tvObjects.SelectImageList as ImageCollection).Images[parentNode.ImageIndex]);
                        item.IsChecked = parentNode.Checked;
                        if (!cmd.ObjectTypes.Contains(item.ObjectType))
                        {
                            cmd.ObjectTypes.Add(item.ObjectType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records just the server and database chosen in the combo boxes, without any search
        /// options.
        /// </summary>
        private void UpdateDB(LastDBText cmd)
        {
            cmd.ServerName = this.cmbServers.Text;
            cmd.DataBaseName = this.cmbDatabases.Text;
        }

        #endregion

        #region Dispose an instance

        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit Dispose, not during
            // finalization.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Methods for update views

        /// <summary>
        /// Replaces every node in the object tree and returns an empty string when all entries
        /// load. Otherwise it returns a header line followed by one line per failed object.
        /// </summary>
        private string UpdateTreeView(List<NodeData> tablesAndViews)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run this method, and its result is passed
                // back as the string.
                return this.Invoke(new UpdateTreeViewDelegate(this.UpdateTreeView), new object[] { tablesAndViews }) as string;
            }

            var exceptions = new List<string>();

            // Clearing and adding happen inside one unbound load. The finally block ends the load
            // even if AddObjectNode throws, so the tree is not left in load mode.
            this.tvObjects.BeginUnboundLoad();
            this.tvObjects.Nodes.Clear();
            try
            {
                foreach (NodeData result in tablesAndViews)
                {
                    // Entries without a session or table are skipped silently. Only a false result
                    // from AddObjectNode is reported.
                    if (result.Session != null && result.Table != null && !this.AddObjectNode(result))
                    {
                        // For database Sales, the failure line is "[Sales]." followed by the
                        // table's qualified name.
                        exceptions.Add(StringUtility.Format("[{0}].{1}", result.Session.DatabaseName, result.Table.QualifiedName));
                    }
                }
            }
            finally
            {
                this.tvObjects.EndUnboundLoad();
            }

            StringBuilder message = new StringBuilder();

            // With two failures the report reads "Certain objects (count = 2) are loaded with
            // errors:" followed by the two object lines.
            if (exceptions.Count > 0)
            {
                message.AppendLine(StringUtility.Format("Certain objects (count = {0}) are loaded with errors:", exceptions.Count));
                foreach (var text in exceptions)
                {
                    message.AppendLine(text);
                }
            }
            return message.ToString();
        }

        #endregion
    }
}
