namespace SelsaRen.Backup
{
    /// <summary>
    /// Position of blob data relative to the operation it belongs to.
    /// </summary>
    internal enum BlobDataToOperationRelation
    {
        /// <summary>
        /// This is zero, so a default-initialized value means before the operation.
        /// </summary>
        BeforeOperation = 0,
        AfterOperation = 1
    }
}
