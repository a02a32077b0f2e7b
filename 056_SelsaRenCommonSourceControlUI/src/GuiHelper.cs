/*
 * Supplies icons for SQL object kinds and mapping actions, rescales context-menu icons for
 * high-DPI displays, and turns source-control file paths and type strings into object type, schema
 * and name values. A static constructor creates the single instance, and its private constructor
 * fills a shared image list keyed by enum member names. The large-image and mapping-action lookups
 * read from that list, while the small-image lookup calls each icon resource's Small() on every
 * call and uses the list only for its fallback. Both image lookups first defer to an optional
 * replaceable delegate. The path parser produces type strings in the form that GetSqlObjType
 * matches; for example, "Assemblies" becomes "Assemblie".
 */
using DevExpress.Utils.Menu;
using System;
using System.Drawing;
using DevExpress.XtraGrid.Menu;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Common.SourceControl.UI
{
    public class GuiHelper
    {
        #region Fields

        /// <summary>
        /// Key of the exclamation-point image in the shared list, returned by every lookup here for
        /// a type or action it does not handle.
        /// </summary>
        private const string UNKNOWN_SQLOBJ = "UNKNOWN";
        /// <summary>
        /// The only instance; it exists so the private constructor runs once and fills the static
        /// image list. FormatTypeName is the only member reached through it.
        /// </summary>
        private static readonly GuiHelper s_instance;
        /// <summary>
        /// Holds one image per SqlObjClass name, per MappingAction name, and the unknown fallback,
        /// all stored at the single ImageSize set in the constructor.
        /// </summary>
        private static ImageList s_imageList;

        /// <summary>
        /// Signature of an optional replacement for the built-in small-icon switch.
        /// </summary>
        public delegate Image GetImageIndexDelegate(SqlObjClass type);
        /// <summary>
        /// When assigned, GetImageIndex returns whatever this returns for every type, including
        /// types the built-in switch would send to the unknown image.
        /// </summary>
        public static GetImageIndexDelegate GetImageIndexFunction;

        /// <summary>
        /// Signature of an optional replacement for the built-in large-icon lookup.
        /// </summary>
        public delegate Image GetLargeImageIndexDelegate(SqlObjClass type);
        /// <summary>
        /// When assigned, GetLargeImageIndex bypasses the shared image list entirely and returns
        /// this delegate's result.
        /// </summary>
        public static GetLargeImageIndexDelegate GetLargeImageIndexFunction;

        #endregion

        #region Properties

        /// <summary>
        /// Gives access to FormatTypeName, the only instance method.
        /// </summary>
        public static GuiHelper Instance => s_instance;

        #endregion

        #region Constructor

        /// <summary>
        /// The runtime runs this before any static member is first used, so s_imageList is always
        /// filled before GetLargeImageIndex, GetMappingActionImage or the GetImageIndex fallback
        /// reads it.
        /// </summary>
        static GuiHelper() => s_instance = new GuiHelper();

        private GuiHelper()
        {
            s_imageList = new ImageList();
            s_imageList.Images.Clear();

            // The assembly icon's dimensions set the stored size for every image in the list, so
            // all entries share that size.
            Bitmap assemblyBitmap = Icons.ICO_Assembly_16x16.Small();
            s_imageList.ImageSize = new Size(assemblyBitmap.Width, assemblyBitmap.Height);

            // Each key is the enum member's name, which is exactly the string GetLargeImageIndex
            // builds with type.ToString(); renaming an enum member or changing a key here breaks
            // that match.
            s_imageList.Images.Add(SqlObjClass.Assembly.ToString(), assemblyBitmap);
            s_imageList.Images.Add(SqlObjClass.AsymmetricKey.ToString(), Icons.ICO_AsymmetricKey_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.AppRole.ToString(), Icons.ICO_ApplicationRole_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Contract.ToString(), Icons.ICO_Contract_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Certificate.ToString(), Icons.ICO_Certificate_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Credential.ToString(), Icons.ICO_Credential_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.DataType.ToString(), Icons.ICO_CustomType_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.DDLTrigger.ToString(), Icons.ICO_DDLTrigger_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Default.ToString(), Icons.ICO_Default_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.EventNotification.ToString(), Icons.ICO_EventNotification_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.FulltextCatalog.ToString(), Icons.FullTextCatalog_16x.Small());
            s_imageList.Images.Add(SqlObjClass.FulltextStopList.ToString(), Icons.ICO_FulltextStopList_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Function.ToString(), Icons.ICO_UserDefinedFunction_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.MessageType.ToString(), Icons.ICO_SharedMessageType_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.PartitionFunction.ToString(), Icons.ICO_PartitionFunction_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.PartitionScheme.ToString(), Icons.ICO_PartitionScheme_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Procedure.ToString(), Icons.ICO_StoredProcedure_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Queue.ToString(), Icons.Queue16x.Small());
            s_imageList.Images.Add(SqlObjClass.RemoteServiceBinding.ToString(), Icons.ICO_RemServiceBinding_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Role.ToString(), Icons.ICO_Role_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Route.ToString(), Icons.ICO_Route_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Rule.ToString(), Icons.ICO_Rule_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Schema.ToString(), Icons.ICO_Schema_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Service.ToString(), Icons.ICO_Service_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.SymmetricKey.ToString(), Icons.ICO_SymmetricKey_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Synonym.ToString(), Icons.ICO_Synonym_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Table.ToString(), Icons.ICO_Table_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Trigger.ToString(), Icons.ICO_TriggerItem_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.User.ToString(), Icons.ICO_User_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.View.ToString(), Icons.ICO_View_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.XmlSchemaCollection.ToString(), Icons.ICO_XmlSchemaCollection_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.Sequence.ToString(), Icons.ICO_Sequence_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.SearchPropertyList.ToString(), Icons.ICO_SearchPropertyList_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.ExternalDataSource.ToString(), Icons.ICO_ExternalDataSource_16x16.Small());
            s_imageList.Images.Add(SqlObjClass.ExternalFileFormat.ToString(), Icons.ICO_ExternalFileFormat_16x16.Small());
            // Fallback entry used for unhandled object types and actions.
            s_imageList.Images.Add(UNKNOWN_SQLOBJ, Icons.ExclamationPoint.Small());
            // Mapping-action images share one key space with the object-type names above, and
            // GetMappingActionImage reads them by action.ToString().
            s_imageList.Images.Add(MappingAction.Add.ToString(), Icons.Add.Small());
            s_imageList.Images.Add(MappingAction.Delete.ToString(), Icons.Delete.Small());
            s_imageList.Images.Add(MappingAction.Update.ToString(), Icons.Check.Small());
            s_imageList.Images.Add(MappingAction.Ignore.ToString(), Icons.Ignore.Small());
        }

        #endregion

        #region Methods

        /// <summary>
        /// Maps the given image index to an icon
        /// </summary>
        public static Image GetImageIndex(SqlObjClass type)
        {
            // A registered delegate takes over completely; none of the cases below run.
            if (GetImageIndexFunction != null) return GetImageIndexFunction(type);

            // Each case calls the icon resource's Small() directly rather than reading the shared
            // list. AppRole gets the Role icon here, while the shared list stores the
            // application-role icon under AppRole. StaticData has a case here but no entry in the
            // shared list.
            switch (type)
            {
                case SqlObjClass.Assembly:
                    return Icons.ICO_Assembly_16x16.Small();
                case SqlObjClass.AsymmetricKey:
                    return Icons.ICO_AsymmetricKey_16x16.Small();
                case SqlObjClass.Certificate:
                    return Icons.ICO_Certificate_16x16.Small();
                case SqlObjClass.Contract:
                    return Icons.ICO_Contract_16x16.Small();
                case SqlObjClass.Credential:
                    return Icons.ICO_Credential_16x16.Small();
                case SqlObjClass.DataType:
                    return Icons.ICO_CustomType_16x16.Small();
                case SqlObjClass.Trigger:
                    return Icons.ICO_TriggerItem_16x16.Small();
                case SqlObjClass.DDLTrigger:
                    return Icons.ICO_DDLTrigger_16x16.Small();
                case SqlObjClass.Default:
                    return Icons.ICO_Default_16x16.Small();
                case SqlObjClass.EventNotification:
                    return Icons.ICO_EventNotification_16x16.Small();
                case SqlObjClass.FulltextCatalog:
                    return Icons.FullTextCatalog_16x.Small();
                case SqlObjClass.FulltextStopList:
                    return Icons.ICO_FulltextStopList_16x16.Small();
                case SqlObjClass.Function:
                    return Icons.ICO_UserDefinedFunction_16x16.Small();
                case SqlObjClass.MessageType:
                    return Icons.ICO_SharedMessageType_16x16.Small();
                case SqlObjClass.PartitionFunction:
                    return Icons.ICO_PartitionFunction_16x16.Small();
                case SqlObjClass.PartitionScheme:
                    return Icons.ICO_PartitionScheme_16x16.Small();
                case SqlObjClass.Procedure:
                    return Icons.ICO_StoredProcedure_16x16.Small();
                case SqlObjClass.Queue:
                    return Icons.Queue16x.Small();
                case SqlObjClass.RemoteServiceBinding:
                    return Icons.ICO_RemServiceBinding_16x16.Small();
                case SqlObjClass.Role:
                    return Icons.ICO_Role_16x16.Small();
                case SqlObjClass.Route:
                    return Icons.ICO_Route_16x16.Small();
                case SqlObjClass.Rule:
                    return Icons.ICO_Rule_16x16.Small();
                case SqlObjClass.Schema:
                    return Icons.ICO_Schema_16x16.Small();
                case SqlObjClass.SearchPropertyList:
                    return Icons.ICO_SearchPropertyList_16x16.Small();
                case SqlObjClass.Sequence:
                    return Icons.ICO_Sequence_16x16.Small();
                case SqlObjClass.Service:
                    return Icons.ICO_Service_16x16.Small();
                case SqlObjClass.SymmetricKey:
                    return Icons.ICO_SymmetricKey_16x16.Small();
                case SqlObjClass.Synonym:
                    return Icons.ICO_Synonym_16x16.Small();
                case SqlObjClass.Table:
                    return Icons.ICO_Table_16x16.Small();
                case SqlObjClass.User:
                    return Icons.ICO_User_16x16.Small();
                case SqlObjClass.View:
                    return Icons.ICO_View_16x16.Small();
                case SqlObjClass.XmlSchemaCollection:
                    return Icons.ICO_XmlSchemaCollection_16x16.Small();
                case SqlObjClass.AppRole:
                    return Icons.ICO_Role_16x16.Small();
                case SqlObjClass.ExternalDataSource:
                    return Icons.ICO_ExternalDataSource_16x16.Small();
                case SqlObjClass.ExternalFileFormat:
                    return Icons.ICO_ExternalFileFormat_16x16.Small();
                case SqlObjClass.StaticData:
                    return Icons.Data.Small();
                default:
                    // Any type without a case, such as All, gets the exclamation-point image from
                    // the shared list.
                    return s_imageList.Images[UNKNOWN_SQLOBJ];
            }
        }

        /// <summary>
        /// Returns images from the shared list, which are all stored at the one size taken from the
        /// assembly icon. Only the listed types are looked up by name. SymmetricKey,
        /// ExternalDataSource and ExternalFileFormat have list entries but are not listed, so like
        /// StaticData and All they get the unknown image.
        /// </summary>
        internal static Image GetLargeImageIndex(SqlObjClass type)
        {
            if (GetLargeImageIndexFunction != null) return GetLargeImageIndexFunction(type);

            switch (type)
            {
                case SqlObjClass.Function:
                case SqlObjClass.Rule:
                case SqlObjClass.Procedure:
                case SqlObjClass.User:
                case SqlObjClass.Table:
                case SqlObjClass.Default:
                case SqlObjClass.View:
                case SqlObjClass.Role:
                case SqlObjClass.Certificate:
                case SqlObjClass.Trigger:
                case SqlObjClass.AppRole:
                case SqlObjClass.Synonym:
                case SqlObjClass.XmlSchemaCollection:
                case SqlObjClass.PartitionFunction:
                case SqlObjClass.PartitionScheme:
                case SqlObjClass.FulltextCatalog:
                case SqlObjClass.FulltextStopList:
                case SqlObjClass.SearchPropertyList:
                case SqlObjClass.Credential:
                case SqlObjClass.DataType:
                case SqlObjClass.Schema:
                case SqlObjClass.DDLTrigger:
                case SqlObjClass.Service:
                case SqlObjClass.Route:
                case SqlObjClass.Queue:
                case SqlObjClass.MessageType:
                case SqlObjClass.Contract:
                case SqlObjClass.Assembly:
                case SqlObjClass.EventNotification:
                case SqlObjClass.RemoteServiceBinding:
                case SqlObjClass.AsymmetricKey:
                case SqlObjClass.Sequence:
                    // type.ToString() matches the key the constructor used when adding the image.
                    return s_imageList.Images[type.ToString()];
                default:
                    return s_imageList.Images[UNKNOWN_SQLOBJ];
            }
        }

        /// <summary>
        /// Scale icons up and down for Hi-Dpi monitor
        /// </summary>
        public static void ScaleDpiContextMenuItemsIcons(DXPopupMenu menu, int defaultIconSize = 0)
        {
            var originIconSize = 0;
            var newIconSize = 0;
            Size iconSize = new Size();
            foreach (DXMenuItem item in menu.Items)
            {
                // SVG is tested first, so an item with both kinds of image only has its SVG render
                // size changed; the vector image is redrawn at the new size without creating a
                // bitmap.
                if (item.ImageOptions.HasSvgImage)
                {
                    // Only the width is read and used for both sides, so the result is always
                    // square.
                    originIconSize = (defaultIconSize == 0) ? item.GetImageSize().Width : defaultIconSize;
                    newIconSize = HighDpi.GetSizeDpiScaled(originIconSize);
                    // Skipping equal sizes leaves items untouched at normal scaling and avoids
                    // needless work.
                    if (newIconSize != originIconSize)
                    {
                        iconSize = new Size(newIconSize, newIconSize);
                        item.ImageOptions.SvgImageSize = iconSize;
                    }
                }
                else if (item.ImageOptions.HasImage)
                {
                    // With defaultIconSize 0 the base comes from the item itself, so running this
                    // twice on the same menu scales an already-scaled raster image again.
                    originIconSize = (defaultIconSize == 0) ? item.GetImageSize().Width : defaultIconSize;
                    newIconSize = HighDpi.GetSizeDpiScaled(originIconSize);
                    if (newIconSize != originIconSize)
                    {
                        // The raster image is replaced by a new resampled bitmap. The item then
                        // holds that bitmap in place of its original image.
                        Image resized = ResizeImage(item.GetImage(), newIconSize, newIconSize);
                        item.ImageOptions.Image = resized;
                    }
                }
            }
        }

        /// <summary>
        /// Scale icons up and down for Hi-Dpi monitor
        /// </summary>
        public static void ScaleDpiContextMenuItemsIcons(GridViewMenu menu, int defaultIconSize = 0)
        {
            var originIconSize = 0;
            var newIconSize = 0;
            Size iconSize = new Size();
            foreach (DXMenuItem item in menu.Items)
            {
                if (item.ImageOptions.HasSvgImage)
                {
                    originIconSize = (defaultIconSize == 0) ? item.GetImageSize().Width : defaultIconSize;
                    newIconSize = HighDpi.GetSizeDpiScaled(originIconSize);
                    if (newIconSize != originIconSize)
                    {
                        iconSize = new Size(newIconSize, newIconSize);
                        item.ImageOptions.SvgImageSize = iconSize;
                    }
                }
                else if (item.ImageOptions.HasImage)
                {
                    originIconSize = (defaultIconSize == 0) ? item.GetImageSize().Width : defaultIconSize;
                    newIconSize = HighDpi.GetSizeDpiScaled(originIconSize);
                    if (newIconSize != originIconSize)
                    {
                        Image resized = ResizeImage(item.GetImage(), newIconSize, newIconSize);
                        item.ImageOptions.Image = resized;
                    }
                }
            }
        }

        /// <summary>
        /// Stretches the whole source onto an exact width by height bitmap without keeping the
        /// aspect ratio; the caller owns the returned bitmap, and the source image is left as it
        /// is.
        /// </summary>
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            var destRect = new Rectangle(0, 0, width, height);
            var destImage = new Bitmap(width, height);

            // Copies the source's DPI metadata so the new bitmap reports the same resolution as
            // the original.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy writes the source pixels, alpha included, straight into the blank
                // bitmap instead of blending them with it, which keeps transparency intact.
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                {
                    // TileFlipXY makes bicubic sampling at the borders reuse mirrored edge pixels
                    // instead of the transparent area outside the image, which prevents a faint
                    // semi-transparent fringe around the resized icon.
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height,
                        GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }

        /// <summary>
        /// Each listed action is read from the shared list by its enum name; any other
        /// MappingAction value falls back to the unknown image.
        /// </summary>
        internal static Image GetMappingActionImage(MappingAction action)
        {
            switch (action)
            {
                case MappingAction.Add:
                case MappingAction.Delete:
                case MappingAction.Update:
                case MappingAction.Ignore:
                    return s_imageList.Images[action.ToString()];
                default:
                    return s_imageList.Images[UNKNOWN_SQLOBJ];
            }
        }

        /// <summary>
        /// Splits a relative script path into folder-derived type, schema and object name. Trace
        /// for "/Tables/dbo.Customer.sql": separators become backslashes, the leading one is
        /// dropped to give "Tables\dbo.Customer.sql", and then type is "Table", schema "dbo" and
        /// name "Customer". Any failure is caught, and all three outputs come back null, so callers
        /// need to handle null.
        /// </summary>
        internal static void ReturnSchemaTypeAndNameFromPath(string path, out string type, out string schema, out string name)
        {
            try
            {
                // Both separator styles are accepted by normalising to backslashes before any
                // index is taken.
                path = path.Replace("/", "\\");

                // Only one leading separator is removed, so the folder name starts at index 0 for
                // the type extraction below.
                if (path.StartsWith(@"\"))
                {
                    path = path.Substring(path.IndexOf(@"\", StringComparison.Ordinal) + 1);
                }

                int lastBackSlashIndex = path.LastIndexOf(@"\");
                int firstBackSlashIndex = path.IndexOf(@"\");
                int firstDotIndex = path.IndexOf(".", StringComparison.Ordinal);
                int lastDotIndex = path.LastIndexOf(".", StringComparison.Ordinal);

                if (path.Contains("StaticData"))
                {
                    type = "StaticData";
                }
                else
                {
                    // Takes the first folder name minus its last character, turning a plural
                    // folder into the singular type: "Tables" gives "Table" and "Assemblies" gives
                    // "Assemblie". With no separator, firstBackSlashIndex is -1, the length is
                    // negative, and the catch block below handles the exception.
                    type = path.Substring(0, firstBackSlashIndex - 1);
                }

                //for Messagetype and Serivce test the object type and if it's eaither 
                //one for both cases we need to ignore schema and set schema to empty
                //Also name is full path from the last back slash unitl the second to last
                //dot character
                if (type.Equals("Service") || type.Equals("MessageType"))
                {
                    schema = string.Empty;
                    // The name runs from after the last separator up to the last dot, so dots
                    // inside a service or message-type name survive and only the extension is
                    // dropped. "Services\My.Svc.sql" gives "My.Svc".
                    name = path.Substring(lastBackSlashIndex + 1, lastDotIndex - lastBackSlashIndex - 1);

                    //in case Messagetype or Serivce is from system database
                    //then replace && with //
                    name = name.Replace("&&", "//");

                    //in case Messagetype or Serivce is from system database
                    //then replace & with / 
                    name = name.Replace("&", "/");
                }
                else
                {
                    //get schema and name
                    if (firstDotIndex == lastDotIndex)
                    {
                        schema = string.Empty;
                        name = path.Substring(lastBackSlashIndex + 1, firstDotIndex - lastBackSlashIndex - 1);
                    }
                    else
                    {
                        if (path.Contains("StaticData"))
                        {
                            // For "StaticData\dbo.Lookup.sql", temp is "dbo", no backslash is
                            // found (tempIndex -1), so schema is the whole of temp.
                            string temp = path.Substring(lastBackSlashIndex + 1, firstDotIndex - lastBackSlashIndex - 1);
                            int tempIndex = temp.IndexOf(@"\", StringComparison.Ordinal);
                            schema = temp.Substring(tempIndex + 1);
                            // Unlike other types, the name keeps everything after the first dot.
                            // "Lookup.sql" is cut at ".sql" to "Lookup", and a name such as
                            // "A.B.sql" keeps "A.B".
                            name = path.Substring(firstDotIndex + 1);
                            int lastIndex = name.IndexOf(".sql", StringComparison.Ordinal);
                            if (lastIndex > 0)
                                name = name.Remove(lastIndex);
                        }
                        else
                        {
                            // Schema lies between the last separator and the first dot, and the
                            // name lies between the first and last dots, so a name containing
                            // extra dots keeps them.
                            schema = path.Substring(lastBackSlashIndex + 1, firstDotIndex - lastBackSlashIndex - 1);
                            name = path.Substring(firstDotIndex + 1, lastDotIndex - firstDotIndex - 1); 
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the exception through the message helper, then nulls every output so the
                // out parameters are always assigned.
                MetroMessageSC.Exception(ex);
                type =  null;
                schema = null;
                name = null;
            }
        }

        /// <summary>
        /// Maps a type string, case-insensitively and ignoring surrounding whitespace, to
        /// SqlObjClass; any unmatched string returns All. A null objType throws when it is
        /// lowercased, because there is no null check.
        /// </summary>
        internal static SqlObjClass GetSqlObjType(string objType)
        {
            var sqlObjType = SqlObjClass.All;
            //Because on DevExpress TreeView modifies names to be combined,
            //on SC it's Application Role, but on DevExpress it's ApplicationRole
            if (string.Equals("applicationrole", objType, StringComparison.OrdinalIgnoreCase) ||
                string.Equals("approle", objType, StringComparison.OrdinalIgnoreCase))
            {
                // Both spellings are rewritten to one internal key so a single switch case below
                // catches them.
                objType = "uniuqeapprole";
            }
            
            switch (objType.ToLower().Trim())
            {
                case "uniuqeapprole":
                    sqlObjType = SqlObjClass.AppRole;
                    break;    
                // Matches the type that ReturnSchemaTypeAndNameFromPath derives from an
                // "Assemblies" folder by dropping its last character.
                case "assemblie":
                    sqlObjType = SqlObjClass.Assembly;
                    break;
                case "asymmetrickey":
                    sqlObjType = SqlObjClass.AsymmetricKey;
                    break;
                case "certificate":
                    sqlObjType = SqlObjClass.Certificate;
                    break;
                case "contract":
                    sqlObjType = SqlObjClass.Contract;
                    break;
                case "credential":
                    sqlObjType = SqlObjClass.Credential;
                    break;
                case "datatype":
                // "type" and "datatype" both map to DataType, so either spelling of the
                // folder-derived type is accepted.
                case "type":
                    sqlObjType = SqlObjClass.DataType;
                    break;
                case "trigger":
                    sqlObjType = SqlObjClass.Trigger;
                    break;
                case "ddltrigger":
                    sqlObjType = SqlObjClass.DDLTrigger;
                    break;
                case "default":
                    sqlObjType = SqlObjClass.Default;
                    break;
                case "eventnotification":
                    sqlObjType = SqlObjClass.EventNotification;
                    break;
                case "externaldatasource":
                    sqlObjType = SqlObjClass.ExternalDataSource;
                    break;
                case "externalfileformat":
                    sqlObjType = SqlObjClass.ExternalFileFormat;
                    break;
                case "fulltextcatalog":
                    sqlObjType = SqlObjClass.FulltextCatalog;
                    break;
                case "fulltextstoplist":
                    sqlObjType = SqlObjClass.FulltextStopList;
                    break;
                case "function":
                    sqlObjType = SqlObjClass.Function;
                    break;
                case "messagetype":
                    sqlObjType = SqlObjClass.MessageType;
                    break;
                case "partitionfunction":
                    sqlObjType = SqlObjClass.PartitionFunction;
                    break;
                case "partitionscheme":
                    sqlObjType = SqlObjClass.PartitionScheme;
                    break;
                case "procedure":
                    sqlObjType = SqlObjClass.Procedure;
                    break;
                case "queue":
                    sqlObjType = SqlObjClass.Queue;
                    break;
                case "remoteservicebinding":
                    sqlObjType = SqlObjClass.RemoteServiceBinding;
                    break;
                case "role":
                    sqlObjType = SqlObjClass.Role;
                    break;
                case "route":
                    sqlObjType = SqlObjClass.Route;
                    break;
                case "rule":
                    sqlObjType = SqlObjClass.Rule;
                    break;
                case "schema":
                    sqlObjType = SqlObjClass.Schema;
                    break;
                case "searchpropertylist":
                    sqlObjType = SqlObjClass.SearchPropertyList;
                    break;
                case "sequence":
                    sqlObjType = SqlObjClass.Sequence;
                    break;
                case "service":
                    sqlObjType = SqlObjClass.Service;
                    break;
                case "symmetrickey":
                    sqlObjType = SqlObjClass.SymmetricKey;
                    break;
                case "synonym":
                    sqlObjType = SqlObjClass.Synonym;
                    break;
                case "table":
                    sqlObjType = SqlObjClass.Table;
                    break;
                case "user":
                    sqlObjType = SqlObjClass.User;
                    break;
                case "view":
                    sqlObjType = SqlObjClass.View;
                    break;
                case "xmlschemacollection":
                    sqlObjType = SqlObjClass.XmlSchemaCollection;
                    break;
                case "staticdata":
                    sqlObjType = SqlObjClass.StaticData;
                    break;
            }
            return sqlObjType;
        }

        /// <summary>
        /// Turns an enum-style name into display text. A space goes in at each
        /// lowercase-to-uppercase boundary and the result is lowercased. Known phrases are then
        /// replaced, and anything else gets its first letter capitalised. "PartitionFunction"
        /// becomes "partition function" and then "Partition function". A null typeText makes
        /// Regex.Replace throw.
        /// </summary>
        public string FormatTypeName(string typeText)
        {
            // Runs of capitals are not split, so "DDLTrigger" becomes "ddltrigger" and
            // "XmlSchemaCollection" becomes "xml schema collection", which is why those exact
            // forms appear as cases below.
            string type = Regex.Replace(typeText, "([a-z])([A-Z])", "$1 $2").ToLower();
            switch (type)
            {
                case "app role":
                    type = "Application role";
                    break;
                case "ddltrigger":
                    type = "DDL trigger";
                    break;
                case "xml schema collection":
                    type = "XML schema collection";
                    break;
                case "fulltext catalog":
                    type = "Fulltext catalog";
                    break;
                case "fulltext stop list":
                    type = "Fulltext stoplist";
                    break;
                // SqlObjClass.All is shown to users as a custom script rather than as "All".
                case "all":
                    type = "Custom script";
                    break;
                default:
                    // Only a leading a-z letter is uppercased; the rest of the text stays
                    // lowercase.
                    type = Regex.Replace(type, "^[a-z]", m => m.Value.ToUpper());
                    break;
            }
            return type;
        }

        #endregion
    }
}
