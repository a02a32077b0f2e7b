/*
 * Groups audited operation types into SQL categories and gives each group a display name, so a
 * report can turn an OperationType into a label such as INSERT or GRANT. Static field initializers
 * build the table first. The static constructor then adds an OTHER entry under NA that holds every
 * type from Mappings.AllOperationTypes not already listed. GetOperation searches this finished
 * table, so every lookup sees the OTHER entry.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Reports.Common
{
    public class SqlOperation
    {
        /// <summary>
        /// Maps each category to its named operations, and each SqlOperation lists the
        /// OperationType values it covers. The DDL entries other than TRUNCATE take their types
        /// from Mappings.OperationTypePerSubCategory, so a missing subcategory key there makes type
        /// initialization of this class fail.
        /// </summary>
        public static Dictionary<OperationCategory, List<SqlOperation>> List = new Dictionary<OperationCategory, List<SqlOperation>>
        {
            {
                OperationCategory.DDL,
                new List<SqlOperation>
                {
                    new SqlOperation
                    {
                        Name = "CREATE",
                        SqlStatementType = Mappings.OperationTypePerSubCategory[OperationSubCategory.DDLCreate]
                    },
                    new SqlOperation
                    {
                        Name = "DROP",
                        SqlStatementType = Mappings.OperationTypePerSubCategory[OperationSubCategory.DDLDrop]
                    },
                    new SqlOperation
                    {
                        Name = "ALTER",
                        SqlStatementType =Mappings.OperationTypePerSubCategory[OperationSubCategory.DDLAlter]
                    },
                    new SqlOperation
                    {
                        Name = "TRUNCATE",
                        SqlStatementType = new[] {OperationType.TruncateConstraint}
                    }
                }
            },
            {
                OperationCategory.DML,
                new List<SqlOperation>
                {
                    new SqlOperation {Name = "SELECT", SqlStatementType = new[] {OperationType.Select}},
                    new SqlOperation
                    {
                        Name = "INSERT",
                        SqlStatementType = new[]
                        {
                            OperationType.Insert,
                            OperationType.BulkInsert,
                            OperationType.BulkInsertExec
                        }
                    },
                    new SqlOperation {Name = "UPDATE", SqlStatementType = new[] {OperationType.Update}},
                    new SqlOperation {Name = "DELETE", SqlStatementType = new[] {OperationType.Delete}},
                    new SqlOperation {Name = "MERGE", SqlStatementType = new[] {OperationType.Merge}}
                }
            },
            {
                OperationCategory.DCL,
                new List<SqlOperation>
                {
                    new SqlOperation
                    {
                        // Each DCL name covers both the plain and the Exec variant, so
                        // GetOperation(OperationType.DenyExec) returns DENY.
                        Name = "GRANT",
                        SqlStatementType = new[] {OperationType.Grant, OperationType.GrantExec}
                    },
                    new SqlOperation
                    {
                        Name = "DENY",
                        SqlStatementType = new[] {OperationType.Deny, OperationType.DenyExec}
                    },
                    new SqlOperation
                    {
                        Name = "REVOKE",
                        SqlStatementType = new[] {OperationType.Revoke, OperationType.RevokeExec}
                    }
                }
            },
            {
                OperationCategory.NA,
                new List<SqlOperation> {new SqlOperation {Name = "UNKNOWN", SqlStatementType = new[] {OperationType.SqlStatement}}}
            },
            {
                OperationCategory.Service,
                new List<SqlOperation>
                {
                    new SqlOperation {Name = "BACKUP", SqlStatementType = new[] {OperationType.Backup}},
                    new SqlOperation {Name = "RESTORE", SqlStatementType = new[] {OperationType.Restore}}
                }
            }
        };

        public string Name { get; set; }

        /// <summary>
        /// Operation types reported under Name. A type listed under two names is reported under
        /// whichever one GetOperation meets first when it scans the table.
        /// </summary>
        public IEnumerable<OperationType> SqlStatementType { get; set; }

        internal static string GetOperation(OperationType operation)
        {
            // Flattens every category's list and takes the Name of the first entry whose types
            // contain the operation. For example, BulkInsertExec gives INSERT. FirstOrDefault
            // yields null when nothing matches.
            string operationCategory =
                List.SelectMany(o => o.Value)
                    .Where(o => o.SqlStatementType.Contains(operation))
                    .Select(o => o.Name)
                    .FirstOrDefault();

            // Types that no entry covers also fall back to OTHER, including types absent from
            // Mappings.AllOperationTypes and therefore not in the added OTHER entry.
            if (StringHelper.IsNullOrWhiteSpace(operationCategory)) operationCategory = "OTHER";

            return operationCategory;
        }

        static SqlOperation()
        {
            // Static field initializers run before this body, so List is already filled here.
            // Except returns the distinct types that no entry covers.
            List<OperationType> otherOperation =
                Mappings.AllOperationTypes.Except(List.Values.SelectMany(o => o.SelectMany(p => p.SqlStatementType))).ToList();

            // Attaches the leftover types to the NA category beside UNKNOWN, so GetOperation finds
            // them by table lookup and anything that reads List sees them.
            List[OperationCategory.NA].Add(new SqlOperation {Name = "OTHER", SqlStatementType = otherOperation});

        }
    }
}
