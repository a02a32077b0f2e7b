namespace SelsaRen.DataDiff.Engine.Model
{
    using System.Xml;

    /// <summary>
    /// Objects whose comparison and synchronization choices can be saved to XML and restored.
    /// </summary>
    public interface IChecked
    {
        /// <summary>
        /// Gets the checked objects as XML.
        /// </summary>
        /// <value>The checked objects as XML.</value>
        string CheckedAsXml { get;}

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IChecked"/> is check for compare.
        /// </summary>
        /// <value><c>true</c> if check for compare; otherwise, <c>false</c>.</value>
        bool CheckedForComparison { get; set;}

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IChecked"/> is check for synchronization.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if check for synchronization; otherwise, <c>false</c>.
        /// </value>
        bool CheckedForSynchronize { get; set;}

        /// <summary>
        /// Reads or writes members specific to the implementation within the given XML element.
        /// </summary>
        void XmlSpecificsProcessor(XmlElement element);
    }
}
