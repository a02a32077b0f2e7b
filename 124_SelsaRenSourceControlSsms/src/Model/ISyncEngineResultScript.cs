/*
 * Exposes a sync script as a read-only string.
 */
namespace SelsaRen.SourceControl.Ssms.Model
{
    internal interface ISyncEngineResultScript
    {
        string SyncScriptShow { get; }
    }
}
