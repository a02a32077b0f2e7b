using System.Windows.Forms;

namespace SelsaRen.Debug.Ssms.SsmsLibrary
{
    /// <summary>
    /// One item of an add-in menu on the Object Explorer's context menu
    /// </summary>
    public class SsmsMenuItem
    {
        internal SsmsMenuItem(SsmsMenuItemDescription description)
        {
            Name = description.Name;
            Text = description.Text;
            Item = new ToolStripMenuItem(description.Text) { Name = description.Name };
        }

        public string Name { get; private set; }
        public string Text { get; private set; }
        internal ToolStripMenuItem Item { get; private set; }
    }
}
