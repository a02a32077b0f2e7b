/*
 * Same range update callback as NeedUpdateRangeEvent, but it also takes a tab key object first.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  public delegate void NeedUpdateRangeHandler(object tabKey, Location beginLocation, Location endLocation,
                                              IList<SyntaxError> deletedErrors);
}
