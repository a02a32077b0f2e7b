using SelsaRen.Trigger.Core;
using Xunit;

namespace Trigger.Tests
{
    public class TemplateScriptTests
    {
        // TRG-3: an audit template becomes the VBScript that prints the trigger script.
        [Fact]
        public void ProcessScript_TurnsTemplateIntoPrintStatements()
        {
            string template = "CREATE TRIGGER \"trg_audit\" ON dbo.T\n{% For Each f In Fields %}\nINSERT {% Audit.Print f %}\n{% Next %}";
            string script = null;

            int result = ScriptHelper.ProcessScript(template, ref script);

            Assert.Equal((int)TemplateError.TempalteErrorNoError, result);
            Assert.StartsWith("Audit.Print \"\" & \"CREATE TRIGGER \" & Chr(34) & \"trg_audit\" & Chr(34) & \" ON dbo.T\" & vbCrLf", script);
            Assert.Contains("\n For Each f In Fields \n", script);
            Assert.Contains("Audit.Print \"\" & \"INSERT \"\n Audit.Print f \n", script);
            Assert.EndsWith("\n Next \nAudit.Print \"\" & vbCrLf\n", script);
        }

        [Fact]
        public void IsStructureClosed_RejectsUnclosedAndNestedTags()
        {
            ScriptHelper.IsStructureClosed("a {% x %} b {% y %}", "{%", "%}");
            Assert.Throws<TemplateParseException>(() => ScriptHelper.IsStructureClosed("a {% x b", "{%", "%}"));
            Assert.Throws<TemplateParseException>(() => ScriptHelper.IsStructureClosed("{% a {% b %} %}", "{%", "%}"));
            Assert.Throws<TemplateParseException>(() => ScriptHelper.IsStructureClosed("a %} b", "{%", "%}"));
        }
    }
}
