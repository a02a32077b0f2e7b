/*
 * Translates statement-type values from the gudusoft SQL parser into the product's SqlOperation
 * categories. ToSqlOperation is an extension on TSqlStatementType, so callers write
 * value.ToSqlOperation(), and it does a single lookup in GuduToComplyMap. The table is
 * many-to-one. Dozens of parser codes collapse into broad categories such as Create, Alter and
 * Drop, while backup, restore, permission and security statements keep finer-grained operations.
 * Codes listed under the not-supported group map explicitly to Unknown, whereas a code absent from
 * the table yields the enum's default value instead.
 */
using gudusoft.gsqlparser;
using System.Collections.Generic;



namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Just adds ToSqlOperation to the TSqlStatementType.
    /// </summary>
    public static class StatementType
    {
        /// <summary>
        /// Converts the TSqlStatementType enum to Schema.SqlOperation
        /// </summary>
        /// <param name="value">The TSqlStatementType statement.</param>
        /// <returns>The matching SqlOperation.</returns>
        public static SqlOperation ToSqlOperation(this TSqlStatementType value)
        {
            // No initializer is needed because TryGetValue always assigns its out argument,
            // whether or not the key is found.
            SqlOperation op;
            // The bool result is ignored. On a miss, TryGetValue sets op to default(SqlOperation),
            // the enum's zero value, so an unmapped code never throws. For example,
            // (TSqlStatementType)4 is found and yields Update, while a value cast from an unlisted
            // number such as 300 yields the zero member.
            GuduToComplyMap.TryGetValue(value, out op);
            // Several codes share a target: 39 and 53 both give Revoke, 55 and 57 give Truncate,
            // and 210 and 211 give UpdateText. So the returned operation cannot be turned back
            // into a single parser code.
            return op;
        }

        #region data
        /// <summary>
        /// The collection initializer calls Add once per pair when the class is first used. A
        /// repeated key makes Add throw ArgumentException, which surfaces as a
        /// TypeInitializationException on first access to StatementType, so each code may appear
        /// only once. SortedDictionary keeps keys in enum-value order and looks them up in
        /// logarithmic time, so the commented grouping below only helps readers and has no effect
        /// on lookup. The field is public and not readonly, so other code can add, replace or
        /// reassign entries, and ToSqlOperation sees whatever the map holds at call time.
        /// </summary>
        public static SortedDictionary<TSqlStatementType, SqlOperation> GuduToComplyMap = new SortedDictionary<TSqlStatementType, SqlOperation>()
            {
                //Not supported
                { (TSqlStatementType)8, SqlOperation.Unknown }, 
                { (TSqlStatementType)46, SqlOperation.Unknown }, 
                { (TSqlStatementType)47, SqlOperation.Unknown }, 
                { (TSqlStatementType)49, SqlOperation.Unknown }, 
                { (TSqlStatementType)37, SqlOperation.Unknown }, 
                { (TSqlStatementType)48, SqlOperation.Unknown }, 
                { (TSqlStatementType)227, SqlOperation.Unknown }, 
                { (TSqlStatementType)228, SqlOperation.Unknown }, 
                { (TSqlStatementType)223, SqlOperation.Unknown }, 
                { (TSqlStatementType)224, SqlOperation.Unknown }, 
                { (TSqlStatementType)219, SqlOperation.Unknown }, 
                { (TSqlStatementType)212, SqlOperation.Unknown }, 
                { (TSqlStatementType)213, SqlOperation.Unknown }, 
                { (TSqlStatementType)214, SqlOperation.Unknown }, 
                { (TSqlStatementType)215, SqlOperation.Unknown }, 
                { (TSqlStatementType)203, SqlOperation.Unknown }, 
                { (TSqlStatementType)204, SqlOperation.Unknown }, 
                { (TSqlStatementType)206, SqlOperation.Unknown }, 
                { (TSqlStatementType)207, SqlOperation.Unknown }, 
                { (TSqlStatementType)208, SqlOperation.Unknown }, 
                { (TSqlStatementType)209, SqlOperation.Unknown }, 
                { (TSqlStatementType)177, SqlOperation.Unknown }, 
                { (TSqlStatementType)178, SqlOperation.Unknown }, 
                { (TSqlStatementType)179, SqlOperation.Unknown }, 
                { (TSqlStatementType)180, SqlOperation.Unknown }, 
                { (TSqlStatementType)181, SqlOperation.Unknown }, 
                { (TSqlStatementType)182, SqlOperation.Unknown }, 
                { (TSqlStatementType)183, SqlOperation.Unknown }, 
                { (TSqlStatementType)186, SqlOperation.Unknown }, 
                { (TSqlStatementType)188, SqlOperation.Unknown }, 
                { (TSqlStatementType)189, SqlOperation.Unknown }, 
                { (TSqlStatementType)200, SqlOperation.Unknown }, 
                { (TSqlStatementType)51, SqlOperation.Unknown }, 
                { (TSqlStatementType)91, SqlOperation.Unknown }, 
                { (TSqlStatementType)92, SqlOperation.Unknown }, 
                { (TSqlStatementType)95, SqlOperation.Unknown }, 
                { (TSqlStatementType)97, SqlOperation.Unknown }, 
                { (TSqlStatementType)100, SqlOperation.Unknown }, 
                { (TSqlStatementType)131, SqlOperation.Unknown }, 
                { (TSqlStatementType)132, SqlOperation.Unknown }, 
                { (TSqlStatementType)175, SqlOperation.Unknown }, 
                { (TSqlStatementType)36, SqlOperation.Unknown }, 
                { (TSqlStatementType)25, SqlOperation.Unknown }, 
                { (TSqlStatementType)220, SqlOperation.Unknown }, 
                { (TSqlStatementType)221, SqlOperation.Unknown }, 
                { (TSqlStatementType)201, SqlOperation.Unknown }, 
                { (TSqlStatementType)93, SqlOperation.Unknown }, 
                { (TSqlStatementType)94, SqlOperation.Unknown }, 
                { (TSqlStatementType)32, SqlOperation.Unknown }, 
                { (TSqlStatementType)33, SqlOperation.Unknown }, 
                { (TSqlStatementType)34, SqlOperation.Unknown }, 
                { (TSqlStatementType)35, SqlOperation.Unknown }, 
                
                //Backup
                { (TSqlStatementType)52, SqlOperation.Backup }, 
                { (TSqlStatementType)86, SqlOperation.BackupDatabase }, 
                { (TSqlStatementType)87, SqlOperation.BackupCertificate }, 
                { (TSqlStatementType)88, SqlOperation.BackupLog }, 
                { (TSqlStatementType)89, SqlOperation.BackupMasterKey }, 
                { (TSqlStatementType)90, SqlOperation.BackupServiceMasterKey }, 

                //Restore
                { (TSqlStatementType)190, SqlOperation.RestoreDatabase }, 
                { (TSqlStatementType)191, SqlOperation.RestoreFilelistOnly }, 
                { (TSqlStatementType)192, SqlOperation.RestoreHeaderonly }, 
                { (TSqlStatementType)193, SqlOperation.RestoreLabelonly }, 
                { (TSqlStatementType)194, SqlOperation.RestoreLog }, 
                { (TSqlStatementType)195, SqlOperation.RestoreMasterKey }, 
                { (TSqlStatementType)196, SqlOperation.RestoreRewindonly }, 
                { (TSqlStatementType)197, SqlOperation.RestoreServiceMasterKey }, 
                { (TSqlStatementType)198, SqlOperation.RestoreVerifyonly }, 

                //Query
                { (TSqlStatementType)2, SqlOperation.Query }, 
                { (TSqlStatementType)202, SqlOperation.Query }, 

                //Error
                { (TSqlStatementType)1, SqlOperation.Error }, 
                { (TSqlStatementType)222, SqlOperation.Error }, 
                { (TSqlStatementType)225, SqlOperation.Error }, 
                { (TSqlStatementType)187, SqlOperation.Error }, 

                //Execute
                { (TSqlStatementType)217, SqlOperation.Execute }, 
                { (TSqlStatementType)218, SqlOperation.Execute }, 
                { (TSqlStatementType)176, SqlOperation.Execute }, 

                //DML
                { (TSqlStatementType)3, SqlOperation.Delete }, 
                { (TSqlStatementType)4, SqlOperation.Update }, 
                { (TSqlStatementType)5, SqlOperation.Insert }, 
                { (TSqlStatementType)96, SqlOperation.BulkInsert }, 

                //TEXTPTR
                { (TSqlStatementType)54, SqlOperation.ReadText }, 
                { (TSqlStatementType)216, SqlOperation.WriteText }, 

                //DML but more like BULK
                { (TSqlStatementType)29, SqlOperation.Unknown }, 
                { (TSqlStatementType)211, SqlOperation.UpdateText }, 

                //Permissions
                { (TSqlStatementType)56, SqlOperation.Grant }, 
                { (TSqlStatementType)39, SqlOperation.Revoke }, 
                { (TSqlStatementType)53, SqlOperation.Revoke }, 
                { (TSqlStatementType)133, SqlOperation.Deny }, 

                //SECURITY
                { (TSqlStatementType)58, SqlOperation.AddSignature }, 
                { (TSqlStatementType)98, SqlOperation.CloseMasterKey }, 
                { (TSqlStatementType)99, SqlOperation.CloseSymmetricKey }, 
                { (TSqlStatementType)184, SqlOperation.OpenMasterKey }, 
                { (TSqlStatementType)185, SqlOperation.OpenSymmetricKey }, 
                { (TSqlStatementType)199, SqlOperation.Revert }, 
                { (TSqlStatementType)205, SqlOperation.SetUser }, 

                //DBCC and TRUNCATE
                { (TSqlStatementType)50, SqlOperation.Dbcc }, //CHECKDB, etc.
                { (TSqlStatementType)55, SqlOperation.Truncate },
                { (TSqlStatementType)57, SqlOperation.Truncate },
                { (TSqlStatementType)210, SqlOperation.UpdateText }, 

                //Triggers - Enable and Disable
                { (TSqlStatementType)134, SqlOperation.DisableTrigger },
                { (TSqlStatementType)174, SqlOperation.EnableTrigger },

                //Create
                { (TSqlStatementType)16, SqlOperation.Create }, 
                { (TSqlStatementType)17, SqlOperation.Create }, 
                { (TSqlStatementType)18, SqlOperation.Create }, 
                { (TSqlStatementType)26, SqlOperation.Create }, 
                { (TSqlStatementType)6, SqlOperation.Create }, 
                { (TSqlStatementType)7, SqlOperation.Create }, 
                { (TSqlStatementType)9, SqlOperation.Create }, 
                { (TSqlStatementType)38, SqlOperation.Create }, 
                { (TSqlStatementType)40, SqlOperation.Create }, 
                { (TSqlStatementType)41, SqlOperation.Create }, 
                { (TSqlStatementType)42, SqlOperation.Create }, 
                { (TSqlStatementType)101, SqlOperation.Create }, 
                { (TSqlStatementType)102, SqlOperation.Create }, 
                { (TSqlStatementType)103, SqlOperation.Create }, 
                { (TSqlStatementType)104, SqlOperation.Create }, 
                { (TSqlStatementType)105, SqlOperation.Create }, 
                { (TSqlStatementType)106, SqlOperation.Create }, 
                { (TSqlStatementType)107, SqlOperation.Create }, 
                { (TSqlStatementType)108, SqlOperation.Create }, 
                { (TSqlStatementType)109, SqlOperation.Create }, 
                { (TSqlStatementType)110, SqlOperation.Create }, 
                { (TSqlStatementType)111, SqlOperation.Create }, 
                { (TSqlStatementType)112, SqlOperation.Create }, 
                { (TSqlStatementType)113, SqlOperation.Create }, 
                { (TSqlStatementType)114, SqlOperation.Create }, 
                { (TSqlStatementType)115, SqlOperation.Create }, 
                { (TSqlStatementType)116, SqlOperation.Create }, 
                { (TSqlStatementType)117, SqlOperation.Create }, 
                { (TSqlStatementType)118, SqlOperation.Create }, 
                { (TSqlStatementType)119, SqlOperation.Create }, 
                { (TSqlStatementType)120, SqlOperation.Create }, 
                { (TSqlStatementType)121, SqlOperation.Create }, 
                { (TSqlStatementType)122, SqlOperation.Create }, 
                { (TSqlStatementType)123, SqlOperation.Create }, 
                { (TSqlStatementType)124, SqlOperation.Create }, 
                { (TSqlStatementType)125, SqlOperation.Create }, 
                { (TSqlStatementType)126, SqlOperation.Create }, 
                { (TSqlStatementType)127, SqlOperation.Create }, 
                { (TSqlStatementType)128, SqlOperation.Create }, 
                { (TSqlStatementType)129, SqlOperation.Create }, 
                { (TSqlStatementType)130, SqlOperation.Create }, 

                //Alter
                { (TSqlStatementType)31, SqlOperation.Alter }, 
                { (TSqlStatementType)43, SqlOperation.Alter }, 
                { (TSqlStatementType)44, SqlOperation.Alter }, 
                { (TSqlStatementType)45, SqlOperation.Alter }, 
                { (TSqlStatementType)59, SqlOperation.Alter }, 
                { (TSqlStatementType)60, SqlOperation.Alter }, 
                { (TSqlStatementType)61, SqlOperation.Alter }, 
                { (TSqlStatementType)62, SqlOperation.Alter }, 
                { (TSqlStatementType)63, SqlOperation.Alter }, 
                { (TSqlStatementType)64, SqlOperation.Alter }, 
                { (TSqlStatementType)65, SqlOperation.Alter }, 
                { (TSqlStatementType)66, SqlOperation.Alter }, 
                { (TSqlStatementType)67, SqlOperation.Alter }, 
                { (TSqlStatementType)68, SqlOperation.Alter }, 
                { (TSqlStatementType)69, SqlOperation.Alter }, 
                { (TSqlStatementType)70, SqlOperation.Alter }, 
                { (TSqlStatementType)71, SqlOperation.Alter }, 
                { (TSqlStatementType)72, SqlOperation.Alter }, 
                { (TSqlStatementType)73, SqlOperation.Alter }, 
                { (TSqlStatementType)74, SqlOperation.Alter }, 
                { (TSqlStatementType)75, SqlOperation.Alter }, 
                { (TSqlStatementType)76, SqlOperation.Alter }, 
                { (TSqlStatementType)77, SqlOperation.Alter }, 
                { (TSqlStatementType)78, SqlOperation.Alter }, 
                { (TSqlStatementType)79, SqlOperation.Alter }, 
                { (TSqlStatementType)80, SqlOperation.Alter }, 
                { (TSqlStatementType)81, SqlOperation.Alter }, 
                { (TSqlStatementType)82, SqlOperation.Alter }, 
                { (TSqlStatementType)83, SqlOperation.Alter }, 
                { (TSqlStatementType)84, SqlOperation.Alter }, 
                { (TSqlStatementType)85, SqlOperation.Alter }, 

                //Drop
                { (TSqlStatementType)10, SqlOperation.Drop }, 
                { (TSqlStatementType)11, SqlOperation.Drop }, 
                { (TSqlStatementType)27, SqlOperation.Drop }, 
                { (TSqlStatementType)28, SqlOperation.Drop }, 
                { (TSqlStatementType)30, SqlOperation.Drop }, 
                { (TSqlStatementType)135, SqlOperation.Drop }, 
                { (TSqlStatementType)136, SqlOperation.Drop }, 
                { (TSqlStatementType)137, SqlOperation.Drop }, 
                { (TSqlStatementType)138, SqlOperation.Drop }, 
                { (TSqlStatementType)139, SqlOperation.Drop }, 
                { (TSqlStatementType)140, SqlOperation.Drop }, 
                { (TSqlStatementType)141, SqlOperation.Drop }, 
                { (TSqlStatementType)142, SqlOperation.Drop }, 
                { (TSqlStatementType)143, SqlOperation.Drop }, 
                { (TSqlStatementType)144, SqlOperation.Drop }, 
                { (TSqlStatementType)145, SqlOperation.Drop }, 
                { (TSqlStatementType)146, SqlOperation.Drop }, 
                { (TSqlStatementType)147, SqlOperation.Drop }, 
                { (TSqlStatementType)148, SqlOperation.Drop }, 
                { (TSqlStatementType)149, SqlOperation.Drop }, 
                { (TSqlStatementType)150, SqlOperation.Drop }, 
                { (TSqlStatementType)151, SqlOperation.Drop }, 
                { (TSqlStatementType)152, SqlOperation.Drop }, 
                { (TSqlStatementType)153, SqlOperation.Drop }, 
                { (TSqlStatementType)154, SqlOperation.Drop }, 
                { (TSqlStatementType)155, SqlOperation.Drop }, 
                { (TSqlStatementType)156, SqlOperation.Drop }, 
                { (TSqlStatementType)157, SqlOperation.Drop }, 
                { (TSqlStatementType)158, SqlOperation.Drop }, 
                { (TSqlStatementType)159, SqlOperation.Drop }, 
                { (TSqlStatementType)160, SqlOperation.Drop }, 
                { (TSqlStatementType)161, SqlOperation.Drop }, 
                { (TSqlStatementType)162, SqlOperation.Drop }, 
                { (TSqlStatementType)163, SqlOperation.Drop }, 
                { (TSqlStatementType)164, SqlOperation.Drop }, 
                { (TSqlStatementType)165, SqlOperation.Drop }, 
                { (TSqlStatementType)166, SqlOperation.Drop }, 
                { (TSqlStatementType)167, SqlOperation.Drop }, 
                { (TSqlStatementType)168, SqlOperation.Drop }, 
                { (TSqlStatementType)169, SqlOperation.Drop }, 
                { (TSqlStatementType)170, SqlOperation.Drop }, 
                { (TSqlStatementType)171, SqlOperation.Drop }, 
                { (TSqlStatementType)172, SqlOperation.Drop }, 
                { (TSqlStatementType)173, SqlOperation.Drop }, 
                { (TSqlStatementType)226, SqlOperation.Drop }, 
            };
        #endregion
    }
}
