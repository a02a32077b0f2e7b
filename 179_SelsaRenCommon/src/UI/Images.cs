/*
 * Maps the keys of two image enums to embedded PNG resource names and serves those images at two
 * sizes through one shared instance. On first use, the constructor fills two name tables. It then
 * walks each enum from value 0 upward and pushes every image into a 16-pixel or 32-pixel
 * ImageList, first through a native DIB-section path that copies the alpha bytes as they are and,
 * if that adds nothing, through the managed Images.Add. Separately, two indexers decode single
 * images on demand into per-size caches. Overlay composites are drawn from those decoded images
 * and appended to the 16-pixel list, and each composite's position is remembered by its key pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Contains SelsaRen images. Use singleton Instance property to get
    /// a class instance. Access the image by its index number.
    /// </summary>
    public sealed class Images
    {
        #region Private members

        /// <summary>
        /// Holds the one shared object. Instance fills it on first read and ReleaseImages clears
        /// it, so the next read runs the whole constructor again and reads every resource into
        /// fresh lists. Lists and images taken from an earlier instance stay in the hands of
        /// whoever holds them, but Instance no longer reaches them.
        /// </summary>
        private static Images s_instance;

        /// <summary>
        /// Position i in this list holds the image of the Png16 value i, because the constructor
        /// adds one image per loop step in enum-value order, provided each resource yields exactly
        /// one image. Overlay composites from GetOverlaidImageIndex are appended after those, so
        /// their positions start at the name table's count. Adding images here by any other route
        /// shifts the positions that later overlays receive.
        /// </summary>
        private readonly ImageList m_imageList16 = new ImageList();
        /// <summary>
        /// Follows the same position rule for Png32, with one difference in the constructor. A key
        /// whose name is empty or missing adds nothing to this list. The 32-pixel positions
        /// therefore line up with enum values only while every value from 0 to the table's count
        /// minus one has a non-empty name.
        /// </summary>
        private readonly ImageList m_imageList32 = new ImageList();
        /// <summary>
        /// Maps each Png16 key to its resource name, filled once by SetupIndex. The constructor
        /// casts 0 to Count minus 1 to Png16 and looks each value up, so the table's size decides
        /// how many enum values are loaded. With 400 entries, values 0 through 399 are read,
        /// whatever numbers the stored keys actually carry. Hashtable.Add throws on a repeated key,
        /// so each key may appear only once.
        /// </summary>
        private readonly Hashtable m_images16 = new Hashtable();
        /// <summary>
        /// Maps each Png32 key to its resource name and is read the same way as m_images16, but
        /// cast to Png32. Png16 and Png32 are separate enum types, so a boxed Png16 key never
        /// matches a Png32 entry, even when both have the same member name and number.
        /// </summary>
        private readonly Hashtable m_images32 = new Hashtable();
        /// <summary>
        /// Caches decoded 16-pixel images by key, filled lazily by the Png16 indexer and kept apart
        /// from ImageList16. An image read through the indexer is its own Image object, decoded
        /// from the resource a second time rather than taken from the list. A null value counts as
        /// a miss, so a key whose resource cannot be read is looked up again on every access.
        /// </summary>
        private readonly Hashtable m_cachedImages16 = new Hashtable();
        /// <summary>
        /// Caches decoded 32-pixel images by key, filled lazily by the Png32 indexer under the same
        /// rules as the 16-pixel cache, including the repeated lookup after a null result.
        /// </summary>
        private readonly Hashtable m_cachedImages32 = new Hashtable();

        #endregion Private members

        #region Public members

        /// <summary>
        /// Singleton pattern instance property
        /// </summary>
        /// <value>Instance</value>
        public static Images Instance
        {
            // Creates the instance on the first read and returns that same object on later reads
            // until ReleaseImages clears it. The first read does all the resource loading for both
            // lists, so it is the slow one. If the constructor throws, for example on a repeated
            // key in SetupIndex, the field stays null and the next read starts over from scratch.
            get
            {
                if (s_instance == null)
                    s_instance = new Images();

                return s_instance;
            }
        }

        /// <summary>
        /// Releases the singleton instance
        /// </summary>
        public static void ReleaseImages()
        {
            // Only drops the reference; the old instance's lists and caches are not disposed here.
            // Overlay indices that GetOverlaidImageIndex handed out belong to the old ImageList16.
            // They do not refer to the same images in the list of the instance created next.
            if (s_instance != null)
                s_instance = null;
        }

        #endregion Public members

        #region Public properties

        /// <summary>
        /// 16 x 16 pixels image list
        /// </summary>
        /// <value></value>
        public ImageList ImageList16
        {
            // Returns the list itself, not a copy, so controls bound to it also see overlay
            // composites as GetOverlaidImageIndex appends them. Positions below the Png16 table's
            // count follow the enum values; positions at or above it are overlays.
            get
            {
                return m_imageList16;
            }
        }

        /// <summary>
        /// 32 x 32 pixels image list
        /// </summary>
        /// <value></value>
        public ImageList ImageList32
        {
            // Returns the 32-pixel list itself. It gains images only in the constructor; nothing
            // in this class appends to it afterwards.
            get
            {
                return m_imageList32;
            }
        }

        /// <summary>
        /// Gets a 16 x 16 pixels png image
        /// </summary>
        /// <value></value>
        public Image this[Png16 index]
        {
            // Returns the cached decoded image, loading it on the first request. Every caller gets
            // the same Image object, so disposing it or drawing on it changes what later callers
            // receive. Png16.EMPTY is answered with a new transparent 16x16 bitmap instead of a
            // resource lookup. A key with no table entry passes null to
            // GetImageFromEmbeddedResource and comes back as null.
            get
            {
                // If already loaded in cache, return it
                Image image = m_cachedImages16[index] as Image;
                // A null from the cache means either never loaded or loaded as null. Both cases
                // fall through to a fresh load, so a missing resource is looked up again on each
                // call.
                if (image == null)
                {
                    // Not yet loaded in cache, load it from assembly
                    if (Png16.EMPTY == index)
                        image = GetBitmap(16);
                    else
                        image = GetImageFromEmbeddedResource(m_images16[index] as string);
                    // Stores the result even when it is null. Because the read above treats null
                    // as absent, the entry only acts as a hit once a real image has been produced.
                    m_cachedImages16[index] = image;
                }

                // GetOverlaidImageIndex passes this result straight to CreateOverlaidImage, which
                // clones it, so building a composite never changes the cached image returned here.
                return image;
            }
        }

        /// <summary>
        /// Gets a 32 x 32 pixels png image
        /// </summary>
        /// <value></value>
        public Image this[Png32 index]
        {
            // Uses the same lazy cache as the Png16 indexer, but for the 32-pixel table. There is
            // no empty-key case here: every Png32 key goes through the resource lookup, and a key
            // without a table entry yields null.
            get
            {
                // If already loaded in cache, return it
                Image image = m_cachedImages32[index] as Image;
                if (image == null)
                {
                    // Not yet loaded in cache, load it from assembly
                    image = GetImageFromEmbeddedResource(m_images32[index] as string);
                    // As in the 16-pixel cache, a stored null is treated as a miss on the next
                    // read and triggers another lookup.
                    m_cachedImages32[index] = image;
                }

                return image;
            }
        }

        #endregion Public properties

        #region Interop calls

        /// <summary>
        /// Native image list call that LoadImageByIndex uses to add a DIB section straight to the
        /// list's handle, bypassing the managed Images.Add. It infers the number of images from the
        /// bitmap's width divided by the list's cell width. A 32-pixel-wide bitmap sent to the
        /// 16-pixel list therefore adds two images and moves every later position by one.
        /// </summary>
        [DllImport("comctl32.dll")]
        static extern bool ImageList_Add(IntPtr hImageList, IntPtr hBitmap, IntPtr hMask);

        /// <summary>
        /// Raw byte copy that moves the locked GDI+ pixel rows into the DIB section's memory. The
        /// caller supplies the length, and nothing here checks it against either buffer.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern bool RtlMoveMemory(IntPtr destination, IntPtr source, int length);

        /// <summary>
        /// Creates a device-independent bitmap and returns the address of its pixel memory through
        /// bits, so LoadImageByIndex can fill that memory directly. The header class is marshalled
        /// as a pointer to its fields. Usage 0 asks for RGB color entries, and a zero hSection lets
        /// the system allocate the memory. The returned handle owns that memory, so bits stays
        /// valid only until DeleteObject frees the handle.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern IntPtr CreateDIBSection(IntPtr hdc, [In, MarshalAs(UnmanagedType.LPStruct)]
                                              BITMAPINFO_FLAT bmi, uint Usage, out IntPtr bits,
                                              IntPtr hSection, uint dwOffset);

        /// <summary>
        /// Deletes a GDI object such as a bitmap handle, freeing its system resources.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);

        #endregion Interop calls

        #region Constructors

        /// <summary>
        /// Fills the name tables first, because both loops below take their counts and names from
        /// them. For each list, the cell format is set before the first image goes in. Values 0 to
        /// Count minus 1 are then visited in order, trying the native path first and the managed
        /// fallback second. All of this happens eagerly for every key, while the indexers decode
        /// images lazily and on their own.
        /// </summary>
        private Images()
        {
            // First setting up the RC image names
            SetupIndex();

            // Setting up the 16x16 images to be used in the image list
            m_imageList16.ColorDepth = ColorDepth.Depth32Bit;
            // ImageSize and ColorDepth are both set before the loop adds anything. That way, the
            // handle LoadImageByIndex reaches through ImageList16.Handle is created with a 32-bit,
            // 16x16 cell format, matching the 32-bit pixels and alpha bytes the native path copies
            // in.
            m_imageList16.ImageSize = new Size(16, 16);
            // Iterates by enum value, not by the order of the Add calls in SetupIndex. If
            // Png16.CHECK_ALL had value 7, it would be looked up at i = 7 and land at list
            // position 7, wherever its Add call sits. An enum value with no entry reads as null
            // and gets the blank bitmap below. A key whose value is at or above the table's count
            // is never visited.
            for (int i = 0; i < m_images16.Count; i++)
            {
                // Load a new 16x16 image
                Png16 key = (Png16)i;
                // A missing key and the EMPTY key both reach the next test: a missing key reads as
                // null, and EMPTY holds an empty name.
                string resource = m_images16[key] as string;
                // Both cases add a blank transparent 16x16 bitmap, so the position is still taken
                // and later keys keep their places. A named resource goes to the native path. Only
                // if that adds nothing does the managed path run: it looks the stream up again and
                // adds either its bitmap or, when the lookup returns null, a blank one. The using
                // block disposes that bitmap once Images.Add returns.
                if (String.IsNullOrEmpty(resource))
                    m_imageList16.Images.Add(GetBitmap(16));
                else
                    if (!LoadImageByIndex(resource, ref m_imageList16))
                        using (Bitmap image = Resources.GetCommonEmbeddedResource(resource) == null ? GetBitmap(16) : new Bitmap(Resources.GetCommonEmbeddedResource(resource)))

                            m_imageList16.Images.Add(image);
            }

            // Setting up the 32x32 images to be used in the image list
            m_imageList32.ColorDepth = ColorDepth.Depth32Bit;
            // The 32-pixel list gets the same format settings before its loop, for the same reason
            // as the 16-pixel list: its handle must already have the 32x32, 32-bit cell format
            // when the native path first writes into it.
            m_imageList32.ImageSize = new Size(32, 32);
            // Walks the Png32 values the same way as the 16-pixel loop. The fallback order is the
            // native path, then a managed bitmap from the stream, then a blank 32x32 bitmap when
            // the stream lookup gives null.
            for (int i = 0; i < m_images32.Count; i++)
            {
                // Load a new 32x32 image
                string resource = m_images32[(Png32)i] as string;
                // Unlike the 16-pixel loop, an empty or missing name skips the value completely
                // and adds nothing. Every later Png32 value then sits one position lower in
                // ImageList32 than its number: if value 3 had no name, value 4 would occupy
                // position 3.
                if (!String.IsNullOrEmpty(resource))
                    if (!LoadImageByIndex(resource, ref m_imageList32))
                        using (Bitmap image = Resources.GetCommonEmbeddedResource(resource) == null ? GetBitmap(32) : new Bitmap(Resources.GetCommonEmbeddedResource(resource)))
            
                            m_imageList32.Images.Add(image);
            }
        }

        #endregion Constructors

        #region Private methods

        /// <summary>
        /// Creates an empty 32 bits per pixel bitmap with an alpha channel
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private static Bitmap GetBitmap(int size)
        {
            // Format32bppArgb gives each pixel an alpha byte, and a new bitmap starts with every
            // byte at zero, so the result is fully transparent. It serves both as the EMPTY image
            // and as the placeholder for resources that cannot be found.
            Bitmap image = new Bitmap(size, size, PixelFormat.Format32bppArgb);

            // Each call returns a new bitmap owned by the caller. The EMPTY branch of the Png16
            // indexer keeps its copy in the cache and hands it out from then on.
            return image;
        }

        /// <summary>
        /// Maps images' indices with the resource names
        /// </summary>
        private void SetupIndex()
        {
            // 32x32 image indexes
            m_images32.Add(Png32.ARROW_BLUE, "SelsaRen.Common.Images._32x32.ARROW_BLUE.png");
            // Each entry pairs a Png32 key with the full manifest name of its PNG, which is passed
            // unchanged to Resources.GetCommonEmbeddedResource. Dots take the place of folders, so
            // these first entries sit directly under the _32x32 segment. Adding a key means
            // embedding its PNG under exactly this string. If the lookup returns null for a name,
            // the list receives a blank image and the indexer returns null.
            m_images32.Add(Png32.ARROW_RED, "SelsaRen.Common.Images._32x32.ARROW_RED.png");
            m_images32.Add(Png32.CHECK_ALL, "SelsaRen.Common.Images._32x32.CHECK_ALL.png");
            m_images32.Add(Png32.CONNECT, "SelsaRen.Common.Images._32x32.CONNECT.png");
            m_images32.Add(Png32.DATABASE_BACKUP, "SelsaRen.Common.Images._32x32.DATABASE_BACKUP.png");
            m_images32.Add(Png32.DATABASE_LIVE, "SelsaRen.Common.Images._32x32.DATABASE_LIVE.png");
            m_images32.Add(Png32.DATABASE_SC, "SelsaRen.Common.Images._32x32.DATABASE_SC.png");
            m_images32.Add(Png32.DATABASE_SNAPSHOT, "SelsaRen.Common.Images._32x32.DATABASE_SNAPSHOT.png");
            m_images32.Add(Png32.DELETE_AUDITING, "SelsaRen.Common.Images._32x32.DELETE_AUDITING.png");
            m_images32.Add(Png32.DEPENDENCIES, "SelsaRen.Common.Images._32x32.DEPENDENCIES.png");
            m_images32.Add(Png32.DEPENDENCIES_TREE, "SelsaRen.Common.Images._32x32.DEPENDENCIES_TREE.png");
            m_images32.Add(Png32.DESCRIPTION, "SelsaRen.Common.Images._32x32.DESCRIPTION.png");
            m_images32.Add(Png32.DIRECTIONS, "SelsaRen.Common.Images._32x32.DIRECTIONS.png");
            m_images32.Add(Png32.FIELD, "SelsaRen.Common.Images._32x32.FIELD.png");
            m_images32.Add(Png32.FILTER_NORMAL, "SelsaRen.Common.Images._32x32.FILTER_NORMAL.png");
            m_images32.Add(Png32.INSTALL_AUDITING, "SelsaRen.Common.Images._32x32.INSTALL_AUDITING.png");
            m_images32.Add(Png32.MANAGE_ARCHITECTURE, "SelsaRen.Common.Images._32x32.MANAGE_ARCHITECTURE.png");
            m_images32.Add(Png32.MANAGE_DATA, "SelsaRen.Common.Images._32x32.MANAGE_DATA.png");
            m_images32.Add(Png32.MANAGE_TRIGGERS, "SelsaRen.Common.Images._32x32.MANAGE_TRIGGERS.png");
            m_images32.Add(Png32.OPTIONS, "SelsaRen.Common.Images._32x32.OPTIONS.png");
            m_images32.Add(Png32.OPTIONS_FILTER, "SelsaRen.Common.Images._32x32.OPTIONS_FILTER.png");
            m_images32.Add(Png32.OPTIONS_GEARS, "SelsaRen.Common.Images._32x32.OPTIONS_GEARS.png");
            m_images32.Add(Png32.OPTIONS_USERS, "SelsaRen.Common.Images._32x32.OPTIONS_USERS.png");
            m_images32.Add(Png32.OWNER_MAPPING, "SelsaRen.Common.Images._32x32.OWNER_MAPPING.png");
            m_images32.Add(Png32.REFRESH, "SelsaRen.Common.Images._32x32.REFRESH.png");
            m_images32.Add(Png32.REPORT, "SelsaRen.Common.Images._32x32.REPORT.png");
            m_images32.Add(Png32.RUN, "SelsaRen.Common.Images._32x32.RUN.png");
            m_images32.Add(Png32.SELECT_ARCHITECTURE, "SelsaRen.Common.Images._32x32.SELECT_ARCHITECTURE.png");
            m_images32.Add(Png32.SERVER, "SelsaRen.Common.Images._32x32.SERVER.png");
            m_images32.Add(Png32.SSIS, "SelsaRen.Common.Images._32x32.SSIS.png");
            m_images32.Add(Png32.SUMMARIES_AND_WARNINGS, "SelsaRen.Common.Images._32x32.SUMMARIES_AND_WARNINGS.png");
            m_images32.Add(Png32.SYNCHRONIZATION, "SelsaRen.Common.Images._32x32.SYNCHRONIZATION.png");
            m_images32.Add(Png32.UNCHECK_ALL, "SelsaRen.Common.Images._32x32.UNCHECK_ALL.png");
            m_images32.Add(Png32.UNDO, "SelsaRen.Common.Images._32x32.UNDO.png");
            m_images32.Add(Png32.VIEW, "SelsaRen.Common.Images._32x32.VIEW.png");
            m_images32.Add(Png32.VIEW_DATA_DIFFERENCES, "SelsaRen.Common.Images._32x32.VIEW_DATA_DIFFERENCES.png");
            m_images32.Add(Png32.WIZARD, "SelsaRen.Common.Images._32x32.WIZARD.png");
            // From here on, the 32-pixel names carry a feature folder segment after _32x32. The
            // order of entries inside SetupIndex has no effect on list positions, which come from
            // the enum values. Entries can therefore be regrouped freely, as long as each key
            // still appears exactly once.
            m_images32.Add(Png32.AUDIT_AGGREGATE_REPORT, "SelsaRen.Common.Images._32x32.axAudit.AUDIT_AGGREGATE_REPORT.png");
            m_images32.Add(Png32.AUDIT_STANDARD_REPORT, "SelsaRen.Common.Images._32x32.axAudit.AUDIT_STANDARD_REPORT.png");
            m_images32.Add(Png32.BUILD_OPEN_SCRIPTS_DB, "SelsaRen.Common.Images._32x32.axBuild.BUILD_OPEN_SCRIPTS_DB.png");
            m_images32.Add(Png32.BUILD_SAVE_SCRIPTS_DB, "SelsaRen.Common.Images._32x32.axBuild.BUILD_SAVE_SCRIPTS_DB.png");
            m_images32.Add(Png32.DOCUMENTS_MULTY, "SelsaRen.Common.Images._32x32.axClean.DOCUMENTS_MULTY.png");
            m_images32.Add(Png32.REFERENCE_GRAPH, "SelsaRen.Common.Images._32x32.axClean.REFERENCE_GRAPH.png");
            m_images32.Add(Png32.REFERENCES, "SelsaRen.Common.Images._32x32.axClean.REFERENCES.png");
            m_images32.Add(Png32.CUSTOM_TEXT, "SelsaRen.Common.Images._32x32.axDoc.CUSTOM_TEXT.png");
            m_images32.Add(Png32.NAMING, "SelsaRen.Common.Images._32x32.axDoc.NAMING.png");
            m_images32.Add(Png32.STYLE, "SelsaRen.Common.Images._32x32.axDoc.STYLE.png");
            // Many keys in this group, such as BULK_FILE, also exist in Png16 with a name under
            // the 16-pixel tree. The two entries live in different tables and are read by
            // different loops, so either can change without affecting the other.
            m_images32.Add(Png32.BULK_FILE, "SelsaRen.Common.Images._32x32.axLog.BULK_FILE.png");
            m_images32.Add(Png32.BULK_OUTPUT, "SelsaRen.Common.Images._32x32.axLog.BULK_OUTPUT.png");
            m_images32.Add(Png32.CSV_OUTPUT, "SelsaRen.Common.Images._32x32.axLog.CSV_OUTPUT.png");
            m_images32.Add(Png32.DML_REDO, "SelsaRen.Common.Images._32x32.axLog.DML_REDO.png");
            m_images32.Add(Png32.DML_UNDO, "SelsaRen.Common.Images._32x32.axLog.DML_UNDO.png");
            m_images32.Add(Png32.FILE_OUTPUT, "SelsaRen.Common.Images._32x32.axLog.FILE_OUTPUT.png");
            m_images32.Add(Png32.GRID_OUTPUT, "SelsaRen.Common.Images._32x32.axLog.GRID_OUTPUT.png");
            m_images32.Add(Png32.HTML_OUTPUT, "SelsaRen.Common.Images._32x32.axLog.HTML_OUTPUT.png");
            m_images32.Add(Png32.LOGFILE, "SelsaRen.Common.Images._32x32.axLog.LOGFILE.png");
            m_images32.Add(Png32.LOGFILE_DETACH, "SelsaRen.Common.Images._32x32.axLog.LOGFILE_DETACH.png");
            m_images32.Add(Png32.LOGFILE_DETACHED, "SelsaRen.Common.Images._32x32.axLog.LOGFILE_DETACHED.png");
            m_images32.Add(Png32.OPERATION_DETAILS, "SelsaRen.Common.Images._32x32.axLog.OPERATION_DETAILS.png");
            m_images32.Add(Png32.OUTPUT_FROM_GRID, "SelsaRen.Common.Images._32x32.axLog.OUTPUT_FROM_GRID.png");
            m_images32.Add(Png32.ROW_DETAILS, "SelsaRen.Common.Images._32x32.axLog.ROW_DETAILS.png");
            m_images32.Add(Png32.ROW_HISTORY, "SelsaRen.Common.Images._32x32.axLog.ROW_HISTORY.png");
            m_images32.Add(Png32.SCRIPT_DATABASE_OUTPUT, "SelsaRen.Common.Images._32x32.axLog.SCRIPT_DATABASE_OUTPUT.png");
            m_images32.Add(Png32.SCRIPT_FILE, "SelsaRen.Common.Images._32x32.axLog.SCRIPT_FILE.png");
            m_images32.Add(Png32.SELECT_SIMILAR_ROWS, "SelsaRen.Common.Images._32x32.axLog.SELECT_SIMILAR_ROWS.png");
            m_images32.Add(Png32.TRANSACTION_INFO, "SelsaRen.Common.Images._32x32.axLog.TRANSACTION_INFO.png");
            m_images32.Add(Png32.XML_OUTPUT, "SelsaRen.Common.Images._32x32.axLog.XML_OUTPUT.png");
            m_images32.Add(Png32.ROW_INSERT, "SelsaRen.Common.Images._32x32.axLog.ROW_INSERT.png");
            m_images32.Add(Png32.ROW_UPDATE, "SelsaRen.Common.Images._32x32.axLog.ROW_UPDATE.png");
            m_images32.Add(Png32.ROW_DELETE, "SelsaRen.Common.Images._32x32.axLog.ROW_DELETE.png");
            // Every entry costs one decode at the first Instance read. It costs a second decode if
            // the Png32 indexer is later asked for the same key, because the list and the indexer
            // cache never share Image objects.
            m_images32.Add(Png32.SEARCH_TITLE, "SelsaRen.Common.Images._32x32.axSearch.SEARCH_TITLE.png");
            m_images32.Add(Png32.SEARCH_MY_COMPUTER, "SelsaRen.Common.Images._32x32.axSearch.SEARCH_MY_COMPUTER.png");
            m_images32.Add(Png32.SEARCH_STORAGE, "SelsaRen.Common.Images._32x32.axSearch.SEARCH_STORAGE.png");
            m_images32.Add(Png32.RESTORE_TITLE, "SelsaRen.Common.Images._32x32.axRestore.RESTORE_TITLE.png");
            // Hashtable.Add is used rather than the indexer setter, so listing a key twice throws
            // ArgumentException while the constructor runs. Instance then stays null, and every
            // later read repeats the failing construction.
            m_images32.Add(Png32.ADD_DATABASE_ENGINE, "SelsaRen.Common.Images._32x32.Database_Server.ADD_DATABASE_ENGINE.png");
            m_images32.Add(Png32.ADD_SSIS_ENGINE, "SelsaRen.Common.Images._32x32.Database_Server.ADD_SSIS_ENGINE.png");
            m_images32.Add(Png32.DATABASE_DETAILS, "SelsaRen.Common.Images._32x32.Database_Server.DATABASE_DETAILS.png");
            m_images32.Add(Png32.DATABASE_DOUBLE, "SelsaRen.Common.Images._32x32.Database_Server.DATABASE_DOUBLE.png");
            m_images32.Add(Png32.DATABASE_DROP, "SelsaRen.Common.Images._32x32.Database_Server.DATABASE_DROP.png");
            m_images32.Add(Png32.DATABASE_ENGINE, "SelsaRen.Common.Images._32x32.Database_Server.DATABASE_ENGINE.png");
            m_images32.Add(Png32.DATABASE_TRIPLE, "SelsaRen.Common.Images._32x32.Database_Server.DATABASE_TRIPLE.png");
            m_images32.Add(Png32.LOGIN, "SelsaRen.Common.Images._32x32.Database_Server.LOGIN.png");
            m_images32.Add(Png32.RECOVER_CORRUPTED_DATABASE, "SelsaRen.Common.Images._32x32.Database_Server.RECOVER_CORRUPTED_DATABASE.png");
            // The string decides which picture is shown, not the key. Nothing here checks that
            // names are unique: two keys pointing at the same name would each decode their own
            // copy and take their own positions.
            m_images32.Add(Png32.EDIT_COPY, "SelsaRen.Common.Images._32x32.Edit_Menu.EDIT_COPY.png");
            m_images32.Add(Png32.EDIT_CUT, "SelsaRen.Common.Images._32x32.Edit_Menu.EDIT_CUT.png");
            m_images32.Add(Png32.EDIT_FIND, "SelsaRen.Common.Images._32x32.Edit_Menu.EDIT_FIND.png");
            m_images32.Add(Png32.EDIT_PASTE, "SelsaRen.Common.Images._32x32.Edit_Menu.EDIT_PASTE.png");
            m_images32.Add(Png32.EDIT_REPLACE, "SelsaRen.Common.Images._32x32.Edit_Menu.EDIT_REPLACE.png");
            m_images32.Add(Png32.EXPORT_DATASOURCE, "SelsaRen.Common.Images._32x32.Export.EXPORT_DATASOURCE.png");
            m_images32.Add(Png32.EXPORT_TO_CSV, "SelsaRen.Common.Images._32x32.Export.EXPORT_TO_CSV.png");
            m_images32.Add(Png32.EXPORT_TO_FILE, "SelsaRen.Common.Images._32x32.Export.EXPORT_TO_FILE.png");
            m_images32.Add(Png32.EXPORT_TO_HTML, "SelsaRen.Common.Images._32x32.Export.EXPORT_TO_HTML.png");
            m_images32.Add(Png32.EXPORT_TO_HTML_FILES, "SelsaRen.Common.Images._32x32.Export.EXPORT_TO_HTML_FILES.png");
            m_images32.Add(Png32.EXPORT_TO_XML, "SelsaRen.Common.Images._32x32.Export.EXPORT_TO_XML.png");
            m_images32.Add(Png32.OPEN_IN_BROWSER, "SelsaRen.Common.Images._32x32.Export.OPEN_IN_BROWSER.png");
            // Names end in .png, but nothing here checks the extension. The stream that the lookup
            // returns is decoded by GDI+ in the constructor and by Image.FromStream in the
            // indexer, so any format those accept would load.
            m_images32.Add(Png32.ADD_SQL_FILE, "SelsaRen.Common.Images._32x32.File_Formats.ADD_SQL_FILE.png");
            m_images32.Add(Png32.CSV, "SelsaRen.Common.Images._32x32.File_Formats.CSV.png");
            m_images32.Add(Png32.HTML, "SelsaRen.Common.Images._32x32.File_Formats.HTML.png");
            m_images32.Add(Png32.REMOVE_SQL_FILE, "SelsaRen.Common.Images._32x32.File_Formats.REMOVE_SQL_FILE.png");
            m_images32.Add(Png32.SQL_FILE, "SelsaRen.Common.Images._32x32.File_Formats.SQL_FILE.png");
            m_images32.Add(Png32.SQL_FILE_EDIT, "SelsaRen.Common.Images._32x32.File_Formats.SQL_FILE_EDIT.png");
            m_images32.Add(Png32.VS_SOLUTION, "SelsaRen.Common.Images._32x32.File_Formats.VS_SOLUTION.png");
            m_images32.Add(Png32.XML, "SelsaRen.Common.Images._32x32.File_Formats.XML.png");
            m_images32.Add(Png32.OPEN_LIST, "SelsaRen.Common.Images._32x32.File_Menu.OPEN_LIST.png");
            m_images32.Add(Png32.PRINT, "SelsaRen.Common.Images._32x32.File_Menu.PRINT.png");
            m_images32.Add(Png32.PRINT_PREVIEW, "SelsaRen.Common.Images._32x32.File_Menu.PRINT_PREVIEW.png");
            m_images32.Add(Png32.SAVE, "SelsaRen.Common.Images._32x32.File_Menu.SAVE.png");
            m_images32.Add(Png32.SAVE_AS, "SelsaRen.Common.Images._32x32.File_Menu.SAVE_AS.png");
            m_images32.Add(Png32.SAVE_LIST, "SelsaRen.Common.Images._32x32.File_Menu.SAVE_LIST.png");
            m_images32.Add(Png32.FILE_NEW, "SelsaRen.Common.Images._32x32.Files_and_Folders.FILE_NEW.png");
            m_images32.Add(Png32.FOLDER_CLOSE, "SelsaRen.Common.Images._32x32.Files_and_Folders.FOLDER_CLOSE.png");
            m_images32.Add(Png32.FOLDER_CLOSED, "SelsaRen.Common.Images._32x32.Files_and_Folders.FOLDER_CLOSED.png");
            m_images32.Add(Png32.FOLDER_OPEN, "SelsaRen.Common.Images._32x32.Files_and_Folders.FOLDER_OPEN.png");
            m_images32.Add(Png32.FOLDER_OPENED, "SelsaRen.Common.Images._32x32.Files_and_Folders.FOLDER_OPENED.png");
            m_images32.Add(Png32.SCRIPT_FOLDER, "SelsaRen.Common.Images._32x32.Files_and_Folders.SCRIPT_FOLDER.png");
            m_images32.Add(Png32.COLUMN_AUTOSIZE, "SelsaRen.Common.Images._32x32.Grid.COLUMN_AUTOSIZE.png");
            m_images32.Add(Png32.COLUMN_SORTING, "SelsaRen.Common.Images._32x32.Grid.COLUMN_SORTING.png");
            m_images32.Add(Png32.GRID, "SelsaRen.Common.Images._32x32.Grid.GRID.png");
            m_images32.Add(Png32.GRID_CENTERED, "SelsaRen.Common.Images._32x32.Grid.GRID_CENTERED.png");
            m_images32.Add(Png32.GRID_FILTER, "SelsaRen.Common.Images._32x32.Grid.GRID_FILTER.png");
            m_images32.Add(Png32.GRID_LEFT_ALIGNED, "SelsaRen.Common.Images._32x32.Grid.GRID_LEFT_ALIGNED.png");
            m_images32.Add(Png32.GROUP_BY, "SelsaRen.Common.Images._32x32.Grid.GROUP_BY.png");
            m_images32.Add(Png32.GROUP_BY_TYPE, "SelsaRen.Common.Images._32x32.Grid.GROUP_BY_TYPE.png");
            // Each PNG under _32x32 needs to be 32 pixels wide for one key to take exactly one
            // position. The native add splits a wider bitmap into several 32-pixel images, which
            // shifts every later position, while only the managed fallback scales an image to the
            // cell size.
            m_images32.Add(Png32.ACTIVATE, "SelsaRen.Common.Images._32x32.Help.ACTIVATE.png");
            m_images32.Add(Png32.CHECK_UPDATES, "SelsaRen.Common.Images._32x32.Help.CHECK_UPDATES.png");
            m_images32.Add(Png32.CONTACT_US_PHONE, "SelsaRen.Common.Images._32x32.Help.CONTACT_US_PHONE.png");
            m_images32.Add(Png32.EVALUATE, "SelsaRen.Common.Images._32x32.Help.EVALUATE.png");
            m_images32.Add(Png32.FAQ, "SelsaRen.Common.Images._32x32.Help.FAQ.png");
            m_images32.Add(Png32.FAQS, "SelsaRen.Common.Images._32x32.Help.FAQS.png");
            m_images32.Add(Png32.FORUM, "SelsaRen.Common.Images._32x32.Help.FORUM.png");
            m_images32.Add(Png32.HELP, "SelsaRen.Common.Images._32x32.Help.HELP.png");
            m_images32.Add(Png32.INFORMATION_BLUE, "SelsaRen.Common.Images._32x32.Help.INFORMATION_BLUE.png");
            m_images32.Add(Png32.KNOWLEDGEBASE, "SelsaRen.Common.Images._32x32.Help.KNOWLEDGEBASE.png");
            m_images32.Add(Png32.PRODUCT_VIDEO, "SelsaRen.Common.Images._32x32.Help.PRODUCT_VIDEO.png");
            m_images32.Add(Png32.PRODUCT_ACTIVATION, "SelsaRen.Common.Images._32x32.Help.PRODUCT_ACTIVATION.png");
            m_images32.Add(Png32.PURCHASE, "SelsaRen.Common.Images._32x32.Help.PURCHASE.png");
            m_images32.Add(Png32.REQUEST_FOR_KEY, "SelsaRen.Common.Images._32x32.Help.REQUEST_FOR_KEY.png");
            m_images32.Add(Png32.TRAINING, "SelsaRen.Common.Images._32x32.Help.TRAINING.png");
            m_images32.Add(Png32.TROUBLESHOOTING, "SelsaRen.Common.Images._32x32.Help.TROUBLESHOOTING.png");
            m_images32.Add(Png32.COLUMN, "SelsaRen.Common.Images._32x32.Misc.COLUMN.png");
            m_images32.Add(Png32.COMMAND_LINK_ARROW, "SelsaRen.Common.Images._32x32.Misc.COMMAND_LINK_ARROW.png");
            m_images32.Add(Png32.FUNCTION_PARAMETER, "SelsaRen.Common.Images._32x32.Misc.FUNCTION_PARAMETER.png");
            m_images32.Add(Png32.JOIN_CONDITION, "SelsaRen.Common.Images._32x32.Misc.JOIN_CONDITION.png");
            m_images32.Add(Png32.PROCEDURE_PARAMETER, "SelsaRen.Common.Images._32x32.Misc.PROCEDURE_PARAMETER.png");
            m_images32.Add(Png32.TIME_CONSUMING, "SelsaRen.Common.Images._32x32.Misc.TIME_CONSUMING.png");
            m_images32.Add(Png32.TIME_FILTER, "SelsaRen.Common.Images._32x32.Misc.TIME_FILTER.png");
            // Nothing in this class adds to or removes from either table after SetupIndex returns.
            // The key set is fixed for the life of the instance, and any change to it needs a new
            // instance through ReleaseImages.
            m_images32.Add(Png32.SELSAREN_TABLE, "SelsaRen.Common.Images._32x32.Objects.SELSAREN_TABLE.png");
            m_images32.Add(Png32.BACKUPSETS, "SelsaRen.Common.Images._32x32.Objects.BACKUPSETS.png");
            m_images32.Add(Png32.OBJECT_ALERT, "SelsaRen.Common.Images._32x32.Objects.OBJECT_ALERT.png");
            m_images32.Add(Png32.OBJECT_APPLICATION_ROLE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_APPLICATION_ROLE.png");
            m_images32.Add(Png32.OBJECT_ASSEMBLY, "SelsaRen.Common.Images._32x32.Objects.OBJECT_ASSEMBLY.png");
            m_images32.Add(Png32.OBJECT_ASYMMETRIC, "SelsaRen.Common.Images._32x32.Objects.OBJECT_ASYMMETRIC.png");
            m_images32.Add(Png32.OBJECT_BACKUP_DEVICE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_BACKUP_DEVICE.png");
            m_images32.Add(Png32.OBJECT_CERTIFICATE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_CERTIFICATE.png");
            m_images32.Add(Png32.OBJECT_CONTRACT, "SelsaRen.Common.Images._32x32.Objects.OBJECT_CONTRACT.png");
            m_images32.Add(Png32.OBJECT_CREDENTIAL, "SelsaRen.Common.Images._32x32.Objects.OBJECT_CREDENTIAL.png");
            m_images32.Add(Png32.OBJECT_DATATYPE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_DATATYPE.png");
            m_images32.Add(Png32.OBJECT_DDL_TRIGGER, "SelsaRen.Common.Images._32x32.Objects.OBJECT_DDL_TRIGGER.png");
            m_images32.Add(Png32.OBJECT_DEFAULT, "SelsaRen.Common.Images._32x32.Objects.OBJECT_DEFAULT.png");
            m_images32.Add(Png32.OBJECT_EVENT_NOTIFY, "SelsaRen.Common.Images._32x32.Objects.OBJECT_EVENT_NOTIFY.png");
            m_images32.Add(Png32.OBJECT_FILEGROUP, "SelsaRen.Common.Images._32x32.Objects.OBJECT_FILEGROUP.png");
            m_images32.Add(Png32.OBJECT_FULLTEXT_CATALOG, "SelsaRen.Common.Images._32x32.Objects.OBJECT_FULLTEXT_CATALOG.png");
            m_images32.Add(Png32.OBJECT_FULLTEXT_STOPLIST, "SelsaRen.Common.Images._32x32.Objects.OBJECT_FULLTEXT_STOPLIST.png");
            m_images32.Add(Png32.OBJECT_FULLTEXT_STOPWORD, "SelsaRen.Common.Images._32x32.Objects.OBJECT_FULLTEXT_STOPWORD.png");
            m_images32.Add(Png32.OBJECT_FUNCTION, "SelsaRen.Common.Images._32x32.Objects.OBJECT_FUNCTION.png");
            m_images32.Add(Png32.OBJECT_FUNCTION_SCALAR, "SelsaRen.Common.Images._32x32.Objects.OBJECT_FUNCTION_SCALAR.png");
            m_images32.Add(Png32.OBJECT_FUNCTION_TABLE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_FUNCTION_TABLE.png");
            m_images32.Add(Png32.OBJECT_JOB, "SelsaRen.Common.Images._32x32.Objects.OBJECT_JOB.png");
            m_images32.Add(Png32.OBJECT_LINKED_SERVER, "SelsaRen.Common.Images._32x32.Objects.OBJECT_LINKED_SERVER.png");
            m_images32.Add(Png32.OBJECT_MESSAGE_TYPE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_MESSAGE_TYPE.png");
            m_images32.Add(Png32.OBJECT_OPERATOR, "SelsaRen.Common.Images._32x32.Objects.OBJECT_OPERATOR.png");
            m_images32.Add(Png32.OBJECT_PARTITION_FUNCTION, "SelsaRen.Common.Images._32x32.Objects.OBJECT_PARTITION_FUNCTION.png");
            m_images32.Add(Png32.OBJECT_PARTITION_SCHEME, "SelsaRen.Common.Images._32x32.Objects.OBJECT_PARTITION_SCHEME.png");
            m_images32.Add(Png32.OBJECT_PROCEDURE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_PROCEDURE.png");
            m_images32.Add(Png32.OBJECT_QUEUE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_QUEUE.png");
            m_images32.Add(Png32.OBJECT_REMOTE_SERVICE_BINDING, "SelsaRen.Common.Images._32x32.Objects.OBJECT_REMOTE_SERVICE_BINDING.png");
            m_images32.Add(Png32.OBJECT_ROLE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_ROLE.png");
            m_images32.Add(Png32.OBJECT_ROUTE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_ROUTE.png");
            m_images32.Add(Png32.OBJECT_RULE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_RULE.png");
            m_images32.Add(Png32.OBJECT_SCHEMA, "SelsaRen.Common.Images._32x32.Objects.OBJECT_SCHEMA.png");
            m_images32.Add(Png32.OBJECT_SEARCH_PROPERTY_LIST, "SelsaRen.Common.Images._32x32.Objects.OBJECT_SEARCH_PROPERTY_LIST.png");
            m_images32.Add(Png32.OBJECT_SEQUENCE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_SEQUENCE.png");
            m_images32.Add(Png32.OBJECT_SERVER_ROLE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_SERVER_ROLE.png");
            m_images32.Add(Png32.OBJECT_SERVICE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_SERVICE.png");
            m_images32.Add(Png32.OBJECT_SYMMETRIC, "SelsaRen.Common.Images._32x32.Objects.OBJECT_SYMMETRIC.png");
            m_images32.Add(Png32.OBJECT_SYNONYM, "SelsaRen.Common.Images._32x32.Objects.OBJECT_SYNONYM.png");
            m_images32.Add(Png32.OBJECT_TABLE, "SelsaRen.Common.Images._32x32.Objects.OBJECT_TABLE.png");
            m_images32.Add(Png32.OBJECT_TRIGGER_DISABLED, "SelsaRen.Common.Images._32x32.Objects.OBJECT_TRIGGER_DISABLED.png");
            m_images32.Add(Png32.OBJECT_TRIGGER_ENABLED, "SelsaRen.Common.Images._32x32.Objects.OBJECT_TRIGGER_ENABLED.png");
            m_images32.Add(Png32.OBJECT_TRIGGER, "SelsaRen.Common.Images._32x32.Objects.OBJECT_TRIGGER.png");
            m_images32.Add(Png32.OBJECT_USER, "SelsaRen.Common.Images._32x32.Objects.OBJECT_USER.png");
            m_images32.Add(Png32.OBJECT_VIEW, "SelsaRen.Common.Images._32x32.Objects.OBJECT_VIEW.png");
            m_images32.Add(Png32.OBJECT_XML_SCHEMA_COLLECTION, "SelsaRen.Common.Images._32x32.Objects.OBJECT_XML_SCHEMA_COLLECTION.png");
            m_images32.Add(Png32.PACKAGE, "SelsaRen.Common.Images._32x32.Objects.PACKAGE.png");
            m_images32.Add(Png32.PACKAGE_DETAILS, "SelsaRen.Common.Images._32x32.Objects.PACKAGE_DETAILS.png");
            m_images32.Add(Png32.SQL_SERVER_PACKAGES, "SelsaRen.Common.Images._32x32.Objects.SQL_SERVER_PACKAGES.png");
            m_images32.Add(Png32.SYSTEM_TABLE, "SelsaRen.Common.Images._32x32.Objects.SYSTEM_TABLE.png");
            // SetupIndex runs from the constructor and the tables belong to the instance. Every
            // instance built after ReleaseImages therefore fills its tables again from these same
            // strings.
            m_images32.Add(Png32.PACKAGE_CS, "SelsaRen.Common.Images._32x32.Packages.PACKAGE_CS.png");
            m_images32.Add(Png32.PACKAGE_EXE, "SelsaRen.Common.Images._32x32.Packages.PACKAGE_EXE.png");
            m_images32.Add(Png32.PACKAGE_OPTIONS, "SelsaRen.Common.Images._32x32.Packages.PACKAGE_OPTIONS.png");
            m_images32.Add(Png32.NEW_PROJECT, "SelsaRen.Common.Images._32x32.Projects.NEW_PROJECT.png");
            m_images32.Add(Png32.PROJECT_CHECKMARK, "SelsaRen.Common.Images._32x32.Projects.PROJECT_CHECKMARK.png");
            m_images32.Add(Png32.PROJECT_PENCIL, "SelsaRen.Common.Images._32x32.Projects.PROJECT_PENCIL.png");
            m_images32.Add(Png32.SINGLE_PROJECT, "SelsaRen.Common.Images._32x32.Projects.SINGLE_PROJECT.png");
            m_images32.Add(Png32.FORMATTING_OPTIONS, "SelsaRen.Common.Images._32x32.Script.FORMATTING_OPTIONS.png");
            m_images32.Add(Png32.SCRIPT_DATA, "SelsaRen.Common.Images._32x32.Script.SCRIPT_DATA.png");
            m_images32.Add(Png32.SCRIPT_DATA_OPTIONS, "SelsaRen.Common.Images._32x32.Script.SCRIPT_DATA_OPTIONS.png");
            m_images32.Add(Png32.SCRIPT_OBJECT_TAGS, "SelsaRen.Common.Images._32x32.Script.SCRIPT_OBJECT_TAGS.png");
            m_images32.Add(Png32.SCRIPT_REDO_ACTION, "SelsaRen.Common.Images._32x32.Script.SCRIPT_REDO_ACTION.png");
            m_images32.Add(Png32.SCRIPT_STRUCTURE, "SelsaRen.Common.Images._32x32.Script.SCRIPT_STRUCTURE.png");
            m_images32.Add(Png32.SCRIPT_STRUCTURE_AND_DATA, "SelsaRen.Common.Images._32x32.Script.SCRIPT_STRUCTURE_AND_DATA.png");
            m_images32.Add(Png32.SCRIPT_STRUCTURE_OPTIONS, "SelsaRen.Common.Images._32x32.Script.SCRIPT_STRUCTURE_OPTIONS.png");
            m_images32.Add(Png32.SCRIPT_TAGS, "SelsaRen.Common.Images._32x32.Script.SCRIPT_TAGS.png");
            m_images32.Add(Png32.SCRIPT_UNDO, "SelsaRen.Common.Images._32x32.Script.SCRIPT_UNDO.png");
            m_images32.Add(Png32.SCRIPTS, "SelsaRen.Common.Images._32x32.Script.SCRIPTS.png");
            m_images32.Add(Png32.SELECT_SCRIPTING_MODE, "SelsaRen.Common.Images._32x32.Script.SELECT_SCRIPTING_MODE.png");
            // The loader uses only the string, so the folder segment and the key's own prefix need
            // not agree. Only the full string has to match the embedded resource's name.
            m_images32.Add(Png32.SSMS_APPROLE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_APPROLE.png");
            m_images32.Add(Png32.SSMS_ASSEMBLY, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_ASSEMBLY.png");
            m_images32.Add(Png32.SSMS_CONTRACT, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_CONTRACT.png");
            m_images32.Add(Png32.SSMS_DATATYPE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_DATATYPE.png");
            m_images32.Add(Png32.SSMS_DDLTRIGGER, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_DDLTRIGGER.png");
            m_images32.Add(Png32.SSMS_DEFAULT, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_DEFAULT.png");
            m_images32.Add(Png32.SSMS_FULLTEXTCATALOG, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_FULLTEXTCATALOG.png");
            m_images32.Add(Png32.SSMS_FULLTEXTSTOPLIST, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_FULLTEXTSTOPLIST.png");
            m_images32.Add(Png32.SSMS_MESSAGETYPE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_MESSAGETYPE.png");
            m_images32.Add(Png32.SSMS_PARTIOTIONSCHEME, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_PARTIOTIONSCHEME.png");
            m_images32.Add(Png32.SSMS_PARTITIONFUNCTION, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_PARTITIONFUNCTION.png");
            m_images32.Add(Png32.SSMS_PROCEDURE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_PROCEDURE.png");
            m_images32.Add(Png32.SSMS_QUEUE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_QUEUE.png");
            m_images32.Add(Png32.SSMS_REMOVESERVICEBINDING, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_REMOVESERVICEBINDING.png");
            m_images32.Add(Png32.SSMS_ROLE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_ROLE.png");
            m_images32.Add(Png32.SSMS_ROUTE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_ROUTE.png");
            m_images32.Add(Png32.SSMS_RULE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_RULE.png");
            m_images32.Add(Png32.SSMS_SCALAR_FUNCTION, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_SCALAR_FUNCTION.png");
            m_images32.Add(Png32.SSMS_SCHEMA, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_SCHEMA.png");
            m_images32.Add(Png32.SSMS_SEARCHPROPERTYLIST, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_SEARCHPROPERTYLIST.png");
            m_images32.Add(Png32.SSMS_SEQUENCE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_SEQUENCE.png");
            m_images32.Add(Png32.SSMS_SERVICE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_SERVICE.png");
            m_images32.Add(Png32.SSMS_SYNONYM, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_SYNONYM.png");
            m_images32.Add(Png32.SSMS_TABLE, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_TABLE.png");
            m_images32.Add(Png32.SSMS_TABLE_FUNCTION, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_TABLE_FUNCTION.png");
            m_images32.Add(Png32.SSMS_TRIGGER, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_TRIGGER.png");
            m_images32.Add(Png32.SSMS_VIEW, "SelsaRen.Common.Images._32x32.SSIS_IMAGES.SSMS_VIEW.png");
            // This is the last 32-pixel entry. The table's size at this point sets the upper bound
            // of the constructor's Png32 loop.
            m_images32.Add(Png32.EXTENDED_PROPERTY_EDITOR, "SelsaRen.Common.Images._32x32.Tools.EXTENDED_PROPERTY_EDITOR.png");
            m_images32.Add(Png32.SELECT_OBJECTS, "SelsaRen.Common.Images._32x32.Tools.SELECT_OBJECTS.png");
            m_images32.Add(Png32.SELECT_OUTPUT_TYPE, "SelsaRen.Common.Images._32x32.Tools.SELECT_OUTPUT_TYPE.png");

            // 16x16 image indexes
            m_images16.Add(Png16.COMPLETE, "SelsaRen.Common.Images.Addins.COMPLETE.png");
            // The 16 x 16 resources have no size folder. They sit directly under
            // SelsaRen.Common.Images in per-group folders, so a 32 x 32 path cannot be reused by
            // dropping a segment.
            m_images16.Add(Png16.PROFILE, "SelsaRen.Common.Images.Addins.PROFILE.png");
            // The Png16 table is filled after the Png32 table, but the order of the two blocks
            // does not matter, since neither loop starts until SetupIndex has returned.
            m_images16.Add(Png16.REFACTOR, "SelsaRen.Common.Images.Addins.REFACTOR.png");
            m_images16.Add(Png16.VERSION_ADDIN, "SelsaRen.Common.Images.Addins.VERSION_ADDIN.png");
            // These 16-pixel entries nest one level deeper, under Addins.SSIS_IMAGES, while their
            // 32-pixel counterparts sit under _32x32.SSIS_IMAGES. Nesting depth has no effect on
            // loading, since the whole string is passed through as it is.
            m_images16.Add(Png16.SSMS_APPROLE, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_APPROLE.png");
            m_images16.Add(Png16.SSMS_ASSEMBLY, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_ASSEMBLY.png");
            m_images16.Add(Png16.SSMS_CONTRACT, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_CONTRACT.png");
            m_images16.Add(Png16.SSMS_DATATYPE, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_DATATYPE.png");
            m_images16.Add(Png16.SSMS_DDLTRIGGER, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_DDLTRIGGER.png");
            m_images16.Add(Png16.SSMS_DEFAULT, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_DEFAULT.png");
            m_images16.Add(Png16.SSMS_FULLTEXTCATALOG, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_FULLTEXTCATALOG.png");
            m_images16.Add(Png16.SSMS_FULLTEXTSTOPLIST, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_FULLTEXTSTOPLIST.png");
            m_images16.Add(Png16.SSMS_MESSAGETYPE, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_MESSAGETYPE.png");
            m_images16.Add(Png16.SSMS_PARTIOTIONSCHEME, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_PARTIOTIONSCHEME.png");
            m_images16.Add(Png16.SSMS_PARTITIONFUNCTION, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_PARTITIONFUNCTION.png");
            m_images16.Add(Png16.SSMS_PROCEDURE, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_PROCEDURE.png");
            m_images16.Add(Png16.SSMS_QUEUE, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_QUEUE.png");
            m_images16.Add(Png16.SSMS_REMOVESERVICEBINDING, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_REMOVESERVICEBINDING.png");
            m_images16.Add(Png16.SSMS_ROLE, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_ROLE.png");
            m_images16.Add(Png16.SSMS_ROUTE, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_ROUTE.png");
            m_images16.Add(Png16.SSMS_SCALAR_FUNCTION, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_SCALAR_FUNCTION.png");
            m_images16.Add(Png16.SSMS_SCHEMA, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_SCHEMA.png");
            m_images16.Add(Png16.SSMS_SEARCHPROPERTYLIST, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_SEARCHPROPERTYLIST.png");
            m_images16.Add(Png16.SSMS_SEQUENCE, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_SEQUENCE.png");
            m_images16.Add(Png16.SSMS_SERVICE, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_SERVICE.png");
            m_images16.Add(Png16.SSMS_SYNONYM, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_SYNONYM.png");
            m_images16.Add(Png16.SSMS_TABLE, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_TABLE.png");
            m_images16.Add(Png16.SSMS_TABLE_FUNCTION, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_TABLE_FUNCTION.png");
            m_images16.Add(Png16.SSMS_TRIGGER, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_TRIGGER.png");
            m_images16.Add(Png16.SSMS_VIEW, "SelsaRen.Common.Images.Addins.SSIS_IMAGES.SSMS_VIEW.png");
            // Keys such as AUDIT_TRIGGER_INSERT exist only in Png16. A key in one enum never needs
            // a twin in the other, because each loop reads only its own table.
            m_images16.Add(Png16.AUDIT_AGGREGATE_REPORT, "SelsaRen.Common.Images.axAudit.AUDIT_AGGREGATE_REPORT.png");
            m_images16.Add(Png16.AUDIT_RETRIEVE_FILE, "SelsaRen.Common.Images.axAudit.AUDIT_RETRIEVE_FILE.png");
            m_images16.Add(Png16.AUDIT_SAVE_FILE, "SelsaRen.Common.Images.axAudit.AUDIT_SAVE_FILE.png");
            m_images16.Add(Png16.AUDIT_STANDARD_REPORT, "SelsaRen.Common.Images.axAudit.AUDIT_STANDARD_REPORT.png");
            m_images16.Add(Png16.AUDIT_TRIGGER_DELETE, "SelsaRen.Common.Images.axAudit.AUDIT_TRIGGER_DELETE.png");
            m_images16.Add(Png16.AUDIT_TRIGGER_INSERT, "SelsaRen.Common.Images.axAudit.AUDIT_TRIGGER_INSERT.png");
            m_images16.Add(Png16.AUDIT_TRIGGER_UPDATE, "SelsaRen.Common.Images.axAudit.AUDIT_TRIGGER_UPDATE.png");
            m_images16.Add(Png16.BUILD_OPEN_SCRIPTS_DB, "SelsaRen.Common.Images.axBuild.BUILD_OPEN_SCRIPTS_DB.png");
            m_images16.Add(Png16.BUILD_SAVE_SCRIPTS_DB, "SelsaRen.Common.Images.axBuild.BUILD_SAVE_SCRIPTS_DB.png");
            m_images16.Add(Png16.DOCUMENTS_MULTY, "SelsaRen.Common.Images.axClean.DOCUMENTS_MULTY.png");
            m_images16.Add(Png16.REFERENCE_GRAPH, "SelsaRen.Common.Images.axClean.REFERENCE_GRAPH.png");
            m_images16.Add(Png16.REFERENCES, "SelsaRen.Common.Images.axClean.REFERENCES.png");
            // Each of these keys becomes one position in ImageList16. Any list index stored
            // outside this class stays valid only while the Png16 numbering stays the same.
            m_images16.Add(Png16.DIFF_EQUAL, "SelsaRen.Common.Images.axDiff.DIFF_EQUAL.png");
            m_images16.Add(Png16.DIFF_MASTER, "SelsaRen.Common.Images.axDiff.DIFF_MASTER.png");
            m_images16.Add(Png16.DIFF_MASTER_SQUARE, "SelsaRen.Common.Images.axDiff.DIFF_MASTER_SQUARE.png");
            m_images16.Add(Png16.DIFF_NO_EQUAL, "SelsaRen.Common.Images.axDiff.DIFF_NO_EQUAL.png");
            m_images16.Add(Png16.DIFF_TARGET, "SelsaRen.Common.Images.axDiff.DIFF_TARGET.png");
            m_images16.Add(Png16.DIFF_TARGET_SQUARE, "SelsaRen.Common.Images.axDiff.DIFF_TARGET_SQUARE.png");
            m_images16.Add(Png16.IGNORED_OTHER, "SelsaRen.Common.Images.axDiff.IGNORED_OTHER.png");
            m_images16.Add(Png16.IGNORED_TABLE, "SelsaRen.Common.Images.axDiff.IGNORED_TABLE.png");
            m_images16.Add(Png16.INCOMPARABLE_TABLES, "SelsaRen.Common.Images.axDiff.INCOMPARABLE_TABLES.png");
            m_images16.Add(Png16.NEXT_DIFF_CELL, "SelsaRen.Common.Images.axDiff.NEXT_DIFF_CELL.png");
            m_images16.Add(Png16.NEXT_DIFF_ROW, "SelsaRen.Common.Images.axDiff.NEXT_DIFF_ROW.png");
            m_images16.Add(Png16.PREV_DIFF_CELL, "SelsaRen.Common.Images.axDiff.PREV_DIFF_CELL.png");
            m_images16.Add(Png16.PREV_DIFF_ROW, "SelsaRen.Common.Images.axDiff.PREV_DIFF_ROW.png");
            m_images16.Add(Png16.VIEW_DATA_DIFFERENCES, "SelsaRen.Common.Images.axDiff.VIEW_DATA_DIFFERENCES.png");
            m_images16.Add(Png16.CUSTOM_TEXT, "SelsaRen.Common.Images.axDoc.CUSTOM_TEXT.png");
            m_images16.Add(Png16.NAMING, "SelsaRen.Common.Images.axDoc.NAMING.png");
            m_images16.Add(Png16.STYLE, "SelsaRen.Common.Images.axDoc.STYLE.png");
            // If the native add fails for any of these, the managed path takes over. A PNG that
            // GDI+ can decode therefore still reaches the list, and only a name whose lookup
            // returns null ends up as a blank placeholder at its position.
            m_images16.Add(Png16.ALIAS, "SelsaRen.Common.Images.axEdit.ALIAS.png");
            m_images16.Add(Png16.CLIENT_CODE_ADD, "SelsaRen.Common.Images.axEdit.CLIENT_CODE_ADD.png");
            m_images16.Add(Png16.CLIENT_CODE_REMOVE, "SelsaRen.Common.Images.axEdit.CLIENT_CODE_REMOVE.png");
            m_images16.Add(Png16.COMMENT_NEW, "SelsaRen.Common.Images.axEdit.COMMENT_NEW.png");
            m_images16.Add(Png16.COMMENT_UNCOMMENT_NEW, "SelsaRen.Common.Images.axEdit.COMMENT_UNCOMMENT_NEW.png");
            m_images16.Add(Png16.CONNECTIONS, "SelsaRen.Common.Images.axEdit.CONNECTIONS.png");
            m_images16.Add(Png16.DEPENDENCIES, "SelsaRen.Common.Images.axEdit.DEPENDENCIES.png");
            m_images16.Add(Png16.DISPLAY_HORIZONTALLY, "SelsaRen.Common.Images.axEdit.DISPLAY_HORIZONTALLY.png");
            m_images16.Add(Png16.DISPLAY_VERTICALLY, "SelsaRen.Common.Images.axEdit.DISPLAY_VERTICALLY.png");
            m_images16.Add(Png16.EDIT_ADD_CUSTOM_MENU, "SelsaRen.Common.Images.axEdit.EDIT_ADD_CUSTOM_MENU.png");
            m_images16.Add(Png16.EDIT_ADD_PARAMETER, "SelsaRen.Common.Images.axEdit.EDIT_ADD_PARAMETER.png");
            m_images16.Add(Png16.EDIT_ADD_QUERY, "SelsaRen.Common.Images.axEdit.EDIT_ADD_QUERY.png");
            m_images16.Add(Png16.EDIT_ASSIGN_ALIAS, "SelsaRen.Common.Images.axEdit.EDIT_ASSIGN_ALIAS.png");
            m_images16.Add(Png16.EDIT_ASSIGN_AUTO_REPLACEMENT, "SelsaRen.Common.Images.axEdit.EDIT_ASSIGN_AUTO_REPLACEMENT.png");
            m_images16.Add(Png16.EDIT_COLLAPSE_TO_DEFINITIONS, "SelsaRen.Common.Images.axEdit.EDIT_COLLAPSE_TO_DEFINITIONS.png");
            m_images16.Add(Png16.EDIT_CREATE_SQL_REPORTING_SERVICE_REPORT, "SelsaRen.Common.Images.axEdit.EDIT_CREATE_SQL_REPORTING_SERVICE_REPORT.png");
            m_images16.Add(Png16.EDIT_CUSTOM_ACTION, "SelsaRen.Common.Images.axEdit.EDIT_CUSTOM_ACTION.png");
            m_images16.Add(Png16.EDIT_CUSTOM_MENU_DELETE, "SelsaRen.Common.Images.axEdit.EDIT_CUSTOM_MENU_DELETE.png");
            m_images16.Add(Png16.EDIT_DELETE_QUERY, "SelsaRen.Common.Images.axEdit.EDIT_DELETE_QUERY.png");
            m_images16.Add(Png16.EDIT_DRILL_DOWN, "SelsaRen.Common.Images.axEdit.EDIT_DRILL_DOWN.png");
            m_images16.Add(Png16.EDIT_EDITOR_OPTIONS, "SelsaRen.Common.Images.axEdit.EDIT_EDITOR_OPTIONS.png");
            m_images16.Add(Png16.EDIT_FORMATTING_OPTIONS, "SelsaRen.Common.Images.axEdit.EDIT_FORMATTING_OPTIONS.png");
            m_images16.Add(Png16.EDIT_FUNCTION, "SelsaRen.Common.Images.axEdit.EDIT_FUNCTION.png");
            m_images16.Add(Png16.EDIT_INSERT_SNIPPET, "SelsaRen.Common.Images.axEdit.EDIT_INSERT_SNIPPET.png");
            m_images16.Add(Png16.EDIT_JOIN_NAVIGATION, "SelsaRen.Common.Images.axEdit.EDIT_JOIN_NAVIGATION.png");
            m_images16.Add(Png16.EDIT_LANGUAGE, "SelsaRen.Common.Images.axEdit.EDIT_LANGUAGE.png");
            m_images16.Add(Png16.EDIT_NAVIGATE_TO_SCHEMA_TREE_NODE, "SelsaRen.Common.Images.axEdit.EDIT_NAVIGATE_TO_SCHEMA_TREE_NODE.png");
            m_images16.Add(Png16.EDIT_NEW_DISC_QUERY_WINDOW, "SelsaRen.Common.Images.axEdit.EDIT_NEW_DISC_QUERY_WINDOW.png");
            m_images16.Add(Png16.EDIT_NEW_OBJECT_EXPLORER, "SelsaRen.Common.Images.axEdit.EDIT_NEW_OBJECT_EXPLORER.png");
            m_images16.Add(Png16.EDIT_NEW_STATEMENT_LOG_VIEWER, "SelsaRen.Common.Images.axEdit.EDIT_NEW_STATEMENT_LOG_VIEWER.png");
            m_images16.Add(Png16.EDIT_OUTLINING, "SelsaRen.Common.Images.axEdit.EDIT_OUTLINING.png");
            m_images16.Add(Png16.EDIT_PROCEURE, "SelsaRen.Common.Images.axEdit.EDIT_PROCEURE.png");
            m_images16.Add(Png16.EDIT_QUICK_INFO_DELETE, "SelsaRen.Common.Images.axEdit.EDIT_QUICK_INFO_DELETE.png");
            m_images16.Add(Png16.EDIT_QUERY_OPTIONS, "SelsaRen.Common.Images.axEdit.EDIT_QUERY_OPTIONS.png");
            m_images16.Add(Png16.EDIT_RECENT_FILES, "SelsaRen.Common.Images.axEdit.EDIT_RECENT_FILES.png");
            m_images16.Add(Png16.EDIT_SHOW_DB_SC_SCRIPT_DIFFERENCES, "SelsaRen.Common.Images.axEdit.EDIT_SHOW_DB_SC_SCRIPT_DIFFERENCES.png");
            m_images16.Add(Png16.EDIT_SHOW_IMAGE, "SelsaRen.Common.Images.axEdit.EDIT_SHOW_IMAGE.png");
            m_images16.Add(Png16.EDIT_SHOW_QUERY, "SelsaRen.Common.Images.axEdit.EDIT_SHOW_QUERY.png");
            m_images16.Add(Png16.EDIT_SHOW_TEXT, "SelsaRen.Common.Images.axEdit.EDIT_SHOW_TEXT.png");
            m_images16.Add(Png16.EDIT_SOURCE_CONTROL, "SelsaRen.Common.Images.axEdit.EDIT_SOURCE_CONTROL.png");
            m_images16.Add(Png16.EDIT_SPID_WATCHER, "SelsaRen.Common.Images.axEdit.EDIT_SPID_WATCHER.png");
            m_images16.Add(Png16.EDIT_SQL_KEYWORD, "SelsaRen.Common.Images.axEdit.EDIT_SQL_KEYWORD.png");
            m_images16.Add(Png16.EDIT_START_OUTLINING, "SelsaRen.Common.Images.axEdit.EDIT_START_OUTLINING.png");
            m_images16.Add(Png16.EDIT_STOP_OUTLINING, "SelsaRen.Common.Images.axEdit.EDIT_STOP_OUTLINING.png");
            m_images16.Add(Png16.EDIT_SWITCH_TO_TEXT_VIEW, "SelsaRen.Common.Images.axEdit.EDIT_SWITCH_TO_TEXT_VIEW.png");
            m_images16.Add(Png16.EDIT_SWITCH_TO_XML_VIEW, "SelsaRen.Common.Images.axEdit.EDIT_SWITCH_TO_XML_VIEW.png");
            m_images16.Add(Png16.EDIT_TABLE, "SelsaRen.Common.Images.axEdit.EDIT_TABLE.png");
            m_images16.Add(Png16.EDIT_TEAR_OFF_RESULTS, "SelsaRen.Common.Images.axEdit.EDIT_TEAR_OFF_RESULTS.png");
            m_images16.Add(Png16.EDIT_TOGGLE_ALL_OUTLINING, "SelsaRen.Common.Images.axEdit.EDIT_TOGGLE_ALL_OUTLINING.png");
            m_images16.Add(Png16.EDIT_TOGGLE_OUTLINING_EXPANSION, "SelsaRen.Common.Images.axEdit.EDIT_TOGGLE_OUTLINING_EXPANSION.png");
            m_images16.Add(Png16.EDIT_TRIGGER, "SelsaRen.Common.Images.axEdit.EDIT_TRIGGER.png");
            m_images16.Add(Png16.EDIT_VIEW, "SelsaRen.Common.Images.axEdit.EDIT_VIEW.png");
            m_images16.Add(Png16.EDIT_VISUAL_DEPENDENCIES, "SelsaRen.Common.Images.axEdit.EDIT_VISUAL_DEPENDENCIES.png");
            m_images16.Add(Png16.EDIT_WHAT_IS, "SelsaRen.Common.Images.axEdit.EDIT_WHAT_IS.png");
            m_images16.Add(Png16.EDIT_WORKSPACES, "SelsaRen.Common.Images.axEdit.EDIT_WORKSPACES.png");
            m_images16.Add(Png16.EDITOR_PANE, "SelsaRen.Common.Images.axEdit.EDITOR_PANE.png");
            m_images16.Add(Png16.EXECUTION_PLAN, "SelsaRen.Common.Images.axEdit.EXECUTION_PLAN.png");
            m_images16.Add(Png16.EXPLORERS, "SelsaRen.Common.Images.axEdit.EXPLORERS.png");
            m_images16.Add(Png16.FILE_INFO, "SelsaRen.Common.Images.axEdit.FILE_INFO.png");
            m_images16.Add(Png16.GET_LATEST, "SelsaRen.Common.Images.axEdit.GET_LATEST.png");
            m_images16.Add(Png16.HTML_PAGE, "SelsaRen.Common.Images.axEdit.HTML_PAGE.png");
            m_images16.Add(Png16.HIDDEN_SCHEMAS, "SelsaRen.Common.Images.axEdit.HIDDEN_SCHEMAS.png");
            m_images16.Add(Png16.LEAVE_CONNECTION_OPEN, "SelsaRen.Common.Images.axEdit.LEAVE_CONNECTION_OPEN.png");
            m_images16.Add(Png16.LOCKS, "SelsaRen.Common.Images.axEdit.LOCKS.png");
            m_images16.Add(Png16.MAIL, "SelsaRen.Common.Images.axEdit.MAIL.png");
            m_images16.Add(Png16.MANAGE_CUSTOM_MENUS, "SelsaRen.Common.Images.axEdit.MANAGE_CUSTOM_MENUS.png");
            m_images16.Add(Png16.MULTI_CARD_VIEW, "SelsaRen.Common.Images.axEdit.MULTI_CARD_VIEW.png");
            m_images16.Add(Png16.NOTES, "SelsaRen.Common.Images.axEdit.NOTES.png");
            m_images16.Add(Png16.PERMISSION_MGR, "SelsaRen.Common.Images.axEdit.PERMISSION_MGR.png");
            m_images16.Add(Png16.PROCESSING, "SelsaRen.Common.Images.axEdit.PROCESSING.png");
            m_images16.Add(Png16.QUERY_BUILDER, "SelsaRen.Common.Images.axEdit.QUERY_BUILDER.png");
            m_images16.Add(Png16.QUERY_MGR, "SelsaRen.Common.Images.axEdit.QUERY_MGR.png");
            m_images16.Add(Png16.QUERY_TAB_COLORS, "SelsaRen.Common.Images.axEdit.QUERY_TAB_COLORS.png");
            m_images16.Add(Png16.REFRESH_OBJECTS, "SelsaRen.Common.Images.axEdit.REFRESH_OBJECTS.png");
            m_images16.Add(Png16.REPORT, "SelsaRen.Common.Images.axEdit.REPORT.png");
            m_images16.Add(Png16.REPORTING_SERVICES, "SelsaRen.Common.Images.axEdit.REPORTING_SERVICES.png");
            m_images16.Add(Png16.RESULTS_TEXT, "SelsaRen.Common.Images.axEdit.RESULTS_TEXT.png");
            m_images16.Add(Png16.SC_SETTINGS, "SelsaRen.Common.Images.axEdit.SC_SETTINGS.png");
            m_images16.Add(Png16.SERVER_TRACE, "SelsaRen.Common.Images.axEdit.SERVER_TRACE.png");
            m_images16.Add(Png16.SINGLE_CARD_VIEW, "SelsaRen.Common.Images.axEdit.SINGLE_CARD_VIEW.png");
            m_images16.Add(Png16.SINGLE_WINDOW, "SelsaRen.Common.Images.axEdit.SINGLE_WINDOW.png");
            m_images16.Add(Png16.SNIPPETS, "SelsaRen.Common.Images.axEdit.SNIPPETS.png");
            m_images16.Add(Png16.SOURCE_CONTROL, "SelsaRen.Common.Images.axEdit.SOURCE_CONTROL.png");
            m_images16.Add(Png16.SPLIT_WINDOWS, "SelsaRen.Common.Images.axEdit.SPLIT_WINDOWS.png");
            m_images16.Add(Png16.STAR, "SelsaRen.Common.Images.axEdit.STAR.png");
            m_images16.Add(Png16.TABLE_VARIABLE, "SelsaRen.Common.Images.axEdit.TABLE_VARIABLE.png");
            m_images16.Add(Png16.TARGET_DB, "SelsaRen.Common.Images.axEdit.TARGET_DB.png");
            m_images16.Add(Png16.TEMPLATE_EXPLORER, "SelsaRen.Common.Images.axEdit.TEMPLATE_EXPLORER.png");
            m_images16.Add(Png16.TEST_MODE, "SelsaRen.Common.Images.axEdit.TEST_MODE.png");
            m_images16.Add(Png16.TEXT_SEARCH, "SelsaRen.Common.Images.axEdit.TEXT_SEARCH.png");
            m_images16.Add(Png16.UNDO_CHECK_OUT, "SelsaRen.Common.Images.axEdit.UNDO_CHECK_OUT.png");
            m_images16.Add(Png16.USER_DEFINED_DATA, "SelsaRen.Common.Images.axEdit.USER_DEFINED_DATA.png");
            m_images16.Add(Png16.VARIABLE, "SelsaRen.Common.Images.axEdit.VARIABLE.png");
            m_images16.Add(Png16.VISUAL_QUERY, "SelsaRen.Common.Images.axEdit.VISUAL_QUERY.png");
            m_images16.Add(Png16.WARNING, "SelsaRen.Common.Images.axEdit.WARNING.png");
            // In the 16-pixel list, positions stay aligned even for keys without a usable
            // resource. For every value below the count, the constructor adds either the image or
            // a blank one.
            m_images16.Add(Png16.BULK_FILE, "SelsaRen.Common.Images.axLog.BULK_FILE.png");
            m_images16.Add(Png16.BULK_OUTPUT, "SelsaRen.Common.Images.axLog.BULK_OUTPUT.png");
            m_images16.Add(Png16.CSV_OUTPUT, "SelsaRen.Common.Images.axLog.CSV_OUTPUT.png");
            m_images16.Add(Png16.DML_REDO, "SelsaRen.Common.Images.axLog.DML_REDO.png");
            m_images16.Add(Png16.DML_UNDO, "SelsaRen.Common.Images.axLog.DML_UNDO.png");
            m_images16.Add(Png16.FILE_OUTPUT, "SelsaRen.Common.Images.axLog.FILE_OUTPUT.png");
            m_images16.Add(Png16.GRID_OUTPUT, "SelsaRen.Common.Images.axLog.GRID_OUTPUT.png");
            m_images16.Add(Png16.HTML_OUTPUT, "SelsaRen.Common.Images.axLog.HTML_OUTPUT.png");
            m_images16.Add(Png16.LOG_BACKUP, "SelsaRen.Common.Images.axLog.LOG_BACKUP.png");
            m_images16.Add(Png16.LOG_HISTORY, "SelsaRen.Common.Images.axLog.LOG_HISTORY.png");
            m_images16.Add(Png16.LOGFILE, "SelsaRen.Common.Images.axLog.LOGFILE.png");
            m_images16.Add(Png16.LOGFILE_DETACH, "SelsaRen.Common.Images.axLog.LOGFILE_DETACH.png");
            m_images16.Add(Png16.LOGFILE_DETACHED, "SelsaRen.Common.Images.axLog.LOGFILE_DETACHED.png");
            m_images16.Add(Png16.OPERATION_DETAILS, "SelsaRen.Common.Images.axLog.OPERATION_DETAILS.png");
            m_images16.Add(Png16.OUTPUT_FROM_GRID, "SelsaRen.Common.Images.axLog.OUTPUT_FROM_GRID.png");
            m_images16.Add(Png16.ROW_DETAILS, "SelsaRen.Common.Images.axLog.ROW_DETAILS.png");
            m_images16.Add(Png16.ROW_HISTORY, "SelsaRen.Common.Images.axLog.ROW_HISTORY.png");
            m_images16.Add(Png16.SCRIPT_DATABASE_OUTPUT, "SelsaRen.Common.Images.axLog.SCRIPT_DATABASE_OUTPUT.png");
            m_images16.Add(Png16.SCRIPT_FILE, "SelsaRen.Common.Images.axLog.SCRIPT_FILE.png");
            m_images16.Add(Png16.SELECT_SIMILAR_ROWS, "SelsaRen.Common.Images.axLog.SELECT_SIMILAR_ROWS.png");
            m_images16.Add(Png16.TRANSACTION_INFO, "SelsaRen.Common.Images.axLog.TRANSACTION_INFO.png");
            m_images16.Add(Png16.XML_OUTPUT, "SelsaRen.Common.Images.axLog.XML_OUTPUT.png");
            m_images16.Add(Png16.ROW_INSERT, "SelsaRen.Common.Images.axLog.ROW_INSERT.png");
            m_images16.Add(Png16.ROW_UPDATE, "SelsaRen.Common.Images.axLog.ROW_UPDATE.png");
            m_images16.Add(Png16.ROW_DELETE, "SelsaRen.Common.Images.axLog.ROW_DELETE.png");
            m_images16.Add(Png16.BOOKMARK_CLEAR, "SelsaRen.Common.Images.Bookmark.BOOKMARK_CLEAR.png");
            m_images16.Add(Png16.BOOKMARK_NEXT, "SelsaRen.Common.Images.Bookmark.BOOKMARK_NEXT.png");
            m_images16.Add(Png16.BOOKMARK_PREV, "SelsaRen.Common.Images.Bookmark.BOOKMARK_PREV.png");
            m_images16.Add(Png16.BOOKMARK_TOGGLE, "SelsaRen.Common.Images.Bookmark.BOOKMARK_TOGGLE.png");
            m_images16.Add(Png16.BOOKMARKS, "SelsaRen.Common.Images.Bookmark.BOOKMARKS.png");
            // CHECK_ALL is also a Png32 key, but the two Add calls go to different tables, so
            // there is no duplicate-key clash between them.
            m_images16.Add(Png16.CHECK_ALL, "SelsaRen.Common.Images.Check_Box.CHECK_ALL.png");
            m_images16.Add(Png16.CHECK_ALL_RED, "SelsaRen.Common.Images.Check_Box.CHECK_ALL_RED.png");
            m_images16.Add(Png16.CHECK_BLUE, "SelsaRen.Common.Images.Check_Box.CHECK_BLUE.png");
            m_images16.Add(Png16.CHECK_GREEN, "SelsaRen.Common.Images.Check_Box.CHECK_GREEN.png");
            m_images16.Add(Png16.CHECK_RED, "SelsaRen.Common.Images.Check_Box.CHECK_RED.png");
            m_images16.Add(Png16.CHECK_UNDEFINED, "SelsaRen.Common.Images.Check_Box.CHECK_UNDEFINED.png");
            m_images16.Add(Png16.UNCHECK_ALL, "SelsaRen.Common.Images.Check_Box.UNCHECK_ALL.png");
            m_images16.Add(Png16.UNCHECK_SELECTED, "SelsaRen.Common.Images.Check_Box.UNCHECK_SELECTED.png");
            m_images16.Add(Png16.SEARCH_TITLE, "SelsaRen.Common.Images.axSearch.SEARCH_TITLE.png");
            m_images16.Add(Png16.SEARCH_MY_COMPUTER, "SelsaRen.Common.Images.axSearch.SEARCH_MY_COMPUTER.png");
            m_images16.Add(Png16.SEARCH_STORAGE, "SelsaRen.Common.Images.axSearch.SEARCH_STORAGE.png");
            m_images16.Add(Png16.RESTORE_TITLE, "SelsaRen.Common.Images.axRestore.RESTORE_TITLE.png");
            // All entries are decoded eagerly into ImageList16 at construction, so each added key
            // adds one resource read to the first Instance access, whether or not the key is ever
            // displayed.
            m_images16.Add(Png16.ADD_DATABASE_ENGINE, "SelsaRen.Common.Images.Database_Server.ADD_DATABASE_ENGINE.png");
            m_images16.Add(Png16.ADD_SERVER, "SelsaRen.Common.Images.Database_Server.ADD_SERVER.png");
            m_images16.Add(Png16.ADD_SSIS_ENGINE, "SelsaRen.Common.Images.Database_Server.ADD_SSIS_ENGINE.png");
            m_images16.Add(Png16.ANALYSIS_SERVICE, "SelsaRen.Common.Images.Database_Server.ANALYSIS_SERVICE.png");
            m_images16.Add(Png16.DATABASE, "SelsaRen.Common.Images.Database_Server.DATABASE.png");
            m_images16.Add(Png16.DATABASE_CROSS, "SelsaRen.Common.Images.Database_Server.DATABASE_CROSS.png");
            m_images16.Add(Png16.DATABASE_DELETE, "SelsaRen.Common.Images.Database_Server.DATABASE_DELETE.png");
            m_images16.Add(Png16.DATABASE_DETAILS, "SelsaRen.Common.Images.Database_Server.DATABASE_DETAILS.png");
            m_images16.Add(Png16.DATABASE_DROP, "SelsaRen.Common.Images.Database_Server.DATABASE_DROP.png");
            m_images16.Add(Png16.DATABASE_ENGINE, "SelsaRen.Common.Images.Database_Server.DATABASE_ENGINE.png");
            m_images16.Add(Png16.DATABASE_MAGNIFIER, "SelsaRen.Common.Images.Database_Server.DATABASE_MAGNIFIER.png");
            m_images16.Add(Png16.DATABASE_OPTIONS, "SelsaRen.Common.Images.Database_Server.DATABASE_OPTIONS.png");
            m_images16.Add(Png16.DATABASE_NEW, "SelsaRen.Common.Images.Database_Server.DATABASE_NEW.png");
            m_images16.Add(Png16.DATABASE_READONLY, "SelsaRen.Common.Images.Database_Server.DATABASE_READONLY.png");
            m_images16.Add(Png16.DATABASE_REFRESH, "SelsaRen.Common.Images.Database_Server.DATABASE_REFRESH.png");
            m_images16.Add(Png16.DATABASE_SAVE_CONNECTION, "SelsaRen.Common.Images.Database_Server.DATABASE_SAVE_CONNECTION.png");
            m_images16.Add(Png16.DATABASE_SUSPECT, "SelsaRen.Common.Images.Database_Server.DATABASE_SUSPECT.png");
            m_images16.Add(Png16.DATABASE_SYSTEM, "SelsaRen.Common.Images.Database_Server.DATABASE_SYSTEM.png");
            m_images16.Add(Png16.DATABASE_TRIPLE, "SelsaRen.Common.Images.Database_Server.DATABASE_TRIPLE.png");
            m_images16.Add(Png16.DATABASE_YELLOW, "SelsaRen.Common.Images.Database_Server.DATABASE_YELLOW.png");
            m_images16.Add(Png16.LOGIN, "SelsaRen.Common.Images.Database_Server.LOGIN.png");
            m_images16.Add(Png16.REPORTING_SERVICE, "SelsaRen.Common.Images.Database_Server.REPORTING_SERVICE.png");
            m_images16.Add(Png16.SERVER, "SelsaRen.Common.Images.Database_Server.SERVER.png");
            m_images16.Add(Png16.SERVER_FILTER, "SelsaRen.Common.Images.Database_Server.SERVER_FILTER.png");
            m_images16.Add(Png16.SERVER_NEW, "SelsaRen.Common.Images.Database_Server.SERVER_NEW.png");
            m_images16.Add(Png16.SSIS, "SelsaRen.Common.Images.Database_Server.SSIS.png");
            // A key's folder can differ between sizes. DATABASE_BACKUP sits at the _32x32 root in
            // the 32-pixel table but under Datasources here, so each size's name has to be written
            // out separately.
            m_images16.Add(Png16.DATABASE_BACKUP, "SelsaRen.Common.Images.Datasources.DATABASE_BACKUP.png");
            m_images16.Add(Png16.DATABASE_LIVE, "SelsaRen.Common.Images.Datasources.DATABASE_LIVE.png");
            m_images16.Add(Png16.DATABASE_SC, "SelsaRen.Common.Images.Datasources.DATABASE_SC.png");
            m_images16.Add(Png16.DATABASE_SNAPSHOT, "SelsaRen.Common.Images.Datasources.DATABASE_SNAPSHOT.png");
            m_images16.Add(Png16.BREAKPOINT_DISABLED, "SelsaRen.Common.Images.Debugger.BREAKPOINT_DISABLED.png");
            m_images16.Add(Png16.BREAKPOINTS_DISABLED, "SelsaRen.Common.Images.Debugger.BREAKPOINTS_DISABLED.png");
            m_images16.Add(Png16.CLEAR_ALL_BREAKPOINTS, "SelsaRen.Common.Images.Debugger.CLEAR_ALL_BREAKPOINTS.png");
            m_images16.Add(Png16.CONDITIONAL_BREAKPOINTS, "SelsaRen.Common.Images.Debugger.CONDITIONAL_BREAKPOINTS.png");
            m_images16.Add(Png16.DEBUG_CALL_STACK, "SelsaRen.Common.Images.Debugger.DEBUG_CALL_STACK.png");
            m_images16.Add(Png16.DEBUG_LOCALS, "SelsaRen.Common.Images.Debugger.DEBUG_LOCALS.png");
            m_images16.Add(Png16.DEBUG_ROLLBACK, "SelsaRen.Common.Images.Debugger.DEBUG_ROLLBACK.png");
            m_images16.Add(Png16.DEBUG_STEP_INTO, "SelsaRen.Common.Images.Debugger.DEBUG_STEP_INTO.png");
            m_images16.Add(Png16.DEBUG_STEP_OVER, "SelsaRen.Common.Images.Debugger.DEBUG_STEP_OVER.png");
            m_images16.Add(Png16.DEBUG_STEP_RETURN, "SelsaRen.Common.Images.Debugger.DEBUG_STEP_RETURN.png");
            m_images16.Add(Png16.DEBUG_STORED_PROCEDURE, "SelsaRen.Common.Images.Debugger.DEBUG_STORED_PROCEDURE.png");
            m_images16.Add(Png16.DEBUG_STORED_PROCEDURE_SLOW, "SelsaRen.Common.Images.Debugger.DEBUG_STORED_PROCEDURE_SLOW.png");
            m_images16.Add(Png16.DEBUG_WATCH, "SelsaRen.Common.Images.Debugger.DEBUG_WATCH.png");
            m_images16.Add(Png16.FORMAT_SQL, "SelsaRen.Common.Images.Debugger.FORMAT_SQL.png");
            m_images16.Add(Png16.PROFILE_STORED_PROCEDURE, "SelsaRen.Common.Images.Debugger.PROFILE_STORED_PROCEDURE.png");
            m_images16.Add(Png16.TOGGLE_BREAKPOINT, "SelsaRen.Common.Images.Debugger.TOGGLE_BREAKPOINT.png");
            m_images16.Add(Png16.USER_MARGINS, "SelsaRen.Common.Images.Debugger.USER_MARGINS.png");
            // Entries like EDIT_COPY have a 16-pixel and a 32-pixel name. The two PNGs are
            // separate resources, and neither list is ever built by scaling the other.
            m_images16.Add(Png16.AUTO_COMPLETE, "SelsaRen.Common.Images.Edit_Menu.AUTO_COMPLETE.png");
            m_images16.Add(Png16.BROOM, "SelsaRen.Common.Images.Edit_Menu.BROOM.png");
            m_images16.Add(Png16.CLIPBOARD, "SelsaRen.Common.Images.Edit_Menu.CLIPBOARD.png");
            m_images16.Add(Png16.CLIPBOARD_BLUE, "SelsaRen.Common.Images.Edit_Menu.CLIPBOARD_BLUE.png");
            m_images16.Add(Png16.EDIT_ADVANCED_CELL_COPY, "SelsaRen.Common.Images.Edit_Menu.EDIT_ADVANCED_CELL_COPY.png");
            m_images16.Add(Png16.EDIT_COPY, "SelsaRen.Common.Images.Edit_Menu.EDIT_COPY.png");
            m_images16.Add(Png16.EDIT_COPY_AS_CSV, "SelsaRen.Common.Images.Edit_Menu.EDIT_COPY_AS_CSV.png");
            m_images16.Add(Png16.EDIT_COPY_AS_HTML, "SelsaRen.Common.Images.Edit_Menu.EDIT_COPY_AS_HTML.png");
            m_images16.Add(Png16.EDIT_COPY_AS_TAB_DELIMETED, "SelsaRen.Common.Images.Edit_Menu.EDIT_COPY_AS_TAB_DELIMETED.png");
            m_images16.Add(Png16.EDIT_COPY_AS_XML, "SelsaRen.Common.Images.Edit_Menu.EDIT_COPY_AS_XML.png");
            m_images16.Add(Png16.EDIT_COPY_TO_CLIPBOARD_AS, "SelsaRen.Common.Images.Edit_Menu.EDIT_COPY_TO_CLIPBOARD_AS.png");
            m_images16.Add(Png16.EDIT_CUT, "SelsaRen.Common.Images.Edit_Menu.EDIT_CUT.png");
            m_images16.Add(Png16.EDIT_EXTENDED_PROPERTIES, "SelsaRen.Common.Images.Edit_Menu.EDIT_EXTENDED_PROPERTIES.png");
            m_images16.Add(Png16.EDIT_FIND, "SelsaRen.Common.Images.Edit_Menu.EDIT_FIND.png");
            m_images16.Add(Png16.EDIT_LEFTMARGIN, "SelsaRen.Common.Images.Edit_Menu.EDIT_LEFTMARGIN.png");
            m_images16.Add(Png16.EDIT_LINENUMBERS, "SelsaRen.Common.Images.Edit_Menu.EDIT_LINENUMBERS.png");
            m_images16.Add(Png16.EDIT_LIST_BULLETS, "SelsaRen.Common.Images.Edit_Menu.EDIT_LIST_BULLETS.png");
            m_images16.Add(Png16.EDIT_PASTE, "SelsaRen.Common.Images.Edit_Menu.EDIT_PASTE.png");
            m_images16.Add(Png16.EDIT_REDO, "SelsaRen.Common.Images.Edit_Menu.EDIT_REDO.png");
            m_images16.Add(Png16.EDIT_REPLACE, "SelsaRen.Common.Images.Edit_Menu.EDIT_REPLACE.png");
            m_images16.Add(Png16.EDIT_UNDO, "SelsaRen.Common.Images.Edit_Menu.EDIT_UNDO.png");
            m_images16.Add(Png16.ERROR_LIST, "SelsaRen.Common.Images.Edit_Menu.ERROR_LIST.png");
            m_images16.Add(Png16.FIND_DOCUMENT, "SelsaRen.Common.Images.Edit_Menu.FIND_DOCUMENT.png");
            m_images16.Add(Png16.INDENT_DECREASE, "SelsaRen.Common.Images.Edit_Menu.INDENT_DECREASE.png");
            m_images16.Add(Png16.INDENT_INCREASE, "SelsaRen.Common.Images.Edit_Menu.INDENT_INCREASE.png");
            m_images16.Add(Png16.MACRO_DELETE, "SelsaRen.Common.Images.Edit_Menu.MACRO_DELETE.png");
            m_images16.Add(Png16.MACRO_PAUSE, "SelsaRen.Common.Images.Edit_Menu.MACRO_PAUSE.png");
            m_images16.Add(Png16.MACRO_PLAY, "SelsaRen.Common.Images.Edit_Menu.MACRO_PLAY.png");
            m_images16.Add(Png16.MACRO_RECORD, "SelsaRen.Common.Images.Edit_Menu.MACRO_RECORD.png");
            m_images16.Add(Png16.MACRO_SAVE, "SelsaRen.Common.Images.Edit_Menu.MACRO_SAVE.png");
            m_images16.Add(Png16.MACRO_STOP, "SelsaRen.Common.Images.Edit_Menu.MACRO_STOP.png");
            m_images16.Add(Png16.SELECT_ALL, "SelsaRen.Common.Images.Edit_Menu.SELECT_ALL.png");
            m_images16.Add(Png16.EXPORT_DATASOURCE, "SelsaRen.Common.Images.Export.EXPORT_DATASOURCE.png");
            m_images16.Add(Png16.EXPORT_TO_CSV, "SelsaRen.Common.Images.Export.EXPORT_TO_CSV.png");
            m_images16.Add(Png16.EXPORT_TO_FILE, "SelsaRen.Common.Images.Export.EXPORT_TO_FILE.png");
            m_images16.Add(Png16.EXPORT_TO_HTML, "SelsaRen.Common.Images.Export.EXPORT_TO_HTML.png");
            m_images16.Add(Png16.EXPORT_TO_HTML_FILES, "SelsaRen.Common.Images.Export.EXPORT_TO_HTML_FILES.png");
            m_images16.Add(Png16.EXPORT_TO_XML, "SelsaRen.Common.Images.Export.EXPORT_TO_XML.png");
            m_images16.Add(Png16.OPEN_IN_BROWSER, "SelsaRen.Common.Images.Export.OPEN_IN_BROWSER.png");
            m_images16.Add(Png16.FIELD, "SelsaRen.Common.Images.Fields.FIELD.png");
            m_images16.Add(Png16.FIELD_PRIMARY, "SelsaRen.Common.Images.Fields.FIELD_PRIMARY.png");
            m_images16.Add(Png16.FIELDS_SELECT, "SelsaRen.Common.Images.Fields.FIELDS_SELECT.png");
            m_images16.Add(Png16.FIELDS_UNSELECT, "SelsaRen.Common.Images.Fields.FIELDS_UNSELECT.png");
            // The .png suffix is part of the manifest name only. Whatever stream comes back is
            // decoded by GDI+, which reads the actual content, so the suffix is never checked.
            m_images16.Add(Png16.ADD_SQL_FILE, "SelsaRen.Common.Images.File_Formats.ADD_SQL_FILE.png");
            m_images16.Add(Png16.CHM, "SelsaRen.Common.Images.File_Formats.CHM.png");
            m_images16.Add(Png16.CSHARP, "SelsaRen.Common.Images.File_Formats.CSHARP.png");
            m_images16.Add(Png16.CSV, "SelsaRen.Common.Images.File_Formats.CSV.png");
            m_images16.Add(Png16.EXCEL, "SelsaRen.Common.Images.File_Formats.EXCEL.png");
            m_images16.Add(Png16.HTML, "SelsaRen.Common.Images.File_Formats.HTML.png");
            m_images16.Add(Png16.HTML2, "SelsaRen.Common.Images.File_Formats.HTML2.png");
            m_images16.Add(Png16.REMOVE_SQL_FILE, "SelsaRen.Common.Images.File_Formats.REMOVE_SQL_FILE.png");
            m_images16.Add(Png16.SQL_FILE, "SelsaRen.Common.Images.File_Formats.SQL_FILE.png");
            m_images16.Add(Png16.SQL_FILE_EDIT, "SelsaRen.Common.Images.File_Formats.SQL_FILE_EDIT.png");
            m_images16.Add(Png16.VB, "SelsaRen.Common.Images.File_Formats.VB.png");
            m_images16.Add(Png16.VS_SOLUTION, "SelsaRen.Common.Images.File_Formats.VS_SOLUTION.png");
            m_images16.Add(Png16.WORD, "SelsaRen.Common.Images.File_Formats.WORD.png");
            m_images16.Add(Png16.XML, "SelsaRen.Common.Images.File_Formats.XML.png");
            m_images16.Add(Png16.OPEN_LIST, "SelsaRen.Common.Images.File_Menu.OPEN_LIST.png");
            m_images16.Add(Png16.EXIT, "SelsaRen.Common.Images.File_Menu.EXIT.png");
            m_images16.Add(Png16.PRINT, "SelsaRen.Common.Images.File_Menu.PRINT.png");
            m_images16.Add(Png16.PRINT_PREVIEW, "SelsaRen.Common.Images.File_Menu.PRINT_PREVIEW.png");
            m_images16.Add(Png16.PROJECT, "SelsaRen.Common.Images.File_Menu.PROJECT.png");
            m_images16.Add(Png16.PROJECT_EDIT, "SelsaRen.Common.Images.File_Menu.PROJECT_EDIT.png");
            m_images16.Add(Png16.PROJECT_NEW, "SelsaRen.Common.Images.File_Menu.PROJECT_NEW.png");
            m_images16.Add(Png16.PROJECT_NEW_ALT, "SelsaRen.Common.Images.File_Menu.PROJECT_NEW_ALT.png");
            m_images16.Add(Png16.PROJECT_NEW_FRAME, "SelsaRen.Common.Images.File_Menu.PROJECT_NEW_FRAME.png");
            m_images16.Add(Png16.PROJECT_NEW_PENCIL, "SelsaRen.Common.Images.File_Menu.PROJECT_NEW_PENCIL.png");
            m_images16.Add(Png16.SAVE, "SelsaRen.Common.Images.File_Menu.SAVE.png");
            m_images16.Add(Png16.SAVE_ALL, "SelsaRen.Common.Images.File_Menu.SAVE_ALL.png");
            m_images16.Add(Png16.SAVE_AS, "SelsaRen.Common.Images.File_Menu.SAVE_AS.png");
            m_images16.Add(Png16.SAVE_LIST, "SelsaRen.Common.Images.File_Menu.SAVE_LIST.png");
            m_images16.Add(Png16.SAVE_RESULTS_AS, "SelsaRen.Common.Images.File_Menu.SAVE_RESULTS_AS.png");
            m_images16.Add(Png16.SAVE_RESULTS_AS_CSV, "SelsaRen.Common.Images.File_Menu.SAVE_RESULTS_AS_CSV.png");
            m_images16.Add(Png16.SAVE_RESULTS_AS_HTML, "SelsaRen.Common.Images.File_Menu.SAVE_RESULTS_AS_HTML.png");
            m_images16.Add(Png16.SAVE_RESULTS_AS_XLS, "SelsaRen.Common.Images.File_Menu.SAVE_RESULTS_AS_XLS.png");
            m_images16.Add(Png16.SAVE_RESULTS_AS_XML, "SelsaRen.Common.Images.File_Menu.SAVE_RESULTS_AS_XML.png");
            m_images16.Add(Png16.SNAPSHOT, "SelsaRen.Common.Images.File_Menu.SNAPSHOT.png");
            m_images16.Add(Png16.WIZARD, "SelsaRen.Common.Images.File_Menu.WIZARD.png");
            m_images16.Add(Png16.FILE_CLOSE, "SelsaRen.Common.Images.Files_and_Folders.FILE_CLOSE.png");
            m_images16.Add(Png16.FILE_NEW, "SelsaRen.Common.Images.Files_and_Folders.FILE_NEW.png");
            m_images16.Add(Png16.FILE_OPEN, "SelsaRen.Common.Images.Files_and_Folders.FILE_OPEN.png");
            m_images16.Add(Png16.FOLDER_CLOSE, "SelsaRen.Common.Images.Files_and_Folders.FOLDER_CLOSE.png");
            m_images16.Add(Png16.FOLDER_CLOSED, "SelsaRen.Common.Images.Files_and_Folders.FOLDER_CLOSED.png");
            m_images16.Add(Png16.FOLDER_DELETE, "SelsaRen.Common.Images.Files_and_Folders.FOLDER_DELETE.png");
            m_images16.Add(Png16.FOLDER_NEW, "SelsaRen.Common.Images.Files_and_Folders.FOLDER_NEW.png");
            m_images16.Add(Png16.FOLDER_OPEN, "SelsaRen.Common.Images.Files_and_Folders.FOLDER_OPEN.png");
            m_images16.Add(Png16.FOLDER_OPENED, "SelsaRen.Common.Images.Files_and_Folders.FOLDER_OPENED.png");
            m_images16.Add(Png16.SCRIPT_FOLDER, "SelsaRen.Common.Images.Files_and_Folders.SCRIPT_FOLDER.png");
            m_images16.Add(Png16.FILTER, "SelsaRen.Common.Images.Filters.FILTER.png");
            m_images16.Add(Png16.FILTER_CLEAR, "SelsaRen.Common.Images.Filters.FILTER_CLEAR.png");
            m_images16.Add(Png16.FILTER_EDIT, "SelsaRen.Common.Images.Filters.FILTER_EDIT.png");
            m_images16.Add(Png16.FILTER_NEW, "SelsaRen.Common.Images.Filters.FILTER_NEW.png");
            m_images16.Add(Png16.FILTER_NORMAL, "SelsaRen.Common.Images.Filters.FILTER_NORMAL.png");
            m_images16.Add(Png16.OBJECT_FILTER, "SelsaRen.Common.Images.Filters.OBJECT_FILTER.png");
            m_images16.Add(Png16.TABLE_FILTER_EDIT, "SelsaRen.Common.Images.Filters.TABLE_FILTER_EDIT.png");
            m_images16.Add(Png16.TABLE_FILTER_FINDROW, "SelsaRen.Common.Images.Filters.TABLE_FILTER_FINDROW.png");
            m_images16.Add(Png16.TABLE_FILTER_NEW, "SelsaRen.Common.Images.Filters.TABLE_FILTER_NEW.png");
            m_images16.Add(Png16.TABLE_FILTER_NORMAL, "SelsaRen.Common.Images.Filters.TABLE_FILTER_NORMAL.png");
            m_images16.Add(Png16.VIEW_FILTER_EDIT, "SelsaRen.Common.Images.Filters.VIEW_FILTER_EDIT.png");
            m_images16.Add(Png16.VIEW_FILTER_NEW, "SelsaRen.Common.Images.Filters.VIEW_FILTER_NEW.png");
            m_images16.Add(Png16.COLUMN_AUTOSIZE, "SelsaRen.Common.Images.Grid.COLUMN_AUTOSIZE.png");
            m_images16.Add(Png16.COLUMN_SORTING, "SelsaRen.Common.Images.Grid.COLUMN_SORTING.png");
            m_images16.Add(Png16.FIELD_CHOOSER, "SelsaRen.Common.Images.Grid.FIELD_CHOOSER.png");
            m_images16.Add(Png16.GRID, "SelsaRen.Common.Images.Grid.GRID.png");
            m_images16.Add(Png16.GRID_APPLY, "SelsaRen.Common.Images.Grid.GRID_APPLY.png");
            m_images16.Add(Png16.GRID_CANCEL, "SelsaRen.Common.Images.Grid.GRID_CANCEL.png");
            m_images16.Add(Png16.GRID_CENTERED, "SelsaRen.Common.Images.Grid.GRID_CENTERED.png");
            m_images16.Add(Png16.GRID_FILTER, "SelsaRen.Common.Images.Grid.GRID_FILTER.png");
            m_images16.Add(Png16.GRID_GROUP, "SelsaRen.Common.Images.Grid.GRID_GROUP.png");
            m_images16.Add(Png16.GRID_GROUP_COLLAPSE, "SelsaRen.Common.Images.Grid.GRID_GROUP_COLLAPSE.png");
            m_images16.Add(Png16.GRID_GROUP_EXPAND, "SelsaRen.Common.Images.Grid.GRID_GROUP_EXPAND.png");
            m_images16.Add(Png16.GRID_LEFT_ALIGNED, "SelsaRen.Common.Images.Grid.GRID_LEFT_ALIGNED.png");
            m_images16.Add(Png16.GROUP, "SelsaRen.Common.Images.Grid.GROUP.png");
            m_images16.Add(Png16.GROUP_BY, "SelsaRen.Common.Images.Grid.GROUP_BY.png");
            m_images16.Add(Png16.GROUP_BY_TYPE, "SelsaRen.Common.Images.Grid.GROUP_BY_TYPE.png");
            m_images16.Add(Png16.UNGROUP, "SelsaRen.Common.Images.Grid.UNGROUP.png");
            m_images16.Add(Png16.ABOUT, "SelsaRen.Common.Images.Help.ABOUT.png");
            m_images16.Add(Png16.ACTIVATE, "SelsaRen.Common.Images.Help.ACTIVATE.png");
            m_images16.Add(Png16.SELSAREN_ONLINE, "SelsaRen.Common.Images.Help.SELSAREN_ONLINE.png");
            m_images16.Add(Png16.CHECK_UPDATES, "SelsaRen.Common.Images.Help.CHECK_UPDATES.png");
            m_images16.Add(Png16.COMMENT, "SelsaRen.Common.Images.Help.COMMENT.png");
            m_images16.Add(Png16.CONTACT_US, "SelsaRen.Common.Images.Help.CONTACT_US.png");
            m_images16.Add(Png16.CONTACT_US_PHONE, "SelsaRen.Common.Images.Help.CONTACT_US_PHONE.png");
            m_images16.Add(Png16.FAQ, "SelsaRen.Common.Images.Help.FAQ.png");
            m_images16.Add(Png16.FAQS, "SelsaRen.Common.Images.Help.FAQS.png");
            m_images16.Add(Png16.FORUM, "SelsaRen.Common.Images.Help.FORUM.png");
            m_images16.Add(Png16.HELP, "SelsaRen.Common.Images.Help.HELP.png");
            m_images16.Add(Png16.HELP_CONTENTS, "SelsaRen.Common.Images.Help.HELP_CONTENTS.png");
            m_images16.Add(Png16.HELP_INDEX, "SelsaRen.Common.Images.Help.HELP_INDEX.png");
            m_images16.Add(Png16.HISTORY, "SelsaRen.Common.Images.Help.HISTORY.png");
            m_images16.Add(Png16.INFO, "SelsaRen.Common.Images.Help.INFO.png");
            m_images16.Add(Png16.INFORMATION_BLUE, "SelsaRen.Common.Images.Help.INFORMATION_BLUE.png");
            m_images16.Add(Png16.INFORMATION_SMALL, "SelsaRen.Common.Images.Help.INFORMATION_SMALL.png");
            m_images16.Add(Png16.INFORMATION_TOOLTIP, "SelsaRen.Common.Images.Help.INFORMATION_TOOLTIP.png");
            m_images16.Add(Png16.KNOWLEDGEBASE, "SelsaRen.Common.Images.Help.KNOWLEDGEBASE.png");
            m_images16.Add(Png16.PRODUCT_VIDEO, "SelsaRen.Common.Images.Help.PRODUCT_VIDEO.png");
            m_images16.Add(Png16.PURCHASE, "SelsaRen.Common.Images.Help.PURCHASE.png");
            m_images16.Add(Png16.TEXT_FILE, "SelsaRen.Common.Images.Help.TEXT_FILE.png");
            m_images16.Add(Png16.TOOLTIP, "SelsaRen.Common.Images.Help.TOOLTIP.png");
            m_images16.Add(Png16.TOOLTIP_PERFORMANCE, "SelsaRen.Common.Images.Help.TOOLTIP_PERFORMANCE.png");
            m_images16.Add(Png16.TRAINING, "SelsaRen.Common.Images.Help.TRAINING.png");
            m_images16.Add(Png16.TROUBLESHOOTING, "SelsaRen.Common.Images.Help.TROUBLESHOOTING.png");
            // The indexer and the list decode these keys independently. this[Png16.ARROW_BLUE]
            // returns its own Image decoded from the resource, never the bitmap stored in
            // ImageList16, so changing one leaves the other as it was.
            m_images16.Add(Png16.ARROW_BLUE, "SelsaRen.Common.Images.Misc.ARROW_BLUE.png");
            m_images16.Add(Png16.ARROW_RED, "SelsaRen.Common.Images.Misc.ARROW_RED.png");
            m_images16.Add(Png16.ATTACH_EXTERNAL_FILES, "SelsaRen.Common.Images.Misc.ATTACH_EXTERNAL_FILES.png");
            m_images16.Add(Png16.AUTHORIZED_USER, "SelsaRen.Common.Images.Misc.AUTHORIZED_USER.png");
            m_images16.Add(Png16.AUTO_REPLACEMENTS, "SelsaRen.Common.Images.Misc.AUTO_REPLACEMENTS.png");
            m_images16.Add(Png16.CLOCK, "SelsaRen.Common.Images.Misc.CLOCK.png");
            m_images16.Add(Png16.CODE, "SelsaRen.Common.Images.Misc.CODE.png");
            m_images16.Add(Png16.COLUMN, "SelsaRen.Common.Images.Misc.COLUMN.png");
            m_images16.Add(Png16.COLUMN_DELETE, "SelsaRen.Common.Images.Misc.COLUMN_DELETE.png");
            m_images16.Add(Png16.COLUMN_INSERT, "SelsaRen.Common.Images.Misc.COLUMN_INSERT.png");
            m_images16.Add(Png16.COLUMN_MODIFY, "SelsaRen.Common.Images.Misc.COLUMN_MODIFY.png");
            m_images16.Add(Png16.COLUMN_NEW, "SelsaRen.Common.Images.Misc.COLUMN_NEW.png");
            m_images16.Add(Png16.COMMAND_LINK_ARROW, "SelsaRen.Common.Images.Misc.COMMAND_LINK_ARROW.png");
            m_images16.Add(Png16.COMPUTER, "SelsaRen.Common.Images.Misc.COMPUTER.png");
            m_images16.Add(Png16.CONDITION, "SelsaRen.Common.Images.Misc.CONDITION.png");
            m_images16.Add(Png16.DELETE, "SelsaRen.Common.Images.Misc.DELETE.png");
            m_images16.Add(Png16.DEPENDENCY, "SelsaRen.Common.Images.Misc.DEPENDENCY.png");
            m_images16.Add(Png16.DOUBLE_TABLE, "SelsaRen.Common.Images.Misc.DOUBLE_TABLE.png");
            m_images16.Add(Png16.DOUBLE_VIEW, "SelsaRen.Common.Images.Misc.DOUBLE_VIEW.png");
            m_images16.Add(Png16.EDIT_QUERY_MGR, "SelsaRen.Common.Images.Misc.EDIT_QUERY_MGR.png");
            m_images16.Add(Png16.EDIT_QUICK_QUERY, "SelsaRen.Common.Images.Misc.EDIT_QUICK_QUERY.png");
            // EMPTY has an empty name. The constructor's IsNullOrEmpty test turns that into a
            // blank 16x16 image at EMPTY's position, and the Png16 indexer checks for EMPTY before
            // any lookup, so this name is never passed to the resource loader.
            m_images16.Add(Png16.EMPTY, "");
            m_images16.Add(Png16.FAIL, "SelsaRen.Common.Images.Misc.FAIL.png");
            m_images16.Add(Png16.FORM, "SelsaRen.Common.Images.Misc.FORM.png");
            m_images16.Add(Png16.FUNCTION_PARAMETER, "SelsaRen.Common.Images.Misc.FUNCTION_PARAMETER.png");
            m_images16.Add(Png16.GOTO, "SelsaRen.Common.Images.Misc.GOTO.png");
            m_images16.Add(Png16.GRAPH, "SelsaRen.Common.Images.Misc.GRAPH.png");
            m_images16.Add(Png16.INFORMATION, "SelsaRen.Common.Images.Misc.INFORMATION.png");
            m_images16.Add(Png16.INSERT_ALTERNATE, "SelsaRen.Common.Images.Misc.INSERT_ALTERNATE.png");
            m_images16.Add(Png16.JOIN_CONDITION, "SelsaRen.Common.Images.Misc.JOIN_CONDITION.png");
            m_images16.Add(Png16.LIST_EDIT, "SelsaRen.Common.Images.Misc.LIST_EDIT.png");
            m_images16.Add(Png16.MANAGE_FILTER_COLUMNS, "SelsaRen.Common.Images.Misc.MANAGE_FILTER_COLUMNS.png");
            m_images16.Add(Png16.MANAGE_QUICK_INFO, "SelsaRen.Common.Images.Misc.MANAGE_QUICK_INFO.png");
            m_images16.Add(Png16.MERGE_REFRESH, "SelsaRen.Common.Images.Misc.MERGE_REFRESH.png");
            m_images16.Add(Png16.MULTI_COLUMN_SORT, "SelsaRen.Common.Images.Misc.MULTI_COLUMN_SORT.png");
            m_images16.Add(Png16.MULTI_SCRIPT, "SelsaRen.Common.Images.Misc.MULTI_SCRIPT.png");
            m_images16.Add(Png16.OUTPUT, "SelsaRen.Common.Images.Misc.OUTPUT.png");
            m_images16.Add(Png16.OWNER_MAPPING, "SelsaRen.Common.Images.Misc.OWNER_MAPPING.png");
            m_images16.Add(Png16.PASS, "SelsaRen.Common.Images.Misc.PASS.png");
            m_images16.Add(Png16.PLUS_GREEN, "SelsaRen.Common.Images.Misc.PLUS_GREEN.png");
            m_images16.Add(Png16.PK_AND_CLUSTERED, "SelsaRen.Common.Images.Misc.PK_AND_CLUSTERED.png");
            m_images16.Add(Png16.PROC_OUTPUT_PARAM, "SelsaRen.Common.Images.Misc.PROC_OUTPUT_PARAM.png");
            m_images16.Add(Png16.PROC_RETURN_VALUE, "SelsaRen.Common.Images.Misc.PROC_RETURN_VALUE.png");
            m_images16.Add(Png16.PROCEDURE_PARAMETER, "SelsaRen.Common.Images.Misc.PROCEDURE_PARAMETER.png");
            m_images16.Add(Png16.PROPERTY_PAGE, "SelsaRen.Common.Images.Misc.PROPERTY_PAGE.png");
            m_images16.Add(Png16.PUSHPIN_NORMAL, "SelsaRen.Common.Images.Misc.PUSHPIN_NORMAL.png");
            m_images16.Add(Png16.PUSHPIN_PUSHED, "SelsaRen.Common.Images.Misc.PUSHPIN_PUSHED.png");
            m_images16.Add(Png16.QUESTION, "SelsaRen.Common.Images.Misc.QUESTION.png");
            m_images16.Add(Png16.QUESTION_RED, "SelsaRen.Common.Images.Misc.QUESTION_RED.png");
            m_images16.Add(Png16.RECOVERY_DROPPED_TABLE, "SelsaRen.Common.Images.Misc.RECOVERY_DROPPED_TABLE.png");
            m_images16.Add(Png16.RECOVERY_TRUNC_DATA, "SelsaRen.Common.Images.Misc.RECOVERY_TRUNC_DATA.png");
            m_images16.Add(Png16.RENAMING, "SelsaRen.Common.Images.Misc.RENAMING.png");
            m_images16.Add(Png16.RESULTS_GRID, "SelsaRen.Common.Images.Misc.RESULTS_GRID.png");
            m_images16.Add(Png16.SHOW_EXECUTION_PLAN, "SelsaRen.Common.Images.Misc.SHOW_EXECUTION_PLAN.png");
            m_images16.Add(Png16.SHOW_RESULTS_PANEL, "SelsaRen.Common.Images.Misc.SHOW_RESULTS_PANEL.png");
            m_images16.Add(Png16.SQL_FORMATTER, "SelsaRen.Common.Images.Misc.SQL_FORMATTER.png");
            m_images16.Add(Png16.SWITCH_GRID_VIEW, "SelsaRen.Common.Images.Misc.SWITCH_GRID_VIEW.png");
            m_images16.Add(Png16.TABLE_EDIT, "SelsaRen.Common.Images.Misc.TABLE_EDIT.png");
            m_images16.Add(Png16.TABLE_LIGHTNING_BOLT, "SelsaRen.Common.Images.Misc.TABLE_LIGHTNING_BOLT.png");
            m_images16.Add(Png16.TABLE_NEW, "SelsaRen.Common.Images.Misc.TABLE_NEW.png");
            m_images16.Add(Png16.TABLE_SHEDULE, "SelsaRen.Common.Images.Misc.TABLE_SHEDULE.png");
            m_images16.Add(Png16.THEMES, "SelsaRen.Common.Images.Misc.THEMES.png");
            m_images16.Add(Png16.TIME_CONSUMING, "SelsaRen.Common.Images.Misc.TIME_CONSUMING.png");
            m_images16.Add(Png16.UNIQUE, "SelsaRen.Common.Images.Misc.UNIQUE.png");
            m_images16.Add(Png16.WARNING_RED, "SelsaRen.Common.Images.Misc.WARNING_RED.png");
            m_images16.Add(Png16.WARNING_YELLOW, "SelsaRen.Common.Images.Misc.WARNING_YELLOW.png");
            m_images16.Add(Png16.MODULE_DATA, "SelsaRen.Common.Images.Mode.MODULE_DATA.png");
            m_images16.Add(Png16.MODULE_STRUCTURE, "SelsaRen.Common.Images.Mode.MODULE_STRUCTURE.png");
            m_images16.Add(Png16.ARROWS, "SelsaRen.Common.Images.Navigation.ARROWS.png");
            m_images16.Add(Png16.DOWN, "SelsaRen.Common.Images.Navigation.DOWN.png");
            m_images16.Add(Png16.NAVIGATION_FIRST, "SelsaRen.Common.Images.Navigation.NAVIGATION_FIRST.png");
            m_images16.Add(Png16.NAVIGATION_LAST, "SelsaRen.Common.Images.Navigation.NAVIGATION_LAST.png");
            m_images16.Add(Png16.NAVIGATION_LAST_GREEN, "SelsaRen.Common.Images.Navigation.NAVIGATION_LAST_GREEN.png");
            m_images16.Add(Png16.NAVIGATION_NEXT, "SelsaRen.Common.Images.Navigation.NAVIGATION_NEXT.png");
            m_images16.Add(Png16.NAVIGATION_NEXT_GREEN, "SelsaRen.Common.Images.Navigation.NAVIGATION_NEXT_GREEN.png");
            m_images16.Add(Png16.NAVIGATION_PREVIOUS, "SelsaRen.Common.Images.Navigation.NAVIGATION_PREVIOUS.png");
            m_images16.Add(Png16.NAVIGATION_PREVIOUS_GREEN, "SelsaRen.Common.Images.Navigation.NAVIGATION_PREVIOUS_GREEN.png");
            m_images16.Add(Png16.ROW_FIRST, "SelsaRen.Common.Images.Navigation.ROW_FIRST.png");
            m_images16.Add(Png16.ROW_PREV, "SelsaRen.Common.Images.Navigation.ROW_PREV.png");
            m_images16.Add(Png16.UP, "SelsaRen.Common.Images.Navigation.UP.png");
            // A 16-pixel PNG must be 16 pixels wide for its key to take one position. The native
            // add splits a wider bitmap into several list images and moves all later positions
            // along with it.
            m_images16.Add(Png16.ANSI, "SelsaRen.Common.Images.ObjectProperties.ANSI.png");
            m_images16.Add(Png16.CHECK, "SelsaRen.Common.Images.ObjectProperties.CHECK.png");
            m_images16.Add(Png16.DEFAULTS, "SelsaRen.Common.Images.ObjectProperties.DEFAULTS.png");
            m_images16.Add(Png16.EXTENDED_PROPERTY, "SelsaRen.Common.Images.ObjectProperties.EXTENDED_PROPERTY.png");
            m_images16.Add(Png16.FK, "SelsaRen.Common.Images.ObjectProperties.FK.png");
            m_images16.Add(Png16.IDENTITY_COLUMN, "SelsaRen.Common.Images.ObjectProperties.IDENTITY_COLUMN.png");
            m_images16.Add(Png16.INDEX, "SelsaRen.Common.Images.ObjectProperties.INDEX.png");
            m_images16.Add(Png16.PERMISSION, "SelsaRen.Common.Images.ObjectProperties.PERMISSION.png");
            m_images16.Add(Png16.PK, "SelsaRen.Common.Images.ObjectProperties.PK.png");
            m_images16.Add(Png16.SCRIPT, "SelsaRen.Common.Images.ObjectProperties.SCRIPT.png");
            m_images16.Add(Png16.STATISTICS, "SelsaRen.Common.Images.ObjectProperties.STATISTICS.png");
            m_images16.Add(Png16.SELSAREN_TABLE, "SelsaRen.Common.Images.Objects.SELSAREN_TABLE.png");
            m_images16.Add(Png16.BACKUPSETS, "SelsaRen.Common.Images.Objects.BACKUPSETS.png");
            m_images16.Add(Png16.CHILDREN, "SelsaRen.Common.Images.Objects.CHILDREN.png");
            m_images16.Add(Png16.OBJECT_ALERT, "SelsaRen.Common.Images.Objects.OBJECT_ALERT.png");
            m_images16.Add(Png16.OBJECT_APPLICATION_ROLE, "SelsaRen.Common.Images.Objects.OBJECT_APPLICATION_ROLE.png");
            m_images16.Add(Png16.OBJECT_ASSEMBLY, "SelsaRen.Common.Images.Objects.OBJECT_ASSEMBLY.png");
            m_images16.Add(Png16.OBJECT_ASYMMETRIC, "SelsaRen.Common.Images.Objects.OBJECT_ASYMMETRIC.png");
            m_images16.Add(Png16.OBJECT_BACKUP_DEVICE, "SelsaRen.Common.Images.Objects.OBJECT_BACKUP_DEVICE.png");
            m_images16.Add(Png16.OBJECT_CERTIFICATE, "SelsaRen.Common.Images.Objects.OBJECT_CERTIFICATE.png");
            m_images16.Add(Png16.OBJECT_CONTRACT, "SelsaRen.Common.Images.Objects.OBJECT_CONTRACT.png");
            m_images16.Add(Png16.OBJECT_CREDENTIAL, "SelsaRen.Common.Images.Objects.OBJECT_CREDENTIAL.png");
            m_images16.Add(Png16.OBJECT_CURSOR, "SelsaRen.Common.Images.Objects.OBJECT_CURSOR.png");
            m_images16.Add(Png16.OBJECT_DATATYPE, "SelsaRen.Common.Images.Objects.OBJECT_DATATYPE.png");
            m_images16.Add(Png16.OBJECT_DDL_TRIGGER, "SelsaRen.Common.Images.Objects.OBJECT_DDL_TRIGGER.png");
            m_images16.Add(Png16.OBJECT_DEFAULT, "SelsaRen.Common.Images.Objects.OBJECT_DEFAULT.png");
            m_images16.Add(Png16.OBJECT_DML_TRIGGER, "SelsaRen.Common.Images.Objects.OBJECT_DML_TRIGGER.png");
            m_images16.Add(Png16.OBJECT_ENDPOINT, "SelsaRen.Common.Images.Objects.OBJECT_ENDPOINT.png");
            m_images16.Add(Png16.OBJECT_EVENT_NOTIFY, "SelsaRen.Common.Images.Objects.OBJECT_EVENT_NOTIFY.png");
            m_images16.Add(Png16.OBJECT_FILEGROUP, "SelsaRen.Common.Images.Objects.OBJECT_FILEGROUP.png");
            m_images16.Add(Png16.OBJECT_FULLTEXT_CATALOG, "SelsaRen.Common.Images.Objects.OBJECT_FULLTEXT_CATALOG.png");
            m_images16.Add(Png16.OBJECT_FULLTEXT_STOPLIST, "SelsaRen.Common.Images.Objects.OBJECT_FULLTEXT_STOPLIST.png");
            m_images16.Add(Png16.OBJECT_FULLTEXT_STOPWORD, "SelsaRen.Common.Images.Objects.OBJECT_FULLTEXT_STOPWORD.png");
            m_images16.Add(Png16.OBJECT_FUNCTION, "SelsaRen.Common.Images.Objects.OBJECT_FUNCTION.png");
            m_images16.Add(Png16.OBJECT_FUNCTION_SCALAR, "SelsaRen.Common.Images.Objects.OBJECT_FUNCTION_SCALAR.png");
            m_images16.Add(Png16.OBJECT_FUNCTION_TABLE, "SelsaRen.Common.Images.Objects.OBJECT_FUNCTION_TABLE.png");
            m_images16.Add(Png16.OBJECT_JOB, "SelsaRen.Common.Images.Objects.OBJECT_JOB.png");
            m_images16.Add(Png16.OBJECT_LINKED_SERVER, "SelsaRen.Common.Images.Objects.OBJECT_LINKED_SERVER.png");
            m_images16.Add(Png16.OBJECT_MESSAGE_TYPE, "SelsaRen.Common.Images.Objects.OBJECT_MESSAGE_TYPE.png");
            m_images16.Add(Png16.OBJECT_OPERATOR, "SelsaRen.Common.Images.Objects.OBJECT_OPERATOR.png");
            m_images16.Add(Png16.OBJECT_PARTITION_FUNCTION, "SelsaRen.Common.Images.Objects.OBJECT_PARTITION_FUNCTION.png");
            m_images16.Add(Png16.OBJECT_PARTITION_SCHEME, "SelsaRen.Common.Images.Objects.OBJECT_PARTITION_SCHEME.png");
            m_images16.Add(Png16.OBJECT_PROCEDURE, "SelsaRen.Common.Images.Objects.OBJECT_PROCEDURE.png");
            m_images16.Add(Png16.OBJECT_QUEUE, "SelsaRen.Common.Images.Objects.OBJECT_QUEUE.png");
            m_images16.Add(Png16.OBJECT_REMOTE_SERVICE_BINDING, "SelsaRen.Common.Images.Objects.OBJECT_REMOTE_SERVICE_BINDING.png");
            m_images16.Add(Png16.OBJECT_ROLE, "SelsaRen.Common.Images.Objects.OBJECT_ROLE.png");
            m_images16.Add(Png16.OBJECT_ROUTE, "SelsaRen.Common.Images.Objects.OBJECT_ROUTE.png");
            m_images16.Add(Png16.OBJECT_RULE, "SelsaRen.Common.Images.Objects.OBJECT_RULE.png");
            m_images16.Add(Png16.OBJECT_SCHEMA, "SelsaRen.Common.Images.Objects.OBJECT_SCHEMA.png");
            m_images16.Add(Png16.OBJECT_SEARCH_PROPERTY_LIST, "SelsaRen.Common.Images.Objects.OBJECT_SEARCH_PROPERTY_LIST.png");
            m_images16.Add(Png16.OBJECT_SEQUENCE, "SelsaRen.Common.Images.Objects.OBJECT_SEQUENCE.png");
            m_images16.Add(Png16.OBJECT_SERVER_ROLE, "SelsaRen.Common.Images.Objects.OBJECT_SERVER_ROLE.png");
            m_images16.Add(Png16.OBJECT_SERVICE, "SelsaRen.Common.Images.Objects.OBJECT_SERVICE.png");
            m_images16.Add(Png16.OBJECT_STATISTIC, "SelsaRen.Common.Images.Objects.OBJECT_STATISTIC.png");
            m_images16.Add(Png16.OBJECT_SYMMETRIC, "SelsaRen.Common.Images.Objects.OBJECT_SYMMETRIC.png");
            m_images16.Add(Png16.OBJECT_SYNONYM, "SelsaRen.Common.Images.Objects.OBJECT_SYNONYM.png");
            m_images16.Add(Png16.OBJECT_TABLE, "SelsaRen.Common.Images.Objects.OBJECT_TABLE.png");
            m_images16.Add(Png16.OBJECT_TRIGGER, "SelsaRen.Common.Images.Objects.OBJECT_TRIGGER.png");
            m_images16.Add(Png16.OBJECT_TRIGGER_DISABLED, "SelsaRen.Common.Images.Objects.OBJECT_TRIGGER_DISABLED.png");
            m_images16.Add(Png16.OBJECT_TRIGGER_ENABLED, "SelsaRen.Common.Images.Objects.OBJECT_TRIGGER_ENABLED.png");
            m_images16.Add(Png16.OBJECT_USER, "SelsaRen.Common.Images.Objects.OBJECT_USER.png");
            m_images16.Add(Png16.OBJECT_VIEW, "SelsaRen.Common.Images.Objects.OBJECT_VIEW.png");
            m_images16.Add(Png16.OBJECT_XML_SCHEMA_COLLECTION, "SelsaRen.Common.Images.Objects.OBJECT_XML_SCHEMA_COLLECTION.png");
            m_images16.Add(Png16.PACKAGE, "SelsaRen.Common.Images.Objects.PACKAGE.png");
            m_images16.Add(Png16.PACKAGE_DELETE, "SelsaRen.Common.Images.Objects.PACKAGE_DELETE.png");
            m_images16.Add(Png16.PACKAGE_DETAILS, "SelsaRen.Common.Images.Objects.PACKAGE_DETAILS.png");
            m_images16.Add(Png16.PACKAGE_EXPORT, "SelsaRen.Common.Images.Objects.PACKAGE_EXPORT.png");
            m_images16.Add(Png16.PACKAGE_LARGE, "SelsaRen.Common.Images.Objects.PACKAGE_LARGE.png");
            m_images16.Add(Png16.PACKAGES, "SelsaRen.Common.Images.Objects.PACKAGES.png");
            m_images16.Add(Png16.PARENTS, "SelsaRen.Common.Images.Objects.PARENTS.png");
            m_images16.Add(Png16.RULEBASE, "SelsaRen.Common.Images.Objects.RULEBASE.png");
            m_images16.Add(Png16.SQL_SERVER_PACKAGES, "SelsaRen.Common.Images.Objects.SQL_SERVER_PACKAGES.png");
            m_images16.Add(Png16.SYSTEM_TABLE, "SelsaRen.Common.Images.Objects.SYSTEM_TABLE.png");
            // Any Png16 key can be passed as the overlay argument of GetOverlaidImageIndex,
            // because the code does not restrict it to this group. A composite is made for each
            // distinct pair, with the overlay drawn at its own size at the top-left corner.
            m_images16.Add(Png16.OVERLAY_BLUE_CHECK, "SelsaRen.Common.Images.Overlays.OVERLAY_BLUE_CHECK.png");
            m_images16.Add(Png16.OVERLAY_DELETE, "SelsaRen.Common.Images.Overlays.OVERLAY_DELETE.png");
            m_images16.Add(Png16.OVERLAY_ERROR, "SelsaRen.Common.Images.Overlays.OVERLAY_ERROR.png");
            m_images16.Add(Png16.OVERLAY_GRANT, "SelsaRen.Common.Images.Overlays.OVERLAY_GRANT.png");
            m_images16.Add(Png16.OVERLAY_GREENCHECKMARK, "SelsaRen.Common.Images.Overlays.OVERLAY_GREENCHECKMARK.png");
            m_images16.Add(Png16.OVERLAY_LOCK, "SelsaRen.Common.Images.Overlays.OVERLAY_LOCK.png");
            m_images16.Add(Png16.OVERLAY_REDCHECKMARK, "SelsaRen.Common.Images.Overlays.OVERLAY_REDCHECKMARK.png");
            m_images16.Add(Png16.OVERLAY_REVOKE, "SelsaRen.Common.Images.Overlays.OVERLAY_REVOKE.png");
            m_images16.Add(Png16.OVERLAY_RUN, "SelsaRen.Common.Images.Overlays.OVERLAY_RUN.png");
            m_images16.Add(Png16.OVERLAY_WARNING, "SelsaRen.Common.Images.Overlays.OVERLAY_WARNING.png");
            m_images16.Add(Png16.PACKAGE_CS, "SelsaRen.Common.Images.Packages.PACKAGE_CS.png");
            m_images16.Add(Png16.PACKAGE_EXE, "SelsaRen.Common.Images.Packages.PACKAGE_EXE.png");
            // As everywhere in this table, the resource name is resolved once at construction for
            // the list and again on first indexer access. A resource that is present only later is
            // picked up by the indexer but never by the list.
            m_images16.Add(Png16.GRANT, "SelsaRen.Common.Images.Permissions.GRANT.png");
            m_images16.Add(Png16.PERMISSIONS_CHECK_RED, "SelsaRen.Common.Images.Permissions.PERMISSIONS_CHECK_RED.png");
            m_images16.Add(Png16.PERMISSIONS_CLEAR_GREEN, "SelsaRen.Common.Images.Permissions.PERMISSIONS_CLEAR_GREEN.png");
            m_images16.Add(Png16.PERMISSIONS_CLEAR_GREEN_RED, "SelsaRen.Common.Images.Permissions.PERMISSIONS_CLEAR_GREEN_RED.png");
            m_images16.Add(Png16.PERMISSIONS_CLEAR_RED, "SelsaRen.Common.Images.Permissions.PERMISSIONS_CLEAR_RED.png");
            m_images16.Add(Png16.PERMISSIONS_UNCHECK_GREEN, "SelsaRen.Common.Images.Permissions.PERMISSIONS_UNCHECK_GREEN.png");
            m_images16.Add(Png16.REVOKE, "SelsaRen.Common.Images.Permissions.REVOKE.png");
            m_images16.Add(Png16.COMPARE_PROJECT, "SelsaRen.Common.Images.Projects.COMPARE_PROJECT.png");
            m_images16.Add(Png16.DELETE_PROJECT, "SelsaRen.Common.Images.Projects.DELETE_PROJECT.png");
            m_images16.Add(Png16.EDIT_THIS_PROJECT, "SelsaRen.Common.Images.Projects.EDIT_THIS_PROJECT.png");
            m_images16.Add(Png16.MANAGE_PROJECTS, "SelsaRen.Common.Images.Projects.MANAGE_PROJECTS.png");
            m_images16.Add(Png16.NEW_PROJECT, "SelsaRen.Common.Images.Projects.NEW_PROJECT.png");
            m_images16.Add(Png16.PROJECT_CHECKMARK, "SelsaRen.Common.Images.Projects.PROJECT_CHECKMARK.png");
            m_images16.Add(Png16.PROJECT_PENCIL, "SelsaRen.Common.Images.Projects.PROJECT_PENCIL.png");
            m_images16.Add(Png16.PROJECTS, "SelsaRen.Common.Images.Projects.PROJECTS.png");
            m_images16.Add(Png16.RUN_PROJECT, "SelsaRen.Common.Images.Projects.RUN_PROJECT.png");
            m_images16.Add(Png16.SINGLE_PROJECT, "SelsaRen.Common.Images.Projects.SINGLE_PROJECT.png");
            m_images16.Add(Png16.REFACTOR_ADD_SUROGATE_KEY, "SelsaRen.Common.Images.Refactor.REFACTOR_ADD_SUROGATE_KEY.png");
            m_images16.Add(Png16.REFACTOR_CHANGE_PARAMETERS, "SelsaRen.Common.Images.Refactor.REFACTOR_CHANGE_PARAMETERS.png");
            m_images16.Add(Png16.REFACTOR_CHECK_SYNTAX, "SelsaRen.Common.Images.Refactor.REFACTOR_CHECK_SYNTAX.png");
            m_images16.Add(Png16.REFACTOR_COPY_SQL_CODE_AS, "SelsaRen.Common.Images.Refactor.REFACTOR_COPY_SQL_CODE_AS.png");
            m_images16.Add(Png16.REFACTOR_CUSTOMIZE_LANGUAGES, "SelsaRen.Common.Images.Refactor.REFACTOR_CUSTOMIZE_LANGUAGES.png");
            m_images16.Add(Png16.REFACTOR_ENCAPSULATE_AS, "SelsaRen.Common.Images.Refactor.REFACTOR_ENCAPSULATE_AS.png");
            m_images16.Add(Png16.REFACTOR_EXPAND_WILDCARDS, "SelsaRen.Common.Images.Refactor.REFACTOR_EXPAND_WILDCARDS.png");
            m_images16.Add(Png16.REFACTOR_FIND_UNUSED_PARAMS, "SelsaRen.Common.Images.Refactor.REFACTOR_FIND_UNUSED_PARAMS.png");
            m_images16.Add(Png16.REFACTOR_QUALIFY_OBJECT_NAME, "SelsaRen.Common.Images.Refactor.REFACTOR_QUALIFY_OBJECT_NAME.png");
            m_images16.Add(Png16.REFACTOR_REPLACE_ONE_TO_MANY, "SelsaRen.Common.Images.Refactor.REFACTOR_REPLACE_ONE_TO_MANY.png");
            m_images16.Add(Png16.REFACTOR_SPLIT_TABLE, "SelsaRen.Common.Images.Refactor.REFACTOR_SPLIT_TABLE.png");
            m_images16.Add(Png16.REFACTORS, "SelsaRen.Common.Images.Refactor.REFACTORS.png");
            m_images16.Add(Png16.REFACTORS_REMOVE_PARAMETER, "SelsaRen.Common.Images.Refactor.REFACTORS_REMOVE_PARAMETER.png");
            m_images16.Add(Png16.REFACTORS_SMART_RENAME, "SelsaRen.Common.Images.Refactor.REFACTORS_SMART_RENAME.png");
            m_images16.Add(Png16.DDL, "SelsaRen.Common.Images.Script.DDL.png");
            m_images16.Add(Png16.DDL_REDO, "SelsaRen.Common.Images.Script.DDL_REDO.png");
            m_images16.Add(Png16.DDL_UNDO, "SelsaRen.Common.Images.Script.DDL_UNDO.png");
            m_images16.Add(Png16.OUTPUT_SCRIPT, "SelsaRen.Common.Images.Script.OUTPUT_SCRIPT.png");
            m_images16.Add(Png16.SCRIPT_ALTER, "SelsaRen.Common.Images.Script.SCRIPT_ALTER.png");
            m_images16.Add(Png16.SCRIPT_DELETE, "SelsaRen.Common.Images.Script.SCRIPT_DELETE.png");
            m_images16.Add(Png16.SCRIPT_DROP, "SelsaRen.Common.Images.Script.SCRIPT_DROP.png");
            m_images16.Add(Png16.SCRIPT_EXECUTE, "SelsaRen.Common.Images.Script.SCRIPT_EXECUTE.png");
            m_images16.Add(Png16.SCRIPT_FORMAT, "SelsaRen.Common.Images.Script.SCRIPT_FORMAT.png");
            m_images16.Add(Png16.SCRIPT_INSERT, "SelsaRen.Common.Images.Script.SCRIPT_INSERT.png");
            m_images16.Add(Png16.SCRIPT_MASTER, "SelsaRen.Common.Images.Script.SCRIPT_MASTER.png");
            m_images16.Add(Png16.SCRIPT_OUTPUT, "SelsaRen.Common.Images.Script.SCRIPT_OUTPUT.png");
            m_images16.Add(Png16.SCRIPT_REDO, "SelsaRen.Common.Images.Script.SCRIPT_REDO.png");
            m_images16.Add(Png16.SCRIPT_REDO_ACTION, "SelsaRen.Common.Images.Script.SCRIPT_REDO_ACTION.png");
            m_images16.Add(Png16.SCRIPT_SELECT, "SelsaRen.Common.Images.Script.SCRIPT_SELECT.png");
            m_images16.Add(Png16.SCRIPT_TARGET, "SelsaRen.Common.Images.Script.SCRIPT_TARGET.png");
            m_images16.Add(Png16.SCRIPT_UNDO, "SelsaRen.Common.Images.Script.SCRIPT_UNDO.png");
            m_images16.Add(Png16.SCRIPT_UPDATE, "SelsaRen.Common.Images.Script.SCRIPT_UPDATE.png");
            m_images16.Add(Png16.TRANSACTION_UNDO_SCRIPT, "SelsaRen.Common.Images.Script.TRANSACTION_UNDO_SCRIPT.png");
            m_images16.Add(Png16.VIEW_DDL, "SelsaRen.Common.Images.Script.VIEW_DDL.png");
            m_images16.Add(Png16.SCRIPT_STRUCTURE, "SelsaRen.Common.Images.Script.SCRIPT_STRUCTURE.png");
            m_images16.Add(Png16.SEVERITY_ALERT, "SelsaRen.Common.Images.Severity.SEVERITY_ALERT.png");
            m_images16.Add(Png16.SEVERITY_BLUE, "SelsaRen.Common.Images.Severity.SEVERITY_BLUE.png");
            m_images16.Add(Png16.SEVERITY_DARK_BLUE, "SelsaRen.Common.Images.Severity.SEVERITY_DARK_BLUE.png");
            m_images16.Add(Png16.SEVERITY_GREEN, "SelsaRen.Common.Images.Severity.SEVERITY_GREEN.png");
            m_images16.Add(Png16.SEVERITY_GREY, "SelsaRen.Common.Images.Severity.SEVERITY_GREY.png");
            m_images16.Add(Png16.SEVERITY_INFO, "SelsaRen.Common.Images.Severity.SEVERITY_INFO.png");
            m_images16.Add(Png16.SEVERITY_NUCLEAR, "SelsaRen.Common.Images.Severity.SEVERITY_NUCLEAR.png");
            m_images16.Add(Png16.SEVERITY_ORANGE, "SelsaRen.Common.Images.Severity.SEVERITY_ORANGE.png");
            m_images16.Add(Png16.SEVERITY_PIRATES, "SelsaRen.Common.Images.Severity.SEVERITY_PIRATES.png");
            m_images16.Add(Png16.SEVERITY_PIRATES_BLUE, "SelsaRen.Common.Images.Severity.SEVERITY_PIRATES_BLUE.png");
            m_images16.Add(Png16.SEVERITY_PIRATES_RED, "SelsaRen.Common.Images.Severity.SEVERITY_PIRATES_RED.png");
            m_images16.Add(Png16.SEVERITY_RED, "SelsaRen.Common.Images.Severity.SEVERITY_RED.png");
            m_images16.Add(Png16.SEVERITY_SKULL, "SelsaRen.Common.Images.Severity.SEVERITY_SKULL.png");
            m_images16.Add(Png16.SEVERITY_VIOLET, "SelsaRen.Common.Images.Severity.SEVERITY_VIOLET.png");
            m_images16.Add(Png16.SEVERITY_YELLOW, "SelsaRen.Common.Images.Severity.SEVERITY_YELLOW.png");
            m_images16.Add(Png16.CHECK_IN, "SelsaRen.Common.Images.SourceControl.CHECK_IN.png");
            m_images16.Add(Png16.CHECK_IN_AND_APPLY, "SelsaRen.Common.Images.SourceControl.CHECK_IN_AND_APPLY.png");
            m_images16.Add(Png16.CHECK_OUT, "SelsaRen.Common.Images.SourceControl.CHECK_OUT.png");
            m_images16.Add(Png16.CHECK_OUT_AND_APPLY, "SelsaRen.Common.Images.SourceControl.CHECK_OUT_AND_APPLY.png");
            m_images16.Add(Png16.DATABASE_MAPPING_STATUS, "SelsaRen.Common.Images.SourceControl.DATABASE_MAPPING_STATUS.png");
            m_images16.Add(Png16.DATABASE_SOURCE_CONTROL_DIFF, "SelsaRen.Common.Images.SourceControl.DATABASE_SOURCE_CONTROL_DIFF.png");
            m_images16.Add(Png16.LABEL, "SelsaRen.Common.Images.SourceControl.LABEL.png");
            m_images16.Add(Png16.LABEL_ARROW, "SelsaRen.Common.Images.SourceControl.LABEL_ARROW.png");
            m_images16.Add(Png16.LABEL_ASTERISK, "SelsaRen.Common.Images.SourceControl.LABEL_ASTERISK.png");
            m_images16.Add(Png16.LABEL_EYEGLASSES, "SelsaRen.Common.Images.SourceControl.LABEL_EYEGLASSES.png");
            m_images16.Add(Png16.MAPPINGS_DELETE_LOCK, "SelsaRen.Common.Images.SourceControl.MAPPINGS_DELETE_LOCK.png");
            m_images16.Add(Png16.MAPPINGS_EDIT_LOCK, "SelsaRen.Common.Images.SourceControl.MAPPINGS_EDIT_LOCK.png");
            m_images16.Add(Png16.MAPPINGS_LOCK, "SelsaRen.Common.Images.SourceControl.MAPPINGS_LOCK.png");
            m_images16.Add(Png16.NEW_FILE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.NEW_FILE_GREENCHECKMARK.png");
            m_images16.Add(Png16.NEW_FILE_LOCK, "SelsaRen.Common.Images.SourceControl.NEW_FILE_LOCK.png");
            m_images16.Add(Png16.NEW_FILE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.NEW_FILE_REDCHECKMARK.png");
            // Keys with _LOCK, _GREENCHECKMARK and _REDCHECKMARK suffixes are separate resources
            // with their own fixed positions. They have no link to the composites built at run
            // time by GetOverlaidImageIndex, which sit after the whole table.
            m_images16.Add(Png16.OBJECT_APPLICATION_ROLE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_APPLICATION_ROLE_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_APPLICATION_ROLE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_APPLICATION_ROLE_LOCK.png");
            m_images16.Add(Png16.OBJECT_APPLICATION_ROLE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_APPLICATION_ROLE_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_ASSEMBLY_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_ASSEMBLY_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_ASSEMBLY_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_ASSEMBLY_LOCK.png");
            m_images16.Add(Png16.OBJECT_ASSEMBLY_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_ASSEMBLY_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_ASYMMETRIC_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_ASYMMETRIC_LOCK.png");
            m_images16.Add(Png16.OBJECT_CERTIFICATE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_CERTIFICATE_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_CERTIFICATE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_CERTIFICATE_LOCK.png");
            m_images16.Add(Png16.OBJECT_CERTIFICATE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_CERTIFICATE_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_CONTRACT_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_CONTRACT_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_CONTRACT_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_CONTRACT_LOCK.png");
            m_images16.Add(Png16.OBJECT_CONTRACT_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_CONTRACT_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_CREDENTIAL_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_CREDENTIAL_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_CREDENTIAL_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_CREDENTIAL_LOCK.png");
            m_images16.Add(Png16.OBJECT_CREDENTIAL_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_CREDENTIAL_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_DATATYPE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_DATATYPE_LOCK.png");
            m_images16.Add(Png16.OBJECT_DDL_TRIGGER_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_DDL_TRIGGER_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_DDL_TRIGGER_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_DDL_TRIGGER_LOCK.png");
            m_images16.Add(Png16.OBJECT_DDL_TRIGGER_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_DDL_TRIGGER_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_DEFAULT_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_DEFAULT_LOCK.png");
            m_images16.Add(Png16.OBJECT_DML_TRIGGER_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_DML_TRIGGER_LOCK.png");
            m_images16.Add(Png16.OBJECT_EVENT_NOTIFY_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_EVENT_NOTIFY_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_EVENT_NOTIFY_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_EVENT_NOTIFY_LOCK.png");
            m_images16.Add(Png16.OBJECT_EVENT_NOTIFY_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_EVENT_NOTIFY_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_FULLTEXT_CATALOG_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_FULLTEXT_CATALOG_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_FULLTEXT_CATALOG_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_FULLTEXT_CATALOG_LOCK.png");
            m_images16.Add(Png16.OBJECT_FULLTEXT_CATALOG_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_FULLTEXT_CATALOG_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_FULLTEXT_STOPLIST_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_FULLTEXT_STOPLIST_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_FULLTEXT_STOPLIST_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_FULLTEXT_STOPLIST_LOCK.png");
            m_images16.Add(Png16.OBJECT_FULLTEXT_STOPLIST_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_FULLTEXT_STOPLIST_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_FUNCTION_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_FUNCTION_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_FUNCTION_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_FUNCTION_LOCK.png");
            m_images16.Add(Png16.OBJECT_FUNCTION_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_FUNCTION_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_MESSAGE_TYPE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_MESSAGE_TYPE_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_MESSAGE_TYPE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_MESSAGE_TYPE_LOCK.png");
            m_images16.Add(Png16.OBJECT_MESSAGE_TYPE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_MESSAGE_TYPE_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_PARTITION_FUNCTION_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_PARTITION_FUNCTION_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_PARTITION_FUNCTION_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_PARTITION_FUNCTION_LOCK.png");
            m_images16.Add(Png16.OBJECT_PARTITION_FUNCTION_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_PARTITION_FUNCTION_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_PARTITION_SCHEME_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_PARTITION_SCHEME_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_PARTITION_SCHEME_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_PARTITION_SCHEME_LOCK.png");
            m_images16.Add(Png16.OBJECT_PARTITION_SCHEME_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_PARTITION_SCHEME_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_PROCEDURE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_PROCEDURE_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_PROCEDURE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_PROCEDURE_LOCK.png");
            m_images16.Add(Png16.OBJECT_PROCEDURE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_PROCEDURE_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_QUEUE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_QUEUE_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_QUEUE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_QUEUE_LOCK.png");
            m_images16.Add(Png16.OBJECT_QUEUE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_QUEUE_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_REMOTE_SERVICE_BINDING_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_REMOTE_SERVICE_BINDING_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_REMOTE_SERVICE_BINDING_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_REMOTE_SERVICE_BINDING_LOCK.png");
            m_images16.Add(Png16.OBJECT_REMOTE_SERVICE_BINDING_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_REMOTE_SERVICE_BINDING_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_ROLE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_ROLE_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_ROLE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_ROLE_LOCK.png");
            m_images16.Add(Png16.OBJECT_ROLE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_ROLE_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_ROUTE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_ROUTE_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_ROUTE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_ROUTE_LOCK.png");
            m_images16.Add(Png16.OBJECT_ROUTE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_ROUTE_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_RULE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_RULE_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_RULE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_RULE_LOCK.png");
            m_images16.Add(Png16.OBJECT_RULE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_RULE_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_SCHEMA_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_SCHEMA_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_SCHEMA_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_SCHEMA_LOCK.png");
            m_images16.Add(Png16.OBJECT_SCHEMA_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_SCHEMA_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_SERVICE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_SERVICE_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_SERVICE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_SERVICE_LOCK.png");
            m_images16.Add(Png16.OBJECT_SERVICE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_SERVICE_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_SYMMETRIC_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_SYMMETRIC_LOCK.png");
            m_images16.Add(Png16.OBJECT_SYNONYM_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_SYNONYM_LOCK.png");
            m_images16.Add(Png16.OBJECT_TABLE_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_TABLE_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_TABLE_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_TABLE_LOCK.png");
            m_images16.Add(Png16.OBJECT_TABLE_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_TABLE_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_TRIGGER_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_TRIGGER_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_TRIGGER_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_TRIGGER_LOCK.png");
            m_images16.Add(Png16.OBJECT_TRIGGER_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_TRIGGER_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_USER_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_USER_LOCK.png");
            m_images16.Add(Png16.OBJECT_VIEW_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_VIEW_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_VIEW_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_VIEW_LOCK.png");
            m_images16.Add(Png16.OBJECT_VIEW_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_VIEW_REDCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_XML_SCHEMA_COLLECTION_GREENCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_XML_SCHEMA_COLLECTION_GREENCHECKMARK.png");
            m_images16.Add(Png16.OBJECT_XML_SCHEMA_COLLECTION_LOCK, "SelsaRen.Common.Images.SourceControl.OBJECT_XML_SCHEMA_COLLECTION_LOCK.png");
            m_images16.Add(Png16.OBJECT_XML_SCHEMA_COLLECTION_REDCHECKMARK, "SelsaRen.Common.Images.SourceControl.OBJECT_XML_SCHEMA_COLLECTION_REDCHECKMARK.png");
            m_images16.Add(Png16.SHOW_HISTORY, "SelsaRen.Common.Images.SourceControl.SHOW_HISTORY.png");
            m_images16.Add(Png16.SOURCE_CONTROL_EDIT, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_EDIT.png");
            m_images16.Add(Png16.SOURCE_CONTROL_EDIT_ITEM, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_EDIT_ITEM.png");
            m_images16.Add(Png16.SOURCE_CONTROL_MINUS, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_MINUS.png");
            m_images16.Add(Png16.SOURCE_CONTROL_NEW, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_NEW.png");
            m_images16.Add(Png16.SOURCE_CONTROL_PLUS, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_PLUS.png");
            m_images16.Add(Png16.SOURCE_CONTROL_PROJECTS, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_PROJECTS.png");
            m_images16.Add(Png16.SOURCE_CONTROL_PROJECTS_ASTERISK, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_PROJECTS_ASTERISK.png");
            m_images16.Add(Png16.SOURCE_CONTROL_PROJECTS_DELETE, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_PROJECTS_DELETE.png");
            m_images16.Add(Png16.SOURCE_CONTROL_PROJECTS_RENAME, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_PROJECTS_RENAME.png");
            m_images16.Add(Png16.SOURCE_CONTROL_PROJECTS_TWO_OVERLAID, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_PROJECTS_TWO_OVERLAID.png");
            m_images16.Add(Png16.SOURCE_CONTROL_VIEW, "SelsaRen.Common.Images.SourceControl.SOURCE_CONTROL_VIEW.png");
            m_images16.Add(Png16.UNDO_CHECKOUT, "SelsaRen.Common.Images.SourceControl.UNDO_CHECKOUT.png");
            m_images16.Add(Png16.UPDATE_OBJECT, "SelsaRen.Common.Images.SourceControl.UPDATE_OBJECT.png");
            m_images16.Add(Png16.UPDATE_OBJECT_LATEST_VERSION, "SelsaRen.Common.Images.SourceControl.UPDATE_OBJECT_LATEST_VERSION.png");
            m_images16.Add(Png16.UPDATE_OBJECT_SPECIFIC_VERSION, "SelsaRen.Common.Images.SourceControl.UPDATE_OBJECT_SPECIFIC_VERSION.png");
            m_images16.Add(Png16.UPDATE_SOURCE_CONTROL_ITEM, "SelsaRen.Common.Images.SourceControl.UPDATE_SOURCE_CONTROL_ITEM.png");
            m_images16.Add(Png16.VERSION, "SelsaRen.Common.Images.SourceControl.VERSION.png");
            m_images16.Add(Png16.VERSION_ARROW, "SelsaRen.Common.Images.SourceControl.VERSION_ARROW.png");
            m_images16.Add(Png16.VERSION_ARROWS, "SelsaRen.Common.Images.SourceControl.VERSION_ARROWS.png");
            m_images16.Add(Png16.VERSION_CLOCK_ARROW, "SelsaRen.Common.Images.SourceControl.VERSION_CLOCK_ARROW.png");
            m_images16.Add(Png16.WORKING_FOLDER, "SelsaRen.Common.Images.SourceControl.WORKING_FOLDER.png");
            m_images16.Add(Png16.OPEN_TEMPLATE_FILE, "SelsaRen.Common.Images.Templates.OPEN_TEMPLATE_FILE.png");
            m_images16.Add(Png16.TEMPLATE_DELETE, "SelsaRen.Common.Images.Templates.TEMPLATE_DELETE.png");
            m_images16.Add(Png16.TEMPLATE_FOLDER_DELETE, "SelsaRen.Common.Images.Templates.TEMPLATE_FOLDER_DELETE.png");
            m_images16.Add(Png16.TEMPLATE_OPEN_IN_CURRENT_WINDOW, "SelsaRen.Common.Images.Templates.TEMPLATE_OPEN_IN_CURRENT_WINDOW.png");
            m_images16.Add(Png16.TEMPLATE_OPEN_IN_NEW_WINDOW, "SelsaRen.Common.Images.Templates.TEMPLATE_OPEN_IN_NEW_WINDOW.png");
            m_images16.Add(Png16.TEMPLATE_REFRESH, "SelsaRen.Common.Images.Templates.TEMPLATE_REFRESH.png");
            m_images16.Add(Png16.TEMPLATES, "SelsaRen.Common.Images.Templates.TEMPLATES.png");
            // Resource names are looked up by string each time. A key can therefore be pointed at
            // a different PNG by changing only its string here, without touching Png16 or any
            // position that callers rely on.
            m_images16.Add(Png16.CANCELLED, "SelsaRen.Common.Images.Tools.CANCELLED.png");
            m_images16.Add(Png16.COMPILE, "SelsaRen.Common.Images.Tools.COMPILE.png");
            m_images16.Add(Png16.EDIT_PENCIL, "SelsaRen.Common.Images.Tools.EDIT_PENCIL.png");
            m_images16.Add(Png16.EXTENDED_PROPERTY_EDITOR, "SelsaRen.Common.Images.Tools.EXTENDED_PROPERTY_EDITOR.png");
            m_images16.Add(Png16.INPUT_PARAM, "SelsaRen.Common.Images.Tools.INPUT_PARAM.png");
            m_images16.Add(Png16.INPUT_PARAM_SETTINGS, "SelsaRen.Common.Images.Tools.INPUT_PARAM_SETTINGS.png");
            m_images16.Add(Png16.MAPPING_OPTIONS, "SelsaRen.Common.Images.Tools.MAPPING_OPTIONS.png");
            m_images16.Add(Png16.OPTIONS, "SelsaRen.Common.Images.Tools.OPTIONS.png");
            m_images16.Add(Png16.OPTIONS_FILTER, "SelsaRen.Common.Images.Tools.OPTIONS_FILTER.png");
            m_images16.Add(Png16.OPTIONS_GEARS, "SelsaRen.Common.Images.Tools.OPTIONS_GEARS.png");
            m_images16.Add(Png16.OPTIONS_USERS, "SelsaRen.Common.Images.Tools.OPTIONS_USERS.png");
            m_images16.Add(Png16.REFRESH, "SelsaRen.Common.Images.Tools.REFRESH.png");
            m_images16.Add(Png16.REPORTING, "SelsaRen.Common.Images.Tools.REPORTING.png");
            m_images16.Add(Png16.RUN, "SelsaRen.Common.Images.Tools.RUN.png");
            m_images16.Add(Png16.RUN_EXCLAMAT, "SelsaRen.Common.Images.Tools.RUN_EXCLAMAT.png");
            m_images16.Add(Png16.SELECT_OUTPUT_TYPE, "SelsaRen.Common.Images.Tools.SELECT_OUTPUT_TYPE.png");
            m_images16.Add(Png16.SETTINGS, "SelsaRen.Common.Images.Tools.SETTINGS.png");
            m_images16.Add(Png16.STOP, "SelsaRen.Common.Images.Tools.STOP.png");
            m_images16.Add(Png16.TEXT_DIFFERENCE_NEXT, "SelsaRen.Common.Images.Tools.TEXT_DIFFERENCE_NEXT.png");
            m_images16.Add(Png16.TEXT_DIFFERENCE_PREVIOUS, "SelsaRen.Common.Images.Tools.TEXT_DIFFERENCE_PREVIOUS.png");
            m_images16.Add(Png16.WINDOW, "SelsaRen.Common.Images.Windows.WINDOW.png");
            m_images16.Add(Png16.WINDOW_CLOSE, "SelsaRen.Common.Images.Windows.WINDOW_CLOSE.png");
            m_images16.Add(Png16.WINDOW_HORIZONTAL_SPLIT, "SelsaRen.Common.Images.Windows.WINDOW_HORIZONTAL_SPLIT.png");
            m_images16.Add(Png16.WINDOW_VERTICAL_SPLIT, "SelsaRen.Common.Images.Windows.WINDOW_VERTICAL_SPLIT.png");
            m_images16.Add(Png16.WINDOWS_CASCADE, "SelsaRen.Common.Images.Windows.WINDOWS_CASCADE.png");
            m_images16.Add(Png16.WINDOWS_CLOSE, "SelsaRen.Common.Images.Windows.WINDOWS_CLOSE.png");
            m_images16.Add(Png16.WINDOWS_LIST, "SelsaRen.Common.Images.Windows.WINDOWS_LIST.png");
            m_images16.Add(Png16.WINDOWS_TILE_HORIZONTALLY, "SelsaRen.Common.Images.Windows.WINDOWS_TILE_HORIZONTALLY.png");
            // This is the last 16-pixel entry. When each resource adds exactly one image, the
            // table's final count is the first position GetOverlaidImageIndex can hand out.
            m_images16.Add(Png16.WINDOWS_TILE_VERTICALLY, "SelsaRen.Common.Images.Windows.WINDOWS_TILE_VERTICALLY.png");
        }

        /// <summary>
        /// Adds the PNG named by resource to the list through its native handle and reports whether
        /// the list's image count grew. The bitmap is decoded, flipped upside down, copied into a
        /// 32-bit DIB section, given to ImageList_Add, and the section is then deleted. Any
        /// exception on the way returns false, and so does an add that left the count unchanged;
        /// the constructor then falls back to the managed Images.Add.
        /// </summary>
        private static bool LoadImageByIndex(string resource, ref ImageList imageList)
        {
            // The count is taken before any native work, so the comparison below measures only
            // what ImageList_Add did.
            int before = imageList.Images.Count;
            bool added = true;

            // Every step up to and including the add sits inside this try. A resource that cannot
            // be decoded becomes a false result instead of an exception escaping the constructor.
            try
            {
                // Loading the bitmap
                BITMAPINFO_FLAT flat = new BITMAPINFO_FLAT();
                // Decodes a fresh Bitmap from the resource stream. It is local and disposed by
                // using, so the flip below never touches a cached image. A stream that is not a
                // readable image makes this constructor throw, and the catch turns that into
                // false.
                using (System.Drawing.Bitmap source = new Bitmap(Resources.GetCommonEmbeddedResource(resource)))
                {
                    // 40 is the byte size of the header part of the class: three ints, two shorts
                    // and six more ints, that is 12 + 4 + 24 bytes. The bmiColors field after the
                    // header is not counted.
                    flat.bmiHeader_biSize = 40;
                    // 32 bits per pixel with one plane. biCompression stays 0, which means
                    // uncompressed RGB, and the remaining header fields stay 0 as well, so no
                    // color table is used.
                    flat.bmiHeader_biBitCount = 32;
                    flat.bmiHeader_biPlanes = 1;

                    // Setting up the source image height and width
                    flat.bmiHeader_biWidth = source.Width;
                    // A positive height makes the DIB bottom-up: its first row in memory is the
                    // bottom row of the picture. The flip below reverses the rows to match. For a
                    // 16x16 PNG, row 0 of the locked buffer then holds the PNG's row 15, goes to
                    // memory row 0, and shows at the bottom, so the picture ends up upright. Width
                    // and height come from the decoded PNG, not from the list's ImageSize.
                    flat.bmiHeader_biHeight = source.Height;

                    // Mirror the source image
                    source.RotateFlip(RotateFlipType.Rotate180FlipX);

                    // Receives the address of the section's pixel memory. That memory belongs to
                    // the section and stays valid only until DeleteObject frees nativeBitmap
                    // below.
                    IntPtr ptrImageBits;
                    // A zero device context works here because the header asks for RGB entries and
                    // no palette. LockBits in Format32bppArgb then gives 4 bytes per pixel,
                    // converting if the PNG is stored another way. The stride is width times 4,
                    // the same row size as the section, so Height * Stride fills it exactly: 16
                    // rows of 64 bytes, 1024 bytes, for 16x16, or 4096 bytes for 32x32.
                    IntPtr nativeBitmap = CreateDIBSection
                        (new System.IntPtr(0), flat, 0, out ptrImageBits, System.IntPtr.Zero, 0);

                    // Converting to an native bitmap object
                    BitmapData bmd = source.LockBits
                                      (new Rectangle(0, 0, source.Width, source.Height),
                                       ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

                    // Insert bmd into the return value.
                    RtlMoveMemory(ptrImageBits, bmd.Scan0, source.Height * bmd.Stride);

                    // Done with bmd
                    source.UnlockBits(bmd);

                    // Call to a native Windows ImageList function to add the image.
                    // It handles this loading the MS specific to the platform
                    ImageList_Add(imageList.Handle, nativeBitmap, IntPtr.Zero);

                    // The list keeps its own copy, so the section bitmap can be deleted
                    DeleteObject(nativeBitmap);
                }
            }
            catch
            {
                // Reached when decoding, locking or the section setup throws. The result is false,
                // and the count check below can only keep it false.
                added = false;
            }

            // If the image is not added, var after will have the same value as before
            // For example 0 and 0, or for example 1 and 1...
            int after = imageList.Images.Count;

            // ImageList_Add works on imageList.Handle, which the managed list creates on first
            // access, and Images.Count then reports the images held by that handle. Equal counts
            // mean the native add placed nothing. A bitmap wider than one cell yields several
            // images and still counts as added.
            if (before == after)
                added = false;

            // True only when no exception occurred and the count grew.
            return added;
        }

        /// <summary>
        /// Translates the png into an Image.
        /// </summary>
        /// <param name="resource"></param>
        /// <returns></returns>
        private static Image GetImageFromEmbeddedResource(string resource)
        {
            // Returns null for a null name or when the stream lookup returns null. The indexers
            // cache that null and hand it out unchanged.
            Image image = null;

            if (resource != null)
            {
                // The stream is not disposed here. Image.FromStream requires its stream to stay
                // open for as long as the image is used, and the image stays in the cache for the
                // life of the instance.
                Stream stream = Resources.GetCommonEmbeddedResource(resource);

                if (stream != null)
                {
                    // Decodes the whole PNG with its own size and pixel format, unlike the list
                    // path, which converts to 32-bit ARGB and fits the list's cells. A stream that
                    // is not a valid image makes FromStream throw. Nothing here catches that, so
                    // the exception reaches the indexer's caller and nothing is cached.
                    image = Image.FromStream(stream);
                }
            }

            return image;
        }

        #endregion Private methods

        #region Overlaied images

        /// <summary>
        /// Flat managed copy of a BITMAPINFO: the eleven header fields in order, followed by one
        /// int occupying the first color-table slot. Sequential layout keeps the declaration order,
        /// so the header fills the first 40 bytes that CreateDIBSection reads. As a class passed
        /// with MarshalAs LPStruct, it goes to the native call as a pointer to its fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class BITMAPINFO_FLAT
        {
            /// <summary>
            /// Size of the header alone in bytes. The native side uses it to tell which header
            /// layout follows.
            /// </summary>
            public int bmiHeader_biSize;
            public int bmiHeader_biWidth;
            /// <summary>
            /// A positive value means bottom-up rows and a negative one means top-down.
            /// LoadImageByIndex uses the positive source height, which is why it flips the pixels
            /// first.
            /// </summary>
            public int bmiHeader_biHeight;
            public short bmiHeader_biPlanes;
            public short bmiHeader_biBitCount;
            /// <summary>
            /// 0 means uncompressed RGB, and LoadImageByIndex leaves it at that value.
            /// </summary>
            public int bmiHeader_biCompression;
            /// <summary>
            /// May stay 0 for uncompressed bitmaps, because the size then follows from width,
            /// height and bit count: 16 × 16 × 4 = 1024 bytes for a 16x16 image.
            /// </summary>
            public int bmiHeader_biSizeImage;
            /// <summary>
            /// Horizontal resolution in pixels per meter. It is left at 0 here, as is the vertical
            /// value below, and neither affects how the list draws the image.
            /// </summary>
            public int bmiHeader_biXPelsPerMeter;
            public int bmiHeader_biYPelsPerMeter;
            /// <summary>
            /// Left at 0. With 32 bits per pixel, that means no color table entries are given.
            /// </summary>
            public int bmiHeader_biClrUsed;
            public int bmiHeader_biClrImportant;
            /// <summary>
            /// Four bytes for the first color entry after the header. With biClrUsed at 0 and
            /// 32-bit pixels, the native side reads no color table, so this field's value has no
            /// effect on the image.
            /// </summary>
            public int bmiColors;
        }

        /// <summary>
        /// Cache of overlaid images
        /// </summary>
        private Dictionary<long, int> m_overlaidImages;

        /// <summary>
        /// Gets the index to overlaid image
        /// </summary>
        /// <param name="source"></param>
        /// <param name="overlay"></param>
        /// <returns></returns>
        public int GetOverlaidImageIndex(Png16 source, Png16 overlay)
        {
            // Cannot use overlaid image for overlaying
            if (source == overlay)
                throw new ArgumentException();

            // Insure cache of overlaid images exists
            if (m_overlaidImages == null)
                m_overlaidImages = new Dictionary<long, int>();

            // Index of associated overlaid image index
            long high = ((long)overlay) << 32;
            // Returns the ImageList16 position of a composite with overlay drawn over source. The
            // composite is created and appended on the first request for a pair, and its stored
            // position is reused afterwards. Equal keys throw ArgumentException before anything is
            // created. The pair is packed into one long, with overlay in the upper 32 bits and
            // source in the lower.
            long low = ((long)source);
            // With source 5 and overlay 3, the key is (3 << 32) | 5 = 12884901893. With source 3
            // and overlay 5, it is (5 << 32) | 3 = 21474836483. Order matters, so the two pairs
            // are separate entries with separate images.
            long index = high | low;

            // If new image - add it
            int imageIndex;
            // A miss decodes both images through the Png16 indexer, which caches them for later
            // pairs using the same keys. The composite goes to the end of ImageList16 and stays
            // there for the life of the instance. This dictionary is the only record of which pair
            // produced it.
            if (!m_overlaidImages.TryGetValue(index, out imageIndex)) 
            {
                // Create overlaid image:
                Image overlaidImage =
                    CreateOverlaidImage(this[source], this[overlay]);

                // Add image to cache
                ImageList16.Images.Add(overlaidImage);
                // Count minus one is the slot just filled, because Images.Add appends one image.
                // With 600 images in the list, at positions 0 to 599, the composite lands at 600,
                // and 600 is stored and returned.
                imageIndex = ImageList16.Images.Count - 1;
                // Stored only after the image is in the list. If CreateOverlaidImage throws,
                // neither the list nor the dictionary changes, and the next call for the pair
                // tries again.
                m_overlaidImages.Add(index, imageIndex);
            }

            // Return image index:
            return imageIndex;
        }

        /// <summary>
        /// Create image that consists of source image and overlay image
        /// </summary>
        /// <param name="source">Source image</param>
        /// <param name="overlay">Overlay image (smaller than source image)</param>
        /// <returns>Overlaid image</returns>
        public static Image CreateOverlaidImage(Image source, Image overlay) 
        {
            // Make a copy of the source image
            source = (Image)source.Clone();

            // Create graphics
            using (Graphics graphics = Graphics.FromImage(source)) 
            {
                // Paint the overlay image over the source image
                GraphicsUnit pixel = GraphicsUnit.Pixel;
                // The source is cloned first, so the caller's image, often the indexer's cached
                // copy, stays unchanged; the caller owns the returned clone. GetBounds in pixels
                // gives the overlay's rectangle from 0,0, so the overlay is drawn unscaled at the
                // top-left, blending through its alpha. An 8x8 overlay covers a 16x16 source's
                // top-left quarter. Graphics.FromImage fails for indexed pixel formats, so the
                // source cannot be one.
                graphics.DrawImage(overlay, overlay.GetBounds(ref pixel));
            }

            // Return overlaid image
            return source;
        }

        #endregion // Overlaid imagess
    }
}
