using DependencyExplorer.View.Controls.Options;

namespace DependencyExplorer.Controller.Controls
{
    /// <summary>
    /// Defines a controller for handling the layout options.
    /// </summary>
    internal class LayoutOptionsController
    {
        /// <summary>
        /// AppSetting model instance.
        /// </summary>
        private AppSettings m_model;

        /// <summary>
        /// LayoutOptions view instance.
        /// </summary>
        private LayoutOptions m_view;

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutOptionsController"/> class.
        /// </summary>
        /// <param name="view">Options form</param>
        public LayoutOptionsController(LayoutOptions view)
        {
            m_view = view;

            // The settings object is the shared singleton, so whatever SetValues writes is seen by
            // every other user of AppSettings.Instance.
            m_model = AppSettings.Instance;
        }

        /// <summary>
        /// Setting the default values for all the options.
        /// </summary>
        public void LoadDefaults()
        {
            // Only the view is reset here. The stored options stay unchanged until SetValues runs,
            // so closing without saving keeps the old values.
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
        /// Choosing between separator and trimmed by sides.
        /// </summary>
        public void CurrentPrimaryKeySeparatorValue()
        {
            // Turning the separator on turns trimmed sides off, so the two key styles act like a
            // pair of radio buttons.
            if (m_view.KeyPKSeparator)
            {
                m_view.KeyTrimmedSides = false;
            }
        }

        /// <summary>
        /// Choosing between trimmed by sides and separator.
        /// </summary>
        public void CurrentTrimmedBySidesValue()
        {
            // Turning trimmed sides off turns the separator back on, so exactly one of the two key
            // styles is always selected.
            if (!m_view.KeyTrimmedSides)
            {
                m_view.KeyPKSeparator = true;
            }
        }

        /// <summary>
        /// Choosing between the 'name only' bold and the 'whole text formating' bold.
        /// </summary>
        public void CurrentHeaderBoldValue()
        {
            // Bolding the whole header clears name-only bold, so the two bold modes never both
            // show as checked.
            if (m_view.HeaderBold)
            {
                m_view.HeaderNameOnlyBold = false;
            }
        }

        /// <summary>
        /// Choosing between the 'name only' bold and the 'whole text formating' bold.
        /// </summary>
        public void CurrentHeaderBoldNameOnlyValue()
        {
            // Clearing name-only bold falls back to whole-header bold, so one bold mode always
            // stays selected.
            if (!m_view.HeaderNameOnlyBold)
            {
                m_view.HeaderBold = true;
            }
        }

        /// <summary>
        /// Choosing between the key options and icons options.
        /// </summary>
        public void CurrentKeysIconsValue()
        {
            // Turning icons on clears all three text key markers. Icons and text markers are not
            // shown together.
            if (m_view.KeyIcons)
            {
                m_view.KeyPK = false;
                m_view.KeyFK = false;
                m_view.KeyAK = false;
            }
        }

        /// <summary>
        /// Choosing between PK and icon for PK.
        /// </summary>
        public void CurrentKeysPKValue()
        {
            // Clearing any single text marker switches to icons. Icons off therefore means PK, FK
            // and AK are all on.
            if (!m_view.KeyPK)
            {
                m_view.KeyIcons = true;
            }
        }

        /// <summary>
        /// Choosing between FK and icon for FK.
        /// </summary>
        public void CurrentKeysFKValue()
        {
            // Same rule as for PK: without the FK text marker, icons take over.
            if (!m_view.KeyFK)
            {
                m_view.KeyIcons = true;
            }
        }

        /// <summary>
        /// Choosing between AK and icon for AK.
        /// </summary>
        public void CurrentKeysAKValue()
        {
            // Same rule as for PK: without the AK text marker, icons take over.
            if (!m_view.KeyAK)
            {
                m_view.KeyIcons = true;
            }
        }

        /// <summary>
        /// Setting the current values to the options settings.
        /// </summary>
        public void SetValues()
        {
            // This writes to OptionsSettings and never to DefaultOptionSettings, so LoadDefaults
            // can still restore the factory values later.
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

        /// <summary>
        /// Setting the current values from the settings file.
        /// </summary>
        public void LoadValues()
        {
            // Values are copied as stored. The pairing rules in the Current methods are not
            // applied again while loading.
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
    }
}
