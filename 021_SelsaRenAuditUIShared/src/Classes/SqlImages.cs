/*
 * Keeps one shared DevExpress image collection for SQL object icons. It maps each object type to
 * its image and to its position in the collection, and maps each common UI item kind to a
 * position. The static constructor fills it once: InitSqlImages runs first, so the generic record
 * image takes index 0, and InitCommonImages runs after it. AddImage both adds images and records
 * the mappings, reusing the slot of an Image object added before and keeping the first image given
 * for each type. A lookup that misses logs at debug level and falls back to index 0 or the record
 * resource instead of throwing.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Shared;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Images = DevExpress.Utils.ImageCollection;



namespace SelsaRen.Audit.UI.Shared.Classes
{
    public static class SqlImages
    {
        #region Fields

        /// <summary>
        /// Maps each common UI item kind to its index in s_imageList; InitCommonImages fills it.
        /// </summary>
        static readonly Dictionary<CommonImages, int> s_commonImages = new Dictionary<CommonImages, int>();
        /// <summary>
        /// AddImage fills this dictionary and the next one together, so both hold the same keys.
        /// </summary>
        static readonly Dictionary<SqlObjectType, Image> s_sqlObjectImage = new Dictionary<SqlObjectType, Image>();
        static readonly Dictionary<SqlObjectType, int> s_sqlObjectImageIndex = new Dictionary<SqlObjectType, int>();
        /// <summary>
        /// Each image in this collection is keyed by the string form of its hash code.
        /// </summary>
        static DevExpress.Utils.ImageCollection s_imageList = new DevExpress.Utils.ImageCollection();

        #endregion Fields

        #region Constructors

        static SqlImages()
        {
            // Order matters here: Record is the first image added, so it takes index 0, the value
            // the index lookups return on a miss.
            InitSqlImages();
            InitCommonImages();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Indexes from GetSqlIndex and GetCommonIndex are positions in this collection.
        /// </summary>
        public static DevExpress.Utils.ImageCollection ImageList
        {
            get { return s_imageList; }
        }

        #endregion Properties

        #region Methods

        public static int AddImage(Image image, params SqlObjectType[] objects)
        {
            int imageIndex;

            // The same Image object passed again yields the same key, so its existing index is
            // reused instead of adding a copy.
            if (s_imageList.Images.Keys.Contains(image.GetHashCode().ToString()))
            {
                imageIndex = s_imageList.Images.Keys.IndexOf(image.GetHashCode().ToString());
            }
            else
            {
                s_imageList.Images.Add(image, image.GetHashCode().ToString());
                // A new image is appended at the end, so the second image added gets index 2 - 1 =
                // 1.
                imageIndex = s_imageList.Images.Count - 1;
            }

            foreach (SqlObjectType obj in objects)
            {
                // The first mapping wins: a type that is already mapped keeps its image and index.
                // Repeated types in one call or in later calls are ignored.
                if (!s_sqlObjectImage.ContainsKey(obj))
                {
                    s_sqlObjectImage.Add(obj, image);
                    s_sqlObjectImageIndex.Add(obj, imageIndex);
                }
            }

            // When no object types are given, only the index is returned; InitCommonImages relies
            // on this.
            return imageIndex;
        }

        public static int GetCommonIndex(CommonImages type)
        {
            try
            {
                // A missing key makes the dictionary indexer throw; the catch turns that into a
                // debug log entry and index 0.
                return s_commonImages[type];
            }
            catch (Exception)
            {
                Logger.Debug("Cannot find suitable icon for type: {0}", type);
                return 0;
            }
        }

        public static Image GetSqlImage(SqlObjectType sqlObjType)
        {
            try
            {
                // On a miss this returns the record image from the same resource that
                // InitSqlImages adds first.
                return s_sqlObjectImage[sqlObjType];
            }
            catch (Exception)
            {
                Logger.Debug("Cannot find suitable icon for type: {0}", sqlObjType);
                return Properties.ImageResources.Record;
            }
        }

        public static int GetSqlIndex(SqlObjectType sqlObjType)
        {
            try
            {
                // A missing type logs at debug level and returns index 0, the record image's slot.
                return s_sqlObjectImageIndex[sqlObjType];
            }
            catch (Exception)
            {
                Logger.Debug("Cannot find suitable icon for type: {0}", sqlObjType);
                return 0;
            }
        }

        private static void InitCommonImages()
        {
            // Dictionary.Add throws on a duplicate key, so each common kind may appear only once
            // here. These images are mapped to no object types.
            s_commonImages.Add(CommonImages.Server, AddImage(SelsaRen.Audit.UI.Shared.Properties.Resources.Server_16));
            s_commonImages.Add(CommonImages.Database, AddImage(SelsaRen.Audit.UI.Shared.Properties.Resources.Database_16));
            s_commonImages.Add(CommonImages.DatabaseSystem, AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.DatabaseDisabled));
            s_commonImages.Add(CommonImages.Objects, AddImage(SelsaRen.Audit.UI.Shared.Properties.Resources.Objects_16));
            s_commonImages.Add(CommonImages.Operation, AddImage(SelsaRen.Audit.UI.Shared.Properties.Resources.Operation_16));
            s_commonImages.Add(CommonImages.Operations, AddImage(SelsaRen.Audit.UI.Shared.Properties.Resources.Operations_16));
            s_commonImages.Add(CommonImages.Window, AddImage(SelsaRen.Audit.UI.Shared.Properties.Resources.Window_16));
            s_commonImages.Add(CommonImages.Windows, AddImage(SelsaRen.Audit.UI.Shared.Properties.Resources.Windows_16));
            s_commonImages.Add(CommonImages.Login, AddImage(SelsaRen.Audit.UI.Shared.Properties.Resources.Login_16));
            s_commonImages.Add(CommonImages.Logins, AddImage(SelsaRen.Audit.UI.Shared.Properties.Resources.Users_16));
        }

        /// <summary>
        /// Each call adds one image and maps the listed types to it. Types listed more than once
        /// map only once, such as ScalarFunction among the eight function entries or User in the
        /// user group.
        /// </summary>
        private static void InitSqlImages()
        {
            // Images should be sorted ascending by images size so the smallest images can be shown in tooltip and top alerts in case of larger images

            // Generic
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Record);

            // Functions
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Object_Function_Small,
                SqlObjectType.CLRScalarFunction,
                SqlObjectType.CLRTableValuedFunction,
                SqlObjectType.InlineTableValuedFunction,
                SqlObjectType.ScalarFunction,
                SqlObjectType.InlineScalarFunction,
                SqlObjectType.TableValuedFunction,
                SqlObjectType.ScalarFunction,
                SqlObjectType.CLRAggregateFunction);

            // Procedures
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Object_Procedure_Small,
                SqlObjectType.CLRStoredProcedure,
                SqlObjectType.ExtendedStoredProcedure,
                SqlObjectType.ReplicationFilterProcedure,
                SqlObjectType.StoredProcedure);

            // Triggers
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Object_Trigger_Small,
                SqlObjectType.CLRTrigger,
                SqlObjectType.Trigger,
                SqlObjectType.TriggerDatabase,
                SqlObjectType.TriggerServer
                );

            // Tables
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Object_Table_Small,
                SqlObjectType.InternalTable,
                SqlObjectType.SystemTable,
                SqlObjectType.Table
                );

            // Views
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Object_View_Small,
                SqlObjectType.View);

            //Sequence

            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Sequence_Small,
                SqlObjectType.Sequence);

            // Check constraint
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Check_Constraint_Small,
                SqlObjectType.CheckConstraint,
                SqlObjectType.CheckConstraint);

            // Default constraint
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Object_Default_Small,
                SqlObjectType.Default);


            // FK constraint
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Object_FK_Small,
                SqlObjectType.ForeignKeyConstraint);

            // Indexes, primary keys and rules follow the same one-image-per-group pattern.
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Index_Small,
                  SqlObjectType.Index);

            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.PK_Small,
                  SqlObjectType.PrimaryKeyConstraint);


            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Object_Rule_Small,
                  SqlObjectType.Rule);

            // Statistics
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Objectstats_Small,
                SqlObjectType.Statistics);

            // Data/Table type
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Datatype_Small,
                SqlObjectType.Type);

            // Schema
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Schema_Small,
                SqlObjectType.Schema);

            // User
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Object_User,
                SqlObjectType.User,
                SqlObjectType.Role,
                SqlObjectType.User,
                SqlObjectType.User,
                SqlObjectType.User);

            // Windows
            AddImage(SelsaRen.Audit.UI.Shared.Properties.ImageResources.Window,
                SqlObjectType.Database);
        }
        #endregion Methods
    }
}
