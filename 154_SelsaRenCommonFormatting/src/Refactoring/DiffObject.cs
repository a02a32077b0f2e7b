namespace SelsaRen.Common.Formatting.Refactoring
{
    using SelsaRen.Common.Scripting;
    /// <summary>
    /// Translator between SelsaRen.Diff SqlObjectDifference and SelsaRen.Scripting's ISqlObject
    /// </summary>
    internal class DiffObject
    {
        /// <summary>
        /// Diff object constructor
        /// </summary>
        /// <param name="masterObject">Master scripting object</param>
        /// <param name="targetObject">Target scripting object</param>
        /// <param name="marked">Indicates if the object has been marked as different</param>
        public DiffObject(ISqlObject masterObject, ISqlObject targetObject, bool marked)
        {
            // No null checks are made, so either side may be null, for instance when an object
            // exists on only one side.
            MasterObject = masterObject;
            TargetObject = targetObject;
            // The flag is mutable after construction, so callers can mark or unmark a pair without
            // rebuilding it.
            Marked = marked;
        }

        /// <summary>
        /// Indicates if the object has been marked as different
        /// </summary>
        public bool Marked
        { get; set; }

        /// <summary>
        /// Master scripting object
        /// </summary>
        public ISqlObject MasterObject
        { get; set; }

        /// <summary>
        /// Target scripting object
        /// </summary>
        public ISqlObject TargetObject
        { get; set; }
    }
}
