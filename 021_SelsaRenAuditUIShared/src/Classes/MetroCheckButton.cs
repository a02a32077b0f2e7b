/*
 * A DevExpress CheckButton styled like MetroButton, whose background also shows whether it is
 * checked. The skin-based hover and pressed colours are applied by SetMetroButton.
 * MetroCheckButton_CheckedChanged then paints the checked or unchecked background, and it runs
 * from the base CheckedChanged event and from the Action property of the same name. After a skin
 * change, SkinChanged applies the skin colours first and the checked colouring second. This order
 * matters because SetMetroButton resets the background.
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
    #region Class MetroCheckButton

    public class MetroCheckButton : CheckButton
    {
        #region Props

        /// <summary>
        /// This property hides the inherited CheckedChanged event; inside this class,
        /// base.CheckedChanged still refers to the event. Outside code can read and invoke the
        /// Action but cannot replace it.
        /// </summary>
        public Action CheckedChanged
        {
            get;
            private set;
        }

        #endregion

        #region Enums

        public enum SkinName
        {
            VisualStudio2013Dark,
            Office2013,
            Office2016Colorful
        }

        #endregion

        #region Properties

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

        public MetroCheckButton()
        {
            UserLookAndFeel.Default.StyleChanged += new EventHandler(SkinChanged);
            // The property starts out null. This line gets it, combines the recolouring method and
            // sets it, so after construction it always holds that method.
            CheckedChanged += MetroCheckButton_CheckedChanged;
            // Toggling Checked raises the base event, and this lambda recolours the button
            // straight away.
            base.CheckedChanged += (s, e) => MetroCheckButton_CheckedChanged();

            AllowFocus = false;
            ShowFocusRectangle = DefaultBoolean.False;
            // Unlike MetroButton, this control uses an UltraFlat border instead of NoBorder.
            BorderStyle = BorderStyles.UltraFlat;

            Appearance.Options.UseForeColor = AppearanceHovered.Options.UseForeColor = AppearancePressed.Options.UseForeColor = true;
            StyleController = null;

            SetMetroButton();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The checked colour for each skin matches that skin's pressed colour. For example, a
        /// checked Office2013 button uses (146, 192, 224) and looks held down. An unchecked button
        /// takes the skin's Control colour.
        /// </summary>
        void MetroCheckButton_CheckedChanged()
        {
            SkinName currentSkinNameEdited = CurrentSkinName;
            switch (currentSkinNameEdited)
            {
                case SkinName.VisualStudio2013Dark:
                    Appearance.BackColor = Appearance.BackColor2 = Checked ?
                        Color.FromArgb(0, 122, 204) : CommonSkins.GetSkin(LookAndFeel).Colors.GetColor(CommonColors.Control);
                    break;
                case SkinName.Office2013:
                    Appearance.BackColor = Appearance.BackColor2 = Checked ?
                        Color.FromArgb(146, 192, 224) : CommonSkins.GetSkin(LookAndFeel).Colors.GetColor(CommonColors.Control);
                    break;
                case SkinName.Office2016Colorful:
                    Appearance.BackColor = Appearance.BackColor2 = Checked ?
                        Color.FromArgb(173, 173, 173) : CommonSkins.GetSkin(LookAndFeel).Colors.GetColor(CommonColors.Control);
                    break;
            }
        }
        private void SetMetroButton()
        {
            // All three states share the skin's WindowText colour. The normal background is reset
            // to Control, which wipes any checked colouring until MetroCheckButton_CheckedChanged
            // runs again.
            Appearance.ForeColor = AppearanceHovered.ForeColor = AppearancePressed.ForeColor = CommonSkins.GetSkin(LookAndFeel).Colors.GetColor(CommonColors.WindowText);
            Appearance.BackColor = Appearance.BackColor2 = CommonSkins.GetSkin(LookAndFeel).Colors.GetColor(CommonColors.Control);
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
            {
                // Only the static subscription needs removing; the base CheckedChanged lambda is
                // attached to this control itself.
                UserLookAndFeel.Default.StyleChanged -= SkinChanged;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Events
        private void SkinChanged(object sender, EventArgs e)
        {
            // Same marshalling as in MetroButton: the handler is invoked again on the UI thread,
            // and that second call does the repainting.
            if (InvokeRequired)
            {
                Invoke(new Action<object, EventArgs>(SkinChanged), sender, e);
                return;
            }
            // SetMetroButton reapplies the skin's base colours first, then the checked-state
            // colouring runs.
            SetMetroButton();
            CheckedChanged?.Invoke();
        }

        #endregion
    }

    #endregion

}
