namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
    /// <summary>
    /// Interface for objects that can have tables or views that have constraints, triggers and indexes as child
    /// </summary>
    internal interface ITableViewChild
    {
        /// <summary>
        /// Property for the table that is the parent or can be parent of the constraint, index or trigger
        /// pointing that the constraint/index/trigger is for views or tables only.Also, if the owner associated
        /// with this constraint, index or trigger then this property should be null
        /// </summary>
        ObjectName Table { get; set; }
        /// <summary>
        /// Table id to be used if the table is parent exists in the same file that is the base object file
        /// </summary>
        int TableId { get; set; }
        /// <summary>
        /// If true then the object is associated only with table
        /// </summary>
        bool HasOnlyTable { get; }
    }
}
