namespace SelsaRen.SourceControl.Domain.Options
{
    public enum SourceControlConnectionProtocol
    {
        File,
        Http,
        Ssh,
        // gen B's linking wizard: a repository on a network share (UNC path) and Perforce's own connection
        UNC,
        EXTERNAL
    }
}
