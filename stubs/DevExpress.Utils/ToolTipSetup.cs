// Stand-in for DevExpress.Utils tooltips: a super tooltip set up from a title and contents, and a hint shown at a screen point from show arguments.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>The parts a super tooltip is set up from.</summary>
    public class SuperToolTipSetupArgs
    {
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
        public ToolTipTitleItem Footer { get; } = new ToolTipTitleItem();
        public bool ShowFooterSeparator { get; set; }
    }

    public partial class SuperToolTip
    {
        /// <summary>Replaces the items with the title, contents and footer that have text.</summary>
        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (!string.IsNullOrEmpty(args.Title.Text))
                Items.Add(args.Title);
            if (!string.IsNullOrEmpty(args.Contents.Text))
                Items.Add(args.Contents);
            if (!string.IsNullOrEmpty(args.Footer.Text))
                Items.Add(args.Footer);
        }
    }

    /// <summary>What a hint shows: its text or super tooltip, and the size it takes.</summary>
    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public Rectangle ObjectBounds { get; set; }
    }

    public partial class ToolTipControllerGetActiveObjectInfoEventArgs
    {
        /// <summary>The item under the pointer in the control, where the control tells it.</summary>
        public object SelectedObject { get; set; }
    }

    public partial class ToolTipController
    {
        /// <summary>Shows the hint's text (or its super tooltip's) in a small window at the screen point.</summary>
        public void ShowHint(ToolTipControllerShowEventArgs args, Point screenPoint)
        {
            string text = args.SuperTip?.ToString() ?? args.ToolTip;
            if (string.IsNullOrEmpty(text))
                return;
            if (toolWindow == null || toolWindow.IsDisposed)
                toolWindow = new Win.ToolTipControllerBaseWindow();
            toolWindow.SetText(text);
            toolWindow.Location = screenPoint;
            toolWindow.Show();
        }
    }
}
