/*
 * Gives tree nodes icons that combine their base image with an overlay for their link status.
 * UpdateIcon runs on the tree view's thread through InvokeSafe. Nodes flagged NotLinked get their
 * base image back. For other nodes, a combined image is built once per NodeIconStatus hash and
 * appended to the tree view's ImageList, and its index is remembered in m_dict so later nodes with
 * the same hash reuse it. GetOverlayImage chooses the overlay and its placement type from the
 * status flags, Combine draws it over the base image, and ResizeImage scales the overlay first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using SelsaRen.Common.UI;

namespace SelsaRen.SourceControl.Domain.NodeIcons
{
    public class IconsManager
    {
        #region Public methods
        /// <summary>
        /// Exceptions from the UI-thread work are logged and swallowed, so a failed update leaves
        /// the node's previous icon.
        /// </summary>
        public void UpdateIcon(TreeNode node, NodeIconStatus imageStatus)
        {
            try
            {
                node.TreeView.InvokeSafe(new Action(
                   () =>
                    {
                        if (imageStatus.LinkedStatus.HasFlag(LinkedStatus.NotLinked))
                        {
                            node.ImageIndex = imageStatus.BaseNodeIndex;
                            node.SelectedImageIndex = imageStatus.BaseNodeIndex;
                            return;
                        }

                        // The cache is keyed by the hash alone, so two statuses with equal hashes
                        // share one combined image.
                        if (!m_dict.ContainsKey(imageStatus.GetHash()))
                        {
                            IconType iconType;
                            Image image = Combine(node.TreeView.ImageList.Images[imageStatus.BaseNodeIndex],
                                GetOverlayImage(imageStatus.LinkedStatus, out iconType), iconType);

                            // Read before Add, so it equals the index the new image receives. With
                            // 12 images in the list, the new one goes to index 12.
                            int index = node.TreeView.ImageList.Images.Count;

                            node.TreeView.ImageList.Images.Add(image);
                            m_dict.Add(imageStatus.GetHash(), index);

                            node.ImageIndex = index;
                            node.SelectedImageIndex = index;

                            return;
                        }

                        int imageIndex = m_dict[imageStatus.GetHash()];
                        // Reassigns only when the index changes, so repeated updates with an
                        // unchanged status do not touch the node.
                        if (node.ImageIndex != imageIndex)
                        {
                            node.ImageIndex = imageIndex;
                            node.SelectedImageIndex = imageIndex;
                        }
                    }));
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Draws the base image at the origin, then the overlay scaled by mul at an offset of base
        /// size / div plus dX and dY. For a 16x16 base with Circle, the overlay becomes
        /// ceil(18.4)=19 pixels and is drawn at ceil(6.8)=7. For Lock it stays 16 pixels and is
        /// drawn at x=ceil(4.8+2)=7, y=ceil(4.8-0.5)=5. Overlay pixels past the base bounds are
        /// clipped by the 16x16 bitmap.
        /// </summary>
        private static Image Combine(Image imageBase, Image imageHover, IconType iconType)
        {
            double div = 0, mul = 0;
            double dX = 0, dY = 0;

            switch (iconType)
            {
                case IconType.Circle:
                    div = 2.3529411764705883;
                    mul = 1.15;
                    break;

                case IconType.Lock:
                    div = 3.3333333333333335;
                    mul = 1;

                    // Integer division, so a width of 15 gives an offset of 1 and a width of 16
                    // gives 2.
                    dX = imageBase.Width / 8;
                    dY = -0.5;
                    break;

                case IconType.Tick:
                    div = 3;
                    mul = 1;
                    break;
            }

            //create a bitmap to hold the combined image
            Bitmap combinedImage = new Bitmap(imageBase.Width, imageBase.Height);

            //get a graphics object from the image so we can draw on it
            using (Graphics g = Graphics.FromImage(combinedImage))
            {
                //go ahead and draw one of the images
                g.DrawImage(imageBase, new Point(0, 0));

                // Rounded up so a fractional scale never produces a smaller overlay than the
                // factor asks for.
                int width = (int)Math.Ceiling(imageBase.Width * mul);
                int height = (int)Math.Ceiling(imageBase.Height * mul);

                Bitmap scaledDown = ResizeImage(imageHover, width, height);

                g.DrawImage(scaledDown, new Point((int)Math.Ceiling((imageBase.Width / div) + dX), (int)Math.Ceiling((imageBase.Height / div) + dY)));
            }

            return combinedImage;
        }

        /// <summary>
        /// The switch compares whole flag values, so a status matches a case only when it equals
        /// that exact combination. Any other value falls to default, which uses the Table overlay
        /// when the static bit is set and the Edit overlay otherwise.
        /// </summary>
        private static Image GetOverlayImage(LinkedStatus status, out IconType type)
        {
            bool isStatic = (status & LinkedStatus.StaticLinked) == LinkedStatus.StaticLinked;

            //With Static Data we ignore CheckOut flag, because Dev can't do that (ex. CheckOut database, change Static Data, Commit - there's no diff)
            if (isStatic && status != LinkedStatus.StaticLinked)
            {
                status &= ~LinkedStatus.CheckOut;
            }

            switch (status)
            {
                case LinkedStatus.Edited:
                    type = IconType.Circle;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.Edit, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                // Falls through, so EditedDedicated shows the same green tick as CheckOut.
                case LinkedStatus.EditedDedicated:
                
                case LinkedStatus.CheckOut:
                    type = IconType.Tick;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.TickGreen, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                case LinkedStatus.Edited | LinkedStatus.CheckOut:
                    type = IconType.Tick;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.TickBlue, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                case LinkedStatus.Locked | LinkedStatus.CheckOut:
                    type = IconType.Lock;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.LockGreen, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                case LinkedStatus.Edited | LinkedStatus.Locked:
                    type = IconType.Lock;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.Lock, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                // Same overlay as Edited | Locked, so CheckOut makes no visible difference once an
                // object is edited and locked.
                case LinkedStatus.Edited | LinkedStatus.Locked |  LinkedStatus.CheckOut:
                    type = IconType.Lock;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.Lock, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                case LinkedStatus.OtherUser | LinkedStatus.Edited:
                    type = IconType.Circle;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.CircleRed, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                case LinkedStatus.OtherUser | LinkedStatus.CheckOut:
                    type = IconType.Tick;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.TickRed, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                case LinkedStatus.OtherUser | LinkedStatus.Edited | LinkedStatus.CheckOut:
                    type = IconType.Tick;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.TickPurple, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                case LinkedStatus.OtherUser | LinkedStatus.Locked | LinkedStatus.CheckOut:
                    type = IconType.Lock;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.LockRed, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                case LinkedStatus.OtherUser | LinkedStatus.Edited | LinkedStatus.Locked:
                    type = IconType.Lock;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.LockPurple, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                // Same purple lock as the case without CheckOut.
                case LinkedStatus.OtherUser | LinkedStatus.Edited | LinkedStatus.Locked | LinkedStatus.CheckOut:
                    type = IconType.Lock;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        SelsaRen.Common.UI.Overlays.LockPurple, SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);

                default:
                    type = IconType.Circle;
                    return SelsaRen.Common.UI.IconsExtensions.Small(default(SelsaRen.Common.UI.Icons),
                        isStatic ? SelsaRen.Common.UI.Overlays.Table : SelsaRen.Common.UI.Overlays.Edit,
                        SelsaRen.Common.UI.OverlayDock.BottomRight, SelsaRen.Common.UI.OverlaySize.Overlay075);
            }
        }

        /// <summary>
        /// Scales an image into a new bitmap of the given size, keeping the source DPI so drawing
        /// it does not rescale it again.
        /// </summary>
        private static Bitmap ResizeImage(Image image, int width, int height)
        {
            Rectangle destRect = new Rectangle(0, 0, width, height);
            Bitmap destImage = new Bitmap(width, height);

            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (Graphics graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy writes the source pixels, transparency included, instead of blending
                // them over the blank bitmap.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (ImageAttributes wrapMode = new ImageAttributes())
                {
                    // TileFlipXY mirrors the image at its edges during interpolation, which avoids
                    // faint borders around the scaled overlay.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }
        #endregion

        #region Private fields
        /// <summary>
        /// Maps a NodeIconStatus hash to an ImageList index. Entries are only ever added, so it
        /// grows with each distinct combination seen.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, int> m_dict = new System.Collections.Generic.Dictionary<int, int>();
        #endregion
    }
}
