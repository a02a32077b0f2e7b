using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Properties;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// The wizard step that shows the comparison (script) options; the wizard loads and saves them.
    /// </summary>
    internal class ComparisonOptionsPage : SCWizardPage
    {
        public ComparisonOptionsPage(Forms.Model model) : base(model)
        {
            ComparisonOptions = new ComparisonOptionsControl { Dock = DockStyle.Fill };
            Controls.Add(ComparisonOptions);
        }

        public ComparisonOptionsControl ComparisonOptions { get; }

        public override string Caption => ControlStrings.SynchronizationScriptElements;
    }
}
