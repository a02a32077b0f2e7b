// Whether a link's source control keeps its history on a server (centralised) or in every copy (distributed).
namespace SelsaRen.SourceControl.Domain.Options
{
    public enum SourceControlModel
    {
        Distributed,
        Server
    }
}
