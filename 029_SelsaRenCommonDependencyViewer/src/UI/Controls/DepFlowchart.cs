using System;
using System.Windows.Forms;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{
    /// <summary>
    /// This override of flowchart will allow us to intercept and use the mouse wheel only
    /// </summary>
    [Serializable]
    public class DepFlowchart : Crainiate.ERM4.Flowcharting.Flowchart
    {
        private int _currentX;
        private int _currentY;
        private bool _mouseDown;

        public DepFlowchart() : base()
        {
        }

        //Declare a private variable for the percentage to zoom
        float m_mouseWheelZoomPercent = 5;

        //make MouseWheelZoomPercent a Public
        public float MouseWheelZoomPercent
        {
            get { return m_mouseWheelZoomPercent; }
            set { m_mouseWheelZoomPercent = value; }
        }

        //Declare a couple of additional private variables
        float m_minZoom;
        float m_maxZoom;

        //Create min and max properties
        public float MinZoom
        {
            get { return m_minZoom; }
            set { m_minZoom = value; }
        }

        public float MaxZoom
        {
            get { return m_maxZoom; }
            set { m_maxZoom = value; }
        }

        public bool IsMouseDown
        {
            get { return _mouseDown; }
        }

        //Create a method SetZoom
        public void SetZoom(float newZoom)
        {
            //Check to see if a maximum zoom has been passed in
            if (m_maxZoom != 0 & newZoom > m_maxZoom)
            {
                newZoom = m_maxZoom;
            }

            //Check to see if a minimum zoom has been passed in
            if (m_minZoom != 0 & newZoom < m_minZoom)
            {
                newZoom = m_minZoom;
            }

            //Check to always make sure a minimum zoom is never less than 1
            if (newZoom < 1)
            {
                newZoom = 1;
            }

            //Set the zoom if it is different
            if (newZoom != base.Zoom)
            {
                base.Zoom = newZoom;
            }
        }


        //Override the MouseWheel method
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            //positive is going away, negative coming back
            if (e.Delta == 120)
            {
                SetZoom(base.Zoom + m_mouseWheelZoomPercent);
                return;
            }
            
            if (e.Delta == -120)
            {
                SetZoom(base.Zoom - m_mouseWheelZoomPercent);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _mouseDown = false;

            Cursor = System.Windows.Forms.Cursors.Default;
            
            base.OnMouseUp(e);
            // Raised after the base handler, so listeners see the selection as it stands after the
            // release.
            OnSelectedChanged();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _mouseDown = true;
            
            base.OnMouseDown(e);

            // The press point is kept after the base handler runs.
            _currentX = e.X;
            _currentY = e.Y;
            
            Cursor = System.Windows.Forms.Cursors.Hand;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Any exception from the base move handler is swallowed, so a failing drag or hover
            // does not end the control.
            try
            {
                base.OnMouseMove(e);
            }
            catch
            {
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // DepFlowchart
            this.DiagramSize = new System.Drawing.Size(153, 150);
            this.Name = "DepFlowchart";
            this.ResumeLayout(false);

        }
    }
}
