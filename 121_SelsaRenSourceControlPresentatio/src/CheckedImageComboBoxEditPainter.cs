/*
 * Helpers for drawing a combo box item: the item's image, then its text. Each helper takes the
 * value rectangle by reference and moves its X to the right of what it drew, so calls made in
 * sequence lay the pieces out left to right. A third helper finds an item's index from its
 * description.
 */
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using System.Drawing.Drawing2D;


namespace SelsaRen.SourceControl.Presentation
{
    public class CheckedImageComboBoxEditPainter : ButtonEditPainter
    {
        public CheckedImageComboBoxEditPainter()
        {
        }

        /// <summary>
        /// With no image, valRect is left as it is and the text starts at the left edge. With an
        /// image, it is drawn at 16x16 and X moves by 18, which leaves a 2-pixel gap.
        /// </summary>
        void DrawImage(RepositoryItemCheckedImageComboBoxEdit edit, Graphics gr, int index, ref Rectangle valRect)
        {
            var img = edit.GetItemImage(index);
            var imgRect = new Rectangle(valRect.X, valRect.Y, 16, 16);

            if (img != null)
            {
                gr.DrawImage(img, imgRect);

                valRect.X += 18;
            }
        }

        /// <summary>
        /// Width is set to the measured text width so the base painter draws into exactly that
        /// span, and X then moves by the same amount; a 40-pixel string starting at X 18 leaves X
        /// at 58.
        /// </summary>
        void DrawString(ControlGraphicsInfoArgs info, AppearanceObject appearance, ref Rectangle valRect, string str)
        {
            var size = TextUtils.GetStringSize(info.Graphics, str, appearance.Font).Width;

            valRect.Width = size;

            base.DrawString(info, valRect, str, appearance);

            valRect.X += size;
        }
        
        /// <summary>
        /// Returns the index of the first item whose Description equals the text (ordinal,
        /// case-sensitive), or -1 when no item matches.
        /// </summary>
        int GetIndexByDescription(CheckedListBoxItemCollection collection, string description)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                if (collection[i].Description.Equals(description))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
