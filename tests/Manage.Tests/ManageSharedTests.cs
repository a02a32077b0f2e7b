using System;
using System.IO;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Alerts;
using SelsaRen.Manage.Shared.Classes;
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

        [Fact]
        public void AgentAlertStoreSavedEncryptedIsReadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "manage-alerts-" + Guid.NewGuid().ToString("N") + ".dat");
            var alerts = new[]
            {
                new Alert { Id = 1, Result = SelsaRen.Manage.Shared.Enums.JobResultEnum.Fail, Action = "Health check", ServerInstance = "srv1", JobId = 7, Message = "Login failed" },
                new Alert { Id = 2, Result = SelsaRen.Manage.Shared.Enums.JobResultEnum.Success, Action = "Discovery", ServerInstance = "srv2", Duration = TimeSpan.FromSeconds(12) }
            };

            GenericDataContractSerializer.SerializeEncrypted(alerts, path);
            Assert.DoesNotContain("Login failed", File.ReadAllText(path));
            var read = GenericDataContractSerializer.DeserializeEncrypted<Alert>(path);
            File.Delete(path);

            Assert.Equal(2, read.Count);
            Assert.Equal(SelsaRen.Manage.Shared.Enums.JobResultEnum.Fail, read[0].Result);
            Assert.Equal("Login failed", read[0].Message);
            Assert.Equal(7, read[0].JobId);
            Assert.Equal(TimeSpan.FromSeconds(12), read[1].Duration);
        }
    }
}
