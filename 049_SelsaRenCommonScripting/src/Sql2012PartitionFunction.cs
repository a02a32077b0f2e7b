namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2012 Partition Function
    /// </summary>
    public class Sql2012PartitionFunction : Sql2008PartitionFunction
    {
        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012PartitionFunction()
        {
        }

        /// <summary>
        /// Boundary values of this partition function are created as 2012 values, matching the
        /// version of the function.
        /// </summary>
        internal override Sql2005PartitionFunctionValue CreatePartitionFunctionValue() => new Sql2012PartitionFunctionValue();

        #endregion Construction
    }
}
