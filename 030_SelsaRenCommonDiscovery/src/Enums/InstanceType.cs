namespace SelsaRen.Common.Discovery.Enums
{
    /// <summary>
    /// Type of a discovered instance
    /// </summary>
    public enum InstanceType
    {
        Undefined = 0,
        SqlServer = 1,
        SSRS = 2,
        SSAS = 3,
        SSIS = 4
    }
}
