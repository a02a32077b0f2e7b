/*
 * Groups several results into one, copying the given sequence into its own list.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Core.Results
{
    public class CombinedResult : ResultBase
    {
        public CombinedResult(IEnumerable<ResultBase> data)
        {
            Values = new List<ResultBase>(data);
        }
        public List<ResultBase> Values { get; set; }
    }
}
