/*
 * Gives static shortcuts to MetroMessageBase's dialogs for callers holding an IProductInfo but no
 * instance. Each call builds a fresh MetroMessageBase through GetBase and forwards its arguments
 * unchanged, so nothing is kept between calls.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UI.Forms
{
    internal static class MetroMessageInternal
    {
        public static DialogResult Exception(IProductInfo productInfo, IWin32Window owner, Exception ex)
        {
            return GetBase(productInfo).Exception(owner, ex);
        }

        public static DialogResult Info(IProductInfo productInfo, IWin32Window owner, string text)
        {
            return GetBase(productInfo).Info(owner, text);
        }

        public static DialogResult Message(IProductInfo productInfo, IWin32Window owner, string text,
            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return GetBase(productInfo).Message(owner, text, buttons, icon);
        }
        
        public static DialogResult Question(IProductInfo productInfo, IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel)
        {
            return GetBase(productInfo).Question(owner, text, buttons);
        }
        
        public static DialogResult Warning(IProductInfo productInfo, IWin32Window owner, string text,
            MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return GetBase(productInfo).Warning(owner, text, buttons);
        }

        /// <summary>
        /// A null productInfo falls back to ProductInfo.Instance, which avoids the null-caption
        /// throw in MetroMessageBase. Because every call gets a new instance, SetProductInfo on one
        /// never affects later calls.
        /// </summary>
        private static MetroMessageBase GetBase(IProductInfo productInfo)
        {
            if (productInfo == null)
            {
                productInfo = ProductInfo.Instance;
            }

            return new MetroMessageBase(productInfo);
        }
    }
}
