/*
 * Maps each operation type to the SQL statement name that reports show for it, grouped by
 * operation category. The static List field is filled first with fixed entries, then the static
 * constructor adds a catch-all "OTHER" entry holding every type those entries leave out.
 * GetOperation searches all categories for the first entry whose type set holds the given type and
 * falls back to "OTHER". Because List is a public mutable static, entries added or removed later
 * change what GetOperation returns.
 */
namespace SelsaRen.Comply.Reports.Common
{
    #region Usings

    using System.Collections.Generic;
    using System.Linq;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Event;

    #endregion

    /// <summary>
    /// SQL operation
    /// </summary>
    public class SqlOperation
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type of the SQL statement.
        /// </summary>
        /// <value>
        /// The type of the SQL statement.
        /// </value>
        public IEnumerable<OperationType> SqlStatementType { get; set; }

        /// <summary>
        /// Operations grouped by category.
        /// </summary>
        /// <value>
        /// The list.
        /// </value>
        public static Dictionary<OperationCategory, List<SqlOperation>> List = new Dictionary<OperationCategory, List<SqlOperation>>
        {   
            {
                OperationCategory.Ddl, new List<SqlOperation>
                {
                    new SqlOperation { Name = "CREATE", SqlStatementType = Mappings.OperationTypePerSubCategory[OperationSubCategory.Create]},
                    new SqlOperation { Name = "DROP", SqlStatementType = Mappings.OperationTypePerSubCategory[OperationSubCategory.Drop]},
                    new SqlOperation { Name = "ALTER", SqlStatementType = Mappings.OperationTypePerSubCategory[OperationSubCategory.Alter]},
                    new SqlOperation { Name = "TRUNCATE", SqlStatementType = new[] { OperationType.TruncateTable } } 
                }
            },
            {
                OperationCategory.Dml, new List<SqlOperation>
                {
                    new SqlOperation { Name = "SELECT", SqlStatementType = new[] { OperationType.Select } },                    
                    new SqlOperation { Name = "INSERT", SqlStatementType = new[]
                            {
                                OperationType.Insert,
                                OperationType.BulkInsert,
                                OperationType.BulkInsert
                            }},
                    new SqlOperation { Name = "UPDATE", SqlStatementType = new[] { OperationType.Update } },
                    new SqlOperation { Name = "DELETE", SqlStatementType = new[] { OperationType.Delete } },
                    new SqlOperation { Name = "MERGE", SqlStatementType = new[] { OperationType.Merge } }
                }
            },
            {
                OperationCategory.Security, new List<SqlOperation>
                {
                   new SqlOperation { Name = "GRANT", SqlStatementType = new[] { OperationType.GrantDatabasePermissions, OperationType.GrantServerPermissions } },
                   new SqlOperation { Name = "DENY", SqlStatementType = new[] { OperationType.DenyDatabasePermissions, OperationType.DenyServerPermissions } },
                   new SqlOperation { Name = "REVOKE", SqlStatementType = new[] { OperationType.RevokeDatabasePermissions, OperationType.RevokeServerPermissions } }
                }
            },
            {
                OperationCategory.None, new List<SqlOperation>
                {
                    new SqlOperation { Name = "UNKNOWN", SqlStatementType = new[] { OperationType.Unknown } }
                }
            },
            {
                OperationCategory.BackupRestore, new List<SqlOperation>
                {
                    new SqlOperation { Name = "BACKUP", SqlStatementType = new[] { OperationType.Backup } },
                    new SqlOperation { Name = "RESTORE", SqlStatementType = new[] { OperationType.Restore } }
                }
            }
        };

        /// <summary>
        /// Adds the operation that covers all remaining operation types.
        /// </summary>
        static SqlOperation()
        {
            // Field initializers run before the static constructor body, so List is already
            // populated here; Except subtracts every type claimed by any entry and yields each
            // remaining type once, even if AllOperationTypes or the entries repeat a value.
            var otherTypes = Mappings.AllOperationTypes.Except(List.Values.SelectMany(o => o.SelectMany(p => p.SqlStatementType))).ToList();

            // Because OTHER holds only types no other entry lists, each known type resolves to
            // exactly one name. For example, a type found in AllOperationTypes but absent from
            // every list above ends up here, and GetOperation returns "OTHER" for it.
            List[OperationCategory.None].Add(new SqlOperation { Name = "OTHER", SqlStatementType = otherTypes });
        }

        #region Methods

        /// <summary>
        /// Gets the operation.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <returns></returns>
        internal static string GetOperation(OperationType operation)
        {
            // Entries from all categories are flattened into one sequence and the first entry
            // whose type set contains the operation wins; FirstOrDefault gives null when no entry
            // lists it.
            var opref = List.SelectMany(o => o.Value).Where(o => o.SqlStatementType.Contains(operation)).Select(o => o.Name).FirstOrDefault();

            // Handles the no-match case, such as a type that is missing from AllOperationTypes and
            // so was never put in the catch-all entry.
            if (opref.IsNullOrWhiteSpace())
            {
                // Returns the same name as the catch-all entry, so reports never receive a null or
                // blank operation name.
                opref = "OTHER";
            }

            return opref;
        }

        #endregion

    }
}
