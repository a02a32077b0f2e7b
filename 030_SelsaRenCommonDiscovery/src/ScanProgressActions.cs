namespace SelsaRen.Common.Discovery
{
    /// <summary>
    /// Step of a scan reported with <see cref="ScanProgressEventArgs"/>
    /// </summary>
    public enum ScanProgressActions
    {
        InstanceFound,
        InstanceConnected,
        Finished
    }
}
