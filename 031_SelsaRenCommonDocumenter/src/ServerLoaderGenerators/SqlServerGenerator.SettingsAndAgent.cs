/*
 * Writes the server-level sections of a generated document: server settings with per-provider OLE
 * DB details, the SQL Agent configuration and its child sections, system data types, user-defined
 * messages, and user options. Each method reads collections or objects from Loader and writes HTML
 * headings and tables through the DocumentGenerator. Every table is built with the same steps: set
 * the TableCaption style, StartTable, SaveStyle, write the header cells after RestoreStyle, then
 * switch to the Table style for body rows. Property rows go through AddPropertyRow. SQL text comes
 * from an object's Script() lines joined with Environment.NewLine and is rendered by GetSqlScript.
 * The agent section, data types and messages are included only where generator.Filter selects
 * them.
 */
using System;
using System.Linq;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using HtmlExportType = ActiproSoftware.SyntaxEditor.HtmlExportType;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.ServerLoader;
using Environment = System.Environment;

namespace SelsaRen.Common.Documenter.ServerLoaderGenerators
{
  /// <summary>
  /// SQL Server documentation generator
  /// </summary>
  partial class SqlServerGenerator : Generator
  {
    #region Methods - Generation

    /// <summary>
    /// Document settings section
    /// </summary>
    /// <param name="generator">Document generator</param>
    private void DocumentSettings(DocumentGenerator generator)
    {
      // A null property collection counts as empty here, so a null or empty collection skips the
      // section.
      if ((Loader.Settings.Properties?.Count ?? 0) == 0)
        return;

      // The heading is written before the table, so it only appears once the early return above
      // has confirmed there is at least one property.
      generator.InsertHtml("<h3>Server settings</h3>");
      generator.SetStyle(StyleTypes.TableCaption);
      // Two columns of width 50 inside an overall width of 95; every two-column table in this file
      // uses this layout, and the single-column SQL tables use one column of 100.
      generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
      // The caption style set just above is saved here and brought back by RestoreStyle after the
      // first cell opens, so both header captions are written in it.
      generator.SaveStyle();
      generator.InsertCell();
      generator.RestoreStyle();
      generator.Write("Property name");
      generator.InsertCell();
      generator.Write("Value");
      generator.EndRow();
      // Rows written after this point use the Table style until the next SetStyle call.
      generator.SetStyle(StyleTypes.Table);

      // Rows are sorted by Name, so the output order does not depend on the order the collection
      // holds them in. For example, properties named "b" then "a" are listed as "a", "b".
      foreach (SqlProperty value in Loader.Settings.Properties.OrderBy(x => x.Name))
      {
        generator.InsertCell();
        generator.InsertHyperlink(value?.Name);
        generator.InsertCell();
        // When Value is null, the null-conditional passes null to InsertHyperlink instead of
        // calling ToString on it.
        generator.InsertHyperlink(value?.Value?.ToString());
        generator.EndRow();
      }

      generator.EndTable();

      // The Header style and the OLE DB heading are written before the provider list is checked,
      // so the heading appears even when the checks below return early.
      generator.SetStyle(StyleTypes.Header);
      generator.InsertHtml("<h4>Ole db settings</h4>");

      var oleDBProviderSettings = Loader.Settings.OleDbProviderSettings;
      // With a null list, ?.Count yields null and null == 0 is false, so this test only catches an
      // empty list. The null case falls through to the explicit check that follows.
      if (oleDBProviderSettings?.Count == 0)
        return;

      if (Loader.Settings.OleDbProviderSettings == null)
        return;

      // Each provider gets two tables: a property table headed by its name, then a single-column
      // table holding its scripted SQL.
      foreach (var settings in Loader.Settings.OleDbProviderSettings)
      {
        generator.SetStyle(StyleTypes.TableCaption);
        generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
        generator.SaveStyle();
        // The Header style applies to the h5 provider name. RestoreStyle then returns to the saved
        // caption style for the column captions.
        generator.SetStyle(StyleTypes.Header);
        generator.InsertHtml($"<h5>{settings.Name}</h5>");
        generator.InsertCell();
        generator.RestoreStyle();
        generator.Write("Property");
        generator.InsertCell();
        generator.Write("Value");
        generator.EndRow();
        generator.SetStyle(StyleTypes.Table);
        // Each value is converted to a string before AddPropertyRow is called. Description is
        // already passed as a string.
        AddPropertyRow(generator, "Allow in process ", settings.AllowInProcess.ToString());
        AddPropertyRow(generator, "Description", settings.Description);
        AddPropertyRow(generator, "Disallow adhoc access", settings.DisallowAdHocAccess.ToString());
        AddPropertyRow(generator, "Dynamic parameters", settings.DynamicParameters.ToString());
        AddPropertyRow(generator, "Index as access path", settings.IndexAsAccessPath.ToString());
        AddPropertyRow(generator, "Level zero only", settings.LevelZeroOnly.ToString());
        AddPropertyRow(generator, "Nested queries ", settings.NestedQueries.ToString());
        AddPropertyRow(generator, "Non transacted updates ", settings.NonTransactedUpdates.ToString());
        AddPropertyRow(generator, "Sql server like ", settings.SqlServerLike.ToString());
        // Urn is dereferenced directly, unlike the null-conditional accesses used elsewhere in
        // this file.
        AddPropertyRow(generator, "Urn", settings.Urn.Value);
        generator.EndTable();
        generator.InsertLineBreak();

        generator.SetStyle(StyleTypes.TableCaption);
        generator.StartTable(new[] { new WidthDescription(100, true) }, new WidthDescription(95, true));
        generator.SaveStyle();
        generator.SetStyle(StyleTypes.Header);
        generator.InsertCell();
        generator.RestoreStyle();
        generator.Write("SQL code");
        generator.EndRow();
        generator.SetStyle(StyleTypes.Table);
        generator.InsertCell();
        // Script() returns a collection whose items are cast to string and joined with
        // Environment.NewLine; lines "A" and "B" become "A", newline, "B". The result is rendered
        // by GetSqlScript with the default HtmlExportType and inserted into the single cell. This
        // table is written for every provider without checking the line count.
        generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, settings.Script().Cast<string>().ToList()), default(HtmlExportType)));
        generator.EndRow();
        generator.EndTable();
        generator.InsertLineBreak();
      }
    }

    /// <summary>
    /// Document sql agent section
    /// </summary>
    /// <param name="generator">Document generator</param>
    private void DocumentSqlAgent(DocumentGenerator generator)
    {
      // A false result from the filter for this server's agent skips the whole section, including
      // the child sections below. The agent is matched by JobServer.Name.
      if (!generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.SqlAgent, Loader.JobServer.Name))
        return;

      generator.InsertHtml("<h3>Sql agent</h3>");
      generator.SetStyle(StyleTypes.TableCaption);
      generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
      generator.SaveStyle();
      // Header style is set between SaveStyle and RestoreStyle, but nothing is written in it
      // before the restore, so the captions use the saved TableCaption style.
      generator.SetStyle(StyleTypes.Header);
      generator.InsertCell();
      generator.RestoreStyle();
      generator.Write("Property");
      generator.InsertCell();
      generator.Write("Value");
      generator.EndRow();

      generator.SetStyle(StyleTypes.Table);
      // String properties are passed as they are. Value-type properties are converted with
      // ToString.
      AddPropertyRow(generator, "Agent domain group", Loader.JobServer.AgentDomainGroup);
      AddPropertyRow(generator, "Agent log level", Loader.JobServer.AgentLogLevel.ToString());
      AddPropertyRow(generator, "Agent mail type", Loader.JobServer.AgentMailType.ToString());
      AddPropertyRow(generator, "Agent shutdown wait time", Loader.JobServer.AgentShutdownWaitTime.ToString());
      // If AlertSystem is null, the null-conditional makes the cell value null instead of
      // throwing.
      AddPropertyRow(generator, "Alert system", Loader.JobServer.AlertSystem?.ToString());
      AddPropertyRow(generator, "Data base mail profile", Loader.JobServer.DatabaseMailProfile);
      AddPropertyRow(generator, "Error log file", Loader.JobServer.ErrorLogFile);
      AddPropertyRow(generator, "Host login name", Loader.JobServer.HostLoginName);
      AddPropertyRow(generator, "Idle CPU duration", Loader.JobServer.IdleCpuDuration.ToString());
      AddPropertyRow(generator, "Idle cpu percentage", Loader.JobServer.IdleCpuPercentage.ToString());
      AddPropertyRow(generator, "Is cpu polling enabled", Loader.JobServer.IsCpuPollingEnabled.ToString());
      AddPropertyRow(generator, "Job server type", Loader.JobServer.JobServerType.ToString());
      AddPropertyRow(generator, "Local host alias", Loader.JobServer.LocalHostAlias);
      AddPropertyRow(generator, "Login timeout", Loader.JobServer.LoginTimeout.ToString());
      AddPropertyRow(generator, "Maximum history rows", Loader.JobServer.MaximumHistoryRows.ToString());
      AddPropertyRow(generator, "Maximum jos histori rows", Loader.JobServer.MaximumJobHistoryRows.ToString());
      AddPropertyRow(generator, "Msx account credential name", Loader.JobServer.MsxAccountCredentialName);
      AddPropertyRow(generator, "Msx account name", Loader.JobServer.MsxAccountName);
      AddPropertyRow(generator, "Msx server name", Loader.JobServer.MsxServerName);
      AddPropertyRow(generator, "Net send recipient", Loader.JobServer.NetSendRecipient);
      AddPropertyRow(generator, "Replace alert tokens enabled", Loader.JobServer.ReplaceAlertTokensEnabled.ToString());
      AddPropertyRow(generator, "Save in sent folder", Loader.JobServer.SaveInSentFolder.ToString());
      AddPropertyRow(generator, "Servise account", Loader.JobServer.ServiceAccount);
      AddPropertyRow(generator, "Service start mode", Loader.JobServer.ServiceStartMode.ToString());
      AddPropertyRow(generator, "Sql agent auto start", Loader.JobServer.SqlAgentAutoStart.ToString());
      AddPropertyRow(generator, "Sql agent mail profile", Loader.JobServer.SqlAgentMailProfile);
      AddPropertyRow(generator, "Sql agent restart", Loader.JobServer.SqlAgentRestart.ToString());
      AddPropertyRow(generator, "Sql server restart", Loader.JobServer.SqlServerRestart.ToString());
      AddPropertyRow(generator, "Sys admin only", Loader.JobServer.SysAdminOnly.ToString());
      AddPropertyRow(generator, "Write oem error log", Loader.JobServer.WriteOemErrorLog.ToString());
      generator.EndTable();

      // The SQL code table is added only when Script() returns at least one line. Script() is
      // called again below to build the text.
      if (Loader.JobServer.Script().Count > 0)
      {
        generator.InsertLineBreak();
        generator.SetStyle(StyleTypes.TableCaption);
        generator.StartTable(new[] { new WidthDescription(100, true) }, new WidthDescription(95, true));
        generator.SaveStyle();
        generator.SetStyle(StyleTypes.Header);
        generator.InsertCell();
        generator.RestoreStyle();
        generator.Write("SQL code");
        generator.EndRow();
        generator.SetStyle(StyleTypes.Table);
        generator.InsertCell();
        // Same rendering as the OLE DB scripts: the lines are joined with newlines and exported as
        // HTML with the default export type.
        generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, Loader.JobServer.Script().Cast<string>().ToList()), default(HtmlExportType)));
        generator.EndRow();
        generator.EndTable();
        generator.InsertLineBreak();
      }

      // Each child section needs two things: the filter must select its whole object type, and its
      // collection must be non-null and non-empty. The order of these checks fixes the document
      // order: alerts, jobs, operators, proxy accounts, shared schedules, target servers.
      if (generator.Filter.IsSelectedAllType(ObjectType.ServerAlert) && Loader.JobServer.Alerts != null && Loader.JobServer.Alerts.Any())
        GenerateAlerts(generator);

      if (generator.Filter.IsSelectedAllType(ObjectType.ServerJob) && Loader.JobServer.Jobs != null && Loader.JobServer.Jobs.Any())
        GenerateJobs(generator);

      if (generator.Filter.IsSelectedAllType(ObjectType.ServerOperator) && Loader.JobServer.Operators != null && Loader.JobServer.Operators.Any())
        GenerateOperators(generator);

      if (generator.Filter.IsSelectedAllType(ObjectType.ProxyAccount) && Loader.JobServer.ProxyAccounts != null && Loader.JobServer.ProxyAccounts.Any())
        GenerateProxyAccounts(generator);

      if (generator.Filter.IsSelectedAllType(ObjectType.Schedule) && Loader.JobServer.SharedSchedules != null && Loader.JobServer.SharedSchedules.Any())
        GenerateSharedSchedules(generator);

      // ?.Any() == true combines the null and empty checks: a null collection gives null, which is
      // not equal to true.
      if (generator.Filter.IsSelectedAllType(ObjectType.TargetServer) && Loader.JobServer.TargetServers?.Any() == true)
        GenerateTargetServers(generator);
    }

    /// <summary>
    /// Document system data types
    /// </summary>
    /// <param name="generator">Document generator</param>
    private void DocumentSystemDataTypes(DocumentGenerator generator)
    {
      // There is no emptiness check, so the heading and header row are written even when the
      // filter leaves no data types.
      generator.InsertHtml("<h3>System data types</h3>");
      generator.SetStyle(StyleTypes.TableCaption);
      generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
      generator.SaveStyle();
      generator.InsertCell();
      generator.RestoreStyle();
      generator.Write("Name");
      generator.InsertCell();
      generator.Write("ID");
      generator.EndRow();
      generator.SetStyle(StyleTypes.Table);

      // This is a deferred LINQ query. Both loops below enumerate it separately and call the
      // filter again for each item. They list the same types only while Loader.SystemDataTypes and
      // the filter give the same results.
      var dataTypes = Loader.SystemDataTypes.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.SystemDataType, x.Name));
      // The first pass writes the summary table, one Name and ID row per selected type.
      foreach (SystemDataType value in dataTypes)
      {
        generator.InsertCell();
        generator.InsertHyperlink(value.Name);
        generator.InsertCell();
        generator.InsertHyperlink(value.ID.ToString());
        generator.EndRow();
      }

      generator.EndTable();

      // The second pass writes a detail table for each type, headed by an h4 with its name, in the
      // same order as the summary.
      foreach (SystemDataType value in dataTypes)
      {
        generator.SetStyle(StyleTypes.TableCaption);
        generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
        generator.SaveStyle();
        generator.SetStyle(StyleTypes.Header);
        generator.InsertHtml("<h4>" + value.Name + "</h4>");
        generator.InsertCell();
        generator.RestoreStyle();
        generator.Write("Property");
        generator.InsertCell();
        generator.Write("Value");
        generator.EndRow();
        generator.SetStyle(StyleTypes.Table);

        // Numeric and boolean fields are converted with ToString. Collation is passed as a string.
        AddPropertyRow(generator, "Allow identity", value.AllowIdentity.ToString());
        AddPropertyRow(generator, "Allow length", value.AllowLength.ToString());
        AddPropertyRow(generator, "Allow NULLs", value.AllowNulls.ToString());
        AddPropertyRow(generator, "Collation", value.Collation);
        AddPropertyRow(generator, "ID", value.ID.ToString());
        AddPropertyRow(generator, "Maximum length (chars or Bytes)", value.MaximumLength.ToString());
        AddPropertyRow(generator, "Numeric precision", value.NumericPrecision.ToString());
        AddPropertyRow(generator, "Numeric scale", value.NumericScale.ToString());

        generator.EndTable();
      }
    }

    /// <summary>
    /// Document user defined messages
    /// </summary>
    /// <param name="generator">Document generator</param>
    private void DocumentUserDefinedMessages(DocumentGenerator generator)
    {
      // Uses the same two-pass layout as system data types: a heading, a Name and ID summary
      // table, then one detail table per message.
      generator.InsertHtml("<h3>User defined messages</h3>");
      generator.SetStyle(StyleTypes.TableCaption);
      generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
      generator.SaveStyle();
      generator.InsertCell();
      generator.RestoreStyle();
      generator.Write("Name");
      generator.InsertCell();
      generator.Write("ID");
      generator.EndRow();
      generator.SetStyle(StyleTypes.Table);

      // This is a deferred query, enumerated once for the summary and again for the details. The
      // filter runs for each message in both passes.
      var messages = Loader.UserDefinedMessages.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.UserDefinedMessage, x.Name));
      foreach (UserDefinedMessage value in messages)
      {
        generator.InsertCell();
        generator.InsertHyperlink(value.Name);
        generator.InsertCell();
        generator.InsertHyperlink(value.ID.ToString());
        generator.EndRow();
      }

      generator.EndTable();

      foreach (UserDefinedMessage value in messages)
      {
        generator.SetStyle(StyleTypes.TableCaption);
        generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
        generator.SaveStyle();
        generator.SetStyle(StyleTypes.Header);
        generator.InsertHtml("<h4>" + value.Name + "</h4>");
        generator.InsertCell();
        generator.RestoreStyle();
        generator.Write("Property");
        generator.InsertCell();
        generator.Write("Value");
        generator.EndRow();
        generator.SetStyle(StyleTypes.Table);

        // Text and Language are passed as they are. The numeric and flag fields are converted with
        // ToString.
        AddPropertyRow(generator, "ID", value.ID.ToString());
        AddPropertyRow(generator, "Is logged", value.IsLogged.ToString());
        AddPropertyRow(generator, "Language", value.Language);
        AddPropertyRow(generator, "Language ID", value.LanguageID.ToString());
        AddPropertyRow(generator, "Severity", value.Severity.ToString());
        AddPropertyRow(generator, "Text", value.Text);

        generator.EndTable();
        // A message's SQL code table is added only when its Script() returns at least one line, as
        // in the agent section.
        if (value.Script().Count > 0)
        {
          generator.InsertLineBreak();
          generator.SetStyle(StyleTypes.TableCaption);
          generator.StartTable(new[] { new WidthDescription(100, true) }, new WidthDescription(95, true));
          generator.SaveStyle();
          generator.SetStyle(StyleTypes.Header);
          generator.InsertCell();
          generator.RestoreStyle();
          generator.Write("SQL code");
          generator.EndRow();
          generator.SetStyle(StyleTypes.Table);
          generator.InsertCell();
          // The message's script lines are joined with newlines and rendered as HTML, then placed
          // in a single-cell table below its property table.
          generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, value.Script().Cast<string>().ToList()), default(HtmlExportType)));
          generator.EndRow();
          generator.EndTable();
          generator.InsertLineBreak();
        }
      }
    }

    /// <summary>
    /// Document user settings section
    /// </summary>
    /// <param name="generator">Document generator</param>
    private void DocumentUserSettings(DocumentGenerator generator)
    {
      // Same rule as server settings: a null or empty collection returns early.
      if ((Loader.UserOptions.Properties?.Count ?? 0) == 0)
        return;

      // Uses the same two-column layout and header steps as the server settings table, without the
      // OLE DB part.
      generator.InsertHtml("<h3>User options</h3>");
      generator.SetStyle(StyleTypes.TableCaption);
      generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));
      generator.SaveStyle();
      generator.InsertCell();
      generator.RestoreStyle();
      generator.Write("Property name");
      generator.InsertCell();
      generator.Write("Value");
      generator.EndRow();
      generator.SetStyle(StyleTypes.Table);

      // Options are listed in Name order. A null option or a null Value gives a null cell value
      // through the null-conditionals.
      foreach (var value in Loader.UserOptions.Properties.OrderBy(x => x.Name))
      {
        generator.InsertCell();
        generator.InsertHyperlink(value?.Name);
        generator.InsertCell();
        generator.InsertHyperlink(value?.Value?.ToString());
        generator.EndRow();
      }

      // Closing the table ends the user options section; nothing more is written after it.
      generator.EndTable();
    }

    #endregion
  }
}
