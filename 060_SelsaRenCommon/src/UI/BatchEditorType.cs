/*
 * Names two script editor kinds: Batch (0) and PowerShell (1).
 */
namespace SelsaRen.Common.UI
{
    public enum BatchEditorType
    {
        Batch,
        PowerShell
    }
}
