/*
 * Zero, and so the default value, is Current, the first member.
 */
namespace SelsaRen.Common.SourceControl.Interfaces.Actions {
    public enum SourceControlFileTimeAction {
        Current,
        Modification,
        Checkin
    }
}
