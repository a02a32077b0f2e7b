/*
 * A simple result that also carries the caught deadlocks, starting with an empty list.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Core.Results
{
    public class DeadlocksResult : SimpleResult
    {        public List<DeadlockCatched> Deadlocks { get; set; }= new List<DeadlockCatched>();
    }
}
