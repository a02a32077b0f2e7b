namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    /// <summary>
    /// Bits, as SharePoint's audit mask: a mask holds any set of events, and All is every bit.
    /// </summary>
    [System.Flags]
    public enum AuditMaskType
    {
        None = 0,
        CheckOut = 1,
        CheckIn = 2,
        View = 4,
        Delete = 8,
        Update = 16,
        ProfileChange = 32,
        ChildDelete = 64,
        SchemaChange = 128,
        SecurityChange = 256,
        Undelete = 512,
        Workflow = 1024,
        Copy = 2048,
        Move = 4096,
        Search = 8192,
        All = -1
    }
}
