namespace SelsaRen.Common.MergeDiff.Algorithm
{
    /// <summary>
    /// Define possible difference operations
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// Declared order sets the numbers: DELETE 0, INSERT 1, EQUAL 2.
        /// </summary>
        DELETE,
        INSERT,
        EQUAL
    }
}
