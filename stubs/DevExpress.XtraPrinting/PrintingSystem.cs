// Stand-in for the DevExpress XtraPrinting library: the printing system component.
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// Holds the documents a print preview shows and prints.
    /// </summary>
    public class PrintingSystem : Component
    {
    }
}
