/*
 * Maps each ImageType to a GIF file under one folder and loads those images on demand. The
 * constructor fills a type-to-name map, then rewrites every name except Unknown's into a full
 * path. GetImage reads that map, loads the file the first time a type is asked for, and keeps the
 * loaded Image in a second map. As long as loading succeeds, each type is read from disk at most
 * once per manager.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Helpers
{
    internal class ImageManager
    {
        /// <summary>
        /// Maps each type to its file. While the constructor runs these are bare base names; once
        /// it finishes they are full "&lt;folder&gt;\&lt;name&gt;.gif" paths, except Unknown, which
        /// keeps its bare name.
        /// </summary>
        private readonly SortedDictionary<ImageType, string> filenames = new SortedDictionary<ImageType, string>();
        /// <summary>
        /// Cache of images already loaded. An entry is added only after Image.FromFile succeeds, so
        /// a type absent here has not been loaded yet.
        /// </summary>
        private readonly SortedDictionary<ImageType, Image> images = new SortedDictionary<ImageType, Image>();

        /// <summary>
        /// imagesPath is joined to each name with a backslash, so a trailing backslash in it would
        /// be doubled. Every ImageType value other than Unknown needs an entry below, or the loop
        /// that follows throws KeyNotFoundException.
        /// </summary>
        internal ImageManager(string imagesPath)
        {
            // Add throws ArgumentException if a type is listed twice, so each type can appear only
            // once here.
            filenames.Add(ImageType.Alert, "alert");
            filenames.Add(ImageType.Assembly, "assembly");
            filenames.Add(ImageType.Asymmetric, "Asymmetric");
            filenames.Add(ImageType.AuditTriggerDelete, "AUDIT_trigger_delete");
            filenames.Add(ImageType.AuditTriggerInsert, "AUDIT_trigger_insert");
            filenames.Add(ImageType.AuditTriggerUpdate, "AUDIT_trigger_update");
            filenames.Add(ImageType.BackupDevice, "BackupDevice");
            filenames.Add(ImageType.Certificate, "Certificate");
            filenames.Add(ImageType.CheckboxChecked, "CHECKBOX_CHECKED_NEW");
            filenames.Add(ImageType.CheckboxDenied, "CHECKBOX_DENIED");
            filenames.Add(ImageType.CheckboxUnchecked, "CHECKBOX_UNCHECKED_NEW");
            filenames.Add(ImageType.Contract, "Contract");
            filenames.Add(ImageType.Credential, "Credential");
            filenames.Add(ImageType.CrossColumnDeny, "cross-column-deny");
            filenames.Add(ImageType.CrossColumnEmptyDeny, "cross-column-empty-deny");
            filenames.Add(ImageType.CrossColumnEmptyGrantDeny, "cross-column-empty-grant-deny");
            filenames.Add(ImageType.CrossColumnEmptyGrant, "cross-column-empty-grant");
            filenames.Add(ImageType.CrossColumnGrant, "cross-column-grant");
            filenames.Add(ImageType.Database, "DATABASE");
            filenames.Add(ImageType.Datatype, "DATATYPE");
            filenames.Add(ImageType.DdlTrigger, "DDLTrigger");
            filenames.Add(ImageType.DefaultImage, "DEFAULT");
            filenames.Add(ImageType.EventNotification, "EventNotification");
            filenames.Add(ImageType.ExtendedProperty, "EXTENDED_PROPERTY");
            filenames.Add(ImageType.FieldNew, "FIELD_NEW");
            filenames.Add(ImageType.FieldNewPrimary, "FIELD_NEW_PRIMARY");
            filenames.Add(ImageType.File, "File");
            filenames.Add(ImageType.Filegroup, "Filegroup");
            filenames.Add(ImageType.FilterCheck, "FILTER_Check");
            filenames.Add(ImageType.FilterColumn, "FILTER_column");
            filenames.Add(ImageType.FilterFk, "FILTER_FK");
            filenames.Add(ImageType.FilterIdentity, "FILTER_Identity");
            filenames.Add(ImageType.FilterIndex, "FILTER_index");
            filenames.Add(ImageType.FilterPermission, "FILTER_PERMISSION");
            filenames.Add(ImageType.FulltextCatalog, "FulltextCatalog");
            filenames.Add(ImageType.FulltextStopList, "FullTextStopList");
            filenames.Add(ImageType.Function, "FUNCTION");
            filenames.Add(ImageType.InputOutputParam, "INPUT_OUTPUT_PARAM");
            filenames.Add(ImageType.InputParam, "INPUT_PARAM");
            filenames.Add(ImageType.IsNew, "IS_NEW");
            filenames.Add(ImageType.Job, "JOB");
            filenames.Add(ImageType.JobStep, "JobStep");
            filenames.Add(ImageType.LinkedServer, "LinkedServer");
            filenames.Add(ImageType.Login, "Login");
            filenames.Add(ImageType.MessageType, "MessageType");
            filenames.Add(ImageType.OperatorImage, "Operator");
            filenames.Add(ImageType.Package, "Package");
            filenames.Add(ImageType.Packages, "Packages");
            filenames.Add(ImageType.PartitionFunction, "PartitionFunction");
            filenames.Add(ImageType.PartitionScheme, "PartitionScheme");
            filenames.Add(ImageType.Procedure, "PROC_NEW");
            filenames.Add(ImageType.Queue, "Queue");
            filenames.Add(ImageType.RemoteServiceBinding, "RemoteServiceBinding");
            filenames.Add(ImageType.ReplicationPublication, "replication_publication");
            filenames.Add(ImageType.ReplicationSubscription, "replication_subscription");
            filenames.Add(ImageType.Role, "ROLE");
            filenames.Add(ImageType.Route, "Route");
            filenames.Add(ImageType.Rule, "Rule");
            filenames.Add(ImageType.Schedule, "Schedule");
            filenames.Add(ImageType.Schema, "Schema");
            filenames.Add(ImageType.Server, "Server");
            filenames.Add(ImageType.ServerRole, "ServerRole");
            filenames.Add(ImageType.Service, "Service");
            filenames.Add(ImageType.SqlServerPackages, "SQL_SERVER_PACKAGES");
            filenames.Add(ImageType.Ssis, "Ssis");
            filenames.Add(ImageType.Statistics, "Statistics");
            filenames.Add(ImageType.Symmetric, "Symmetric");
            filenames.Add(ImageType.Synonym, "Synonym");
            filenames.Add(ImageType.Table, "Table");
            filenames.Add(ImageType.Trigger, "Trigger");
            filenames.Add(ImageType.Unknown, "Unknown");
            filenames.Add(ImageType.User, "User");
            filenames.Add(ImageType.View, "View");
            filenames.Add(ImageType.XmlSchemaCollection, "xmlschemacollection");
            filenames.Add(ImageType.SearchPropertyList, "SearchPropertyList");
            filenames.Add(ImageType.Sequence, "Sequence");

            // The loop enumerates the enum's values rather than the dictionary, so entries can be
            // overwritten in place; changing a SortedDictionary while enumerating it would throw
            // InvalidOperationException.
            foreach (ImageType imageType in System.Enum.GetValues(typeof(ImageType)))
            {
                // Unknown is skipped, so its entry stays the bare name, with no folder and no
                // extension.
                if (imageType != ImageType.Unknown)
                {
                    string filename = filenames[imageType];
                    // For example, with imagesPath "C:\img" the Table entry changes from "Table"
                    // to "C:\img\Table.gif".
                    filenames[imageType] = string.Format(CultureInfo.InvariantCulture, "{0}\\{1}.gif", imagesPath, filename);
                }
            }
        }

        /// <summary>
        /// Returns the cached Image for the type and loads it from its path on first use. Every
        /// later call for the same type returns the same Image instance, so all callers share it.
        /// </summary>
        internal Image GetImage(ImageType imageType)
        {
            // On a miss TryGetValue sets image to null, and that null triggers the load below; the
            // method's bool result is not needed.
            images.TryGetValue(imageType, out var image);

            if (image == null)
            {
                // If the file is missing or not a valid image, Image.FromFile throws before
                // anything is cached, so a later call for that type tries the load again.
                image = Image.FromFile(filenames[imageType]);
                images.Add(imageType, image);
            }

            return image;
        }
    }
}
