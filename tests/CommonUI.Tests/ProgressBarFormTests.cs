using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class ProgressBarFormTests
    {
        private class Job : IProgressInfo2
        {
            private readonly bool m_fails;
            public Job(bool fails) { m_fails = fails; }
            public ProgressBarForm Form;
            public List<string> Done { get; } = new List<string>();
            public string[] InitializeSteps() { return new[] { "Copy files", "Register" }; }

            public void StartWork()
            {
                Form.StartStep("Copying");
                Form.SetStepProgress("file 1", 50);
                Done.Add("Copy files");
                Form.FinishStep();
                if (m_fails)
                {
                    Form.ReportError("Could not register", "Access denied");
                    return;
                }
                Form.StartStep("Registering");
                Done.Add("Register");
                Form.FinishStep();
            }

            public void CancelWork() { }
        }

        [Fact]
        public void Steps_RunInOrder_AndTheFormClosesWithOkAfterTheLast()
        {
            var job = new Job(false);
            using (job.Form = new ProgressBarForm("Installing", job))
            {
                Assert.Equal(DialogResult.OK, job.Form.ShowDialog());
            }
            Assert.Equal(new[] { "Copy files", "Register" }, job.Done);
        }

        [Fact]
        public void AReportedError_IsShownOnTheForm_UntilTheUserClosesIt()
        {
            var job = new Job(true);
            AxProgressBarError shown = null;
            UiDriver.WhenFormOpens<ProgressBarForm>(form =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    shown = UiDriver.FindAll<AxProgressBarError>(form).FirstOrDefault();
                    if (shown == null)
                        return;
                    timer.Stop();
                    UiDriver.Find<Button>(form, b => b.Text == "Close").PerformClick();
                };
                timer.Start();
            });
            using (job.Form = new ProgressBarForm("Installing", job))
            {
                Assert.Equal(DialogResult.Cancel, job.Form.ShowDialog());
            }
            Assert.Equal(new[] { "Copy files" }, job.Done);
            Assert.Equal("Could not register", shown.ErrorHeader);
            Assert.Equal("Access denied", shown.ErrorMessage);
        }
    }
}
