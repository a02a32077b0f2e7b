/*
 * Holds the colours, brushes, pens and fonts used to paint tooltips. The constructor picks them
 * from the theme in AppSettings.Instance.SelectedTheme, and it reads that theme only once. Colours
 * are chosen first, and the brushes and pens are then built from them. The fonts do not depend on
 * the theme. The TextColor and BackgroundColor setters rebuild their brushes. The TitleTextColor
 * setter does not, so BrushTitleText and LinePen keep their earlier colour unless they are
 * assigned directly.
 */
using System.Drawing;

namespace DependencyExplorer.View
{
    public class TooltipColorCustomization 
    {
	    private Color m_backgroundColor;
        private Color m_titleTextColor;
        private Color m_textColor;        
        private Brush m_brushBackground;
        private Brush m_brushText;
        private Brush m_brushTitleText;
        private Pen m_penEdge;
        private Font m_fontTextBold;
        private Font m_fontTitle;
        private Font m_fontText;
        private Pen m_linePen;

        public TooltipColorCustomization() 
        {
            switch(AppSettings.Instance.SelectedTheme)
            {
                // Blue and White give the same three colours; only Dark differs.
                case (UI.Theme.Blue):
                    { 
			            m_backgroundColor = Color.White;
			            m_textColor = Color.Black;
                        this.TitleTextColor = Color.FromArgb(43, 87, 154);
                        break;
                    }
                case (UI.Theme.White):
                    { 
			            m_backgroundColor = Color.White;
			            m_textColor = Color.Black;
                        this.TitleTextColor = Color.FromArgb(43, 87, 154);
                        break;
                    }
                case (UI.Theme.Dark):
                    { 
			            m_backgroundColor = Color.FromArgb(45, 45, 48);
			            m_textColor = Color.White;
                        this.TitleTextColor = Color.White;
                        break;
                    }
                default:
                    {
			            m_backgroundColor = Color.White;
			            m_textColor = Color.White;
                        this.TitleTextColor = Color.White;
                        break;
                    }
                }
            // Must run after the switch: built earlier, the brushes would take Color.Empty, which
            // is fully transparent.
            m_brushBackground = new SolidBrush(m_backgroundColor);
            m_brushText = new SolidBrush(m_textColor);
            m_brushTitleText = new SolidBrush(m_titleTextColor);
            // The edge pen is white whatever the theme.
            m_penEdge = new Pen(Color.White);
            // Two units wide, in the title colour chosen above.
            LinePen = new Pen(this.TitleTextColor, 2f);

            // Title is Tahoma 9 bold, body text Tahoma 8 regular and 8 bold, in points, which is
            // the unit these Font constructors use by default.
            m_fontTitle = new Font(
			    new FontFamily("Tahoma"), 9, 
			    FontStyle.Bold);
            m_fontTextBold = new Font(
			    new FontFamily("Tahoma"), 8,
			    FontStyle.Bold);
		
            m_fontText = new Font(
            new FontFamily("Tahoma"), 8);
        }

	    public Font FontTitle
	    {
		    get { return m_fontTitle;}
		    set { m_fontTitle = value;}
	    }

	    public Font FontText
	    {
		    get { return m_fontText;}
		    set { m_fontText = value;}
	    }


	    public Color TextColor
	    {
		    get { return m_textColor;}
		    set 
		    { 
			    m_textColor = value;
			    // A new brush is made on each set, so BrushText matches TextColor until BrushText
			    // itself is assigned.
			    m_brushText = new SolidBrush(m_textColor);
		    }
	    }

	    public Color BackgroundColor
	    {
		    get { return m_backgroundColor;}
		    set 
		    { 
			    m_backgroundColor = value;
			    m_brushBackground = new SolidBrush(m_backgroundColor);
		    }
	    }

	    public Pen Pen
	    {
		    get { return m_penEdge;}
		    set { m_penEdge = value;}
	    }

	    public Brush BrushBackground
	    {
		    get { return m_brushBackground;}
		    set { m_brushBackground = value;}
	    }

	    public Brush BrushText
	    {
		    get { return m_brushText;}
		    set { m_brushText = value;}
	    }

	    public Color TitleTextColor
	    {
		    get { return m_titleTextColor;}
		    set 
		    { 
			    // Stores the colour only; BrushTitleText and LinePen still use the earlier colour
			    // and must be replaced separately.
			    m_titleTextColor = value;
		    }
	    }

	    public Brush BrushTitleText
	    {
		    get { return m_brushTitleText;}
		    set 
		    { 
			    m_brushTitleText = value;
		    }
	    }

        public Pen LinePen
        {
            get { return m_linePen; }
            set { m_linePen = value; }
        }

        public Font FontTextBold
        {
            get { return m_fontTextBold; }
            set { m_fontTextBold = value; }
        }
    }
}
