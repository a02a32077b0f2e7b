/*
 * Shared UI helper, reached through a lazily created Instance. It turns object class names into
 * readable labels and builds DevExpress image collections for object classes, history actions and
 * warning priorities. While building each collection it records, per enum value, the index of that
 * value's image. A grid can then show images by index, but only after the matching
 * Get...ImageCollection method has run; until then the indexer dictionaries are empty. Rebuilding
 * adds images in the same enum order, and indexes already recorded are not overwritten. It also
 * makes 16x16 icons and single-line tooltips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlUI.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
// ReSharper disable RedundantBaseQualifier

namespace SelsaRen.SourceControlUI
{
    /// <summary>
    /// Holds the image index dictionaries as instance state, so lookups must use the same instance
    /// that built the collections, normally Instance.
    /// </summary>
    class UIHelper
    {
        #region Fields

        /// <summary>
        /// Created on first access to Instance and reused afterwards.
        /// </summary>
        private static UIHelper s_instance;
        /// <summary>
        /// Maps each object class to its image position in the collection returned by
        /// GetTypeImageCollection.
        /// </summary>
        internal readonly Dictionary<SqlObjClass, int> ImageTypesCollectionIndexer = new Dictionary<SqlObjClass, int>();
        internal readonly Dictionary<HistoryActions, int> ImageActionCollectionIndexer = new Dictionary<HistoryActions, int>();
        internal readonly Dictionary<Diff.Engine.Comments.WarningPriority, int> ImageWarningsCollectionIndexer = new Dictionary<Diff.Engine.Comments.WarningPriority, int>();

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access with no locking.
        /// </summary>
        public static UIHelper Instance => s_instance ?? (s_instance = new UIHelper());

        #endregion

        #region Methods

        /// <summary>
        /// Splits camel case type name into words and gives it a readable form
        /// </summary>
        /// <param name="typeText"></param>
        /// <returns></returns>
        internal string FormatTypeName(string typeText)
        {
            // Inserts a space wherever a lowercase letter meets an uppercase one, then lowercases.
            // "AppRole" becomes "app role" and then "Application role". "DDLTrigger" has no
            // lowercase-uppercase pair, so it becomes "ddltrigger" and then "DDL trigger". A null
            // argument makes Regex.Replace throw.
            string formated = Regex.Replace(typeText, "([a-z])([A-Z])", "$1 $2").ToLower();
            switch (formated)
            {
                case "app role":
                    return "Application role";
                case "ddltrigger":
                    return "DDL trigger";
                case "xml schema collection":
                    return "XML schema collection";
                case "fulltext catalog":
                    return "Fulltext catalog";
                case "fulltext stop list":
                    return "Fulltext stoplist";
                case "all":
                    return "Custom script";
                default:
                    // Other names only get their first letter capitalized: "ExternalDataSource"
                    // becomes "External data source".
                    return Regex.Replace(formated, @"^[a-z]", m => m.Value.ToUpper());
            }
        }

        /// <summary>
        /// Gets image collection for sql object classes 
        /// </summary>
        /// <returns></returns>
        internal ImageCollection GetTypeImageCollection()
        {
            // Any exception is logged and null is returned, so callers must handle a missing
            // collection. Indexes added before the failure stay in the dictionary.
            try
            {
                ImageCollection imageCollection = new ImageCollection();
                foreach (SqlObjClass item in Enum.GetValues(typeof(SqlObjClass)))
                {
                    imageCollection.AddImage(this.GetTypeImage(item));
                    if (!ImageTypesCollectionIndexer.ContainsKey(item))
                    {
                        // The image was just appended, so its index is Count - 1. An enum value
                        // already present keeps its first recorded index.
                        ImageTypesCollectionIndexer.Add(item, imageCollection.Images.Count - 1);
                    }
                }
                return imageCollection;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in GetTypeImageCollection: ", ex);
            }
            return null;
        }

        internal ImageCollection GetWarningImageCollection()
        {
            try
            {
                ImageCollection imageCollection = new ImageCollection();
                foreach (Diff.Engine.Comments.WarningPriority item in Enum.GetValues(typeof(Diff.Engine.Comments.WarningPriority)))
                {
                    // Builds the warning collection the same way, with one image per priority in
                    // enum order.
                    imageCollection.AddImage(GetWarningImage(item));
                    if (!ImageWarningsCollectionIndexer.ContainsKey(item))
                    {
                        ImageWarningsCollectionIndexer.Add(item, imageCollection.Images.Count - 1);
                    }
                }
                return imageCollection;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in GetTypeImageCollection: ", ex);
            }
            return null;
        }

        internal System.Drawing.Image GetWarningImage(Diff.Engine.Comments.WarningPriority warningPriority)
        {
            switch (warningPriority)
            {
                // High and Medium share the yellow severity image. Low uses the information image,
                // and any other value gives null.
                case Diff.Engine.Comments.WarningPriority.High:
                case Diff.Engine.Comments.WarningPriority.Medium:
                    return Resource.SEVERITY_YELLOW;
                case Diff.Engine.Comments.WarningPriority.Low:
                    return Resource.INFORMATION;
            }
            return null;
        }

        /// <summary>
        /// Gets image collection for history row
        /// </summary>
        /// <returns></returns>
        internal ImageCollection GetActionImageCollection()
        {
            try
            {
                ImageCollection imageCollection = new ImageCollection();
                // Builds the history action collection the same way, recording indexes in
                // ImageActionCollectionIndexer.
                foreach (HistoryActions item in Enum.GetValues(typeof(HistoryActions)))
                {
                    imageCollection.AddImage(Instance.GetActionImage(item));
                    if (!ImageActionCollectionIndexer.ContainsKey(item))
                    {
                        ImageActionCollectionIndexer.Add(item, imageCollection.Images.Count - 1);
                    }
                }
                return imageCollection;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in GetActionImageCollection: ", ex);
            }
            return null;
        }

        #region Formatting

        /// <summary>
        /// Gets 16x16 icon for the object type
        /// </summary>
        /// <param name="type"><seealso cref="SqlObjClass"/></param>
        /// <returns></returns>
        internal System.Drawing.Icon GetIcon(SqlObjClass type)
        {
            // The class image is scaled to 16x16 and turned into an icon through a GDI icon
            // handle.
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(GetTypeImageIndex(type), new System.Drawing.Size(16, 16));
            return System.Drawing.Icon.FromHandle(bitmap.GetHicon());
        }

        /// <summary>
        /// Get image for item from resources
        /// </summary>
        /// <param name="type"><seealso cref="SqlObjClass"/></param>
        /// <returns></returns>
        internal System.Drawing.Image GetTypeImage(SqlObjClass type)
        {
            // Despite its name, GetTypeImageIndex returns the image itself, not an index.
            return GetTypeImageIndex(type);
        }

        /// <summary>
        /// Gets image for the object type
        /// </summary>
        /// <param name="type"><seealso cref="SqlObjClass"/></param>
        /// <returns></returns>
        private System.Drawing.Image GetTypeImageIndex(SqlObjClass type)
        {
            // Unknown, All and any class without a case share the Undefined image.
            switch (type)
            {
                case SqlObjClass.Unknown: return ResourceHelper.Undefined;
                case SqlObjClass.Table: return ResourceHelper.Table;
                case SqlObjClass.Procedure: return ResourceHelper.Procedure;
                case SqlObjClass.Function: return ResourceHelper.Function;
                case SqlObjClass.Trigger: return ResourceHelper.Trigger;
                case SqlObjClass.View: return ResourceHelper.View;
                case SqlObjClass.Schema: return ResourceHelper.Schema;
                case SqlObjClass.Alert: return ResourceHelper.Alert;
                case SqlObjClass.AppRole: return ResourceHelper.AppRole;
                case SqlObjClass.Assembly: return ResourceHelper.Assemblies;
                case SqlObjClass.AsymmetricKey: return ResourceHelper.AsymmetricKey;
                case SqlObjClass.BackupDevice: return ResourceHelper.BackupDevice;
                case SqlObjClass.Certificate: return ResourceHelper.Certificate;
                case SqlObjClass.Contract: return ResourceHelper.Contract;
                case SqlObjClass.Credential: return ResourceHelper.Credential;
                case SqlObjClass.DataType: return ResourceHelper.DataType;
                case SqlObjClass.DDLTrigger: return ResourceHelper.DdlTrigger;
                case SqlObjClass.Default: return ResourceHelper.DefaultObject;
                case SqlObjClass.EventNotification: return ResourceHelper.EventNotify;
                case SqlObjClass.ExternalDataSource: return ResourceHelper.ExternalDataSource;
                case SqlObjClass.ExternalFileFormat: return ResourceHelper.ExternalFileFormat;
                case SqlObjClass.FileGroup: return ResourceHelper.FileGroup;
                case SqlObjClass.FulltextCatalog: return ResourceHelper.FullTextCatalog;
                case SqlObjClass.FulltextStopList: return ResourceHelper.FullTextStopList;
                case SqlObjClass.Job: return ResourceHelper.Job;
                case SqlObjClass.JobHistory: return ResourceHelper.JobHistory;
                case SqlObjClass.LinkedServer: return ResourceHelper.LinkedServer;
                case SqlObjClass.Login: return ResourceHelper.Login;
                case SqlObjClass.MessageType: return ResourceHelper.MessageType;
                case SqlObjClass.Operator: return ResourceHelper.Operator;
                case SqlObjClass.PartitionFunction: return ResourceHelper.PartitionFunction;
                case SqlObjClass.PartitionScheme: return ResourceHelper.PartitionSchema;
                case SqlObjClass.Queue: return ResourceHelper.Queue;
                case SqlObjClass.RemoteServiceBinding: return ResourceHelper.RemoteServiceBinding;
                case SqlObjClass.Role: return ResourceHelper.Role;
                case SqlObjClass.Route: return ResourceHelper.Route;
                case SqlObjClass.Rule: return ResourceHelper.Rule;
                case SqlObjClass.SearchPropertyList: return ResourceHelper.SearchPropertyList;
                case SqlObjClass.Sequence: return ResourceHelper.Sequance;
                case SqlObjClass.ServerRole: return ResourceHelper.ServerRole;
                case SqlObjClass.Service: return ResourceHelper.Service;
                case SqlObjClass.SymmetricKey: return ResourceHelper.SymmetricKey;
                case SqlObjClass.Synonym: return ResourceHelper.Synonym;
                case SqlObjClass.User: return ResourceHelper.User;
                case SqlObjClass.XmlSchemaCollection: return ResourceHelper.XmlSchemaCollection;
                case SqlObjClass.StaticData: return ResourceHelper.StaticData;
                case SqlObjClass.All: return ResourceHelper.Undefined;
                default: return ResourceHelper.Undefined;
            }
        }

        /// <summary>
        /// Get image for change type
        /// </summary>
        /// <param name="action"><seealso cref="HistoryActions"/></param>
        /// <returns></returns> 
        internal System.Drawing.Image GetActionImage(HistoryActions action)
        {
            return GetActionImageIndex(action);
        }

        /// <summary>
        /// Get image from resources for change type
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private System.Drawing.Image GetActionImageIndex(HistoryActions action)
        {
            // Add, Delete and Modify have their own images. Every other action gets the Undefined
            // image.
            switch (action)
            {
                case HistoryActions.Add: return ResourceHelper.AddSmall;
                case HistoryActions.Delete: return ResourceHelper.DeleteSmall;
                case HistoryActions.Modify: return ResourceHelper.Modify;
                default: return ResourceHelper.Undefined;
            }
        }
        #endregion

        #region Super Tip

        /// <summary>
        /// Builds a tooltip holding one text item. The caller still has to assign it to a control.
        /// </summary>
        internal SuperToolTip SetSuperTip(string text)
        {
            SuperToolTip superToolTip = new SuperToolTip();
            ToolTipItem toolTipItem = new ToolTipItem { Text = text };

            superToolTip.Items.Add(toolTipItem);

            return superToolTip;
        }
        #endregion
        #endregion
    }
}
