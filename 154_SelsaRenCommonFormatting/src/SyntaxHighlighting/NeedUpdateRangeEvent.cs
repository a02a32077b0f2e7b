/*
 * Signals that the range between two locations needs updating, passing a list of deleted syntax
 * errors.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  public delegate void NeedUpdateRangeEvent(Location beginLocation, Location endLocation,
                                            IList<SyntaxError> deletedErrors);
}
