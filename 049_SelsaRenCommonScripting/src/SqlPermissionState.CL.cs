namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Permission state
	/// </summary>
	public class SqlPermissionStateText
	{
		#region constants

        /// <summary>
        /// GRANT
        /// </summary>
		public const string GRANTWGRANT = "GRANT";

        /// <summary>
        /// GRANT
        /// </summary>
		public const string GRANT = "GRANT";

        /// <summary>
        /// DENY
        /// </summary>
		public const string DENY = "DENY";
		#endregion
	}
}
