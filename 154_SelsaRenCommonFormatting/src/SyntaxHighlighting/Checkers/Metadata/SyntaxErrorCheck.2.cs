/*
 * Base for checks that carry prebuilt syntax errors and add them only when a subclass's
 * NeedAddErrors says so. The constructor spans the item from the earliest error start to the
 * latest error end and ties both to the go block base location. Check adds the stored errors with
 * positions made relative to the first error, and fails naming a database when a subclass has set
 * NotLoadedDatabase.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Refactoring.Helpers;

using Resources = SelsaRen.Common.Formatting.Properties.Resource;


namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Represent a check item where check consist on checking a syntax errors
    /// </summary>
    internal abstract class SyntaxErrorCheck : CheckItem
    {
        /// <summary>
        /// Location where the check item occured
        /// </summary>
        readonly Location m_errorBaseLocation;
        readonly List<SyntaxError> m_errors = new List<SyntaxError>();

        internal SyntaxErrorCheck(SyntaxError error, Location baseLocation)
            : this(new SyntaxError[] { error }, baseLocation)
        { }

        internal SyntaxErrorCheck(IEnumerable<SyntaxError> errors, Location baseLocation)
        {
            m_errors.AddRange(errors);
            Location beginErrorLocation = null, endErrorLocation = null;
            foreach (SyntaxError error in errors)
            {
                if (beginErrorLocation == null)
                {
                    beginErrorLocation = error.BeginLocation;
                }
                else if (beginErrorLocation.CompareTo(error.BeginLocation) > 0)
                {
                    beginErrorLocation = error.BeginLocation;
                }
                if (endErrorLocation == null)
                {
                    endErrorLocation = error.EndLocation;
                }
                else if (endErrorLocation.CompareTo(error.EndLocation) < 0)
                {
                    endErrorLocation = error.EndLocation;
                }
            }
            // Stays fixed while BaseLocation moves with edits, so AddError measures every error
            // from the first error's original position.
            m_errorBaseLocation = new Location(beginErrorLocation);

            BaseLocation = new Location(beginErrorLocation);
            EndLocation = new Location(endErrorLocation);

            GoBlockChangesTracker.AddBaseLocation(BaseLocation, baseLocation);
            GoBlockChangesTracker.AddBaseLocation(EndLocation, baseLocation);
        }

        #region Variables
        /// <summary>
        /// Set by subclasses during NeedAddErrors or similar work and read once by Check.
        /// </summary>
        string m_notLoadedDatabase;
        #endregion

        #region Properties
        /// <summary>
        /// Database name that isn't loaded in the metadata
        /// </summary>
        protected string NotLoadedDatabase
        {
            set { m_notLoadedDatabase = value; }
        }
        #endregion

        #region SyntaxErrorCheck Members
        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            if (NeedAddErrors(metadataHelper))
            {
                foreach (SyntaxError error in m_errors)
                {
                    AddError(error);
                }
            }
            CheckResult returnResult;
            if (string.IsNullOrEmpty(m_notLoadedDatabase))
            {
                returnResult = CheckResult.CreateSucceededResult();
            }
            else
            {
                returnResult = CheckResult.CreateFailedResult(new string[] { m_notLoadedDatabase });
            }
            // Cleared after each call, so a failure is reported only until a subclass sets the
            // name again.
            m_notLoadedDatabase = null;
            return returnResult;
        }

        internal override void AddError(SyntaxError syntaxError)
        {
            syntaxError = new SyntaxError(syntaxError);
            UpdateLocation(syntaxError.BeginLocation, m_errorBaseLocation);
            UpdateLocation(syntaxError.EndLocation, m_errorBaseLocation);
            base.AddError(syntaxError);
        }

        internal abstract bool NeedAddErrors(MetadataHelper metadataHelper);
        #endregion
    }
}
