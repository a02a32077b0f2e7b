/*
 * Sorts audit config entries into valid and invalid lists by checking that each configured table
 * column exists in the target database. ValidateConfig must run before ValidConfigs is read,
 * because the lists are filled only there. Calling it a second time appends every entry again.
 */
using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using Messages = SelsaRen.Audit.BeforeAfter.AppLogic.Properties.Messages;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation
{
    public class ValidateConfigSet
    {
        /// <summary>
        /// Placeholders are table, column and schema in that order; EscapeSqlLiteral doubles the
        /// single quotes in each before formatting.
        /// </summary>
        private const string CONFIG_ITEM_VALIDATE_QUERY = @"SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS
WHERE TABLE_NAME = '{0}' AND COLUMN_NAME = '{1}' AND TABLE_SCHEMA = '{2}'";

        private List<AuditConfig> m_AuditConfig;
        private List<AuditConfig> m_InvalidConfigurations;
        private List<AuditConfig> m_ValidConfigurations;

        private SqlDbAccess m_dbAccess;

        public ValidateConfigSet(List<AuditConfig> configToValidate, SqlDbAccess dbAccess)
        {
            m_AuditConfig = configToValidate;
            m_ValidConfigurations = new List<AuditConfig>();
            m_InvalidConfigurations = new List<AuditConfig>();
            m_dbAccess = dbAccess;
        }

        public IEnumerable<AuditConfig> ValidConfigs => m_ValidConfigurations;
    


        /// <summary>
        /// A missing column gives a non-fatal InstallationError and puts the entry on the invalid
        /// list. For example, if column Price is absent from dbo.Orders, one error names Price,
        /// Orders and dbo.
        /// </summary>
        public List<InstallationError> ValidateConfig()
        {
            var errors = new List<InstallationError>();

            foreach (var candidate in m_AuditConfig)
            {
                if (!m_dbAccess.RecordPresent(string.Format(CONFIG_ITEM_VALIDATE_QUERY, EscapeSqlLiteral(candidate.TableName), EscapeSqlLiteral(candidate.ColumnName), EscapeSqlLiteral(candidate.Schema))))
                {
                    errors.Add(new InstallationError
                    {
                        IsFatalError = false,
                        ErrorDescription = string.Format(Messages.InvalidConfigItem, candidate.ColumnName, candidate.TableName, candidate.Schema)
                    });
                    m_InvalidConfigurations.Add(candidate);
                }
                else
                {
                    m_ValidConfigurations.Add(candidate);
                }
            }
            return errors;
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubling quotes keeps a name such as Cust'Notes inside the literal as 'Cust''Notes';
            // null stays null.
            return value?.Replace("'", "''");
        }
    }
}
