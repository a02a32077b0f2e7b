/*
 * Flags an OUTPUT clause whose target is either the object named in the WITH clause or a view
 * known to metadata. A WITH match reports the bare name, while a view reports the full printed
 * name. When no view is found and the target is database-qualified, the returned result is failed
 * and carries that database name. Errors travel through AddError, separately from the returned
 * result.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Check for OUTPUT clause
    /// </summary>
    internal class OutputCheck : TokenCheck
    {
        #region Fields
        /// <summary>
        /// With clause object name
        /// </summary>
        private readonly ObjectName m_withObjectName;

        /// <summary>
        /// Output table name
        /// </summary>
        private readonly ObjectName m_tableName;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="baseLocation">Base location</param>
        /// <param name="withObjectName">With table name</param>
        /// <param name="tableName">Output table name</param>
        public OutputCheck(Token token, Location baseLocation, ObjectName withObjectName, ObjectName tableName)
            : base(token, baseLocation)
        {
            m_withObjectName = withObjectName;
            m_tableName = tableName;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Check Ouput clause
        /// </summary>
        internal override CheckResult Check(MetadataHelper metadataHelper)
        {
            string fullname = null;
            // m_tableName is dereferenced without a null test, while the WITH name may be null,
            // and in that case this step is skipped. Equality is decided with the metadata helper.
            if(m_withObjectName != null && m_tableName.Equals(m_withObjectName, metadataHelper))
            {
                fullname = m_tableName.Name;
            }

            CheckResult result = CheckResult.CreateSucceededResult();
            ObjectItem view = metadataHelper.FindObject(m_tableName, SqlTypes.View);
            if (view != null)
            {
                // The view branch runs after the WITH test and overwrites fullname, so when both
                // apply the message shows the full view name.
                fullname = m_tableName.ToString();
            }else if(!string.IsNullOrEmpty(m_tableName.DatabaseName))
            {
                // No view was found for a name such as otherdb.dbo.T, so the result fails with
                // otherdb, and fullname stays as the WITH test left it.
                result = CheckResult.CreateFailedResult(m_tableName.DatabaseName);
            }

            if(fullname != null)
            {
                AddError(new SyntaxError(Resource.ERROROUTPUTTABLE, fullname, Token));
            }
            // The result can be failed while an error is also added, which happens when the WITH
            // name matches a database-qualified target that is not a view.
            return result;
        }
        #endregion
    }
}
