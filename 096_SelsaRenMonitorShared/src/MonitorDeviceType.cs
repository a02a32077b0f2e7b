namespace SelsaRen.Monitor.Shared.Classes
{
    /// <summary>
    /// Kind of a machine device (disk, volume, network interface).
    /// </summary>
    [System.Serializable]
    public enum MonitorDeviceType
    {
        None = 0,
        NA = None,
        Unknown = None,
        Other = None,
        PhysicalDisk = 1,
        Disk = PhysicalDisk,
        PhysicalDrive = PhysicalDisk,
        LogicalDisk = 2,
        LogicalDrive = LogicalDisk,
        Volume = 3,
        NetworkInterface = 4,
        Network = NetworkInterface,
        NetworkDevice = NetworkInterface,
        APackageCard = NetworkInterface
    }
}
