// The static-data command (link or unlink a table's data, or pick the tables of a database), with the database mapping's filtered objects as 124 keeps them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Controls;
using SelsaRen.SourceControlUI.UI.Forms;
using SelsaRen.SourceControlUI.UI.Forms.Utility;

namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
    internal class ManageStaticData
    {
        private readonly ActionCenter m_actionCenter;

        public ManageStaticData(ActionCenter actionCenter)
        {
            m_actionCenter = actionCenter;
        }

        /// <summary>
        /// On a database: the static-data dialog over its user tables. On a table: links its data, or unlinks it when
        /// it is linked; the result is told when the command came from the Object Explorer menu.
        /// </summary>
        internal void InvokeManageStaticData(SsmsNodeContext context, bool fromObjectExplorerMenu)
        {
            try
            {
                DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                if (dmi == null)
                    return;

                Initializer.Text = GuiStrings.INITIALIZING;
                Initializer.Start();
                List<SqlTable> tables = dmi.DatabaseInfo.GetScripter().Tables.OfType<SqlTable>().Where(t => !t.IsSystemObject).ToList();

                if (SsmsHelper.IsDatabase(context))
                {
                    var items = tables.Select(t => new StaticDataTable(t.Name, t.Owner, t.HasPrimaryKey ? t.PrimaryKey.Name : string.Empty, IsLinked(dmi, t.Owner, t.Name))).ToList();
                    using (var form = new StaticDataForm(context.Database, context.Server))
                    {
                        form.FillTablesList(items);
                        Initializer.Stop();
                        if (form.ShowDialog(ServiceCache.MainShellWindow) != DialogResult.OK)
                            return;
                        foreach (var table in form.Tables)
                        {
                            if (table.IsMapped)
                                Link(dmi, table.Schema, table.Name, tables);
                            else
                                SetLinked(dmi, table.Schema, table.Name, false);
                        }
                    }
                }
                else if (IsLinked(dmi, context.Schema, context.Name))
                {
                    SetLinked(dmi, context.Schema, context.Name, false);
                }
                else if (Link(dmi, context.Schema, context.Name, tables) && fromObjectExplorerMenu)
                {
                    Initializer.Stop();
                    MetroMessageSC.Info(ServiceCache.MainShellWindow, GuiStrings.STATIC_DATA_SINGLE_ACTION_ADD);
                }

                ApplicationOptions.Instance.Save();
                m_actionCenter?.ShowRefreshInfo(true, GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("InvokeManageStaticData ", ex);
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, ex.Message.Replace("with message", "with message: \r\n"), MessageBoxButtons.OK);
            }
            finally
            {
                if (Initializer.Started)
                    Initializer.Stop();
            }
        }

        /// <summary>
        /// A static-data row of the action center whose table is not linked yet: links the table and asks for a new
        /// comparison.
        /// </summary>
        internal void ActionCenterMapAndRecompareStaticDataRow(object sender, ObjectEventArgs e)
        {
            var cpo = e.CommitPageObject;
            var dmi = m_actionCenter.Dmi as DatabaseMappingInfo;
            if (cpo == null || dmi == null)
                return;
            string name = cpo.Name.EndsWith(" [Data]", StringComparison.Ordinal) ? cpo.Name.Substring(0, cpo.Name.Length - " [Data]".Length) : cpo.Name;
            List<SqlTable> tables = dmi.DatabaseInfo.GetScripter().Tables.OfType<SqlTable>().ToList();
            if (Link(dmi, cpo.Schema, name, tables))
            {
                ApplicationOptions.Instance.Save();
                m_actionCenter.ShowRefreshInfo(true, GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
            }
        }

        private static bool Link(DatabaseMappingInfo dmi, string schema, string name, List<SqlTable> tables)
        {
            // Static data needs a primary key to match rows.
            if (!WrapperContainer.CheckForPk(schema, name, tables))
            {
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, GuiStrings.STATIC_DATA_RESTRICT_INFO, MessageBoxButtons.OK);
                return false;
            }
            return SetLinked(dmi, schema, name, true);
        }

        private static bool IsLinked(DatabaseMappingInfo dmi, string schema, string name)
        {
            return dmi.Map.FilteredObjectsCollection.Any(o => o.Type == SqlObjClass.Table && o.Owner == schema && o.Name == name && o.HasInsertScript);
        }

        private static bool SetLinked(DatabaseMappingInfo dmi, string schema, string name, bool linked)
        {
            var item = dmi.Map.FilteredObjectsCollection.FirstOrDefault(o => o.Type == SqlObjClass.Table && o.Owner == schema && o.Name == name);
            if (item == null)
                return false;
            item.HasInsertScript = linked;
            return true;
        }
    }
}
