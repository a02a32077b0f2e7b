// Gen B's options window (the general, local filter, global filter, script options and administration pages; a page
// may refuse to open; OK saves every page and the options file and marks the options changed, Cancel lets the pages
// undo).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.Models;
using SelsaRen.SourceControl.Presentation.Options.Utils;
using SelsaRen.SourceControl.Presentation.Options.ViewModels;
using SelsaRen.SourceControl.Presentation.Options.Views;

namespace SelsaRen.SourceControl.Presentation.Options
{
    public static class OptionsForm
    {
        public static void ShowForm(IWin32Window owner)
        {
            var pages = new List<KeyValuePair<string, Control>>
            {
                new KeyValuePair<string, Control>("General", new GeneralOptions()),
                new KeyValuePair<string, Control>("Local filter", new LocalSettings(new ObjectFilterViewModel())),
                new KeyValuePair<string, Control>("Global filter", new LocalSettings(new GlobalFilterViewModel())),
                new KeyValuePair<string, Control>("Script options", new ScriptOptions()),
                new KeyValuePair<string, Control>("Administration", new AdministrationsControl())
            };

            using (var form = new Form { Text = "Options", Size = new Size(820, 600), StartPosition = FormStartPosition.CenterParent })
            {
                var tabs = new TabControl { Dock = DockStyle.Fill };
                foreach (var page in pages)
                {
                    page.Value.Dock = DockStyle.Fill;
                    var tab = new TabPage(page.Key);
                    tab.Controls.Add(page.Value);
                    tabs.TabPages.Add(tab);
                }
                tabs.Selecting += (sender, e) =>
                {
                    if (e.TabPage != null && e.TabPage.Controls[0] is IValidateOnTabOpen page && !page.ValidateOnTabOpen())
                        e.Cancel = true;
                };

                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var defaults = new Button { Text = "Defaults", AutoSize = true };
                defaults.Click += (sender, e) => (tabs.SelectedTab?.Controls[0] as IOptions)?.LoadDefaults();
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                buttons.Controls.Add(defaults);
                form.Controls.Add(tabs);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                if (form.ShowDialog(owner) == DialogResult.OK)
                {
                    foreach (var page in pages)
                        (page.Value as IManualUpdateOptions)?.Save();
                    NewApplicationOptions.Instance.Save();
                    CurrentSessionHelper.Instance.OptionsChanged = true;
                    return;
                }

                foreach (var page in pages)
                    (page.Value as ICancelOptions)?.OnCancel();
            }
        }
    }
}
