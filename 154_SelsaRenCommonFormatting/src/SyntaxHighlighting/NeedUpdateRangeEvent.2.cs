/*
 * Callbacks that pass a location range and a list of deleted syntax errors; the handler variant
 * first takes an object tab key.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public delegate void NeedUpdateRangeEvent(Location beginLocation, Location endLocation, IList<SyntaxError> deletedErrors);

    public delegate void NeedUpdateRangeHandler(object tabKey, Location beginLocation, Location endLocation, IList<SyntaxError> deletedErrors);
}
