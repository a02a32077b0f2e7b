/*
 * Loads SQL Server 2005-style database metadata from readers on m_metadataSource into the
 * m_scripting object model. The object kinds are XML schema collections, synonyms, full-text
 * catalogs, partition functions, DDL triggers, credentials and Service Broker objects. Each loader
 * is skipped when the load options do not ask for its object class or a class that depends on it;
 * otherwise it builds one object per row. References to schemas, principals, queues, file groups
 * and other objects are resolved by id through m_scripting, and when a lookup fails the loader
 * falls back to names carried in the row. The second-pass loaders (boundary values, contract
 * message usages, event types, service contract usages) attach rows to objects that earlier
 * loaders registered, so those loaders must run first. Every loader traces and rethrows failures
 * and closes its reader in a finally block.
 */
using System;
using SelsaRen.Common.Logging;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
    public partial class MetadataLoader
    {
        #region XmlSchemaCollection
        /// <summary>
        /// Builds one Sql2005XmlSchemaCollection per reader row and registers it when m_addObjects
        /// is set. Returns true both when the load is skipped and when every row is read without
        /// error; failures never return false, because they are rethrown.
        /// </summary>
        internal bool ReloadXmlSchemaCollections200x()
        {
            // Collections are also loaded when only tables or message types are requested.
            // ReloadMessageTypes200x resolves each message type's collection through
            // m_scripting.GetObject, so that lookup finds nothing unless this loader has run and
            // registered the collections.
            if (!FormatProvider.Options.Load[SqlObjClass.XmlSchemaCollection]
                && !FormatProvider.Options.Load[SqlObjClass.Table]
                && !FormatProvider.Options.Load[SqlObjClass.MessageType])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADXMLSCHEMA, 1, 20, true);

            // Starts as null so the finally block can tell whether a reader was obtained. If the
            // XmlSchemaCollections getter throws, there is nothing to close.
            System.Data.Common.DbDataReader rdr = null;
            try
            {
                rdr = m_metadataSource.XmlSchemaCollections;

                // An empty result set skips the loop and returns true with no objects added.
                while (rdr.Read())
                {
                    // Runs once per row before any work on that row, so a cancellation takes
                    // effect between rows rather than part-way through building an object.
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    Sql2005XmlSchemaCollection xsc = CreateXmlSchemaCollection200x();

                    // Direct casts such as (int) and (DateTime) throw InvalidCastException when
                    // the column holds DBNull or a different CLR type, and that exception reaches
                    // the catch block. The `as String` reads yield null for DBNull instead of
                    // throwing.
                    xsc.Id = (int)rdr[XmlSchemaCollections2005.XML_COLLECTION_ID];
                    xsc.Name = rdr[XmlSchemaCollections2005.NAME] as String;
                    // The `as` cast gives null both when no member has this id and when the member
                    // is not an ISql2005DatabasePrincipal. Either case triggers the name fallback
                    // further down.
                    xsc.OwningPrincipal = m_scripting.GetMemberById((int)rdr[XmlSchemaCollections2005.PRINCIPAL_ID])
                        as ISql2005DatabasePrincipal;
                    xsc.Schema = m_scripting.GetObject(SqlObjClass.Schema, (int)rdr[XmlSchemaCollections2005.SCHEMA_ID])
                        as Sql2005Schema;
                    xsc.Definition = rdr[XmlSchemaCollections2005.DEFINITION] as String;
                    xsc.CreateDate = (DateTime)rdr[XmlSchemaCollections2005.CREATE_DATE];
                    xsc.Formater = FormatProvider;

                    // Only when the schema id could not be resolved is the schema name copied from
                    // the row, so the collection still carries the name it belongs to.
                    if (xsc.Schema == null)
                    {
                        xsc.SchemaName = rdr[XmlSchemaCollections2005.SCHEMA_NAME] as String;
                    }

                    // With no resolved principal, both Owner and OwningPrincipalName receive the
                    // same name text from the row.
                    if (xsc.OwningPrincipal == null)
                    {
                        string owner = rdr[XmlSchemaCollections2005.PRINCIPAL_NAME] as String;
                        xsc.Owner = owner;
                        xsc.OwningPrincipalName = owner;
                    }

                    // When m_addObjects is false, the object is fully built and then dropped, so
                    // this loader has no effect on m_scripting.
                    if (m_addObjects)
                    {
                        // System objects are always recorded through AddSystemObjects, but they
                        // join the regular collection list only when LoadSystemObjects is on. For
                        // example, with that option off, a system collection is known as a system
                        // object yet is absent from the XML schema collections.
                        if (xsc.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(xsc);

                            if (FormatProvider.Options.LoadSystemObjects)
                            {
                                m_scripting.AddXmlSchemaCollection(xsc);
                            }
                        }
                        else
                        {
                            m_scripting.AddXmlSchemaCollection(xsc);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                // Logs the method name, message and stack trace, then `throw;` rethrows the same
                // exception with its original stack, so callers still see the failure.
                Logger.Trace("ReloadXmlSchemaCollections200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                // Closes the reader on normal completion, on any exception thrown from the loop
                // (including one raised by CheckCancel), and on the rethrow path.
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region Synonym
        /// <summary>
        /// Builds one Sql2005Synonym per row, following the same resolve, fall back and register
        /// steps as the XML schema collection loader; only the Synonym option gates it.
        /// </summary>
        internal bool ReloadSynonyms200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.Synonym])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADSYNONYMS, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;
            try
            {
                rdr = m_metadataSource.Synonyms;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    Sql2005Synonym syn = CreateSynonym200x();

                    // The schema and owner are resolved before Id and Name are set. Both lookups
                    // use ids read from the row, so this order does not depend on the synonym's
                    // own fields.
                    syn.Schema = m_scripting.GetObject(SqlObjClass.Schema, (int)rdr[Synonyms2005.SCHEMA_ID])
                        as ISql2005Schema;
                    syn.OwningPrincipal = m_scripting.GetMemberById((int)rdr[Synonyms2005.PRINCIPAL_ID])
                        as ISql2005DatabasePrincipal;
                    syn.Id = (int)rdr[Synonyms2005.SYNONYM_ID];
                    syn.Name = rdr[Synonyms2005.SYNONYM_NAME] as String;
                    // The base object is kept only as the name text from the row; it is not
                    // resolved to an object in m_scripting.
                    syn.BaseObjectName = rdr[Synonyms2005.BASE_OBJECT_NAME] as String;
                    syn.CreateDate = (DateTime)rdr[Synonyms2005.CREATE_DATE];
                    syn.Formater = FormatProvider;

                    if (syn.Schema == null)
                    {
                        syn.SchemaName = rdr[Synonyms2005.SCHEMA_NAME] as String;
                    }

                    if (syn.OwningPrincipal == null)
                    {
                        string owner = rdr[Synonyms2005.PRINCIPAL_NAME] as string;
                        syn.Owner = owner;
                        syn.OwningPrincipalName = owner;
                    }

                    if (m_addObjects)
                    {
                        if (syn.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(syn);

                            if (FormatProvider.Options.LoadSystemObjects)
                            {
                                m_scripting.AddSynonym(syn);
                            }
                        }
                        else
                        {
                            m_scripting.AddSynonym(syn);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadSynonyms200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region Fulltext catalog
        /// <summary>
        /// Builds one Sql2005FulltextCatalog per row. It is also loaded when only tables are
        /// requested, so the catalogs are available whenever tables are loaded.
        /// </summary>
        internal bool ReloadFulltextCatalogs200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.FulltextCatalog]
                && !FormatProvider.Options.Load[SqlObjClass.Table])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADFULLTEXTCATALOGS, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;
            try
            {
                rdr = m_metadataSource.FullTextCatalogs;

                while (rdr.Read())
                {
                    // Unlike the other loaders, this one reads columns by ordinal position. The
                    // select list behind FullTextCatalogs must keep this layout: 0 id, 1 name, 2
                    // path, 3 default flag, 4 accent sensitivity, 5 data space id, 6 full-text
                    // file id, 7 principal id, 8 file group name, 9 principal name.
                    Sql2005FulltextCatalog fc = CreateFulltextCatalog200x();

                    int id = (int)rdr[7];
                    // The raw principal id is stored even when the lookup below fails, so the id
                    // survives alongside the fallback owner name from column 9.
                    fc.PrincipalId = id;
                    fc.OwningPrincipal = m_scripting.GetMemberById(id)
                        as ISql2005DatabasePrincipal;

                    if (fc.OwningPrincipal == null)
                    {
                        string owner = rdr[9] as string;
                        fc.Owner = owner;
                        fc.OwningPrincipalName = owner;
                    }

                    IncrementProgress(string.Empty);

                    fc.Id = (int)rdr[0];
                    fc.Name = rdr[1] as String;
                    fc.FulltextCatalogPath = rdr[2] as String;
                    fc.IsDefault = (bool)rdr[3];
                    fc.IsAccentSensitivityOn = (bool)rdr[4];
                    fc.DataSpaceId = (int)rdr[5];
                    // The file group is resolved from the data space id. When it is found, its
                    // name comes from m_scripting; otherwise the name is taken from column 8 of
                    // the row, so FileGroupName is filled in both cases as long as the row has a
                    // name.
                    fc.FileGroup = m_scripting.GetFileGroupById(fc.DataSpaceId);
                    if (fc.FileGroup != null)
                    {
                        fc.FileGroupName = m_scripting.GetFileGroupNameById(fc.DataSpaceId);
                    }
                    else
                    {
                        fc.FileGroupName = rdr[8] as string;
                    }

                    fc.FulltextFileId = (int)rdr[6];
                    fc.Formater = FormatProvider;

                    // There is no system-object branch here, so every catalog is added when
                    // m_addObjects is set.
                    if (m_addObjects)
                    {
                        m_scripting.AddFulltextCatalog(fc);
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadFulltextCatalogs200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region Partition function
        /// <summary>
        /// Builds one Sql2005PartitionFunction per row. It is also loaded when only partition
        /// schemes are requested, and its boundary values are attached afterwards by
        /// ReloadPartitionFunctionsValues200x.
        /// </summary>
        internal bool ReloadPartitionFunctions200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.PartitionFunction]
                && !FormatProvider.Options.Load[SqlObjClass.PartitionScheme])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADPARTITIONFUNCTIONS, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;
            try
            {
                rdr = m_metadataSource.PartitionFunctions;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    Sql2005PartitionFunction pf = CreatePartitionFunction200x();

                    pf.Id = (int)rdr[PartitionFunctions2005.FUNCTION_ID];
                    pf.Name = rdr[PartitionFunctions2005.FUNCTION_NAME] as String;
                    pf.CreateDate = (DateTime)rdr[PartitionFunctions2005.CREATE_DATE];
                    pf.Formater = FormatProvider;
                    pf.FunctionType = rdr[PartitionFunctions2005.FUNCTION_TYPE] as string;
                    // Fanout, boundary side and parameter id come from non-null columns; a DBNull
                    // in any of them would fail the cast and abort the whole load through the
                    // catch block.
                    pf.Fanout = (int)rdr[PartitionFunctions2005.FANOUT];
                    pf.BoundaryValueOnRight = (bool)rdr[PartitionFunctions2005.BOUNDARY_VALUE_ON_RIGHT];
                    // ReloadPartitionFunctionsValues200x attaches a boundary value only when the
                    // value's parameter id equals this ParameterId.
                    pf.ParameterId = (int)rdr[PartitionFunctions2005.PARAMETER_ID];
                    // Each unboxing cast must match the column's CLR type exactly. A tinyint
                    // column arrives as byte and a smallint as Int16, and reading either one as
                    // (int) would throw InvalidCastException.
                    pf.SystemTypeId = (byte)rdr[PartitionFunctions2005.SYSTEM_TYPE_ID];
                    pf.SystemTypeName = rdr[PartitionFunctions2005.SYSTEM_TYPE_NAME] as String;
                    pf.MaxLength = (Int16)rdr[PartitionFunctions2005.MAX_LENGTH];
                    pf.TypePrecision = (byte)rdr[PartitionFunctions2005.PRECISION];
                    pf.TypeScale = (byte)rdr[PartitionFunctions2005.SCALE];
                    pf.CollationName = rdr[PartitionFunctions2005.COLLATION_NAME] as string;
                    pf.CreateDate = (DateTime)rdr[PartitionFunctions2005.CREATE_DATE];

                    // System functions follow the same rule as elsewhere in this class: they are
                    // always recorded as system objects, and they are listed only when
                    // LoadSystemObjects is on.
                    if (m_addObjects)
                    {
                        if (pf.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(pf);

                            if (FormatProvider.Options.LoadSystemObjects)
                            {
                                m_scripting.AddPartitionFunction(pf);
                            }
                        }
                        else
                        {
                            m_scripting.AddPartitionFunction(pf);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadPartitionFunctions200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }

        /// <summary>
        /// Second pass over partition functions: it reads boundary-value rows and attaches each one
        /// to the function with the same id that m_scripting already holds.
        /// </summary>
        internal bool ReloadPartitionFunctionsValues200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.PartitionFunction]
                && !FormatProvider.Options.Load[SqlObjClass.PartitionScheme])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADPARTITIONFUNCTIONS, 1, 20, true);

            // In light loading mode, progress is still initialised, but no boundary values are
            // read and the method reports success. Functions therefore end up without their
            // boundary lists.
            if (FormatProvider.Options.LightLoadingWithoutScript)
            {
                return true;
            }

            System.Data.Common.DbDataReader rdr = m_metadataSource.PartitionFunctionsValues;
            try
            {
                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // The function is found by id in m_scripting. Rows whose function was not
                    // registered, for example because m_addObjects was false in the first pass,
                    // are skipped silently.
                    Sql2005PartitionFunction func = m_scripting.GetObject(
                        SqlObjClass.PartitionFunction, (int)rdr[PartitionFunctionsValues2005.FUNCTION_ID]) as Sql2005PartitionFunction;

                    if (func != null)
                    {
                        Sql2005PartitionFunctionValue val = CreatePartitionFunctionValue200x();

                        val.BoundaryId = (int)rdr[PartitionFunctionsValues2005.BOUNDARY_ID];
                        // The boundary value is kept as the raw reader object, whatever its SQL
                        // type, and is not converted here.
                        val.BoundaryValue = rdr[PartitionFunctionsValues2005.VALUE];
                        val.ParameterId = (int)rdr[PartitionFunctionsValues2005.PARAMETER_ID];
                        val.Formater = FormatProvider;

                        // Only values whose parameter id equals the function's ParameterId are
                        // attached. For example, a function with ParameterId 1 takes rows carrying
                        // parameter id 1, and a row with parameter id 2 is built and then
                        // discarded.
                        if (func.ParameterId == val.ParameterId)
                        {
                            func.AddBoundaryValue(val);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadPartitionFunctionsValues200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region DDLTrigger
        /// <summary>
        /// Builds DDL triggers from the reader. Rows of type "TR" become T-SQL triggers with a
        /// script body; other types become CLR triggers only when CLR objects are being loaded.
        /// </summary>
        internal bool ReloadDDLTriggers200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.DDLTrigger])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADDDLTRIGGERS, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;
            try
            {
                rdr = m_metadataSource.DdlTriggers;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    Sql2005DDLTrigger trigger;
                    // The type code decides both which object is created and, further down,
                    // whether SET options and a body are read.
                    string type = rdr[DdlTriggers2005.TRIGGER_TYPE] as string;

                    // Rows that are not "TR" are skipped with continue when LoadCLRObjects is off,
                    // so nothing is created or added for them.
                    if (type == "TR")
                    {
                        trigger = CreateDdlTrigger200x();
                    }
                    else if (FormatProvider.Options.LoadCLRObjects)
                    {
                        trigger = CreateClrDdlTrigger200x();
                    }
                    else
                    {
                        continue;
                    }

                    trigger.Id = (int)rdr[DdlTriggers2005.TRIGGER_ID];
                    trigger.Name = rdr[DdlTriggers2005.TRIGGER_NAME] as string;
                    trigger.IsDisabled = (bool)rdr[DdlTriggers2005.IS_DISABLED];
                    // Here the system flag comes straight from the row, unlike the other loaders,
                    // which rely on the object's own IsSystemObject value.
                    trigger.IsSystemObject = (bool)rdr[DdlTriggers2005.IS_SYSTEM_OBJECT];
                    trigger.Formater = FormatProvider;
                    // The trigger is bound to the metadata source's description, which other
                    // loaders in this class do not set.
                    trigger.Db = m_metadataSource.Description;

                    // Only T-SQL triggers get the ANSI_NULLS and QUOTED_IDENTIFIER settings and a
                    // body; CLR triggers are added without either.
                    if (type == "TR")
                    {
                        trigger.IsAnsiNullsOn = (bool)rdr[DdlTriggers2005.IS_ANSI_NULLS_ON];
                        trigger.IsQuotedIdentifierOn = (bool)rdr[DdlTriggers2005.IS_QUOTED_IDENTIFIERS_ON];

                        string definition;
                        bool isImplicitlyEncrypted;

                        // A DBNull definition is treated as an encrypted trigger. The body becomes
                        // a comment line built from ObjectClassName and QualifiedName and is
                        // flagged as implicitly encrypted, so Name must already be assigned when
                        // this text is formatted.
                        if (rdr[DdlTriggers2005.DEFINITION] == DBNull.Value)
                        {
                            definition = String.Format(CultureInfo.InvariantCulture
                                , "--{0} {1} is ENCRYPTED. It could not be scripted"
                                , trigger.ObjectClassName
                                , trigger.QualifiedName);
                            isImplicitlyEncrypted = true;
                        }
                        else
                        {
                            definition = rdr[DdlTriggers2005.DEFINITION] as string;
                            isImplicitlyEncrypted = false;
                        }

                        SqlBody body = new SqlBody(trigger, FormatProvider
                            , definition, isImplicitlyEncrypted);
                        // Each T-SQL trigger receives exactly one body, numbered 0.
                        body.Number = 0;

                        trigger.AddBody(body);
                    }

                    // Every trigger created above is added when m_addObjects is set, with no
                    // system-object filtering.
                    if (m_addObjects)
                    {
                        m_scripting.AddDdlTrigger(trigger);
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadDDLTriggers200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region MessageType
        /// <summary>
        /// Builds message types. They are also loaded when only contracts are requested, because
        /// ReloadContractsMessageUsage200x looks up message types by id through
        /// m_scripting.GetObject.
        /// </summary>
        internal bool ReloadMessageTypes200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.MessageType]
                && !FormatProvider.Options.Load[SqlObjClass.Contract])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADMESSAGETYPES, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;
            try
            {
                rdr = m_metadataSource.MessageTypes;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    Sql2005MessageType mt = CreateMessageType200x();

                    mt.Id = (int)rdr[MessageTypes2005.MESSAGE_TYPE_ID];
                    mt.Name = rdr[MessageTypes2005.MESSAGE_TYPE_NAME] as string;
                    mt.Validation = rdr[MessageTypes2005.VALIDATION] as String;
                    mt.OwningPrincipal = m_scripting.GetMemberById((int)rdr[MessageTypes2005.PRINCIPAL_ID]) as ISql2005DatabasePrincipal;

                    // The collection id is stored first and then resolved through m_scripting, so
                    // ReloadXmlSchemaCollections200x must have registered the collections already.
                    // When the lookup fails, only the collection name from the row is kept.
                    mt.XmlSchemaCollectionId = (int)rdr[MessageTypes2005.XML_COLLECTION_ID];
                    mt.XmlSchemaCollection = m_scripting.GetObject(
                        SqlObjClass.XmlSchemaCollection, mt.XmlSchemaCollectionId)
                        as Sql2005XmlSchemaCollection;

                    mt.Formater = FormatProvider;

                    if (mt.OwningPrincipal == null)
                    {
                        string owner = rdr[MessageTypes2005.PRINCIPAL_NAME] as string;
                        mt.Owner = owner;
                        mt.OwningPrincipalName = owner;
                    }

                    if (mt.XmlSchemaCollection == null)
                    {
                        mt.XmlSchemaCollectionName = rdr[MessageTypes2005.XML_COLLECTION_NAME] as string;
                    }

                    // Each message type is passed to AddSystemObjects and then to AddMessageType
                    // without checking IsSystemObject. The LoadSystemObjects option does not
                    // filter message types.
                    if (m_addObjects)
                    {
                        m_scripting.AddSystemObjects(mt);

                        m_scripting.AddMessageType(mt);
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadMessageTypes200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region Credential
        /// <summary>
        /// Reloads database credentials metadata for the specified database on SQL Server 2005 and above
        /// </summary>
        /// <returns>true if process is passed (or canceled) without any error</returns>
        internal bool ReloadCredentials2005()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.Credential])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADCREDENTIALS, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;
            try
            {
                rdr = m_metadataSource.Credentials;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // The object comes from the generic CreateObject factory rather than a
                    // dedicated create method, and is cast to Sql2005Credential.
                    Sql2005Credential credential = CreateObject(SqlObjClass.Credential)
                        as Sql2005Credential;

                    // Columns are read by ordinal position: 0 id, 1 name, 2 identity, 3 creation
                    // date. The Credentials query must keep that order.
                    credential.Id = (int)rdr[0];
                    credential.Name = rdr[1] as String;
                    credential.Identity = rdr[2] as String;
                    credential.CreateDate = (DateTime)rdr[3];
                    credential.Formater = FormatProvider;

                    // System credentials are always recorded as system objects; the credential
                    // list receives them only when LoadSystemObjects is on.
                    if (m_addObjects)
                    {
                        if (credential.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(credential);

                            if (FormatProvider.Options.LoadSystemObjects)
                            {
                                m_scripting.AddCredential(credential);
                            }
                        }
                        else
                        {
                            m_scripting.AddCredential(credential);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadCredentials2005");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region Contract
        /// <summary>
        /// Builds contracts. They are also loaded when only services are requested, because
        /// ReloadServicesContractUsage200x resolves each service's contracts by id.
        /// </summary>
        internal bool ReloadContracts200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.Contract]
                && !FormatProvider.Options.Load[SqlObjClass.Service])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADCONTRACTS, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;
            try
            {
                rdr = m_metadataSource.Contracts;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // The contract starts with no message types; ReloadContractsMessageUsage200x
                    // adds them in a later pass.
                    Sql2005Contract contract = CreateContract200x();

                    contract.Id = (int)rdr[Contracts2005.CONTRACT_ID];
                    contract.Name = rdr[Contracts2005.CONTRACT_NAME] as String;
                    contract.OwningPrincipal = m_scripting.GetMemberById((int)rdr[Contracts2005.PRINCIPAL_ID])
                        as ISql2005DatabasePrincipal;

                    if (contract.OwningPrincipal == null)
                    {
                        string owner = rdr[Contracts2005.PRINCIPAL_NAME] as string;
                        contract.Owner = owner;
                        contract.OwningPrincipalName = owner;
                    }

                    contract.Formater = FormatProvider;

                    // Like message types, every contract goes to both AddSystemObjects and
                    // AddContract, whatever its IsSystemObject value.
                    if (m_addObjects)
                    {
                        m_scripting.AddSystemObjects(contract);
                        m_scripting.AddContract(contract);
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadContracts200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region Event notification
        /// <summary>
        /// Builds event notifications. The parent is resolved as a queue, and the key is rebuilt
        /// once the parent fields are known.
        /// </summary>
        internal bool ReloadEventNotifications200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.EventNotification])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADEVENTNOTIFICATIONS, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;
            try
            {
                rdr = m_metadataSource.EventNotifications;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    Sql2005EventNotification en = CreateEventNotification200x();

                    en.Id = (int)rdr[EventNotifications2005.NOTIFICATION_ID];
                    en.Name = rdr[EventNotifications2005.NOTIFICATION_NAME] as String;
                    en.OwningPrincipal = m_scripting.GetMemberById((int)rdr[EventNotifications2005.PRINCIPAL_ID])
                        as ISql2005DatabasePrincipal;
                    en.Formater = FormatProvider;

                    // The parent class is stored, but the lookup below always searches for a queue
                    // with ParentId, whatever the class value.
                    en.ParentClass = (byte)rdr[EventNotifications2005.PARENT_CLASS];
                    en.ParentId = (int)rdr[EventNotifications2005.PARENT_ID];
                    en.Parent = m_scripting.GetObject(SqlObjClass.Queue, en.ParentId);

                    if (en.OwningPrincipal == null)
                    {
                        string owner = rdr[EventNotifications2005.PRINCIPAL_NAME] as string;
                        en.Owner = owner;
                        en.OwningPrincipalName = owner;
                    }

                    // Parent names are copied from the row only when no queue was found and
                    // ParentId is positive. For example, with ParentId 0 and no match, both
                    // ParentSchemaName and ParentName stay unset.
                    if ((en.Parent == null) && (en.ParentId > 0))
                    {
                        en.ParentSchemaName = rdr[EventNotifications2005.PARENT_SCHEMA_NAME] as string;
                        en.ParentName = rdr[EventNotifications2005.PARENT_NAME] as string;
                    }

                    // Runs after Name and the parent fields are assigned and before the object is
                    // added, so whatever key RebuildKey computes reflects those values at
                    // registration time.
                    en.RebuildKey();

                    en.ServiceName = rdr[EventNotifications2005.SERVICE_NAME] as string;
                    en.BrokerInstance = rdr[EventNotifications2005.BROKER_INSTANCE] as string;
                    en.CreateDate = (DateTime)rdr[EventNotifications2005.CREATE_DATE];
                    // The column must hold an int. The value 1 gives true and any other value,
                    // such as 0, gives false.
                    en.IsFanIn = (int)rdr[EventNotifications2005.IS_FAN_IN] == 1;

                    if (m_addObjects)
                    {
                        if (en.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(en);

                            if (FormatProvider.Options.LoadSystemObjects)
                            {
                                m_scripting.AddEventNotification(en);
                            }
                        }
                        else
                        {
                            m_scripting.AddEventNotification(en);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadEventNotifications200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region Service
        /// <summary>
        /// Builds services, resolves each service's queue, and decides the system flag from the
        /// service name.
        /// </summary>
        internal bool ReloadServices200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.Service])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADSERVICES, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;
            try
            {
                rdr = m_metadataSource.Services;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    Sql2005Service service = CreateService200x();

                    service.Id = (int)rdr[Services2005.SERVICE_ID];
                    service.Name = rdr[Services2005.SERVICE_NAME] as String;
                    service.OwningPrincipal = m_scripting.GetMemberById((int)rdr[Services2005.PRINCIPAL_ID])
                        as ISql2005DatabasePrincipal;
                    service.Formater = FormatProvider;

                    // The queue is resolved by the queue id in the row; a failed lookup leads to
                    // the schema and name fallback below.
                    service.Queue = m_scripting.GetObject(
                        SqlObjClass.Queue, (int)rdr[Services2005.SERVICE_QUEUE_ID]) as Sql2005Queue;

                    if (service.OwningPrincipal == null)
                    {
                        string owner = rdr[Services2005.PRINCIPAL_NAME] as string;
                        service.Owner = owner;
                        service.OwningPrincipalName = owner;
                    }

                    if (service.Queue == null)
                    {
                        service.QueueSchemaName = rdr[Services2005.SERVICE_QUEUE_SCHEMA_NAME] as string;
                        service.QueueName = rdr[Services2005.SERVICE_QUEUE_NAME] as string;
                    }

                    // The system flag is computed by name lookup in s_systemServices, not read
                    // from the row.
                    service.IsSystemObject = IsSystemService(service.Name);

                    // A service is added only when QueueName is non-empty. In this method
                    // QueueName is filled from the row only when the queue lookup failed, and a
                    // null or empty name there keeps the service out of m_scripting.
                    if (m_addObjects && !string.IsNullOrEmpty(service.QueueName))
                    {
                        if (service.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(service);

                            if (FormatProvider.Options.LoadSystemObjects)
                            {
                                m_scripting.AddService(service);
                            }
                        }
                        else
                        {
                            m_scripting.AddService(service);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadServices200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region Contract/MessageTypeUsage
        /// <summary>
        /// Second pass over contracts: it reads contract and message type pairs and attaches each
        /// message type, with its initiator and target flags, to a contract that m_scripting
        /// already holds.
        /// </summary>
        internal bool ReloadContractsMessageUsage200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.Contract]
                && !FormatProvider.Options.Load[SqlObjClass.Service])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADCONTRACTS, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;

            // In light loading mode, no message usages are read and contracts stay without message
            // types. The reader is still null here, so there is nothing to close.
            if (FormatProvider.Options.LightLoadingWithoutScript)
            {
                return true;
            }

            try
            {
                rdr = m_metadataSource.ContractsMessageUsages;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // Rows whose contract was not registered by ReloadContracts200x are skipped.
                    Sql2005Contract contract = m_scripting.GetObject(
                        SqlObjClass.Contract, (int)rdr[ContractMessageUsages2005.CONTRACT_ID]) as Sql2005Contract;

                    if (contract != null)
                    {
                        Sql2005MessageTypeInContract mtm = new Sql2005MessageTypeInContract();
                        mtm.MessageTypeId = (int)rdr[ContractMessageUsages2005.MESSAGE_TYPE_ID];
                        mtm.IsSentByInitiator = (bool)rdr[ContractMessageUsages2005.IS_SENT_BY_INITIATOR];
                        mtm.IsSentByTarget = (bool)rdr[ContractMessageUsages2005.IS_SENT_BY_TARGET];
                        mtm.Formater = FormatProvider;

                        mtm.MessageType = m_scripting.GetObject(
                            SqlObjClass.MessageType, mtm.MessageTypeId)
                            as Sql2005MessageType;

                        // The message type name comes from the row only when the message type id
                        // could not be resolved.
                        if (mtm.MessageType == null)
                        {
                            mtm.MessageTypeName = rdr[ContractMessageUsages2005.MESSAGE_TYPE_NAME] as string;
                        }

                        // Only entries with a non-empty MessageTypeName are attached, and their
                        // Name is set to that value. A row whose message type resolved and whose
                        // name is empty is therefore dropped.
                        if (!String.IsNullOrEmpty(mtm.MessageTypeName))
                        {
                            mtm.Name = mtm.MessageTypeName;
                            contract.AddMessageType(mtm);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadContractsMessageUsage200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        #region EventNotificationEvent/EventType
        /// <summary>
        /// Second pass over event notifications: it reads one event type row at a time and adds it
        /// to a notification that m_scripting already holds.
        /// </summary>
        internal bool ReloadEventNotificationsEventTypes200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.EventNotification])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADEVENTNOTIFICATIONS, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;

            // In light loading mode, no event types are attached and the method reports success.
            if (FormatProvider.Options.LightLoadingWithoutScript)
            {
                return true;
            }

            try
            {
                rdr = m_metadataSource.EventTypesForNotifications;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // Rows for notifications not registered by ReloadEventNotifications200x are
                    // skipped.
                    Sql2005EventNotification en = m_scripting.GetObject(
                        SqlObjClass.EventNotification, (int)rdr[EventTypesForNotifications2005.EVENT_NOTIFICATION_ID]) as Sql2005EventNotification;

                    if (en != null)
                    {
                        Sql2005EventType et = CreateEventType200x();
                        // The EVENT_TYPE column is stored in ColumnId, and the readable name goes
                        // into Name.
                        et.ColumnId = (int)rdr[EventTypesForNotifications2005.EVENT_TYPE];
                        et.Name = rdr[EventTypesForNotifications2005.EVENT_TYPE_NAME] as String;
                        et.Formater = FormatProvider;

                        en.AddEventType(et);
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadEventNotificationsEventTypes200x 2");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion
        #region ServiceContractUsage
        /// <summary>
        /// Second pass over services: it attaches contracts to each registered service. It needs
        /// both ReloadServices200x and ReloadContracts200x to have run first.
        /// </summary>
        internal bool ReloadServicesContractUsage200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.Service])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADSERVICES, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;

            // In light loading mode, services get no contract list and the method reports success.
            if (FormatProvider.Options.LightLoadingWithoutScript)
            {
                return true;
            }

            try
            {
                rdr = m_metadataSource.ServicesContractUsages;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    Sql2005Service service = m_scripting.GetObject(
                        SqlObjClass.Service, (int)rdr[ServiceContractUsages2005.SERVICE_ID]) as Sql2005Service;

                    if (service != null)
                    {
                        // The contract lookup can return null. AddContract also receives the
                        // contract name from the row, so the usage can still be recorded by name.
                        Sql2005Contract contract = m_scripting.GetObject(
                            SqlObjClass.Contract, (int)rdr[ServiceContractUsages2005.CONTRACT_ID]) as Sql2005Contract;

                        service.AddContract(contract, rdr[ServiceContractUsages2005.CONTRACT_NAME] as string);
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadServicesContractUsage200x 2");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// Decides whether a service name is in the sorted s_systemServices list. The match is
        /// case-sensitive only when the scripting description exists and reports case sensitivity;
        /// otherwise it ignores case, including when Description is null.
        /// </summary>
        bool IsSystemService(string serviceName)
        {
            if ((m_scripting.Description != null) && !m_scripting.Description.IsCaseInsensitive)
            {
                // Array.BinarySearch gives correct results only when s_systemServices is sorted
                // consistently with the comparer passed. A non-negative result means an exact
                // match was found.
                return (Array.BinarySearch(MetadataLoader.s_systemServices, serviceName,
                    StringComparer.Ordinal) >= 0);
            }

            // With OrdinalIgnoreCase, a name that differs from a list entry only in letter case
            // still counts as a system service.
            return (Array.BinarySearch(MetadataLoader.s_systemServices, serviceName,
                StringComparer.OrdinalIgnoreCase) >= 0);
        }

        #region RemoteServiceBinding
        /// <summary>
        /// Builds remote service bindings, resolving both the owning principal and the remote
        /// principal by id, with name fallbacks for each.
        /// </summary>
        internal bool ReloadRemoteServiceBindings200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.RemoteServiceBinding])
            {
                return true;
            }

            InitProgress(Properties.Resources.RELOADREMOTESERVICES, 1, 20, true);

            System.Data.Common.DbDataReader rdr = null;

            try
            {
                rdr = m_metadataSource.RemoteServiceBindings;

                while (rdr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    Sql2005RemoteServiceBinding rsb = CreateRemoteServiceBinding200x();

                    rsb.Id = (int)rdr[RemoteServiceBindings2005.REMOTE_SERVICE_BINDING_ID];
                    rsb.Name = rdr[RemoteServiceBindings2005.NAME] as String;
                    rsb.OwningPrincipal = m_scripting.GetMemberById((int)rdr[RemoteServiceBindings2005.PRINCIPAL_ID])
                        as ISql2005DatabasePrincipal;
                    rsb.Formater = FormatProvider;
                    rsb.RemoteServiceName = rdr[RemoteServiceBindings2005.REMOTE_SERVICE_NAME] as string;

                    // The remote principal id and the service contract id are stored as ids. Only
                    // the remote principal is resolved to an object below; the contract is not
                    // looked up here.
                    rsb.RemotePrincipalId = (int)rdr[RemoteServiceBindings2005.REMOTE_PRINCIPAL_ID];
                    rsb.IsAnonymousOn = (bool)rdr[RemoteServiceBindings2005.IS_ANONYMOUS_ON];
                    rsb.ServiceContractId = (int)rdr[RemoteServiceBindings2005.SERVICE_CONTRACT_ID];

                    rsb.RemotePrincipal = m_scripting.GetMemberById(rsb.RemotePrincipalId)
                        as ISql2005DatabasePrincipal;

                    if (rsb.OwningPrincipal == null)
                    {
                        string owner = rdr[RemoteServiceBindings2005.PRINCIPAL_NAME] as string;
                        rsb.Owner = owner;
                        rsb.OwningPrincipalName = owner;
                    }

                    // When the remote principal is not found, its name comes from the USER_NAME
                    // column rather than a principal-name column.
                    if (rsb.RemotePrincipal == null)
                    {
                        rsb.RemotePrincipalName = rdr[RemoteServiceBindings2005.USER_NAME] as string;
                    }

                    // System bindings are always recorded as system objects, and they are listed
                    // only when LoadSystemObjects is on.
                    if (m_addObjects)
                    {
                        if (rsb.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(rsb);

                            if (FormatProvider.Options.LoadSystemObjects)
                            {
                                m_scripting.AddRemoteServiceBinding(rsb);
                            }
                        }
                        else
                        {
                            m_scripting.AddRemoteServiceBinding(rsb);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                Logger.Trace("ReloadRemoteServiceBindings200x");
                Logger.Trace(exc.Message);
                Logger.Trace(exc.StackTrace);
                throw;
            }
            finally
            {
                if (rdr != null)
                {
                    rdr.Close();
                }
            }
        }
        #endregion
    }
}
