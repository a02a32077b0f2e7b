// Stand-in for the DevExpress banded grid view (XtraGrid, not served by NuGet): a grid view whose bands group its columns under captions
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; set; }
        public int RowIndex { get; set; }
        public int ColIndex { get; set; }
        public bool AutoFillDown { get; set; }
        public int RowCount { get; set; } = 1;
        public FormatInfo GroupFormat { get; } = new FormatInfo();
    }

    public class BandedGridColumnCollection : Collection<BandedGridColumn>
    {
        public void AddRange(BandedGridColumn[] columns) { foreach (var c in columns) Add(c); }
    }

    public class GridBand : Component
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public int VisibleIndex { get; set; }
        public bool Visible { get; set; } = true;
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public bool AutoFillDown { get; set; }
        public int RowCount { get; set; } = 1;
        public System.Drawing.StringAlignment ImageAlignment { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public GridBandOptions OptionsBand { get; } = new GridBandOptions();
        public BandedGridColumnCollection Columns { get; } = new BandedGridColumnCollection();
        public GridBandCollection Children { get; } = new GridBandCollection();
    }

    public class GridBandOptions
    {
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowPress { get; set; } = true;
        public bool AllowHotTrack { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
    }

    public class GridBandCollection : Collection<GridBand>
    {
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        public GridBand this[string name] => this.FirstOrDefault(b => b.Name == name);
    }

    public class BandedGridView : GridView
    {
        public GridBandCollection Bands { get; } = new GridBandCollection();
    }

    public class AdvBandedGridView : BandedGridView
    {
    }
}
