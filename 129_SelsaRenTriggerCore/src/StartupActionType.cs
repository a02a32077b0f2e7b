namespace SelsaRen.Trigger.Core
{
    public enum StartupActionType
    {
        None,
        ShowProjectManagementDialog,
        ShowLastOpened
    }
}
