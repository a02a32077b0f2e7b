namespace FastColoredTextBoxNS.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The busy panel shown over the editor while it is disabled.
    /// </summary>
    public class WorkInProgress : UserControl
    {
        public WorkInProgress()
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Text = "Please wait...";
            Controls.Add(label);
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = Color.White;
            Size = new Size(200, 60);
        }
    }
}
