/*
 * Lists the image kinds used in generated documentation, from object kinds such as Table, Job or
 * Login to checkbox states and cross-column grant or deny marks. Members carry no explicit values,
 * so each takes its position from zero in declaration order.
 */
using System.Collections.Generic;
using System.IO;
using Aspose.Words;

namespace SelsaRen.Common.Documenter.Helpers
{
    /// <summary>
    /// Represents the image types used in documentation
    /// </summary>
    internal enum ImageType
    {
        /// <summary>
        /// None is 0, so it is also the default of an unset ImageType field.
        /// </summary>
        None,
        Alert,
        Assembly,
        Asymmetric,
        AuditTriggerDelete,
        AuditTriggerInsert,
        AuditTriggerUpdate,
        BackupDevice,
        Certificate,
        CheckboxChecked,
        CheckboxDenied,
        CheckboxUnchecked,
        Contract,
        Credential,
        /// <summary>
        /// The five CrossColumn members are plain Grant and Deny, plus Empty forms of Grant, Deny
        /// and GrantDeny.
        /// </summary>
        CrossColumnDeny,
        CrossColumnEmptyDeny,
        CrossColumnEmptyGrantDeny,
        CrossColumnEmptyGrant,
        CrossColumnGrant,
        Database,
        Datatype,
        DdlTrigger,
        DefaultImage,
        EventNotification,
        ExtendedProperty,
        FieldNew,
        FieldNewPrimary,
        File,
        Filegroup,
        FilterCheck,
        FilterColumn,
        FilterFk,
        FilterIdentity,
        FilterIndex,
        FilterPermission,
        FulltextCatalog,
        FulltextStopList,
        Function,
        InputOutputParam,
        InputParam,
        IsNew,
        Job,
        JobStep,
        LinkedServer,
        Login,
        MessageType,
        OperatorImage,
        Package,
        Packages,
        PartitionFunction,
        PartitionScheme,
        Procedure,
        Queue,
        RemoteServiceBinding,
        ReplicationPublication,
        ReplicationSubscription,
        Role,
        Route,
        Rule,
        Schedule,
        Schema,
        Server,
        ServerRole,
        Service,
        SqlServerPackages,
        Ssis,
        Statistics,
        Symmetric,
        Synonym,
        Table,
        Trigger,
        Unknown,
        User,
        View,
        XmlSchemaCollection,
        SearchPropertyList,
        /// <summary>
        /// Sequence is the last member, with value 76; inserting a member anywhere above it shifts
        /// the value of every member that follows.
        /// </summary>
        Sequence
    }
}
