/*
 * Spatial index grid kind; GeometryGrid is one, GeographyGrid two, None zero.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum SpatialIndexType
    {
        GeographyGrid = 2,
        GeometryGrid = 1,
        None = 0
    }
}
