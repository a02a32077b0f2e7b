namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Speed presets. These are plain values, not flags, so only one can apply at a time.
    /// </summary>
    public enum OptionPresets
    {
        Custom,         // Default value = 0. This is a default state, when there are no presets applied
        Fast,
        Balanced,
        Slow
    }
}
