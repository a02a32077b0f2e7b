/*
 * Builds one pre-operation trigger per table that fires for all of the table's requested change
 * types. The trigger sets CONTEXT_INFO to the table and schema names, and any existing trigger of
 * that name is dropped first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Adds triggers that will mark the context of the SQL so that additional
    /// data about schema, table, operation and other factors can be carried
    /// into the audit.
    /// </summary>
    public class AddPreOperationTriggers : BasePerTableInstallationOperation
    {
        const string CREATE_TRIGGER = @"CREATE TRIGGER {1}
ON [{0}].[{2}]
FOR {4}
AS
BEGIN
	DECLARE @Tab VARBINARY(512)
	SET @Tab = CAST('{3}' AS VARBINARY(512))
	SET CONTEXT_INFO @Tab
END";
        const string DROP_TRIGGER = "IF OBJECT_ID('{0}') IS NOT NULL DROP TRIGGER {0}";

        /// <summary>
        /// Creates an instance of the AddPreOperationTriggers class
        /// </summary>
        /// <param name="dbName"></param>
        public AddPreOperationTriggers(string dbName) : base(dbName)
        {
        }

        protected override List<InstallationOperation> TableInstallationOperation(string tableName, string schema, List<TableChangeType> operationsToAudit)
        {
            List<InstallationOperation> tableTriggers = new List<InstallationOperation>();

            StringBuilder requestedOperations = new StringBuilder();
            // Joins the upper-case change types with ", "; for example, Insert and Delete give
            // "INSERT, DELETE" for the FOR clause. The Length check keeps a separator from coming
            // before the first item.
            foreach (var changeType in operationsToAudit)
            {
                if(requestedOperations.Length > 0)
                {
                    requestedOperations.Append(", ");
                }
                requestedOperations.Append(changeType.ToString().ToUpper());
            }
            // The drop is emitted before the create so the trigger is rebuilt with the current
            // list of statement types.
            tableTriggers.Add(new InstallationOperation(string.Format(DROP_TRIGGER, NameFactory.PreTriggerNameDelimited(schema, tableName))));
            ChangedTrigger(NameFactory.PreTriggerNameNoSchema(tableName), m_databaseName, schema);
            tableTriggers.Add(new InstallationOperation(
                string.Format(CREATE_TRIGGER,
                                schema, 
                                NameFactory.PreTriggerNameDelimited(schema, tableName),
                                tableName,
                                tableName + "|" + schema + "|",
                                requestedOperations.ToString())));
            ChangedTrigger(NameFactory.PreTriggerNameNoSchema(tableName), m_databaseName, schema);
            return tableTriggers;
        }
    }
}
