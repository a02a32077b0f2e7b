namespace SelsaRen.Monitor.Shared
{
    /// <summary>
    /// Server permissions the monitor's login needs; each name, split into words and upper-cased, is a permission name.
    /// </summary>
    public enum ServerPermissions
    {
        ViewServerState,
        ViewAnyDefinition,
        AlterAnyEventSession
    }
}
