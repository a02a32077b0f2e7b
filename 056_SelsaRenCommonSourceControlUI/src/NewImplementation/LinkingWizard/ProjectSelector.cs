/*
 * Shows the project selection dialog for a connection and turns its outcome into a path. A dialog
 * error, or any result other than OK or Cancel, gives null.
 */
using SelsaRen.Common.SourceControl.UI.Forms;
using System.Windows.Forms;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard
{
    public static class ProjectSelector
    {
        public static string ShowSelectProjectForm(this SourceControlConnectionInfo info, bool hasRootNode = true, string mappedBranch = null)
        {
            using (var form = new SelectProjectForm(info, hasRootNode))
            {
                // ForceRemap is computed only when a mapped branch is given; otherwise the form
                // keeps its own default.
                if (!string.IsNullOrEmpty(mappedBranch))
                {
                    form.ForceRemap = ProjectRefreshHelper.NeedToRefresh(info, mappedBranch);
                }

                var dialogResult = form.ShowDialog();

                if (form.ErrorOccurred)
                {
                    return null;
                }

                if (dialogResult == DialogResult.OK)
                {
                    return form.SelectedPathNew;
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    // Cancel keeps the current mapping: Perforce connections return their depot,
                    // and all others return their relative project path.
                    return info.SourceControlType == SelsaRen.Common.SourceControl.Interfaces.Types.SCNativeType.Perforce
                            ? info.Depot
                            : info.RelativeProjectPath;
                }
            }

            return null;
        }
    }
}
