namespace SelsaRen.Debug.Ssms
{
    /// <summary>
    /// Settings shared by the add-in's screens
    /// </summary>
    internal static class Globals
    {
        /// <summary>
        /// The help the screens open
        /// </summary>
        internal static string HelpFile { get; set; }
    }
}
