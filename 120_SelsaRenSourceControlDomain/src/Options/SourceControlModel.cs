// Missing from the first commit: whether a link's source control keeps its history on a server (centralised) or in
// every copy (distributed); written from its caller (gen B's LinkingWizardForm checks a server repository's folders).
namespace SelsaRen.SourceControl.Domain.Options
{
    public enum SourceControlModel
    {
        Distributed,
        Server
    }
}
