/*
 * Reads and writes one wait entry as "name;time" text; CPUTime is not part of that text.
 */
namespace SelsaRen.Monitor.Shared
{
    public class MonitorQuerySingle
    {  
        public string WaitTypeName { get; set; }
        public long WaitTime { get; set; }
        public long CPUTime { get; set; }

        public MonitorQuerySingle()
        {
            
        }

        public MonitorQuerySingle(string entry)
        {
            FromCRD(entry);
        }

        public const char VALUE_SEPARATOR = ';';
        public const string ENTRY_SEPARATOR = ",";
        public const char ENTRY_SEPARATOR_CH = ',';

        /// <summary>
        /// Example: WaitTypeName WAIT_A with WaitTime 120 gives WAIT_A;120.
        /// </summary>
        public string ToCRD()
        {
            return $"{WaitTypeName}{VALUE_SEPARATOR}{WaitTime}";
        }

        /// <summary>
        /// Null or empty input leaves the values unchanged. Text without a ';' makes items[1] throw
        /// IndexOutOfRangeException, and a non-numeric time makes long.Parse throw.
        /// </summary>
        public void FromCRD(string entry)
        {
            if (string.IsNullOrEmpty(entry))
            {
                return;
            }

            var items = entry.Split(VALUE_SEPARATOR);
            WaitTypeName = items[0];
            WaitTime = long.Parse(items[1]);
        }
    }
}
