namespace SelsaRen.Audit.Gui.Properties
{
    /// <summary>
    /// The console's texts (its GuiStrings.resx is missing): the members the built screens read.
    /// </summary>
    internal static class GuiStrings
    {
        internal static string Cancel { get { return "Cancel"; } }
        internal static string Close { get { return "Close"; } }
        internal static string OK { get { return "OK"; } }
        internal static string Apply { get { return "Apply"; } }
        internal static string Previous { get { return "Previous"; } }
        internal static string Next { get { return "Next"; } }
    }
}
