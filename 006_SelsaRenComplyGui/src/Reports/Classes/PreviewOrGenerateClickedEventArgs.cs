using System;


namespace SelsaRen.Comply.Gui.Reports.Classes
{
    /// <summary>
    /// Arguments send when user clicks Preview or Generate reports button
    /// </summary>
    public class PreviewOrGenerateClickedEventArgs : EventArgs
    {
        /// <summary>
        /// Cancel generating
        /// </summary>
        public bool Cancel { get; set; }
    }
}
