/*
 * Lets callers ask whether a sequence has elements without checking it for null first.
 */
using System.Collections.Generic;
using System.Linq;

namespace SSRSLoader.Extensions
{
static class EnumerableExtensions
{
public static bool AnySafe<T>(this IEnumerable<T> t)
{
if (t == null)
{
return false;
}

// Any stops at the first element, so it does not walk the whole sequence.
var ret = t.Any();
return ret;
}
}
}
