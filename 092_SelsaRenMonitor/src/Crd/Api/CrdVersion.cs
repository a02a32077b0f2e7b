namespace SelsaRen.Monitor.Crd.Api
{
    /// <summary>
    /// Version of the repository schema this build creates: the last upgrade script it holds is Upgrade26.
    /// </summary>
    public static class CrdVersion
    {
        public static readonly double Version = 26.0;
    }
}
