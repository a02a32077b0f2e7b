/*
 * A flat DevExpress SimpleButton whose hover and pressed colours follow the application-wide skin.
 * The constructor subscribes to the default look-and-feel's StyleChanged event, removes focus cues
 * and the border, and then calls SetMetroButton once. Each later skin change reaches SkinChanged,
 * which moves onto the UI thread and applies the colours again. Dispose unsubscribes so the static
 * event stops referring to the button.
 */
namespace SelsaRen.Audit.UI.Shared.Classes
{
    using System;
    using System.Drawing;

    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    #region Class MetroButton

    public class MetroButton : SimpleButton
    {
        #region Enums

        public enum SkinName
        {
            VisualStudio2013Dark,
            Office2013,
            Office2016Colorful
        }

        #endregion

        #region Properties

        /// <summary>
        /// The choice uses the global default look-and-feel, not this control's own LookAndFeel.
        /// Any skin name other than the two matched, such as "Office 2019", falls through to the
        /// Office2013 palette.
        /// </summary>
        private SkinName CurrentSkinName
        {
            get
            {
                switch (CommonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel).Name)
                {
                    case "Visual Studio 2013 Dark":
                        return SkinName.VisualStudio2013Dark;
                    case "Office 2016 Colorful":
                        return SkinName.Office2016Colorful;
                    default:
                        return SkinName.Office2013;
                }
            }
        }
        #endregion 

        #region Constructor

        public MetroButton()
        {
            UserLookAndFeel.Default.StyleChanged += new EventHandler(SkinChanged);

            AllowFocus = false;
            ShowFocusRectangle = DefaultBoolean.False;
            BorderStyle = BorderStyles.NoBorder;

            // The UseForeColor flags must be true, or the ForeColor values assigned in
            // SetMetroButton would not take effect over the skin's own colours.
            Appearance.Options.UseForeColor = AppearanceHovered.Options.UseForeColor = AppearancePressed.Options.UseForeColor = true;
            StyleController = null;

            SetMetroButton();
        }

        #endregion

        #region Methods

        private void SetMetroButton()
        {
            // The text colour comes from the skin of this control's LookAndFeel. The pressed text
            // colour is set only in the dark case below.
            Appearance.ForeColor = AppearanceHovered.ForeColor = CommonSkins.GetSkin(LookAndFeel).Colors.GetColor(CommonColors.WindowText);

            switch (CurrentSkinName)
            {
                case SkinName.VisualStudio2013Dark:
                    AppearanceHovered.BackColor = AppearanceHovered.BackColor2 = Color.FromArgb(68, 69, 74);
                    AppearancePressed.BackColor = AppearancePressed.BackColor2 = Color.FromArgb(0, 122, 204);
                    AppearancePressed.ForeColor = CommonSkins.GetSkin(LookAndFeel).Colors.GetColor(CommonColors.WindowText);
                    break;
                case SkinName.Office2013:
                    AppearanceHovered.BackColor = AppearanceHovered.BackColor2 = Color.FromArgb(205, 230, 247);
                    AppearancePressed.BackColor = AppearancePressed.BackColor2 = Color.FromArgb(146, 192, 224);
                    break;
                case SkinName.Office2016Colorful:
                    AppearanceHovered.BackColor = AppearanceHovered.BackColor2 = Color.FromArgb(195, 195, 195);
                    AppearancePressed.BackColor = AppearancePressed.BackColor2 = Color.FromArgb(173, 173, 173);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                UserLookAndFeel.Default.StyleChanged -= new EventHandler(SkinChanged);
            base.Dispose(disposing);
        }
        #endregion

        #region Events
        private void SkinChanged(object sender, EventArgs e)
        {
            // StyleChanged may be raised on another thread. Invoke calls this handler again on the
            // control's thread, where InvokeRequired is false, so SetMetroButton runs there.
            if (InvokeRequired)
            {
                Invoke(new Action<object, EventArgs>(SkinChanged), sender, e);
                return;
            }
            SetMetroButton();
        }

        #endregion
    }

    #endregion

}
