namespace SelsaRen.Audit.UI.Shared.Properties
{
    /// <summary>The help addresses: the address is not among the files (empty).</summary>
    public static class HelpLinks
    {
        public static string MainHelpURL => string.Empty;
    }
}
