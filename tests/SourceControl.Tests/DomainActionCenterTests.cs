using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using Xunit;

namespace SourceControl.Tests
{
    public sealed class DomainActionCenterTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scaction-" + Guid.NewGuid().ToString("N"));

        public DomainActionCenterTests()
        {
            Directory.CreateDirectory(m_root);
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        [Fact]
        public void EachChangeKindGetsItsRecommendedAction()
        {
            Assert.Equal(ActionType.CommitToSourceControl, FileHandler.GetActionType(ChangeType.AddedInDatabase));
            Assert.Equal(ActionType.CommitToSourceControl, FileHandler.GetActionType(ChangeType.ChangedInDatabase));
            Assert.Equal(ActionType.CommitToSourceControl, FileHandler.GetActionType(ChangeType.OutOfSyncDependency));
            Assert.Equal(ActionType.CommitToDatabase, FileHandler.GetActionType(ChangeType.AddedOnRepository));
            Assert.Equal(ActionType.CommitToDatabase, FileHandler.GetActionType(ChangeType.ChangedOnRepository));
            Assert.Equal(ActionType.CommitToDatabase, FileHandler.GetActionType(ChangeType.DifferentFile));
            Assert.Equal(ActionType.PendingResolution, FileHandler.GetActionType(ChangeType.StaticScriptConflict));
            Assert.Equal(ActionType.CommitBoth, FileHandler.GetActionType(ChangeType.UpdatableSourceControlConflict));
        }

        [Fact]
        public void AnObjectReportedByBothComparisonsIsMergedIntoOneRow()
        {
            var staleLocal = Path.Combine(m_root, "dbo.V.sql");
            File.WriteAllText(staleLocal, "CREATE VIEW dbo.V AS SELECT 1");
            var list = new List<ActionCenterObject>
            {
                Row(SqlObjClass.Table, "A", ChangeType.ChangedInDatabase, "repo1"),
                Row(SqlObjClass.Table, "A", ChangeType.DifferentFile, "repo2"),
                Row(SqlObjClass.View, "V", ChangeType.ChangedOnRepository, "repo3", staleLocal),
                Row(SqlObjClass.View, "V", ChangeType.AddedInDatabase, "repo4"),
                Row(SqlObjClass.Procedure, "P", ChangeType.AddedInDatabase, "repo5")
            };

            var merged = FileHandler.MergeDuplicatedObjects(list);

            Assert.Equal(2, merged.Count);
            Assert.Equal(ChangeType.Conflict, merged[0].ChangeType);
            Assert.Equal(ActionType.PendingResolution, merged[0].ActionType);
            Assert.Equal("repo2", merged[0].RemoteScriptPath);
            Assert.Equal("P", merged[1].Name);
            Assert.Equal(ChangeType.AddedInDatabase, merged[1].ChangeType);
            Assert.False(File.Exists(staleLocal));
        }

        /// <summary>
        /// A resolved script is written with IOHelper.CreateFile; the Action Center reads scripts back as UTF-8.
        /// </summary>
        [Fact]
        public void AResolvedScriptIsReadBackAsItWasWritten()
        {
            var path = Path.Combine(m_root, "dbo.Customers.sql");
            const string script = "INSERT INTO dbo.Customers (Name) VALUES (N'M\u00fcller \u20ac')";

            IOHelper.CreateFile(path, script);

            Assert.Equal(script, IO.ReadFile(path));
        }

        private static ActionCenterObject Row(SqlObjClass type, string name, ChangeType change, string remote, string local = null)
        {
            return new ActionCenterObject
            {
                Type = type,
                Schema = "dbo",
                Name = name,
                ChangeType = change,
                ActionType = FileHandler.GetActionType(change),
                RemoteScriptPath = remote,
                LocalScriptPath = local
            };
        }
    }
}
