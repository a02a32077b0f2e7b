using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    ///     Holds information for syntax error metadata check.
    ///     After checking, if the metadata helper does not have the object, syntax error is added at highlighter
    /// </summary>
    internal abstract class SyntaxErrorCheck : CheckItem
    {
        // Helper fields are used to correct locations if GO blocks changed after calling Highlighter.HighlightAsync.
        // So, if error occured before checking metadata, GO blocks was changed, we must correct locations to the real values.
        // m_errorBaseLocation is used to correct locations DURING the metadata checking.
        // Ex. CheckItem.Table - schema.nonexistent_table. Contains I!==0, B==0, E==23. Beginning of check token is also at 0.
        //     When checking that table, it adds error with corrected locations translated at real file position. Error location will be
        //     AFTER table (at the schema name). Correcting it to real values, BL and EL will be 0 and 22. It will add squiggles UNDER name.
        //     To correct it from there, we will have to add the difference to the initial value.
        //     That's m_errorBaseLocation. 
        private readonly Location m_errorBaseLocation;
        private string m_notLoadedDatabase;

        /// <summary>
        /// Convenience overload that wraps a single error in a one-element array, so the span logic
        /// below is shared.
        /// </summary>
        internal SyntaxErrorCheck(SyntaxError error, Location baseLocation)
            : this(new SyntaxError[] {error}, baseLocation)
        {
        }

        private readonly List<SyntaxError> m_errors = new List<SyntaxError>();

        internal SyntaxErrorCheck(IEnumerable<SyntaxError> errors, Location baseLocation)
        {
            // The errors are copied into this instance's list, so the caller's sequence can change
            // later without touching what Check reports.
            m_errors.AddRange(errors);

            // The loop widens the span to the earliest begin and the latest end over all errors.
            // For example, errors at 5–9 and 2–4 give a span of 2–9.
            Location beginLocation = null;
            Location endLocation = null;
            beginLocation = null;
            foreach (var error in errors)
            {
                if (beginLocation == null)
                    beginLocation = error.BeginLocation;
                else
                    if (beginLocation.CompareTo(error.BeginLocation) > 0)
                    beginLocation = error.BeginLocation;
                if (endLocation == null)
                    endLocation = error.EndLocation;
                else if (endLocation.CompareTo(error.EndLocation) < 0)
                    endLocation = error.EndLocation;
            }

            // The earliest begin is kept as its own copy because BaseLocation is registered with
            // the GO block tracker and may be shifted. This copy must stay at the value the errors
            // were created against.
            m_errorBaseLocation = new Location(beginLocation);

            BaseLocation = new Location(beginLocation);
            EndLocation = new Location(endLocation);

            // Registration lets the tracker move BaseLocation and EndLocation when GO blocks
            // change before the metadata check runs.
            GoBlockChangesTracker.AddBaseLocation(BaseLocation, baseLocation);
            GoBlockChangesTracker.AddBaseLocation(EndLocation, baseLocation);
        }

        /// <summary>
        ///     Sets the database which is not loaded
        /// </summary>
        protected string NotLoadedDatabase { set => m_notLoadedDatabase = value; }

        /// <summary>
        /// Adds the specific error to the list.
        /// </summary>
        /// <param name="syntaxError">The syntax error.</param>
        internal override void AddError(SyntaxError syntaxError)
        {
            // The error is copied before its locations are shifted, so the stored entries in
            // m_errors stay unshifted and can be added again on a later Check.
            syntaxError = new SyntaxError(syntaxError);
            UpdateLocation(syntaxError.BeginLocation, m_errorBaseLocation);
            UpdateLocation(syntaxError.EndLocation, m_errorBaseLocation);
            base.AddError(syntaxError);
        }

        /// <summary>
        /// Does not check if the metadata has the object, need be overrode
        /// </summary>
        /// <param name="metadataHelper">The metadata helper.</param>
        /// <returns></returns>
        internal abstract bool NeedAddErrors(MetadataHelper metadataHelper);

        /// <summary>
        /// Checks the with metadata helper and returns the check result
        /// </summary>
        /// <param name="metadataHelper">The metadata helper.</param>
        /// <returns></returns>
        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            // Stored errors are reported only when the derived check decides the object is absent
            // from metadata.
            if (NeedAddErrors(metadataHelper))
            {
                foreach (var error in m_errors)
                    AddError(error);
            }
            var result = string.IsNullOrEmpty(m_notLoadedDatabase)
                ? CheckResult.CreateSucceededResult()
                : CheckResult.CreateFailedResult(new[] {m_notLoadedDatabase});
            // The not-loaded database is reset after every Check, so a failed result is reported
            // once per call unless it is set again.
            m_notLoadedDatabase = null;
            return result;
        }
    }
}
