namespace SelsaRen.Common.OfflineMetadata.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Common.OfflineMetadata.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Adding rows count don&apos;t fit column&apos;s size.
        /// </summary>
        internal static string AddingObjectsCountDontFitColumnsSize {
            get {
                return ResourceManager.GetString("AddingObjectsCountDontFitColumnsSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup version is not supported..
        /// </summary>
        internal static string BackupVersionNotSupported {
            get {
                return ResourceManager.GetString("BackupVersionNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create bitwise expression with unsupported destination type.
        /// </summary>
        internal static string CantCreateBitwiseExpressionDestinationType {
            get {
                return ResourceManager.GetString("CantCreateBitwiseExpressionDestinationType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t create operation without operands!!.
        /// </summary>
        internal static string CantCreateOperationWithoutOperands {
            get {
                return ResourceManager.GetString("CantCreateOperationWithoutOperands", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Backup cannot be loaded. 
        ///Error message: {0}.
        /// </summary>
        internal static string CantLoadBackup {
            get {
                return ResourceManager.GetString("CantLoadBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data cannot be loaded from backup. 
        ///Error message: {0}.
        /// </summary>
        internal static string CantLoadDataFromBackup {
            get {
                return ResourceManager.GetString("CantLoadDataFromBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data cannot be loaded from data source. 
        ///Error message: {0}.
        /// </summary>
        internal static string CantLoadDataFromDataSource {
            get {
                return ResourceManager.GetString("CantLoadDataFromDataSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t modify column list as we try to modify locked evaluator.
        /// </summary>
        internal static string CantModifyColumnList {
            get {
                return ResourceManager.GetString("CantModifyColumnList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t resolve column for join condition collection.
        /// </summary>
        internal static string CantResolveColumnInJoin {
            get {
                return ResourceManager.GetString("CantResolveColumnInJoin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t use expression like join condition.
        /// </summary>
        internal static string CantUseExpressionInJoin {
            get {
                return ResourceManager.GetString("CantUseExpressionInJoin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column already exitst.
        /// </summary>
        internal static string ColumnAlreadyExists {
            get {
                return ResourceManager.GetString("ColumnAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column not found.
        /// </summary>
        internal static string ColumnNotFound {
            get {
                return ResourceManager.GetString("ColumnNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t compare value &apos;{0}&apos; with type {1} to value &apos;{2}&apos; with type {3}.
        /// </summary>
        internal static string CouldntCompareValuesWithType {
            get {
                return ResourceManager.GetString("CouldntCompareValuesWithType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t convert value &quot;{0}&quot; ({2}) to type &quot;{1}&quot;.
        /// </summary>
        internal static string CouldntConvertValue {
            get {
                return ResourceManager.GetString("CouldntConvertValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t evaluate expression on null row.
        /// </summary>
        internal static string CouldntEvaluateOnNullRow {
            get {
                return ResourceManager.GetString("CouldntEvaluateOnNullRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t evaluate unary arithmetic expression with operator {0}!!.
        /// </summary>
        internal static string CouldntEvaluateUnaryArithmeticExpression {
            get {
                return ResourceManager.GetString("CouldntEvaluateUnaryArithmeticExpression", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t loda data from binary stream.
        /// </summary>
        internal static string CouldntLoadDataFromBinaryStream {
            get {
                return ResourceManager.GetString("CouldntLoadDataFromBinaryStream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t load data from column type &quot;{0}&quot;.
        /// </summary>
        internal static string CouldntLoadDataFromCoulmnType {
            get {
                return ResourceManager.GetString("CouldntLoadDataFromCoulmnType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t union table with different columns count.
        /// </summary>
        internal static string CouldntUnionTableWithDifferentColumnsCount {
            get {
                return ResourceManager.GetString("CouldntUnionTableWithDifferentColumnsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couldn&apos;t union table with different column types.
        /// </summary>
        internal static string CouldntUnionTableWithDifferentColumnType {
            get {
                return ResourceManager.GetString("CouldntUnionTableWithDifferentColumnType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Join keys count is not equal in evaluator..
        /// </summary>
        internal static string CountColumnInJoinKeysNotEquals {
            get {
                return ResourceManager.GetString("CountColumnInJoinKeysNotEquals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data source cannot be loaded.
        /// </summary>
        internal static string InvalidDataSource {
            get {
                return ResourceManager.GetString("InvalidDataSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot find column in left data source.
        /// </summary>
        internal static string NotFoundColumnInLeftDS {
            get {
                return ResourceManager.GetString("NotFoundColumnInLeftDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot find column in right data source.
        /// </summary>
        internal static string NotFoundColumnInRightDS {
            get {
                return ResourceManager.GetString("NotFoundColumnInRightDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknow grid level.
        /// </summary>
        internal static string UnknowGridLevel {
            get {
                return ResourceManager.GetString("UnknowGridLevel", resourceCulture);
            }
        }
    }
}
