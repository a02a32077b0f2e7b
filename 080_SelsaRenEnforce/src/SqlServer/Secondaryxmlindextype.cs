/*
 * Secondary XML index kind; Value is two and Property is three.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum SecondaryXmlIndexType
    {
        None = 0,
        Path = 1,
        Property = 3,
        Value = 2
    }
}
