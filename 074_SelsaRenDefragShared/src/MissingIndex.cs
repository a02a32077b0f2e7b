/*
 * Plain record for a missing index: the database, schema and table it concerns, a script, an
 * impact figure, and seek and scan counts.
 */
namespace SelsaRen.Defrag.Shared
{
    public class MissingIndex
    {
        public string Database { get; set; }
        public string Schema { get; set; }
        public string Table { get; set; }
        public string Script { get; set; }
        public double Impact { get; set; }
        public long Seeks { get; set; }
        public long Scans { get; set; }
    }
}
