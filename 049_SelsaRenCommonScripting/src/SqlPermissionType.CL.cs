namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Permission type
	/// </summary>
	public class SqlPermissionTypeText
	{
		#region constants

        /// <summary>
        /// REFERENCES
        /// </summary>
		public const string REFERENCES = "REFERENCES";

        /// <summary>
        /// CREATE FUNCTION
        /// </summary>
        public const string CREATE_FUNCTION = "CREATE FUNCTION";

        /// <summary>
        /// SELECT
        /// </summary>
        public const string SELECT = "SELECT";

        /// <summary>
        /// INSERT
        /// </summary>
        public const string INSERT = "INSERT";

        /// <summary>
        /// DELETE
        /// </summary>
        public const string DELETE = "DELETE";

        /// <summary>
        /// UPDATE
        /// </summary>
		public const string UPDATE = "UPDATE";

        /// <summary>
        /// CREATE TABLE
        /// </summary>
		public const string CREATE_TABLE = "CREATE TABLE";

        /// <summary>
        /// CREATE DATABASE
        /// </summary>
		public const string CREATE_DATABASE = "CREATE DATABASE";

        /// <summary>
        /// CREATE VIEW
        /// </summary>
		public const string CREATE_VIEW = "CREATE VIEW";

        /// <summary>
        /// CREATE PROCEDURE
        /// </summary>
        public const string CREATE_PROCEDURE = "CREATE PROCEDURE";

        /// <summary>
        /// EXECUTE
        /// </summary>
		public const string EXECUTE = "EXECUTE";

        /// <summary>
        /// BACKUP DATABASE
        /// </summary>
		public const string BACKUP_DATABASE = "BACKUP DATABASE";

        /// <summary>
        /// CREATE DEFAULT
        /// </summary>
		public const string CREATE_DEFAULT = "CREATE DEFAULT";

        /// <summary>
        /// BACKUP LOG
        /// </summary>
		public const string BACKUP_LOG = "BACKUP LOG";

        /// <summary>
        /// CREATE RULE
        /// </summary>
		public const string CREATE_RULE = "CREATE RULE";
		#endregion
	}
}
