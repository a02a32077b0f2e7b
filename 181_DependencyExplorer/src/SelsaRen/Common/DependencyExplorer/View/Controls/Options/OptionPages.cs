// Used by the option dialog and the option page controllers: the general, layout and export option
// pages, each a user control holding the values its controller loads and stores (shown and edited in a property grid), and
// forwarding to that controller.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.DependencyExplorer.Controller.Controls;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.DependencyExplorer.View.Controls.Options
{
    public class GeneralOptions : XtraUserControl
    {
        private const string OptionsCategory = "Options";
        private readonly PropertyGrid m_grid;
        private readonly GeneralOptionsController m_controller;

        public GeneralOptions()
        {
            m_controller = new GeneralOptionsController(this);
            m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, SelectedObject = this,
                BrowsableAttributes = new AttributeCollection(new CategoryAttribute(OptionsCategory)) };
            Controls.Add(m_grid);
        }

        [Category(OptionsCategory)]
        public bool IncludeSystemObjects { get; set; }
        public IThemeOptions ThemeOptions { get; set; }
        [Category(OptionsCategory)]
        public int DependencyDepth { get; set; }
        public ITelemetryOptions TelemetryOptions { get; set; }

        public void LoadValues()
        {
            m_controller.LoadValues();
            m_grid.Refresh();
        }
        public void LoadDefaultValues()
        {
            m_controller.LoadDefaults();
            m_grid.Refresh();
        }
        public void SetValues() => m_controller.SetValues();
    }

    public class LayoutOptions : XtraUserControl
    {
        private const string OptionsCategory = "Options";
        private readonly PropertyGrid m_grid;
        private readonly LayoutOptionsController m_controller;

        public LayoutOptions()
        {
            m_controller = new LayoutOptionsController(this);
            m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, SelectedObject = this,
                BrowsableAttributes = new AttributeCollection(new CategoryAttribute(OptionsCategory)) };
            Controls.Add(m_grid);
        }

        [Category(OptionsCategory)]
        public int SelectedIndex { get; set; }
        [Category(OptionsCategory)]
        public bool SyntaxKeys { get; set; }
        [Category(OptionsCategory)]
        public bool SyntaxDatatypes { get; set; }
        [Category(OptionsCategory)]
        public bool ColumnDatatype { get; set; }
        [Category(OptionsCategory)]
        public bool ColumnNullable { get; set; }
        [Category(OptionsCategory)]
        public string ColumnNullableTxt { get; set; }
        [Category(OptionsCategory)]
        public bool ColumnKey { get; set; }
        [Category(OptionsCategory)]
        public bool KeyIcons { get; set; }
        [Category(OptionsCategory)]
        public bool KeyPK { get; set; }
        [Category(OptionsCategory)]
        public bool KeyFK { get; set; }
        [Category(OptionsCategory)]
        public bool KeyAK { get; set; }
        [Category(OptionsCategory)]
        public bool KeyPKSeparator { get; set; }
        [Category(OptionsCategory)]
        public bool KeyTrimmedSides { get; set; }
        [Category(OptionsCategory)]
        public bool HeaderIncludeSchema { get; set; }
        [Category(OptionsCategory)]
        public bool HeaderBold { get; set; }
        [Category(OptionsCategory)]
        public bool HeaderNameOnlyBold { get; set; }
        [Category(OptionsCategory)]
        public bool HeaderSeparator { get; set; }

        public void LoadValues()
        {
            m_controller.LoadValues();
            m_grid.Refresh();
        }
        public void LoadDefaultValues()
        {
            m_controller.LoadDefaults();
            m_grid.Refresh();
        }
        public void SetValues() => m_controller.SetValues();
    }

    public class ExportOptions : XtraUserControl
    {
        private readonly ComboBoxEdit m_font = new ComboBoxEdit();
        private readonly ComboBoxEdit m_fontSize = new ComboBoxEdit();
        private readonly ComboBoxEdit m_imagePosition = new ComboBoxEdit();
        private readonly ComboBoxEdit m_dateTimePosition = new ComboBoxEdit();
        private readonly ComboBoxEdit m_headerAndFooter = new ComboBoxEdit();
        private readonly ComboBoxEdit m_dateTimeFormat = new ComboBoxEdit();
        private const string OptionsCategory = "Options";
        private readonly PropertyGrid m_grid;
        private readonly ExportOptionsController m_controller;

        public ExportOptions()
        {
            ImageBtn = new ButtonEdit();
            ImageBtn.Properties.Buttons.Add(new EditorButton());
            m_controller = new ExportOptionsController(this);
            m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, SelectedObject = this,
                BrowsableAttributes = new AttributeCollection(new CategoryAttribute(OptionsCategory)) };
            Controls.Add(m_grid);
            m_controller.ApplyUILanguage();
        }

        public ComboBoxItemCollection FontItems => m_font.Properties.Items;
        public ComboBoxItemCollection FontSizeItems => m_fontSize.Properties.Items;
        public ComboBoxItemCollection ImagePositionItems => m_imagePosition.Properties.Items;
        public ComboBoxItemCollection DateTimePositionItems => m_dateTimePosition.Properties.Items;
        public ComboBoxItemCollection HeaderAndFooterItems => m_headerAndFooter.Properties.Items;
        public ComboBoxItemCollection DateTimeFormatItems => m_dateTimeFormat.Properties.Items;
        public ButtonEdit ImageBtn { get; }

        [Category(OptionsCategory)]
        public CheckState HeaderOptional { get; set; }
        [Category(OptionsCategory)]
        public bool AuthorOptional { get; set; }
        [Category(OptionsCategory)]
        public bool DateAndTimeOptional { get; set; }
        [Category(OptionsCategory)]
        public bool LegalOptional { get; set; }
        [Category(OptionsCategory)]
        public string Author { get; set; }
        [Category(OptionsCategory)]
        public string Legal { get; set; }
        [Category(OptionsCategory)]
        public string DateTimeFormat { get; set; }
        [Category(OptionsCategory)]
        public string DateTimePosition { get; set; }
        [Category(OptionsCategory)]
        public string ImgPosition { get; set; }
        [Category(OptionsCategory)]
        public string ImgPath { get; set; }
        [Category(OptionsCategory)]
        public string HeaderFooterPosition { get; set; }
        [Category(OptionsCategory)]
        public string HeaderFooterText { get; set; }
        [Category(OptionsCategory)]
        public bool Bold { get; set; }
        [Category(OptionsCategory)]
        public bool Italic { get; set; }
        [Category(OptionsCategory)]
        public bool Underline { get; set; }
        [Category(OptionsCategory)]
        public bool AlignLeft { get; set; }
        [Category(OptionsCategory)]
        public bool AlignCenter { get; set; }
        [Category(OptionsCategory)]
        public bool AlignRight { get; set; }
        [Category(OptionsCategory)]
        public Color SelectedColor { get; set; }
        [Category(OptionsCategory)]
        public int SelectedFontSize { get; set; }
        [Category(OptionsCategory)]
        public string SelectedFont { get; set; }
        [Category(OptionsCategory)]
        public string Watermark { get; set; }
        public Image BoldButtonImage { get; set; }
        public Image ItalicButtonImage { get; set; }
        public Image UnderlineButtonImage { get; set; }
        public Image AligntLeftButtonImage { get; set; }
        public Image AlignCenterButtonImage { get; set; }
        public Image AlignRightButtonImage { get; set; }

        public void LoadValues()
        {
            m_controller.LoadValues();
            m_grid.Refresh();
        }
        public void LoadDefaults()
        {
            m_controller.LoadDefaults();
            m_grid.Refresh();
        }
        public void SetValues() => m_controller.SetValues();
    }
}
