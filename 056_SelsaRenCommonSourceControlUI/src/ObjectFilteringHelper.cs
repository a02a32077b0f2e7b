/*
 * A lazily created shared helper that builds and caches one image collection holding an image for
 * every SqlObjClass value. It also sorts object classes into a "Common" or "Other" group by name.
 */
using System;
using System.Collections.Generic;
using DevExpress.Utils;
using SelsaRen.Common.Scripting;

// ReSharper disable CheckNamespace
namespace SelsaRen.Common.SourceControl.UI
{
    /// <summary>
    /// Represents the ObjectFilteringHelper class.
    /// </summary>
    internal class ObjectFilteringHelper
    {
        /// <summary>
        /// Group labels returned by GetServerFromType.
        /// </summary>
        private const string COMMON = "Common";
        private const string OTHER = "Other";

        private static ObjectFilteringHelper s_instance;

        /// <summary>
        /// Null until the first successful build in GetImageCollection, then reused.
        /// </summary>
        private ImageCollection ImageCollection;

        public readonly Dictionary<SqlObjClass, int> ImageCollectionIndexer = new Dictionary<SqlObjClass, int>();


        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static ObjectFilteringHelper Instance
        {
            // Created on first read; every later read returns the same instance.
            get { return s_instance ?? (s_instance = new ObjectFilteringHelper()); }
        }

        /// <summary>
        /// Gets the image collection.
        /// </summary>
        /// <returns>ImageCollection.</returns>
        internal ImageCollection GetImageCollection()
        {
            // Any exception during the build is logged and null is returned; the cache stays null,
            // so the next call tries again.
            try
            {
                if (ImageCollection == null)
                {
                    var newImage = new ImageCollection();

                    // Images are added in Enum.GetValues order, which is sorted by underlying
                    // value, so the n-th image belongs to the n-th value in that order.
                    foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
                    {
                        newImage.AddImage(GuiHelper.GetImageIndex(objClass));
                        newImage.IsDpiAware = DefaultBoolean.True;
                    }

                    // Stores the new collection in the cache and returns it in one step.
                    return ImageCollection = newImage;
                }

                // Cached collection from an earlier call.
                return ImageCollection;
            }
            catch (Exception ex)
            {
                Logging.Logger.Exception(ex);
            }
            return null;
        }

        /// <summary>
        /// Gets the server from the given SqlObjClass.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>System.String.</returns>
        internal string GetServerFromType(SqlObjClass type)
        {
            switch (type)
            {
                case SqlObjClass.Table:
                case SqlObjClass.View:
                case SqlObjClass.Function:
                case SqlObjClass.Procedure:
                case SqlObjClass.Sequence:
                case SqlObjClass.User:
                case SqlObjClass.Role:
                case SqlObjClass.Trigger:
                case SqlObjClass.Synonym:
                case SqlObjClass.DataType:
                case SqlObjClass.Schema:
                    // E.g. Table or Schema returns "Common".
                    return COMMON;
                case SqlObjClass.Login:
                case SqlObjClass.Assembly:
                case SqlObjClass.XmlSchemaCollection:
                case SqlObjClass.PartitionFunction:
                case SqlObjClass.PartitionScheme:
                case SqlObjClass.ExternalDataSource:
                case SqlObjClass.ExternalFileFormat:
                case SqlObjClass.Default:
                case SqlObjClass.Rule:
                case SqlObjClass.FulltextCatalog:
                case SqlObjClass.FulltextStopList:
                case SqlObjClass.SearchPropertyList:
                case SqlObjClass.Certificate:
                case SqlObjClass.SymmetricKey:
                case SqlObjClass.AsymmetricKey:
                case SqlObjClass.AppRole:
                case SqlObjClass.SecurityPolicy:
                    // E.g. Login or Certificate returns "Other".
                    return OTHER;
            }

            // Any value not listed in either group returns an empty string.
            return string.Empty;
        }
    }
}
