// Missing from the first commit: a linking wizard page or view that checks its input (silently, or telling the user
// what is wrong) before the wizard moves on; written from its callers (MenuNavigator, the gen-B login views and pages).
namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard
{
    public interface IValidatable
    {
        bool Validate(bool silent = true);
    }
}
