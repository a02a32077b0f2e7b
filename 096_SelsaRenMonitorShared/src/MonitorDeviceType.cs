namespace SelsaRen.Monitor.Shared.Classes
{
    /// <summary>
    /// Kind of a machine device (disk, volume, network interface).
    /// </summary>
    [System.Serializable]
    public enum MonitorDeviceType
    {
        None = 0,
        PhysicalDisk = 1,
        LogicalDisk = 2,
        Volume = 3,
        NetworkInterface = 4
    }
}
