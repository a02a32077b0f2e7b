/*
 * Names six value kinds, with implicit values from 0 (String) to 5 (Bit).
 */
namespace SelsaRen.Comply.Reports.Custom.Filtering.Expressions
{
    public enum ValueTypes
    {
        String,
        DateTime,
        Integer,
        Enum,
        AccessedObjectsList,
        Bit
    }
}
