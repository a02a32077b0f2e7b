using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Controls.Options;

namespace SelsaRen.Audit.UI.Shared.Forms
{
    /// <summary>
    /// The application options dialog, opened by the main form, reports form and alert wizard: hosts the
    /// Options pages. Opened whole it saves every page; opened on one page it saves that page. Save stores and
    /// closes, Defaults resets the pages that have defaults, Cancel closes.
    /// </summary>
    public class OptionsForm : Form
    {
        public OptionsForm()
        {
            Text = "Options";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(800, 560);

            Options = new Options { Dock = DockStyle.Fill, SaveOptionPages = true };
            var save = new Button { Text = "Save" };
            var defaults = new Button { Text = "Defaults" };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(save);
            buttons.Controls.Add(defaults);
            Controls.Add(Options);
            Controls.Add(buttons);
            CancelButton = cancel;

            save.Click += (s, e) =>
            {
                Options.Save();
                DialogResult = DialogResult.OK;
            };
            defaults.Click += (s, e) => Options.SetDefaults();
        }

        public Options Options { get; }

        /// <summary>Shows the dialog on the given page only; that page is saved.</summary>
        public DialogResult ShowSelectedOption(IWin32Window owner, Options.OptionPage page)
        {
            Options.SaveOptionPages = false;
            Options.ShowSelectedOption(page);
            return ShowDialog(owner);
        }
    }
}
