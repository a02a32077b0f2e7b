// Stand-in for the DevExpress grid format rules (XtraGrid, not served by NuGet): a rule colours the cells or rows whose column value matches
using System.Collections.ObjectModel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public class GridFormatRule
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
        public bool ApplyToRow { get; set; }
        public GridColumn Column { get; set; }
        public GridColumn ColumnApplyTo { get; set; }
        public FormatConditionRuleBase Rule { get; set; }
    }

    public class GridFormatRuleCollection : Collection<GridFormatRule>
    {
        public GridFormatRule this[string name]
        {
            get
            {
                foreach (var rule in this)
                    if (rule.Name == name)
                        return rule;
                return null;
            }
        }
    }
}
