// A linking wizard page or view that checks its input (silently, or telling the user what is wrong) before the wizard
// moves on.
namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard
{
    public interface IValidatable
    {
        bool Validate(bool silent = true);
    }
}
