using System.Collections.Generic;
using SelsaRen.Trigger.Core;
using Xunit;

namespace Trigger.Tests
{
    public class ScriptsTests
    {
        // With no server connected, a purge script ends in the connection error, not in "completed".
        [Fact]
        public void PurgeWithNoServerReportsItsConnectionError()
        {
            bool factError;
            var results = new List<string>(Scripts.ProcessScript("EXEC [dbo].[AUDIT_prc_Purge_AUDIT_LOG] 0, 30, 2, NULL", "Purge", false, out factError, false));

            Assert.True(factError);
            Assert.Contains("Script operation completed with errors.", results);
            Assert.DoesNotContain("Script operation completed.", results);
        }

        // The DDL auditing flag runs the template's DDL auditing section (it was passed and never read).
        [Fact]
        public void AddScriptsRunsTheDdlAuditingSectionWhenAsked()
        {
            bool factError;
            var results = new List<string>(new TriggerSQLArch().AddScripts(false, false, false, false, false, false, false, false, false, true, out factError));

            Assert.Contains("Running script Creating the DDL auditing trigger", results);
            Assert.True(factError);
        }
    }
}
