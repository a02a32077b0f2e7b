/*
 * Decides, for one catalog object found in both compared databases, which aspects of its
 * definition differ, and returns a DiffItem with one flag per DiffCode. CreateDifferenceDetector
 * picks a detector method from the object's SqlObjClass. Most detectors first call
 * DetectDifferencesObject for the extended-property and permission flags, then add their own
 * flags. They do this only when both SqlObject1 and SqlObject2 cast to the model class for the
 * project's ComparisonCompatibilityLevel. The level (and, in several methods, the
 * IsSql2005/2008/2016Compatible switches or the None value) chooses between legacy and newer model
 * classes, so the same object kind can be compared on different property sets.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Holds only static members: a factory that returns a detector delegate, plus the per-class
    /// detectors and one private helper. Nothing here keeps state between calls; every detector
    /// reads the CatalogObject and its CurrentProject and builds a fresh DiffItem.
    /// </summary>
    internal abstract class DifferenceDetector
    {
        /// <summary>
        /// Maps an object class to the static detector that compares objects of that class. Several
        /// classes can share one detector. Any SqlObjClass value without a case here falls through
        /// to a null return, so callers must check the delegate before invoking it.
        /// </summary>
        internal static DelegateOnDetectDifferences CreateDifferenceDetector(SqlObjClass objectClass)
        {
            switch (objectClass)
            {
                case SqlObjClass.Default:
                    return DetectDifferencesDefault;
                case SqlObjClass.Rule:
                    return DetectDifferencesRule;
                case SqlObjClass.DataType:
                    return DetectDifferencesDataType;
                case SqlObjClass.Procedure:
                    return DetectDifferencesProcedure;
                case SqlObjClass.Table:
                    return DetectDifferencesTable;
                case SqlObjClass.Trigger:
                    return DetectDifferencesTrigger;
                case SqlObjClass.Function:
                    return DetectDifferencesFunction;
                case SqlObjClass.View:
                    return DetectDifferencesView;
                case SqlObjClass.User:
                    return DetectDifferencesUser;
                case SqlObjClass.AppRole:
                // AppRole and Role both go to DetectDifferencesRole, which then tells them apart
                // by the role's RoleType.
                case SqlObjClass.Role:
                    return DetectDifferencesRole;
                case SqlObjClass.Schema:
                    return DetectDifferencesSchema;
                case SqlObjClass.Credential:
                    return DetectDifferencesCredential;
                case SqlObjClass.XmlSchemaCollection:
                    return DetectDifferencesXmlSchemaCollection;
                case SqlObjClass.FulltextCatalog:
                    return DetectDifferencesFulltextCatalog;
                case SqlObjClass.Synonym:
                    return DetectDifferencesSynonym;
                case SqlObjClass.DDLTrigger:
                    return DetectDifferencesDDLTrigger;
                case SqlObjClass.PartitionFunction:
                    return DetectDifferencesPartitionFunction;
                case SqlObjClass.PartitionScheme:
                    return DetectDifferencesPartitionScheme;
                case SqlObjClass.Service:
                    return DetectDifferencesService;
                case SqlObjClass.Route:
                    return DetectDifferencesRoute;
                case SqlObjClass.Queue:
                    return DetectDifferencesQueue;
                case SqlObjClass.MessageType:
                    return DetectDifferencesMessageType;
                case SqlObjClass.Contract:
                    return DetectDifferencesContract;
                case SqlObjClass.Assembly:
                    return DetectDifferencesAssembly;
                case SqlObjClass.EventNotification:
                    return DetectDifferencesEventNotification;
                case SqlObjClass.RemoteServiceBinding:
                    return DetectDifferencesRemoteServiceBinding;
                case SqlObjClass.FulltextStopList:
                    return DetectDifferencesFulltextStoplist;
                case SqlObjClass.Sequence:
                    return DetectDifferencesSequence;
                case SqlObjClass.SearchPropertyList:
                    return DetectDifferencesSearchPropertyList;
                // Unknown is mapped to the database-properties detector, which compares only
                // extended properties and not permissions.
                case SqlObjClass.Unknown:
                    return DetectDifferencesDatabaseProperties;
                case SqlObjClass.ExternalDataSource:
                    return DetectDifferencesExternalDataSource;
                case SqlObjClass.ExternalFileFormat:
                    return DetectDifferencesExternalFileFormat;
            }

            // Reached for every class not listed above; no detector exists for it, and the null
            // reaches the caller unchanged.
            return null;
        }

        /// <summary>
        /// Baseline comparison shared by most detectors: it sets only the ExtendedProperties and
        /// Permissions flags. A flag is true when the matching ComparisonHelper equality check
        /// returns false.
        /// </summary>
        internal static DiffItem DetectDifferencesObject(CatalogObject obj)
        {
            // A null object or one that exists on only one side gives a DiffItem built with false,
            // with no flag set by this method. Callers go on to their own casts, which decide
            // whether anything more is compared.
            if (obj == null)
                return new DiffItem(false);

            if (obj.InBoth == false)
                return new DiffItem(false);

            SqlObject sqlObj1 = obj.SqlObject1;
            SqlObject sqlObj2 = obj.SqlObject2;

            DiffItem diffItem = new DiffItem(false);

            // The CatalogObject itself is passed along with both SqlObjects so the helpers can
            // reach the project's options.
            diffItem.Set(DiffCode.ExtendedProperties, !ComparisonHelper.IsExPropertiesEqual(sqlObj1, sqlObj2, obj));
            diffItem.Set(DiffCode.Permissions, !ComparisonHelper.IsPermissionsEqual(sqlObj1, sqlObj2, obj));
            return diffItem;
        }

        /// <summary>
        /// Same baseline as DetectDifferencesObject, but used by DetectDifferencesTable when the
        /// two databases report different ServerVersion values. The extended-property comparison
        /// changes when one side is version 80 and the other is higher.
        /// </summary>
        internal static DiffItem DetectDifferencesObjectWithDifferentServerVersion(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            if (obj.InBoth == false)
                return new DiffItem(false);

            SqlObject sqlObj1 = obj.SqlObject1;
            SqlObject sqlObj2 = obj.SqlObject2;

            DiffItem diffItem = new DiffItem(false);

            // The test is symmetric: either database may be the one at 80. If both are at 80, or
            // neither is, the plain IsExPropertiesEqual comparison runs instead.
            if ((obj.CurrentProject.Database1.ServerVersion == 80 && obj.CurrentProject.Database2.ServerVersion > 80) ||
                (obj.CurrentProject.Database2.ServerVersion == 80 && obj.CurrentProject.Database1.ServerVersion > 80))
            {
                //Extended properties are attached to table on AFTER Sql 2000
                diffItem.Set(DiffCode.ExtendedProperties, !ComparisonHelper.IsExPropertiesEqualIgnoreStatistics(sqlObj1, sqlObj2, obj));
            }
            else
                diffItem.Set(DiffCode.ExtendedProperties, !ComparisonHelper.IsExPropertiesEqual(sqlObj1, sqlObj2, obj));

            // Permissions are compared the same way whatever the server versions are.
            diffItem.Set(DiffCode.Permissions, !ComparisonHelper.IsPermissionsEqual(sqlObj1, sqlObj2, obj));
            return diffItem;
        }

        /// <summary>
        /// Defaults have no properties beyond their body. The compatibility level only chooses
        /// whether SqlDefault or Sql2005Default is the class both sides must cast to before bodies
        /// are compared.
        /// </summary>
        internal static DiffItem DetectDifferencesDefault(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Unlike most detectors below, this test does not exclude
            // ScriptCompatibilityLevel.None, so None goes to whichever branch its enum ordering
            // selects.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < ScriptCompatibilityLevel.Sql2005)
            {
                SqlDefault sourceObj = obj.SqlObject1 as SqlDefault;
                SqlDefault targetObj = obj.SqlObject2 as SqlDefault;

                // If either side fails the cast, Body is left as DetectDifferencesObject returned
                // it and only the baseline flags are reported.
                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                }
            }
            else
            {
                Sql2005Default sourceObj = obj.SqlObject1 as Sql2005Default;
                Sql2005Default targetObj = obj.SqlObject2 as Sql2005Default;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Rules follow the same pattern as defaults: the level picks SqlRule or Sql2005Rule, and
        /// only the body is compared beyond the baseline.
        /// </summary>
        internal static DiffItem DetectDifferencesRule(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // As with defaults, None is not tested here, so its enum position decides the branch.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < ScriptCompatibilityLevel.Sql2005)
            {
                SqlRule sourceObj = obj.SqlObject1 as SqlRule;
                SqlRule targetObj = obj.SqlObject2 as SqlRule;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                }
            }
            else
            {
                Sql2005Rule sourceObj = obj.SqlObject1 as Sql2005Rule;
                Sql2005Rule targetObj = obj.SqlObject2 as Sql2005Rule;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Compares user-defined data types. A legacy branch covers levels below Sql2005 other than
        /// None. The other branch covers Sql2005-style types, optional bound objects and CLR
        /// assembly data, owner, max length and, at Sql2008R2 or None, user-defined table types.
        /// </summary>
        internal static DiffItem DetectDifferencesDataType(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // None is excluded here so that a level-less comparison always uses the Sql2005Type
            // branch.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < ScriptCompatibilityLevel.Sql2005 && obj.CurrentProject.ComparisonCompatibilityLevel != ScriptCompatibilityLevel.None)
            {
                SqlDataType sourceObj = obj.SqlObject1 as SqlDataType;
                SqlDataType targetObj = obj.SqlObject2 as SqlDataType;

                if (sourceObj != null && targetObj != null)
                {
                    // Each property maps to one flag; note that Precision drives the Size flag,
                    // not MaxLength, in this branch.
                    diffItem.Set(DiffCode.BaseType, (sourceObj.NativeType != targetObj.NativeType));
                    diffItem.Set(DiffCode.Nullable, (sourceObj.AllowNulls != targetObj.AllowNulls));
                    diffItem.Set(DiffCode.Scale, (sourceObj.Scale != targetObj.Scale));
                    diffItem.Set(DiffCode.Size, (sourceObj.Precision != targetObj.Precision));
                    // Bound defaults and rules are compared through helpers that take the
                    // CatalogObject for project context rather than by direct equality.
                    diffItem.Set(DiffCode.BoundDefault, !ComparisonHelper.IsBoundDefaultsEqual(sourceObj.BoundDefault, targetObj.BoundDefault, obj));
                    diffItem.Set(DiffCode.BoundRule, !ComparisonHelper.IsBoundRulesEqual(sourceObj.BoundRule, targetObj.BoundRule, obj));
                }

                //Check for CLR types
                Sql2005Type sourceType = obj.SqlObject1 as Sql2005Type;
                Sql2005Type targetType = obj.SqlObject2 as Sql2005Type;
                // A CLR assembly type on either side forces BaseType to true even if both casts to
                // SqlDataType succeeded and the native types matched, because the legacy model has
                // no way to compare assembly types.
                if ((sourceType != null && sourceType.IsAssemblyType) ||
                    (targetType != null && targetType.IsAssemblyType))
                {
                    diffItem.Set(DiffCode.BaseType, true);
                }
            }
            else
            {
                // Every flag in this branch depends on both sides being Sql2005Type; if either
                // cast fails, only the baseline flags are returned.
                Sql2005Type sourceObj = obj.SqlObject1 as Sql2005Type;
                Sql2005Type targetObj = obj.SqlObject2 as Sql2005Type;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.BaseType, (sourceObj.NativeType != targetObj.NativeType));
                    diffItem.Set(DiffCode.Nullable, (sourceObj.AllowNulls != targetObj.AllowNulls));
                    diffItem.Set(DiffCode.Scale, (sourceObj.Scale != targetObj.Scale));
                    diffItem.Set(DiffCode.Size, (sourceObj.Precision != targetObj.Precision));
                    // Under None the bound default, bound rule, assembly name and assembly class
                    // flags are not compared at all and stay as the baseline left them.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel != ScriptCompatibilityLevel.None)
                    {
                        diffItem.Set(DiffCode.BoundDefault, !ComparisonHelper.IsBoundDefaultsEqual(sourceObj.BoundDefault, targetObj.BoundDefault, obj));
                        diffItem.Set(DiffCode.BoundRule, !ComparisonHelper.IsBoundRulesEqual(sourceObj.BoundRule, targetObj.BoundRule, obj));
                        diffItem.Set(DiffCode.Assembly, sourceObj.AssemblyName != targetObj.AssemblyName);
                        diffItem.Set(DiffCode.AssemblyClass, sourceObj.AssemblyClass != targetObj.AssemblyClass);
                    }

                    // Owner is compared for both None and explicit levels, unlike the bound-object
                    // and assembly flags just above.
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));

                    // When the source native type falls into a class for which ClassNativeType
                    // returns something other than None, Size is set again from MaxLength. This
                    // comes after the Precision-based setting above, so for those types MaxLength
                    // is what decides Size.
                    if (SqlDataType.ClassNativeType(sourceObj.NativeType, true) != ClassOfNativeType.None)
                        diffItem.Set(DiffCode.Size, (sourceObj.MaxLength != targetObj.MaxLength));

                    //Table types (user defined)
                    if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2008R2
                        || obj.CurrentProject.ComparisonCompatibilityLevel == ScriptCompatibilityLevel.None)
                    {
                        // Table types need the Sql2008Type model; if either side is an older type
                        // class, no table-type flags are touched.
                        Sql2008Type sourceTable = obj.SqlObject1 as Sql2008Type;
                        Sql2008Type targetTable = obj.SqlObject2 as Sql2008Type;

                        if (sourceTable != null && targetTable != null)
                        {
                            // The full table-type comparison runs only when both sides are table
                            // types and both carry a TableTypeObject. A table type paired with a
                            // non-table type goes to the else-if below; a table type missing its
                            // TableTypeObject goes to neither branch.
                            if (sourceTable.IsTableType && sourceTable.TableTypeObject != null && targetTable.IsTableType && targetTable.TableTypeObject != null)
                            {
                                //Nullable is not applicable on table types
                                diffItem.Set(DiffCode.Nullable, false);

                                // The three ignore options of the source formatter are saved so
                                // they can be put back once the table-type comparisons finish.
                                // Only sourceTable.Formater is changed; the target's formatter
                                // keeps its own options.
                                bool indexesName = sourceTable.Formater.Options.IgnoreIndexesName;
                                bool constraintsName = sourceTable.Formater.Options.IgnoreConstraintNames;
                                bool fileGroupNames = sourceTable.Formater.Options.IgnoreFileGroups;

                                // Forcing these options to true means constraint, index and
                                // filegroup naming is set to be ignored while the column, key,
                                // unique, check and identity comparisons below run.
                                sourceTable.Formater.Options.IgnoreIndexesName = true;
                                sourceTable.Formater.Options.IgnoreConstraintNames = true;
                                sourceTable.Formater.Options.IgnoreFileGroups = true;

                                // Extended properties and columns are compared only when a
                                // compatibility level is set; under None both flags keep the
                                // values from the baseline or from earlier in this method.
                                if (obj.CurrentProject.ComparisonCompatibilityLevel != ScriptCompatibilityLevel.None)
                                {
                                    diffItem.Set(DiffCode.ExtendedProperties, !ComparisonHelper.IsExPropertiesEqual(sourceTable, targetTable, obj));
                                    diffItem.Set(DiffCode.Columns, !ComparisonHelper.IsEqualColumns(sourceTable.TableTypeObject, targetTable.TableTypeObject, obj));
                                }

                                // Primary keys and uniques use the generic collection comparer
                                // with an element comparer passed in, so each key or unique of the
                                // table type is matched by that comparer.
                                diffItem.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsSubObjectsCollectionsEqual(sourceTable.TableTypeObject.PrimaryKeys, targetTable.TableTypeObject.PrimaryKeys, obj,
                                                                                                                 ComparisonHelper.IsPrimaryKeysDataTypeEqual));
                                diffItem.Set(DiffCode.Unique, !ComparisonHelper.IsSubObjectsCollectionsEqual(sourceTable.TableTypeObject.Uniques, targetTable.TableTypeObject.Uniques, obj,
                                                                                                             ComparisonHelper.IsUniquesEqual));
                                diffItem.Set(DiffCode.CheckConstraints, !ComparisonHelper.IsCheckConstraintsEqual(sourceTable.TableTypeObject, targetTable.TableTypeObject, obj));

                                diffItem.Set(DiffCode.Identities, !ComparisonHelper.IsIdentitiesEqual(sourceTable.TableTypeObject, targetTable.TableTypeObject));

                                //Memory-optimized tables
                                Sql2014Type sourceTable2014 = obj.SqlObject1 as Sql2014Type;
                                // The memory-optimized check needs both sides to be Sql2014Type;
                                // for older type classes MemoryOptimizedTable is left untouched.
                                Sql2014Type targeTable2014 = obj.SqlObject2 as Sql2014Type;

                                if (sourceTable2014 != null && targeTable2014 != null)
                                {
                                    diffItem.Set(DiffCode.MemoryOptimizedTable, sourceTable2014.IsMemoryOptimized != targeTable2014.IsMemoryOptimized);
                                }

                                // Restores the source formatter options saved above, so later
                                // comparisons that use the same formatter see the user's own
                                // settings again.
                                sourceTable.Formater.Options.IgnoreIndexesName = indexesName;
                                sourceTable.Formater.Options.IgnoreConstraintNames = constraintsName;
                                sourceTable.Formater.Options.IgnoreFileGroups = fileGroupNames;
                            }
                            else if (sourceTable.IsTableType != targetTable.IsTableType)
                            {
                                // One side is a table type and the other is not, so the kinds
                                // differ outright. BaseType is set true and the column-style flags
                                // set earlier are cleared, so only the kind change is reported,
                                // not its side effects on scale, size or nullability.
                                diffItem.Set(DiffCode.BaseType, true);
                                diffItem.Set(DiffCode.Nullable, false);
                                diffItem.Set(DiffCode.Scale, false);
                                diffItem.Set(DiffCode.Size, false);
                                diffItem.Set(DiffCode.Columns, false);
                                diffItem.Set(DiffCode.PrimaryKey, false);
                                diffItem.Set(DiffCode.Unique, false);
                                diffItem.Set(DiffCode.CheckConstraints, false);
                                diffItem.Set(DiffCode.Identities, false);
                            }
                        }
                    }
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Compares stored procedures: body, ANSI settings and parameters in both branches, owner
        /// in the Sql2005 branch, and assembly data when both sides are CLR procedures.
        /// </summary>
        internal static DiffItem DetectDifferencesProcedure(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Levels below Sql2005 other than None use the legacy SqlProcedure model; None and
            // newer levels use the Sql2005 classes.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < ScriptCompatibilityLevel.Sql2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != ScriptCompatibilityLevel.None)
            {
                SqlProcedure sourceObj = obj.SqlObject1 as SqlProcedure;
                SqlProcedure targetObj = obj.SqlObject2 as SqlProcedure;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Parameters, !ComparisonHelper.IsParametersEqual(sourceObj, targetObj, obj));
                }
            }
            else
            {
                Sql2005Procedure sourceObj = obj.SqlObject1 as Sql2005Procedure;
                Sql2005Procedure targetObj = obj.SqlObject2 as Sql2005Procedure;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Parameters, !ComparisonHelper.IsParametersEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }

                // A CLR procedure may also pass the Sql2005Procedure casts above, in which case
                // Owner is set twice with the same helper; the assembly name, class and method
                // flags are added only when both sides are CLR procedures.
                Sql2005CLRProcedure clrSourceObj = obj.SqlObject1 as Sql2005CLRProcedure;
                Sql2005CLRProcedure clrTargetObj = obj.SqlObject2 as Sql2005CLRProcedure;

                if (clrSourceObj != null && clrTargetObj != null)
                {
                    diffItem.Set(DiffCode.Assembly, clrSourceObj.AssemblyName != clrTargetObj.AssemblyName);
                    diffItem.Set(DiffCode.AssemblyClass, clrSourceObj.AssemblyClass != clrTargetObj.AssemblyClass);
                    diffItem.Set(DiffCode.AssemblyMethod, clrSourceObj.AssemblyMethod != clrTargetObj.AssemblyMethod);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Compares tables along three paths: ComparisonCompatibilityLevel None, levels below
        /// Sql2005, and every other level. In the last path, features are layered by level: file
        /// tables at Sql2012, then the Sql2005 set, then 2008R2, 2014 and 2016 features.
        /// </summary>
        internal static DiffItem DetectDifferencesTable(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);
            DiffItem diffItem;
            // Equal server versions use the plain baseline. Unequal ones use the variant that can
            // swap in IsExPropertiesEqualIgnoreStatistics when one side is version 80.
            if (obj.CurrentProject.Database1.ServerVersion == obj.CurrentProject.Database2.ServerVersion)
                diffItem = DetectDifferencesObject(obj);
            else
                diffItem = DetectDifferencesObjectWithDifferentServerVersion(obj);

            // Under None, a table with no set level still gets the Sql2005 comparison, minus the
            // bound-object, data-space, XML-index and full-text checks, and without the
            // newer-version layers below.
            if (obj.CurrentProject.ComparisonCompatibilityLevel == ScriptCompatibilityLevel.None)
            {
                Sql2012Table sourceTable = obj.SqlObject1 as Sql2012Table;
                Sql2012Table targetTable = obj.SqlObject2 as Sql2012Table;
                // The `is` test is false for null, so a side that is not a Sql2012Table simply
                // does not count; a file table on either side is enough to take the reduced
                // file-table path.
                if ((sourceTable is Sql2012Table && sourceTable.IsFileTable) || (targetTable is Sql2012Table && targetTable.IsFileTable))
                {
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceTable, targetTable));
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceTable, targetTable));
                    diffItem.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(sourceTable, targetTable, obj));
                    diffItem.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                }
                else
                {
                    // Both sides must be Sql2005Table; otherwise only the baseline flags are
                    // reported for this table.
                    Sql2005Table sourceObj = obj.SqlObject1 as Sql2005Table;
                    Sql2005Table targetObj = obj.SqlObject2 as Sql2005Table;

                    if (sourceObj != null && targetObj != null)
                    {
                        diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));
                        diffItem.Set(DiffCode.Statistics, !ComparisonHelper.IsStatisticsEqual(sourceObj, targetObj, obj));
                        diffItem.Set(DiffCode.Columns, !ComparisonHelper.IsColumnsEqual(sourceObj, targetObj, obj));
                        diffItem.Set(DiffCode.DefaultConstraints, !ComparisonHelper.IsDefaultConstraintsEqual(sourceObj, targetObj, obj));
                        diffItem.Set(DiffCode.CheckConstraints, !ComparisonHelper.IsCheckConstraintsEqual(sourceObj, targetObj, obj));
                        diffItem.Set(DiffCode.ForeignKeys, !ComparisonHelper.IsForeignKeysEqual(sourceObj, targetObj, obj));
                        diffItem.Set(DiffCode.Identities, !ComparisonHelper.IsIdentitiesEqual(sourceObj, targetObj));
                        diffItem.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(sourceObj, targetObj, obj));
                        diffItem.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                        diffItem.Set(DiffCode.Unique, !ComparisonHelper.IsUniquesEqual(sourceObj, targetObj, obj));
                        diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                    }
                }
            }
            else if (obj.CurrentProject.ComparisonCompatibilityLevel < ScriptCompatibilityLevel.Sql2005)
            {
                // Legacy tables are compared on SqlTable, including bound defaults and rules,
                // filegroups and the full-text index, but with no owner flag.
                SqlTable sourceObj = obj.SqlObject1 as SqlTable;
                SqlTable targetObj = obj.SqlObject2 as SqlTable;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Statistics, !ComparisonHelper.IsStatisticsEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.BoundDefaults, !ComparisonHelper.IsBoundDefaultsEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.BoundRules, !ComparisonHelper.IsBoundRulesEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.Columns, !ComparisonHelper.IsColumnsEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.DefaultConstraints, !ComparisonHelper.IsDefaultConstraintsEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.CheckConstraints, !ComparisonHelper.IsCheckConstraintsEqual(sourceObj, targetObj, obj));
                    // The DataSpace flag here comes from the filegroup comparison; for Sql2008R2
                    // and newer this same flag can be filled later from partitioning.
                    diffItem.Set(DiffCode.DataSpace, !ComparisonHelper.IsFileGroupsEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.ForeignKeys, !ComparisonHelper.IsForeignKeysEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.Identities, !ComparisonHelper.IsIdentitiesEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                    diffItem.Set(DiffCode.Unique, !ComparisonHelper.IsUniquesEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.FulltextIndex, !ComparisonHelper.IsFulltextIndexesEqual(sourceObj, targetObj));
                }
            }
            else
            {
                //Sql2012 specific - Filetable
                if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2012)
                {
                    Sql2012Table sourceTable = obj.SqlObject1 as Sql2012Table;
                    Sql2012Table targetTable = obj.SqlObject2 as Sql2012Table;
                    // For Sql2012 and later, a file table on either side is compared only on ANSI,
                    // filegroup, owner, indexes, full-text index, primary key and the four
                    // file-table settings.
                    if ((sourceTable is Sql2012Table && sourceTable.IsFileTable) || (targetTable is Sql2012Table && targetTable.IsFileTable))
                    {
                        diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceTable, targetTable));
                        diffItem.Set(DiffCode.DataSpace, !ComparisonHelper.IsFileGroupsEqual(sourceTable, targetTable));
                        diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceTable, targetTable));
                        diffItem.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(sourceTable, targetTable, obj));
                        diffItem.Set(DiffCode.FulltextIndex, !ComparisonHelper.IsFulltextIndexesEqual(sourceTable, targetTable));
                        diffItem.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                        diffItem.Set(DiffCode.FileTable, !ComparisonHelper.IsFileTableEqual(sourceTable, targetTable));
                        diffItem.Set(DiffCode.FileTableCollation, !ComparisonHelper.IsFileTableCollationEqual(sourceTable, targetTable));
                        diffItem.Set(DiffCode.FileTableDirectory, !ComparisonHelper.IsFileTableDirectoryEqual(sourceTable, targetTable));
                        diffItem.Set(DiffCode.FileTableNameSpace, !ComparisonHelper.IsFileTableNameSpaceEqual(sourceTable, targetTable));
                        // Returning here skips every column, constraint and later-version
                        // comparison for file tables, so a table that is a file table on only one
                        // side is judged on this reduced set.
                        return diffItem;
                    }
                }
                //End of Sql2012 - Filetable

                Sql2005Table sourceObj2005 = obj.SqlObject1 as Sql2005Table;
                // Non-file tables at Sql2005 and later are compared on the Sql2005Table model; if
                // either cast fails, none of the later-version layers run either, since they are
                // nested inside this check.
                Sql2005Table targetObj2005 = obj.SqlObject2 as Sql2005Table;

                // This set is the legacy set plus XML indexes and owner.
                if (sourceObj2005 != null && targetObj2005 != null)
                {
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj2005, targetObj2005));
                    diffItem.Set(DiffCode.Statistics, !ComparisonHelper.IsStatisticsEqual(sourceObj2005, targetObj2005, obj));
                    diffItem.Set(DiffCode.BoundDefaults, !ComparisonHelper.IsBoundDefaultsEqual(sourceObj2005, targetObj2005, obj));
                    diffItem.Set(DiffCode.BoundRules, !ComparisonHelper.IsBoundRulesEqual(sourceObj2005, targetObj2005, obj));
                    diffItem.Set(DiffCode.Columns, !ComparisonHelper.IsColumnsEqual(sourceObj2005, targetObj2005, obj));
                    diffItem.Set(DiffCode.DefaultConstraints, !ComparisonHelper.IsDefaultConstraintsEqual(sourceObj2005, targetObj2005, obj));
                    diffItem.Set(DiffCode.CheckConstraints, !ComparisonHelper.IsCheckConstraintsEqual(sourceObj2005, targetObj2005, obj));
                    diffItem.Set(DiffCode.DataSpace, !ComparisonHelper.IsFileGroupsEqual(sourceObj2005, targetObj2005));
                    diffItem.Set(DiffCode.ForeignKeys, !ComparisonHelper.IsForeignKeysEqual(sourceObj2005, targetObj2005, obj));
                    diffItem.Set(DiffCode.Identities, !ComparisonHelper.IsIdentitiesEqual(sourceObj2005, targetObj2005));
                    diffItem.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(sourceObj2005, targetObj2005, obj));
                    diffItem.Set(DiffCode.PrimaryKey, !ComparisonHelper.IsPrimaryKeysEqual(obj as CatalogTable));
                    diffItem.Set(DiffCode.Unique, !ComparisonHelper.IsUniquesEqual(sourceObj2005, targetObj2005, obj));
                    diffItem.Set(DiffCode.XMLIndexes, !ComparisonHelper.IsXmlIndexesEqual(sourceObj2005, targetObj2005, obj));
                    diffItem.Set(DiffCode.FulltextIndex, !ComparisonHelper.IsFulltextIndexesEqual(sourceObj2005, targetObj2005));
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj2005, targetObj2005));

                    // Column sets, change tracking, lock escalation and 2008-style partitioning
                    // are added only from Sql2008R2 on. The Sql2008Table casts are not
                    // null-checked here, so the helpers receive whatever the casts produce.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2008R2)
                    {
                        Sql2008Table sourceObj = obj.SqlObject1 as Sql2008Table;
                        Sql2008Table targetObj = obj.SqlObject2 as Sql2008Table;

                        //XmlColumnSet
                        diffItem.Set(DiffCode.XmlColumnSet, !ComparisonHelper.IsXmlColumnSetEqual(sourceObj, targetObj));

                        //ChangeTracking
                        diffItem.Set(DiffCode.ChangeTracking, !ComparisonHelper.IsChangeTrackingEqual(sourceObj, targetObj, obj));

                        //Lock escalation
                        diffItem.Set(DiffCode.LockEscalation, !ComparisonHelper.IsLockEscalationEqual(sourceObj, targetObj, obj));

                        //2008 partitioning
                        if (!diffItem.Get(DiffCode.DataSpace))
                        {
                            // Runs only when the filegroup comparison found no DataSpace
                            // difference. A difference already found is kept, and partition layout
                            // can only turn the flag on.
                            diffItem.Set(DiffCode.DataSpace, !ComparisonHelper.Is2008PhysicalPartitionsEqual(sourceObj, targetObj, obj));
                        }

                        // Memory-optimized and durability checks start at Sql2014; the
                        // external-table checks below are nested inside and need Sql2016.
                        if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2014)
                        {
                            //Memory-optimized tables
                            Sql2014Table sourceObj2014 = obj.SqlObject1 as Sql2014Table;
                            Sql2014Table targetObj2014 = obj.SqlObject2 as Sql2014Table;

                            // Both sides must be Sql2014Table; otherwise MemoryOptimizedTable and
                            // Durability stay unset.
                            if (sourceObj2014 != null && targetObj2014 != null)
                            {
                                diffItem.Set(DiffCode.MemoryOptimizedTable, sourceObj2014.IsMemoryOptimized != targetObj2014.IsMemoryOptimized);

                                //durability
                                string defaultDurability = "SCHEMA_AND_DATA";

                                // A missing durability is treated as SCHEMA_AND_DATA. For example,
                                // a source with null durability and a target with SCHEMA_AND_DATA
                                // compare equal, while a target with SCHEMA_ONLY is flagged.
                                string sourceDurability = string.IsNullOrEmpty(sourceObj2014.Durability) ? defaultDurability : sourceObj2014.Durability;
                                string targeDurability = string.IsNullOrEmpty(targetObj2014.Durability) ? defaultDurability : targetObj2014.Durability;

                                // Ordinal comparison is case-sensitive, so durability strings that
                                // differ only in letter case count as different.
                                diffItem.Set(DiffCode.Durability, string.Compare(sourceDurability, targeDurability, StringComparison.Ordinal) != 0);
                            }

                            //Sql2016 External(PolyBase) tables
                            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2016)
                            {
                                // Both sides must be Sql2016Table for any external-table flag to
                                // be set.
                                Sql2016Table sourceObj2016 = obj.SqlObject1 as Sql2016Table;
                                Sql2016Table targetObj2016 = obj.SqlObject2 as Sql2016Table;

                                if (sourceObj2016 != null && targetObj2016 != null)
                                {
                                    // ExternalTable records whether the two sides disagree about
                                    // being external; the detailed external settings are compared
                                    // only when both are external.
                                    diffItem.Set(DiffCode.ExternalTable, sourceObj2016.IsExternal != targetObj2016.IsExternal);

                                    // When only one side is external, the ExternalTable flag alone
                                    // reports the change, and data source, location and similar
                                    // settings are not compared.
                                    if (sourceObj2016.IsExternal && targetObj2016.IsExternal)
                                    {
                                        diffItem.Set(DiffCode.DataSource, sourceObj2016.DataSourceName != targetObj2016.DataSourceName);
                                        diffItem.Set(DiffCode.FileFormat, sourceObj2016.FileFormatName != targetObj2016.FileFormatName);
                                        diffItem.Set(DiffCode.Location, sourceObj2016.Location != targetObj2016.Location);
                                        diffItem.Set(DiffCode.RemoteSchemaName, sourceObj2016.RemoteSchemaName != targetObj2016.RemoteSchemaName);
                                        diffItem.Set(DiffCode.RemoteObjectName, sourceObj2016.RemoteObjectName != targetObj2016.RemoteObjectName);

                                        // The three reject settings are merged into one flag; a
                                        // change in any of RejectType, RejectValue or
                                        // RejectSampleValue sets RejectOptions.
                                        bool isRejectOptionsDifferent = sourceObj2016.RejectType != targetObj2016.RejectType ||
                                                                        sourceObj2016.RejectValue != targetObj2016.RejectValue ||
                                                                        sourceObj2016.RejectSampleValue != targetObj2016.RejectSampleValue;
                                        diffItem.Set(DiffCode.RejectOptions, isRejectOptionsDifferent);

                                        // Sharding column and distribution type are likewise
                                        // merged into a single ShardingOptions flag.
                                        diffItem.Set(DiffCode.ShardingOptions,
                                                (sourceObj2016.ShardingColumnName != targetObj2016.ShardingColumnName
                                                    || sourceObj2016.DistributionType != targetObj2016.DistributionType)
                                                    ? true
                                                    : false);

                                    }
                                }
                            }
                        }
                    }
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Compares DML triggers on body, ANSI settings, disabled state and firing order, plus
        /// owner in the Sql2005 branch and assembly data and event types for CLR triggers.
        /// </summary>
        internal static DiffItem DetectDifferencesTrigger(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Levels below Sql2005 other than None use SqlTrigger; None and newer levels go to the
            // Sql2005 branch.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < ScriptCompatibilityLevel.Sql2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != ScriptCompatibilityLevel.None)
            {
                SqlTrigger sourceObj = obj.SqlObject1 as SqlTrigger;
                SqlTrigger targetObj = obj.SqlObject2 as SqlTrigger;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Disabled, sourceObj.IsDisabled != targetObj.IsDisabled);
                    diffItem.Set(DiffCode.Order, !ComparisonHelper.IsTriggerOrderEqual(sourceObj, targetObj));
                }
            }
            else
            {
                Sql2005Trigger sourceObj = obj.SqlObject1 as Sql2005Trigger;
                Sql2005Trigger targetObj = obj.SqlObject2 as Sql2005Trigger;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Disabled, sourceObj.IsDisabled != targetObj.IsDisabled);
                    diffItem.Set(DiffCode.Order, !ComparisonHelper.IsTriggerOrderEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }

                // CLR trigger details are skipped under None, so a level-less comparison reports
                // only the T-SQL trigger flags.
                if (obj.CurrentProject.ComparisonCompatibilityLevel != ScriptCompatibilityLevel.None)
                {
                    Sql2005CLRTrigger clrSourceObj = obj.SqlObject1 as Sql2005CLRTrigger;
                    Sql2005CLRTrigger clrTargetObj = obj.SqlObject2 as Sql2005CLRTrigger;

                    if (clrSourceObj != null && clrTargetObj != null)
                    {
                        diffItem.Set(DiffCode.Assembly, clrSourceObj.AssemblyName != clrTargetObj.AssemblyName);
                        diffItem.Set(DiffCode.AssemblyClass, clrSourceObj.AssemblyClass != clrTargetObj.AssemblyClass);
                        diffItem.Set(DiffCode.AssemblyMethod, clrSourceObj.AssemblyMethod != clrTargetObj.AssemblyMethod);
                        diffItem.Set(DiffCode.EventTypes, !ComparisonHelper.IsColumnsCollectionsEqual(clrSourceObj.EventTypes, clrTargetObj.EventTypes, obj,
                                                                                                      ComparisonHelper.Is2005EventTypesEqual));
                        // For CLR triggers, Order and Owner are computed again with the
                        // Sql2005Trigger casts from above, after the assembly and event-type
                        // flags.
                        diffItem.Set(DiffCode.Order, !ComparisonHelper.IsTriggerOrderEqual(sourceObj, targetObj));
                        diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                    }
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Compares functions. The legacy branch covers body, ANSI settings and parameters. The
        /// Sql2005 branch also checks return type and owner, then layers assembly flags for CLR
        /// aggregates, scalar CLR functions and CLR table-valued functions, and finally column
        /// order for the last kind.
        /// </summary>
        internal static DiffItem DetectDifferencesFunction(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Levels below Sql2005 other than None use SqlFunction; None and newer levels go to
            // the Sql2005 branch.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < ScriptCompatibilityLevel.Sql2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != ScriptCompatibilityLevel.None)
            {
                SqlFunction sourceObj = obj.SqlObject1 as SqlFunction;
                SqlFunction targetObj = obj.SqlObject2 as SqlFunction;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Parameters, !ComparisonHelper.IsParametersEqual(sourceObj, targetObj, obj));
                }
            }
            else
            {
                Sql2005Function sourceObj = obj.SqlObject1 as Sql2005Function;
                Sql2005Function targetObj = obj.SqlObject2 as Sql2005Function;

                // The aggregate casts are taken early because aggregates are checked separately
                // below, whether or not the Sql2005Function casts succeed.
                Sql2005Aggregate sourceAgrObj = obj.SqlObject1 as Sql2005Aggregate;
                Sql2005Aggregate targetAgrObj = obj.SqlObject2 as Sql2005Aggregate;

                if (sourceObj != null && targetObj != null)
                {
                    // The next statement skips ANSI whenever the source implements
                    // ISql2005AssemblyModule, since assembly-based modules carry no ANSI settings;
                    // the target's type is not consulted there.
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));

                    //Table valued aggregates has no ANSI
                    if (!(sourceObj is ISql2005AssemblyModule))
                        diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));

                    diffItem.Set(DiffCode.Parameters, !ComparisonHelper.IsParametersEqual(sourceObj, targetObj, obj));

                    // Each return parameter is given its owning function's formatter before any
                    // comparison that may use it; this assignment stays on the objects after the
                    // method returns.
                    if (sourceObj.ReturnParameter != null)
                        sourceObj.ReturnParameter.Formater = sourceObj.Formater;
                    if (targetObj.ReturnParameter != null)
                        targetObj.ReturnParameter.Formater = targetObj.Formater;

                    // When either side's return type definition is the literal "[]", the text
                    // cannot be compared, so the return parameters' NativeTypeId values are
                    // compared instead. If either return parameter is missing, ReturnType is left
                    // unset.
                    if (string.Equals(sourceObj.ReturnTypeDefinition, "[]") || string.Equals(targetObj.ReturnTypeDefinition, "[]"))
                    {
                        if (sourceObj.ReturnParameter != null && targetObj.ReturnParameter != null)
                        {
                            diffItem.Set(DiffCode.ReturnType, sourceObj.ReturnParameter.NativeTypeId != targetObj.ReturnParameter.NativeTypeId);
                        }
                    }
                    else
                        diffItem.Set(DiffCode.ReturnType, sourceObj.ReturnTypeDefinition != targetObj.ReturnTypeDefinition);

                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }

                // Aggregates are compared on assembly name, assembly class and return type
                // definition, and Owner is set again from the Sql2005Function casts.
                if (sourceAgrObj != null && targetAgrObj != null)
                {
                    diffItem.Set(DiffCode.Assembly, sourceAgrObj.AssemblyName != targetAgrObj.AssemblyName);
                    diffItem.Set(DiffCode.AssemblyClass, sourceAgrObj.AssemblyClass != targetAgrObj.AssemblyClass);
                    diffItem.Set(DiffCode.ReturnType, sourceAgrObj.ReturnTypeDefinition != targetAgrObj.ReturnTypeDefinition);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }

                // Scalar CLR functions add the assembly method to the assembly flags; a later
                // match on the table-valued casts below can set the same flags again.
                Sql2005CLRFunction clrSourceObj = obj.SqlObject1 as Sql2005CLRFunction;
                Sql2005CLRFunction clrTargetObj = obj.SqlObject2 as Sql2005CLRFunction;

                if (clrSourceObj != null && clrTargetObj != null)
                {
                    diffItem.Set(DiffCode.Assembly, clrSourceObj.AssemblyName != clrTargetObj.AssemblyName);
                    diffItem.Set(DiffCode.AssemblyClass, clrSourceObj.AssemblyClass != clrTargetObj.AssemblyClass);
                    diffItem.Set(DiffCode.AssemblyMethod, clrSourceObj.AssemblyMethod != clrTargetObj.AssemblyMethod);
                    diffItem.Set(DiffCode.ReturnType, clrSourceObj.ReturnTypeDefinition != clrTargetObj.ReturnTypeDefinition);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }

                // CLR table-valued functions get the same assembly and return-type flags, an
                // inline owner check, and optionally a column-order check.
                Sql2005CLRTableValuedFunction clrSourceTableValueObj = obj.SqlObject1 as Sql2005CLRTableValuedFunction;
                Sql2005CLRTableValuedFunction clrTargetTableValueObj = obj.SqlObject2 as Sql2005CLRTableValuedFunction;

                if (clrSourceTableValueObj != null && clrTargetTableValueObj != null)
                {
                    diffItem.Set(DiffCode.Assembly, clrSourceTableValueObj.AssemblyName != clrTargetTableValueObj.AssemblyName);
                    diffItem.Set(DiffCode.AssemblyClass, clrSourceTableValueObj.AssemblyClass != clrTargetTableValueObj.AssemblyClass);
                    diffItem.Set(DiffCode.AssemblyMethod, clrSourceTableValueObj.AssemblyMethod != clrTargetTableValueObj.AssemblyMethod);
                    diffItem.Set(DiffCode.ReturnType, clrSourceTableValueObj.ReturnTypeDefinition != clrTargetTableValueObj.ReturnTypeDefinition);
                    // Owner differs when exactly one side has an owning principal, or both do and
                    // the formatter's case-aware name test says the names differ. Since && binds
                    // tighter than ||, the last two conditions form one clause. Both sides null
                    // means no owner difference.
                    diffItem.Set(DiffCode.Owner,
                        sourceObj.OwningPrincipal == null && targetObj.OwningPrincipal != null
                        || sourceObj.OwningPrincipal != null && targetObj.OwningPrincipal == null
                        || sourceObj.OwningPrincipal != null && targetObj.OwningPrincipal != null
                        && sourceObj.Formater.CaseOptedEqualNames(sourceObj.OwningPrincipal.Name, targetObj.OwningPrincipal.Name) == false);
                    // Column order is only compared at Sql2008R2 and later or when the project is
                    // marked Sql2008 compatible.
                    if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2008R2
                    || obj.CurrentProject.IsSql2008Compatible)
                    {
                        diffItem.Set(DiffCode.ColumnOrder, !IsColumnOrderEqual(obj.SqlObject1 as Sql2008CLRTableValuedFunction, obj.SqlObject2 as Sql2008CLRTableValuedFunction));
                    }
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Compares the ORDER column lists of two CLR table-valued functions by position. If either
        /// argument is null, it returns true, so a function that does not cast to the 2008 class
        /// never yields a ColumnOrder difference.
        /// </summary>
        private static bool IsColumnOrderEqual(Sql2008CLRTableValuedFunction f1, Sql2008CLRTableValuedFunction f2)
        {
            if (f1 == null || f2 == null)
            {
                return true;
            }

            SubObjectsCollection sourceParameters = f1.OrderColumns;
            SubObjectsCollection targetParameters = f2.OrderColumns;

            // A different number of order columns is a difference without checking names: for
            // example, two columns against three gives false at once.
            if (sourceParameters.Count != targetParameters.Count)
            {
                return false;
            }

            // Case sensitivity follows only the first function's formatter option. With
            // IgnoreCaseInNames set, "Id" and "ID" match.
            StringComparison sourceComparison = f1.Formater.Options.IgnoreCaseInNames ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

            // Names are compared index by index, so the same columns in another order differ: [A,
            // B] against [B, A] fails at index 0.
            for (int i = 0; i < sourceParameters.Count; i++)
            {
                Sql2008OrderColumn sourceParameter = sourceParameters[i] as Sql2008OrderColumn;
                Sql2008OrderColumn targetParameter = targetParameters[i] as Sql2008OrderColumn;
                if (string.Compare(sourceParameter.Name, targetParameter.Name, sourceComparison) != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares views on body, ANSI settings, statistics and indexes, adding owner and
        /// full-text index in the Sql2005 branch.
        /// </summary>
        internal static DiffItem DetectDifferencesView(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Levels below Sql2005 other than None use SqlView; None and newer levels use
            // Sql2005View.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < ScriptCompatibilityLevel.Sql2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != ScriptCompatibilityLevel.None)
            {
                SqlView sourceObj = obj.SqlObject1 as SqlView;
                SqlView targetObj = obj.SqlObject2 as SqlView;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Statistics, !ComparisonHelper.IsStatisticsEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(sourceObj, targetObj, obj));
                }
            }
            else
            {
                Sql2005View sourceObj = obj.SqlObject1 as Sql2005View;
                Sql2005View targetObj = obj.SqlObject2 as Sql2005View;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Body, !ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options));
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Statistics, !ComparisonHelper.IsStatisticsEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.Indexes, !ComparisonHelper.IsIndexesEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.FulltextIndex, !ComparisonHelper.IsFulltextIndexesEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Compares database users on default schema and login. Both are checked only at Sql2005 or
        /// later, or under None, and only when both sides are Sql2005User; older levels report just
        /// the baseline flags.
        /// </summary>
        internal static DiffItem DetectDifferencesUser(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if ((obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005)
                || obj.CurrentProject.ComparisonCompatibilityLevel == ScriptCompatibilityLevel.None)
            {
                Sql2005User sourceUser = obj.SqlObject1 as Sql2005User;
                Sql2005User targetUser = obj.SqlObject2 as Sql2005User;

                if (sourceUser != null && targetUser != null)
                {
                    //If default schema isn't present then implicit is 'dbo'
                    string source = string.IsNullOrEmpty(sourceUser.DefaultSchemaName) ? "dbo" : sourceUser.DefaultSchemaName;
                    // An empty or null default schema counts as dbo, so a source with no default
                    // schema and a target whose default is dbo compare equal.
                    string target = string.IsNullOrEmpty(targetUser.DefaultSchemaName) ? "dbo" : targetUser.DefaultSchemaName;

                    // With IgnoreCaseInNames on the source formatter, both names are lowered with
                    // ToLower before comparing, so "Sales" and "SALES" match; otherwise the
                    // comparison is exact.
                    if (sourceUser.Formater.Options.IgnoreCaseInNames)
                        diffItem.Set(DiffCode.DefaultSchema, source.ToLower() != target.ToLower());
                    else
                        diffItem.Set(DiffCode.DefaultSchema, source != target);

                    // Login is compared only when neither user is named dbo (in any letter case)
                    // and neither database was read from a backup. In all other cases UserLogin is
                    // left unset.
                    if (String.Compare(sourceUser.Name, "dbo", StringComparison.OrdinalIgnoreCase) != 0
                        && String.Compare(targetUser.Name, "dbo", StringComparison.OrdinalIgnoreCase) != 0
                        && obj.CurrentProject.SourceDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Backup
                        && obj.CurrentProject.DestinationDatabase.DatabaseInfo.DiffSourceType != DiffDataSourceType.Backup)
                    {
                        // Login names are compared ignoring case.
                        diffItem.Set(DiffCode.UserLogin, string.Compare(sourceUser.Login, targetUser.Login, StringComparison.OrdinalIgnoreCase) != 0);
                    }
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Compares roles. The legacy model checks only membership. In the Sql2005 model, roles
        /// whose RoleType is R get owner and membership checks, and any other RoleType gets only
        /// the default schema check.
        /// </summary>
        internal static DiffItem DetectDifferencesRole(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Levels below Sql2005 other than None use SqlRole; None and newer levels use
            // Sql2005Role.
            if (obj.CurrentProject.ComparisonCompatibilityLevel < ScriptCompatibilityLevel.Sql2005
                && obj.CurrentProject.ComparisonCompatibilityLevel != ScriptCompatibilityLevel.None)
            {
                SqlRole sourceRole = obj.SqlObject1 as SqlRole;
                SqlRole targetRole = obj.SqlObject2 as SqlRole;
                if (sourceRole != null && targetRole != null)
                {
                    diffItem.Set(DiffCode.Members, !ComparisonHelper.IsRoleMembersEqual(sourceRole, targetRole));
                }
            }
            else
            {
                Sql2005Role sourceRole = obj.SqlObject1 as Sql2005Role;
                Sql2005Role targetRole = obj.SqlObject2 as Sql2005Role;

                if (sourceRole != null && targetRole != null)
                {
                    // RoleType is read from the source side only; a pair whose target has another
                    // type is still compared as an R role.
                    if (sourceRole.RoleType == @"R")
                    {
                        // A system role on the source side never reports an owner difference.
                        // Owner names are compared with plain string inequality, not the
                        // formatter's case option.
                        diffItem.Set(DiffCode.Owner, !sourceRole.IsSystemObject && sourceRole.OwningPrincipalName != targetRole.OwningPrincipalName);
                        diffItem.Set(DiffCode.Members, !ComparisonHelper.IsRoleMembersEqual(sourceRole, targetRole));
                    }
                    else
                    {
                        // Default schema names are compared exactly, with no dbo substitution and
                        // no case folding, unlike DetectDifferencesUser.
                        diffItem.Set(DiffCode.DefaultSchema, sourceRole.DefaultSchemaName != targetRole.DefaultSchemaName);
                    }
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Schemas add only an owner comparison to the baseline, and only when the Sql2005 model
        /// applies and both sides are Sql2005Schema.
        /// </summary>
        internal static DiffItem DetectDifferencesSchema(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Any of three conditions admits the Sql2005 model: a level of Sql2005 or above, the
            // project's Sql2005-compatible switch, or no level at all.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel == ScriptCompatibilityLevel.None)
            {
                Sql2005Schema sourceObj = obj.SqlObject1 as Sql2005Schema;
                Sql2005Schema targetObj = obj.SqlObject2 as Sql2005Schema;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// XML schema collections are compared on their full Definition and on owner.
        /// </summary>
        internal static DiffItem DetectDifferencesXmlSchemaCollection(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // None is not among the accepted conditions here, unlike schemas and synonyms, so
            // under None only the baseline flags are returned unless the enum ordering or the
            // compatibility switch admits it.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005XmlSchemaCollection sourceObj = obj.SqlObject1 as Sql2005XmlSchemaCollection;
                Sql2005XmlSchemaCollection targetObj = obj.SqlObject2 as Sql2005XmlSchemaCollection;

                if (sourceObj != null && targetObj != null)
                {
                    // Definition is compared with plain string inequality, so any textual
                    // difference, including whitespace, sets the flag.
                    diffItem.Set(DiffCode.Definition, sourceObj.Definition != targetObj.Definition);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Compares full-text catalogs. The Sql2005 model checks path, filegroup, default flag,
        /// accent sensitivity and owner; the legacy model checks only the path. Both branches clear
        /// the ExtendedProperties flag set by the baseline.
        /// </summary>
        internal static DiffItem DetectDifferencesFulltextCatalog(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // As for XML schema collections, None is not tested directly here.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005FulltextCatalog sourceObj = obj.SqlObject1 as Sql2005FulltextCatalog;
                Sql2005FulltextCatalog targetObj = obj.SqlObject2 as Sql2005FulltextCatalog;

                if (sourceObj != null && targetObj != null)
                {
                    // If either side is a Sql2008FulltextCatalog, Path and DataSpace are cleared
                    // rather than compared, so those two settings never produce a difference once
                    // a Sql2008 catalog is involved.
                    if (obj.SqlObject1 is Sql2008FulltextCatalog || obj.SqlObject2 is Sql2008FulltextCatalog)
                    {
                        diffItem.Set(DiffCode.Path, false);
                        diffItem.Set(DiffCode.DataSpace, false);
                    }
                    else
                    {
                        diffItem.Set(DiffCode.Path, sourceObj.FulltextCatalogPath != targetObj.FulltextCatalogPath);
                        diffItem.Set(DiffCode.DataSpace, sourceObj.FileGroupName != targetObj.FileGroupName);
                    }
                    diffItem.Set(DiffCode.Default, sourceObj.IsDefault != targetObj.IsDefault);
                    diffItem.Set(DiffCode.AccentSensitivity, sourceObj.IsAccentSensitivityOn != targetObj.IsAccentSensitivityOn);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));

                    // Overwrites the baseline result, so extended-property differences are never
                    // reported for full-text catalogs.
                    diffItem.Set(DiffCode.ExtendedProperties, false);
                }
            }
            else
            {
                // Legacy catalogs are compared on path only, and here too the extended-property
                // flag is cleared.
                SqlFulltextCatalog sourceObj = obj.SqlObject1 as SqlFulltextCatalog;
                SqlFulltextCatalog targetObj = obj.SqlObject2 as SqlFulltextCatalog;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Path, sourceObj.FulltextCatalogPath != targetObj.FulltextCatalogPath);
                    diffItem.Set(DiffCode.ExtendedProperties, false);
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Synonyms are compared on the object they point to, through a helper that takes project
        /// context, and on owner.
        /// </summary>
        internal static DiffItem DetectDifferencesSynonym(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Same three admitting conditions as for schemas: level, Sql2005-compatible switch, or
            // None.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel == ScriptCompatibilityLevel.None)
            {
                Sql2005Synonym sourceObj = obj.SqlObject1 as Sql2005Synonym;
                Sql2005Synonym targetObj = obj.SqlObject2 as Sql2005Synonym;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.BaseObject, !ComparisonHelper.IsSynonymBaseObjectNameEqual(sourceObj, targetObj, obj));
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// External data sources are compared field by field with plain string inequality on
        /// credential, database, location, resource manager location and shard map names.
        /// </summary>
        internal static DiffItem DetectDifferencesExternalDataSource(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Admitted at Sql2016 or later, by the Sql2016-compatible switch, or at any level that
            // orders at or below None.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2016
                || obj.CurrentProject.IsSql2016Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel <= ScriptCompatibilityLevel.None)
            {
                Sql2016ExternalDataSource sourceObj = obj.SqlObject1 as Sql2016ExternalDataSource;
                Sql2016ExternalDataSource targetObj= obj.SqlObject2 as Sql2016ExternalDataSource;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.CredentialName, sourceObj.CredentialName != targetObj.CredentialName);

                    diffItem.Set(DiffCode.DatabaseName, sourceObj.DatabaseName != targetObj.DatabaseName);

                    diffItem.Set(DiffCode.Location, sourceObj.Location != targetObj.Location);

                    diffItem.Set(DiffCode.ResourceManagerLocation, sourceObj.ResourceManagerLocation != targetObj.ResourceManagerLocation);

                    diffItem.Set(DiffCode.ShardMapName, sourceObj.ShardMapName != targetObj.ShardMapName);
                }
            }

            return diffItem;
        }

        /// <summary>
        /// External file formats are compared one field at a time; each of the nine settings maps
        /// to its own DiffCode with plain inequality.
        /// </summary>
        internal static DiffItem DetectDifferencesExternalFileFormat(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Uses the same admission test as external data sources.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2016
                || obj.CurrentProject.IsSql2016Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel <= ScriptCompatibilityLevel.None)
            {
                Sql2016ExternalFileFormat sourceObj = obj.SqlObject1 as Sql2016ExternalFileFormat;
                Sql2016ExternalFileFormat targetObj = obj.SqlObject2 as Sql2016ExternalFileFormat;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.DataCompression, sourceObj.DataCompression != targetObj.DataCompression);
                    diffItem.Set(DiffCode.DateFormat, sourceObj.DateFormat != targetObj.DateFormat);
                    diffItem.Set(DiffCode.Encoding, sourceObj.Encoding != targetObj.Encoding);
                    diffItem.Set(DiffCode.FieldTerminator, sourceObj.FieldTerminator != targetObj.FieldTerminator);
                    diffItem.Set(DiffCode.FormatType, sourceObj.FormatType != targetObj.FormatType);
                    diffItem.Set(DiffCode.RowTerminator, sourceObj.RowTerminator != targetObj.RowTerminator);
                    diffItem.Set(DiffCode.SerdeMethod, sourceObj.SerdeMethod != targetObj.SerdeMethod);
                    diffItem.Set(DiffCode.StringDelimiter, sourceObj.StringDelimiter != targetObj.StringDelimiter);
                    diffItem.Set(DiffCode.UseTypeDefault, sourceObj.UseTypeDefault != targetObj.UseTypeDefault);
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Compares DDL triggers. Body, ANSI settings, disabled state and owner are always checked
        /// for Sql2005DDLTrigger pairs; order and event types only when the bodies differ; assembly
        /// data and order for CLR DDL triggers.
        /// </summary>
        internal static DiffItem DetectDifferencesDDLTrigger(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Same three admitting conditions as for schemas and synonyms.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible
                || obj.CurrentProject.ComparisonCompatibilityLevel == ScriptCompatibilityLevel.None)
            {
                Sql2005DDLTrigger sourceObj = obj.SqlObject1 as Sql2005DDLTrigger;
                Sql2005DDLTrigger targetObj = obj.SqlObject2 as Sql2005DDLTrigger;

                if (sourceObj != null && targetObj != null)
                {
                    // The body comparison result is kept in a local because it also controls
                    // whether order and event types are compared below.
                    bool identical = ComparisonHelper.IsBodiesEqual(obj, sourceObj, targetObj, obj.CurrentProject.Options);

                    diffItem.Set(DiffCode.Body, !identical);
                    diffItem.Set(DiffCode.ANSI, !ComparisonHelper.IsAnsiEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Disabled, sourceObj.IsDisabled != targetObj.IsDisabled);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));

                    // When the bodies are identical, Order and EventTypes are left at their
                    // baseline values and not compared, so an order or event-type change with an
                    // unchanged body is not reported by this branch.
                    if (!identical)
                    {
                        diffItem.Set(DiffCode.Order, !ComparisonHelper.IsDDLTriggerOrderEqual(sourceObj, targetObj, obj, obj.CurrentProject.ComparisonCompatibilityLevel));
                        diffItem.Set(DiffCode.EventTypes, !ComparisonHelper.IsEventTypesCollectionsEqual(sourceObj.EventTypes,
                                                                                                         targetObj.EventTypes, obj,
                                                                                                         obj.CurrentProject.ComparisonCompatibilityLevel,
                                                                                                         ComparisonHelper.Is2005EventTypesEqual));
                    }
                }

                // For CLR DDL triggers the order is compared whatever the body result, using the
                // Sql2005DDLTrigger casts from above.
                Sql2005CLRDDLTrigger clrSourceObj = obj.SqlObject1 as Sql2005CLRDDLTrigger;
                Sql2005CLRDDLTrigger clrTargetObj = obj.SqlObject2 as Sql2005CLRDDLTrigger;

                if (clrSourceObj != null && clrTargetObj != null)
                {
                    diffItem.Set(DiffCode.Assembly, clrSourceObj.AssemblyName != clrTargetObj.AssemblyName);
                    diffItem.Set(DiffCode.AssemblyClass, clrSourceObj.AssemblyClass != clrTargetObj.AssemblyClass);
                    diffItem.Set(DiffCode.AssemblyMethod, clrSourceObj.AssemblyMethod != clrTargetObj.AssemblyMethod);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                    diffItem.Set(DiffCode.Order, !ComparisonHelper.IsDDLTriggerOrderEqual(sourceObj, targetObj, obj, obj.CurrentProject.ComparisonCompatibilityLevel));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Partition functions are compared on parameter type text, boundary values and the side
        /// that boundary values belong to.
        /// </summary>
        internal static DiffItem DetectDifferencesPartitionFunction(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            // Admitted at Sql2005 or later or by the Sql2005-compatible switch; None is not tested
            // directly.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005PartitionFunction sourceObj = obj.SqlObject1 as Sql2005PartitionFunction;
                Sql2005PartitionFunction targetObj = obj.SqlObject2 as Sql2005PartitionFunction;

                if (sourceObj != null && targetObj != null)
                {
                    // ParameterType compares the TypeStatement values and BoundaryValues compares
                    // the ColList values, each with the != operator; Range reflects
                    // BoundaryValueOnRight.
                    diffItem.Set(DiffCode.ParameterType, sourceObj.TypeStatement != targetObj.TypeStatement);
                    diffItem.Set(DiffCode.BoundaryValues, sourceObj.BoundaryValues.ColList != targetObj.BoundaryValues.ColList);
                    diffItem.Set(DiffCode.Range, sourceObj.BoundaryValueOnRight != targetObj.BoundaryValueOnRight);
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Partition schemes are compared on the partition function they use and on their filegroup
        /// list.
        /// </summary>
        internal static DiffItem DetectDifferencesPartitionScheme(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005PartitionScheme sourceObj = obj.SqlObject1 as Sql2005PartitionScheme;
                Sql2005PartitionScheme targetObj = obj.SqlObject2 as Sql2005PartitionScheme;

                if (sourceObj != null && targetObj != null)
                {
                    // A partition function present on only one side is a difference outright. When
                    // both are present, names are compared with the formatter's case option. When
                    // both are missing, PartitionFunction is left unset.
                    if ((sourceObj.PartitionFunction == null && targetObj.PartitionFunction != null) ||
                        (sourceObj.PartitionFunction != null && targetObj.PartitionFunction == null))
                    {
                        diffItem.Set(DiffCode.PartitionFunction, true);
                    }
                    else if (sourceObj.PartitionFunction != null && targetObj.PartitionFunction != null)
                    {
                        diffItem.Set(DiffCode.PartitionFunction,
                            sourceObj.Formater.CaseOptedEqualNames(sourceObj.PartitionFunction.Name, targetObj.PartitionFunction.Name) == false);
                    }

                    // The filegroup list is compared by a helper that takes project context.
                    diffItem.Set(DiffCode.FileGroups, !ComparisonHelper.IsPartitionSchemeFileGroupsEqual(sourceObj, targetObj, obj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Service Broker services are compared on their queue, their contracts and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesService(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005Service sourceObj = obj.SqlObject1 as Sql2005Service;
                Sql2005Service targetObj = obj.SqlObject2 as Sql2005Service;

                if (sourceObj != null && targetObj != null)
                {
                    // Queue uses a three-way test: both present, names compared with the
                    // formatter's case option; both missing, no difference; only one present, a
                    // difference.
                    if (sourceObj.Queue != null && targetObj.Queue != null)
                    {
                        diffItem.Set(DiffCode.Queue, sourceObj.Formater.CaseOptedEqualNames(sourceObj.Queue.Name, targetObj.Queue.Name) == false);
                    }
                    else if (sourceObj.Queue == null && targetObj.Queue == null)
                    {
                        diffItem.Set(DiffCode.Queue, false);
                    }
                    else
                    {
                        diffItem.Set(DiffCode.Queue, true);
                    }

                    // Contracts are compared as a collection, with Is2005ContractInServicesEqual
                    // matching individual entries.
                    diffItem.Set(DiffCode.Contracts, !ComparisonHelper.IsColumnsCollectionsEqual(sourceObj.Contracts, targetObj.Contracts, obj,
                                                                                                 ComparisonHelper.Is2005ContractInServicesEqual));
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Routes are compared on remote service, broker instance, lifetime, address, mirror
        /// address and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesRoute(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005Route sourceObj = obj.SqlObject1 as Sql2005Route;
                Sql2005Route targetObj = obj.SqlObject2 as Sql2005Route;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.RemoteService, sourceObj.RemoteServiceName != targetObj.RemoteServiceName);
                    diffItem.Set(DiffCode.BrokerInstance, sourceObj.BrokerInstance != targetObj.BrokerInstance);
                    // Lifetime goes through a helper instead of direct inequality; every other
                    // route field uses plain inequality.
                    diffItem.Set(DiffCode.Lifetime, !ComparisonHelper.IsRouteLifetimeEqual(sourceObj.Lifetime, targetObj.Lifetime));
                    diffItem.Set(DiffCode.Address, sourceObj.Address != targetObj.Address);
                    diffItem.Set(DiffCode.MirrorAddress, sourceObj.MirrorAddress != targetObj.MirrorAddress);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Queues are compared on status, retention, activation settings, data space, owner and, at
        /// Sql2012 and later, poison-message handling.
        /// </summary>
        internal static DiffItem DetectDifferencesQueue(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005Queue sourceObj = obj.SqlObject1 as Sql2005Queue;
                Sql2005Queue targetObj = obj.SqlObject2 as Sql2005Queue;

                if (sourceObj != null && targetObj != null)
                {
                    // Status reflects whether enqueueing is enabled on each side.
                    diffItem.Set(DiffCode.Status, sourceObj.IsEnqueueEnabled != targetObj.IsEnqueueEnabled);
                    diffItem.Set(DiffCode.Retention, sourceObj.IsRetentionEnabled != targetObj.IsRetentionEnabled);

                    // Activation is compared only when at least one side names an activation
                    // procedure. With both names empty, differences in activation enabling or
                    // MaxReaders are not reported.
                    if (sourceObj.ActivationProcedure.Length > 0 || targetObj.ActivationProcedure.Length > 0)
                    {
                        // Any difference in activation enabling, procedure name or MaxReaders, or
                        // in the EXECUTE AS principal, sets one Activation flag. The principal
                        // test uses the same three-way null check as owners, with && binding
                        // tighter than ||.
                        diffItem.Set(DiffCode.Activation,
                            sourceObj.IsActivationEnabled != targetObj.IsActivationEnabled
                            || sourceObj.ActivationProcedure != targetObj.ActivationProcedure
                            || sourceObj.MaxReaders != targetObj.MaxReaders
                            || sourceObj.ExecuteAsPrincipal == null && targetObj.ExecuteAsPrincipal != null
                            || sourceObj.ExecuteAsPrincipal != null && targetObj.ExecuteAsPrincipal == null
                            || sourceObj.ExecuteAsPrincipal != null && targetObj.ExecuteAsPrincipal != null
                            && sourceObj.Formater.CaseOptedEqualNames(sourceObj.ExecuteAsPrincipal.Name, targetObj.ExecuteAsPrincipal.Name) == false);
                    }

                    // DataSpace compares data space names exactly, without the formatter's case
                    // option.
                    diffItem.Set(DiffCode.DataSpace, sourceObj.DataSpaceName != targetObj.DataSpaceName);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }

                Sql2012Queue sourceObj2012 = obj.SqlObject1 as Sql2012Queue;
                Sql2012Queue targetObj2012 = obj.SqlObject2 as Sql2012Queue;

                // Poison-message handling needs both sides to be Sql2012Queue and a level of
                // Sql2012 or later. The compatibility switch does not admit it, so other levels
                // leave the flag unset.
                if (sourceObj2012 != null && targetObj2012 != null && obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2012)
                {
                    diffItem.Set(DiffCode.PoisonMessageHandling, sourceObj2012.IsPoisonMessageHandlingEnabled != targetObj2012.IsPoisonMessageHandlingEnabled);
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Message types are compared on validation text, bound XML schema collection and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesMessageType(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005MessageType sourceObj = obj.SqlObject1 as Sql2005MessageType;
                Sql2005MessageType targetObj = obj.SqlObject2 as Sql2005MessageType;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Validation, sourceObj.ValidationText != targetObj.ValidationText);
                    // The schema collection differs when exactly one side has one, or both have
                    // one and the formatter's case-aware name test says the names differ; both
                    // missing counts as equal.
                    diffItem.Set(DiffCode.XmlSchemaCollection,
                        sourceObj.XmlSchemaCollection == null && targetObj.XmlSchemaCollection != null ||
                        sourceObj.XmlSchemaCollection != null && targetObj.XmlSchemaCollection == null ||
                        sourceObj.XmlSchemaCollection != null && targetObj.XmlSchemaCollection != null &&
                        sourceObj.Formater.CaseOptedEqualNames(sourceObj.XmlSchemaCollection.Name, targetObj.XmlSchemaCollection.Name) == false);

                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Contracts are compared on their message type list and on owner.
        /// </summary>
        internal static DiffItem DetectDifferencesContract(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005Contract sourceObj = obj.SqlObject1 as Sql2005Contract;
                Sql2005Contract targetObj = obj.SqlObject2 as Sql2005Contract;

                if (sourceObj != null && targetObj != null)
                {
                    // The message type lists are compared through their ColList values with !=.
                    diffItem.Set(DiffCode.MessageTypes, sourceObj.MessageTypes.ColList != targetObj.MessageTypes.ColList);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Assemblies are compared on CLR name, files or manifest file, permission set and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesAssembly(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005Assembly sourceObj = obj.SqlObject1 as Sql2005Assembly;
                Sql2005Assembly targetObj = obj.SqlObject2 as Sql2005Assembly;

                if (sourceObj != null && targetObj != null)
                {
                    // The CLR name is compared only when both sides have one; if either is null or
                    // empty, CLRName is left unset.
                    if (string.IsNullOrEmpty(sourceObj.ClrName) == false && string.IsNullOrEmpty(targetObj.ClrName) == false)
                        diffItem.Set(DiffCode.CLRName, sourceObj.ClrName != targetObj.ClrName);

                    // If either assembly lists any files, the file sets are compared. Only when
                    // both lists are empty does the manifest file name decide, through the
                    // ManifestFile flag instead.
                    if (sourceObj.Files.Count > 0 || targetObj.Files.Count > 0)
                        diffItem.Set(DiffCode.Files, !ComparisonHelper.Is2005AssemblyFilesEqual(sourceObj, targetObj, obj));
                    else
                        diffItem.Set(DiffCode.ManifestFile, sourceObj.ManifestFileName != targetObj.ManifestFileName);

                    // PermissionSet and owner are compared in every case once both casts succeed.
                    diffItem.Set(DiffCode.PermissionSet, sourceObj.PermissionSet != targetObj.PermissionSet);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Event notifications are compared on parent class, target service, broker instance,
        /// parent name, event types and fan-in.
        /// </summary>
        internal static DiffItem DetectDifferencesEventNotification(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005EventNotification sourceObj = obj.SqlObject1 as Sql2005EventNotification;
                Sql2005EventNotification targetObj = obj.SqlObject2 as Sql2005EventNotification;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Parent, sourceObj.ParentClass != targetObj.ParentClass);
                    diffItem.Set(DiffCode.Service, sourceObj.ServiceName != targetObj.ServiceName);
                    diffItem.Set(DiffCode.BrokerInstance, sourceObj.BrokerInstance != targetObj.BrokerInstance);
                    // Queue here is true only when both notifications have a parent and the parent
                    // names differ exactly; a parent on just one side does not set it.
                    diffItem.Set(DiffCode.Queue, sourceObj.Parent != null && targetObj.Parent != null &&
                                                 sourceObj.Parent.Name != targetObj.Parent.Name);
                    // Event types are compared as a collection with Is2005EventTypesEqual matching
                    // each entry.
                    diffItem.Set(DiffCode.EventTypes,
                                 !ComparisonHelper.IsColumnsCollectionsEqual(sourceObj.EventTypes, targetObj.EventTypes, obj, ComparisonHelper.Is2005EventTypesEqual));
                    diffItem.Set(DiffCode.FanIn, sourceObj.IsFanIn != targetObj.IsFanIn);
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Remote service bindings are compared on remote service, remote principal, anonymous
        /// setting and owner.
        /// </summary>
        internal static DiffItem DetectDifferencesRemoteServiceBinding(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                Sql2005RemoteServiceBinding sourceObj = obj.SqlObject1 as Sql2005RemoteServiceBinding;
                Sql2005RemoteServiceBinding targetObj = obj.SqlObject2 as Sql2005RemoteServiceBinding;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.RemoteService, sourceObj.RemoteServiceName != targetObj.RemoteServiceName);

                    // RemotePrincipal uses a three-way test on presence and, when both exist,
                    // compares QualifiedName exactly.
                    if (sourceObj.RemotePrincipal == null && targetObj.RemotePrincipal == null)
                    {
                        diffItem.Set(DiffCode.RemotePrincipal, false);
                    }
                    else if (sourceObj.RemotePrincipal != null && targetObj.RemotePrincipal != null)
                    {
                        diffItem.Set(DiffCode.RemotePrincipal, sourceObj.RemotePrincipal.QualifiedName != targetObj.RemotePrincipal.QualifiedName);
                    }
                    else
                    {
                        diffItem.Set(DiffCode.RemotePrincipal, true);
                    }

                    diffItem.Set(DiffCode.Anonymous, sourceObj.IsAnonymousOn != targetObj.IsAnonymousOn);
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Search property lists are compared on their property sets and owner, only from Sql2012
        /// on; the compatibility switches do not admit them.
        /// </summary>
        internal static DiffItem DetectDifferencesSearchPropertyList(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2012)
            {
                Sql2012SearchPropertyList sourceObj = obj.SqlObject1 as Sql2012SearchPropertyList;
                Sql2012SearchPropertyList targetObj = obj.SqlObject2 as Sql2012SearchPropertyList;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.SearchPropertyList, !ComparisonHelper.IsSearchPropertyListEqual(sourceObj.SearchProperties, targetObj.SearchProperties));
                    diffItem.Set(DiffCode.Owner, !ComparisonHelper.IsOwningPrincipalsEqual(sourceObj, targetObj));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Database-level comparison: only extended properties are compared, so permission
        /// differences are never reported through this detector.
        /// </summary>
        internal static DiffItem DetectDifferencesDatabaseProperties(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // Objects missing on either side return no differences, the same guard
            // DetectDifferencesObject uses.
            if (obj.InBoth == false)
                return new DiffItem(false);

            SqlObject sqlObj1 = obj.SqlObject1;
            SqlObject sqlObj2 = obj.SqlObject2;

            DiffItem diffItem = new DiffItem(false);

            diffItem.Set(DiffCode.ExtendedProperties, !ComparisonHelper.IsExPropertiesEqual(sqlObj1, sqlObj2, obj));

            return diffItem;
        }

        /// <summary>
        /// Full-text stoplists are compared on their stop words and owner, only from Sql2008R2 on.
        /// </summary>
        internal static DiffItem DetectDifferencesFulltextStoplist(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2008R2)
            {
                Sql2008FullTextStopList sourceObj = obj.SqlObject1 as Sql2008FullTextStopList;
                Sql2008FullTextStopList targetObj = obj.SqlObject2 as Sql2008FullTextStopList;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.StopWord, !ComparisonHelper.IsStopWordsEqual(sourceObj.StopWords, targetObj.StopWords));
                    // Owner here compares principal ids, not names as the owner helper does
                    // elsewhere, so an owner with the same name but a different id still counts as
                    // different.
                    diffItem.Set(DiffCode.Owner, sourceObj.PrincipalId != targetObj.PrincipalId);
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Sequences are compared on base type (including decimal precision), start, increment,
        /// bounds, cycling and caching, only from Sql2012 on.
        /// </summary>
        internal static DiffItem DetectDifferencesSequence(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            DiffItem diffItem = DetectDifferencesObject(obj);

            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2012)
            {
                Sql2012Sequence sourceObj = obj.SqlObject1 as Sql2012Sequence;
                Sql2012Sequence targetObj = obj.SqlObject2 as Sql2012Sequence;

                if (sourceObj != null && targetObj != null)
                {
                    //If numeric or decimal, then that is also included in check

                    diffItem.Set(DiffCode.BaseType, sourceObj.NativeTypeId != targetObj.NativeTypeId);
                    

                    // BaseType is set from NativeTypeId first. Precision can then only turn it on,
                    // and only when the source type name is decimal or numeric; for example,
                    // decimal with precision 18 against decimal with precision 10 is flagged even
                    // though the type ids match.
                    if (sourceObj.NativeTypeName == "decimal" || sourceObj.NativeTypeName == "numeric")
                    {
                        if (sourceObj.Precision != targetObj.Precision)
                        { 
                            diffItem.Set(DiffCode.BaseType, true);
                        }
                    }
                    
                    diffItem.Set(DiffCode.StartValue, sourceObj.StartValue != targetObj.StartValue);
                    diffItem.Set(DiffCode.Increment, sourceObj.Increment != targetObj.Increment);
                    diffItem.Set(DiffCode.MinimumValue, sourceObj.MinimumValue != targetObj.MinimumValue);
                    diffItem.Set(DiffCode.MaximumValue, sourceObj.MaximumValue != targetObj.MaximumValue);
                    diffItem.Set(DiffCode.Cycle, sourceObj.IsCycling != targetObj.IsCycling);

                    // Cache differs when caching is on for one side only, or when the source
                    // caches and the sizes differ. For example, both uncached with sizes 10 and 50
                    // is no difference, while both cached with those sizes is.
                    diffItem.Set(DiffCode.Cache, sourceObj.IsCached != targetObj.IsCached || (sourceObj.IsCached && sourceObj.CacheSize != targetObj.CacheSize));
                }
            }

            return diffItem;
        }

        /// <summary>
        /// Credentials are compared by level tier. Sql2008R2 (or the Sql2008 switch) checks
        /// identity and provider name; Sql2005 (or its switch) checks identity only. Below that,
        /// nothing is compared at all, not even the baseline.
        /// </summary>
        internal static DiffItem DetectDifferencesCredential(CatalogObject obj)
        {
            if (obj == null)
                return new DiffItem(false);

            // The Sql2008 tier is tested first, so a project with both compatibility switches set
            // uses the Sql2008Credential comparison.
            if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2008R2
                || obj.CurrentProject.IsSql2008Compatible)
            {
                DiffItem diffItem = DetectDifferencesObject(obj);

                Sql2008Credential sourceObj = obj.SqlObject1 as Sql2008Credential;
                Sql2008Credential targetObj = obj.SqlObject2 as Sql2008Credential;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Identity, sourceObj.Identity != targetObj.Identity);
                    diffItem.Set(DiffCode.ProviderName, sourceObj.ProviderName != targetObj.ProviderName);
                }

                return diffItem;
            }
            else if (obj.CurrentProject.ComparisonCompatibilityLevel >= ScriptCompatibilityLevel.Sql2005
                || obj.CurrentProject.IsSql2005Compatible)
            {
                // This tier compares only Identity, since the Sql2005Credential model is used
                // here.
                DiffItem diffItem = DetectDifferencesObject(obj);

                Sql2005Credential sourceObj = obj.SqlObject1 as Sql2005Credential;
                Sql2005Credential targetObj = obj.SqlObject2 as Sql2005Credential;

                if (sourceObj != null && targetObj != null)
                {
                    diffItem.Set(DiffCode.Identity, sourceObj.Identity != targetObj.Identity);
                }

                return diffItem;
            }
            // Projects below both tiers get a DiffItem built with false, so no extended-property
            // or permission difference is reported for credentials at those levels.
            return new DiffItem(false);
        }
    }
}
