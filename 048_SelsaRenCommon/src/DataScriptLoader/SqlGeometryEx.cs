/*
 * Converts SqlGeometry to and from well-known binary. Parsing ignores the receiver and applies
 * SRID 4326.
 */
using Microsoft.SqlServer.Types;

namespace SelsaRen.Common.DataScriptLoader
{
	public static class SqlGeometryEx
	{
		public static SqlGeometry FromSqlBytes(this SqlGeometry g, byte[] bytes) => SqlGeometry.STGeomFromWKB(new System.Data.SqlTypes.SqlBytes(bytes), 4326);

		public static byte[] ToSqlBytes(this SqlGeometry g) => g.STAsBinary().Buffer;
	}
}
