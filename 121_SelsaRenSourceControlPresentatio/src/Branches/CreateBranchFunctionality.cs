// Gen B's create-branch command (a new branch from the latest version of the link's branch, named in 200's
// create-branch dialog, which refuses an empty or existing name).
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControlUI.UI.Forms;

namespace SelsaRen.SourceControl.Presentation.Branches
{
    public class CreateBranchFunctionality
    {
        public void CreateBranchInvoke(LinkDatabaseInfo linkDatabaseInfo)
        {
            var driver = linkDatabaseInfo.SourceControlConnectionInfo.Driver();
            if (!driver.AdditionalSCCommandsSupported)
            {
                MetroMessage.Info(Form.ActiveForm, "Branches are not supported for the working folder.");
                return;
            }

            using (var form = new BranchCreateForm(driver.InvokeSafe(sc => sc.GetAllBranches()), null)
            {
                Source = linkDatabaseInfo.SourceControlConnectionInfo.ActiveBranch
            })
            {
                form.onValidationFail += (sender, e) => MetroMessage.Info(form, ((CreateBranchValidationEventArgs)e).Message);
                form.onCreateBranch += (sender, e) =>
                {
                    if (driver.InvokeSafe(sc => sc.CreateBranch(form.Target.Trim())))
                    {
                        form.DialogResult = DialogResult.OK;
                        return;
                    }

                    MetroMessage.Info(form, "The branch could not be created.");
                };
                form.ShowDialog();
            }
        }
    }
}
