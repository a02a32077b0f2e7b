namespace SelsaRen.Manage.UI.Controls
{
	/// <summary>
	/// User control that hosts a schedule editor
	/// </summary>
	public partial class ScheduleControl : axBaseControl
    {
        /// <summary>
        /// A <see cref="DevExpress.XtraLayout.LayoutControl"/>
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl lcRoot;

        /// <summary>
        /// The root <see cref="DevExpress.XtraLayout.LayoutControlGroup"/>
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup Root;

	    /// <summary>
	    /// An <see cref="DevExpress.XtraLayout.LayoutControlItem"/> that holds a <see cref="SelsaRen.Common.UI.Controls.AxSchedule"/>
	    /// </summary>
	    private DevExpress.XtraLayout.LayoutControlItem lciSchedule;

        /// <summary>
        /// A <see cref="SelsaRen.Common.UI.Controls.AxSchedule"/>
        /// </summary>
        private SelsaRen.Common.UI.Controls.AxSchedule axSchedule;

		/// <summary>
		/// Gets or sets the schedule control from the user control
		/// </summary>
		public SelsaRen.Common.UI.Controls.AxSchedule AxSchedule
		{
			get { return axSchedule; }
			set { axSchedule = value; }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.axSchedule = new SelsaRen.Common.UI.Controls.AxSchedule();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciSchedule = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSchedule)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.axSchedule);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(619, 507);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // axSchedule
            // 
            this.axSchedule.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;

            this.axSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axSchedule.Location = new System.Drawing.Point(2, 2);
            this.axSchedule.MinimumSize = new System.Drawing.Size(450, 380);
            this.axSchedule.Name = "axSchedule";
            this.axSchedule.Size = new System.Drawing.Size(615, 503);
            this.axSchedule.TabIndex = 4;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciSchedule});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(619, 507);
            this.Root.TextVisible = false;
            // 
            // lciSchedule
            // 
            this.lciSchedule.Control = this.axSchedule;
            this.lciSchedule.Location = new System.Drawing.Point(0, 0);
            this.lciSchedule.Name = "lciSchedule";
            this.lciSchedule.Size = new System.Drawing.Size(619, 507);
            this.lciSchedule.TextSize = new System.Drawing.Size(0, 0);
            this.lciSchedule.TextVisible = false;
            // 
            // ScheduleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Name = "ScheduleControl";
            this.Size = new System.Drawing.Size(619, 507);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSchedule)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
