/*
 * Shows a scaled-down copy of a flowchart and draws a rectangle marking the part of it that is
 * visible in the main flowchart view. Clicking with the left button, or dragging when
 * AllowMoveOnChangeMouseMove is set, scrolls the main view so it centers on the chosen point. A
 * timer runs on a fixed interval, fits the overview's zoom to the control's size and redraws the
 * rectangle. The Flowchart setter, the timer handler and the mouse handlers all read the same
 * _flowChart field and the overview's Zoom.
 */
namespace SelsaRen.Common.DependencyViewer.UI.Controls
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;


    public class DependencyOverview : UserControl
    {
        /// <summary>
        /// The main view this control mirrors; its scroll position, client size and zoom decide
        /// where the rectangle is drawn and where clicks scroll to.
        /// </summary>
        private DepFlowchart _flowChart;
        private Crainiate.ERM4.Navigation.Overview overview;
        private Timer fTmr;

        /// <summary>
        /// When false, dragging does nothing and only a left mouse press scrolls the main view.
        /// </summary>
        private bool _allowMoveOnChangeMouseMove;

        private System.ComponentModel.Container components = null;


        #region Constant variable declaration

        private const string TIMER_FIRING = "Timer Firing";
        private const string ZOOM_UPDATED = "Zoom Updated";
        private const string PAINTING = "Painting";

        #endregion Constant variable declaration

        private int _shapes;
        /// <summary>
        /// Pen color of the rectangle that marks the visible part of the main view.
        /// </summary>
        private Color _outlineColor = Color.Silver;

        public DependencyOverview()
        {
            InitializeComponent();

            // Hooked here so every repaint of the overview also draws the rectangle.
            this.overview.Paint += new PaintEventHandler(overview_Paint);
        }

        public DepFlowchart Flowchart
        {
            get { return _flowChart; }
            set
            {
                // At design time no diagram is attached to the overview.
                if (this.DesignMode) return;
                
                _flowChart = value;
                this.overview.Diagram = _flowChart;
                this.overview.Refresh();
                if (_flowChart != null)
                {
                    // Picks the smaller of the width and height ratios so the whole diagram fits,
                    // as a percentage: a 368x312 overview showing a 3680x1560 diagram gives
                    // min(0.1, 0.2)*100 = 10.
                    this.overview.Zoom = (float) Math.Min((float) this.overview.Width/(float) _flowChart.DiagramSize.Width,
                        (float) this.overview.Height/(float) _flowChart.DiagramSize.Height)*100;
                }
            }
        }

        public bool AllowMoveOnChangeMouseMove
        {
            get { return _allowMoveOnChangeMouseMove; }
            set { _allowMoveOnChangeMouseMove = value; }
        }

        #region Overridden methods from Control class

        /// <summary>
        /// Overriden method from Control class, disposes the components.
        /// </summary>
        /// <param name="disposing">bool parameter</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.overview = new Crainiate.ERM4.Navigation.Overview();
            this.fTmr = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // overview
            // 
            this.overview.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.overview.DiagramSize = new System.Drawing.Size(368, 312);
            this.overview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.overview.Location = new System.Drawing.Point(0, 0);
            this.overview.Name = "overview";
            this.overview.Size = new System.Drawing.Size(368, 312);
            this.overview.TabIndex = 0;
            this.overview.WorkspaceColor = System.Drawing.SystemColors.AppWorkspace;
            this.overview.Zoom = 10;
            this.overview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.overview_MouseDown);
            this.overview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.overview_MouseMove);
            this.overview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.overview_MouseUp);
            // 
            // fTmr
            // 
            this.fTmr.Enabled = true;            
            this.fTmr.Interval = 2000;
            this.fTmr.Tag = "fTmr";
            this.fTmr.Tick += new System.EventHandler(this.fTmr_Tick);
            // 
            // DependencyOverview
            // 
            this.Controls.Add(this.overview);
            this.Name = "DependencyOverview";
            this.Size = new System.Drawing.Size(368, 312);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Timer interval for redraw
        /// </summary>
        public int TimerRedraw
        {
            get { return this.fTmr.Interval; }
            // The timer is stopped before the change and started after it, so it ends up running
            // with the new interval whatever state it was in before.
            set
            {
                this.fTmr.Enabled = false;
                this.fTmr.Interval = value;
                this.fTmr.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on each tick, every 2000 ms unless TimerRedraw changes that. It stops the timer if
        /// the overview is gone, refits the zoom, reapplies the diagram through the Flowchart
        /// setter when its shape count differs from _shapes, then redraws the rectangle.
        /// </summary>
        private void fTmr_Tick(object sender, EventArgs e)
        {
            try
            {
                // Checked first so that no later step runs against a disposed overview.
                if (this.overview.IsDisposed)
                {
                    this.fTmr.Enabled = false;
                    return;
                }

                if (this.overview != null && this._flowChart != null)
                {
                    float zoom = Math.Min((float) this.overview.Width/(float) _flowChart.DiagramSize.Width,
                        (float) this.overview.Height/(float) _flowChart.DiagramSize.Height)*100;
                    //set up zoom on the overview
                    if (this.overview.Zoom != zoom)
                    {
                        // Assigned only when the zoom differs, so an unchanged size does not reset
                        // the zoom on every tick.
                        this.overview.Zoom = zoom;
                    }
                }

                if (this.overview.Diagram != null && this.overview.Diagram.Shapes.Count != this._shapes)
                {
                    // Going through the setter attaches the diagram again and recomputes the fit
                    // zoom.
                    this.Flowchart = this.overview.Diagram as DepFlowchart;
                }                

                // Pending paint is flushed first so the overview's own repaint does not cover the
                // rectangle drawn right after.
                this.overview.Update();
                using (Graphics gfx = Graphics.FromHwnd(this.overview.Handle))
                {
                    this.overview_Paint(this.overview, new PaintEventArgs(gfx, this.overview.ClientRectangle));
                }
            }
            catch(ObjectDisposedException)
            {
                // Once disabled here, the timer only starts again when TimerRedraw is set.
                this.fTmr.Enabled = false;
            }
            catch (Exception)
            {
                this.fTmr.Enabled = false;
            }
        }

        public Color OutlineColor
        {
            get { return _outlineColor; }
            set { _outlineColor = value; }
        }

        private void overview_Paint(object sender, PaintEventArgs e)
        {
            if (this._flowChart != null)
            {
                // Converts main-view pixels to overview pixels. With an overview zoom of 10 and a
                // diagram zoom of 100 the factor is 0.1, so a scroll position of (-500,-200) puts
                // the rectangle at (50,20).
                float factor = this.overview.Zoom/100/(this.overview.Diagram.Zoom/100);
                // AutoScrollPosition reads back as negative offsets, so the sign is flipped.
                float x = (0 - this._flowChart.AutoScrollPosition.X)*factor;
                float y = (0 - this._flowChart.AutoScrollPosition.Y)*factor;
                float width = this._flowChart.ClientSize.Width*factor;
                float height = this._flowChart.ClientSize.Height*factor;
                using (Pen pen = new Pen(this._outlineColor, 1f))
                {
                    e.Graphics.DrawRectangle(pen, x, y, width, height);
                }
            }
        }

        private void overview_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void overview_MouseMove(object sender, MouseEventArgs e)
        {
            // A plain move without the left button, or with the flag off, is ignored.
            if(e.Button == MouseButtons.Left && this._allowMoveOnChangeMouseMove)
            {
                if(this._flowChart == null)
                {
                    return;
                }

                int tempWidth = this._flowChart.DisplayRectangle.Width;
                int tempHeight = this._flowChart.DisplayRectangle.Height;

                // Maps an overview point to main-view coordinates: e.X = 50 with a flowchart zoom
                // of 100 and an overview zoom of 10 gives 500.
                float x = (e.X*this._flowChart.Zoom)/this.overview.Zoom;
                float y = (e.Y*this._flowChart.Zoom)/this.overview.Zoom;

                // Points beyond the main view's display area are ignored.
                if (tempWidth > x && tempHeight > y)
                {
                    // Centers the view on the point but keeps it inside the right edge. With a
                    // display width of 2000 and a client width of 600, x = 1800 becomes 1400, and
                    // x = 500 becomes 200.
                    if ((x + this._flowChart.ClientSize.Width/2f) > tempWidth)
                        x = tempWidth - _flowChart.ClientSize.Width;
                    else
                        x -= _flowChart.ClientSize.Width/2f;

                    if ((y + this._flowChart.ClientSize.Height/2f) > tempHeight)
                        y = tempHeight - _flowChart.ClientSize.Height;
                    else
                        y -= this._flowChart.ClientSize.Height/2f;

                    // The setter takes positive offsets, the opposite sign of the getter.
                    this._flowChart.AutoScrollPosition = new Point((int)x, (int)y);

                    // Redraws the rectangle at once rather than waiting for the next timer tick.
                    this.overview.Update();
                    using (Graphics gfx = Graphics.FromHwnd(this.overview.Handle))
                    {
                        this.overview_Paint(this.overview, new PaintEventArgs(gfx, this.overview.ClientRectangle));
                    }
                }
            }
        }

        /// <summary>
        /// Same mapping as overview_MouseMove, but runs on every left press whatever
        /// AllowMoveOnChangeMouseMove is set to.
        /// </summary>
        private void overview_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if(this._flowChart == null)
                {
                    return;
                }

                int tempWidth = this._flowChart.DisplayRectangle.Width;
                int tempHeight = this._flowChart.DisplayRectangle.Height;

                float x = (e.X*this._flowChart.Zoom)/this.overview.Zoom;
                float y = (e.Y*this._flowChart.Zoom)/this.overview.Zoom;

                if (tempWidth > x && tempHeight > y)
                {
                    if ((x + this._flowChart.ClientSize.Width/2f) > tempWidth)
                        x = tempWidth - _flowChart.ClientSize.Width;
                    else
                        x -= _flowChart.ClientSize.Width/2f;

                    if ((y + this._flowChart.ClientSize.Height/2f) > tempHeight)
                        y = tempHeight - _flowChart.ClientSize.Height;
                    else
                        y -= this._flowChart.ClientSize.Height/2f;

                    this._flowChart.AutoScrollPosition = new Point((int)x, (int)y);

                    this.overview.Update();
                    using (Graphics gfx = Graphics.FromHwnd(this.overview.Handle))
                    {
                        this.overview_Paint(this.overview, new PaintEventArgs(gfx, this.overview.ClientRectangle));
                    }
                }
            }
        }        
    }
}
