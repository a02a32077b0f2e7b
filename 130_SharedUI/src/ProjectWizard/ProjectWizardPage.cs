/*
 * Identifies wizard pages; 0 means no page.
 */
namespace SharedUI.ProjectWizard
{
    public enum ProjectWizardPage
    {
        None = 0,
        LoginPage = 1
    }
}
