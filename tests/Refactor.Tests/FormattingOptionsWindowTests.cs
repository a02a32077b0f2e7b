using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using SelsaRen.Common.UI;
using SelsaRen.Refactor.Forms.Options;
using SelsaRen.Refactor.Properties;
using Search.Tests;
using Xunit;

namespace Refactor.Tests
{
    /// <summary>The formatting options window, opened by the older add-ins' Options command as the host runs it.</summary>
    public class FormattingOptionsWindowTests
    {
        [Serializable]
        private sealed class Seen
        {
            public string[] Pages;
            public string[] Profiles;
            public string SelectedProfile;
            public string GeneralPreview, JoinsPreview;
            public bool Waited;
            public readonly List<string> OtherWindows = new List<string>();
        }

        [Fact]
        public void OlderSsmsAddinsOptionsCommandOpensTheWindowWithItsPagesAndProfiles()
        {
            AssertShown(AddinDomain.Run(() => Open(new SelsaRen.Refactor.Ssms.SsmsCommandTarget())));
        }

        [Fact]
        public void OlderVisualStudioAddinsOptionsCommandOpensTheWindowWithItsPagesAndProfiles()
        {
            AssertShown(AddinDomain.Run(() => Open(new SelsaRen.Refactor.Msvs.MsvsCommandTarget())));
        }

        private static void AssertShown(Seen seen)
        {
            Assert.Empty(seen.OtherWindows);
            Assert.False(seen.Waited, "the window waited for Init() in its Shown handler");
            Assert.Contains("tabGeneral", seen.Pages);
            Assert.Contains("tabStatements", seen.Pages);
            Assert.Contains("SelsaRen", seen.Profiles);
            Assert.Equal("SelsaRen", seen.SelectedProfile);
            // each page previews its own T-SQL example (shown unformatted: the grammar tables are missing)
            Assert.Equal(FormattingTooltips.EXAMPLES_GENERAL, seen.GeneralPreview);
            Assert.Equal(FormattingTooltips.EXAMPLES_JOINS, seen.JoinsPreview);
            Assert.Contains("SELECT ", seen.GeneralPreview);
            Assert.Contains(" INNER JOIN ", seen.JoinsPreview);
        }

        /// <summary>
        /// Connects the add-in to a host with no document open, runs its Options command and, once the window is shown,
        /// reads its pages and profiles and closes it with Cancel; any other window that opens (an error box) is noted
        /// and closed.
        /// </summary>
        private static Seen Open(object target)
        {
            ErrorHandlingSupport.AllowTerminateApplication = false;
            var seen = new Seen();
            var dte = FakeHost.Of<DTE2>(h => h.Set("get_ActiveDocument", null));
            var addIn = FakeHost.Of<AddIn>(h => h.Set("get_ProgID", "SelsaRen.Refactor.Connect"));
            Array custom = null;
            ((IDTExtensibility2)target).OnConnection(dte, ext_ConnectMode.ext_cm_CommandLine, addIn, ref custom);
            // a window that waits in its Shown handler blocks this thread: after a minute it is let go, and the test fails
            using (new System.Threading.Timer(state =>
            {
                foreach (var window in Application.OpenForms.OfType<FormattingOptionsSecond>().Where(w => !w.Initialized).ToList())
                {
                    seen.Waited = true;
                    window.Initialized = true;
                }
            }, null, 60000, System.Threading.Timeout.Infinite))
            using (var closer = new Timer { Interval = 100 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    {
                        var window = open as FormattingOptionsSecond;
                        if (window == null)
                        {
                            var message = open.Controls.Find("lblMessage", true).FirstOrDefault();
                            seen.OtherWindows.Add(open.Text + ": " + (message != null ? message.Text : open.GetType().Name));
                            open.Close();
                            continue;
                        }
                        var tabs = (TabControl)window.Controls.Find("tabsFormattingOptions", true).Single();
                        if (!tabs.Visible)
                            continue;
                        var profiles = (ComboBox)window.Controls.Find("cmbTemplates", true).Single();
                        seen.Pages = tabs.TabPages.Cast<TabPage>().Select(p => p.Name).ToArray();
                        seen.Profiles = profiles.Items.Cast<object>().Select(profiles.GetItemText).ToArray();
                        seen.SelectedProfile = profiles.Text;
                        var preview = (SelsaRen.Common.MergeDiff.UI.DifferenceViewerUI)window.Controls.Find("edtExample", true).Single();
                        seen.GeneralPreview = preview.CurrentText;
                        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(window.Controls.Find("btnJoins", true).Single(), new object[] { EventArgs.Empty });
                        seen.JoinsPreview = preview.CurrentText;
                        window.DialogResult = DialogResult.Cancel;
                    }
                };
                closer.Start();
                object variantIn = null, variantOut = null;
                bool handled = false;
                ((IDTCommandTarget)target).Exec(addIn.ProgID + ".Options", vsCommandExecOption.vsCommandExecOptionDoDefault, ref variantIn, ref variantOut, ref handled);
                Assert.True(handled);
            }
            return seen;
        }
    }
}
