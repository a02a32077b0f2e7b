/*
 * Row shape for one wait type's name and accumulated wait time.
 */
namespace SelsaRen.Monitor.Core.Results
{
    public class WaitType
    {
        public long WaitTime { get; set; }

        public string WaitTypeName { get; set; }
    }
}
