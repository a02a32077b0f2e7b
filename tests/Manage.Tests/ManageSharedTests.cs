using System;
using System.IO;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Alerts;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.Shared.Info.Utils;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Common.Discovery.Enums;
using System.Collections.Generic;
using System.Linq;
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

        [Fact]
        public void AlertRowsAndActivitiesNameTheirResultAndAction()
        {
            var alert = new Alert { Result = JobResultEnum.Fail, Action = "Health check", ServerInstance = "srv1", Time = new DateTime(2026, 1, 2), Message = "Login failed\r\nfor sa" };
            Assert.StartsWith("Fail,,Health check,srv1,", alert.ToCsv());
            Assert.EndsWith(",Login failed for sa", alert.ToCsv());

            Assert.Equal("Server discovery : 3", new SelsaRen.Manage.Shared.Activities.Activity { Action = SelsaRen.Manage.Shared.Activities.ActionType.ServerDiscovery, Id = 3 }.ToString());
            Assert.Equal("Health check : 4", new SelsaRen.Manage.Shared.Activities.Activity { Action = SelsaRen.Manage.Shared.Activities.ActionType.HealthCheck, Id = 4 }.ToString());
        }

        [Fact]
        public void ScheduledJobsStoredAsTheRepositoryKeepsThemAreReadBackWithTheirCommand()
        {
            var job = new JobInfo(12, enabled: false)
            {
                Command = new DocumentCommand
                {
                    ScheduleName = "weekly docs",
                    OutputFolder = "/tmp/docs",
                    FileName = "%Server%_%Date%",
                    FileFormatIndex = 3,
                    DocumentationFilters = new DocumentationFilters { Database = true, SqlServerEngineLogin = true },
                    Servers = new List<SqlServerInfo> { new SqlServerInfo { IsSnapshot = true, SnapshotName = "prod-monday" } }
                },
                Notification = new NotificationInfo()
            };

            byte[] stored = EncryptedSerializer<JobInfo>.ToEncryptedByteArray(job);
            JobInfo read = EncryptedSerializer<JobInfo>.FromEncryptedByteArray(stored);

            Assert.Equal(12, read.Id);
            Assert.False(read.Enabled);
            var command = Assert.IsType<DocumentCommand>(read.Command);
            Assert.Equal(3, command.FileFormatIndex);
            Assert.Equal(new[] { "Database", "SqlServerEngineLogin" }, command.DocumentationFilters.GetFiltersList());
            Assert.Equal("prod-monday", command.Servers.Single().SnapshotName);
        }

        [Fact]
        public void JobSummaryRowsFollowTheCommandAndTheNotifiedEvents()
        {
            var discovery = new JobInfo(5)
            {
                Command = new DiscoveryCommand { ScheduleName = "scan", SQLScanEnabled = true, SSRSScanEnabled = true, IpScanEnabled = true, IpRangeFrom = "host-a", IpRangeTo = "host-b", WmiScanEnabled = true },
                Schedule = new OneTimeSchedule(new DateTime(2026, 1, 2, 3, 4, 5)),
                Notification = new NotificationInfo(new List<NotifyEvents> { NotifyEvents.Failure, NotifyEvents.Dependent2 }, 0,
                    new List<EmailAddress> { new EmailAddress { Email = "dba@example.com", Checker = true }, new EmailAddress { Email = "off@example.com" } })
            };

            var rows = JobInfo.ExtractProperties(discovery).ToDictionary(p => p.Name, p => p.Value);

            Assert.Equal("scan", rows["Schedule name"]);
            Assert.StartsWith("SQL Server" + Environment.NewLine + "Reporting Servic", rows["Scan types"]);
            Assert.Equal("host-a", rows["    From:"]);
            Assert.False(rows.ContainsKey("Domain scan"));
            Assert.StartsWith("Windows Management Instrumentati", rows["Scan methods"]);
            // the notified events by their meaning for a discovery job ("Dependent2": new servers found)
            string[] events = rows["Notification event"].Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("Failure", events[0]);
            Assert.StartsWith("New server(s) fou", events[1]);
            Assert.StartsWith("dba@example.co", rows["Send mail to"]);
            Assert.DoesNotContain("off@example.com", rows["Send mail to"]);

            var documentation = new JobInfo(6)
            {
                Command = new DocumentCommand
                {
                    ScheduleName = "docs",
                    DocumentationFilters = new DocumentationFilters { Information = true, Audit = true },
                    Servers = new List<SqlServerInfo>
                    {
                        new SqlServerInfo { IsSnapshot = true, SnapshotName = "prod-monday" },
                        new SqlServerInfo(new SqlInstanceAddressInfo("db01", "SQL1"))
                    }
                },
                Schedule = new OneTimeSchedule(new DateTime(2026, 1, 2)),
                Notification = new NotificationInfo(new List<NotifyEvents>(), 0, new List<EmailAddress>())
            };

            rows = JobInfo.ExtractProperties(documentation).ToDictionary(p => p.Name, p => p.Value);

            // without an explicit filter list the sections come from DocumentationFilters
            Assert.StartsWith("Information" + Environment.NewLine + "Aud", rows["Filters"]);
            Assert.StartsWith(@"db01\SQL", rows["    Server(s)"]);
            Assert.StartsWith("prod-mond", rows["    Snapshot(s)"]);
        }

        [Fact]
        public void JobSummaryOfADocumentationJobWithNoFiltersHasAnEmptyFiltersRow()
        {
            var documentation = new JobInfo(8)
            {
                Command = new DocumentCommand { ScheduleName = "docs", Filters = new List<string>(), Servers = new List<SqlServerInfo>() },
                Schedule = new OneTimeSchedule(new DateTime(2026, 1, 2)),
                Notification = new NotificationInfo(new List<NotifyEvents>(), 0, new List<EmailAddress>())
            };

            var rows = JobInfo.ExtractProperties(documentation).ToDictionary(p => p.Name, p => p.Value);

            Assert.Equal("", rows["Filters"]);
        }

        [Fact]
        public void SqlConnectionStringOfAServerFollowsItsPortInstanceAndLogin()
        {
            var named = new ServerInstance { Server = "localhost", Instance = "SQL1", Port = 1433, Authentication = AuthenticationType.CustomCredential, Login = "auditor", Password = "pw", ConnectionTimeout = 7 };
            var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(ConnectionHelper.GetSqlConnectionString(named));
            Assert.Equal(@"localhost\SQL1,1433", builder.DataSource);
            Assert.Equal("master", builder.InitialCatalog);
            Assert.False(builder.IntegratedSecurity);
            Assert.Equal("auditor", builder.UserID);
            Assert.Equal(7, builder.ConnectTimeout);

            // a name that does not resolve gives way to the address kept beside it
            var unresolved = new ServerInstance { Server = "no-such-host.invalid", IP = "localhost", Authentication = AuthenticationType.Windows };
            builder = new System.Data.SqlClient.SqlConnectionStringBuilder(ConnectionHelper.GetSqlConnectionString(unresolved));
            Assert.Equal("localhost", builder.DataSource);
            Assert.True(builder.IntegratedSecurity);

            // a server of no known type is refused, and reported with an unknown status
            var error = Assert.Throws<ServerInstanceException>(() => ConnectionHelper.Connect(new ServerInstance { Type = InstanceType.Undefined }));
            Assert.Equal(ServerStatus.Unknown, ServerInstanceHelper.GetServerStatus(error));
        }

        [Fact]
        public void JobForADefaultInstanceConnectsToTheMachineAlone()
        {
            // as the add-server form stores a plain server name: no instance part
            var info = new SqlConnectionInfo(new SqlInstanceAddressInfo("127.0.0.1"), "master", new SqlConnectionParams(SqlServerAuthenticationEnum.Windows, new LoginInfo()));
            var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(DatabaseConnection.GetConnectionString(info));
            Assert.Equal("127.0.0.1", builder.DataSource);
        }
    }
}
