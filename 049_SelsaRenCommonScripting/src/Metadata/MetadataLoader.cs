/*
 * Reads database metadata from m_metadataSource into the object model held by m_scripting. The
 * version-specific ReloadObjects… methods are fixed call sequences in which later loaders find
 * objects that earlier ones registered, mostly by id. Each sequence ends by binding type-table
 * objects, loading extended properties and assembly modules, and filling in empty assembly names.
 * The 2000-era readers each open one DbDataReader, step through it with per-row progress, map
 * columns by position or by named constants onto new or already loaded objects, and close the
 * reader in finally. Several of them register what they create only when m_addObjects is set.
 * Options on FormatProvider decide which loaders read anything, which object classes are kept and
 * whether 2005-style schema-scoped objects are built.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using SelsaRen.Common.Scripting.Properties;
using SelsaRen.Common.Logging;
using ReferenceCollection=SelsaRen.Common.Scripting.SqlObjectsCollection;

namespace SelsaRen.Common.Scripting.Metadata
{
    public partial class MetadataLoader
    {
        /// <summary>
        /// Full reload sequence for 2008 servers. It uses the 2008 table metadata and fulltext
        /// index loaders. Unlike the 2012 and later sequences, it loads no sequences and no search
        /// properties.
        /// </summary>
        void ReloadObjectMetadata2008()
        {
            ReloadFiles200x();
            ReloadPartitionSchemes2005();
            ReloadRowSubobjects2005();

            // FillDataTypeBindings finds defaults and rules through GetTopObjectById and walks
            // m_scripting.DataTypes. A binding is made only for objects that are already
            // registered when it runs, so it has to follow the loaders that register them.
            FillDataTypeBindings();

            ReloadAssemblyFiles200x();

            ReloadTriggersMetadata2005();

            ReloadTablesMetadata2008();

            ReloadViewsMetadata2005();

            ReloadTablesColumns2008();

            // CDC table and column information is read only when the database description reports
            // CDC as enabled; otherwise neither CDC loader runs.
            if (m_metadataSource.Description.IsCDCEnabled)
            {
                ReloadCDCTablesInformationMetadata2008();
                ReloadCDCColumnsInformationMetadata2008();
            }
            
            ReloadBodies2005_2014();
            
            // call before adding Params
            ReloadParameters2008();
            ReloadRoleMembers2005();
            ReloadCheckConstraints2005();
            ReloadDefaultConstraints2005();
            ReloadStatistics2008_2014();

            ReloadIndexes2008_2014();
            ReloadIndexKeys2008();
            ReloadPartitionColumns2005();

            // after tables, views, ic, functions and sprocs
            ReloadReferences2005();
            ReloadXmlIndexes200x();
            ReloadFulltextStopWords2008();
            ReloadFulltextIndexes2008();
            ReloadFunctionOrderColumns2008();
            
            ReloadPartitions2008();
            ReloadPermissions2005();
            ReloadServicesContractUsage200x();
            ReloadEventNotificationsEventTypes200x();
            ReloadContractsMessageUsage200x();
            ReloadPartitionFunctionsValues200x();

            // Binding of type-table objects comes after every table, column, constraint, index and
            // reference loader, and before extended properties and assembly modules are read.
            m_scripting.BindTypeTableObjects();
            
            ReloadExProperties2005();
            ReloadAssemblyModules2005();

            // The check runs last, so it replaces only the assembly names and classes that
            // ReloadAssemblyModules2005 left empty.
            CheckAssemblyModules();
        }
        
        /// <summary>
        /// Reload sequence for 2012 servers. It differs from the 2008 sequence in three ways: the
        /// 2012 table metadata loader, sequences read right after columns, and search properties
        /// read before the 2012 fulltext index loader.
        /// </summary>
        void ReloadObjectsMetadata2012()
        {
            ReloadFiles200x();
            ReloadPartitionSchemes2005();
            ReloadRowSubobjects2005();

            FillDataTypeBindings();

            ReloadAssemblyFiles200x();

            ReloadTriggersMetadata2005();

            ReloadTablesMetadata2012_2014_2016();
            
            ReloadViewsMetadata2005();
            ReloadTablesColumns2008();
            ReloadSequences2012();
            
            if (m_metadataSource.Description.IsCDCEnabled)
            {
                ReloadCDCTablesInformationMetadata2008();
                ReloadCDCColumnsInformationMetadata2008();
            }

            ReloadBodies2005_2014();

            // call before adding Params
            ReloadParameters2008();
            ReloadRoleMembers2005();
            ReloadCheckConstraints2005();
            ReloadDefaultConstraints2005();
            ReloadStatistics2008_2014();

            ReloadIndexes2008_2014();
            ReloadIndexKeys2008();
            ReloadPartitionColumns2005();

            // after tables, views, ic, functions and sprocs
            ReloadReferences2005();
            ReloadXmlIndexes200x();
            ReloadFulltextStopWords2008();
            // Search properties are read with a null argument, and always just before fulltext
            // indexes, in every sequence from 2012 on.
            ReloadSearchProperties2012(null);
            ReloadFulltextIndexes2012();
            ReloadFunctionOrderColumns2008();
            ReloadPartitions2008();
            ReloadPermissions2005();
            ReloadServicesContractUsage200x();
            ReloadEventNotificationsEventTypes200x();
            ReloadContractsMessageUsage200x();
            ReloadPartitionFunctionsValues200x();

            m_scripting.BindTypeTableObjects();
            
            ReloadExProperties2005();
            ReloadAssemblyModules2005();


            CheckAssemblyModules();

        }
        
        /// <summary>
        /// Calls the same loaders in the same order as ReloadObjectsMetadata2012, including the CDC
        /// condition.
        /// </summary>
        void ReloadObjectsMetadata2014()
        {
            ReloadFiles200x();
            ReloadPartitionSchemes2005();
            ReloadRowSubobjects2005();

            FillDataTypeBindings();

            ReloadAssemblyFiles200x();

            ReloadTriggersMetadata2005();

            ReloadTablesMetadata2012_2014_2016();
            
            ReloadViewsMetadata2005();
            ReloadTablesColumns2008();
            ReloadSequences2012();
            
            if (m_metadataSource.Description.IsCDCEnabled)
            {
                ReloadCDCTablesInformationMetadata2008();
                ReloadCDCColumnsInformationMetadata2008();
            }

            ReloadBodies2005_2014();

            // call before adding Params
            ReloadParameters2008();
            ReloadRoleMembers2005();
            ReloadCheckConstraints2005();
            ReloadDefaultConstraints2005();
            ReloadStatistics2008_2014();

            ReloadIndexes2008_2014();
            ReloadIndexKeys2008();
            ReloadPartitionColumns2005();

            // after tables, views, ic, functions and sprocs
            ReloadReferences2005();
            ReloadXmlIndexes200x();
            ReloadFulltextStopWords2008();
            ReloadSearchProperties2012(null);
            ReloadFulltextIndexes2012();
            ReloadFunctionOrderColumns2008();
            ReloadPartitions2008();
            ReloadPermissions2005();
            ReloadServicesContractUsage200x();
            ReloadEventNotificationsEventTypes200x();
            ReloadContractsMessageUsage200x();
            ReloadPartitionFunctionsValues200x();

            m_scripting.BindTypeTableObjects();
            
            ReloadExProperties2005();
            ReloadAssemblyModules2005();

            CheckAssemblyModules();
        }

        /// <summary>
        /// Reload sequence for 2016 servers. It differs from the 2014 sequence in two places:
        /// columns are read with the 2016 loader, and security policy predicates are read after
        /// assembly modules.
        /// </summary>
        void ReloadObjectsMetadata2016()
        {
            ReloadFiles200x();
            ReloadPartitionSchemes2005();
            ReloadRowSubobjects2005();

            FillDataTypeBindings();

            ReloadAssemblyFiles200x();

            ReloadTriggersMetadata2005();

            ReloadTablesMetadata2012_2014_2016();
            
            ReloadViewsMetadata2005();
            ReloadTablesColumns2016();
            ReloadSequences2012();
            
            if (m_metadataSource.Description.IsCDCEnabled)
            {
                ReloadCDCTablesInformationMetadata2008();
                ReloadCDCColumnsInformationMetadata2008();
            }

            ReloadBodies2005_2014();

            // call before adding Params
            ReloadParameters2008();
            ReloadRoleMembers2005();
            ReloadCheckConstraints2005();
            ReloadDefaultConstraints2005();
            ReloadStatistics2008_2014();

            ReloadIndexes2008_2014();
            ReloadIndexKeys2008();
            ReloadPartitionColumns2005();

            // after tables, views, ic, functions and sprocs
            ReloadReferences2005();
            ReloadXmlIndexes200x();
            ReloadFulltextStopWords2008();
            ReloadSearchProperties2012(null);
            ReloadFulltextIndexes2012();
            ReloadFunctionOrderColumns2008();
            ReloadPartitions2008();
            ReloadPermissions2005();
            ReloadServicesContractUsage200x();
            ReloadEventNotificationsEventTypes200x();
            ReloadContractsMessageUsage200x();
            ReloadPartitionFunctionsValues200x();

            m_scripting.BindTypeTableObjects();

            ReloadExProperties2005();
            ReloadAssemblyModules2005();

            // Security policy predicates are read with a null argument, after extended properties
            // and assembly modules and before the final assembly module check.
            ReloadSecurityPoliciesPredicates(null);

            CheckAssemblyModules();
        }

        /// <summary>
        /// Reload sequence for Azure V12 databases. It matches the 2016 sequence except for four
        /// things: it reads no files, it reads columns with the 2008 loader, and it skips services
        /// contract usage, event notification event types and contract message usage.
        /// </summary>
        void ReloadObjectsMetadataAzureV12()
        {
            //Azure file groups are not reloaded
            ReloadPartitionSchemes2005();
            ReloadRowSubobjects2005();

            FillDataTypeBindings();

            ReloadAssemblyFiles200x();

            ReloadTriggersMetadata2005();

            ReloadTablesMetadata2012_2014_2016();

            ReloadViewsMetadata2005();
            ReloadTablesColumns2008();
            ReloadSequences2012();

            if (m_metadataSource.Description.IsCDCEnabled)
            {
                ReloadCDCTablesInformationMetadata2008();
                ReloadCDCColumnsInformationMetadata2008();
            }

            ReloadBodies2005_2014();

            // call before adding Params
            ReloadParameters2008();
            ReloadRoleMembers2005();
            ReloadCheckConstraints2005();
            ReloadDefaultConstraints2005();
            ReloadStatistics2008_2014();

            ReloadIndexes2008_2014();
            ReloadIndexKeys2008();
            ReloadPartitionColumns2005();

            // after tables, views, ic, functions and sprocs
            ReloadReferences2005();
            ReloadXmlIndexes200x();
            ReloadFulltextStopWords2008();
            ReloadSearchProperties2012(null);
            ReloadFulltextIndexes2012();
            ReloadFunctionOrderColumns2008();
            ReloadPartitions2008();
            ReloadPermissions2005();
            ReloadPartitionFunctionsValues200x();

            m_scripting.BindTypeTableObjects();

            ReloadExProperties2005();
            ReloadAssemblyModules2005();

            ReloadSecurityPoliciesPredicates(null);

            CheckAssemblyModules();

        }

        /// <summary>
        /// Shortest reload sequence, for Azure databases. It reads files, tables, views, columns,
        /// bodies, parameters, constraints, statistics, indexes, references and permissions. It
        /// skips partition schemes, assembly files, sequences, CDC data, partitions, XML and
        /// fulltext objects, extended properties, assembly modules and the assembly module check.
        /// It ends with BindTypeTableObjects.
        /// </summary>
        void ReloadObjectsMetadataAzure()
        {
            ReloadFiles200x();
            ReloadRowSubobjects2005();

            FillDataTypeBindings();

            ReloadTriggersMetadata2005();

            ReloadTablesMetadata2012_2014_2016();
            
            ReloadViewsMetadata2005();
            ReloadTablesColumns2008();
            ReloadBodies2005_2014();

            // call before adding Params
            ReloadParameters2008();
            ReloadRoleMembers2005();
            ReloadCheckConstraints2005();
            ReloadDefaultConstraints2005();
            ReloadStatistics2008_2014();

            ReloadIndexes2008_2014();
            ReloadIndexKeys2008();
            
            // after tables, views, ic, functions and sprocs
            ReloadReferences2005();

            ReloadPermissions2005();

            m_scripting.BindTypeTableObjects();
        }

        /// <summary>
        /// Links each data type to the default and the rule it is bound to. Each link is built from
        /// the loaded SqlDefault or SqlRule object. The ids come from BoundDefaultId and
        /// BoundRuleId on the type.
        /// </summary>
        public void FillDataTypeBindings()
        {
            foreach (SqlDataType dt in m_scripting.DataTypes)
            {
                // The lookup result is cast with as. An id that matches no top object, or that
                // matches an object that is not a SqlDefault, yields null, and the default side is
                // skipped for this type.
                var boundDefault = m_scripting.GetTopObjectById(dt.BoundDefaultId)
                    as SqlDefault;
                if (boundDefault != null)
                {
                    // ReloadTypes2000 may already have attached a bound default built from the
                    // type row. That one is kept, and a new SqlBoundDefault, named and owned as
                    // the loaded default, is created only when none exists.
                    if (dt.BoundDefault == null)
                    {
                        var bdf = new SqlBoundDefault();
                        bdf.Id = dt.BoundDefaultId;
                        bdf.Name = boundDefault.Name;
                        bdf.OwnerName = boundDefault.Owner;
                        bdf.Parent = dt;
                        bdf.Formater = FormatProvider;
                        dt.BoundDefault = bdf;
                    }
                    // The flag is set even when the binding already existed, so the default is
                    // marked for every type that refers to it.
                    boundDefault.IsBoundToUserDefinedType = true;
                }

                // Rules follow the same pattern as defaults: resolve by id, build a SqlBoundRule
                // only if the type has none, then flag the rule.
                var boundRule = m_scripting.GetTopObjectById(dt.BoundRuleId)
                    as SqlRule;
                if (boundRule != null)
                {
                    if (dt.BoundRule == null)
                    {
                        var bru = new SqlBoundRule();
                        bru.Id = dt.BoundRuleId;
                        bru.Name = boundRule.Name;
                        bru.OwnerName = boundRule.Owner;
                        bru.Parent = dt;
                        bru.Formater = FormatProvider;
                        dt.BoundRule = bru;
                    }
                    boundRule.IsBoundToUserDefinedType = true;
                }
            }
        }

        /// <summary>
        /// Adds objects that cannot be scripted because of encryption to ObjectsExcludedFromScript.
        /// It looks only at classes in encryptedObjectTypes whose Load option is on.
        /// </summary>
        internal void FillExcludedList()
        {
            foreach (SqlObjClass oc in m_scripting.encryptedObjectTypes)
            {
                if (FormatProvider.Options.Load[oc])
                {
                    // The class collection is cast with as, so a class without an
                    // IObjectsCollection entry contributes nothing.
                    var objCol = (m_scripting.CollectionsByObjectClass[oc]
                        as IObjectsCollection);
                    if (objCol != null)
                    {
                        foreach (SqlCommentedObject obj in objCol)
                        {
                            // Objects are excluded only when decryption is off for the server's
                            // version family: UseDecry for 7.0 and 2000, UseDecry2005 for 2005
                            // through 2019. On a server matched by neither group, nothing is
                            // added. The test does not depend on the object, so it has the same
                            // result for every object in the loop.
                            if ((!m_scripting.UseDecry && (IsSql70 || IsSql2K))
                                || (!m_scripting.UseDecry2005
                                    && (IsSql2005 || IsSql2008 || IsSql2012
                                        || IsSql2014 || IsSql2016 || IsSql2017 || IsSql2019)))
                            {
                                if (obj.Bodies != null && obj.Bodies.Count > 0)
                                {
                                    // The break stops at the first encrypted body, so an object
                                    // with several encrypted bodies is added only once.
                                    foreach (SqlBody body in obj.Bodies)
                                    {
                                        if (body.IsEncrypted)
                                        {
                                            m_scripting.ObjectsExcludedFromScript.Add(obj.Key, obj);
                                            break;
                                        }
                                    }
                                }
                                else //we don't know if obj was encrypted. Add it to list anyway.
                                {
                                    m_scripting.ObjectsExcludedFromScript.Add(obj.Key, obj);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks every loaded object and treats the non-system assembly modules, but only when
        /// light loading without script is off. An empty AssemblyName or AssemblyClass is replaced
        /// with a SQL comment text, so the generated script states a reason instead of an empty
        /// name. The two fields are checked separately.
        /// </summary>
        internal void CheckAssemblyModules()
        {
            foreach (ISqlObject item in m_scripting.Objects)
            {
                var ssam = item as ISql2005AssemblyModule;
                if (ssam != null && !ssam.IsSystemObject && !FormatProvider.Options.LightLoadingWithoutScript)
                {
                    if (string.IsNullOrEmpty(ssam.AssemblyName))
                    {
                        ssam.AssemblyName = "/* Assembly could not be loaded because current user may have insufficient permissions */";
                    }
                    if (string.IsNullOrEmpty(ssam.AssemblyClass))
                    {
                        ssam.AssemblyClass = "/* Assembly could not be loaded because current user may have insufficient permissions */";
                    }
                }
            }
        }

        /// <summary>
        /// Marks already-loaded commented objects as encrypted, using the object ids returned by
        /// m_metadataSource.EncryptedObjects.
        /// </summary>
        internal bool ReloadEncryptedObjectsList2000()
        {
            bool loadsEncryptableObjects =
                FormatProvider.Options.LoadDefaults ||
                FormatProvider.Options.LoadRules ||
                FormatProvider.Options.LoadFunctions ||
                FormatProvider.Options.LoadProcedures ||
                FormatProvider.Options.LoadTriggers ||
                FormatProvider.Options.LoadViews;
            // Reading happens only in light-loading mode and only when at least one of defaults,
            // rules, functions, procedures, triggers or views is loaded. For example, with
            // LightLoadingWithoutScript off, the method returns true at once even if LoadViews is
            // set.
            if (!loadsEncryptableObjects || !FormatProvider.Options.LightLoadingWithoutScript)
            {
                return true;
            }

            InitProgress(Resources.RELOAD_ENCRYPTED_OBJECTS_LIST, 1, 50, true);

            DbDataReader objects = null;
            try
            {
                objects = m_metadataSource.EncryptedObjects;
                while (objects.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // Column 0 is the object id, read as int. An id that does not resolve to a
                    // loaded SqlCommentedObject is ignored.
                    var oid = (int) objects[0];
                    var obj = m_scripting.GetTopObjectById(oid) as SqlCommentedObject;
                    if (obj != null)
                    {
                        obj.IsEncripted = true;
                    }
                }

                // The result is true whenever the read completes. A failure is traced and rethrown
                // rather than reported as false.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadEncryptedObjectsList2000");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                // The finally block closes the reader on every exit path, including rethrown
                // exceptions and whatever CheckCancel raises.
                if (objects != null)
                {
                    objects.Close();
                }
            }
        }

        /// <summary>
        /// Enriches top objects that are already loaded. It sets their ANSI options, creation dates
        /// and trigger parent data, and it creates no objects.
        /// </summary>
        internal bool ReloadObjectsListMetadata2000()
        {
            // With an empty object filter, nothing is read and the method returns false.
            bool hasFilter = m_scripting.GetObjectsFilter().Length > 0;
            if (!hasFilter)
            {
                return false;
            }

            InitProgress(Resources.RELOADOBJECTSLIST, 1, 50, true);

            DbDataReader objects2000 = null;
            try
            {
                objects2000 = m_metadataSource.ObjectsMetadata;
                while (objects2000.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    var oid = (int)objects2000[0];
                    SqlObject item = m_scripting.GetTopObjectById(oid);

                    if (item != null)
                    {
                        // Rules and defaults never receive ANSI settings, even if they implement
                        // IObjectAnsiOptions. Columns 1 and 2 are ints in which 1 means on.
                        if (item.ObjectClass != SqlObjClass.Rule &&
                            item.ObjectClass != SqlObjClass.Default)
                        {
                            IObjectAnsiOptions iao = item as IObjectAnsiOptions;
                            if (iao != null)
                            {
                                iao.IsAnsiNullsOn = ((int)objects2000[1] == 1);
                                iao.IsQuotedIdentifierOn = ((int)objects2000[2] == 1);
                            }
                        }

                        // Column 3, the creation date, is applied to every object the id resolves
                        // to, whatever its class.
                        item.CreateDate = (DateTime)objects2000[3];

                        var trigger = item as SqlTrigger;
                        if (trigger != null)
                        {
                            // For triggers, column 4 is the parent id and column 5 is the disabled
                            // flag, where 1 means disabled. The parent is resolved at once from
                            // the objects loaded so far.
                            trigger.ParentId = (int)objects2000[4];
                            trigger.IsDisabled = ((int)objects2000[5] == 1);
                            trigger.Parent = m_scripting.GetTopObjectById(trigger.ParentId);

                            // Only a table parent gets HasTriggers set and the trigger added to
                            // its list. A trigger whose parent is of another class keeps only its
                            // Parent reference.
                            var tab = trigger.Parent as SqlTable;
                            if (tab != null)
                            {
                                tab.HasTriggers = true;
                                tab.AddTrigger(trigger);
                            }

                            // The parent name from column 6 is stored only when the parent id
                            // resolved to no loaded object. This way the trigger still carries a
                            // name for its parent.
                            if (trigger.Parent == null)
                            {
                                trigger.ParentName = objects2000[6] as string;
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadObjectsListMetadata2000");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (objects2000 != null)
                {
                    objects2000.Close();
                }
            }
        }

        /// <summary>
        /// Creates top-level objects from the rows of m_metadataSource.Objects, one per recognized
        /// type code, and registers them when m_addObjects is set.
        /// </summary>
        internal bool ReloadObjects2000()
        {
            // The filter is built at the Sql2000 compatibility level, with table-type objects
            // included only when that reload option bit is set. An empty filter returns false
            // without reading.
            if (Scripting.GetObjectsFilter(m_scripting.FormatProvider,
                    ScriptCompatibilityLevel.Sql2000,
                    (m_reloadObjectListOptions & ReloadObjectListOptions.TableTypeObjects) != 0).Length
                <= 0)
            {
                return false;
            }

            InitProgress(Resources.RELOADOBJECTSLIST, 1, 50, true);

            DbDataReader objects2000 = null;
            try
            {
                objects2000 = m_metadataSource.Objects;
                while (objects2000.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    SqlObject item;
                    // Column 4 holds the type code. It is trimmed before matching, so a padded
                    // code such as "U " still matches its case.
                    string xtype = objects2000[4] as string;
                    switch (xtype.Trim())
                    {
                        case "S":
                        case "U":
                            item = CreateObject(SqlObjClass.Table);
                            break;

                        case "P":
                            item = CreateObject(SqlObjClass.Procedure);
                            break;

                        case "V":
                            item = CreateObject(SqlObjClass.View);
                            break;

                        // The three function codes also store their subtype in ObjectClassCodeEx,
                        // alongside passing it to CreateObject.
                        case "IF":
                            item = CreateObject(SqlObjClass.Function, SqlObjClassEx.InlineFunction);
                            item.ObjectClassCodeEx = (ulong)SqlObjClassEx.InlineFunction;
                            break;

                        case "FN":
                            item = CreateObject(SqlObjClass.Function, SqlObjClassEx.ScalarFunction);
                            item.ObjectClassCodeEx = (ulong)SqlObjClassEx.ScalarFunction;
                            break;

                        case "TF":
                            item = CreateObject(SqlObjClass.Function, SqlObjClassEx.TableValuedFunction);
                            item.ObjectClassCodeEx = (ulong)SqlObjClassEx.TableValuedFunction;
                            break;

                        case "TR":
                            item = CreateObject(SqlObjClass.Trigger);
                            break;

                        case "D":
                            item = CreateObject(SqlObjClass.Default);
                            break;

                        case "R":
                            item = CreateObject(SqlObjClass.Rule);
                            break;

                        // Rows with any other code are skipped. They still count toward progress,
                        // but no object is created.
                        default:
                            continue;
                    }

                    item.Formater = FormatProvider;
                    item.Db = m_metadataSource.Description;
                    // Column 0 is the id, column 1 the name, column 3 the owner and column 5 the
                    // system flag, where 1 means system. Column 2 is read only in 2005 mode.
                    item.Id = (int)objects2000[0];
                    item.Name = objects2000[1] as string;
                    item.Owner = objects2000[3] as string;
                    item.IsSystemObject = (int)objects2000[5] == 1;

                    // In 2005 mode every created object must be schema scoped; otherwise the whole
                    // reload fails with a ReloadingErrorException. The schema is looked up by the
                    // id in column 2. The lookup yields null unless a schema with that id was
                    // already added, as ReloadUsers2000 does with principal ids.
                    if (FormatProvider.Options.AlwaysCreate2005Objects)
                    {
                        var ssso = item as ISql2005SchemaScopedObject;
                        if (!(item is ISql2005SchemaScopedObject))
                        {
                            Logger.Trace("ReloadObjects2000 - obj2005");
                            throw new ReloadingErrorException("ReloadObjects2000 - obj2005");
                        }

                        ssso.Schema = m_scripting.GetObject(SqlObjClass.Schema, (int) objects2000[2])
                            as Sql2005Schema;
                    }

                    // The key is rebuilt after every field above is assigned and before the object
                    // goes into any collection.
                    item.RebuildKey();
                    // An object is dropped only when it is a replication trigger and
                    // IgnoreReplicationTriggers is on. A replication trigger with the option off
                    // is kept, as is any other object.
                    if (!IsReplicationTrigger(item, ScriptCompatibilityLevel.Sql2000)
                        || !FormatProvider.Options.IgnoreReplicationTriggers)
                    {
                        if (m_addObjects)
                        {
                            // System objects always go to the system-object list, and they reach
                            // the top-object list only when LoadSystemObjects is set. Non-system
                            // objects always become top objects.
                            if (item.IsSystemObject)
                            {
                                m_scripting.AddSystemObjects(item);
                                if (FormatProvider.Options.LoadSystemObjects)
                                {
                                    m_scripting.AddTopObject(item);
                                }
                            }
                            else
                            {
                                m_scripting.AddTopObject(item);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadObjects2000");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (objects2000 != null)
                {
                    objects2000.Close();
                }
            }
        }

        /// <summary>
        /// Builds users, roles and application roles from m_metadataSource.Users. In 2005 mode it
        /// also builds one schema per principal, with the same id and name and owned by that
        /// principal.
        /// </summary>
        bool ReloadUsers2000()
        {
            InitProgress(Resources.RELOADUSERSLIST, 1, 10, true);

            DbDataReader objects2000 = null;

            try
            {
                objects2000 = m_metadataSource.Users;
                while (objects2000.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    SqlObject item;
                    string type;
                    int id;
                    string name, loginName, ownerName;
                    bool iswig, iswiu;

                    // This inner handler traces and rethrows only failures of the column reads.
                    // The method has no outer catch, so errors later in the loop propagate
                    // untraced, and the reader is still closed in finally.
                    try
                    {

                        // The type code is taken from two columns. Column 5 equal to 1 gives "R"
                        // whatever column 6 holds; otherwise column 6 equal to 1 gives "A";
                        // anything else gives "U". Column 0 is read as short, and columns 7 and 8
                        // are the Windows user and Windows group flags.
                        type = (int)objects2000[5] == 1 ? "R" : (int)objects2000[6] == 1 ? "A" : "U";
                        id = (short)objects2000[0];
                        name = objects2000[1] as string;
                        loginName = objects2000[2] as string;
                        ownerName = objects2000[3] as string;
                        iswiu = (int)objects2000[7] == 1;
                        iswig = (int)objects2000[8] == 1;
                    }
                    catch (Exception ex)
                    {
                        Logger.Trace("ReloadUsers2000");
                        Logger.Trace(ex.Message);
                        Logger.Trace(ex.StackTrace);
                        throw;
                    }

                    ReferenceCollection col;
                    if (FormatProvider.Options.AlwaysCreate2005Objects)
                    {
                        ISql2005DatabasePrincipal principal;
                        Sql2005Schema schema = CreateSchema200x();
                        // Roles and application roles are both built as Sql2005Role and told apart
                        // only by RoleType "R" or "A". Both go to m_scripting.Roles.
                        if (type == "R" || type == "A")
                        {
                            var role2005 = CreateRole200x() as Sql2005Role;
                            role2005.RoleType = type;
                            role2005.OwningPrincipalName = ownerName;
                            principal = role2005;
                            col = m_scripting.Roles as SqlObjectsCollection;
                            schema.OwningPrincipal = role2005;
                        }
                        else
                        {
                            var user2005 = CreateUser200x() as Sql2005User;
                            user2005.UserType = type;
                            user2005.Login = loginName;
                            // The flags override UserType in a set order, group first and then
                            // user. A row with both flags therefore ends as "U", a row with only
                            // the group flag as "G", and a row with neither keeps "U".
                            if (iswig)
                            {
                                user2005.UserType = "G";
                            }
                            if (iswiu)
                            {
                                user2005.UserType = "U";
                            }
                            col = m_scripting.Users as SqlObjectsCollection;
                            principal = user2005;
                            schema.OwningPrincipal = user2005;
                        }

                        // The schema shares the principal's id as both Id and PrincipalId.
                        schema.Id = id;
                        schema.Name = name;
                        schema.PrincipalId = id;
                        schema.Formater = FormatProvider;
                        if (m_addObjects)
                        {
                            m_scripting.AddSchema(schema);
                        }

                        item = principal as SqlObject;
                    }
                    else
                    {
                        switch (type)
                        {
                            case "R":
                                item = CreateRole200x();
                                // Roles built outside 2005 mode get an empty owner, and column 3
                                // becomes their owning principal name. Application roles get
                                // neither.
                                item.Owner = string.Empty;
                                (item as SqlRole).OwningPrincipalName = ownerName;
                                col = m_scripting.Roles as SqlObjectsCollection;
                                break;

                            case "A":
                                item = CreateAppRole200x();
                                col = m_scripting.Roles as SqlObjectsCollection;
                                break;

                            default:
                                SqlUser user = CreateUser200x();
                                user.Login = loginName;
                                col = m_scripting.Users as SqlObjectsCollection;
                                user.IsWindowsGroup = iswig;
                                user.IsWindowsUser = iswiu;
                                item = user;
                                break;
                        }
                    }
                    // Every branch above assigns item, so null here means a cast or factory
                    // returned nothing. The reload then fails with a ReloadingErrorException.
                    if (item == null)
                    {
                        Logger.Trace("ReloadUsers2000 - obj");
                        throw new ReloadingErrorException("ReloadUsers2000 - obj");
                    }

                    item.Formater = FormatProvider;
                    item.Name = name;
                    item.Id = id;
                    item.RebuildKey();
                    if (m_addObjects)
                    {
                        // members receives every principal, keyed by id, before the Load options
                        // below filter by class.
                        m_scripting.members.Add(item.Id, item);
                    }
                    // Principals whose class is not selected for loading stop here. They remain in
                    // members but are not added to objectsById or to any collection.
                    if (item.ObjectClass == SqlObjClass.User &&
                        !FormatProvider.Options.LoadUsers)
                    {
                        continue;
                    }
                    if (item.ObjectClass == SqlObjClass.Role &&
                        !FormatProvider.Options.LoadRoles)
                    {
                        continue;
                    }
                    if (item.ObjectClass == SqlObjClass.AppRole &&
                        !FormatProvider.Options.LoadAppRoles)
                    {
                        continue;
                    }

                    if (m_addObjects)
                    {
                        // objectsById still receives the principals named sys and
                        // INFORMATION_SCHEMA, which the next check keeps out of the collections.
                        m_scripting.objectsById.Add(item);
                    }
                    //We don't want to load sys and INFORMATION_SCHEMA as we create it internally
                    if (name == "sys" || name == "INFORMATION_SCHEMA") continue;
                    if (m_addObjects)
                    {
                        // col is Roles or Users, as chosen in the branch that built the principal.
                        col.Add(item);
                        m_scripting.objects.Add(item);
                    }
                }
            }
            finally
            {
                if (objects2000 != null) objects2000.Close();
            }

            // The method returns true on every completed read; failures surface as exceptions.
            return true;
        }


        /// <summary>
        /// Builds data types from m_metadataSource.Types, attaches bound defaults and rules named
        /// in the same row, and registers the types by id.
        /// </summary>
        internal bool ReloadTypes2000()
        {
            // If the DataTypes bit is missing from m_reloadObjectListOptions, nothing is read and
            // the method returns true.
            if ((m_reloadObjectListOptions & ReloadObjectListOptions.DataTypes) == 0)
            {
                return true;
            }

            InitProgress(Resources.RELOADTYPES, 1, 15, true);

            DbDataReader types2000 = null;
            
            try
            {
                types2000 = m_metadataSource.Types;
                while (types2000.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // If CreateObject does not yield a SqlDataType, the row is skipped silently.
                    SqlDataType item = CreateObject(SqlObjClass.DataType, SqlObjClassEx.None) as SqlDataType;
                    if (item != null)
                    {
                        string own;
                        short prec;
                        try
                        {
                            item.Db = m_metadataSource.Description;
                            // The unboxing casts need the provider to return exactly short, byte,
                            // int and bool for these columns. Any other type throws an
                            // InvalidCastException, which is traced and rethrown.
                            item.Id = (short)types2000[Types2000.TYPE_ID];
                            item.Name = types2000[Types2000.NAME_OF_TYPE] as string;
                            own = types2000[Types2000.OWNER_NAME] as string;
                            item.Owner = own;
                            item.NativeType = types2000[Types2000.NATIVE_TYPE_NAME] as string;
                            prec = (short)types2000[Types2000.TYPE_PRECISION];
                            item.Precision = prec;
                            item.Scale = (byte)types2000[Types2000.TYPE_SCALE];
                            item.XType = (byte)types2000[Types2000.NATIVE_TYPE_ID];
                            item.BoundDefaultId = (int)types2000[Types2000.BOUND_DEFAULT_ID];
                            item.BoundRuleId = (int)types2000[Types2000.BOUND_RULE_ID];
                            item.AllowNulls = (bool)types2000[Types2000.IS_NULLABLE];
                            item.Formater = FormatProvider;
                        }
                        catch (Exception ex)
                        {
                            Logger.Trace("ReloadTypes2000 2");
                            Logger.Trace(ex.Message);
                            Logger.Trace(ex.StackTrace);
                            throw;
                        }

                        // For a Sql2005Type, MaxLength is copied from the precision, with limits
                        // for the Unicode types. nchar never gets it. nvarchar gets it only when
                        // the server is at least MSSQL2005 or 2005 objects are not forced. For
                        // example, nvarchar on an older server with AlwaysCreate2005Objects leaves
                        // MaxLength unset, while varchar always gets it.
                        var dti = item as Sql2005Type;
                        if (dti != null)
                        {
                            if (item.NativeType != "nchar"
                                && (item.NativeType != "nvarchar"
                                    || m_metadataSource.DbVersion >= MSSQL2005
                                    || !FormatProvider.Options.AlwaysCreate2005Objects))
                            {
                                dti.MaxLength = prec;
                            }
                        }

                        // A bound default is attached only when the id is positive and the name
                        // column is non-empty. FillDataTypeBindings later keeps this instance
                        // rather than building a new one.
                        if (item.BoundDefaultId > 0)
                        {
                            string defaultBoundName = types2000[Types2000.BOUND_DEFAULT_NAME] as string;
                            if (!string.IsNullOrEmpty(defaultBoundName))
                            {
                                var bdf = new SqlBoundDefault();
                                bdf.Id = item.BoundDefaultId;
                                bdf.Name = defaultBoundName;
                                bdf.OwnerName = types2000[Types2000.BOUND_DEFAULT_OWNER_NAME] as string;
                                bdf.Parent = item;
                                bdf.Formater = FormatProvider;
                                item.BoundDefault = bdf;
                            }
                        }
                        if (item.BoundRuleId > 0)
                        {
                            string ruleBoundName = types2000[Types2000.BOUND_RULE_NAME] as string;
                            if (!string.IsNullOrEmpty(ruleBoundName))
                            {
                                var bru = new SqlBoundRule();
                                bru.Id = item.BoundRuleId;
                                bru.Name = ruleBoundName;
                                bru.OwnerName = types2000[Types2000.BOUND_RULE_OWNER_NAME] as string;
                                bru.Parent = item;
                                bru.Formater = FormatProvider;
                                item.BoundRule = bru;
                            }
                        }
                        // In 2005 mode a non-schema-scoped type aborts the reload. The schema is
                        // found by owner name, ignoring case when IgnoreCaseInNames is set,
                        // whereas ReloadObjects2000 looks schemas up by id.
                        if (FormatProvider.Options.AlwaysCreate2005Objects)
                        {
                            var ssso = item as ISql2005SchemaScopedObject;
                            if (!(item is ISql2005SchemaScopedObject))
                            {
                                Logger.Trace("ReloadTypes2000 - obj2005");
                                throw new ReloadingErrorException("ReloadTypes2000 - obj2005");
                            }
                            ssso.Schema = m_scripting.GetObject(SqlObjClass.Schema, own,
                                                                FormatProvider.Options.IgnoreCaseInNames)
                                                                    as Sql2005Schema;
                        }
                        item.RebuildKey();

                        if (m_addObjects)
                        {
                            // Only user types become scriptable objects, and only when
                            // LoadDataTypes is set. A row whose id equals its native type id is
                            // excluded, and so is sysname. For example, a row with Id 56 and XType
                            // 56 reaches only the types dictionary.
                            if (FormatProvider.Options.LoadDataTypes
                                && item.Id != item.XType
                                && item.Name != "sysname")
                            {
                                (m_scripting.DataTypes as SqlObjectsCollection).Add(item);
                                m_scripting.objects.Add(item);
                                m_scripting.objectsById.Add(item);
                            }
                            
                            
                            // The types dictionary receives every row, built-in and user types
                            // alike, keyed by id.
                            m_scripting.types.Add(item.Id, item);
                        }
                    }
                }

                return true;

            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadTypes2000");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);
                throw;
            }
            finally
            {
                if (types2000 != null)
                {
                    types2000.Close();
                }
            }
        }

        /// <summary>
        /// Reads database files from m_metadataSource.Files and adds each one to m_scripting,
        /// whatever m_addObjects is.
        /// </summary>
        internal void ReloadFiles200x()
        {
            InitProgress(Resources.RELOADFILES, 1, 10, true);

            DbDataReader files200x = null;
            try
            {
                // A null Files reader ends the method after progress was already initialized; the
                // finally block then sees a null reader and closes nothing.
                if (m_metadataSource.Files == null) return;
                files200x = m_metadataSource.Files;
                while (files200x.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    SqlFile item;

                    item = new SqlFile();
                    try
                    {
                        item.Formater = FormatProvider;
                        // Columns are addressed through Files2000 constants. Name uses as and
                        // yields null for a non-string value, while Filename and TypeDescription
                        // use direct casts, which throw.
                        item.Id = (int)files200x[Files2000.FILE_ID];
                        item.Owner = string.Empty;
                        item.GroupId = (int)files200x[Files2000.GROUP_ID];
                        item.Size = (int)files200x[Files2000.SIZE];
                        item.MaxSize = (int)files200x[Files2000.MAX_SIZE];
                        item.FileGrowth = (int)files200x[Files2000.GROWTH];
                        item.Name = files200x[Files2000.NAME] as string;
                        item.Filename = (string)files200x[Files2000.FILENAME];
                        item.IsGrowthInPercentage = (bool) files200x[Files2000.IS_GROWTH_IN_PERCENTAGE];
                        item.TypeDescription = (string) files200x[Files2000.TYPE_DESC];
                        item.Type = (byte) files200x[Files2000.TYPE];

                        m_scripting.AddFile(item);
                    }
                    catch (Exception ex)
                    {
                        Logger.Trace("ReloadFilegroups200x");
                        Logger.Trace(ex.Message);
                        Logger.Trace(ex.StackTrace);
                        throw;
                    }
                }
            }
            finally
            {
                if (files200x != null) files200x.Close();
            }
        }

        /// <summary>
        /// Reads filegroups only when tables or views are loaded; otherwise nothing is read.
        /// </summary>
        internal void ReloadFilegroups200x()
        {
            if (!FormatProvider.Options.LoadTables &&
                !FormatProvider.Options.LoadViews)
            {
                return;
            }

            InitProgress(Resources.RELOADFILEGROUPS, 1, 10, true);

            DbDataReader filegroups200x = null;
            try
            {
                filegroups200x = m_metadataSource.Filegroups;
                while (filegroups200x.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    SqlFileGroup item;

                    // Sql2005FileGroup is used when 2005 objects are forced; otherwise the plain
                    // SqlFileGroup is built.
                    if (FormatProvider.Options.AlwaysCreate2005Objects)
                    {
                        item = new Sql2005FileGroup();
                        
                    }
                    else
                    {
                        item = new SqlFileGroup();
                    }
                    try
                    {
                        // The filegroup id column is read as short.
                        item.Id = (short) filegroups200x[Filegroups2000.FILE_GROUP_ID];
                        item.Name = filegroups200x[Filegroups2000.FILE_GROUP_NAME] as string;
                        item.Owner = string.Empty;
                        item.IsDefault = (bool)filegroups200x[Filegroups2000.IS_DEFAULT];
                        item.IsReadOnly = (bool)filegroups200x[Filegroups2000.IS_READONLY];

                        // Filegroups are added on every row, whatever m_addObjects is.
                        m_scripting.AddFilegroup(item);
                    }
                    catch (Exception ex)
                    {
                        Logger.Trace("ReloadFilegroups200x");
                        Logger.Trace(ex.Message);
                        Logger.Trace(ex.StackTrace);
                        throw;
                    }
                }
            }
            finally
            {
                if (filegroups200x != null) filegroups200x.Close();
            }
        }

        /// <summary>
        /// Reads fulltext catalogs when either catalogs or tables are loaded. In every other case
        /// it returns true without reading.
        /// </summary>
        internal bool ReloadFulltextCatalogs2000()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.FulltextCatalog] &&
                !FormatProvider.Options.Load[SqlObjClass.Table])
            {
                return true;
            }

            InitProgress(Resources.RELOADFULLTEXTCATALOGS, 1, 20, true);

            DbDataReader fulltextCatalogs2000 = null;
            try
            {
                fulltextCatalogs2000 = m_metadataSource.FullTextCatalogs;
                // This loop does not call CheckCancel, unlike the other readers here.
                while (fulltextCatalogs2000.Read())
                {
                    var obj = CreateObject(SqlObjClass.FulltextCatalog, SqlObjClassEx.None) as SqlFulltextCatalog;
                    IncrementProgress(string.Empty);
                    // A null from CreateObject aborts the reload with a ReloadingErrorException,
                    // whereas ReloadTypes2000 skips such a row.
                    if (obj == null)
                    {
                        Logger.Trace("ReloadFulltextCatalogs2000 - obj");
                        throw new ReloadingErrorException("ReloadFulltextCatalogs2000 - obj");
                    }
                    try
                    {
                        // Column 0 is the catalog id, read as short. Column 1 is the name and
                        // column 2 the catalog path.
                        obj.Id = (short)fulltextCatalogs2000[0];
                        obj.Name = fulltextCatalogs2000[1] as string;
                        obj.FulltextCatalogPath = fulltextCatalogs2000[2] as string;
                        obj.Formater = FormatProvider;
                        if (m_addObjects)
                        {
                            m_scripting.AddFulltextCatalog(obj);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Trace("ReloadFulltextCatalogs2000");
                        Logger.Trace(ex.Message);
                        Logger.Trace(ex.StackTrace);
                        throw;
                    }
                }

                // The method returns true after a full read; errors are traced and rethrown.
                return true;
            }
            finally
            {
                if (fulltextCatalogs2000 != null)
                {
                    fulltextCatalogs2000.Close();
                }
            }
        }
    }
}
