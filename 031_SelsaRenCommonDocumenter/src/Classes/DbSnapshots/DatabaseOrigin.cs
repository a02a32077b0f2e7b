/*
 * Tells whether a database comes from a live database or from a snapshot.
 */
namespace SelsaRen.Common.Documenter.Classes.DbSnapshots
{
    public enum DatabaseOrigin
    {
        LiveDb = 0,
        DbSnapshot = 1
    }
}
