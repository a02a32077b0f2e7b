using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Provides an abstraction to base operations which are performed on each table that receives an audit
    /// </summary>
    public abstract class BasePerTableInstallationOperation : BaseInstallationOperation
    {
        /// <summary>
        /// Creates an instance of the BasePerTableInstallationOperation
        /// </summary>
        /// <param name="dbName"></param>
        public BasePerTableInstallationOperation(string dbName) : base(dbName)
        {
        }
        public override List<InstallationOperation> InstallationCommand(List<AuditConfig> auditConfigs)
        {
            List<InstallationOperation> commands = new List<InstallationOperation>();
            // One pass for each distinct table and schema pair in this database.
            foreach (var tab in auditConfigs.Where(ac => ac.DBName == m_databaseName).Select(ac => new { ac.TableName, ac.Schema }).Distinct())
            {
                // Change types are filtered by database, so same-named tables in other
                // databases do not add their types here.
                var rawChangeTypes = auditConfigs.Where(op => op.DBName == m_databaseName && op.TableName == tab.TableName && op.Schema == tab.Schema).Select(op => op.ChangeType);
                List<TableChangeType> operationsToAudit = new List<TableChangeType>();
                foreach (string dbOper in rawChangeTypes.Distinct())
                {
                    // Enum.Parse throws on a change type string that does not name a
                    // TableChangeType member.
                    operationsToAudit.Add((TableChangeType)Enum.Parse(typeof(TableChangeType), dbOper));
                }

                commands.AddRange(TableInstallationOperation(tab.TableName, tab.Schema, operationsToAudit));
            }
            return commands;
        }
        /// <summary>
        /// Requires implementation of the command that will be executed once per table
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="schema"></param>
        /// <param name="operationsToAudit"></param>
        /// <returns></returns>
        protected abstract List<InstallationOperation> TableInstallationOperation(string tableName, string schema, List<TableChangeType> operationsToAudit);
    }
}
