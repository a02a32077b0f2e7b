namespace SelsaRen.SourceControl.Domain.Options
{
    /// <summary>
    /// The options a user keeps as his own defaults.
    /// </summary>
    public class MyDefaultsOptions
    {
        public ShortcutsModel Shortcuts { get; set; } = new ShortcutsModel();

        public GeneralOptionsModel General { get; set; } = new GeneralOptionsModel();

        public OptionsActionCenter ActionCenter { get; set; } = new OptionsActionCenter();

        public SelsaRen.Diff.Engine.Options.Options ComparisonOptions { get; set; }
    }
}
