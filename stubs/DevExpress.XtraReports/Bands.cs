// Stand-in for the DevExpress XtraReports library: a report's bands (named, shown or hidden, with their sub-bands), its page
// settings, and printing through the print tool (to the default printer).
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }

    /// <summary>A part of the report's layout; a hidden band is left out.</summary>
    public class Band : Component
    {
        public Band() { SubBands = new SubBandCollection(this); }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public SubBandCollection SubBands { get; }
        /// <summary>The report the band belongs to (enumerating it gives its bands).</summary>
        public XtraReport Report { get; internal set; }
    }

    public class SubBand : Band { }
    public class DetailBand : Band { }
    public class DetailReportBand : Band { }

    public class SubBandCollection : Collection<SubBand>
    {
        private readonly Band m_owner;
        internal SubBandCollection(Band owner) { m_owner = owner; }
        public void AddRange(SubBand[] bands) { foreach (SubBand band in bands) Add(band); }
        protected override void InsertItem(int index, SubBand item) { item.Report = m_owner.Report; base.InsertItem(index, item); }
    }

    public class BandCollection : Collection<Band>
    {
        private readonly XtraReport m_report;
        internal BandCollection(XtraReport report) { m_report = report; }
        /// <summary>The band of that name, or null.</summary>
        public Band this[string name] => this.FirstOrDefault(b => b.Name == name);
        public void AddRange(Band[] bands) { foreach (Band band in bands) Add(band); }

        protected override void InsertItem(int index, Band item)
        {
            item.Report = m_report;
            foreach (SubBand sub in item.SubBands)
                sub.Report = m_report;
            base.InsertItem(index, item);
        }
    }

    public partial class XtraReport : IEnumerable
    {
        private BandCollection m_bands;

        public BandCollection Bands => m_bands ?? (m_bands = new BandCollection(this));
        public ReportUnit ReportUnit { get; set; }
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
        public bool Landscape { get; set; }

        /// <summary>The report's bands.</summary>
        public IEnumerator GetEnumerator() => Bands.GetEnumerator();

        public bool? ShowPrintDialog(IWin32Window owner) => new ReportPrintTool(this).PrintDialog(owner);
    }

    public partial class ReportPrintTool
    {
        /// <summary>Prints the report's sections as text on the default printer, with the report's margins and orientation.</summary>
        public void Print()
        {
            IList<ReportSection> sections = m_report.GetSections();
            var lines = new List<string>();
            foreach (ReportSection section in sections)
            {
                lines.AddRange(section.Fields.Select(f => f.Key + ": " + f.Value));
                foreach (ReportTable table in section.Tables)
                {
                    lines.Add(string.Join("\t", table.Columns));
                    lines.AddRange(table.Rows.Select(r => string.Join("\t", r)));
                }
                lines.Add(string.Empty);
            }
            using (var document = new PrintDocument { DocumentName = m_report.DisplayName ?? m_report.Name })
            {
                document.DefaultPageSettings.Margins = m_report.Margins;
                document.DefaultPageSettings.Landscape = m_report.Landscape;
                int next = 0;
                document.PrintPage += (s, e) =>
                {
                    float y = e.MarginBounds.Top;
                    float height = System.Windows.Forms.Control.DefaultFont.GetHeight(e.Graphics);
                    while (next < lines.Count && y + height <= e.MarginBounds.Bottom)
                    {
                        e.Graphics.DrawString(lines[next++], System.Windows.Forms.Control.DefaultFont, System.Drawing.Brushes.Black, e.MarginBounds.Left, y);
                        y += height;
                    }
                    e.HasMorePages = next < lines.Count;
                };
                document.Print();
            }
        }
    }
}
