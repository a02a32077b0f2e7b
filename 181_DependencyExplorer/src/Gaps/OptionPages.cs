// Written from their callers (the option dialog and the option page controllers): the general, layout and export option
// pages, each a user control holding the values its controller loads and stores, and forwarding to that controller.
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
        private readonly GeneralOptionsController m_controller;

        public GeneralOptions()
        {
            m_controller = new GeneralOptionsController(this);
        }

        public bool IncludeSystemObjects { get; set; }
        public IThemeOptions ThemeOptions { get; set; }
        public int DependencyDepth { get; set; }
        public ITelemetryOptions TelemetryOptions { get; set; }

        public void LoadValues() => m_controller.LoadValues();
        public void LoadDefaultValues() => m_controller.LoadDefaults();
        public void SetValues() => m_controller.SetValues();
    }

    public class LayoutOptions : XtraUserControl
    {
        private readonly LayoutOptionsController m_controller;

        public LayoutOptions()
        {
            m_controller = new LayoutOptionsController(this);
        }

        public int SelectedIndex { get; set; }
        public bool SyntaxKeys { get; set; }
        public bool SyntaxDatatypes { get; set; }
        public bool ColumnDatatype { get; set; }
        public bool ColumnNullable { get; set; }
        public string ColumnNullableTxt { get; set; }
        public bool ColumnKey { get; set; }
        public bool KeyIcons { get; set; }
        public bool KeyPK { get; set; }
        public bool KeyFK { get; set; }
        public bool KeyAK { get; set; }
        public bool KeyPKSeparator { get; set; }
        public bool KeyTrimmedSides { get; set; }
        public bool HeaderIncludeSchema { get; set; }
        public bool HeaderBold { get; set; }
        public bool HeaderNameOnlyBold { get; set; }
        public bool HeaderSeparator { get; set; }

        public void LoadValues() => m_controller.LoadValues();
        public void LoadDefaultValues() => m_controller.LoadDefaults();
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
        private readonly ExportOptionsController m_controller;

        public ExportOptions()
        {
            ImageBtn = new ButtonEdit();
            ImageBtn.Properties.Buttons.Add(new EditorButton());
            m_controller = new ExportOptionsController(this);
            m_controller.ApplyUILanguage();
        }

        public ComboBoxItemCollection FontItems => m_font.Properties.Items;
        public ComboBoxItemCollection FontSizeItems => m_fontSize.Properties.Items;
        public ComboBoxItemCollection ImagePositionItems => m_imagePosition.Properties.Items;
        public ComboBoxItemCollection DateTimePositionItems => m_dateTimePosition.Properties.Items;
        public ComboBoxItemCollection HeaderAndFooterItems => m_headerAndFooter.Properties.Items;
        public ComboBoxItemCollection DateTimeFormatItems => m_dateTimeFormat.Properties.Items;
        public ButtonEdit ImageBtn { get; }

        public CheckState HeaderOptional { get; set; }
        public bool AuthorOptional { get; set; }
        public bool DateAndTimeOptional { get; set; }
        public bool LegalOptional { get; set; }
        public string Author { get; set; }
        public string Legal { get; set; }
        public string DateTimeFormat { get; set; }
        public string DateTimePosition { get; set; }
        public string ImgPosition { get; set; }
        public string ImgPath { get; set; }
        public string HeaderFooterPosition { get; set; }
        public string HeaderFooterText { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool AlignLeft { get; set; }
        public bool AlignCenter { get; set; }
        public bool AlignRight { get; set; }
        public Color SelectedColor { get; set; }
        public int SelectedFontSize { get; set; }
        public string SelectedFont { get; set; }
        public string Watermark { get; set; }
        public Image BoldButtonImage { get; set; }
        public Image ItalicButtonImage { get; set; }
        public Image UnderlineButtonImage { get; set; }
        public Image AligntLeftButtonImage { get; set; }
        public Image AlignCenterButtonImage { get; set; }
        public Image AlignRightButtonImage { get; set; }

        public void LoadValues() => m_controller.LoadValues();
        public void LoadDefaults() => m_controller.LoadDefaults();
        public void SetValues() => m_controller.SetValues();
    }
}
