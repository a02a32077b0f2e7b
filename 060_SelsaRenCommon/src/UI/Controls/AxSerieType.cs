/*
 * Names four chart series kinds plus an Other value.
 */
using DevExpress.XtraCharts;

namespace SelsaRen.Common.UI.Controls
{
    public enum AxSerieType
    {
        Bar,
        Line,
        Area,
        Pie,
        Other,
    }

}
