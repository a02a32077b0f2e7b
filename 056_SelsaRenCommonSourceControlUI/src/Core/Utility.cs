namespace SelsaRen.Common.SourceControl.UI.Core
{
    /// <summary>
    /// Helpers the login controls import statically.
    /// </summary>
    internal static class Utility
    {
    }
}
