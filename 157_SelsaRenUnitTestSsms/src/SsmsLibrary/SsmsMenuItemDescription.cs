using System.Collections.Generic;
using System.Drawing;

namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    /// <summary>
    /// One item of the Object Explorer menu configuration
    /// </summary>
    public class SsmsMenuItemDescription
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public bool BreakBefore { get; set; }
        public bool IsPopup { get; set; }
        public Image Image { get; set; }
        public string Shortcut { get; set; }
        public List<SsmsMenuItemDescription> Children { get; set; }
    }
}
