/*
 * Loads certificates, symmetric and asymmetric keys, Service Broker queues and routes, and
 * schema-scoped objects from the metadata source into the scripting model held by m_scripting.
 * Each Reload method follows the same pattern: check the load options, start a progress range,
 * read rows from a DbDataReader taken from m_metadataSource, build one object per row, and resolve
 * owners, schemas and filegroups by id through m_scripting, falling back to names stored in the
 * row when the lookup finds nothing. When m_addObjects is set, system objects always go to
 * AddSystemObjects and reach the main collections only if LoadSystemObjects is on (or, in
 * ReloadObjects2008, for table types). ReloadObjectsListMetadata2005 only updates objects that
 * GetTopObjectById can already find, so rows for objects not yet loaded are ignored. Any exception
 * is traced and rethrown, and the reader is closed in every case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting.Metadata
{
    public partial class MetadataLoader
    {
        /// <summary>
        /// Returns true both when certificate loading is switched off and after every row has been
        /// read; failures never produce false here, they propagate as exceptions after being
        /// traced.
        /// </summary>
        internal bool ReloadCertificates200x()
        {
            // Skipping still reports success, so a caller that chains the Reload methods carries
            // on with the next object class.
            if (!FormatProvider.Options.Load[SqlObjClass.Certificate])
                return true;

            // Starts a fresh progress range before the loop; IncrementProgress then advances it
            // once per row.
            InitProgress(Resources.RELOADCERTIFICATES, 1, 20, true);

            DbDataReader idr = null;
            try
            {
                // Certificate columns are addressed by the named constants in Certificates2005,
                // unlike the key loaders below, which use ordinals.
                idr = m_metadataSource.Certificates;

                while (idr.Read())
                {
                    // Cancellation is checked before each row is turned into an object, so a
                    // cancel takes effect between rows.
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    var cert = CreateCertificate200x();

                    cert.Id = (int)idr[Certificates2005.CERTIFICATE_ID];
                    cert.Name = idr[Certificates2005.CERTIFICATE_NAME] as string;
                    // The owner is resolved by principal id among members already loaded in
                    // m_scripting; a missing member or one that is not an
                    // ISql2005DatabasePrincipal both yield null through the as cast.
                    cert.OwningPrincipal = m_scripting.GetMemberById((int)idr[Certificates2005.PRINCIPAL_ID]) as ISql2005DatabasePrincipal;
                    if (cert.OwningPrincipal == null)
                    {
                        // Without a resolved principal, the owner name from the row is stored in
                        // both Owner and OwningPrincipalName so the certificate can still be
                        // scripted with its owner.
                        var owner = idr[Certificates2005.PRINCIPAL_NAME] as string;
                        cert.Owner = owner;
                        cert.OwningPrincipalName = owner;
                    }
                    // RebuildKey is called once Id, Name, owner and formatter are in place; the
                    // descriptive properties below are assigned after it.
                    cert.Formater = FormatProvider;
                    cert.RebuildKey();

                    // Columns read with as string become null when the value is DBNull, while the
                    // direct bool and DateTime casts below throw InvalidCastException on DBNull.
                    cert.PvtKeyEncryptionType = idr[Certificates2005.PVT_KEY_ENCRYPTION_TYPE] as string;
                    cert.IsActiveForBeginDialog = (bool)idr[Certificates2005.IS_ACTIVE_FOR_BEGIN_DIALOG];
                    cert.IssuerName = idr[Certificates2005.ISSUER_NAME] as string;
                    cert.CertSerialNumber = idr[Certificates2005.CERT_SERIAL_NUMBER] as string;
                    cert.Subject = idr[Certificates2005.SUBJECT] as string;
                    cert.ExpiryDate = (DateTime)idr[Certificates2005.EXPIRY_DATE];
                    cert.StartDate = (DateTime)idr[Certificates2005.START_DATE];
                    cert.AttestedBy = idr[Certificates2005.ATTESTED_BY] as string;

                    // With m_addObjects false the certificate is built and then discarded. A
                    // system certificate is always registered through AddSystemObjects and added
                    // to the certificate list only when LoadSystemObjects is on.
                    if (m_addObjects)
                        if (cert.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(cert);
                            if (FormatProvider.Options.LoadSystemObjects)
                                m_scripting.AddCertificate(cert);
                        }
                        else
                            m_scripting.AddCertificate(cert);
                }
            }
            catch (Exception ex)
            {
                // The method name, message and stack trace are logged separately, then throw;
                // rethrows the same exception with its original stack.
                Logger.Trace("ReloadCertificates200x");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                // The null-conditional call covers a failure before the reader was assigned, for
                // example when obtaining it throws.
                idr?.Close();
            }

            return true;
        }

        /// <summary>
        /// Loads symmetric keys with the same flow as certificates but reads columns by ordinal, so
        /// the column order of m_metadataSource.SymmetricKeys must match the indexes used here.
        /// </summary>
        internal bool ReloadSymmetricKeys2005()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.SymmetricKey])
                return true;

            // Uses the same progress text resource as the certificate loader.
            InitProgress(Resources.RELOADCERTIFICATES, 1, 20, true);

            DbDataReader idr = null;
            try
            {
                idr = m_metadataSource.SymmetricKeys;

                while (idr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    var key = CreateSymmetricKey200x();

                    // Ordinals used: 0 name, 1 principal id, 2 key id, 3 length, 4 algorithm, 5
                    // algorithm description, 7 modify date, 8 GUID, 9 owner name; column 6 is not
                    // read.
                    key.Id = (int)idr[2];
                    key.Name = idr[0] as string;
                    // Same owner resolution as for certificates: the principal id is looked up
                    // first and the name in column 9 is used only when that fails.
                    key.OwningPrincipal = m_scripting.GetMemberById((int)idr[1]) as ISql2005DatabasePrincipal;
                    if (key.OwningPrincipal == null)
                    {
                        var owner = idr[9] as string;
                        key.Owner = owner;
                        key.OwningPrincipalName = owner;
                    }
                    key.Formater = FormatProvider;
                    key.RebuildKey();

                    // KeyLength must come back as a boxed int; a value of another numeric type or
                    // DBNull makes the unboxing cast throw.
                    key.KeyLength = (int)idr[3];
                    key.KeyAlgorithm = idr[4] as string;
                    key.AlgorithmDesc = idr[5] as string;
                    key.ModifyDate = (DateTime)idr[7];
                    // The GUID and modify-date casts also throw on DBNull, so those columns are
                    // expected to be filled for every key.
                    key.KeyGuid = (Guid)idr[8];

                    // System keys follow the same routing as certificates: always
                    // AddSystemObjects, and AddSymmetricKey only with LoadSystemObjects.
                    if (m_addObjects)
                        if (key.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(key);
                            if (FormatProvider.Options.LoadSystemObjects)
                                m_scripting.AddSymmetricKey(key);
                        }
                        else
                            m_scripting.AddSymmetricKey(key);
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadSymmetricKeys2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                idr?.Close();
            }

            return true;
        }

        /// <summary>
        /// Loads asymmetric keys through the generic CreateObject factory rather than a dedicated
        /// creator, again reading columns by ordinal.
        /// </summary>
        internal bool ReloadAsymmetricKeys2005()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.AsymmetricKey])
                return true;

            InitProgress(Resources.RELOADCERTIFICATES, 1, 20, true);

            DbDataReader idr = null;
            try
            {
                idr = m_metadataSource.AsymmetricKeys;

                while (idr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // The as cast yields null for any other type, so the assignments that follow
                    // rely on the factory returning a Sql2005AsymmetricKey for this class.
                    var key = CreateObject(SqlObjClass.AsymmetricKey) as Sql2005AsymmetricKey;

                    // Ordinals used: 0 name, 1 principal id, 2 key id, 3 and 4 private key
                    // encryption type and description, 5 thumbprint, 6 and 7 algorithm and
                    // description, 8 length, 9 SID, 10 SID string, 12 owner name; column 11 is not
                    // read.
                    key.Id = (int)idr[2];
                    key.Name = idr[0] as string;
                    key.OwningPrincipal = m_scripting.GetMemberById((int)idr[1]) as ISql2005DatabasePrincipal;
                    if (key.OwningPrincipal == null)
                    {
                        var owner = idr[12] as string;
                        key.Owner = owner;
                        key.OwningPrincipalName = owner;
                    }
                    key.Formater = FormatProvider;
                    key.RebuildKey();

                    key.PvtKeyEncryptionType = idr[3] as string;
                    key.PvtKeyEncryptionTypeDesc = idr[4] as string;
                    // Thumbprint and Sid are unboxed as byte arrays, so a DBNull in columns 5 or 9
                    // throws rather than leaving the property null.
                    key.Thumbprint = (byte[])idr[5];
                    key.Algorithm = idr[6] as string;
                    key.AlgorithmDesc = idr[7] as string;
                    key.KeyLength = (int)idr[8];
                    key.Sid = (byte[])idr[9];
                    key.StringSid = idr[10] as string;

                    // Routing is the same as for the other keys: system keys always go to
                    // AddSystemObjects, and to AddAsymmetricKey only with LoadSystemObjects.
                    if (m_addObjects)
                        if (key.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(key);
                            if (FormatProvider.Options.LoadSystemObjects)
                                m_scripting.AddAsymmetricKey(key);
                        }
                        else
                            m_scripting.AddAsymmetricKey(key);
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadAsymmetricKeys2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                idr?.Close();
            }

            return true;
        }

        /// <summary>
        /// Queues are read when any one of Queue, Service or EventNotification loading is enabled,
        /// so switching off Queue alone does not stop queues from being loaded and added.
        /// </summary>
        internal bool ReloadQueues2005()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.Queue] &&
                !FormatProvider.Options.Load[SqlObjClass.Service] &&
                !FormatProvider.Options.Load[SqlObjClass.EventNotification])
                return true;

            InitProgress(Resources.RELOADQUEES, 1, 20, true);

            DbDataReader idr = null;
            try
            {
                idr = m_metadataSource.Queues;

                while (idr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    // Unlike the key loaders, the system flag here comes from the row (column 13)
                    // rather than from the object itself.
                    var queue = CreateQueue200x();

                    queue.Id = (int)idr[0];
                    queue.Name = idr[1] as string;
                    // Owner and schema are both looked up by id from the row; either lookup can
                    // return null, which is handled after all columns are read.
                    queue.OwningPrincipal = m_scripting.GetMemberById((int)idr[3]) as ISql2005DatabasePrincipal;
                    queue.Schema = m_scripting.GetObject(SqlObjClass.Schema, (int)idr[2]) as Sql2005Schema;
                    queue.Formater = FormatProvider;

                    // MaxReaders is unboxed as short, so column 4 must arrive as a 16-bit integer;
                    // a boxed int would make this cast throw.
                    queue.MaxReaders = (short)idr[4];
                    queue.ActivationProcedure = idr[5] as string;
                    queue.ExecuteAsPrincipalId = (int)idr[6];
                    // The execute-as principal id is kept on the queue and also resolved to a
                    // loaded principal, which may be null if none matches.
                    queue.ExecuteAsPrincipal = m_scripting.GetMemberById(queue.ExecuteAsPrincipalId) as ISql2005DatabasePrincipal;

                    queue.IsActivationEnabled = (bool)idr[7];
                    queue.IsReceiveEnabled = (bool)idr[8];
                    queue.IsEnqueueEnabled = (bool)idr[9];
                    queue.IsRetentionEnabled = (bool)idr[10];

                    // The same filegroup id feeds both the data space name and the filegroup
                    // object; if the filegroup is not found, the name is replaced from column 17
                    // further down.
                    var groupId = (int)idr[12];
                    queue.DataSpaceName = m_scripting.GetFileGroupNameById(groupId);
                    queue.FileGroup = m_scripting.GetFileGroupById(groupId);

                    queue.CreateDate = (DateTime)idr[11];
                    queue.IsSystemObject = (bool)idr[13];

                    // Fallback names are taken from the row only for references that did not
                    // resolve: column 14 for the schema, 16 for the execute-as principal, 15 for
                    // the owner and 17 for the data space.
                    if (queue.Schema == null)
                        queue.SchemaName = idr[14] as string;
                    if (queue.ExecuteAsPrincipal == null)
                        queue.ExecuteAsPrincipalName = idr[16] as string;
                    if (queue.OwningPrincipal == null)
                    {
                        var owner = idr[15] as string;
                        queue.Owner = owner;
                        queue.OwningPrincipalName = owner;
                    }
                    if (queue.FileGroup == null)
                        queue.DataSpaceName = idr[17] as string;

                    // System queues are routed as for the other classes: always AddSystemObjects,
                    // and AddQueue only with LoadSystemObjects.
                    if (m_addObjects)
                        if (queue.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(queue);
                            if (FormatProvider.Options.LoadSystemObjects)
                                m_scripting.AddQueue(queue);
                        }
                        else
                            m_scripting.AddQueue(queue);
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadQueues2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                idr?.Close();
            }

            return true;
        }

        /// <summary>
        /// Loads Service Broker routes using the named column constants in Routes2005.
        /// </summary>
        internal bool ReloadRoutes200x()
        {
            if (!FormatProvider.Options.Load[SqlObjClass.Route])
                return true;

            InitProgress(Resources.RELOADROUTES, 1, 20, true);

            DbDataReader idr = null;
            try
            {
                idr = m_metadataSource.Routes;

                while (idr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    var route = CreateRoute200x();

                    route.Id = (int)idr[Routes2005.ROUTE_ID];
                    route.Name = idr[Routes2005.NAME] as string;
                    route.OwningPrincipal = m_scripting.GetMemberById((int)idr[Routes2005.PRINCIPAL_ID]) as ISql2005DatabasePrincipal;
                    route.Formater = FormatProvider;

                    route.RemoteServiceName = idr[Routes2005.REMOTE_SERVICE_NAME] as string;
                    route.BrokerInstance = idr[Routes2005.BROKER_INSTANCE] as string;
                    // Lifetime is optional in the row; on DBNull the property is left at whatever
                    // value the new route already has, since a direct DateTime cast would throw.
                    if (idr[Routes2005.LIFETIME] != DBNull.Value)
                        route.Lifetime = (DateTime)idr[Routes2005.LIFETIME];
                    route.Address = idr[Routes2005.ADDRESS] as string;
                    route.MirrorAddress = idr[Routes2005.MIRROR_ADDRESS] as string;
                    // The owner name fallback is applied after the address fields; this order does
                    // not matter, because none of the route properties depend on one another here.
                    if (route.OwningPrincipal == null)
                    {
                        var owner = idr[Routes2005.PRINCIPAL_NAME] as string;
                        route.Owner = owner;
                        route.OwningPrincipalName = owner;
                    }

                    // Routes use the same system-object routing as the other classes, ending in
                    // AddRoute.
                    if (m_addObjects)
                        if (route.IsSystemObject)
                        {
                            m_scripting.AddSystemObjects(route);
                            if (FormatProvider.Options.LoadSystemObjects)
                                m_scripting.AddRoute(route);
                        }
                        else
                            m_scripting.AddRoute(route);
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadRoutes200x");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                idr?.Close();
            }

            return true;
        }

        /// <summary>
        /// Second pass over objects already created by ReloadObjects2005 or ReloadObjects2008: it
        /// fills in ANSI options, create dates, trigger parents, owners and publication flags. It
        /// returns false without reading when the object filter is empty.
        /// </summary>
        internal bool ReloadObjectsListMetadata2005()
        {
            #region method separation

            // An empty filter means no object classes are selected for loading, so the method
            // returns false and never touches the metadata source.
            var compatLvl2005Objects = m_scripting.GetObjectsFilter();
            if (compatLvl2005Objects.Length <= 0)
                return false;

            #endregion method separation

            InitProgress(Resources.RELOADOBJECTSLIST, 1, 50, true);

            DbDataReader idr = null;

            try
            {
                idr = m_metadataSource.ObjectsMetadata;

                while (idr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    int objId = (int)idr[0];
                    // Rows are matched to loaded objects by id, and a row whose object is not in
                    // m_scripting is skipped without error.
                    var sqlObj = m_scripting.GetTopObjectById(objId);
                    if (sqlObj != null)
                    {
                        // Rules and defaults have ANSI option tracking switched off instead of
                        // having it read from the row; every other object that implements
                        // IObjectAnsiOptions takes its settings from columns 1 and 2.
                        if (sqlObj.ObjectClass == SqlObjClass.Rule ||
                            sqlObj.ObjectClass == SqlObjClass.Default)
                        {
                            if ((sqlObj as SqlCommentedObject) != null)
                                (sqlObj as SqlCommentedObject).IsAnsiOptionsUsed = false;
                        }
                        else
                        {
                            var obj = sqlObj as IObjectAnsiOptions;

                            if (obj != null)
                            {
                                // Each option is stored as an int, and only the value 1 counts as
                                // on; 0 or any other value gives false.
                                obj.IsAnsiNullsOn = ((int)idr[1] == 1);
                                obj.IsQuotedIdentifierOn = ((int)idr[2] == 1);
                            }
                        }

                        // The create date is set for every matched object, whatever its class, so
                        // column 6 must not be DBNull.
                        sqlObj.CreateDate = (DateTime)idr[6];

                        // For triggers, columns 7 to 9 give the parent id, the disabled flag and
                        // the parent name. A table parent is marked as having triggers and
                        // receives the trigger in its list.
                        SqlTrigger trg = sqlObj as SqlTrigger;
                        if (trg != null)
                        {
                            trg.ParentId = (int)idr[7];
                            trg.IsDisabled = ((int)idr[8] == 1);
                            trg.Parent = m_scripting.GetTopObjectById(trg.ParentId);
                            SqlTable t = trg.Parent as SqlTable;
                            if (t != null)
                            {
                                t.HasTriggers = true;
                                t.AddTrigger(trg);
                            }
                            // When the parent object is not loaded, only its name from column 9 is
                            // kept, so the trigger can still refer to it.
                            if (trg.Parent == null)
                                trg.ParentName = idr[9] as string;
                        }
                        
                        // For schema-scoped objects a DBNull owner id means no explicit owner, and
                        // the principal is cleared without a fallback name; a non-null id that
                        // fails to resolve falls back to the name in column 10.
                        ISql2005SchemaScopedObject ssObj = sqlObj as ISql2005SchemaScopedObject;
                        if (ssObj != null)
                        {
                            if (idr[5] == DBNull.Value)
                                ssObj.OwningPrincipal = null;
                            else
                            {
                                ssObj.OwningPrincipal = m_scripting.GetMemberById((int)idr[5]) as ISql2005DatabasePrincipal;
                                if (ssObj.OwningPrincipal == null)
                                {
                                    var owner = idr[10] as string;
                                    ssObj.Owner = owner;
                                    ssObj.OwningPrincipalName = owner;
                                }
                            }

                            // The published and schema-published flags are unboxed as bool and
                            // throw if columns 3 or 4 are DBNull.
                            ssObj.IsPublished = (bool)(idr[3]);
                            ssObj.IsSchemaPublished = (bool)(idr[4]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadObjectsListMetadata2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                idr?.Close();
            }

            return true;
        }

        /// <summary>
        /// Creates schema-scoped objects for the Sql2005 compatibility level from the object list.
        /// Each row's type code in column 4 chooses the class and sub-class; unknown codes, and CLR
        /// codes while CLR loading is off, are skipped.
        /// </summary>
        internal bool ReloadObjects2005()
        {
            #region method separation

            // The table-type flag is tested bitwise, so the filter includes table types only when
            // ReloadObjectListOptions.TableTypeObjects is set among the other option bits in
            // m_reloadObjectListOptions.
            var compatLvl2005Objects = Scripting.GetObjectsFilter(m_scripting.FormatProvider, ScriptCompatibilityLevel.Sql2005, (m_reloadObjectListOptions & ReloadObjectListOptions.TableTypeObjects) != 0);
            if (compatLvl2005Objects.Length <= 0)
                return false;

            #endregion method separation

            InitProgress(Resources.RELOADOBJECTSLIST, 1, 50, true);

            DbDataReader idr = null;
            try
            {
                idr = m_metadataSource.Objects;

                while (idr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    ISql2005SchemaScopedObject obj = null;

                    // Trim lets a code padded with spaces, such as "U ", match the one-letter
                    // cases below.
                    string type = idr[4] as string;
                    switch (type.Trim())
                    {
                        // System tables (S) and user tables (U) both become table objects; which
                        // kind a row is comes from the system flag in column 5.
                        case "S":
                        case "U":
                            obj = CreateObject(SqlObjClass.Table) as ISql2005SchemaScopedObject;
                            break;

                        // Table types are created as a DataType class with the table-type
                        // extension, then cast to SqlTable to record the same extension code on
                        // the object.
                        case "TT":
                            obj = CreateObject(SqlObjClass.DataType, SqlObjClassEx.TableTypeObject) as ISql2005SchemaScopedObject;
                            (obj as SqlTable).ObjectClassCodeEx = (ulong)SqlObjClassEx.TableTypeObject;
                            break;

                        // Both P and RF rows produce ordinary procedures.
                        case "P":
                        case "RF":
                            obj = CreateObject(SqlObjClass.Procedure) as ISql2005SchemaScopedObject;
                            break;

                        // Every CLR-based code (PC, AF, FS, FT, TA) is created only when
                        // LoadCLRObjects is on; otherwise continue, which inside the switch moves
                        // on to the next row of the while loop.
                        case "PC":
                            if (FormatProvider.Options.LoadCLRObjects)
                                obj = (CreateObject(SqlObjClass.Procedure, SqlObjClassEx.CLRProcedure)) as ISql2005SchemaScopedObject;
                            else
                                continue;
                            break;

                        case "V":
                            obj = CreateObject(SqlObjClass.View) as ISql2005SchemaScopedObject;
                            break;

                        // For the three T-SQL function kinds the extension code is also written
                        // onto the object, because the CDC check further down reads
                        // ObjectClassCodeEx to find inline functions.
                        case "IF":
                            obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.InlineFunction) as ISql2005SchemaScopedObject;
                            (obj as SqlCommentedObject).ObjectClassCodeEx = (ulong)SqlObjClassEx.InlineFunction;
                            break;

                        case "FN":
                            obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.ScalarFunction) as ISql2005SchemaScopedObject;
                            (obj as SqlCommentedObject).ObjectClassCodeEx = (ulong)SqlObjClassEx.ScalarFunction;
                            break;

                        case "TF":
                            obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.TableValuedFunction) as ISql2005SchemaScopedObject;
                            (obj as SqlCommentedObject).ObjectClassCodeEx = (ulong)SqlObjClassEx.TableValuedFunction;
                            break;

                        case "AF":
                            if (FormatProvider.Options.LoadCLRObjects)
                                obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.Aggregate) as ISql2005SchemaScopedObject;
                            else
                                continue;
                            break;

                        case "FS":
                            if (FormatProvider.Options.LoadCLRObjects)
                                obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.CLRFunction) as ISql2005SchemaScopedObject;
                            else
                                continue;
                            break;

                        case "FT":
                            if (FormatProvider.Options.LoadCLRObjects)
                                obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.CLRTableValuedFunction) as ISql2005SchemaScopedObject;
                            else
                                continue;
                            break;

                        case "TR":
                            obj = CreateObject(SqlObjClass.Trigger) as ISql2005SchemaScopedObject;
                            break;

                        case "TA":
                            if (FormatProvider.Options.LoadCLRObjects)
                                obj = CreateObject(SqlObjClass.Trigger, SqlObjClassEx.CLRTrigger) as ISql2005SchemaScopedObject;
                            else
                                continue;
                            break;

                        // Defaults and rules have IsAnsiOptionsUsed cleared at creation, which
                        // matches the handling in ReloadObjectsListMetadata2005.
                        case "D":
                            obj = CreateObject(SqlObjClass.Default) as ISql2005SchemaScopedObject;
                            (obj as SqlCommentedObject).IsAnsiOptionsUsed = false;
                            break;

                        case "R":
                            obj = CreateObject(SqlObjClass.Rule) as ISql2005SchemaScopedObject;
                            (obj as SqlCommentedObject).IsAnsiOptionsUsed = false;
                            break;

                        // Any other type code is ignored, so new object kinds in the source
                        // produce no error but are not loaded either.
                        default:
                            continue;
                    }

                    // obj stays null when the factory result does not implement
                    // ISql2005SchemaScopedObject, and such a row is silently dropped.
                    if (obj != null)
                    {
                        obj.Formater = FormatProvider;
                        // The system flag arrives as an int, and only 1 marks a system object.
                        obj.IsSystemObject = ((int)idr[5] == 1);

                        // Everything after this point needs the SqlObject members, so a
                        // non-SqlObject result is traced and turned into a
                        // ReloadingErrorException, which the outer catch traces again and
                        // rethrows.
                        if (!(obj is SqlObject))
                        {
                            Logger.Trace("ReloadObjects2005 - (obj as SqlObject)");
                            throw new ReloadingErrorException("ReloadObjects2005 - (obj as SqlObject)");
                        }
                        (obj as SqlObject).Db = this.m_metadataSource.Description;
                        obj.Id = (int)idr[0];
                        obj.Name = idr[1] as string;
                        obj.Owner = string.Empty;
                        // The schema is resolved by id from column 2; when it is not loaded, the
                        // name from column 3 is kept instead, before the key is rebuilt.
                        obj.Schema = m_scripting.GetObject(SqlObjClass.Schema, (int)idr[2]) as ISql2005Schema;
                        if (obj.Schema == null)
                            obj.SchemaName = idr[3] as string;

                        (obj as SqlObject).RebuildKey();

                        // Inline CDC change functions are reclassified as system objects. Example:
                        // with CDC enabled on the database, an inline function named
                        // fn_cdc_get_all_changes_dbo_Orders in schema cdc, matched under the
                        // formatter's case rules, gets IsSystemObject set to true before it is
                        // added.
                        var objTmp = obj as Sql2005Function;
                        if (objTmp != null)
                        {
                            if (objTmp.ObjectClassCodeEx.Equals((ulong)SqlObjClassEx.InlineFunction) &&
                                m_scripting.Description.IsCDCEnabled && 
                                FormatProvider.CaseOptedEqualNames(obj.SchemaName, "cdc"))
                            {
                                if (obj.Name.Contains("fn_cdc_get_all_changes_") || obj.Name.Contains("fn_cdc_get_net_changes_"))
                                    obj.IsSystemObject = true;
                            }
                        }

                        // Replication triggers are left out entirely when
                        // IgnoreReplicationTriggers is on; all other objects follow the usual
                        // routing through AddSystemObjects and AddTopObject.
                        if (!(IsReplicationTrigger(obj, ScriptCompatibilityLevel.Sql2005) && FormatProvider.Options.IgnoreReplicationTriggers))
                            if (m_addObjects)
                                if (obj.IsSystemObject)
                                {
                                    m_scripting.AddSystemObjects(obj);
                                    if (FormatProvider.Options.LoadSystemObjects)
                                        m_scripting.AddTopObject(obj as SqlObject);
                                }
                                else
                                    m_scripting.AddTopObject(obj as SqlObject);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadObjects2005");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                idr?.Close();
            }

            return true;
        }

        /// <summary>
        /// Sql2008 counterpart of ReloadObjects2005 with the same type-code mapping. It differs in
        /// three ways: the filter uses the Sql2008 level, the CDC check looks for Sql2008Function,
        /// and table types are added to the main collection even when flagged as system.
        /// </summary>
        internal bool ReloadObjects2008()
        {
            #region method separation

            // The filter is built for ScriptCompatibilityLevel.Sql2008 but otherwise follows the
            // same rule: an empty result returns false before the reader is opened.
            var compatLvl2005Objects = Scripting.GetObjectsFilter(m_scripting.FormatProvider, ScriptCompatibilityLevel.Sql2008, (m_reloadObjectListOptions & ReloadObjectListOptions.TableTypeObjects) != 0);
            if (compatLvl2005Objects.Length <= 0)
                return false;

            #endregion method separation

            InitProgress(Resources.RELOADOBJECTSLIST, 1, 50, true);

            DbDataReader idr = null;
            try
            {
                idr = m_metadataSource.Objects;

                while (idr.Read())
                {
                    CheckCancel();
                    IncrementProgress(string.Empty);

                    ISql2005SchemaScopedObject obj = null;

                    string type = idr[4] as string;
                    // The trimmed code is stored back into type because it is compared again after
                    // the switch when system table types are added.
                    type = type.Trim();
                    switch (type)
                    {
                        case "S":
                        case "U":
                            obj = CreateObject(SqlObjClass.Table) as ISql2005SchemaScopedObject;
                            break;

                        case "TT":
                            obj = CreateObject(SqlObjClass.DataType, SqlObjClassEx.TableTypeObject) as ISql2005SchemaScopedObject;
                            (obj as SqlTable).ObjectClassCodeEx = (ulong)SqlObjClassEx.TableTypeObject;
                            break;

                        case "P":
                        case "RF":
                            obj = CreateObject(SqlObjClass.Procedure) as ISql2005SchemaScopedObject;
                            break;

                        case "PC":
                            if (FormatProvider.Options.LoadCLRObjects)
                                obj = (CreateObject(SqlObjClass.Procedure, SqlObjClassEx.CLRProcedure)) as ISql2005SchemaScopedObject;
                            else
                                continue;
                            break;

                        case "V":
                            obj = CreateObject(SqlObjClass.View) as ISql2005SchemaScopedObject;
                            break;

                        case "IF":
                            obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.InlineFunction) as ISql2005SchemaScopedObject;
                            (obj as SqlCommentedObject).ObjectClassCodeEx = (ulong)SqlObjClassEx.InlineFunction;
                            break;

                        case "FN":
                            obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.ScalarFunction) as ISql2005SchemaScopedObject;
                            (obj as SqlCommentedObject).ObjectClassCodeEx = (ulong)SqlObjClassEx.ScalarFunction;
                            break;

                        case "TF":
                            obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.TableValuedFunction) as ISql2005SchemaScopedObject;
                            (obj as SqlCommentedObject).ObjectClassCodeEx = (ulong)SqlObjClassEx.TableValuedFunction;
                            // Setting the extension code explicitly keeps the CDC inline-function
                            // test below working for objects from this loader too.
                            break;

                        case "AF":
                            if (FormatProvider.Options.LoadCLRObjects)
                                obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.Aggregate) as ISql2005SchemaScopedObject;
                            else
                                continue;
                            break;

                        case "FS":
                            if (FormatProvider.Options.LoadCLRObjects)
                                obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.CLRFunction) as ISql2005SchemaScopedObject;
                            else
                                continue;
                            break;

                        case "FT":
                            if (FormatProvider.Options.LoadCLRObjects)
                                obj = CreateObject(SqlObjClass.Function, SqlObjClassEx.CLRTableValuedFunction) as ISql2005SchemaScopedObject;
                            else
                                continue;
                            break;

                        case "TR":
                            obj = CreateObject(SqlObjClass.Trigger) as ISql2005SchemaScopedObject;
                            break;

                        case "TA":
                            if (FormatProvider.Options.LoadCLRObjects)
                                obj = CreateObject(SqlObjClass.Trigger, SqlObjClassEx.CLRTrigger) as ISql2005SchemaScopedObject;
                            else
                                continue;
                            break;

                        case "D":
                            obj = CreateObject(SqlObjClass.Default) as ISql2005SchemaScopedObject;
                            (obj as SqlCommentedObject).IsAnsiOptionsUsed = false;
                            break;

                        case "R":
                            obj = CreateObject(SqlObjClass.Rule) as ISql2005SchemaScopedObject;
                            (obj as SqlCommentedObject).IsAnsiOptionsUsed = false;
                            break;

                        default:
                            continue;
                    }

                    if (obj != null)
                    {
                        obj.Formater = FormatProvider;
                        obj.IsSystemObject = ((int)idr[5] == 1);

                        // The suffix 1 in the trace text tells this check apart in the log.
                        if (!(obj is SqlObject))
                        {
                            Logger.Trace("ReloadObjects2008 - (obj as SqlObject) 1");
                            throw new ReloadingErrorException("ReloadObjects2008 - (obj as SqlObject) 1");
                        }
                        (obj as SqlObject).Db = this.m_metadataSource.Description;
                        obj.Id = (int)idr[0];
                        obj.Name = idr[1] as string;
                        obj.Owner = string.Empty;
                        obj.Schema = m_scripting.GetObject(SqlObjClass.Schema, (int)idr[2]) as ISql2005Schema;
                        if (obj.Schema == null)
                            obj.SchemaName = idr[3] as string;

                        (obj as SqlObject).RebuildKey();

                        // Only Sql2008Function instances are checked for CDC change functions; the
                        // extension code is read through SqlCommentedObject.
                        if (obj is Sql2008Function)
                        {
                            if ((obj as SqlCommentedObject).ObjectClassCodeEx.Equals((ulong)SqlObjClassEx.InlineFunction) && 
                                m_scripting.Description.IsCDCEnabled && 
                                FormatProvider.CaseOptedEqualNames(obj.SchemaName, "cdc"))
                            {
                                if (obj.Name.Contains("fn_cdc_get_all_changes_") || obj.Name.Contains("fn_cdc_get_net_changes_"))
                                    obj.IsSystemObject = true;
                            }
                        }

                        // The replication-trigger test is given ScriptCompatibilityLevel.Sql2005
                        // here, the same level that ReloadObjects2005 uses.
                        if (!(IsReplicationTrigger(obj, ScriptCompatibilityLevel.Sql2005) && FormatProvider.Options.IgnoreReplicationTriggers))
                            if (m_addObjects)
                                if (obj.IsSystemObject)
                                {
                                    m_scripting.AddSystemObjects(obj);
                                    // A system table type (trimmed code "TT") is added to the main
                                    // collection even when LoadSystemObjects is off, so scripts
                                    // that refer to it can still find it; other system objects go
                                    // only to AddSystemObjects.
                                    if (FormatProvider.Options.LoadSystemObjects ||
                                        type == "TT")
                                        m_scripting.AddTopObject(obj as SqlObject);
                                }
                                else
                                    m_scripting.AddTopObject(obj as SqlObject);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Trace("ReloadObjects2008");
                Logger.Trace(ex.Message);
                Logger.Trace(ex.StackTrace);

                throw;
            }
            finally
            {
                idr?.Close();
            }

            return true;
        }
    }
}
