using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Framework;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlTool.Options.Wrapper;
using Xunit;

namespace SourceControl.Tests
{
    public sealed class SourceControlToolTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "sctool-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_root))
            {
                Directory.Delete(m_root, true);
            }
        }

        [Fact]
        public void OptionsAreSavedAndReadBack()
        {
            ApplicationOptions.OptionsFilePath = Path.Combine(m_root, ApplicationOptions.OPTIONS_FILE_NAME);
            var options = ApplicationOptions.Instance;
            options.Public.SourceControlPublic.HistoryChangesetsNumber = 42;
            options.Public.SourceControlPublic.RequireComment = true;
            options.Public.SourceControlPublic.RepoWorkingCopy = Path.Combine(m_root, "wc");
            options.ScConnections.Add(new ScInfoWrapper { Server = "srv", Database = "db1", FrameworkVersion = 1.4m, SCInfo = new ScConnectionInfoEx() });
            options.Save();

            options.Public.SourceControlPublic.HistoryChangesetsNumber = 7;
            options.ScConnections.Clear();
            options.Load();

            var loaded = ApplicationOptions.Instance;
            Assert.NotSame(options, loaded);
            Assert.Equal(42, loaded.Public.SourceControlPublic.HistoryChangesetsNumber);
            Assert.True(loaded.Public.SourceControlPublic.RequireComment);
            Assert.Equal(Path.Combine(m_root, "wc"), loaded.Public.SourceControlPublic.RepoWorkingCopy);
            var link = Assert.Single(loaded.ScConnections);
            Assert.Equal("db1", link.Database);
            Assert.Equal(1.4m, link.FrameworkVersion);
        }

        [Fact]
        public void SharedFrameworkIsCreatedFromItsScripts()
        {
            var info = new StorageInfo(DatabaseModel.SharedDatabaseModel, 110);
            var context = new RecordingContext();
            var framework = new FrameworkObjects(info, context);

            framework.CreateFrameworkObjects(false, new FrameworkObjectsFactory(info, context).CreateInstance(), new GenericObjectsCollection());

            Assert.Null(info.Aborted);
            var scripts = context.Executed;
            Assert.Contains(scripts, s => s.Contains("CREATE DATABASE [SCFramework]"));
            Assert.Contains(scripts, s => s.Contains("CREATE SCHEMA [SourceControl]"));
            foreach (var table in new[] { "SC_Objects", "SC_UsersMappings", "SC_Policies", "SC_Log", "SC_ExcludedObjects" })
            {
                Assert.Contains(scripts, s => s.Contains("CREATE TABLE [SCFramework].[SourceControl].[" + table + "]"));
            }
            Assert.Contains(scripts, s => s.Contains("CREATE PROCEDURE [SourceControl].[SC_UpdateObjects]"));
            Assert.Contains(scripts, s => s.Contains("CREATE PROCEDURE [SourceControl].[SC_UpdateExcludedObjects]"));
            Assert.Contains(scripts, s => s.Contains("ON ALL SERVER") && s.Contains("CREATE TRIGGER") && s.Contains("INSERT INTO SCFramework.SourceControl.SC_Log"));
            Assert.DoesNotContain(scripts, s => Regex.IsMatch(s, @"\{\d+\}"));
        }

        [Fact]
        public void DedicatedFrameworkCreatesTheLogTableAndADatabaseTrigger()
        {
            var info = new StorageInfo(DatabaseModel.DedicatedDatabaseModel, 100);
            var context = new RecordingContext { Version = "Microsoft SQL Server 2008 (SP1) - 10.0.2531.0" };
            var framework = new FrameworkObjects(info, context);

            framework.CreateFrameworkObjects(false, new FrameworkObjectsFactory(info, context).CreateInstance(), new GenericObjectsCollection());

            Assert.Null(info.Aborted);
            var scripts = context.Executed;
            Assert.Contains(scripts, s => s.Contains("CREATE TABLE") && s.Contains("USE [SCFramework]"));
            Assert.Contains(scripts, s => s.Contains("CREATE TRIGGER") && s.Contains("ON DATABASE"));
            Assert.DoesNotContain(scripts, s => s.Contains("CREATE PROCEDURE"));
            Assert.DoesNotContain(scripts, s => Regex.IsMatch(s, @"\{\d+\}"));
        }

        [Fact]
        public void SharedDatabaseWithAnEmptyVersionIsUpgradedFromZero()
        {
            var linked = new[] { "db1", "db2" }.Select(name => new ScInfoWrapper { Server = "srv", Database = name, FrameworkVersion = 1.2m, SCInfo = new ScConnectionInfoEx { ScConnectionInfo = new ScConnectionInfo { DatabaseModel = DatabaseModel.SharedDatabaseModel } } });
            var context = new VersionContext();

            var upgrade = new UpgradeSharedDatabases(linked, context).GetDatabasesForUpgrade();

            Assert.Equal(new[] { "db1", "db2" }, upgrade.Select(db => db.Database));
            Assert.Equal(1.2m, upgrade[0].FrameworkVersion);
            Assert.Equal(0m, upgrade[1].FrameworkVersion);
        }

        [Fact]
        public void CustomColourIsReadBackAsSaved()
        {
            var colour = Color.FromArgb(255, 18, 52, 86);
            var stored = new SerializableColor(colour).ArgbColor;

            Assert.Equal(colour.ToArgb(), new SerializableColor { ArgbColor = stored }.ToColor().ToArgb());
            Assert.Equal(Color.Orchid, new SerializableColor(Color.Orchid).ToColor());
        }

        /// <summary>
        /// Each linked database's framework lies in FW + its name; db1's holds version 1.2, db2's no version.
        /// </summary>
        private sealed class VersionContext : ISqlDataContext
        {
            public object ExecuteScalar(string cmdText)
            {
                var location = Regex.Match(cmdText, @"^USE \[(db\d)\]; SELECT value FROM fn_listextendedproperty");
                if (location.Success)
                {
                    return "[FW" + location.Groups[1].Value + "]";
                }
                return cmdText.StartsWith("USE [FWdb1] ") ? "1.2" : null;
            }

            public void ExecuteNonQuery(IEnumerable<string> scriptsToExecute, bool useTransaction)
            {
            }

            public void ExecuteNonQuery(string cmdText, IEnumerable<string> cmdParameters)
            {
            }

            public void WriteData(IEnumerable<ObjectTableDataHelper> insertObjectsData, string foDatabase)
            {
            }

            public void SetColumnsList(IEnumerable<string> columnsList)
            {
            }

            public DataTable GetTable(string commandText, string srvNameDbName)
            {
                return new DataTable();
            }
        }

        private sealed class StorageInfo : IFrameworkStorageInfo
        {
            public StorageInfo(DatabaseModel model, int serverVersion)
            {
                DevelopmentModel = model;
                ServerVersion = serverVersion;
                DatabaseVersion = serverVersion;
                Session = new CurrentSession("srv", "db1", true, null, null);
            }

            public string Aborted { get; private set; }

            public IDatabaseInfo Session { get; }

            public DatabaseModel DevelopmentModel { get; }

            public string TargetDatabase { get; set; } = "SCFramework";

            public int DatabaseId { get; set; }

            public int DatabaseVersion { get; }

            public int ServerVersion { get; }

            public bool IsAzure => false;

            public void AbortLinking()
            {
                Aborted = Environment.StackTrace;
                throw new InvalidOperationException("linking aborted");
            }
        }

        /// <summary>
        /// No framework object exists yet; every script the framework runs is kept.
        /// </summary>
        private sealed class RecordingContext : ISqlDataContext
        {
            public List<string> Executed { get; } = new List<string>();

            public string Version { get; set; } = "Microsoft SQL Server 2012 - 11.0.2100.60";

            public object ExecuteScalar(string cmdText)
            {
                return cmdText == "SELECT @@VERSION" ? (object)Version : -1;
            }

            public void ExecuteNonQuery(IEnumerable<string> scriptsToExecute, bool useTransaction)
            {
                Executed.AddRange(scriptsToExecute);
            }

            public void ExecuteNonQuery(string cmdText, IEnumerable<string> cmdParameters)
            {
                Executed.Add(cmdText);
            }

            public void WriteData(IEnumerable<ObjectTableDataHelper> insertObjectsData, string foDatabase)
            {
            }

            public void SetColumnsList(IEnumerable<string> columnsList)
            {
            }

            public DataTable GetTable(string commandText, string srvNameDbName)
            {
                return new DataTable();
            }
        }
    }
}
