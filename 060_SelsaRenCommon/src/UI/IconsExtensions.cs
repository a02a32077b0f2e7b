/*
 * Extension methods on Icons that fetch a bitmap from IconManager.Instance. Each helper fixes a
 * preset size and background type, and some add an optional overlay. The file also maps each
 * product id to its icon and loads raw SVG markup from the SvgImages resources. That markup goes
 * to IconTheming for recoloring. The SVG helpers read the resource manager on every call.
 */
using System.Drawing;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Properties;

namespace SelsaRen.Common.UI
{
    public static class IconsExtensions
    {
        #region Extentions

        /// <summary>
        /// Small icon on the Button background type.
        /// </summary>
        public static Bitmap Button(this Icons type)
        {
            return IconManager.Instance.GetImage(type, IconSize.Small, BackColorType.Button);
        }

        /// <summary>
        /// Any size with an optional background that defaults to Control, and no overlay.
        /// </summary>
        public static Bitmap Custom(this Icons type, IconSize size, BackColorType backColor = BackColorType.Control)
        {
            return IconManager.Instance.GetImage(type, size, backColor);
        }

        /// <summary>
        /// Small icon on the Grid background type.
        /// </summary>
        public static Bitmap Grid(this Icons type)
        {
            return IconManager.Instance.GetImage(type, IconSize.Small, BackColorType.Grid);
        }

        /// <summary>
        /// Large48 size on the Inverted background; the overlay arguments default to none, so
        /// without them no overlay is requested.
        /// </summary>
        public static Bitmap Inverted(this Icons type, Overlays overlay = Overlays.None, OverlayDock dock = OverlayDock.None, OverlaySize overlaySize = OverlaySize.Overlay100)
        {
            return IconManager.Instance.GetImage(type, IconSize.Large48, BackColorType.Inverted, overlay, dock, overlaySize);
        }

        /// <summary>
        /// Same as Inverted, but at Small size.
        /// </summary>
        public static Bitmap InvertedSmall(this Icons type, Overlays overlay = Overlays.None, OverlayDock dock = OverlayDock.None, OverlaySize overlaySize = OverlaySize.Overlay100)
        {
            return IconManager.Instance.GetImage(type, IconSize.Small, BackColorType.Inverted, overlay, dock,
                overlaySize);
        }

        /// <summary>
        /// Large size with a required overlay and dock; the overlay size and background can be left
        /// at their defaults.
        /// </summary>
        public static Bitmap Large(this Icons type, Overlays overlay, OverlayDock dock, OverlaySize overlaySize = OverlaySize.Overlay100, BackColorType backColor = BackColorType.Control)
        {
            return IconManager.Instance.GetImage(type, IconSize.Large, backColor, overlay, dock, overlaySize);
        }

        /// <summary>
        /// Large size with no overlay. Calling Large with only a BackColorType resolves here,
        /// because the overlay overload needs an overlay and a dock.
        /// </summary>
        public static Bitmap Large(this Icons type,  BackColorType backColor = BackColorType.Control)
        {
            return IconManager.Instance.GetImage(type, IconSize.Large, backColor);
        }

        /// <summary>
        /// Large128, Large48 and Large64 differ only in the IconSize they request.
        /// </summary>
        public static Bitmap Large128(this Icons type,  BackColorType backColor = BackColorType.Control)
        {
            return IconManager.Instance.GetImage(type, IconSize.Large128, backColor);
        }

        public static Bitmap Large48(this Icons type, BackColorType backColor = BackColorType.Control)
        {
            return IconManager.Instance.GetImage(type, IconSize.Large48, backColor);
        }
        
        public static Bitmap Large64(this Icons type, BackColorType backColor = BackColorType.Control)
        {
            return IconManager.Instance.GetImage(type, IconSize.Large64, backColor);
        }

        /// <summary>
        /// Medium size without an overlay; passing an overlay and a dock selects the overload
        /// below.
        /// </summary>
        public static Bitmap Medium(this Icons type, BackColorType backColor = BackColorType.Control)
        {
            return IconManager.Instance.GetImage(type, IconSize.Medium, backColor);
        }
        
        public static Bitmap Medium(this Icons type, Overlays overlay, OverlayDock dock, OverlaySize overlaySize = OverlaySize.Overlay100, BackColorType backColor = BackColorType.Control)
        {
            return IconManager.Instance.GetImage(type, IconSize.Medium, backColor, overlay, dock, overlaySize);
        }

        /// <summary>
        /// Menu, Status and RibbonMenu each pin both size and background and take no background
        /// argument.
        /// </summary>
        public static Bitmap Menu(this Icons type)
        {
            return IconManager.Instance.GetImage(type, IconSize.Small, BackColorType.Menu);
        }

        /// <summary>
        /// Maps a product id to its icon. Paired ids such as Diff and Diff2020 share one icon, and
        /// any id not listed returns Icons.Empty rather than throwing.
        /// </summary>
        public static Icons ProductIcon(this SelsaRenProductId productId)
        {
            switch (productId)
            {
                case SelsaRenProductId.Enforce:
                    return Icons.SelsaRenEnforce;
                case SelsaRenProductId.Clean:
                    return Icons.SelsaRenClean;
                case SelsaRenProductId.Script:
                    return Icons.SelsaRenScript;
                case SelsaRenProductId.Log:
                    return Icons.SelsaRenLog;
                case SelsaRenProductId.Manage:
                    return Icons.SelsaRenManage;
                case SelsaRenProductId.Defrag:
                    return Icons.SelsaRenDefrag;
                case SelsaRenProductId.Audit:
                    return Icons.SelsaRenAudit;
                case SelsaRenProductId.Trigger:
                // Both trigger ids use the ValreVio icon rather than a SelsaRen-prefixed one.
                case SelsaRenProductId.TriggerViewer:
                    return Icons.ValreVio;
                case SelsaRenProductId.Search:
                case SelsaRenProductId.SearchTable:
                    return Icons.SelsaRenSearch;
                case SelsaRenProductId.Mask:
                    return Icons.SelsaRenMask;
                case SelsaRenProductId.Pump:
                    return Icons.SelsaRenPump;
                case SelsaRenProductId.DataGenerator:
                    return Icons.SelsaRenGenerate;
                // These products have no icon of their own and fall back to the generic SelsaRen
                // icon.
                case SelsaRenProductId.Cleanup:
                case SelsaRenProductId.Analyze:
                case SelsaRenProductId.Plan:
                case SelsaRenProductId.Propagate:
                    return Icons.SelsaRen;
                // The snapshot manager uses a general database icon, not a SelsaRen one.
                case SelsaRenProductId.SnapshotManager:
                    return Icons.DatabaseSnapshot;
                case SelsaRenProductId.CompleteCompare:
                    return Icons.SelsaRenComplete;
                case SelsaRenProductId.Diff:
                case SelsaRenProductId.Diff2020:
                    return Icons.SelsaRenDiff;
                case SelsaRenProductId.DataDiff:
                case SelsaRenProductId.DataDiff2020:
                    return Icons.SelsaRenDataDiff;
                case SelsaRenProductId.Refactor:
                    return Icons.SelsaRenRefactor;
                case SelsaRenProductId.Source:
                    return Icons.SelsaRenSourceControl;
                case SelsaRenProductId.Recover:
                    return Icons.SelsaRenRecover;
                case SelsaRenProductId.Discover:
                    return Icons.SelsaRenDiscover;
                case SelsaRenProductId.UnitTest:
                    return Icons.SelsaRenUnitTest;
                case SelsaRenProductId.Job:
                    return Icons.SelsaRenJob;
                case SelsaRenProductId.CICDtoolkit:
                    return Icons.SelsaRenCICDtoolkit;
                case SelsaRenProductId.Doc:
                case SelsaRenProductId.Doc2020:
                    return Icons.SelsaRenDoc;
                case SelsaRenProductId.BuildExplorer:
                    return Icons.SelsaRenBuild;
                case SelsaRenProductId.Model:
                    return Icons.SelsaRenModel;
                default:
                    return Icons.Empty;
            }
        }

        /// <summary>
        /// Large icon on the Ribbon background; RibbonSmall requests the same at Small size.
        /// </summary>
        public static Bitmap Ribbon(this Icons type, Overlays overlay = Overlays.None, OverlayDock dock = OverlayDock.None, OverlaySize overlaySize = OverlaySize.Overlay100)
        {
            return IconManager.Instance.GetImage(type, IconSize.Large, BackColorType.Ribbon, overlay, dock, overlaySize);
        }

        public static Bitmap RibbonMenu(this Icons type, Overlays overlay = Overlays.None, OverlayDock dock = OverlayDock.None, OverlaySize overlaySize = OverlaySize.Overlay100)
        {
            return IconManager.Instance.GetImage(type, IconSize.Large, BackColorType.RibbonMenu, overlay, dock,
                overlaySize);
        }

        public static Bitmap RibbonSmall(this Icons type, Overlays overlay = Overlays.None, OverlayDock dock = OverlayDock.None, OverlaySize overlaySize = OverlaySize.Overlay100)
        {
            return IconManager.Instance.GetImage(type, IconSize.Small, BackColorType.Ribbon, overlay, dock, overlaySize);
        }
        
        /// <summary>
        /// Small icon with a status overlay in its bottom-right corner.
        /// </summary>
        public static Bitmap Small(this Icons type, Overlays overlay)
        {
            return Small(type, overlay, OverlayDock.BottomRight);
        }

        /// <summary>
        /// Small size with an explicit overlay and dock; the single-overlay overload above forwards
        /// here with BottomRight.
        /// </summary>
        public static Bitmap Small(this Icons type, Overlays overlay, OverlayDock dock, OverlaySize overlaySize = OverlaySize.Overlay100, BackColorType backColor = BackColorType.Control)
        {
            return IconManager.Instance.GetImage(type, IconSize.Small, backColor, overlay, dock, overlaySize);
        }

        /// <summary>
        /// Plain small icon; this overload is also chosen when Small is called with no arguments.
        /// </summary>
        public static Bitmap Small(this Icons type, BackColorType backColor = BackColorType.Control)
        {
            return IconManager.Instance.GetImage(type, IconSize.Small, backColor);
        }

        public static Bitmap Status(this Icons type)
        {
            return IconManager.Instance.GetImage(type, IconSize.Small, BackColorType.Status);
        }

        /// <summary>
        /// Looks up the byte resource whose name equals the enum member's name, decodes it as ASCII
        /// and returns null when no such resource exists. If the text has no viewBox, one of 0 0 16
        /// 16 is added to the first svg element. Any error during that step is ignored, and the
        /// decoded text is returned unmodified.
        /// </summary>
        public static string SvgData(this Icons type)
        {
            string resourceName = type.ToString();
    
            byte[] resourceBytes = (byte[])SvgImages.ResourceManager.GetObject(resourceName);
            if (resourceBytes == null)
            {
                return null;
            }
    
            // ASCII decoding turns any non-ASCII byte into a question mark.
            string svgData = System.Text.Encoding.ASCII.GetString(resourceBytes);
    
            try
            {
                // The check is a plain text search, so the word viewBox anywhere in the markup, in
                // any case, skips the insertion.
                if (svgData.IndexOf("viewBox", System.StringComparison.CurrentCultureIgnoreCase) < 0)
                {
                    // Add a default viewBox if none is present
                    var xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.LoadXml(svgData);
    
                    // Only the first svg element gets the attribute; with no svg element this
                    // yields null, the next lines throw, and the catch absorbs the error.
                    System.Xml.XmlNode svgElement = xmlDoc.GetElementsByTagName("svg")[0];
                    System.Xml.XmlAttribute viewBoxAttribute = xmlDoc.CreateAttribute("viewBox");
                    viewBoxAttribute.Value = "0 0 16 16";
                    svgElement.Attributes.SetNamedItem(viewBoxAttribute);
    
                    // The rewritten document is serialized back, replacing the original text.
                    svgData = xmlDoc.InnerXml;
                }
            }
            catch
            {
                // Do nothing
            }
    
            return svgData;
        }

        /// <summary>
        /// Recolors the SVG for the given background type through IconTheming, whose background
        /// table must already be filled.
        /// </summary>
        public static string SvgDataColorized(this Icons type, BackColorType backColor = BackColorType.Control)
        {
            return IconTheming.TransformSvgColors(type, backColor);
        }

        public static string SvgDataInverted(this Icons type)
        {
            // Inverted-background version of SvgDataColorized.
            return IconTheming.TransformSvgColors(type, BackColorType.Inverted);
        }

        #endregion // Extensions
    }
}
