/*
 * Chooses what happens at startup; None, which is zero, is the default.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public enum StartupActionType
    {
        None = 0,
        ShowProjectManagementDialog = 1,
        ShowLastOpened = 2
    }
}
