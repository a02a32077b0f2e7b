using System.Reflection;
using DevExpress.XtraEditors;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder;
using Xunit;

namespace SourceControl.Tests
{
    public class OwnersOptionsTests
    {
        [Fact]
        public void StoredIncludeOwnersIsSelectedOnLoadAndSavedAgain()
        {
            var owners = new OptionsStructureSynchronizationOwners { ManageOwners = true, OwnersIncludingType = IncludingOwners.ExcludeIfDifferentFromDbo };
            using (var control = new AxStructSyncOwnersOptions(owners))
            {
                control.LoadOptions(false);
                owners.OwnersIncludingType = IncludingOwners.Include;
                control.LoadOptions(false);
                var includeGroup = (RadioGroup)typeof(AxStructSyncOwnersOptions).GetField("radioGroup1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                Assert.Equal(1, includeGroup.SelectedIndex);

                control.SaveOptions();
            }

            Assert.Equal(IncludingOwners.Include, owners.OwnersIncludingType);
        }
    }
}
