using System.Linq;

namespace SelsaRen.Common.SsisLoader.Common.Enums
{
	/// <summary>
	/// The numeric values are fixed, so renumbering them changes the meaning of any stored or
	/// passed-in integer.
	/// </summary>
	public enum SsisSource
	{
		/// <summary>
		/// Search all instance - MSDB and file system
		/// </summary>
		ALL = 0,

		/// <summary>
		/// Search only SSISDB
		/// </summary>
		SSISDB_FOLDER = 1,

		/// <summary>
		/// Search MSDB only for selected instance
		/// </summary>
		INSTANCE = 2
	}

    /// <summary>
    /// Enumeration of data flow accees modes (data source)
    /// </summary>
    public enum DataFlowDataAccessMode
    {
        /// <summary>
        /// Data is selected from one table or view
        /// </summary>
        TableOrView = 0,

        /// <summary>
        /// Data is selected from table or view whose name is stored in a variable
        /// </summary>
        TableNameOrViewNameVariable = 1,

        /// <summary>
        /// Data is loaded with specific SQL command
        /// </summary>
        SqlCommand = 2,

        /// <summary>
        /// Data is loaded with SQL command stored in variable
        /// </summary>
        SqlCommandFromVarible = 3
    }
}
