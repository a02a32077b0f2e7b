namespace SelsaRen.UnitTest.Ssms.Properties
{
    /// <summary>
    /// The add-in's texts: the engine's (133)
    /// </summary>
    internal static class Resources
    {
        internal static string Unknown_error
        {
            get { return SelsaRen.UnitTest.Properties.Resources.Unknown_error; }
        }
    }
}
