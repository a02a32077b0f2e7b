/*
 * A list of LineInfo entries; its constructor only sets the list's starting capacity.
 */
namespace FastColoredTextBoxNS.Classes
{
    using System.Collections.Generic;

    /// <summary>
    /// Collection of LineInfo
    /// </summary>
    public class LineInfoCollection : List<LineInfo>
    {
        public LineInfoCollection(int size)
            : base(size)
        {
        }
    }
}
