/*
 * Lists the AND (0) and OR (1) operators for filtering.
 */
namespace SelsaRen.Comply.Reports.Custom.Filtering
{
    public enum BooleanOperators
    {
        AND,
        OR
    }
}
