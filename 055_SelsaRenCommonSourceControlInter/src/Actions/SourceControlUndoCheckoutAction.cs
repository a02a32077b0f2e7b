/*
 * Zero, and so the default value, is Leave.
 */
namespace SelsaRen.Common.SourceControl.Interfaces.Actions {
    public enum SourceControlUndoCheckoutAction {
        Leave,
        Delete,
        Revert
    }
}
