/*
 * Maps a wizard page to its header title, description and image. Only LoginPage gets resource
 * strings and an image; every other value, including None, gets empty strings and Png32.NULL.
 */
using SelsaRen.Common.Shared;
using SelsaRen.Common.UI;
using SharedUI.ProjectWizard;

namespace SharedUI.ProjectWizard
{
    public class ProjectWizardMappings
    {
        internal static void GetHeaderDescription(ProjectWizardPage wizardPage, out string header, out string description, out Png32 headerImage)
        {
            if (wizardPage == ProjectWizardPage.LoginPage)
            {
                header = Properties.Resources.ProjectWizard_DatasourceTitle;
                description = Properties.Resources.ProjectWizard_DatasourceDescription;
                headerImage = Png32.Connect_Data_Log_Resize;
            }
            else
            {
                header = string.Empty;
                description = string.Empty;
                headerImage = Png32.NULL;
            }
        }
    }
}
