/*
 * Clustering keyword on an index or key; NotSpecified is zero, the default.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum ClusteringKind
    {
        NotSpecified,
        Clustered,
        NonClustered
    }
}
