namespace SelsaRen.Enforce.SqlServer
{
    public enum UserDefinedFunctionType
    {
        /// <summary>
        /// A function that returns one value through a Transact-SQL expression.
        /// </summary>
        Inline = 0,

        /// <summary>
        /// A function that returns one value through a list of Transact-SQL statements.        
        /// </summary>
        Scalar = 1,

        /// <summary>
        /// A function that returns a table and is defined by a single Transact-SQL statement. 
        /// </summary>
        Table = 2,

        /// <summary>
        /// A function that returns one value through a CLR assembly.
        /// </summary>
        Aggregate = 3,

        /// <summary>
        /// Unknown is the highest value, so it must stay last when new function types are added.
        /// </summary>
        Unknown = 4
    }
}
