/*
 * Serves the program's embedded PNG icons, keyed by the Png16 and Png32 enums, from one shared
 * instance in two forms. The constructor fills 16- and 32-pixel ImageLists up front, and the
 * indexers load single Image objects on demand and cache them. The constructor fills the
 * enum-to-resource maps first, then walks each map by numeric enum value. It copies each PNG into
 * a native 32-bit bitmap so its alpha survives, and falls back to a plain Bitmap add.
 * GetOverlaidImageIndex appends combined icon pairs to ImageList16 after the enum-aligned entries.
 * ReleaseImages drops the instance, so the next access rebuilds everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Lazy singleton: the private constructor means callers reach it only through Instance and so
    /// share the same lists and caches.
    /// </summary>
    public sealed class Images
    {
        /// <summary>
        /// Cache of Image objects handed out by the Png16 indexer, kept apart from ImageList16,
        /// which the constructor fills separately.
        /// </summary>
        private readonly Hashtable imgHash16 = new Hashtable();
        /// <summary>
        /// Same cache for the Png32 indexer.
        /// </summary>
        private readonly Hashtable imgHash32 = new Hashtable();
        /// <summary>
        /// Maps each Png16 value to its manifest resource name; filled once by InitImagesHash and
        /// read by both the constructor loop and the indexer.
        /// </summary>
        private readonly Hashtable imgRes16 = new Hashtable();
        /// <summary>
        /// Png32 counterpart of imgRes16; it has no empty entry, so each key names a resource.
        /// </summary>
        private readonly Hashtable imgRes32 = new Hashtable();
        /// <summary>
        /// Shared instance, created on the first read of Instance and cleared by ReleaseImages.
        /// </summary>
        private static Images instance;

        /// <summary>
        /// Maps a packed (overlay, source) key to the ImageList16 position of the combined icon;
        /// created on first use by GetOverlaidImageIndex.
        /// </summary>
        private Dictionary<long, int> overlaidImages;

        private Images()
        {
            // The maps must be filled first, because both loops below take their length from the
            // maps' Count.
            InitImagesHash();

            // The auto-property initializer has already created the list. Depth and size are set
            // before any image is added, so entries are stored as 32-bit 16x16.
            ImageList16.ColorDepth = ColorDepth.Depth32Bit;
            ImageList16.ImageSize = new Size(16, 16);
            // Walks by numeric enum value, not by map order. Each pass adds one image, with a
            // placeholder when the name is missing or empty, so position r holds (Png16)r. For
            // example, with 5 entries, values 0 to 4 become positions 0 to 4.
            for (var r = 0; r < imgRes16.Count; r++)
            {
                var png16Enum = (Png16)r;
                var resource = imgRes16[png16Enum] as string;
                if (String.IsNullOrEmpty(resource))
                {
                    // Png16.EMPTY maps to an empty name; the transparent placeholder keeps every
                    // later position aligned with its enum value.
                    ImageList16.Images.Add(CreateEmptyImage(16));
                    continue;
                }

                // Tries the native 32-bit copy first; on false the plain Bitmap path loads the PNG
                // through GetCommonEmbeddedResource instead.
                if (!Add32bitImages(resource, ImageList16))
                {
                    using (var Bmp = new Bitmap(EmbeddedResources.GetCommonEmbeddedResource(resource)))
                    {
                        ImageList16.Images.Add(Bmp);
                    }
                }
            }

            ImageList32.ColorDepth = ColorDepth.Depth32Bit;
            ImageList32.ImageSize = new Size(32, 32);
            // Unlike the 16-pixel loop, a missing or empty name adds nothing here, so any later
            // entries would sit one position below their enum value.
            for (var r = 0; r < imgRes32.Count; r++)
            {
                var png32Enum = (Png32)r;
                var resource = imgRes32[png32Enum] as string;
                if (String.IsNullOrEmpty(resource))
                {
                    continue;
                }

                if (!Add32bitImages(resource, ImageList32))
                {
                    // This fallback reads through GetEmbeddedResource, the same source
                    // Add32bitImages used.
                    using (var Bmp = new Bitmap(EmbeddedResources.GetEmbeddedResource(resource)))
                    {
                        ImageList32.Images.Add(Bmp);
                    }
                }
            }
        }

        /// <summary>
        /// The first access runs the constructor, which loads the icons into both lists, so that
        /// first read carries the loading cost.
        /// </summary>
        public static Images Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Images();
                }
                return instance;
            }
        }

        /// <summary>
        /// Position r, up to the map's count, holds the icon for (Png16)r; icons made by
        /// GetOverlaidImageIndex follow after.
        /// </summary>
        public ImageList ImageList16 { get; } = new ImageList();

        /// <summary>
        /// Filled from imgRes32 in numeric enum order, with no placeholders.
        /// </summary>
        public ImageList ImageList32 { get; } = new ImageList();

        /// <summary>
        /// Returns the cached Image for index, loading it on first request; these objects are
        /// separate from the ImageList16 entries. A null result from GetImageFromResources is
        /// stored but fails the is-Image test, so the load is retried on the next call.
        /// </summary>
        public Image this[Png16 index]
        {
            get
            {
                if (imgHash16[index] is not Image img)
                {
                    // EMPTY gets a fresh transparent 16x16 bitmap because it has no resource to
                    // load.
                    img = (Png16.EMPTY == index) ? CreateEmptyImage(16) : GetImageFromResources(imgRes16[index] as string);
                    imgHash16[index] = img;
                }
                return img;
            }
        }

        /// <summary>
        /// Same lazy caching for 32-pixel icons, with no EMPTY case; an unmapped value yields a
        /// null name and so a null image.
        /// </summary>
        public Image this[Png32 index]
        {
            get
            {
                if (imgHash32[index] is not Image img)
                {
                    img = GetImageFromResources(imgRes32[index] as string);
                    imgHash32[index] = img;
                }
                return img;
            }
        }

        /// <summary>
        /// Allocates a device-independent bitmap described by pbmi and returns its handle, with
        /// ppvBits set to the address of its pixel memory; BITMAPINFO is passed by reference.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "CreateDIBSection")]
        private static extern nint CreateDIBSection(nint hdc, [In, MarshalAs(UnmanagedType.LPStruct)] BITMAPINFO pbmi, uint iUsage, out nint ppvBits, nint hSection, uint dwOffset);

        /// <summary>
        /// Appends a bitmap to a native image list by handle; a zero mask leaves transparency to
        /// the bitmap's own alpha.
        /// </summary>
        [DllImport("comctl32.dll", EntryPoint = "ImageList_Add")]
        private static extern bool ImageList_Add(nint hImageList, nint hBitmap, nint hMask);

        /// <summary>
        /// Raw copy of dwcount bytes from source to dest.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        private static extern bool RtlMoveMemory(nint dest, nint source, int dwcount);

        /// <summary>
        /// Frees a GDI object handle, here the DIB made by CreateDIBSection.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObject(nint hObject);

        /// <summary>
        /// Draws overlay on a clone of source and returns the clone, so the cached source image
        /// stays untouched and the caller owns the result. GetBounds in pixel units gives the
        /// overlay's own rectangle, so it lands at its native size over the top-left corner.
        /// </summary>
        public static Image CreateOverlaidImage(Image source, Image overlay)
        {
            source = (Image)source.Clone();
            using (Graphics gfx = Graphics.FromImage(source))
            {
                var gu = GraphicsUnit.Pixel;
                gfx.DrawImage(overlay, overlay.GetBounds(ref gu));
            }
            return source;
        }

        /// <summary>
        /// Returns the ImageList16 position of source with overlay drawn on it. The pair is
        /// combined and appended only the first time it is asked for; later calls return the stored
        /// index. (A, B) and (B, A) are different keys and different images.
        /// </summary>
        public int GetOverlaidImageIndex(Png16 source, Png16 overlay)
        {
            // Validate arguments
            if (source == overlay)
            {
#pragma warning disable S112 // General exceptions should never be thrown
                // Overlaying an icon on itself is refused.
                throw new ArgumentException();
#pragma warning restore S112 // General exceptions should never be thrown
            }

            // Initialize instance variables
            if (overlaidImages == null)
            {
                overlaidImages = new Dictionary<long, int>();
            }

            // Cast through uint so that negative values are not sign-extended
            // when both values are packed into one long key
            ulong overlayLong = (uint)overlay;
            // For example, source 3 and overlay 5 give key 5 << 32 | 3 = 21474836483. Each value
            // fills only the low 32 bits of its half, so distinct pairs give distinct keys.
            long sourceLong = (uint)source;

            // Build a unique key as long
            var key = (long)overlayLong << 32 | sourceLong;

            // Check for a previous generated icon
            if (!overlaidImages.TryGetValue(key, out var index))
            {
                // Goes through the indexers, so both base images are cached as a side effect
                // before the new image is added to the list.
                Image image = CreateOverlaidImage(this[source], this[overlay]);
                ImageList16.Images.Add(image);
                // The new image is the last entry, so Count - 1 is its position, after the
                // enum-aligned icons.
                index = ImageList16.Images.Count - 1;
                overlaidImages.Add(key, index);
            }

            // Return the unique index
            return index;
        }

        /// <summary>
        /// Clears the shared instance so the next Instance read builds new lists and caches. Anyone
        /// still holding the old instance or its ImageLists keeps using them, and overlay indices
        /// from the old instance do not carry over.
        /// </summary>
        public static void ReleaseImages()
        {
            if (instance != null)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Sequential layout mirrors the 40-byte BITMAPINFOHEADER that CreateDIBSection reads from
        /// the start of this object; unset fields stay zero, e.g. biCompression 0 for uncompressed
        /// RGB.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class BITMAPINFO
        {
            public int biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
            public int colors;
        }

        /// <summary>
        /// Loads the PNG, copies its 32-bit ARGB pixels into a native DIB and adds that straight to
        /// the list's handle, so per-pixel alpha reaches the list. Returns false if anything throws
        /// or the list's count did not grow, which tells the caller to add the image the ordinary
        /// way.
        /// </summary>
        private static bool Add32bitImages(string resourceName, ImageList il)
        {
            var cnt = il.Images.Count;
            var success = true;
            try
            {
                var bInfo = new BITMAPINFO();
                using (var Bmp = new Bitmap(EmbeddedResources.GetEmbeddedResource(resourceName)))
                {
                    // 40 is the header size in bytes; 32 bits per pixel in one plane matches the
                    // ARGB data copied below.
                    bInfo.biSize = 40;
                    bInfo.biBitCount = 32;
                    bInfo.biPlanes = 1;
                    bInfo.biWidth = Bmp.Width;
                    // A positive height makes the DIB bottom-up.
                    bInfo.biHeight = Bmp.Height;
                    // Rotating 180 degrees and flipping X amounts to a vertical flip, so GDI+'s
                    // top-down rows land in the DIB's bottom-up order; without it the icon would
                    // appear upside down.
                    Bmp.RotateFlip(RotateFlipType.Rotate180FlipX);

                    var ppvBits = new IntPtr(0);
                    // With a null device context and no section handle, the system allocates the
                    // pixel memory and returns its address in ppvBits.
                    var iBitmap = CreateDIBSection(new IntPtr(0), bInfo, 0, out ppvBits, new IntPtr(0), 0);

                    // Locking as Format32bppArgb converts the pixels if needed, so each row is
                    // width * 4 bytes.
                    BitmapData bd = Bmp.LockBits(new Rectangle(0, 0, Bmp.Width, Bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    // Copies Height * Stride bytes. For a 16x16 icon that is 16 rows of 64 bytes,
                    // or 1024, which is exactly the DIB's size because 32-bit rows need no
                    // padding.
                    RtlMoveMemory(ppvBits, bd.Scan0, Bmp.Height * bd.Stride);
                    Bmp.UnlockBits(bd);

                    // Reading il.Handle creates the native list if it does not exist yet. The list
                    // copies the bitmap, which is why the DIB can be deleted right after.
                    ImageList_Add(il.Handle, iBitmap, new IntPtr(0));
                    DeleteObject(iBitmap);
                }
            }
            catch
            {
                success = false;
            }

            // A count that did not grow means the native add did not take, so the caller must fall
            // back.
            var cntAfterLoad = il.Images.Count;
            if (cnt == cntAfterLoad)
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// A new 32bppArgb bitmap starts fully transparent, giving an invisible size x size
        /// placeholder.
        /// </summary>
        private static Bitmap CreateEmptyImage(int size)
        {
            return new Bitmap(size, size, PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// Returns null for a null name or a missing resource stream, which callers must handle.
        /// The stream is not disposed here because Image.FromStream needs it open for the image's
        /// lifetime.
        /// </summary>
        private static Image GetImageFromResources(string resource)
        {
            Image img = null;

            if (resource != null)
            {
                var ioStream = EmbeddedResources.GetEmbeddedResource(resource);
                if (ioStream != null)
                {
                    img = Image.FromStream(ioStream);
                }
            }

            return img;
        }

        /// <summary>
        /// Binds each enum value to its embedded resource name. Hashtable.Add throws on a repeated
        /// key, so each value may appear once. The order of these calls does not affect list
        /// positions, which follow the numeric enum values.
        /// </summary>
        private void InitImagesHash()
        {
            imgRes32.Add(Png32.DATABASE_LIVE, "SelsaRen.Common.Documenter.Resources.Images_Large.DATABASE_LIVE.png");
            imgRes32.Add(Png32.DEPENDENCIES_TREE, "SelsaRen.Common.Documenter.Resources.Images_Large.DEPENDENCIES_TREE.png");
            imgRes32.Add(Png32.SERVER, "SelsaRen.Common.Documenter.Resources.Images_Large.SERVER.png");
            imgRes32.Add(Png32.SYNCHRONIZATION, "SelsaRen.Common.Documenter.Resources.Images_Large.SYNCHRONIZATION.png");
            imgRes32.Add(Png32.CUSTOM_TEXT, "SelsaRen.Common.Documenter.Resources.Images_Large.axDoc.CUSTOM_TEXT.png");
            imgRes32.Add(Png32.NAMING, "SelsaRen.Common.Documenter.Resources.Images_Large.axDoc.NAMING.png");
            imgRes32.Add(Png32.STYLE, "SelsaRen.Common.Documenter.Resources.Images_Large.axDoc.STYLE.png");
            imgRes32.Add(Png32.FILE_OUTPUT, "SelsaRen.Common.Documenter.Resources.Images_Large.axLog.FILE_OUTPUT.png");
            imgRes32.Add(Png32.LOGFILE, "SelsaRen.Common.Documenter.Resources.Images_Large.axLog.LOGFILE.png");
            imgRes32.Add(Png32.TIME_CONSUMING, "SelsaRen.Common.Documenter.Resources.Images_Large.Misc.TIME_CONSUMING.png");
            imgRes32.Add(Png32.PACKAGE_DETAILS, "SelsaRen.Common.Documenter.Resources.Images_Large.Objects.PACKAGE_DETAILS.png");
            imgRes32.Add(Png32.WARNING, "SelsaRen.Common.Documenter.Resources.Images_Large.WARNING.png");

            imgRes16.Add(Png16.CUSTOM_TEXT, "SelsaRen.Common.Documenter.Resources.Images.axDoc.CUSTOM_TEXT.png");
            imgRes16.Add(Png16.NAMING, "SelsaRen.Common.Documenter.Resources.Images.axDoc.NAMING.png");
            imgRes16.Add(Png16.STYLE, "SelsaRen.Common.Documenter.Resources.Images.axDoc.STYLE.png");
            imgRes16.Add(Png16.FILE_OUTPUT, "SelsaRen.Common.Documenter.Resources.Images.axLog.FILE_OUTPUT.png");
            imgRes16.Add(Png16.CHECK_ALL, "SelsaRen.Common.Documenter.Resources.Images.axLog.CHECK_ALL.png");
            imgRes16.Add(Png16.UNCHECK_ALL, "SelsaRen.Common.Documenter.Resources.Images.axLog.UNCHECK_ALL.png");
            imgRes16.Add(Png16.DATABASE, "SelsaRen.Common.Documenter.Resources.Images.Database_server.DATABASE.png");
            imgRes16.Add(Png16.DATABASE_NEW, "SelsaRen.Common.Documenter.Resources.Images.Database_server.DATABASE_NEW.png");
            imgRes16.Add(Png16.DATABASE_SYSTEM, "SelsaRen.Common.Documenter.Resources.Images.Database_server.DATABASE_SYSTEM.png");
            imgRes16.Add(Png16.LOGIN, "SelsaRen.Common.Documenter.Resources.Images.Database_server.LOGIN.png");
            imgRes16.Add(Png16.SERVER, "SelsaRen.Common.Documenter.Resources.Images.Database_server.SERVER.png");
            imgRes16.Add(Png16.SERVER_NEW, "SelsaRen.Common.Documenter.Resources.Images.Database_server.SERVER_NEW.png");
            imgRes16.Add(Png16.SSIS, "SelsaRen.Common.Documenter.Resources.Images.Database_server.SSIS.png");
            imgRes16.Add(Png16.DATABASE_LIVE, "SelsaRen.Common.Documenter.Resources.Images.Datasources.DATABASE_LIVE.png");
            imgRes16.Add(Png16.SELECT_ALL, "SelsaRen.Common.Documenter.Resources.Images.Edit_Menu.SELECT_ALL.png");
            imgRes16.Add(Png16.CHM, "SelsaRen.Common.Documenter.Resources.Images.File_Formats.CHM.png");
            imgRes16.Add(Png16.HTML, "SelsaRen.Common.Documenter.Resources.Images.File_Formats.HTML.png");
            imgRes16.Add(Png16.HTML2, "SelsaRen.Common.Documenter.Resources.Images.File_Formats.HTML2.png");
            imgRes16.Add(Png16.WORD, "SelsaRen.Common.Documenter.Resources.Images.File_Formats.WORD.png");
            imgRes16.Add(Png16.PDF, "SelsaRen.Common.Documenter.Resources.Images.File_Formats.PDF.png");
            imgRes16.Add(Png16.GROUP_BY, "SelsaRen.Common.Documenter.Resources.Images.Grid.GROUP_BY.png");
            imgRes16.Add(Png16.DEPENDENCY, "SelsaRen.Common.Documenter.Resources.Images.Misc.DEPENDENCY.png");
            imgRes16.Add(Png16.DOUBLE_TABLE, "SelsaRen.Common.Documenter.Resources.Images.Misc.DOUBLE_TABLE.png");
            // The empty name marks the placeholder: the constructor adds a transparent image for
            // it and the indexer builds one on demand.
            imgRes16.Add(Png16.EMPTY, "");
            imgRes16.Add(Png16.TIME_CONSUMING, "SelsaRen.Common.Documenter.Resources.Images.Misc.TIME_CONSUMING.png");
            imgRes16.Add(Png16.INDEX, "SelsaRen.Common.Documenter.Resources.Images.Navigation.INDEX.png");
            imgRes16.Add(Png16.OBJECT_ALERT, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_ALERT.png");
            imgRes16.Add(Png16.OBJECT_ASSEMBLY, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_ASSEMBLY.png");
            imgRes16.Add(Png16.OBJECT_ASYMMETRIC, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_ASYMMETRIC.png");
            imgRes16.Add(Png16.OBJECT_BACKUP_DEVICE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_BACKUP_DEVICE.png");
            imgRes16.Add(Png16.OBJECT_CERTIFICATE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_CERTIFICATE.png");
            imgRes16.Add(Png16.OBJECT_CONTRACT, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_CONTRACT.png");
            imgRes16.Add(Png16.OBJECT_CREDENTIAL, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_CREDENTIAL.png");
            imgRes16.Add(Png16.OBJECT_DATATYPE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_DATATYPE.png");
            imgRes16.Add(Png16.OBJECT_DDL_TRIGGER, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_DDL_TRIGGER.png");
            imgRes16.Add(Png16.OBJECT_DEFAULT, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_DEFAULT.png");
            imgRes16.Add(Png16.OBJECT_EVENT_NOTIFY, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_EVENT_NOTIFY.png");
            imgRes16.Add(Png16.OBJECT_FULLTEXT_CATALOG, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_FULLTEXT_CATALOG.png");
            imgRes16.Add(Png16.OBJECT_FULLTEXT_STOPLIST, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_FULLTEXT_STOPLIST.png");
            imgRes16.Add(Png16.OBJECT_FUNCTION, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_FUNCTION.png");
            imgRes16.Add(Png16.OBJECT_JOB, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_JOB.png");
            imgRes16.Add(Png16.OBJECT_LINKED_SERVER, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_LINKED_SERVER.png");
            imgRes16.Add(Png16.OBJECT_MESSAGE_TYPE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_MESSAGE_TYPE.png");
            imgRes16.Add(Png16.OBJECT_OPERATOR, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_OPERATOR.png");
            imgRes16.Add(Png16.OBJECT_PARTITION_FUNCTION, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_PARTITION_FUNCTION.png");
            imgRes16.Add(Png16.OBJECT_PARTITION_SCHEME, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_PARTITION_SCHEME.png");
            imgRes16.Add(Png16.OBJECT_PROCEDURE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_PROCEDURE.png");
            imgRes16.Add(Png16.OBJECT_QUEUE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_QUEUE.png");
            imgRes16.Add(Png16.OBJECT_REMOTE_SERVICE_BINDING, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_REMOTE_SERVICE_BINDING.png");
            imgRes16.Add(Png16.OBJECT_ROLE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_ROLE.png");
            imgRes16.Add(Png16.OBJECT_ROUTE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_ROUTE.png");
            imgRes16.Add(Png16.OBJECT_RULE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_RULE.png");
            imgRes16.Add(Png16.OBJECT_SCHEMA, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_SCHEMA.png");
            imgRes16.Add(Png16.OBJECT_SEARCH_PROPERTY_LIST, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_SEARCH_PROPERTY_LIST.png");
            imgRes16.Add(Png16.OBJECT_SEQUENCE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_SEQUENCE.png");
            imgRes16.Add(Png16.OBJECT_SERVER_ROLE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_SERVER_ROLE.png");
            imgRes16.Add(Png16.OBJECT_SERVICE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_SERVICE.png");
            imgRes16.Add(Png16.OBJECT_SYMMETRIC, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_SYMMETRIC.png");
            imgRes16.Add(Png16.OBJECT_SYNONYM, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_SYNONYM.png");
            imgRes16.Add(Png16.OBJECT_TABLE, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_TABLE.png");
            imgRes16.Add(Png16.OBJECT_TRIGGER, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_TRIGGER.png");
            imgRes16.Add(Png16.OBJECT_USER, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_USER.png");
            imgRes16.Add(Png16.OBJECT_VIEW, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_VIEW.png");
            imgRes16.Add(Png16.OBJECT_XML_SCHEMA_COLLECTION, "SelsaRen.Common.Documenter.Resources.Images.Objects.OBJECT_XML_SCHEMA_COLLECTION.png");
            imgRes16.Add(Png16.PACKAGE, "SelsaRen.Common.Documenter.Resources.Images.Objects.PACKAGE.png");
            imgRes16.Add(Png16.PACKAGE_DETAILS, "SelsaRen.Common.Documenter.Resources.Images.Objects.PACKAGE_DETAILS.png");
            imgRes16.Add(Png16.PACKAGES, "SelsaRen.Common.Documenter.Resources.Images.Objects.PACKAGES.png");
            imgRes16.Add(Png16.SQL_SERVER_PACKAGES, "SelsaRen.Common.Documenter.Resources.Images.Objects.SQL_SERVER_PACKAGES.png");
            imgRes16.Add(Png16.SEVERITY_NUCLEAR, "SelsaRen.Common.Documenter.Resources.Images.Severity.SEVERITY_NUCLEAR.png");
            imgRes16.Add(Png16.SETTINGS, "SelsaRen.Common.Documenter.Resources.Images.Tools.SETTINGS.png");
            imgRes16.Add(Png16.TIP, "SelsaRen.Common.Documenter.Resources.Images.Tools.TIP.png");
            imgRes16.Add(Png16.TIP_PERFORMANCE, "SelsaRen.Common.Documenter.Resources.Images.Tools.TIP_PERFORMANCE.png");
            imgRes16.Add(Png16.DOC, "SelsaRen.Common.Documenter.Resources.Images.axDoc.DOC.png");
            imgRes16.Add(Png16.HELP, "SelsaRen.Common.Documenter.Resources.Images.Resources_Menu.HELP.png");
            imgRes16.Add(Png16.SUPPORT_CENTER, "SelsaRen.Common.Documenter.Resources.Images.Resources_Menu.SUPPORT_CENTER.png");
            imgRes16.Add(Png16.PLAY, "SelsaRen.Common.Documenter.Resources.Images.axDoc.PLAY.png");
            imgRes16.Add(Png16.DOCUMENT_DATABASE, "SelsaRen.Common.Documenter.Resources.Images.axDoc.DOCUMENT_DATABASE.png");
            imgRes16.Add(Png16.ANALYSIS_SERVICES, "SelsaRen.Common.Documenter.Resources.Images.Ssas.ANALYSIS_SERVICES.png");
            imgRes16.Add(Png16.ANALYSIS_SERVICES_DETAILS, "SelsaRen.Common.Documenter.Resources.Images.Ssas.ANALYSIS_SERVICES_DETAILS.png");
            imgRes16.Add(Png16.MULTIDIMENSIONAL_DATABASE, "SelsaRen.Common.Documenter.Resources.Images.Ssas.MULTIDIMENSIONAL_DATABASE.png");
            imgRes16.Add(Png16.TABULAR_DATABASE, "SelsaRen.Common.Documenter.Resources.Images.Ssas.TABULAR_DATABASE.png");
            imgRes16.Add(Png16.MULTIDIMENSIONAL_SERVER, "SelsaRen.Common.Documenter.Resources.Images.Ssas.MULTIDIMENSIONAL_SERVER.png");
            imgRes16.Add(Png16.TABULAR_SERVER, "SelsaRen.Common.Documenter.Resources.Images.Ssas.TABULAR_SERVER.png");
            imgRes16.Add(Png16.REPORTING_SERVICES, "SelsaRen.Common.Documenter.Resources.Images.Ssrs.REPORTING_SERVICES.png");
            imgRes16.Add(Png16.REPORTING_SERVICES_OPTIONS, "SelsaRen.Common.Documenter.Resources.Images.Ssrs.REPORTING_SERVICES_OPTIONS.png");
            imgRes16.Add(Png16.SSRS_FOLDER, "SelsaRen.Common.Documenter.Resources.Images.Ssrs.SSRS_FOLDER.png");
            imgRes16.Add(Png16.SSRS_PROJECT, "SelsaRen.Common.Documenter.Resources.Images.Ssrs.SSRS_PROJECT.png");
            imgRes16.Add(Png16.SSRS_SHARED_DATASET, "SelsaRen.Common.Documenter.Resources.Images.Ssrs.SSRS_SHARED_DATASET.png");
            imgRes16.Add(Png16.SSRS_SHARED_DATASOURCE, "SelsaRen.Common.Documenter.Resources.Images.Ssrs.SSRS_SHARED_DATASOURCE.png");
            imgRes16.Add(Png16.SSRS_SHAREPOINT, "SelsaRen.Common.Documenter.Resources.Images.Ssrs.SSRS_SHAREPOINT.png");
            imgRes16.Add(Png16.SSRS_NATIVE_SERVER, "SelsaRen.Common.Documenter.Resources.Images.Ssrs.SSRS_NATIVE_SERVER.png");
        }
    }
}
