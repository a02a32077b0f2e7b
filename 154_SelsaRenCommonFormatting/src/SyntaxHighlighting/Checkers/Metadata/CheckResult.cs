/*
 * Immutable outcome of a check: success carries a null database list, and failure carries the
 * names of databases that were not loaded. The private constructor leaves the two factory methods
 * as the only way to create one.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    using System.Collections.Generic;

    class CheckResult
    {
        private CheckResult(bool isSucceeded, IEnumerable<string> notLoadedDatabases)
        {
            IsSucceeded = isSucceeded;
            NotLoadedDatabases = notLoadedDatabases;
        }

        public bool IsSucceeded { get; }

        public IEnumerable<string> NotLoadedDatabases { get; }

        public static CheckResult CreateFailedResult(IEnumerable<string> notLoadedDatabases)
        {
            return new CheckResult(false, notLoadedDatabases);
        }

        public static CheckResult CreateSucceededResult()
        {
            return new CheckResult(true, null);
        }
    }
}
