using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;
using Xunit;

namespace Diff.Tests
{
    public class ServerComparerTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "sct_" + Guid.NewGuid().ToString("N"));

        public ServerComparerTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(m_dir, true); } catch { }
        }

        private static string B(string s)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        }

        // A server snapshot as the loader writes it: one element a line, values in Base64, children linked by ParentId.
        private Loader Server(string name, params string[] databases)
        {
            var lines = new List<string> { "<DatabaseCollection UniqId=\"2\" ParentId=\"1\" />" };
            int id = 10;
            foreach (string db in databases)
            {
                string[] parts = db.Split(':');
                lines.Add("<Database UniqId=\"" + id++ + "\" ParentId=\"2\" Name=\"" + B(parts[0]) + "\" Collation=\"" + B(parts[1]) + "\" RecoveryModel=\"" + B(parts[2]) + "\" />");
            }
            return Snap(name, lines.ToArray());
        }

        private Loader Snap(string name, params string[] elements)
        {
            var lines = new List<string> { "<?xml version=\"1.0\" encoding=\"utf-8\"?>", "<SnapRoot>",
                "<Loader UniqId=\"1\" ParentId=\"-1\" Name=\"" + B(name) + "\" Language=\"" + B("us_english") + "\" />" };
            lines.AddRange(elements);
            lines.Add("</SnapRoot>");
            string file = Path.Combine(m_dir, Guid.NewGuid().ToString("N") + ".snap");
            File.WriteAllLines(file, lines);
            return new Loader(file, SnapOptions.OptionsTemplateLazyLoad);
        }

        [Fact]
        public void MailValuesAndBrokerBindingsOnBothSidesAreComparedPropertyByProperty()
        {
            Loader Side(string value, string owner) => Snap("SRV",
                "<SqlMail UniqId=\"3\" ParentId=\"1\" />", "<ConfigurationValueCollection UniqId=\"4\" ParentId=\"3\" />",
                "<ConfigurationValue UniqId=\"5\" ParentId=\"4\" Name=\"" + B("AccountRetryAttempts") + "\" Value=\"" + B(value) + "\" Description=\"" + B("retries") + "\" />",
                "<DatabaseCollection UniqId=\"6\" ParentId=\"1\" />", "<Database UniqId=\"7\" ParentId=\"6\" Name=\"" + B("Sales") + "\" />",
                "<ServiceBroker UniqId=\"8\" ParentId=\"7\" />", "<RemoteServiceBindingCollection UniqId=\"9\" ParentId=\"8\" />",
                "<RemoteServiceBinding UniqId=\"10\" ParentId=\"9\" Name=\"" + B("ToHQ") + "\" Owner=\"" + B(owner) + "\" RemoteService=\"" + B("//hq/orders") + "\" CertificateUser=\"" + B("hq") + "\" />");

            var engine = new ServerComparerEngine(Side("1", "dbo"), Side("5", "sales_admin"));
            engine.Compare();

            ComparedObject value = engine.CompareResult.Single(r => r != null && r.Type == ObjectType.CONFIGURATIONVALUE);
            Assert.Equal(ComparisonResult.Different, value.Result);
            Assert.Equal(new[] { "Value" }, value.Differences.Select(d => d.Name).ToArray());
            ComparedObject binding = engine.CompareResult.Single(r => r != null && r.Type == ObjectType.REMOTESERVICEBINDING);
            Assert.Equal(ComparisonResult.Different, binding.Result);
            Assert.Equal(new[] { "Owner" }, binding.Differences.Select(d => d.Name).ToArray());
        }

        [Fact]
        public void TwoServersAreComparedDatabaseByDatabase()
        {
            Loader master = Server("SRV1", "Sales:Latin1_General_CI_AS:Full", "HR:Latin1_General_CI_AS:Simple", "Stock:Latin1_General_CI_AS:Simple");
            Loader target = Server("SRV2", "Sales:Latin1_General_CI_AS:Simple", "Payroll:Latin1_General_CI_AS:Full", "Stock:Latin1_General_CI_AS:Simple");

            var engine = new ServerComparerEngine(master, target);
            engine.Compare();

            var databases = engine.CompareResult.Where(r => r != null && r.Type == ObjectType.DATABASE).ToList();
            ComparedObject Db(string dbName) => databases.Single(r => ((Database)(r.MasterObject ?? r.TargetObject)).Name == dbName);

            Assert.Equal(ComparisonResult.Master, Db("HR").Result);
            Assert.Equal(ComparisonResult.Target, Db("Payroll").Result);
            Assert.Equal(ComparisonResult.Different, Db("Sales").Result);
            Assert.Contains(Db("Sales").Differences, d => d.Name == "RecoveryModel");
            Assert.Equal(ComparisonResult.Equal, Db("Stock").Result);

            var server = engine.CompareResult.Single(r => r != null && r.Type == ObjectType.SERVER);
            Assert.Equal(ComparisonResult.Different, server.Result);
        }
        [Fact]
        public void DatabaseNamesAreMatchedWithoutCaseOnlyWhenTheOptionSaysSo()
        {
            Loader master = Server("SRV1", "sales:Latin1_General_CI_AS:Full");
            Loader target = Server("SRV2", "SALES:Latin1_General_CI_AS:Full");

            var exact = new ServerComparerEngine(master, target);
            exact.Compare();
            Assert.Equal(new[] { ComparisonResult.Master, ComparisonResult.Target },
                exact.CompareResult.Where(r => r != null && r.Type == ObjectType.DATABASE).Select(r => r.Result).ToArray());

            var ignoringCase = new ServerComparerEngine(master, target);
            ignoringCase.Options.IgnoreTexCaseInName = true;
            ignoringCase.Compare();
            // matched as one pair; the names themselves still differ in case
            ComparedObject pair = ignoringCase.CompareResult.Single(r => r != null && r.Type == ObjectType.DATABASE);
            Assert.Same(master.Databases["sales"], pair.MasterObject);
            Assert.Same(target.Databases["SALES"], pair.TargetObject);
            Assert.Equal(new[] { "Name" }, pair.Differences.Select(d => d.Name).ToArray());
        }
        [Fact]
        public void DatabasesOfTheTargetAreReportedWhenTheMasterSnapshotHoldsNone()
        {
            Loader master = Snap("SRV1");
            Loader target = Server("SRV2", "Sales:Latin1_General_CI_AS:Full");

            var engine = new ServerComparerEngine(master, target);
            engine.Compare();

            ComparedObject database = engine.CompareResult.Single(r => r != null && r.Type == ObjectType.DATABASE);
            Assert.Equal(ComparisonResult.Target, database.Result);
            Assert.Equal("Sales", ((Database)database.TargetObject).Name);
        }
    }
}
