/*
 * Compares the argument count given to the constructor with the parameter count that metadata
 * holds for the function, procedure or aggregate the token names, and adds a wrong-argument-count
 * error when they differ. Check returns a succeeded result in every case, so any finding reaches
 * the caller only through AddError.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Method for checking function invalid parameters count
    /// </summary>
    internal class FunctionParametersCountCheck : TokenCheck
    {
        #region Fields
        /// <summary>
        /// Parameter count
        /// </summary>
        private readonly int m_parameterCount;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="baseLocation">Text location</param>
        /// <param name="parameterCount">Parameter count</param>
        public FunctionParametersCountCheck(Token token, Location baseLocation, int parameterCount)
            : base(token, baseLocation)
        {
            m_parameterCount = parameterCount;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Check parameter count
        /// </summary>
        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            ObjectName objectName = ObjectName.GetObjectName(Token);
            // The lookup covers only function, procedure and aggregate kinds, so a name that
            // resolves to nothing yields a null item and no error from this check.
            ObjectItem item = metadataHelper.FindObject(objectName,
                SqlTypes.FunctionObject | SqlTypes.Procedure | SqlTypes.Aggregate);
            // A negative ParametersCount is taken as no count to compare against. For example, a
            // stored count of 2 with 3 arguments passed raises the error, while a stored count of
            // -1 with 3 passed does not.
            if (item != null && item.ParametersCount >= 0
                && m_parameterCount != item.ParametersCount)
            {
                // The message is built from the long object name and the count that metadata
                // expects, and it highlights the checked token.
                SyntaxError error = new SyntaxError(Resource.ERRORWRONGARGUMENTCOUNT, ParsedTreeHelper.GetLongObjectName(Token),
                                                    item.ParametersCount, Token);
                AddError(error);
            }
            return CheckResult.CreateSucceededResult();
        }
        #endregion
    }
}
