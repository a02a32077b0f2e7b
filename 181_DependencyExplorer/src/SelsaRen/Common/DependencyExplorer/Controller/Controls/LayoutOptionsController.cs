/*
 * Keeps an options view and the application's stored option settings in step, and ties related
 * checkboxes of that view to each other. LoadValues and LoadDefaults copy seventeen values from
 * the current or the default settings into the view, and SetValues writes the same seventeen back
 * to the current settings only. The Current...Value methods read one view flag and, depending on
 * it, switch a partner flag, so they act on whatever the view holds at the moment of the call.
 */
using SelsaRen.Common.DependencyExplorer.View.Controls.Options;

namespace SelsaRen.Common.DependencyExplorer.Controller.Controls
{
    /// <summary>
    /// Controller - Layout Options
    /// </summary>
    internal class LayoutOptionsController
    {
        #region Fields

        /// <summary>
        /// Settings object read by both load methods and written by SetValues; it is taken from
        /// AppSettings.Instance once, in the constructor.
        /// </summary>
        private readonly AppSettings m_model;
        private readonly LayoutOptions m_view;

        #endregion

        #region Construct

        /// <summary>
        /// Only binds to the view; nothing is copied into it until LoadValues or LoadDefaults is
        /// called.
        /// </summary>
        public LayoutOptionsController(LayoutOptions view)
        {
            m_view = view;
            m_model = AppSettings.Instance;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unchecking name-only bold switches header bold on, so the header keeps one bold option;
        /// checking name-only bold changes nothing here.
        /// </summary>
        public void CurrentHeaderBoldNameOnlyValue()
        {
            if (!m_view.HeaderNameOnlyBold)
                m_view.HeaderBold = true;
        }

        /// <summary>
        /// Checking header bold clears name-only bold; unchecking it changes nothing, so turning
        /// bold back on is left to the rule in CurrentHeaderBoldNameOnlyValue.
        /// </summary>
        public void CurrentHeaderBoldValue()
        {
            if (m_view.HeaderBold)
                m_view.HeaderNameOnlyBold = false;
        }

        /// <summary>
        /// KeyAK turned off switches KeyIcons on; CurrentKeysFKValue and CurrentKeysPKValue apply
        /// the same rule to KeyFK and KeyPK.
        /// </summary>
        public void CurrentKeysAKValue()
        {
            if (!m_view.KeyAK)
                m_view.KeyIcons = true;
        }

        public void CurrentKeysFKValue()
        {
            if (!m_view.KeyFK)
                m_view.KeyIcons = true;
        }

        /// <summary>
        /// KeyIcons on clears KeyPK, KeyFK and KeyAK together; turning icons off restores none of
        /// them, so the per-key flags stay cleared until set again.
        /// </summary>
        public void CurrentKeysIconsValue()
        {
            if (m_view.KeyIcons)
            {
                m_view.KeyPK = false;
                m_view.KeyFK = false;
                m_view.KeyAK = false;
            }
        }

        public void CurrentKeysPKValue()
        {
            if (!m_view.KeyPK)
                m_view.KeyIcons = true;
        }

        /// <summary>
        /// KeyPKSeparator on clears KeyTrimmedSides; for example separator on and trimmed sides on
        /// ends as separator on, trimmed sides off.
        /// </summary>
        public void CurrentPrimaryKeySeparatorValue()
        {
            if (m_view.KeyPKSeparator)
                m_view.KeyTrimmedSides = false;
        }

        /// <summary>
        /// The reverse partner rule: clearing trimmed sides turns the separator on, so the two
        /// flags are not left both off by this step.
        /// </summary>
        public void CurrentTrimmedBySidesValue()
        {
            if (!m_view.KeyTrimmedSides)
                m_view.KeyPKSeparator = true;
        }

        /// <summary>
        /// Shows the defaults in the view without touching OptionsSettings; the current settings
        /// change only if SetValues is called afterwards. None of the coupling methods above run
        /// here, so the view receives the stored default combination exactly as it is.
        /// </summary>
        public void LoadDefaults()
        {
            m_view.SelectedIndex = m_model.DefaultOptionSettings.SelectedIndex;
            m_view.SyntaxDatatypes = m_model.DefaultOptionSettings.SyntaxDatatypes;
            m_view.SyntaxKeys = m_model.DefaultOptionSettings.SyntaxKeys;
            m_view.ColumnDatatype = m_model.DefaultOptionSettings.ColumnDatatype;
            m_view.ColumnNullable = m_model.DefaultOptionSettings.ColumnNullable;
            m_view.ColumnNullableTxt = m_model.DefaultOptionSettings.ColumnNullableTxt;
            m_view.ColumnKey = m_model.DefaultOptionSettings.ColumnKey;
            m_view.KeyIcons = m_model.DefaultOptionSettings.KeyIcons;
            m_view.KeyPK = m_model.DefaultOptionSettings.KeyPK;
            m_view.KeyFK = m_model.DefaultOptionSettings.KeyFK;
            m_view.KeyAK = m_model.DefaultOptionSettings.KeyAK;
            m_view.KeyPKSeparator = m_model.DefaultOptionSettings.KeyPKSeparator;
            m_view.KeyTrimmedSides = m_model.DefaultOptionSettings.KeyTrimmedSides;
            m_view.HeaderIncludeSchema = m_model.DefaultOptionSettings.HeaderIncludeSchema;
            m_view.HeaderBold = m_model.DefaultOptionSettings.HeaderBold;
            m_view.HeaderNameOnlyBold = m_model.DefaultOptionSettings.HeaderNameOnlyBold;
            m_view.HeaderSeparator = m_model.DefaultOptionSettings.HeaderSeparator;
        }

        /// <summary>
        /// Same seventeen assignments as LoadDefaults, but read from OptionsSettings, so the view
        /// shows the values that SetValues last wrote there.
        /// </summary>
        public void LoadValues()
        {
            m_view.SelectedIndex = m_model.OptionsSettings.SelectedIndex;
            m_view.SyntaxDatatypes = m_model.OptionsSettings.SyntaxDatatypes;
            m_view.SyntaxKeys = m_model.OptionsSettings.SyntaxKeys;
            m_view.ColumnDatatype = m_model.OptionsSettings.ColumnDatatype;
            m_view.ColumnNullable = m_model.OptionsSettings.ColumnNullable;
            m_view.ColumnNullableTxt = m_model.OptionsSettings.ColumnNullableTxt;
            m_view.ColumnKey = m_model.OptionsSettings.ColumnKey;
            m_view.KeyIcons = m_model.OptionsSettings.KeyIcons;
            m_view.KeyPK = m_model.OptionsSettings.KeyPK;
            m_view.KeyFK = m_model.OptionsSettings.KeyFK;
            m_view.KeyAK = m_model.OptionsSettings.KeyAK;
            m_view.KeyPKSeparator = m_model.OptionsSettings.KeyPKSeparator;
            m_view.KeyTrimmedSides = m_model.OptionsSettings.KeyTrimmedSides;
            m_view.HeaderIncludeSchema = m_model.OptionsSettings.HeaderIncludeSchema;
            m_view.HeaderBold = m_model.OptionsSettings.HeaderBold;
            m_view.HeaderNameOnlyBold = m_model.OptionsSettings.HeaderNameOnlyBold;
            m_view.HeaderSeparator = m_model.OptionsSettings.HeaderSeparator;
        }

        /// <summary>
        /// Copies the view back into OptionsSettings field by field; DefaultOptionSettings is not
        /// written, so LoadDefaults still restores the same values after a save.
        /// </summary>
        public void SetValues()
        {
            m_model.OptionsSettings.SelectedIndex = m_view.SelectedIndex;
            m_model.OptionsSettings.SyntaxDatatypes = m_view.SyntaxDatatypes;
            m_model.OptionsSettings.SyntaxKeys = m_view.SyntaxKeys;
            m_model.OptionsSettings.ColumnDatatype = m_view.ColumnDatatype;
            m_model.OptionsSettings.ColumnNullable = m_view.ColumnNullable;
            m_model.OptionsSettings.ColumnNullableTxt = m_view.ColumnNullableTxt;
            m_model.OptionsSettings.ColumnKey = m_view.ColumnKey;
            m_model.OptionsSettings.KeyIcons = m_view.KeyIcons;
            m_model.OptionsSettings.KeyPK = m_view.KeyPK;
            m_model.OptionsSettings.KeyFK = m_view.KeyFK;
            m_model.OptionsSettings.KeyAK = m_view.KeyAK;
            m_model.OptionsSettings.KeyPKSeparator = m_view.KeyPKSeparator;
            m_model.OptionsSettings.KeyTrimmedSides = m_view.KeyTrimmedSides;
            m_model.OptionsSettings.HeaderIncludeSchema = m_view.HeaderIncludeSchema;
            m_model.OptionsSettings.HeaderBold = m_view.HeaderBold;
            m_model.OptionsSettings.HeaderNameOnlyBold = m_view.HeaderNameOnlyBold;
            m_model.OptionsSettings.HeaderSeparator = m_view.HeaderSeparator;
        }

        #endregion
    }
}
