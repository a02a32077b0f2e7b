/*
 * Identifies a connection side; Undefined (0) is the default value.
 */
namespace SelsaRen.DataDiff.Engine.Model
{
    public enum ConnectionIndex
    {
        Undefined = 0,
        Master,
        Target
    }
}
