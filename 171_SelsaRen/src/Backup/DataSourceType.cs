/*
 * Enumerates data source kinds as integer codes; zero means none.
 */
namespace SelsaRen.Backup
{
    public enum DataSourceType : int
    {
        Backup = 20051123,
        None = 0,
    }
}
