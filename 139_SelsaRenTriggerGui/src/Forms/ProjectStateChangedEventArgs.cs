/*
 * Event data carrying one project name, set once in the constructor and read-only afterward
 * because its setter is private.
 */
using System;

namespace SelsaRen.Trigger.Gui.Forms
{
    /// <summary>
    /// Project Changed EventArgs
    /// </summary>
    public class ProjectStateChangedEventArgs : EventArgs
    {
        public string ProjectName
        {
            get;
            private set;
        }
        public ProjectStateChangedEventArgs( string name )
        {
            ProjectName = name;
        }
    }
}
