using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Controls;
using Xunit;

namespace SourceControl.Tests
{
    public class ConflictResolveTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// One object changed on both sides: the conflict page shows its two versions, the user picks how to
        /// resolve it and finishes the merge, which hands the resolved object on.
        /// </summary>
        [Theory]
        [InlineData(1, DedicatedModelConflictActionType.TakeSource, null)]
        [InlineData(2, DedicatedModelConflictActionType.Merged, "CREATE TABLE dbo.Orders (a int, b int)")]
        public void ConflictBetweenTwoVersionsOfAnObjectIsResolved(int solution, DedicatedModelConflictActionType expected, string resolvedScript)
        {
            using (var form = new Form())
            using (var page = new ConflictResolve { DefaultTool = "Built-in", ShowDiffAs = "Blocks", Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                var orders = new ResolveConflictObject("db1", "Orders", "dbo", SqlObjClass.Table, DedicatedModelConflictActionType.Conflict);
                List<ResolveConflictObject> merged = null;
                page.CommitMerge += conflicts => merged = conflicts;

                page.FillConflictPageDataSource(new List<ResolveConflictObject> { orders });
                var grid = Field<DevExpress.XtraGrid.Views.Grid.GridView>(page, "gridViewDifferences");
                grid.FocusedRowHandle = -1;
                grid.FocusedRowHandle = 0;
                page.SetTextToCompare("CREATE TABLE dbo.Orders (a int)", "CREATE TABLE dbo.Orders (a int, b int)", SqlObjClass.Table);
                Field<ComboBoxEdit>(page, "cmbConflict").SelectedIndex = solution;
                Field<SimpleButton>(page, "btnResolve").PerformClick();
                Field<SimpleButton>(page, "btnFinishMerge").PerformClick();

                Assert.NotNull(merged);
                Assert.Equal(expected, Assert.Single(merged).Status);
                Assert.Equal(resolvedScript == null ? null : resolvedScript + System.Environment.NewLine, orders.ResolveScript);
            }
        }
    }
}
