/*
 * Stacks child Option controls vertically under a header label and passes load, save and default
 * calls to each child in the order they were added. Add places the first child at a DPI-scaled
 * starting point and each later child 5 pixels below the one before it, then resizes the group to
 * fit. OffsetHeaderAndStartingLocation shifts that starting point, so it only moves children added
 * after it is called.
 */
namespace SelsaRen.DiffEngine.UI.Controls
{
    public class Group : Option
    {
        private LabelEx lblHeader;

        private readonly System.Collections.Generic.List<Option> m_options = new System.Collections.Generic.List<Option>();
        /// <summary>
        /// Y is kept unscaled and is DPI-scaled only when the first child is placed; X is never
        /// scaled.
        /// </summary>
        private System.Drawing.Point m_startingLocation = new System.Drawing.Point(19, 39);

        public Group(string hdr)
        {
            InitializeComponent();

            Header = hdr;
            // The designer turns the info tip on, so it is switched off here until AddTooltip
            // turns it back on.
            lblHeader.ShowInfoTip = false;
            lblHeader.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
        }

        public Group()
        {
            InitializeComponent();
            lblHeader.ShowInfoTip = false;
        }

        public string Header
        {
            get { return lblHeader.Header; }
            set { lblHeader.Header = value; }
        }

        public void Add(Option opt)
        {
            m_options.Add(opt);
            // Uses the 1-based count, so tab order matches the order children were added.
            opt.TabIndex = m_options.Count;

            System.Drawing.Point loc;
            if (m_options.Count == 1)
            {
                loc = new System.Drawing.Point(m_startingLocation.X, Common.UI.Classes.HighDpi.GetSizeDpiScaled(m_startingLocation.Y));
                opt.Location = loc;
            }
            else
            {
                // Stacks below the previous child, e.g. previous Y 60 and height 20 gives Y 85.
                loc = new System.Drawing.Point(m_options[m_options.Count - 2].Location.X,
                                               m_options[m_options.Count - 2].Location.Y + m_options[m_options.Count - 2].Size.Height + 5);
                opt.Location = loc;
            }
            // The group ends 2 pixels below the newest child, which is the lowest one.
            Height = loc.Y + opt.Height + 2;

            opt.Parent = this;
        }

        public void AddTooltip(string header, string description)
        {
            lblHeader.ShowInfoTip = true;
            lblHeader.InfoText = header;
            lblHeader.InfoDescription = description;
        }

        public override void LoadOptions(bool dontChangeDirty)
        {
            foreach (var opt in m_options)
                opt.LoadOptions(dontChangeDirty);
        }

        public void OffsetHeaderAndStartingLocation(System.Drawing.Point headerLocation, System.Drawing.Point startingLocation)
        {
            lblHeader.Left += headerLocation.X;
            lblHeader.Top += Common.UI.Classes.HighDpi.GetSizeDpiScaled(headerLocation.Y);

            // This adds to the stored offset, so repeated calls add up.
            m_startingLocation.X += startingLocation.X;
            m_startingLocation.Y += startingLocation.Y;
        }

        public override void SaveOptions()
        {
            foreach (var opt in m_options)
                opt.SaveOptions();
        }

        public override void SetDefault()
        {
            foreach (var opt in m_options)
                opt.SetDefault();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Group));
            this.lblHeader = new SelsaRen.DiffEngine.UI.Controls.LabelEx();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader.AutoSize = true;
            this.lblHeader.Header = "Database properties";
            this.lblHeader.InfoDescription = resources.GetString("lblHeader.InfoDescription");
            this.lblHeader.InfoText = "Startup action";
            this.lblHeader.Location = new System.Drawing.Point(0, 6);
            this.lblHeader.MinimumSize = new System.Drawing.Size(10, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.ShowInfoTip = true;
            this.lblHeader.Size = new System.Drawing.Size(163, 18);
            this.lblHeader.TabStop = false;
            // 
            // axGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblHeader);
            this.Name = "axGroup";
            this.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.Size = new System.Drawing.Size(506, 290);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
