namespace SelsaRen.Trigger.Core
{
    public enum HostApplication
    {
        Standalone
    }
}
