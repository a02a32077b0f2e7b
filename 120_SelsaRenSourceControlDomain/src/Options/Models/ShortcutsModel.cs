namespace SelsaRen.SourceControl.Domain.Options
{
    /// <summary>
    /// The shortcuts page of the options.
    /// </summary>
    public class ShortcutsModel
    {
        public string ActionCenterShortcut { get; set; } = "Ctrl+Alt+A";

        public string HistoryShortcut { get; set; } = "Ctrl+Alt+M";

        public string ObjectStatusShortcut { get; set; } = "Ctrl+Alt+N";

        public string StaticDataShortcut { get; set; } = "Ctrl+Alt+S";

        public bool EnabledActionCenterShort { get; set; } = true;

        public bool EnabledHistoryShort { get; set; } = true;

        public bool EnabledObjectStatusShort { get; set; } = true;

        public bool EnabledStaticDataShort { get; set; } = true;
    }
}
