using Microsoft.SqlServer.Types;
using System.Data.SqlTypes;

namespace SelsaRen.Common.DataScriptLoader
{
    public static class SqlGeographyEx
    {
        /// <summary>
        ///SQL Geography is the default, round-earth  
        /// </summary>
        public static SqlGeography FromSqlBytes(this SqlGeography g, byte[] bytes)
        {
            // The bytes are read as well-known binary and always given SRID 4326, whatever SRID
            // the source value had.
            return    SqlGeography.STGeomFromWKB(new SqlBytes(bytes),4326);
        }
        public static byte[] ToSqlBytes(this SqlGeography g)
        {
            // STAsBinary gives well-known binary, which holds no SRID, so a round trip through
            // FromSqlBytes always comes back as 4326.
            return    g.STAsBinary().Buffer;
        }
    }
    public static class SqlGeometryEx
    {
        /// <summary>
        ///SQL Geometry is the flat-earth, planar 
        /// SQL Geometry should be used instead of SQL Geography when:
        ///  1. You need precise measurements and don't care about earth's curvature(for example, for small areas).
        ///  2. You need better performance for the above-mentioned scenario.
        ///  3.You need support for advanced filter-aggregate calculations(add, multiply, and so on).
        ///  4.You need CurvePolygon and CircularString data types, which are unsupported in SQL Geography for now
        /// 
        /// (https://docs.microsoft.com/en-us/sql/relational-databases/spatial/spatial-data-types-overview?view=sql-server-ver15#EW)
        /// </summary>
        public static SqlGeometry FromSqlBytes(this SqlGeometry g, byte[] bytes)
        {
            // The planar type is also tagged with SRID 4326 here.
            return SqlGeometry.STGeomFromWKB(new SqlBytes(bytes), 4326);
        }
        public static byte[] ToSqlBytes(this SqlGeometry g)
        {
            return g.STAsBinary().Buffer;
        }
    }
}
