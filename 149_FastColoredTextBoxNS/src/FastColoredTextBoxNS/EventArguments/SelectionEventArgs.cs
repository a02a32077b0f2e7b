namespace FastColoredTextBoxNS.EventArguments
{
    using System;
    using FastColoredTextBoxNS.Reader;

    /// <summary>
    /// A copy of a selection that spans file windows: from ClipboardIndex1 in ClipboardWindow1 to
    /// ClipboardIndex2 in ClipboardWindow2, places counted in global lines.
    /// </summary>
    public class DoCopyEventArgs : EventArgs
    {
        public FileWindow ClipboardWindow1 { get; set; }

        public FileWindow ClipboardWindow2 { get; set; }

        public Place ClipboardIndex1 { get; set; }

        public Place ClipboardIndex2 { get; set; }
    }

    /// <summary>
    /// A cut of a selection that spans file windows.
    /// </summary>
    public class DoCutEventArgs : DoCopyEventArgs
    {
    }

    /// <summary>
    /// A paste of the cut windows into Window1 at Index1.
    /// </summary>
    public class DoPasteEventArgs : EventArgs
    {
        public FileWindow Window1 { get; set; }

        public Place Index1 { get; set; }
    }

    /// <summary>
    /// Select all: the handler sets WindowsingMode and the span when the document has several
    /// windows.
    /// </summary>
    public class DoSelectAllEventArgs : DoCopyEventArgs
    {
        public bool WindowsingMode { get; set; }
    }
}
