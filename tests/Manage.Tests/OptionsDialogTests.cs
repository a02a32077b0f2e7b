using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Info.Utils;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Forms;
using Xunit;

namespace Manage.Tests
{
    public class OptionsDialogTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        [Fact]
        public void OptionsChosenInTheOptionsDialogAreSavedAndReadBack()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "manage-tests-" + Guid.NewGuid().ToString("N")));
            ManageOptions.Instance.Load();

            using (var form = new OptionsForm())
            {
                form.Show();
                var general = Field<object>(form, "generalOptionsControl");
                Field<CheckEdit>(general, "ceAuthor").Checked = true;
                Field<TextEdit>(general, "txtAuthor").Text = "Dana Admin";
                Field<TextEdit>(Field<object>(form, "healthOptionsControl1"), "txtImpactScoreFailure").Text = "42";

                Field<SimpleButton>(form, "btnOk").PerformClick();
                Assert.Equal(System.Windows.Forms.DialogResult.OK, form.DialogResult);
            }

            var read = new ManageOptions();
            read.Load();
            Assert.True(read.GeneralSettings.chAuthor);
            Assert.Equal("Dana Admin", read.GeneralSettings.txtAuthor);
            Assert.Equal(42, read.HealthSettingsViewModel.ImpactScore);
            Assert.Equal(CustomTextPosition.Header, read.DocumentationOutput.cmbCustomText);
        }

        [Fact]
        public void DocumentationFiltersSavedAreReadBackNodeByNode()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "manage-tests-" + Guid.NewGuid().ToString("N")));
            ManageOptions.Instance.Load();

            using (var saved = new DocumentationFiltersControl())
            {
                foreach (TreeListNode node in saved.treeList.GetNodeList())
                    node.Checked = (node.Tag as string) == "Information" || (node.Tag as string) == "SqlAgent";
                saved.SaveSettings();
            }

            using (var loaded = new DocumentationFiltersControl())
            {
                loaded.LoadDocumentationFiltersSettings();
                DocumentationFilters filters = loaded.GetCheckedFilters();
                Assert.True(filters.Information);
                Assert.True(filters.SqlAgent);
                Assert.False(filters.UserOptions);
                Assert.False(filters.Database);
            }
        }

        [Fact]
        public void SaveMyDefaultsKeepsTheHealthChoicesAndTheUpdateCheck()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "manage-tests-" + Guid.NewGuid().ToString("N")));
            ManageOptions.Instance.Load();

            using (var form = new OptionsForm())
            {
                form.Show();
                var health = Field<object>(form, "healthOptionsControl1");
                Field<TextEdit>(health, "txtImpactScoreFailure").Text = "3";
                Field<CheckEdit>(health, "ceViolations").Checked = true;
                Field<TextEdit>(health, "txtViolationsAbort").Text = "7";
                Field<CheckEdit>(health, "cePromptForReason").Checked = true;

                Field<SimpleButton>(form, "btnSaveMyDefaults").PerformClick();
            }

            Assert.Equal(7, ManageOptions.Instance.MyHealthSettingViewModel.IsViolationsValue);
            Assert.True(ManageOptions.Instance.MyHealthSettingViewModel.PromptForReason);
            Assert.NotEqual(7, ManageOptions.Instance.HealthSettingsViewModel.IsViolationsValue);
            Assert.True(ManageOptions.Instance.MyGeneralSettings.CheckForUpdatesAtStartup);
        }

        // A saved stylesheet style and its path are confirmed with OK as loaded, without picking the file again.
        [Fact]
        public void SavedStylesheetIsConfirmedWithoutPickingItAgain()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "manage-tests-" + Guid.NewGuid().ToString("N")));
            ManageOptions.Instance.Load();
            ManageOptions.Instance.DocumentationOutput.StyleType = StyleOptionType.CustomStyle;
            ManageOptions.Instance.DocumentationOutput.CustomStylePath = "/srv/styles/house.css";
            string shown = null;

            using (var closer = new Timer { Interval = 100 })
            using (var form = new OptionsForm())
            {
                closer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<XtraMessageBox.MessageBoxForm>().Where(f => f.Visible).ToList())
                    {
                        shown = box.MessageLabel.Text;
                        box.Close();
                    }
                };
                closer.Start();
                form.Show();
                Field<TextEdit>(Field<object>(form, "healthOptionsControl1"), "txtImpactScoreFailure").Text = "42";
                Field<SimpleButton>(form, "btnOk").PerformClick();

                Assert.Null(shown);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("/srv/styles/house.css", ManageOptions.Instance.DocumentationOutput.CustomStylePath);
        }
    }
}
