namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    /// <summary>
    /// Sequential, not bits: View (3) equals CheckOut | CheckIn, and All is only 15.
    /// </summary>
    public enum AuditMaskType
    {
        None = 0,
        CheckOut = 1,
        CheckIn = 2,
        View = 3,
        Delete = 4,
        Update = 5,
        ProfileChange = 6,
        ChildDelete = 7,
        SchemaChange = 8,
        SecurityChange = 9,
        Undelete = 10,
        Workflow = 11,
        Copy = 12,
        Move = 13,
        Search = 14,
        All = 15
    }
}
