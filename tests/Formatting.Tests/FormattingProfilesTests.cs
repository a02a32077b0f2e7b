using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using Xunit;

namespace Formatting.Tests
{
    public class FormattingProfilesTests
    {
        [Fact]
        public void ProfileText_KeepsADottedNameAndAListOption()
        {
            var profile = new FormattingOptions();
            profile.Clear();
            profile.Name = "Team v1.2";
            bool formatColumns = !profile.ListOptions[ListType.Columns].FormatList;
            profile.ListOptions[ListType.Columns].FormatList = formatColumns;

            var loaded = FormattingOptions.FromCSharpCode(profile.GetCSharpCode());

            Assert.Equal("Team v1.2", loaded.Name);
            Assert.Equal(formatColumns, loaded.ListOptions[ListType.Columns].FormatList);
        }

        [Fact]
        public void OldDefaultProfile_IsRenamedToTheBuiltInDefault()
        {
            var profiles = new FormattingOptionsCollection();
            profiles.Add(new FormattingOptions { Name = "SelsaRen default" });

            profiles.AddAdditionalProfilesIfNotExcists();

            Assert.Contains(profiles, p => p.Name == "SelsaRen");
        }
    }
}
