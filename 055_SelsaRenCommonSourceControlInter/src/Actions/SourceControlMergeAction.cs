/*
 * Zero, and so the default value, is MergeLater.
 */
namespace SelsaRen.Common.SourceControl.Interfaces.Actions {
    public enum SourceControlMergeAction {
        MergeLater,
        MergeAutomatic,
        Overwrite
    }
}
