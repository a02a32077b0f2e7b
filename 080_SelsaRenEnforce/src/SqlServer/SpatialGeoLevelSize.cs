/*
 * Spatial grid density; Low is 0x10, Medium 0x40, High 0x100, None zero.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum SpatialGeoLevelSize
    {
        High = 0x100,
        Low = 0x10,
        Medium = 0x40,
        None = 0
    }
}
