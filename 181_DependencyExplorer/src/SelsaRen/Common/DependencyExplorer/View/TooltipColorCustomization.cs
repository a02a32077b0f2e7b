/*
 * Builds the colors, brushes, pens and Tahoma fonts used to paint tooltips, picking colors from
 * AppSettings.Instance.SelectedTheme when constructed. The constructor derives each brush and the
 * line pen from the chosen colors, and the BackgroundColor and TextColor setters later replace
 * their matching brush.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SelsaRen.Common.DependencyExplorer.View.UI;

namespace SelsaRen.Common.DependencyExplorer.View
{
    public class TooltipColorCustomization
    {
        private Color m_backgroundColor;
        private Color m_textColor;

        public TooltipColorCustomization()
        {
            // The theme is read only here, so a theme change after construction takes a new
            // instance.
            Theme selectedTheme = AppSettings.Instance.SelectedTheme;

            switch (selectedTheme)
            {
                // Blue and White share the same colors; only Dark uses a dark background.
                case Theme.Blue:
                    m_backgroundColor = Color.White;
                    m_textColor = Color.Black;
                    TitleTextColor = Color.FromArgb(43, 87, 154);
                    break;
                case Theme.White:
                    m_backgroundColor = Color.White;
                    m_textColor = Color.Black;
                    TitleTextColor = Color.FromArgb(43, 87, 154);
                    break;
                case Theme.Dark:
                    m_backgroundColor = Color.FromArgb(45, 45, 48);
                    m_textColor = Color.White;
                    TitleTextColor = Color.White;
                    break;
                default:
                    m_backgroundColor = Color.White;
                    m_textColor = Color.White;
                    TitleTextColor = Color.White;
                    break;
            }

            // Brushes are made after the switch so each one matches the colors the chosen case
            // set.
            BrushBackground = new SolidBrush(m_backgroundColor);
            BrushText = new SolidBrush(m_textColor);
            BrushTitleText = new SolidBrush(TitleTextColor);

            Pen = new Pen(Color.White);
            // Draws lines in the title color at 2 pixels wide, unlike Pen, which stays white for
            // every theme.
            LinePen = new Pen(TitleTextColor, 2.0f);
            
            FontTitle = new Font(new FontFamily("Tahoma"), 9.0f, FontStyle.Bold);
            FontTextBold = new Font(new FontFamily("Tahoma"), 8.0f, FontStyle.Bold);
            FontText = new Font(new FontFamily("Tahoma"), 8.0f);
        }

        public Color BackgroundColor
        {
            get { return m_backgroundColor; }
            set
            {
                // The field is set before the brush is rebuilt so the new brush takes the new
                // color.
                m_backgroundColor = value;
                BrushBackground = new SolidBrush(m_backgroundColor);
            }
        }

        public Brush BrushBackground { get; set; }

        public Brush BrushText { get; set; }

        public Brush BrushTitleText { get; set; }

        public Font FontText { get; set; }

        public Font FontTextBold { get; set; }

        public Font FontTitle { get; set; }

        public Pen LinePen { get; set; }
        
        public Pen Pen { get; set; }

        public Color TextColor
        {
            get { return m_textColor; }
            set
            {
                m_textColor = value;
                BrushText = new SolidBrush(m_textColor);
            }
        }

        /// <summary>
        /// A plain auto-property: setting it leaves BrushTitleText and LinePen with the color
        /// chosen in the constructor.
        /// </summary>
        public Color TitleTextColor { get; set; }
    }
}
