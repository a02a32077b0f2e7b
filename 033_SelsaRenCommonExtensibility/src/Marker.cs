/*
 * Holds a marker's start and end points, tooltip text and MarkerStyle as mutable properties set
 * through the constructor or setters, plus an internal slot for the IVsTextLineMarker that code in
 * this assembly links to it.
 */
using System.Drawing;
using SelsaRen.Common.Extensibility.Enums;
using Microsoft.VisualStudio.TextManager.Interop;

namespace SelsaRen.Common.Extensibility
{
    public class Marker
    {
        private Point m_startLocation;
        private Point m_endLocation;
        private string m_tooltip;
        private MarkerStyle m_style;

        public Marker(Point startLocation, Point endLocation, string tooltip, MarkerStyle style)
        {
            m_startLocation = startLocation;
            m_endLocation = endLocation;
            m_tooltip = tooltip;
            m_style = style;
        }

        public Point StartLocation
        {
            get { return m_startLocation; }
            set { m_startLocation = value; }
        }

        public Point EndLocation
        {
            get { return m_endLocation; }
            set { m_endLocation = value; }
        }

        public string Tooltip
        {
            get { return m_tooltip; }
            set { m_tooltip = value; }
        }

        public MarkerStyle Style
        {
            get { return m_style; }
            set { m_style = value; }
        }

        /// <summary>
        /// Not set by the constructor; stays null until assigned inside this assembly.
        /// </summary>
        internal IVsTextLineMarker TextLineMarker { get; set; }
    }
}
