using System;
using System.IO;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes.Helpers;
using Xunit;

namespace Manage.Tests
{
    public class ManageSharedTests
    {
        [Fact]
        public void OptionsSavedAreReadBack()
        {
            string dataHome = Path.Combine(Path.GetTempPath(), "manage-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);

            var options = new ManageOptions();
            options.Load();
            Assert.Contains("Production", options.Folders);

            options.EmailAddress = "dba@example.com";
            options.Port = 2525;
            options.Folders.Add("Staging");
            options.Save();

            var read = new ManageOptions();
            read.Load();
            Assert.Equal("dba@example.com", read.EmailAddress);
            Assert.Equal(2525, read.Port);
            Assert.Contains("Staging", read.Folders);
            Assert.Equal(OutputFormatEnum.Docx, read.DocumentationOutput.cmbFileFormat);
        }

        [Fact]
        public void JobParametersHandedToTheJobToolAreReadBack()
        {
            var parameter = new ManageToJobParameters(true, "Data Source=srv1;Integrated Security=True", new System.Collections.Generic.List<string> { "Nightly" }, Jobs.edit);

            string serialized = ManageToJobSerialize.SerializeObject(parameter);
            var read = ManageToJobSerialize.DeserializeObject<ManageToJobParameters>(serialized);

            Assert.DoesNotContain("xmlns:xsi", serialized);
            Assert.True(read.IsUI);
            Assert.Equal(parameter.ConnectionString, read.ConnectionString);
            Assert.Equal(new[] { "Nightly" }, read.JobName);
            Assert.Equal(Jobs.edit, read.Job);
        }
    }
}
