/*
 * Kinds of ODBC constant: a GUID, a date, a time or a timestamp.
 */
namespace SelsaRen.Common.Dependency {
	public enum OdbcConstantType
	{
		Guid,
		Date,
		Time,
		Timestamp
	}
}
