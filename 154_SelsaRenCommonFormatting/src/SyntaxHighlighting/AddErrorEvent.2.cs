/*
 * Error-list callbacks; the handler variant first takes an object tab key.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public delegate void AddErrorEvent(IList<SyntaxError> error);

    public delegate void AddErrorHandler(object tabKey, IList<SyntaxError> error);
}
