/*
 * Groups the audit configuration rows for one database by table and schema, and passes each
 * table's distinct change types (parsed into TableChangeType) and its config rows to a hook that
 * subclasses implement.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation.ValidationOperations
{
    public abstract class BasePerTableValidationOperation : BaseValidationOperation
    {
        /// <summary>
        /// Called once for each distinct table and schema pair, and operations holds no duplicate
        /// change types.
        /// </summary>
        protected abstract void PerTableProcessing(string tab, string schema, List<TableChangeType> operations, List<AuditConfig> tableConfig);

        public BasePerTableValidationOperation(SqlDbAccess dbAccess, string dbName)
            :base(dbAccess, dbName)
        {

        }
        protected override void ValidationProcessing(List<AuditConfig> configSettings)
        {
            // Anonymous types compare by value, so Distinct yields each table and schema pair once
            // even when several rows name it.
            foreach (var tab in configSettings.Where(ac => ac.DBName == m_DatabaseName).Select(ac => new { TableName = ac.TableName, Schema = ac.Schema }).Distinct())
            {
                var enabledOps = configSettings.Where(op => op.TableName == tab.TableName && op.Schema == tab.Schema).Select(op => op.ChangeType);
                var utill = new List<TableChangeType>();
                foreach (var op in enabledOps.Distinct())
                {
                    // Enum.Parse throws if a ChangeType string matches no TableChangeType name,
                    // which stops processing of the remaining tables.
                    utill.Add((TableChangeType)Enum.Parse(typeof(TableChangeType), op));
                }

                PerTableProcessing(tab.TableName, tab.Schema, utill, configSettings.Where(o => o.TableName == tab.TableName && o.Schema==tab.Schema).ToList());
            }
        }
    }
}
