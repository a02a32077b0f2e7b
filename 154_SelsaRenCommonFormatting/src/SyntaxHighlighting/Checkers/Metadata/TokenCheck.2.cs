using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;


namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Check a single token.
    /// </summary>
    internal abstract class TokenCheck : CheckItem
    {
        #region Variables
        /// <summary>
        /// Token that is checked.
        /// </summary>
        readonly Token m_token;

        /// <summary>
        /// Location where the check item occured
        /// </summary>
        readonly Location m_tokenBaseLocation;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="token">Checked token</param>
        /// <param name="baseLocation">Base location of the go block</param>
        internal TokenCheck(Token token, Location baseLocation)
        {
            m_token = token;
            // Separate instance from BaseLocation: this one stays fixed as the origin for error
            // offsets, while BaseLocation moves with edits.
            m_tokenBaseLocation = new Location(ParsedTreeHelper.GetBeginLocation(token));

            BaseLocation = new Location(ParsedTreeHelper.GetBeginLocation(token));
            // The end is taken from the token's end, so inserts and deletes up to that point mark
            // the check for update.
            EndLocation = new Location(ParsedTreeHelper.GetEndLocation(token, true));

            GoBlockChangesTracker.AddBaseLocation(BaseLocation, baseLocation);
            GoBlockChangesTracker.AddBaseLocation(EndLocation, baseLocation);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Token that is checked
        /// </summary>
        internal Token Token { get { return m_token; } }
        #endregion

        #region CheckItem member
        /// <summary>
        /// Add error to the check errors list.
        /// It also updates error position in regards to the checked token.
        /// </summary>
        /// <param name="error">Found error</param>
        internal override void AddError(SyntaxError error)
        {
            // The error is changed in place, its positions becoming offsets from the token start,
            // so the caller must not reuse that error object elsewhere.
            UpdateLocation(error.BeginLocation, m_tokenBaseLocation);
            UpdateLocation(error.EndLocation, m_tokenBaseLocation);
            base.AddError(error);
        }
        #endregion
    }
}
