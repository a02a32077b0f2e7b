/*
 * Maps SQL object and subobject kinds to small icons for Windows Forms controls, through one
 * shared ImageList and lookup tables that return either an Image or its position in that list. A
 * static constructor fills the list once. For every kind it stores the same image in four
 * dictionaries, keyed by enum value or by the enum's lowercase name, along with a hard-coded
 * position that must match the insertion order. String lookups first turn a display-style type
 * name into that lowercase key. GetSqlImage and GetSqlIndex then try object kinds before subobject
 * kinds and fall back to a default.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.UI
{
    /// <summary>
    /// Everything here is static and read-only after the static constructor, so no caller has to
    /// create or set anything up before using a lookup.
    /// </summary>
    public static class SqlObjectsImages
    {
        #region Fields

        /// <summary>
        /// Holds every image in the order the constructor adds it. All index values in the maps
        /// below and in the four public index fields are positions in this one list.
        /// </summary>
        private static ImageList s_imageList;

        #region SqlObjClass fields
        /// <summary>
        /// Enum-keyed image map for top-level object kinds. It is only ever filled by the
        /// constructor, so an enum value that is not registered there causes a KeyNotFoundException
        /// in GetSqlObjectImage(SqlObjClass).
        /// </summary>
        private static readonly Dictionary<SqlObjClass, Image> s_sqlObjectImage = new Dictionary<SqlObjClass, Image>();
        /// <summary>
        /// Position of each object kind's image in s_imageList. The numbers run 0 to 42 in the
        /// order the kinds are added, so they agree with the list only while that order is kept.
        /// </summary>
        private static readonly Dictionary<SqlObjClass, int> s_sqlObjectImageIndex = new Dictionary<SqlObjClass, int>();
        /// <summary>
        /// Same images as s_sqlObjectImage, keyed by the lowercase enum name (for example
        /// "procedure"). The string lookups reach it only after passing the input through
        /// FixTypeString.
        /// </summary>
        private static readonly Dictionary<string, Image> s_sqlObjectImageString = new Dictionary<string, Image>();
        /// <summary>
        /// String-keyed twin of s_sqlObjectImageIndex. It carries the same numbers under the
        /// lowercase enum names and is what GetSqlIndex consults first.
        /// </summary>
        private static readonly Dictionary<string, int> s_sqlObjectImageIndexString = new Dictionary<string, int>();
        #endregion
        #region SqlSubObjectClass fields
        /// <summary>
        /// Enum-keyed image map for subobject kinds such as columns and indexes. It is kept apart
        /// from the object maps, so the same lowercase name could appear in both without a
        /// duplicate-key error.
        /// </summary>
        private static readonly Dictionary<SqlSubObjectClass, Image> s_sqlSubObjectImage = new Dictionary<SqlSubObjectClass, Image>();
        /// <summary>
        /// Subobject positions continue after the object ones, 43 to 50, because both sets of
        /// images share the single s_imageList.
        /// </summary>
        private static readonly Dictionary<SqlSubObjectClass, int> s_sqlSubObjectImageIndex = new Dictionary<SqlSubObjectClass, int>();
        /// <summary>
        /// Lowercase-name keyed subobject images. GetSqlImage consults it only after the object map
        /// has failed.
        /// </summary>
        private static readonly Dictionary<string, Image> s_sqlSubObjectImageString = new Dictionary<string, Image>();
        /// <summary>
        /// Lowercase-name keyed subobject positions. GetSqlIndex consults it only after the object
        /// index map has failed.
        /// </summary>
        private static readonly Dictionary<string, int> s_sqlSubObjectImageIndexString = new Dictionary<string, int>();
        #endregion

        #region Additional objects
        /// <summary>
        /// Position of the default image. GetSqlIndex returns it for names that match no kind.
        /// Being static readonly, it can only be set inside the static constructor.
        /// </summary>
        public static readonly int SELSAREN_IMAGE_INDEX;
        /// <summary>
        /// Position of the closed-folder image, added after all object and subobject kinds.
        /// </summary>
        public static readonly int FOLDER_IMAGE_INDEX;
        /// <summary>
        /// Position of the server image.
        /// </summary>
        public static readonly int SERVER_IMAGE_INDEX;
        /// <summary>
        /// Position of the database image, the last entry in s_imageList.
        /// </summary>
        public static readonly int DATABASE_IMAGE_INDEX;
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Runs once, before the first access to any member, and builds all lookup tables. If any
        /// Add here throws, for instance on a duplicate dictionary key, every later use of the
        /// class fails with a TypeInitializationException.
        /// </summary>
        static SqlObjectsImages()
        {
            #region Image list initialization
            // On the constructor's single run the field starts out null, so the whole registration
            // below executes and the readonly index fields get their values.
            if (s_imageList == null)
            {
                // The list keeps its default ImageSize, so each added image is stored at that
                // size.
                s_imageList = new ImageList();
                #region SqlObjClass initialization
                // Each kind takes five steps in the same order: add to the ImageList under its
                // lowercase name, then record the image and its position in the enum map and the
                // string map. The position literal must equal the number of images added before
                // it; this first one is 0.
                s_imageList.Images.Add(SqlObjClass.AggregateFunction.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlObjectImage.Add(SqlObjClass.AggregateFunction, Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.AggregateFunction, 0);
                s_sqlObjectImageString.Add(SqlObjClass.AggregateFunction.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.AggregateFunction.ToString().ToLowerInvariant(), 0);
                // The string key is the enum name lowercased, "approle", so a display name reaches
                // this entry only if FixTypeString reduces it to exactly that text.
                s_imageList.Images.Add(SqlObjClass.AppRole.ToString().ToLowerInvariant(), Properties.SqlIcons.Application_role_16);
                s_sqlObjectImage.Add(SqlObjClass.AppRole, Properties.SqlIcons.Application_role_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.AppRole, 1);
                s_sqlObjectImageString.Add(SqlObjClass.AppRole.ToString().ToLowerInvariant(), Properties.SqlIcons.Application_role_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.AppRole.ToString().ToLowerInvariant(), 1);
                s_imageList.Images.Add(SqlObjClass.Assembly.ToString().ToLowerInvariant(), Properties.SqlIcons.Assembly_16);
                s_sqlObjectImage.Add(SqlObjClass.Assembly, Properties.SqlIcons.Assembly_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Assembly, 2);
                s_sqlObjectImageString.Add(SqlObjClass.Assembly.ToString().ToLowerInvariant(), Properties.SqlIcons.Assembly_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Assembly.ToString().ToLowerInvariant(), 2);
                s_imageList.Images.Add(SqlObjClass.AsymmetricKey.ToString().ToLowerInvariant(), Properties.SqlIcons.Asymmetric_key_16);
                s_sqlObjectImage.Add(SqlObjClass.AsymmetricKey, Properties.SqlIcons.Asymmetric_key_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.AsymmetricKey, 3);
                s_sqlObjectImageString.Add(SqlObjClass.AsymmetricKey.ToString().ToLowerInvariant(), Properties.SqlIcons.Asymmetric_key_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.AsymmetricKey.ToString().ToLowerInvariant(), 3);
                // Like AggregateFunction, this kind reuses the default image but still takes its
                // own slot (4), so the same image sits in the list more than once.
                s_imageList.Images.Add(SqlObjClass.AuditSpecification.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlObjectImage.Add(SqlObjClass.AuditSpecification, Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.AuditSpecification, 4);
                s_sqlObjectImageString.Add(SqlObjClass.AuditSpecification.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.AuditSpecification.ToString().ToLowerInvariant(), 4);
                s_imageList.Images.Add(SqlObjClass.Certificate.ToString().ToLowerInvariant(), Properties.SqlIcons.Certificate_16);
                s_sqlObjectImage.Add(SqlObjClass.Certificate, Properties.SqlIcons.Certificate_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Certificate, 5);
                s_sqlObjectImageString.Add(SqlObjClass.Certificate.ToString().ToLowerInvariant(), Properties.SqlIcons.Certificate_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Certificate.ToString().ToLowerInvariant(), 5);
                s_imageList.Images.Add(SqlObjClass.Contract.ToString().ToLowerInvariant(), Properties.SqlIcons.Contract_16);
                s_sqlObjectImage.Add(SqlObjClass.Contract, Properties.SqlIcons.Contract_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Contract, 6);
                s_sqlObjectImageString.Add(SqlObjClass.Contract.ToString().ToLowerInvariant(), Properties.SqlIcons.Contract_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Contract.ToString().ToLowerInvariant(), 6);
                s_imageList.Images.Add(SqlObjClass.Credential.ToString().ToLowerInvariant(), Properties.SqlIcons.Credential_16);
                s_sqlObjectImage.Add(SqlObjClass.Credential, Properties.SqlIcons.Credential_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Credential, 7);
                s_sqlObjectImageString.Add(SqlObjClass.Credential.ToString().ToLowerInvariant(), Properties.SqlIcons.Credential_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Credential.ToString().ToLowerInvariant(), 7);
                // Key is "ddltrigger". FixTypeString("DDL Trigger") lowercases to "ddl trigger"
                // and drops the space, which gives this key.
                s_imageList.Images.Add(SqlObjClass.DDLTrigger.ToString().ToLowerInvariant(), Properties.SqlIcons.Ddl_trigger_16);
                s_sqlObjectImage.Add(SqlObjClass.DDLTrigger, Properties.SqlIcons.Ddl_trigger_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.DDLTrigger, 8);
                s_sqlObjectImageString.Add(SqlObjClass.DDLTrigger.ToString().ToLowerInvariant(), Properties.SqlIcons.Ddl_trigger_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.DDLTrigger.ToString().ToLowerInvariant(), 8);
                // Key is "datatype". "User Defined Data Type" normalises to it because "user
                // defined" is removed first, giving " data type", and the spaces then go.
                s_imageList.Images.Add(SqlObjClass.DataType.ToString().ToLowerInvariant(), Properties.SqlIcons.Datatype_16);
                s_sqlObjectImage.Add(SqlObjClass.DataType, Properties.SqlIcons.Datatype_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.DataType, 9);
                s_sqlObjectImageString.Add(SqlObjClass.DataType.ToString().ToLowerInvariant(), Properties.SqlIcons.Datatype_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.DataType.ToString().ToLowerInvariant(), 9);
                s_imageList.Images.Add(SqlObjClass.Default.ToString().ToLowerInvariant(), Properties.SqlIcons.Default_16);
                s_sqlObjectImage.Add(SqlObjClass.Default, Properties.SqlIcons.Default_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Default, 10);
                s_sqlObjectImageString.Add(SqlObjClass.Default.ToString().ToLowerInvariant(), Properties.SqlIcons.Default_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Default.ToString().ToLowerInvariant(), 10);
                s_imageList.Images.Add(SqlObjClass.EventNotification.ToString().ToLowerInvariant(), Properties.SqlIcons.Event_notification_16);
                s_sqlObjectImage.Add(SqlObjClass.EventNotification, Properties.SqlIcons.Event_notification_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.EventNotification, 11);
                s_sqlObjectImageString.Add(SqlObjClass.EventNotification.ToString().ToLowerInvariant(), Properties.SqlIcons.Event_notification_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.EventNotification.ToString().ToLowerInvariant(), 11);
                s_imageList.Images.Add(SqlObjClass.FileGroup.ToString().ToLowerInvariant(), Properties.SqlIcons.Filegroup_16);
                s_sqlObjectImage.Add(SqlObjClass.FileGroup, Properties.SqlIcons.Filegroup_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.FileGroup, 12);
                s_sqlObjectImageString.Add(SqlObjClass.FileGroup.ToString().ToLowerInvariant(), Properties.SqlIcons.Filegroup_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.FileGroup.ToString().ToLowerInvariant(), 12);
                s_imageList.Images.Add(SqlObjClass.FulltextCatalog.ToString().ToLowerInvariant(), Properties.SqlIcons.Fulltext_catalog_16);
                s_sqlObjectImage.Add(SqlObjClass.FulltextCatalog, Properties.SqlIcons.Fulltext_catalog_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.FulltextCatalog, 13);
                s_sqlObjectImageString.Add(SqlObjClass.FulltextCatalog.ToString().ToLowerInvariant(), Properties.SqlIcons.Fulltext_catalog_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.FulltextCatalog.ToString().ToLowerInvariant(), 13);
                s_imageList.Images.Add(SqlObjClass.FulltextStopList.ToString().ToLowerInvariant(), Properties.SqlIcons.Fulltext_stoplist_16);
                s_sqlObjectImage.Add(SqlObjClass.FulltextStopList, Properties.SqlIcons.Fulltext_stoplist_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.FulltextStopList, 14);
                s_sqlObjectImageString.Add(SqlObjClass.FulltextStopList.ToString().ToLowerInvariant(), Properties.SqlIcons.Fulltext_stoplist_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.FulltextStopList.ToString().ToLowerInvariant(), 14);
                // "User Defined Function" becomes " function" and then "function", so user-defined
                // and plain functions share this entry.
                s_imageList.Images.Add(SqlObjClass.Function.ToString().ToLowerInvariant(), Properties.SqlIcons.Function_16);
                s_sqlObjectImage.Add(SqlObjClass.Function, Properties.SqlIcons.Function_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Function, 15);
                s_sqlObjectImageString.Add(SqlObjClass.Function.ToString().ToLowerInvariant(), Properties.SqlIcons.Function_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Function.ToString().ToLowerInvariant(), 15);
                s_imageList.Images.Add(SqlObjClass.Job.ToString().ToLowerInvariant(), Properties.SqlIcons.Job_16);
                s_sqlObjectImage.Add(SqlObjClass.Job, Properties.SqlIcons.Job_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Job, 16);
                s_sqlObjectImageString.Add(SqlObjClass.Job.ToString().ToLowerInvariant(), Properties.SqlIcons.Job_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Job.ToString().ToLowerInvariant(), 16);
                // Reuses the Job image with a separate position, 17. Code that compares indexes
                // sees two kinds, even though a control shows identical icons for both.
                s_imageList.Images.Add(SqlObjClass.Jobschedule.ToString().ToLowerInvariant(), Properties.SqlIcons.Job_16);
                s_sqlObjectImage.Add(SqlObjClass.Jobschedule, Properties.SqlIcons.Job_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Jobschedule, 17);
                s_sqlObjectImageString.Add(SqlObjClass.Jobschedule.ToString().ToLowerInvariant(), Properties.SqlIcons.Job_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Jobschedule.ToString().ToLowerInvariant(), 17);
                s_imageList.Images.Add(SqlObjClass.LinkedServer.ToString().ToLowerInvariant(), Properties.SqlIcons.Linked_server_16);
                s_sqlObjectImage.Add(SqlObjClass.LinkedServer, Properties.SqlIcons.Linked_server_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.LinkedServer, 18);
                s_sqlObjectImageString.Add(SqlObjClass.LinkedServer.ToString().ToLowerInvariant(), Properties.SqlIcons.Linked_server_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.LinkedServer.ToString().ToLowerInvariant(), 18);
                s_imageList.Images.Add(SqlObjClass.Login.ToString().ToLowerInvariant(), Properties.SqlIcons.Login_16);
                s_sqlObjectImage.Add(SqlObjClass.Login, Properties.SqlIcons.Login_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Login, 19);
                s_sqlObjectImageString.Add(SqlObjClass.Login.ToString().ToLowerInvariant(), Properties.SqlIcons.Login_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Login.ToString().ToLowerInvariant(), 19);
                s_imageList.Images.Add(SqlObjClass.MessageType.ToString().ToLowerInvariant(), Properties.SqlIcons.Message_type_16);
                s_sqlObjectImage.Add(SqlObjClass.MessageType, Properties.SqlIcons.Message_type_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.MessageType, 20);
                s_sqlObjectImageString.Add(SqlObjClass.MessageType.ToString().ToLowerInvariant(), Properties.SqlIcons.Message_type_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.MessageType.ToString().ToLowerInvariant(), 20);
                s_imageList.Images.Add(SqlObjClass.Operator.ToString().ToLowerInvariant(), Properties.SqlIcons.Operator_16);
                s_sqlObjectImage.Add(SqlObjClass.Operator, Properties.SqlIcons.Operator_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Operator, 21);
                s_sqlObjectImageString.Add(SqlObjClass.Operator.ToString().ToLowerInvariant(), Properties.SqlIcons.Operator_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Operator.ToString().ToLowerInvariant(), 21);
                s_imageList.Images.Add(SqlObjClass.PartitionFunction.ToString().ToLowerInvariant(), Properties.SqlIcons.Partition_function_16);
                s_sqlObjectImage.Add(SqlObjClass.PartitionFunction, Properties.SqlIcons.Partition_function_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.PartitionFunction, 22);
                s_sqlObjectImageString.Add(SqlObjClass.PartitionFunction.ToString().ToLowerInvariant(), Properties.SqlIcons.Partition_function_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.PartitionFunction.ToString().ToLowerInvariant(), 22);
                s_imageList.Images.Add(SqlObjClass.PartitionScheme.ToString().ToLowerInvariant(), Properties.SqlIcons.Partition_schemas_16);
                s_sqlObjectImage.Add(SqlObjClass.PartitionScheme, Properties.SqlIcons.Partition_schemas_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.PartitionScheme, 23);
                s_sqlObjectImageString.Add(SqlObjClass.PartitionScheme.ToString().ToLowerInvariant(), Properties.SqlIcons.Partition_schemas_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.PartitionScheme.ToString().ToLowerInvariant(), 23);
                // "Stored Procedure" loses its "stored " prefix and lands on the key "procedure".
                s_imageList.Images.Add(SqlObjClass.Procedure.ToString().ToLowerInvariant(), Properties.SqlIcons.Procedure_16);
                s_sqlObjectImage.Add(SqlObjClass.Procedure, Properties.SqlIcons.Procedure_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Procedure, 24);
                s_sqlObjectImageString.Add(SqlObjClass.Procedure.ToString().ToLowerInvariant(), Properties.SqlIcons.Procedure_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Procedure.ToString().ToLowerInvariant(), 24);
                s_imageList.Images.Add(SqlObjClass.Queue.ToString().ToLowerInvariant(), Properties.SqlIcons.Queue_16);
                s_sqlObjectImage.Add(SqlObjClass.Queue, Properties.SqlIcons.Queue_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Queue, 25);
                s_sqlObjectImageString.Add(SqlObjClass.Queue.ToString().ToLowerInvariant(), Properties.SqlIcons.Queue_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Queue.ToString().ToLowerInvariant(), 25);
                s_imageList.Images.Add(SqlObjClass.RemoteServiceBinding.ToString().ToLowerInvariant(), Properties.SqlIcons.Remote_service_binding_16);
                s_sqlObjectImage.Add(SqlObjClass.RemoteServiceBinding, Properties.SqlIcons.Remote_service_binding_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.RemoteServiceBinding, 26);
                s_sqlObjectImageString.Add(SqlObjClass.RemoteServiceBinding.ToString().ToLowerInvariant(), Properties.SqlIcons.Remote_service_binding_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.RemoteServiceBinding.ToString().ToLowerInvariant(), 26);
                s_imageList.Images.Add(SqlObjClass.Role.ToString().ToLowerInvariant(), Properties.SqlIcons.Role_16);
                s_sqlObjectImage.Add(SqlObjClass.Role, Properties.SqlIcons.Role_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Role, 27);
                s_sqlObjectImageString.Add(SqlObjClass.Role.ToString().ToLowerInvariant(), Properties.SqlIcons.Role_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Role.ToString().ToLowerInvariant(), 27);
                s_imageList.Images.Add(SqlObjClass.Route.ToString().ToLowerInvariant(), Properties.SqlIcons.Route_16);
                s_sqlObjectImage.Add(SqlObjClass.Route, Properties.SqlIcons.Route_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Route, 28);
                s_sqlObjectImageString.Add(SqlObjClass.Route.ToString().ToLowerInvariant(), Properties.SqlIcons.Route_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Route.ToString().ToLowerInvariant(), 28);
                // Positions must stay contiguous. Inserting a new kind above this point would
                // shift every later image in s_imageList, so every later literal, including the
                // four public index fields, would need renumbering.
                s_imageList.Images.Add(SqlObjClass.Rule.ToString().ToLowerInvariant(), Properties.SqlIcons.Rule_16);
                s_sqlObjectImage.Add(SqlObjClass.Rule, Properties.SqlIcons.Rule_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Rule, 29);
                s_sqlObjectImageString.Add(SqlObjClass.Rule.ToString().ToLowerInvariant(), Properties.SqlIcons.Rule_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Rule.ToString().ToLowerInvariant(), 29);
                s_imageList.Images.Add(SqlObjClass.Schema.ToString().ToLowerInvariant(), Properties.SqlIcons.Schema_16);
                s_sqlObjectImage.Add(SqlObjClass.Schema, Properties.SqlIcons.Schema_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Schema, 30);
                s_sqlObjectImageString.Add(SqlObjClass.Schema.ToString().ToLowerInvariant(), Properties.SqlIcons.Schema_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Schema.ToString().ToLowerInvariant(), 30);
                s_imageList.Images.Add(SqlObjClass.SearchPropertyList.ToString().ToLowerInvariant(), Properties.SqlIcons.Search_property_list_16);
                s_sqlObjectImage.Add(SqlObjClass.SearchPropertyList, Properties.SqlIcons.Search_property_list_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.SearchPropertyList, 31);
                s_sqlObjectImageString.Add(SqlObjClass.SearchPropertyList.ToString().ToLowerInvariant(), Properties.SqlIcons.Search_property_list_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.SearchPropertyList.ToString().ToLowerInvariant(), 31);
                s_imageList.Images.Add(SqlObjClass.Sequence.ToString().ToLowerInvariant(), Properties.SqlIcons.Sequence_16);
                s_sqlObjectImage.Add(SqlObjClass.Sequence, Properties.SqlIcons.Sequence_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Sequence, 32);
                s_sqlObjectImageString.Add(SqlObjClass.Sequence.ToString().ToLowerInvariant(), Properties.SqlIcons.Sequence_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Sequence.ToString().ToLowerInvariant(), 32);
                s_imageList.Images.Add(SqlObjClass.ServerRole.ToString().ToLowerInvariant(), Properties.SqlIcons.Server_role_16);
                s_sqlObjectImage.Add(SqlObjClass.ServerRole, Properties.SqlIcons.Server_role_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.ServerRole, 33);
                s_sqlObjectImageString.Add(SqlObjClass.ServerRole.ToString().ToLowerInvariant(), Properties.SqlIcons.Server_role_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.ServerRole.ToString().ToLowerInvariant(), 33);
                s_imageList.Images.Add(SqlObjClass.Service.ToString().ToLowerInvariant(), Properties.SqlIcons.Service_16);
                s_sqlObjectImage.Add(SqlObjClass.Service, Properties.SqlIcons.Service_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Service, 34);
                s_sqlObjectImageString.Add(SqlObjClass.Service.ToString().ToLowerInvariant(), Properties.SqlIcons.Service_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Service.ToString().ToLowerInvariant(), 34);
                // Another kind drawn with the default image. Callers of GetSqlImage cannot tell it
                // apart from an unknown name by the returned Image alone.
                s_imageList.Images.Add(SqlObjClass.ServiceMasterKey.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlObjectImage.Add(SqlObjClass.ServiceMasterKey, Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.ServiceMasterKey, 35);
                s_sqlObjectImageString.Add(SqlObjClass.ServiceMasterKey.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.ServiceMasterKey.ToString().ToLowerInvariant(), 35);
                s_imageList.Images.Add(SqlObjClass.SymmetricKey.ToString().ToLowerInvariant(), Properties.SqlIcons.Symmetric_key_16);
                s_sqlObjectImage.Add(SqlObjClass.SymmetricKey, Properties.SqlIcons.Symmetric_key_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.SymmetricKey, 36);
                s_sqlObjectImageString.Add(SqlObjClass.SymmetricKey.ToString().ToLowerInvariant(), Properties.SqlIcons.Symmetric_key_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.SymmetricKey.ToString().ToLowerInvariant(), 36);
                s_imageList.Images.Add(SqlObjClass.Synonym.ToString().ToLowerInvariant(), Properties.SqlIcons.Synonym_16);
                s_sqlObjectImage.Add(SqlObjClass.Synonym, Properties.SqlIcons.Synonym_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Synonym, 37);
                s_sqlObjectImageString.Add(SqlObjClass.Synonym.ToString().ToLowerInvariant(), Properties.SqlIcons.Synonym_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Synonym.ToString().ToLowerInvariant(), 37);
                // "System Table" and "User Table" both normalise to "table", because the "system "
                // and "user " prefixes are removed.
                s_imageList.Images.Add(SqlObjClass.Table.ToString().ToLowerInvariant(), Properties.SqlIcons.Table_16);
                s_sqlObjectImage.Add(SqlObjClass.Table, Properties.SqlIcons.Table_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Table, 38);
                s_sqlObjectImageString.Add(SqlObjClass.Table.ToString().ToLowerInvariant(), Properties.SqlIcons.Table_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Table.ToString().ToLowerInvariant(), 38);
                s_imageList.Images.Add(SqlObjClass.Trigger.ToString().ToLowerInvariant(), Properties.SqlIcons.Trigger_16);
                s_sqlObjectImage.Add(SqlObjClass.Trigger, Properties.SqlIcons.Trigger_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.Trigger, 39);
                s_sqlObjectImageString.Add(SqlObjClass.Trigger.ToString().ToLowerInvariant(), Properties.SqlIcons.Trigger_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.Trigger.ToString().ToLowerInvariant(), 39);
                // The key is "user". FixTypeString only strips "user " with a trailing space, so
                // the single word "User" survives normalisation and matches here.
                s_imageList.Images.Add(SqlObjClass.User.ToString().ToLowerInvariant(), Properties.SqlIcons.User_16);
                s_sqlObjectImage.Add(SqlObjClass.User, Properties.SqlIcons.User_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.User, 40);
                s_sqlObjectImageString.Add(SqlObjClass.User.ToString().ToLowerInvariant(), Properties.SqlIcons.User_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.User.ToString().ToLowerInvariant(), 40);
                s_imageList.Images.Add(SqlObjClass.View.ToString().ToLowerInvariant(), Properties.SqlIcons.View_16);
                s_sqlObjectImage.Add(SqlObjClass.View, Properties.SqlIcons.View_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.View, 41);
                s_sqlObjectImageString.Add(SqlObjClass.View.ToString().ToLowerInvariant(), Properties.SqlIcons.View_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.View.ToString().ToLowerInvariant(), 41);
                // Last object kind, position 42. At this point 43 images are in the list, which is
                // why subobject positions start at 43.
                s_imageList.Images.Add(SqlObjClass.XmlSchemaCollection.ToString().ToLowerInvariant(), Properties.SqlIcons.XML_schema_collection_16);
                s_sqlObjectImage.Add(SqlObjClass.XmlSchemaCollection, Properties.SqlIcons.XML_schema_collection_16);
                s_sqlObjectImageIndex.Add(SqlObjClass.XmlSchemaCollection, 42);
                s_sqlObjectImageString.Add(SqlObjClass.XmlSchemaCollection.ToString().ToLowerInvariant(), Properties.SqlIcons.XML_schema_collection_16);
                s_sqlObjectImageIndexString.Add(SqlObjClass.XmlSchemaCollection.ToString().ToLowerInvariant(), 42);
                #endregion

                #region SqlSubObjectClass initialization
                // Subobject kinds go into the same ImageList, so their positions start at 43,
                // right after the object kinds, and not at 0.
                s_imageList.Images.Add(SqlSubObjectClass.Constraint.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlSubObjectImage.Add(SqlSubObjectClass.Constraint, Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.Constraint, 43);
                s_sqlSubObjectImageString.Add(SqlSubObjectClass.Constraint.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.Constraint.ToString().ToLowerInvariant(), 43);
                s_imageList.Images.Add(SqlSubObjectClass.Column.ToString().ToLowerInvariant(), Properties.SqlIcons.Column_16);
                s_sqlSubObjectImage.Add(SqlSubObjectClass.Column, Properties.SqlIcons.Column_16);
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.Column, 44);
                s_sqlSubObjectImageString.Add(SqlSubObjectClass.Column.ToString().ToLowerInvariant(), Properties.SqlIcons.Column_16);
                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.Column.ToString().ToLowerInvariant(), 44);
                s_imageList.Images.Add(SqlSubObjectClass.ForeignKey.ToString().ToLowerInvariant(), Properties.SqlIcons.Foreign_key_16);
                s_sqlSubObjectImage.Add(SqlSubObjectClass.ForeignKey, Properties.SqlIcons.Foreign_key_16);
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.ForeignKey, 45);
                s_sqlSubObjectImageString.Add(SqlSubObjectClass.ForeignKey.ToString().ToLowerInvariant(), Properties.SqlIcons.Foreign_key_16);
                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.ForeignKey.ToString().ToLowerInvariant(), 45);
                s_imageList.Images.Add(SqlSubObjectClass.Index.ToString().ToLowerInvariant(), Properties.SqlIcons.Index_16);
                s_sqlSubObjectImage.Add(SqlSubObjectClass.Index, Properties.SqlIcons.Index_16);
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.Index, 46);
                s_sqlSubObjectImageString.Add(SqlSubObjectClass.Index.ToString().ToLowerInvariant(), Properties.SqlIcons.Index_16);
                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.Index.ToString().ToLowerInvariant(), 46);
                // Even the None value gets a real entry with the default image, so looking it up
                // returns a usable image and index and does not throw.
                s_imageList.Images.Add(SqlSubObjectClass.None.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlSubObjectImage.Add(SqlSubObjectClass.None, Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.None, 47);
                s_sqlSubObjectImageString.Add(SqlSubObjectClass.None.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.None.ToString().ToLowerInvariant(), 47);
                s_imageList.Images.Add(SqlSubObjectClass.Parameter.ToString().ToLowerInvariant(), Properties.SqlIcons.Parameter_16);
                s_sqlSubObjectImage.Add(SqlSubObjectClass.Parameter, Properties.SqlIcons.Parameter_16);
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.Parameter, 48);
                s_sqlSubObjectImageString.Add(SqlSubObjectClass.Parameter.ToString().ToLowerInvariant(), Properties.SqlIcons.Parameter_16);
                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.Parameter.ToString().ToLowerInvariant(), 48);
                s_imageList.Images.Add(SqlSubObjectClass.Statistics.ToString().ToLowerInvariant(), Properties.SqlIcons.Statistics_16);
                s_sqlSubObjectImage.Add(SqlSubObjectClass.Statistics, Properties.SqlIcons.Statistics_16);
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.Statistics, 49);
                s_sqlSubObjectImageString.Add(SqlSubObjectClass.Statistics.ToString().ToLowerInvariant(), Properties.SqlIcons.Statistics_16);
                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.Statistics.ToString().ToLowerInvariant(), 49);
                // Key is "xmlnamespace". A display name like "XML Namespace" normalises to this by
                // lowercasing and removing the space.
                s_imageList.Images.Add(SqlSubObjectClass.XMLNamespace.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlSubObjectImage.Add(SqlSubObjectClass.XMLNamespace, Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlSubObjectImageIndex.Add(SqlSubObjectClass.XMLNamespace, 50);
                s_sqlSubObjectImageString.Add(SqlSubObjectClass.XMLNamespace.ToString().ToLowerInvariant(), Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                s_sqlSubObjectImageIndexString.Add(SqlSubObjectClass.XMLNamespace.ToString().ToLowerInvariant(), 50);
                #endregion

                // The extra images use mixed-case keys that no FixTypeString result can match,
                // since that result is always lowercase. They are reached only through the public
                // index fields.
                s_imageList.Images.Add("SelsaRen", Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16);
                // 51 is the list's count at this moment: 43 object kinds plus 8 subobject kinds.
                // It is also the fallback GetSqlIndex returns.
                SELSAREN_IMAGE_INDEX = 51;
                s_imageList.Images.Add("Folder", Common.Formatting.UI.Properties.CommonIcons.Folder_close_16);
                // 52, set right after the folder image is added, which made it the 53rd entry.
                FOLDER_IMAGE_INDEX = 52;
                s_imageList.Images.Add("Server", Common.Formatting.UI.Properties.CommonIcons.Server_16);
                // 53, the position of the server image.
                SERVER_IMAGE_INDEX = 53;
                s_imageList.Images.Add("Database", Properties.SqlIcons.Database_16);
                // 54 is the final position, so the list holds 55 images when the constructor ends.
                DATABASE_IMAGE_INDEX = 54;
            }
            #endregion
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets ImageList object combining all sql images.
        /// </summary>
        public static ImageList SqlObjectsImageList
        {
            // Returns the same shared instance on every call. Changes one caller makes to it are
            // seen by every control that uses it, and the indexes from GetSqlIndex refer to this
            // list.
            get { return s_imageList; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets Image object for specified sql object type.
        /// </summary>
        /// <param name="sqlObjType">Sql object type.</param>
        /// <returns>Sql image.</returns>
        public static Image GetSqlImage(string sqlObjType)
        {
            // Object types are tried before subobject types, so a name present in both maps
            // resolves to the object icon. A name that is in neither map ends in the default
            // SelsaRen_16 image and not an exception. Only the normalisation can still throw, for
            // example on null.
            string type = FixTypeString(sqlObjType);
            // The default image is preloaded so that both failure paths can return it without
            // building anything.
            Image image = Common.Formatting.UI.Properties.CommonIcons.SelsaRen_16;

            // The nested try blocks use exceptions as the not-found signal. Any exception from the
            // object lookup moves on to the subobject lookup, not only a missing key.
            try
            {
                // type is a string, so the string overload runs and normalises again. That is
                // harmless: the result is lowercase and has no spaces, so none of the Replace
                // patterns can match a second time.
                image = GetSqlObjectImage(type);
            }
            catch (System.Exception)
            {
                try
                {
                    // Reached only when the object map has no entry. A successful subobject lookup
                    // replaces the default image.
                    image = GetSqlSubObjectImage(type);
                }
                catch (System.Exception)
                {
                    // Both lookups failed, so the preloaded SelsaRen_16 image is returned.
                    return image;
                }
            }
            // Reached after either lookup succeeds.
            return image;
        }

        /// <summary>
        /// Gets sql image index for specified sql object type.
        /// </summary>
        /// <param name="sqlObjType">Sql object type.</param>
        /// <returns>Sql image index.</returns>
        public static int GetSqlIndex(string sqlObjType)
        {
            // Uses the same order and fallback as GetSqlImage, but for positions. An unknown name
            // yields SELSAREN_IMAGE_INDEX (51) and not an exception, so the result is always a
            // valid index into SqlObjectsImageList.
            string type = FixTypeString(sqlObjType);
            // Preloaded fallback. For example, "Stored Procedure" returns 24 from the object map,
            // "Column" misses the object map and returns 44, and "Widget" misses both and returns
            // 51.
            int imageIndex = SELSAREN_IMAGE_INDEX;

            try
            {
                // String overload, so the input is normalised again, which does not change it, and
                // then looked up in s_sqlObjectImageIndexString.
                imageIndex = GetSqlImageObjectIndex(type);
            }
            catch (System.Exception)
            {
                try
                {
                    // Tried only after the object index lookup has thrown. Subobject positions are
                    // 43 to 50.
                    imageIndex = GetSqlSubObjectImageIndex(type);
                }
                catch (System.Exception)
                {
                    // Neither map knows the name, so SELSAREN_IMAGE_INDEX is returned, which shows
                    // the default image.
                    return imageIndex;
                }
            }
            // Holds the index from whichever lookup succeeded.
            return imageIndex;
        }

        /// <summary>
        /// Get sql object image by type.
        /// </summary>
        /// <param name="sqlObjClass">The sql object type.</param>
        /// <returns>The image for the sql object.</returns>
        public static Image GetSqlObjectImage(SqlObjClass sqlObjClass)
        {
            // Direct indexer with no fallback. An unregistered enum value throws
            // KeyNotFoundException, unlike the tolerant GetSqlImage(string).
            return s_sqlObjectImage[sqlObjClass];
        }

        /// <summary>
        /// Get sql object image by type.
        /// </summary>
        /// <param name="sqlObjClass">The sql object type.</param>
        /// <returns>The image for the sql object.</returns>
        public static Image GetSqlObjectImage(string sqlObjClass)
        {
            // Normalises before the lookup, so "Stored Procedure", "stored procedure" and
            // "Procedure" all become "procedure".
            string type = FixTypeString(sqlObjClass);
            // Indexer lookup. A normalised name with no entry throws KeyNotFoundException, which
            // GetSqlImage relies on to move on to subobjects.
            return s_sqlObjectImageString[type];
        }

        /// <summary>
        /// Gets sql object image index by type.
        /// </summary>
        /// <param name="sqlObjClass">The sql object type.</param>
        /// <returns>The image index for the sql object.</returns>
        public static int GetSqlImageObjectIndex(SqlObjClass sqlObjClass)
        {
            // Strict lookup. The value returned is a position in SqlObjectsImageList between 0 and
            // 42.
            return s_sqlObjectImageIndex[sqlObjClass];
        }

        /// <summary>
        /// Gets sql object image index by type.
        /// </summary>
        /// <param name="sqlObjClass">The sql object type.</param>
        /// <returns>The image index for the sql object.</returns>
        public static int GetSqlImageObjectIndex(string sqlObjClass)
        {
            // Same normalisation as the other string lookups, so callers may pass display-style
            // names.
            string type = FixTypeString(sqlObjClass);
            // Throws KeyNotFoundException for names that are not object kinds. GetSqlIndex catches
            // this to try the subobject table.
            return s_sqlObjectImageIndexString[type];
        }

        /// <summary>
        /// Get sql subobject image by type.
        /// </summary>
        /// <param name="sqlSubObjClass">The sql subobject type.</param>
        /// <returns>The image for the sql subobject.</returns>
        public static Image GetSqlSubObjectImage(SqlSubObjectClass sqlSubObjClass)
        {
            // Strict enum lookup for subobjects, throwing KeyNotFoundException for an unregistered
            // value.
            return s_sqlSubObjectImage[sqlSubObjClass];
        }

        /// <summary>
        /// Get sql subobject image by type.
        /// </summary>
        /// <param name="sqlObjClass">The sql subobject type.</param>
        /// <returns>The image for the sql subobject.</returns>
        public static Image GetSqlSubObjectImage(string sqlObjClass)
        {
            // "Foreign Key" normalises to "foreignkey", which matches the ForeignKey entry.
            string type = FixTypeString(sqlObjClass);
            // Throws KeyNotFoundException on a miss. In GetSqlImage that leads to the default
            // image.
            return s_sqlSubObjectImageString[type];
        }

        /// <summary>
        /// Gets sql subobject image index by type.
        /// </summary>
        /// <param name="sqlSubObjClass">The sql subobject type.</param>
        /// <returns>The image index for the sql subobject.</returns>
        public static int GetSqlSubObjectImageIndex(SqlSubObjectClass sqlSubObjClass)
        {
            // Strict lookup. Registered subobject values return a position between 43 and 50.
            return s_sqlSubObjectImageIndex[sqlSubObjClass];
        }

        /// <summary>
        /// Gets sql subobject image index by type.
        /// </summary>
        /// <param name="sqlObjClass">The sql subobject type.</param>
        /// <returns>The image index for the sql subobject.</returns>
        public static int GetSqlSubObjectImageIndex(string sqlObjClass)
        {
            // Normalises the name first, so spaced or mixed-case forms such as "Foreign Key" still
            // match.
            string type = FixTypeString(sqlObjClass);
            // Throws KeyNotFoundException on a miss, which GetSqlIndex turns into
            // SELSAREN_IMAGE_INDEX.
            return s_sqlSubObjectImageIndexString[type];
        }

        /// <summary>
        /// Remove from type description improper parts.
        /// </summary>
        /// <param name="type">The type of the object.</param>
        /// <returns>The correct type string for the sql image.</returns>
        private static string FixTypeString(string type)
        {
            // Lowercases, then removes prefixes in a fixed order, then removes all spaces. "user
            // defined" must go before "user ": "user defined data type" gives " data type" and
            // then "datatype", whereas removing "user " first would leave "defineddatatype".
            // Removals match anywhere in the text, not only at the start. string.Copy throws
            // ArgumentNullException on null.
            return string.Copy(type).ToLowerInvariant().Replace("user defined", string.Empty).Replace("user ", string.Empty).Replace("system ", string.Empty).Replace("stored ", string.Empty).Replace(" ", string.Empty);
        }
        #endregion
    }
}
