using System;
using System.Collections.Generic;
using System.Drawing;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Image file names
    /// </summary>
    public abstract class ImageFiles
    {
        /// <summary>
        /// Analysis services image file name
        /// </summary>
        public const string ANALYSIS_SERVICES = "ANALYSIS_SERVICES.png";
        /// <summary>
        /// Check box check image
        /// </summary>
        public const string CHECK_BOX_CHECK = "CHECK_OUT.png";
        /// <summary>
        /// Check box denied image
        /// </summary>
        public const string CHECK_BOX_DENIED = "CHECKBOX_DENIED.gif";
        /// <summary>
        /// Check box uncheck image
        /// </summary>
        public const string CHECK_BOX_UNCHECK = "CHECKBOX_UNCHECKED_NEW.gif";
        /// <summary>
        /// Check column denied image
        /// </summary>
        public const string CHECK_COLUMN_DENIED = "cross-column-deny.gif";
        /// <summary>
        /// Check column empty denied image
        /// </summary>
        public const string CHECK_COLUMN_EMPTY_DENIED = "cross-column-empty-deny.gif";
        /// <summary>
        /// Check column empty granted image
        /// </summary>
        public const string CHECK_COLUMN_EMPTY_GRANTED = "cross-column-empty-grant.gif";
        /// <summary>
        /// Check column empty granted denied image
        /// </summary>
        public const string CHECK_COLUMN_EMPTY_GRANTED_DENIED = "cross-column-empty-grant-deny.gif";
        /// <summary>
        /// Check column granted image
        /// </summary>
        public const string CHECK_COLUMN_GRANTED = "cross-column-grant.gif";
        /// <summary>
        /// Collapse image
        /// </summary>
        public const string COLLAPSE = "collapse.gif";
        /// <summary>
        /// Multidimensional database image
        /// </summary>
        public const string DATABASE_MULTIDIMENSIONAL = "MULTIDIMENSIONAL_DATABASE.png";
        /// <summary>
        /// Tabular database image
        /// </summary>
        public const string DATABASE_TABULAR = "TABULAR_DATABASE.png";
        /// <summary>
        /// Expand image
        /// </summary>
        public const string EXPAND = "expand.gif";
        /// <summary>
        /// False info image
        /// </summary>
        public const string FALSE_INFO = "RED_CROSS.gif";
        /// <summary>
        /// Field image
        /// </summary>
        public const string FIELD = "FIELD_NEW.gif";
        /// <summary>
        /// Field foreign key image
        /// </summary>
        public const string FIELD_FK = "FILTER_FK.gif";
        /// <summary>
        /// Field ID image
        /// </summary>
        public const string FIELD_ID = "FILTER_Identity.gif";
        /// <summary>
        /// Field primary image
        /// </summary>
        public const string FIELD_PK = "FIELD_NEW_PRIMARY.gif";
        /// <summary>
        /// File image
        /// </summary>
        public const string FILE = "FILE.gif";
        /// <summary>
        /// File group image
        /// </summary>
        public const string FILE_GROUP = "filegroup.gif";
        /// <summary>
        /// Filter check image
        /// </summary>
        public const string FILTER_CHECK = "FILTER_Check.gif";
        /// <summary>
        /// Filter colum image
        /// </summary>
        public const string FILTER_COLUMN = "FILTER_column.gif";
        /// <summary>
        /// Filter index image
        /// </summary>
        public const string FILTER_INDEX = "FILTER_index.gif";
        /// <summary>
        /// Filter permision image
        /// </summary>
        public const string FILTER_PERMISSION = "FILTER_PERMISSION.gif";
        /// <summary>
        /// Input output parameter image
        /// </summary>
        public const string INPUT_OUTPUT_PARAMETER = "INPUT_OUTPUT_PARAM.gif";
        /// <summary>
        /// Input parameter image
        /// </summary>
        public const string INPUT_PARAMETER = "INPUT_PARAM.gif";
        /// <summary>
        /// Is new object image
        /// </summary>
        public const string IS_NEW_OBJECT = "IS_NEW.gif";
        /// <summary>
        /// Object alert image
        /// </summary>
        public const string OBJ_ALERT = "Alert.gif";
        /// <summary>
        /// Object assembly image
        /// </summary>
        public const string OBJ_ASSEMBLY = "Assembly.gif";
        /// <summary>
        /// Object asymmetric image
        /// </summary>
        public const string OBJ_ASYMMETRIC = "ASYMMETRIC.gif";
        /// <summary>
        /// Object backup device image
        /// </summary>
        public const string OBJ_BACKUP_DEVICE = "BackupDevice.gif";
        /// <summary>
        /// Object certificate image
        /// </summary>
        public const string OBJ_CERTIFICATE = "CERTIFICATE.gif";
        /// <summary>
        /// Object contract image
        /// </summary>
        public const string OBJ_CONTRACT = "Contract.gif";
        /// <summary>
        /// Object credential image
        /// </summary>
        public const string OBJ_CREDENTIAL = "CREDENTIAL.gif";
        /// <summary>
        /// Object data type image
        /// </summary>
        public const string OBJ_DATA_TYPE = "DATATYPE.gif";
        /// <summary>
        /// Object database image
        /// </summary>
        public const string OBJ_DATABASE = "DATABASE.gif";
        /// <summary>
        /// Object database trigger image
        /// </summary>
        public const string OBJ_DDL_TRIGGER = "DDLTRIGGER.gif";
        /// <summary>
        /// Object default image
        /// </summary>
        public const string OBJ_DEFAULT = "DEFAULT.gif";
        /// <summary>
        /// Object event notification image
        /// </summary>
        public const string OBJ_EVENT_NOTIFICATION = "EventNotification.gif";
        /// <summary>
        /// Object exntedned property image
        /// </summary>
        public const string OBJ_EXTENDED_PROPERTY = "EXTENDED_PROPERTY.gif";
        /// <summary>
        /// Object full text catalog image
        /// </summary>
        public const string OBJ_FULL_TEXT_CATALOG = "FullTextCatalog.gif";
        /// <summary>
        /// Object full text stop list image
        /// </summary>
        public const string OBJ_FULL_TEXT_STOP_LIST = "FullTextStopList.gif";
        /// <summary>
        /// Object function image
        /// </summary>
        public const string OBJ_FUNCTION = "FUNCTION.gif";
        /// <summary>
        /// Object job image
        /// </summary>
        public const string OBJ_JOB = "JOB.gif";
        /// <summary>
        /// Object job step image
        /// </summary>
        public const string OBJ_JOB_STEP = "JobStep.gif";
        /// <summary>
        /// Object linked server image
        /// </summary>
        public const string OBJ_LINKED_SERVER = "LinkedServer.gif";
        /// <summary>
        /// Object login image
        /// </summary>
        public const string OBJ_LOGIN = "LOGIN.gif";
        /// <summary>
        /// Object message type image
        /// </summary>
        public const string OBJ_MESSAGE_TYPE = "MessageType.gif";
        /// <summary>
        /// Object operator image
        /// </summary>
        public const string OBJ_OPERATOR = "Operator.gif";
        /// <summary>
        /// Object package image
        /// </summary>
        public const string OBJ_PACKAGE = "PACKAGE.gif";
        /// <summary>
        /// Object packaages image
        /// </summary>
        public const string OBJ_PACKAGES = "PACKAGES.gif";
        /// <summary>
        /// Object partition function image
        /// </summary>
        public const string OBJ_PARTITION_FUNCTION = "PartitionFunction.gif";
        /// <summary>
        /// Object partition scheme image
        /// </summary>
        public const string OBJ_PARTITION_SCHEME = "PartitionScheme.gif";
        /// <summary>
        /// Object proc image
        /// </summary>
        public const string OBJ_PROC = "PROC_NEW.gif";
        /// <summary>
        /// Object queue image
        /// </summary>
        public const string OBJ_QUEUE = "Queue.gif";
        /// <summary>
        /// Object remote service binding image
        /// </summary>
        public const string OBJ_REMOTE_SERVICE_BINDING = "RemoteServiceBinding.gif";
        /// <summary>
        /// Object role image
        /// </summary>
        public const string OBJ_ROLE = "ROLE.gif";
        /// <summary>
        /// Object route image
        /// </summary>
        public const string OBJ_ROUTE = "Route.gif";
        /// <summary>
        /// Object rule image
        /// </summary>
        public const string OBJ_RULE = "RULE.gif";
        /// <summary>
        /// Object schedule image
        /// </summary>
        public const string OBJ_SCHEDULE = "Schedule.gif";
        /// <summary>
        /// Object schema image
        /// </summary>
        public const string OBJ_SCHEMA = "Schema.gif";
        /// <summary>
        /// Object seatch property list image
        /// </summary>
        public const string OBJ_SEARCH_PROPERTY_LIST = "Search_Property_List.gif";
        /// <summary>
        /// Object sequence image
        /// </summary>
        public const string OBJ_SEQUENCE = "Sequence.gif";
        /// <summary>
        /// Object server image
        /// </summary>
        public const string OBJ_SERVER = "SERVER.gif";
        /// <summary>
        /// Object server role image
        /// </summary>
        public const string OBJ_SERVER_ROLE = "ServerRole.gif";
        /// <summary>
        /// Object service image
        /// </summary>
        public const string OBJ_SERVICE = "Service.gif";
        /// <summary>
        /// Object sql server package image
        /// </summary>
        public const string OBJ_SQL_STORAGE = "SQL_SERVER_PACKAGES.gif";
        /// <summary>
        /// Object ssis image
        /// </summary>
        public const string OBJ_SSIS = "SSIS.gif";
        /// <summary>
        /// Object statistics image
        /// </summary>
        public const string OBJ_STATISTICS = "STATISTICS.gif";
        /// <summary>
        /// Object symmetric image
        /// </summary>
        public const string OBJ_SYMMETRIC = "SYMMETRIC.gif";
        /// <summary>
        /// Object synonym image
        /// </summary>
        public const string OBJ_SYNONYM = "Synonym.gif";
        /// <summary>
        /// Object system database image
        /// </summary>
        public const string OBJ_SYS_DATABASE = "DATABASE_SYSTEM.png";
        /// <summary>
        /// Object table image
        /// </summary>
        public const string OBJ_TABLE = "TABLE.gif";
        /// <summary>
        /// Object trigger image
        /// </summary>
        public const string OBJ_TRIGGER = "TRIGGER.gif";
        /// <summary>
        /// Object unknown image
        /// </summary>
        public const string OBJ_UNKNOWN = "Unknown.gif";
        /// <summary>
        /// Object user image
        /// </summary>
        public const string OBJ_USER = "USER.gif";
        /// <summary>
        /// Object view image
        /// </summary>
        public const string OBJ_VIEW = "VIEW.gif";
        /// <summary>
        /// Object XML schema collection image
        /// </summary>
        public const string OBJ_XML_SCHEMA_COLLECTION = "XmlSchemaCollection.gif";
        /// <summary>
        /// Replication publication image
        /// </summary>
        public const string REPLICATION_PUBLICATION = "replication_publication.gif";
        /// <summary>
        /// Replication subscription image
        /// </summary>
        public const string REPLICATION_SUBSCRIPTION = "replication_subscription.gif";
        /// <summary>
        /// Multidimensional server image
        /// </summary>
        public const string SERVER_MULTIDIMENSIONAL = "MULTIDIMENSIONAL_SERVER.png";
        /// <summary>
        /// Tabular server image
        /// </summary>
        public const string SERVER_TABULAR = "TABULAR_SERVER.png";
        /// <summary>
        /// Tableau server image
        /// </summary>
        public const string TABLEAU_SERVER = "TABLEAU_SERVER.png";
        /// <summary>
        /// Tableau site image
        /// </summary>
        public const string TABLEAU_SITE = "TABLEAU_SITE.png";
        /// <summary>
        /// Tree leaf image
        /// </summary>
        public const string TREE_LEAF = "tree_leaf.gif";
        /// <summary>
        /// Tree minus image
        /// </summary>
        public const string TREE_MINUS = "tree_minus.gif";
        /// <summary>
        /// Tree plus image
        /// </summary>
        public const string TREE_PLUS = "tree_plus.gif";
        /// <summary>
        /// Trigger delete image
        /// </summary>
        public const string TRIGGER_DELETE = "AUDIT_trigger_delete.gif";
        /// <summary>
        /// Trigger insert image
        /// </summary>
        public const string TRIGGER_INSERT = "AUDIT_trigger_insert.gif";
        /// <summary>
        /// Trigger update image
        /// </summary>
        public const string TRIGGER_UPDATE = "AUDIT_trigger_update.gif";
    }

    /// <summary>
    /// Image file names with size 32x32
    /// </summary>
    public abstract class ImageFiles32x32
    {
        /// <summary>
        /// Object packages 
        /// </summary>
        public const string OBJ_PACKAGES = "PACKAGES.png";
        /// <summary>
        /// Object server image
        /// </summary>
        public const string OBJ_SERVER = "SERVER.png";
        /// <summary>
        /// Object sql server package image
        /// </summary>
        public const string OBJ_SQL_STORAGE = "SQL_SERVER_PACKAGES.png";
        /// <summary>
        /// Object ssis image
        /// </summary>
        public const string OBJ_SSIS = "SSIS.png";
    }

}
