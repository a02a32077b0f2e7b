using System;
using System.IO;
using System.Xml;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Trigger.Core;
using Xunit;

namespace Trigger.Tests
{
    public class ProjectAndTemplateTests
    {
        public ProjectAndTemplateTests()
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.Trigger);
        }

        // TRG-1: a project is saved with its connection (the password encrypted) and opened again.
        [Fact]
        public void Project_SavedAndLoadedBack_KeepsConnectionWithEncryptedPassword()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".axap");
            try
            {
                var project = new TriggerProject(new CurrentSession("srv1", "Sales", false, "auditor", "Secret#1", true));
                project.ArhitectureFile = "arch.xml";
                project.Save(file);

                var doc = new XmlDocument();
                doc.Load(file);
                var session = new XmlDocument();
                session.LoadXml(doc.SelectSingleNode("/TriggerProject/Session/AsXml").InnerText);
                string savedPassword = session.DocumentElement.GetAttribute("Password");
                Assert.NotEqual("", savedPassword);
                Assert.NotEqual("Secret#1", savedPassword);

                var loaded = new TriggerProject(file);
                Assert.Equal("srv1", loaded.Session.ServerName);
                Assert.Equal("Sales", loaded.Session.DatabaseName);
                Assert.Equal("auditor", loaded.Session.Login);
                Assert.Equal("Secret#1", loaded.Session.Password);
                Assert.Equal("arch.xml", loaded.ArhitectureFile);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // TRG-2: the standard template (embedded) is loaded and turned into the VBScript that prints the triggers;
        // running it needs the Windows script control: ProcessTemplate stops where it creates it.
        [Fact]
        public void StandardTemplate_LoadsAndBecomesTriggerScriptCode()
        {
            var template = new AATemplate();
            Assert.True(template.IsLoaded);
            Assert.Equal("Standard", template.HeaderName);
            Assert.Contains("AUDIT_LOG_TRANSACTIONS", template.ScriptDDLText);

            string script = null;
            Assert.Equal((int)TemplateError.TempalteErrorNoError, ScriptHelper.ProcessScript(template.TemplateText, ref script));
            script = ScriptHelper.WrapCodeForExec(script);

            Assert.StartsWith("Function ReturnThis()", script);
            Assert.Contains(" For i = 0 To Audit.Database.Tables.Count - 1 ", script);
            Assert.Contains(" For j = 0 To t.Fields.Count - 1 ", script);
            Assert.Contains("Audit.Print \"\" & \"CREATE TRIGGER [\"\n Audit.Print t.Owner \n", script);
            Assert.Contains("-- <TAG>SQLAUDIT GENERATED - DO NOT REMOVE</TAG>", script);
            Assert.EndsWith("End Function", script);

            // the template saved is the one opened; the script control's interop library is looked up beside the
            // program (a test host has none)
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                template.Save(file);
                string result;
                var stop = Record.Exception(() => ScriptHelper.ProcessTemplate(out result));
                Assert.Contains("GetScriptControlInstance", stop.StackTrace);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
