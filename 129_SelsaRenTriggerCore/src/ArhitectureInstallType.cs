namespace SelsaRen.Trigger.Core
{
    public enum ArhitectureInstallType
    {
    }
}
