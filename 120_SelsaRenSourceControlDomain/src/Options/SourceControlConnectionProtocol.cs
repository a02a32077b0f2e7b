namespace SelsaRen.SourceControl.Domain.Options
{
    public enum SourceControlConnectionProtocol
    {
        File,
        Http,
        Ssh
    }
}
