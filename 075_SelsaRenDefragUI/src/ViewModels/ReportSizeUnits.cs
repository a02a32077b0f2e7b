/*
 * Length units for report sizes: inch, ft, mm and cm, numbered 0 to 3.
 */
namespace SelsaRen.Defrag.UI.ViewModels
{
    public enum ReportSizeUnits
    {
        inch,
        ft,
        mm,
        cm
    }
}
