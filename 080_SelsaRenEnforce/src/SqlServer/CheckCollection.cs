using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Database check collection
    /// </summary>
    public class CheckCollection : SqlObjectsBase<Check>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aTable"></param>
        internal CheckCollection(Table aTable)
        {
            // Every scripter check of the table is wrapped at construction, so the collection
            // reflects the table as it was when built.
            this.Parent = aTable;
            foreach (SqlCheckConstraint cc in aTable.ScripterTable.Checks)
                this.Add(new Check(cc, aTable));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="udf"></param>
        internal CheckCollection(UserDefinedFunction udf)
        {
            // Built empty; no checks are added for a user-defined function here.
            this.Parent = udf;
        }

        /// <summary>
        /// Represents an active check
        /// </summary>
        public Check ActiveCheck { get; set; }

        /// <summary>
        /// Gets parent
        /// </summary>
        public RuledObjectBase Parent { get; }
    }
}
