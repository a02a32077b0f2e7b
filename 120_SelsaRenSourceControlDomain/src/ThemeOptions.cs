namespace SelsaRen.SourceControl.Domain
{
    /// <summary>
    /// The theme the add-in's windows are drawn in.
    /// </summary>
    public class ThemeOptions
    {
        public static ThemeOptions Instance { get; } = new ThemeOptions();

        public string Theme { get; set; }
    }
}
