/*
 * Converts SqlGeography to and from well-known binary. Parsing ignores the receiver and applies
 * SRID 4326.
 */
using Microsoft.SqlServer.Types;

namespace SelsaRen.Common.DataScriptLoader
{
	public static class SqlGeographyEx
	{
		public static SqlGeography FromSqlBytes(this SqlGeography g, byte[] bytes) => SqlGeography.STGeomFromWKB(new System.Data.SqlTypes.SqlBytes(bytes), 4326);

		public static byte[] ToSqlBytes(this SqlGeography g) => g.STAsBinary().Buffer;
	}
}
