// The node colours, pens and fonts NodeStyle and its drawers read, in the manner of EdgeColorCustomization and
// TooltipColorCustomization (theme colours, near-black in black and white print preview, dimmed colours at alpha 65).
using System.Drawing;
using SelsaRen.Common.DependencyExplorer;
using SelsaRen.Common.DependencyExplorer.View.UI;
using DependencyExplorer.Model.Database_Model;

namespace DependencyExplorer.View.Styles.NodeStyle
{
    public class NodeColorCustomization
    {
        private Color m_backgroundColor;

        public NodeColorCustomization(ObjectModel obj, bool printPreviewBlackOrWhite)
        {
            Color text, title, edge, selected;
            if (printPreviewBlackOrWhite)
            {
                m_backgroundColor = Color.White;
                text = title = edge = selected = Color.FromArgb(255, 30, 30, 30);
            }
            else if (AppSettings.Instance.SelectedTheme == Theme.Dark)
            {
                m_backgroundColor = Color.FromArgb(45, 45, 48);
                text = title = Color.White;
                edge = Color.FromArgb(160, 160, 160);
                selected = Color.FromArgb(27, 133, 184);
            }
            else
            {
                m_backgroundColor = Color.White;
                text = Color.Black;
                title = Color.FromArgb(43, 87, 154);
                edge = Color.FromArgb(120, 120, 120);
                selected = Color.FromArgb(80, 142, 253);
            }

            BrushBackground = new SolidBrush(m_backgroundColor);
            DimmedBrushBackground = new SolidBrush(Color.FromArgb(65, m_backgroundColor));
            BrushText = new SolidBrush(text);
            BrushTitleText = new SolidBrush(title);
            DarkDimmedBrushText = new SolidBrush(Color.FromArgb(65, text));

            PenEdge = new Pen(edge, 1);
            DimmedPenEdge = new Pen(Color.FromArgb(65, edge), 1);
            PenSelectedNode = new Pen(selected, 3);

            FontTitle = new Font(new FontFamily("Tahoma"), 9.0f, FontStyle.Bold);
            FontSchemaTitle = new Font(new FontFamily("Tahoma"), 8.0f);
            FontSubTitle = new Font(new FontFamily("Tahoma"), 8.0f);
            FontText = new Font(new FontFamily("Tahoma"), 8.0f);
            FontTextBold = new Font(new FontFamily("Tahoma"), 8.0f, FontStyle.Bold);
        }

        public Color BackgroundColor
        {
            get { return m_backgroundColor; }
            set
            {
                m_backgroundColor = value;
                BrushBackground = new SolidBrush(m_backgroundColor);
            }
        }

        public Brush BrushBackground { get; set; }

        public Brush DimmedBrushBackground { get; set; }

        public Brush BrushText { get; set; }

        public Brush BrushTitleText { get; set; }

        public Brush DarkDimmedBrushText { get; set; }

        public Pen PenEdge { get; set; }

        public Pen DimmedPenEdge { get; set; }

        public Pen PenSelectedNode { get; set; }

        public Font FontTitle { get; set; }

        public Font FontSchemaTitle { get; set; }

        public Font FontSubTitle { get; set; }

        public Font FontText { get; set; }

        public Font FontTextBold { get; set; }
    }
}
