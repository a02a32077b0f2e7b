/*
 * Lists, opens, edits, deletes and saves migration scripts, which are kept as JSON files in a
 * database's migration scripts folder and edited in SSMS query windows. InvokeMigrationScriptsForm
 * reads and deserializes every file in that folder and shows them in a dialog whose edit and
 * delete events call back into this instance. ActionCenterOpenNewQueryWindow and
 * MigScriptsEditMigrationScript open a blank SQL window, and AddMigrationScriptInControl docks a
 * MigrationScripts panel into it and fills in the text. When a panel raises OnCloseQueryWindow,
 * the window text and the panel's metadata are serialized to the script file. m_isEdit and
 * m_editWindows carry the edit state from opening a window to saving it.
 */
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Utility;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Controls;
using SelsaRen.SourceControlUI.UI.Forms;
using SelsaRen.SourceControlUI.UI.Forms.Utility;
using SelsaRen.SourceControlTool;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Newtonsoft.Json;

namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
  /// <summary>
  /// Manage migration scripts class
  /// </summary>
  internal class ManageMigrationScripts
  {
    /// <summary>
    /// Kind name passed to Document.Object in GetAllText to get the editor's TextDocument.
    /// </summary>
    private const string TEXT_DOCUMENT = "TextDocument";
    public const string MIGRATION_SCRIPTS = "MigrationScripts";
    /// <summary>
    /// Set by the two window-opening methods and read by AddMigrationScriptInControl; it is never
    /// reset afterwards, so it holds the value of the last open request.
    /// </summary>
    private bool m_isEdit;
    /// <summary>
    /// Panels opened on an existing script; OnCloseQueryWindow lets these overwrite their file and
    /// removes them once the file is written.
    /// </summary>
    private readonly HashSet<MigrationScripts> m_editWindows = new HashSet<MigrationScripts>();
    /// <summary>
    /// May be null; the refresh notice is shown only when it is non-null and visible.
    /// </summary>
    private readonly ActionCenter m_actionCenter;
    /// <summary>
    /// Manage migration scripts constructor
    /// </summary>
    /// <param name="actionCenter"></param>
    public ManageMigrationScripts(ActionCenter actionCenter)
    {
      m_actionCenter = actionCenter;
    }

    /// <summary>
    /// Invokes migration scripts form
    /// </summary>
    /// <param name="context">Node context</param>
    internal void InvokeMigrationScriptsForm(SelsaRen.SourceControl.Ssms.SsmsLibrary.SsmsNodeContext context)
    {
      // Every exit path stops the initializer; the Started guard skips Stop once it has already
      // stopped.
      try
      {
        Initializer.Text = GuiStrings.INITIALIZING;
        Initializer.Start();

        DatabaseMappingInfo databaseMapping = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
        // The mapped path is normalized to local delimiters before its script files are listed.
        List<string> scriptsFolder = Utility.GetMigScriptsFolderFiles(PathHelper.Combine(PathNormalizeType.LocalDelimiter, databaseMapping.MigrationScriptsPath));
        // With no script files the initializer is stopped before the info box is shown, and the
        // form is never created.
        if (scriptsFolder.Count == 0)
        {
          if (Initializer.Started)
          {
            Initializer.Stop();
          }

          MetroMessageSC.Info(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow,
            GuiStrings.NO_MIGRATION_SCRIPTS);

          return;
        }

        // Each file is read whole and parsed as JSON; a file that fails to parse throws into the
        // catch, so the form is not shown.
        List<MigrationScriptContent> migrationScripts =
          scriptsFolder.Select(File.ReadAllText).Select(JsonConvert.DeserializeObject<MigrationScriptContent>).ToList();

        using (MigrationScriptsForm form = new MigrationScriptsForm(databaseMapping.DatabaseInfo.ServerName,
          databaseMapping.DatabaseInfo.DatabaseName))
        {
          // The initializer is stopped before the modal ShowDialog, which blocks until the dialog
          // closes.
          if (Initializer.Started)
          {
            Initializer.Stop();
          }

          // These handlers run while the dialog is open and open or delete scripts through this
          // instance.
          form.EditMigrationScript += MigScriptsEditMigrationScript;
          form.DeleteMigrationScript += MigScriptsDeleteMigrationScript;

          form.SetDataSource(migrationScripts);
          form.ShowDialog(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow);
        }

        return;
      }
      catch (Exception ex)
      {
        if (Initializer.Started)
        {
          Initializer.Stop();
        }

        LogHelper.LogException("InvokeMigrationScriptsForm ", ex);
        // Puts a line break after the phrase, e.g. "failed with message bad" becomes "failed with
        // message: \r\n bad".
        string msg = ex.Message.Replace("with message", "with message: \r\n");
        MetroMessageSC.Warning(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow, msg, MessageBoxButtons.OK);
        return;
      }
      finally
      {
        if (Initializer.Started)
        {
          Initializer.Stop();
        }
      }
    }

    /// <summary>
    /// Gets migration script parent object (e.g.: table, procedure, etc..)
    /// </summary>
    /// <param name="migrationScriptGUID"></param>
    /// <param name="actionCenter"></param>
    /// <returns></returns>
    private CommitPageObject GetMigrationScriptParent(string migrationScriptGUID, ActionCenter actionCenter)
    {
      // Entries of type Unknown are skipped so only a real object that carries the script's Guid
      // is matched; the result is null when nothing matches or the match is not a
      // CommitPageObject.
      return actionCenter.GetCommitPageDatasource().FirstOrDefault(cpo =>
              cpo.ObjectType != SqlObjClass.Unknown && cpo.MigrationScriptGuid.ToString() == migrationScriptGUID) as CommitPageObject;
    }

    /// <summary>
    /// Opens a new query window with selected sql data
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="eventArgs">event arguments</param>
    internal void ActionCenterOpenNewQueryWindow(object sender, ObjectEventArgs eventArgs)
    {
      SelsaRen.SourceControlUI.UI.Controls.ActionCenter actionCenter = sender as SelsaRen.SourceControlUI.UI.Controls.ActionCenter;
      // m_isEdit tells AddMigrationScriptInControl whether the window it opens edits a saved
      // script.
      m_isEdit = false;
      DTE2 dteObj = Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ExtensibilityModel.DTE as DTE2;
      DatabaseMappingInfo databaseMapping = WrapperContainer.GetDatabaseMapping(actionCenter.ActiveServer, actionCenter.ActiveDatabase);
      SqlConnection conn = new SqlConnection(databaseMapping.DatabaseInfo.ConnectionString);
      string objName = string.Empty;
      string oldObjectName = string.Empty;
      bool isRenamed = false;
      string sqlCommand = string.Empty;
      string name = string.Empty;
      string description = string.Empty;
      // Defaults for a new script: empty name and description, deployment order 0.
      byte order = 0;

      CommitPageObject obj;
      // An Unknown-type entry stands for a migration script row, so its parent object is looked up
      // by MigrationScriptGuid; without a parent no window is opened.
      if (eventArgs.CommitPageObject.ObjectType == SqlObjClass.Unknown)
      {
        Guid guid = eventArgs.CommitPageObject.MigrationScriptGuid; //get parent object guid
        obj = GetMigrationScriptParent(guid.ToString(), actionCenter);
        if (obj == null)
        {
          return;
        }
      }
      else
      {
        obj = eventArgs.CommitPageObject;
      }

      bool found = false;
      // Same caption format as AddMigrationScriptInControl and OnCloseQueryWindow, e.g. "Migration
      // script - Sales.dbo.Orders"; any open window whose caption contains it is activated instead
      // of opening a new one.
      string docCaption = string.Format("Migration script - {0}.{1}.{2}",
        databaseMapping.DatabaseInfo.DatabaseName, obj.Schema, obj.Name);

      foreach (Window window in dteObj.Windows)
      {
        if (window.Caption.Contains(docCaption))
        {
          found = true;
          window.Activate();
        }
      }

      if (found)
      {
        return;
      }

      // The active document read next is used as the document of this new blank script.
      Control ctrl = Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ScriptFactory.CreateNewBlankScript(ScriptType.Sql) as Control;
      Document activeDocument = dteObj.ActiveDocument;

      IObjectMappingInfo objMappingInfo = WrapperContainer.GetObject(databaseMapping.DatabaseInfo.ServerName, databaseMapping.DatabaseInfo.DatabaseName, obj.ObjectType, obj.Schema, obj.Name);

      // An empty Guid means no script is saved for this object yet, so a rename template is built;
      // otherwise the saved script is loaded for editing.
      if (objMappingInfo.MigrationScriptUniqueId == Guid.Empty)
      {
        List<NamedObject> modifiedObjCollection = new List<NamedObject>();
        string srvdbNamesString = Utility.GetSrvNameDbName(conn);
        // The monitored-table collection is keyed by the server/database string taken from the
        // connection.
        Utility.GetListOfModifiedObjects(SsmsCommandTarget.MonitorObjects.MonitoredTableCollection[srvdbNamesString], modifiedObjCollection);

        foreach (NamedObject item in modifiedObjCollection)
        {
          // The first modified item with the same schema and name decides; an old name marks a
          // rename and is stored on the mapping so FormatMigContent writes OldFullyQualifiedName.
          if (item.Schema.Equals(obj.Schema) && item.Name.Equals(obj.Name))
          {
            objName = item.Name;
            oldObjectName = item.OldObjName;

            if (string.IsNullOrEmpty(oldObjectName))
            {
              break;
            }
            isRenamed = true;
            objMappingInfo.OldObjectName = oldObjectName;
            break;
          }
        }

        // The T-SQL runs sp_rename only when a table with the old name exists in the schema, and
        // prints a skip message otherwise. Example: schema dbo, old Cust, new Customer gives EXEC
        // sp_rename '[dbo].[Cust]', 'Customer'. Without a rename isRenamed stays false and this
        // text is not inserted into the window.
        sqlCommand = string.Format(@"DECLARE @ShouldRunMigrationScript BIT
SET @ShouldRunMigrationScript = 1
IF NOT EXISTS (SELECT 1 FROM [INFORMATION_SCHEMA].[TABLES] WHERE TABLE_SCHEMA = '{0}' AND TABLE_NAME = '{1}')
BEGIN
        SET @ShouldRunMigrationScript = 0;
        PRINT 'Object ''[{0}].[{1}]'' could not be found - skipping migration.';
END
IF @ShouldRunMigrationScript = 1
BEGIN
EXEC sp_rename '[{0}].[{1}]', '{2}'
END",
          EscapeSqlLiteral(obj.Schema), EscapeSqlLiteral(oldObjectName), EscapeSqlLiteral(objName));

        // Marks the script as new, so FormatMigContent stores its UniqueId on save.
        objMappingInfo.MigrationScriptIsBeingEdited = false;
      }
      else  // edit
      {
        // m_isEdit puts the panel into m_editWindows, and isRenamed makes
        // AddMigrationScriptInControl insert the saved script text.
        m_isEdit = true;
        isRenamed = true;
        List<string> scriptsFolder = Utility.GetMigScriptsFolderFiles(PathHelper.Combine(PathNormalizeType.LocalDelimiter, databaseMapping.MigrationScriptsPath));
        List<MigrationScriptContent> migrationScripts = new List<MigrationScriptContent>();

        // Every file is parsed; the first script whose UniqueId equals the mapping's supplies text
        // and metadata, and with no match the window opens empty.
        foreach (string migrationScriptFilePath in scriptsFolder)
        {
          string temp = File.ReadAllText(migrationScriptFilePath);
          MigrationScriptContent ms = JsonConvert.DeserializeObject<MigrationScriptContent>(temp);
          migrationScripts.Add(ms);
        }

        foreach (MigrationScriptContent script in migrationScripts)
        {
          Guid guid = script.UniqueId;
          if (guid.Equals(objMappingInfo.MigrationScriptUniqueId))
          {
            sqlCommand = script.Script;
            name = script.Name;
            description = script.Description;
            order = script.DeploymentOrder;
            objMappingInfo.MigrationScriptIsBeingEdited = true;
            break;
          }
        }
      }

      AddMigrationScriptInControl(ctrl, activeDocument, databaseMapping, isRenamed, name, description, order, sqlCommand, obj.Name, obj.Schema, obj.ObjectType, obj.MigrationScriptGuid);
    }

    private static string EscapeSqlLiteral(string value)
    {
      // Doubles single quotes for a T-SQL string literal, e.g. O'Brien becomes O''Brien; null
      // stays null.
      return value?.Replace("'", "''");
    }

    /// <summary>
    /// Docks a MigrationScripts panel at the top of the first Panel child of the query window
    /// control; insertSql decides whether sql or an empty string goes into the editor. Without a
    /// Panel child no panel is added, but the text is still inserted.
    /// </summary>
    private void AddMigrationScriptInControl(Control ctrl, Document activeDocument, DatabaseMappingInfo dmi, bool insertSql,
      string name, string description, byte order, string sql, string objName, string schema, SqlObjClass type, Guid guid)
    {
      foreach (Control c in ctrl.Controls)
      {
        if (c is Panel)
        {
          MigrationScripts ms = new MigrationScripts(activeDocument, dmi, name, description, order, objName, schema, type, guid)
          {
            Dock = DockStyle.Top
          };

          ms.OnCloseQueryWindow += OnCloseQueryWindow;
          if (m_isEdit)
          {
            // Edit windows are tracked so their save overwrites the existing file.
            m_editWindows.Add(ms);
          }

          // The SSMS Queries folder under the user's Documents is created when missing.
          string queryWindowsPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"SQL Server Management Studio\Queries");

          if (!Directory.Exists(queryWindowsPath))
          {
            Directory.CreateDirectory(queryWindowsPath);
          }

          string docCaption = string.Format("Migration script - {0}.{1}.{2}",
            dmi.DatabaseInfo.DatabaseName, schema, objName);

          // The document is saved under the caption name, giving its window a caption that
          // contains docCaption, which the duplicate check in ActionCenterOpenNewQueryWindow looks
          // for; an older file of that name is deleted first.
          string tempFilePath = Path.Combine(queryWindowsPath, docCaption + ".sql");

          if (File.Exists(tempFilePath))
          {
            File.Delete(tempFilePath);
          }

          activeDocument.Save(tempFilePath);

          c.Controls.Add(ms);
          break;
        }
      }

      (activeDocument.Selection as TextSelection).Insert(insertSql ? sql : string.Empty,
        (int)vsInsertFlags.vsInsertFlagsInsertAtStart);
      ctrl.Refresh();
    }

    /// <summary>
    /// Opens a saved script from the dialog; the text is always inserted, and the mapping is marked
    /// as being edited so saving keeps the script's existing id.
    /// </summary>
    private void MigScriptsEditMigrationScript(MigrationScriptContent migScript, string server, string database)
    {
      m_isEdit = true;
      object obj = Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ScriptFactory.CreateNewBlankScript(ScriptType.Sql);
      Document activeDocument = (Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ExtensibilityModel.DTE as DTE2).ActiveDocument;
      Control ctrl = obj as Control;
      DatabaseMappingInfo databaseMapping = WrapperContainer.GetDatabaseMapping(server, database);
      // Splits at the first dot: "dbo.Orders" gives index 4, schema "dbo" and objName "Orders"; a
      // name with no dot gives index 0 and Substring throws.
      int index = migScript.FullyQualifiedName.IndexOf(".", StringComparison.Ordinal) + 1;
      string schema = migScript.FullyQualifiedName.Substring(0, index - 1);
      string objName = migScript.FullyQualifiedName.Substring(index, migScript.FullyQualifiedName.Length - index);
      IObjectMappingInfo objMappingInfo = WrapperContainer.GetObject(databaseMapping.DatabaseInfo.ServerName,
        databaseMapping.DatabaseInfo.DatabaseName, migScript.SqlObjType, schema, objName);
      objMappingInfo.MigrationScriptIsBeingEdited = true;

      AddMigrationScriptInControl(ctrl, activeDocument, databaseMapping, true, migScript.Name, migScript.Description,
        migScript.DeploymentOrder, migScript.Script, objName, schema, migScript.SqlObjType, migScript.UniqueId);
    }

    private void MigScriptsDeleteMigrationScript(MigrationScriptContent migScript, string server, string database)
    {
      DatabaseMappingInfo databaseMapping = WrapperContainer.GetDatabaseMapping(server, database);
      // The path is MigrationScriptsPath plus "<Name>.sql", the same naming OnCloseQueryWindow
      // uses when writing.
      string migrationPath = PathHelper.Combine(PathNormalizeType.LocalDelimiter, databaseMapping.MigrationScriptsPath,
        SelsaRen.SourceControl.SC.Utility.StringUtility.Format("{0}.sql", migScript.Name));

      Utility.DeleteMigrationScript(databaseMapping, migScript, migrationPath);

      if (m_actionCenter != null && m_actionCenter.Visible)
      {
        m_actionCenter.ShowRefreshInfo(true, GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
      }
    }

    /// <summary>
    /// Saves the panel's window text as a JSON script file, then closes the window and deletes its
    /// temporary query file.
    /// </summary>
    private void OnCloseQueryWindow(object sender, EventArgs e)
    {
      MigrationScripts ms = sender as MigrationScripts;
      DatabaseMappingInfo databaseMapping =
        (DatabaseMappingInfo)ms.DatabaseMappingInfo;
      Document activeDocument = ms.ActiveDocument as Document;

      string text = GetAllText(activeDocument);

      // Empty text is refused with a message; the window stays open and nothing is written.
      if (string.IsNullOrEmpty(text))
      {
        MetroMessageSC.Info(GuiStrings.MIGRATION_SCRIPT_CANNOT_BE_EMPTY);
        return;
      }

      string migScriptName = PathHelper.Combine(PathNormalizeType.LocalDelimiter, databaseMapping.MigrationScriptsPath,
        SelsaRen.SourceControl.SC.Utility.StringUtility.Format("{0}.sql", ms.MigrationScriptName));

      string migDir = Path.GetDirectoryName(migScriptName);
      // A new script may not overwrite an existing file of the same name, while an edit window
      // may.
      if (!m_editWindows.Contains(ms))
      {
        if (File.Exists(migScriptName))
        {
          MetroMessageSC.Warning(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow, 
            GuiStrings.MIGRATION_SCRIPT_EXISTS, MessageBoxButtons.OK);
          return;
        }
      }

      text = FormatMigContent(text, ms);

      if (!Directory.Exists(migDir))
      {
        Directory.CreateDirectory(migDir);
      }

      File.WriteAllText(migScriptName, text);
      // Removal happens only after a successful write, so an early return keeps the window's edit
      // status for a later try.
      m_editWindows.Remove(ms);

      if (m_actionCenter != null && m_actionCenter.Visible)
      {
        m_actionCenter.ShowRefreshInfo(true, GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
      }

        
      // Closed without saving because the text is already persisted; the temporary .sql copy is
      // removed next.
      activeDocument.ActiveWindow.Close(vsSaveChanges.vsSaveChangesNo);

      // Must build the same path as AddMigrationScriptInControl so the right temporary file is
      // deleted.
      string queryWindowsPath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"SQL Server Management Studio\Queries");

      string docCaption = string.Format("Migration script - {0}.{1}.{2}",
        databaseMapping.DatabaseInfo.DatabaseName, ms.Schema, ms.ObjectName);

      string tempFilePath = Path.Combine(queryWindowsPath, docCaption + ".sql");

      if (File.Exists(tempFilePath))
      {
        File.Delete(tempFilePath);
      }
          
    }

    /// <summary>
    /// Wraps the text and the panel's name, description and order in a MigrationScriptContent and
    /// returns it as indented JSON.
    /// </summary>
    private string FormatMigContent(string text, MigrationScripts migrationScript)
    {
      DatabaseMappingInfo databaseMapping =
        (DatabaseMappingInfo)migrationScript.DatabaseMappingInfo;

      MigrationScriptContent msc = new MigrationScriptContent(text, migrationScript);
      msc.Description = migrationScript.MigrationScriptDescription;
      msc.DeploymentOrder = migrationScript.MigrationScriptDeploymentOrder;

      IObjectMappingInfo objMappingInfo = WrapperContainer.GetObject(databaseMapping.DatabaseInfo.ServerName,
        databaseMapping.DatabaseInfo.DatabaseName,
        migrationScript.Type, migrationScript.Schema,
        migrationScript.ObjectName);

      if (!string.IsNullOrEmpty(objMappingInfo.OldObjectName))
      {
        // Recorded as "schema.oldname", e.g. "dbo.Cust", when the object was renamed.
        msc.OldFullyQualifiedName = string.Format("{0}.{1}", objMappingInfo.Schema, objMappingInfo.OldObjectName);
      }

      // For a new script the content's UniqueId is stored on the mapping and on the first matching
      // filtered object, linking the object to its script; an edited script keeps its id.
      if (!objMappingInfo.MigrationScriptIsBeingEdited)
      {
        objMappingInfo.MigrationScriptUniqueId = msc.UniqueId;

        foreach (ObjectItem<GenericClass> item in databaseMapping.Map.FilteredObjectsCollection)
        {
          if (item.Name.Equals(objMappingInfo.Name) && item.Owner.Equals(objMappingInfo.Schema))
          {
            item.MigrationScriptUniqueId = objMappingInfo.MigrationScriptUniqueId;
            break;
          }
        }
      }

      return JsonConvert.SerializeObject(msc, Formatting.Indented);
    }

    /// <summary>
    /// Returns the editor text from start point to end point; on any exception it logs and returns
    /// an empty string, which OnCloseQueryWindow treats as an empty script.
    /// </summary>
    private static string GetAllText(object currentDocument)
    {
      try
      {
        var document = (currentDocument as Document)?.Object(TEXT_DOCUMENT) as TextDocument;
        if (document != null)
        {
          var start = document.StartPoint.CreateEditPoint();
          var end = document.EndPoint.CreateEditPoint();
          return start.GetText(end);
        }
      }
      catch (Exception e)
      {
        LogHelper.LogException("Error in ManageMigrationScripts::GetAllText", e);
      }
      return string.Empty;
    }
  }
}
