// Missing from the first commit: gen B's view of a linked repository (what SourceControlDriver.Driver gives its callers), written from its callers in 120.
namespace SelsaRen.Common.ISourceControl
{
    public interface ISourceControlCore
    {
        bool IsOfflineModeSupported { get; }

        bool GetLatest(bool overwrite);

        void CleanLocalRootDirectory();
    }
}
