using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class ProgressFormTests
    {
        private class Job : IProgressInfo
        {
            private readonly bool m_succeeds;
            public Job(bool succeeds) { m_succeeds = succeeds; }
            public List<string> StepsDone { get; } = new List<string>();
            public IProgressUpdate ProgressUpdate { get; set; }
            public List<string> InitializeSteps() { return new List<string> { "Reading", "Writing" }; }

            public bool StartWork()
            {
                ProgressUpdate.StartStep(10);
                for (int i = 0; i < 10; i++)
                    ProgressUpdate.SetProgress(i + 1);
                StepsDone.Add("Reading");
                ProgressUpdate.StartStep();
                StepsDone.Add("Writing");
                return m_succeeds;
            }

            public void CancelWork() { }
        }

        [Fact]
        public void ShowProgress_RunsTheJobStepByStep_AndClosesWithItsOutcome()
        {
            var done = new Job(true);
            bool? finished = null;
            DialogResult ok = ProgressForm.ShowProgress(null, done, true, success => finished = success);
            Assert.Equal(DialogResult.OK, ok);
            Assert.Equal(new[] { "Reading", "Writing" }, done.StepsDone);
            Assert.True(finished);

            DialogResult failed = ProgressForm.ShowProgress(null, new Job(false));
            Assert.Equal(DialogResult.Cancel, failed);
        }

        private class StoppableJob : IProgressInfo
        {
            private readonly System.Threading.ManualResetEventSlim m_cancelled = new System.Threading.ManualResetEventSlim();
            public IProgressUpdate ProgressUpdate { get; set; }
            public List<string> InitializeSteps() { return new List<string> { "Copying" }; }

            public bool StartWork()
            {
                ProgressUpdate.StartStep();
                // Stops at the cancel and reports the part it did as done.
                return m_cancelled.Wait(10000);
            }

            public void CancelWork() { m_cancelled.Set(); }
        }

        [Fact]
        public void ShowProgress_ClosesAsCancelled_WhenTheUserStopsTheJob()
        {
            bool? finished = null;
            UiDriver.WhenFormOpens<ProgressForm>(form => UiDriver.Find<Button>(form, b => b.Name == "btnStop").PerformClick());
            DialogResult stopped = ProgressForm.ShowProgress(null, new StoppableJob(), true, success => finished = success);
            Assert.Equal(DialogResult.Cancel, stopped);
            Assert.False(finished);
        }
    }
}
