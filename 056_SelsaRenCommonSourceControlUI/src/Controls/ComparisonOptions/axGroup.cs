using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    /// <summary>
    /// Group of option controls that stacks children top to bottom and forwards save, load and
    /// default calls to each child in the order they were added.
    /// </summary>
    public class axGroup : axOption
    {
        #region Fields
        private IContainer components;

        /// <summary>
        /// Header label of the group
        /// </summary>
        private axLabelEx lblHeader;

        /// <summary>
        /// Internal store of <see cref="axOption"/>s
        /// </summary>
        private readonly List<axOption> m_options = new List<axOption>();
        #endregion

        #region Constructor
        /// <summary>
        /// Create an axGroup object, creating an axLabelEx with default font
        /// </summary>
        /// <param name="hdr">Header Label</param>
        /// <param name="mouseScroll">Should We Fire a Scroll When mouse Hovers Over</param>
        /// <param name="largeFont">Should We Use a Larger Font and set window positions accordingly</param>
        public axGroup(string hdr, IMouseScroll mouseScroll, bool largeFont = false)
        {
            //find font
            float size = largeFont ? 11.25f : 9.25f;
            Font f = new Font("Tahoma", size, FontStyle.Regular, GraphicsUnit.Point, 0);

            //initialize with default font
            InitializeComponent(f);

            // Header is set after InitializeComponent because the designer code assigns its own
            // header, tooltip text and visible info icon; this overrides them and hides the icon
            // until AddTooltip is called.
            Header = hdr;
            lblHeader.ShowInfoTip = false;
            lblHeader.Margin = new Padding(0, 3, 0, 0);

            // ScrollMouse is inherited from axOption; the constructor taking only a font never
            // sets it.
            ScrollMouse = mouseScroll;
        }
        /// <summary>
        /// Create an axGroup object, creating an axLabelEx with defined font
        /// </summary>
        /// <param name="f">Font to use</param>
        public axGroup(Font f)
        {
            // This constructor leaves the designer header text in place and sets no header margin,
            // so the caller must set Header.
            InitializeComponent(f);
            lblHeader.ShowInfoTip = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Header Title
        /// </summary>
        public string Header
        {
            get { return lblHeader.Header; }
            set { lblHeader.Header = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Add an option to the group box and the window
        /// </summary>
        /// <param name="opt">Option</param>
        public void Add(axOption opt)
        {
            m_options.Add(opt);
            // TabIndex follows insertion order, starting at 1, because the header label already
            // holds 0.
            opt.TabIndex = m_options.Count;
            Point p;
            if (m_options.Count == 1)
            {
                // The first option goes at (30, 28), indented and placed below the header label,
                // which starts at y = 3.
                p = new Point(30, 28);
                opt.Location = p;
            }
            else
            {
                // Each later option starts where the previous one ends vertically, at the same X.
                // For example, a first option of height 24 at y 28 puts the second at y 52.
                p = new Point(m_options[m_options.Count - 2].Location.X, m_options[m_options.Count - 2].Location.Y + m_options[m_options.Count - 2].Size.Height);
                opt.Location = p;
            }

            // The group grows to fit the newest option plus a 2 pixel gap. It is never shrunk, and
            // there is no way to remove an option.
            Height = p.Y + opt.Height + 2;

            // Parent is set last, so the control joins the group with its final location and tab
            // index.
            opt.Parent = this;
        }
        /// <summary>
        /// Add an InfoTip to Header
        /// </summary>
        /// <param name="header">Header Text</param>
        /// <param name="description">Description Text</param>
        public void AddTooltip(string header, string description)
        {
            //add tooltip to label.
            lblHeader.ShowInfoTip = true;
            // Only turning ShowInfoTip on makes the icon visible; the title and description are
            // stored in the label's axInfoTip.
            lblHeader.InfoText = header;
            lblHeader.InfoDescription = description;
        }

        /// <summary>
        /// Save all options in the current groupbox
        /// </summary>
        public override void SaveOptions()
        {
            // Children are called in insertion order. A nested axGroup forwards the call to its
            // own children in the same way.
            foreach (var opt in m_options)
            {
                opt.SaveOptions();
            }
        }

        /// <summary>
        /// Load all options in the current groupbox
        /// </summary>
        /// <param name="dontChangeDirty"></param>
        public override void LoadOptions(bool dontChangeDirty)
        {
            foreach (var opt in m_options)
            {
                // The flag is passed through unchanged; its meaning is defined by the option
                // classes.
                opt.LoadOptions(dontChangeDirty);
            }
        }
        /// <summary>
        /// Sets Default settings for current groupbox
        /// </summary>
        public override void SetDefault()
        {
            foreach (var opt in m_options)
            {
                opt.SetDefault();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Methods

        #region Component Designer generated code
        private void InitializeComponent(Font f)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(axGroup));
            lblHeader = new axLabelEx(f);
            SuspendLayout();
            // 
            // lblHeader
            // 
            lblHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblHeader.AutoSize = true;
            lblHeader.Header = "Database properties";
            lblHeader.InfoDescription = resources.GetString("lblHeader.InfoDescription");
            lblHeader.InfoText = "Startup action";
            lblHeader.Location = new Point(0, 3);
            lblHeader.MinimumSize = new Size(10, 10);
            lblHeader.Name = "lblHeader";
            lblHeader.ShowInfoTip = true;
            lblHeader.Size = new Size(165, 21);
            lblHeader.TabIndex = 0;
            // 
            // axGroup
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            Controls.Add(lblHeader);
            Name = "axGroup";
            Size = new Size(506, 290);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
