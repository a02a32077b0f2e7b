namespace FastColoredTextBoxNS.EventArguments
{
    using System;

    /// <summary>
    /// Asks the editor to show a global line with the caret at a place.
    /// </summary>
    public class GoToLineEventArgs : EventArgs
    {
        public GoToLineEventArgs(int lineNumber, Place carretPlace)
        {
            LineNumber = lineNumber;
            CarretPlace = carretPlace;
        }

        public int LineNumber { get; private set; }

        public Place CarretPlace { get; private set; }
    }
}
