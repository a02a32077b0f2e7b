namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Data
{
    /// <summary>
    /// The kind of table change a trigger fires for; the numbers are those of the installer's copy.
    /// </summary>
    public enum TableChangeType
    {
        Insert = 0,
        Update = 1,
        Delete = 2
    }
}
