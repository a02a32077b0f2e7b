/*
 * Gathers static lookups. It maps scripting object classes to documenter object types, turns job
 * notification settings and SQL statement source codes into readable text, and splits an
 * owner-qualified name at its first dot. Two enums name the parts that can be loaded and the scope
 * of an object selection. The class holds no fields, so its methods share no state and can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Internal
{
    /// <summary>
    /// Static, so it has no instances, and every member is reached through the class name.
    /// </summary>
    internal static class SqlObjectUtil
    {
        /// <summary>
        /// Parts of data which will be loaded
        /// </summary>
        public enum PartForLoad
        {
            /// <summary>
            /// Database
            /// </summary>
            Databases,
            /// <summary>
            /// DbInfo
            /// </summary>
            DbInfo,
            /// <summary>
            /// Database selection list.
            /// </summary>
            DbSelection,
            /// <summary>
            /// Database user.
            /// </summary>
            User,
            /// <summary>
            /// Database role.
            /// </summary>
            Role,
            /// <summary>
            /// Database rule.
            /// </summary>
            Rule,
            /// <summary>
            /// Database default.
            /// </summary>
            Default,
            /// <summary>
            /// Database datatype.
            /// </summary>
            Datatype,
            /// <summary>
            /// Database table.
            /// </summary>
            Table,
            /// <summary>
            /// Database view.
            /// </summary>
            View,
            /// <summary>
            /// Database trigger.
            /// </summary>
            Trigger,
            /// <summary>
            /// Database stored procedure.
            /// </summary>
            Procedure,
            /// <summary>
            /// Database userdefined function.
            /// </summary>
            Function,
            /// <summary>
            /// Database assembly.
            /// </summary>
            Assembly,
            /// <summary>
            /// Database contract.
            /// </summary>
            Contract,
            /// <summary>
            /// Database DDL trigger.
            /// </summary>
            DDLTrigger,
            /// <summary>
            /// EventNotification.
            /// </summary>
            EventNotification,
            /// <summary>
            /// Database FullTextCatalog.
            /// </summary>
            FullTextCatalog,
            /// <summary>
            /// Login (database principal).
            /// </summary>
            Login,
            /// <summary>
            /// Database message type.
            /// </summary>
            MessageType,
            /// <summary>
            /// Main object types selection list.
            /// </summary>
            ObjectTypes,
            /// <summary>
            /// Database object types selection list.
            /// </summary>
            ServerObjectTypes,
            /// <summary>
            /// Database partition function.
            /// </summary>
            PartitionFunction,
            /// <summary>
            /// Database partition scheme.
            /// </summary>
            PartitionScheme,
            /// <summary>
            /// Database queue.
            /// </summary>
            Queue,
            /// <summary>
            /// Remote service binding.
            /// </summary>
            RemoteServiceBinding,
            /// <summary>
            /// Database route.
            /// </summary>
            Route,
            /// <summary>
            /// Database schema.
            /// </summary>
            Schema,
            /// <summary>
            /// Server options.
            /// </summary>
            ServerOptions,
            /// <summary>
            /// Database service.
            /// </summary>
            Service,
            /// <summary>
            /// Database synonym.
            /// </summary>
            Synonym,
            /// <summary>
            /// AsymmetricKey.
            /// </summary>
            AsymmetricKey,
            /// <summary>
            /// SymmetricKey.
            /// </summary>
            SymmetricKey,
            /// <summary>
            /// Certificate.
            /// </summary>
            Certificate,
            /// <summary>
            /// Tag files.
            /// </summary>
            TagFiles,
            /// <summary>
            /// Database XML schema collection.
            /// </summary>
            XmlSchemaCollection,
            /// <summary>
            /// Selection of the db objects.
            /// </summary>
            ObjectSelection,
            /// <summary>
            /// Documentation general options.
            /// </summary>
            Options,
            /// <summary>
            /// Output naming options.
            /// </summary>
            OutputNaming,
            /// <summary>
            /// Custom text options.
            /// </summary>
            CustomText,
            /// <summary>
            /// Extended proeprties options.
            /// </summary>
            ExtendedProperties,
            /// <summary>
            /// Optional items options.
            /// </summary>
            OptionalItems,
            /// <summary>
            /// Style options.
            /// </summary>
            Style,
            /// <summary>
            /// Graphical dependencies options.
            /// </summary>
            GraphicalDependencies,
            /// <summary>
            /// Perfomanse-intensive options.
            /// </summary>
            PerfomanseIntensive,
            /// <summary>
            /// SSIS Packages
            /// </summary>
            Ssis,
            /// <summary>
            /// Everything.
            /// </summary>
            All,
        }

        /// <summary>
        /// The first member, All, has value 0, so a default or unassigned field of this type means
        /// All.
        /// </summary>
        public enum LoadingPartSelectionObject
        {
            All,
            ObjectTypes,
            Object,
        }

        /// <summary>
        /// Translates a scripting class to an object type with a plain switch. The mapping is
        /// many-to-one, and any class without a case, such as Login, falls to ObjectType.Unknown,
        /// so callers cannot expect a distinct type for every input.
        /// </summary>
        public static ObjectType GetObjectTypeByScriptingClass(SqlObjClass type)
        {
            switch (type)
            {
                // Each case label is distinct, so reordering the cases changes no result.
                case SqlObjClass.AsymmetricKey:
                    return ObjectType.AsymmetricKey;
                case SqlObjClass.Assembly:
                    return ObjectType.Assembly;
                case SqlObjClass.Certificate:
                    return ObjectType.Certificate;
                case SqlObjClass.Contract:
                    return ObjectType.Contract;
                case SqlObjClass.Credential:
                    return ObjectType.Credential;
                // Casing differs between the two enums here (DataType becomes Datatype), as it
                // does for FulltextCatalog and XmlSchemaCollection, so a conversion by enum name
                // would not match these pairs.
                case SqlObjClass.DataType:
                    return ObjectType.Datatype;
                case SqlObjClass.DDLTrigger:
                    return ObjectType.DDLTrigger;
                case SqlObjClass.EventNotification:
                    return ObjectType.EventNotification;
                case SqlObjClass.FulltextCatalog:
                    return ObjectType.FullTextCatalog;
                case SqlObjClass.FulltextStopList:
                    return ObjectType.FullTextStopList;
                case SqlObjClass.Function:
                    return ObjectType.Function;
                case SqlObjClass.MessageType:
                    return ObjectType.MessageType;
                case SqlObjClass.PartitionFunction:
                    return ObjectType.PartitionFunction;
                case SqlObjClass.PartitionScheme:
                    return ObjectType.PartitionScheme;
                case SqlObjClass.Procedure:
                    return ObjectType.Procedure;
                case SqlObjClass.Default:
                    return ObjectType.Default;
                case SqlObjClass.Queue:
                    return ObjectType.Queue;
                case SqlObjClass.RemoteServiceBinding:
                    return ObjectType.RemoteServiceBinding;
                // Role and AppRole both become ObjectType.Role, so the result cannot tell the two
                // apart.
                case SqlObjClass.Role:
                case SqlObjClass.AppRole:
                    return ObjectType.Role;
                case SqlObjClass.Route:
                    return ObjectType.Route;
                case SqlObjClass.Rule:
                    return ObjectType.Rule;
                case SqlObjClass.Schema:
                    return ObjectType.Schema;
                case SqlObjClass.SearchPropertyList:
                    return ObjectType.SearchPropertyList;
                case SqlObjClass.Sequence:
                    return ObjectType.Sequence;
                case SqlObjClass.Service:
                    return ObjectType.Service;
                case SqlObjClass.Synonym:
                    return ObjectType.Synonym;
                case SqlObjClass.SymmetricKey:
                    return ObjectType.SymmetricKey;
                case SqlObjClass.Table:
                    return ObjectType.Table;
                // Trigger and DDLTrigger keep separate types, unlike Role and AppRole above.
                case SqlObjClass.Trigger:
                    return ObjectType.Trigger;
                case SqlObjClass.User:
                    return ObjectType.User;
                case SqlObjClass.View:
                    return ObjectType.View;
                case SqlObjClass.XmlSchemaCollection:
                    return ObjectType.XMLSchemaCollection;
                // Any class not listed above, including Login, lands here and yields Unknown
                // rather than an exception.
                default:
                    return ObjectType.Unknown;
            }
        }

        #region Jobs

        /// <summary>
        /// Maps a numeric source code to a label: 1 gives "Direct Input", 2 gives "File Connection"
        /// and 3 gives "Variable". Any other key, such as 0 or 4, yields an empty string instead of
        /// failing.
        /// </summary>
        public static string GetSqlStatementSourceType(int key)
        {
            switch (key)
            {
                // Keys are matched exactly with no range check, so negative values also reach the
                // default.
                case 1:
                    return "Direct Input";
                case 2:
                    return "File Connection";
                case 3:
                    return "Variable";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Starts from "Unknown" and overwrites it only for the four recognized values, so an
        /// unexpected LoggingCircumstances value, such as an integer cast outside the enum, still
        /// returns text. The same pattern repeats in each of the job text methods below.
        /// </summary>
        public static string JobDeleteLevelString(LoggingCircumstances type)
        {
            // The initial text is the fallback, and each case replaces it and breaks, so at most
            // one assignment follows per call.
            string str = "Unknown";
            switch (type)
            {
                case LoggingCircumstances.JobCompletes:
                    str = "Delete regardless of success or failure";
                    break;
                case LoggingCircumstances.JobFails:
                    str = "Delete on failed completion";
                    break;
                // Only the delete text labels Never as the default; the other four methods
                // describe Never without that word.
                case LoggingCircumstances.Never:
                    str = "Default. Ignore any completion status. Do not delete";
                    break;
                case LoggingCircumstances.JobSucceeds:
                    str = "Delete on successful completion";
                    break;
            }
            return str;
        }

        /// <summary>
        /// For example, JobFails gives "Send e-mail if the job failed to complete", while a value
        /// outside the four cases keeps "Unknown".
        /// </summary>
        public static string JobEmailLevelString(LoggingCircumstances type)
        {
            string str = "Unknown";
            switch (type)
            {
                case LoggingCircumstances.JobCompletes:
                    str = "Send e-mail regardless of success or failure";
                    break;
                case LoggingCircumstances.JobFails:
                    str = "Send e-mail if the job failed to complete";
                    break;
                case LoggingCircumstances.Never:
                    str = "Ignore any completion status. Do not send e-mail when the job completes";
                    break;
                case LoggingCircumstances.JobSucceeds:
                    str = "Send e-mail if the job completes successfully";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Describes when completion is written to the log, and values outside the four cases keep
        /// the "Unknown" start text.
        /// </summary>
        public static string JobLogEntryString(LoggingCircumstances type)
        {
            string str = "Unknown";
            switch (type)
            {
                case LoggingCircumstances.JobCompletes:
                    str = "Log regardless of success or failure";
                    break;
                case LoggingCircumstances.JobFails:
                    str = "Log failed job completion";
                    break;
                case LoggingCircumstances.Never:
                    str = "Ignore any completion status. Do not log completion";
                    break;
                case LoggingCircumstances.JobSucceeds:
                    str = "Log successful job completion";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Describes when a network message goes to the operator, with the same four-way choice as
        /// the e-mail text.
        /// </summary>
        public static string JobNetSendLevelString(LoggingCircumstances type)
        {
            string str = "Unknown";
            switch (type)
            {
                case LoggingCircumstances.JobCompletes:
                    str = "Send network message to operator regardless of success or failure";
                    break;
                case LoggingCircumstances.JobFails:
                    str = "Send network message to operator when job fails to complete successfully";
                    break;
                case LoggingCircumstances.Never:
                    str = "Ignore any completion status. Do not send network message to operator";
                    break;
                case LoggingCircumstances.JobSucceeds:
                    str = "Send network message to operator on successful completion";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Describes paging of the operator; JobSucceeds, for example, yields "Page operator on
        /// successful completion".
        /// </summary>
        public static string JobPageLevelString(LoggingCircumstances type)
        {
            string str = "Unknown";
            switch (type)
            {
                case LoggingCircumstances.JobCompletes:
                    str = "Page operator regardless of success or failure";
                    break;
                case LoggingCircumstances.JobFails:
                    str = "Page operator when job fails to complete successfully";
                    break;
                case LoggingCircumstances.Never:
                    str = "Ignore any completion status. Do not page operator";
                    break;
                case LoggingCircumstances.JobSucceeds:
                    str = "Page operator on successful completion";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Splits at the first dot only. "sales.orders" gives owner "sales" and name "orders",
        /// "a.b.c" gives owner "a" and name "b.c", and a name without a dot gets owner "dbo". A
        /// null fullName throws from IndexOf.
        /// </summary>
        public static void ParseFullNameSpDepends(string fullName, out string owner, out string name)
        {
            // Ordinal comparison matches the dot by character code, unaffected by culture.
            int dotIndex = fullName.IndexOf(".", StringComparison.Ordinal);
            // No dot means the name is unqualified, so the owner defaults to "dbo" and the whole
            // string is the name. An empty string also takes this branch and yields owner "dbo"
            // with an empty name.
            if (dotIndex == -1)
            {
                owner = "dbo";
                name = fullName;
            }
            else
            {
                // Edge cases: "a." gives owner "a" and an empty name, and ".b" gives an empty
                // owner and name "b".
                owner = fullName.Substring(0, dotIndex);
                // The length is fullName.Length - dotIndex - 1, so for "ab.cd" dotIndex is 2 and
                // the name is the 2 characters from index 3, which is "cd".
                name = fullName.Substring(dotIndex + 1, fullName.Length - dotIndex - 1);
            }
        }
        #endregion
    }
}
