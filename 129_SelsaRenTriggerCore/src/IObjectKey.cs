namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Marks the audited objects (tables, fields, triggers, watches) that are keyed by name.
    /// </summary>
    public interface IObjectKey
    {
    }
}
