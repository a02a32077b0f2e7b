// The linking wizard's connection-type page (a native source control system picked by its description, or a working
// folder; TFS's check-in policy); LinkingWizardForm finds its controls by name and asks which kind was chosen.
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.Presentation.UI.Options.Enums;

namespace SelsaRen.SourceControl.Presentation.UI.LinkingWizard.Views
{
    public class ConnectionTypeControl : XtraUserControl
    {
        private readonly ComboBoxEdit cmbSCSystemType = new ComboBoxEdit { Name = "cmbSCSystemType", Dock = DockStyle.Top };
        private readonly AccordionControlCustom accordionOptionNative = new AccordionControlCustom { Name = "accordionOptionNative", Dock = DockStyle.Top, AllowItemSelection = true };
        private readonly AccordionControlCustom accordionOptionWorkingFolder = new AccordionControlCustom { Name = "accordionOptionWorkingFolder", Dock = DockStyle.Top, AllowItemSelection = true };
        private readonly CheckEdit checkEditCheckInPolicy = new CheckEdit { Name = "checkEditCheckInPolicy", Dock = DockStyle.Top };
        private bool m_workingFolder;

        public ConnectionTypeControl()
        {
            accordionOptionNative.Elements.Add(new AccordionControlElement(ElementStyle.Item) { Name = "Native", Text = "Source control system" });
            accordionOptionWorkingFolder.Elements.Add(new AccordionControlElement(ElementStyle.Item) { Name = "WorkingFolder", Text = "Working folder" });
            cmbSCSystemType.Properties.Items.AddRange(new[] { SCNativeType.GIT, SCNativeType.Mercurial, SCNativeType.SVN, SCNativeType.TFS, SCNativeType.Perforce }
                .Select(t => (object)t.GetDescription()).ToArray());
            cmbSCSystemType.SelectedIndex = 0;
            accordionOptionNative.ElementClick += (s, e) => m_workingFolder = false;
            accordionOptionWorkingFolder.ElementClick += (s, e) => m_workingFolder = true;
            checkEditCheckInPolicy.Text = "Check-in policy";
            Controls.AddRange(new Control[] { checkEditCheckInPolicy, accordionOptionWorkingFolder, cmbSCSystemType, accordionOptionNative });
        }

        public bool IsWorkingFolder() => m_workingFolder;

        public SCNativeType SourceControlType() => cmbSCSystemType.Text.GetEnumFromDescription<SCNativeType>();
    }
}
