using System.Linq;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    ///     Holds information for metadata check
    /// </summary>
    internal abstract class TokenCheck : CheckItem
    {
        // Helper fields are used to correct locations if GO blocks changed after calling Highlighter.HighlightAsync.
        // So, if error occured before checking metadata, GO blocks was changed, we must correct locations to the real values.
        // m_tokenBaseLocation is used to correct locations AFTER checking metadata.
        // Ex. CheckItem.Table - schema.nonexistent_table. Contains I!==0, B==0, E==23. Beginning of check token is also at 0.
        //     When checking that table, it adds error with corrected locations translated at real file position. Error location will be
        //     at translated location BEFORE locations are corrected, therefore it will be after Check is called. Correcting it to real values, BL and EL will be 0 and 22.
        //     It will add squiggles UNDER name.
        //     To correct it from there, we will have to add difference of beggining of check token and check item.
        //     That's m_tokenBaseLocation. 
        private readonly Location m_tokenBaseLocation;

        /// <summary>
        /// The location logic matches SyntaxErrorCheck, but here the token's begin is the reference
        /// point. Errors passed to AddError are shifted relative to it.
        /// </summary>
        internal TokenCheck(Token token, Location baseLocation)
        {
            Token = token;
            // This is kept as a separate copy because BaseLocation is registered with the tracker
            // below and may move. This copy must not move.
            m_tokenBaseLocation = new Location(ParsedTreeHelper.GetBeginLocation(token));

            BaseLocation = new Location(ParsedTreeHelper.GetBeginLocation(token));
            // The true argument is passed to the end-location helper; its meaning is defined in
            // ParsedTreeHelper.
            EndLocation = new Location(ParsedTreeHelper.GetEndLocation(token, true));

            GoBlockChangesTracker.AddBaseLocation(BaseLocation, baseLocation);
            GoBlockChangesTracker.AddBaseLocation(EndLocation, baseLocation);
        }

        /// <summary>
        ///     Gets the token with which this check is associated with
        /// </summary>
        internal Token Token { get; }

        /// <summary>
        ///     Adds the specific error to the list
        /// </summary>
        /// <param name="error">The syntax error.</param>
        internal override void AddError(SyntaxError error)
        {
            // Unlike SyntaxErrorCheck, the error is not copied here, so the caller's SyntaxError
            // locations are changed in place.
            UpdateLocation(error.BeginLocation, m_tokenBaseLocation);
            UpdateLocation(error.EndLocation, m_tokenBaseLocation);
            base.AddError(error);
        }
    }
}
